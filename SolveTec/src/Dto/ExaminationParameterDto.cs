/*
 * Describes one examination parameter by name, with the group id that ExaminationDto filters on
 * and a type id.
 */
namespace SolveTec.Dto
{
    public class ExaminationParameterDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ExaminationParameterGroupId { get; set; }
        public ExaminationParameterGroupDto ExaminationParameterGroup { get; set; }
        public int ExaminationParameterTypeId { get; set; }
        public ExaminationParameterTypeDto ExaminationParameterType { get; set; }
    }
}
