/*
 * Only an integer Id and a Name, both freely settable, with no logic.
 */
namespace SolveTec.Dto
{
    public class ExaminationParameterValueDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
