/*
 * Pairs a result Code, Message and Warning with the returned prescription.
 */
namespace ElleZa.Dto
{
    public class PrescriptionResultDto
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string Warning { get; set; }
        public PrescriptionDto Prescription { get; set; }
    }
}
