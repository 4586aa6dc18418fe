/*
 * Serializable signature for a prescription, kept both as a Signature string and as signed XML.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionSignatureDto
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public string Signature { get; set; }
        public string SignedXml { get; set; }
    }
}
