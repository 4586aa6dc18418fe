/*
 * Serializable link between a prescription and a diagnosis, holding the diagnosis Id and its
 * object.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionDiagnosisDto
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }

        public int DiagnosisId { get; set; }

        public DiagnosisDto Diagnosis { get; set; }
    }
}
