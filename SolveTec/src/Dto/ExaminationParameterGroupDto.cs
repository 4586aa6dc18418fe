/*
 * Names a parameter group; its Id is matched against ExaminationParameterGroupId.
 */
namespace SolveTec.Dto
{
    public class ExaminationParameterGroupDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
