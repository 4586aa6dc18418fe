/*
 * Data holder with an integer Id and a Name, and nothing else.
 */
namespace SolveTec.Dto
{
    public class CorporationDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
