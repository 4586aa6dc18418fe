/*
 * Id and Name carrier with public setters and no other members.
 */
namespace SolveTec.Dto
{
    public class ExaminationParameterTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
