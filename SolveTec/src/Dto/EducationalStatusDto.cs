/*
 * Holds an integer Id and a Name; it has properties only and no validation.
 */
namespace SolveTec.Dto
{
    public class EducationalStatusDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
