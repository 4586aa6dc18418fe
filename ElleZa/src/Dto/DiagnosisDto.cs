/*
 * Serializable diagnosis record: database Id plus code and name.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class DiagnosisDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
