/*
 * Simple container for an integer Id and a Name string, nothing more.
 */
namespace SolveTec.Dto
{
    public class GenderDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
