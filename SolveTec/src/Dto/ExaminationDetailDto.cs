/*
 * Holds one answer within an examination: the parameter it answers, a selected value id with its
 * nested DTO, and a text value.
 */
namespace SolveTec.Dto
{
    public class ExaminationDetailDto
    {
        public int Id { get; set; }
        public int ExaminationId { get; set; }
        public ExaminationDto Examination { get; set; }
        public int ExaminationParameterId { get; set; }
        public ExaminationParameterDto ExaminationParameter { get; set; }
        public int ExaminationParameterValueId { get; set; }
        public ExaminationParameterValueDto ExaminationParameterValue { get; set; }
        public string ExaminationParameterValueText { get; set; }
    }
}
