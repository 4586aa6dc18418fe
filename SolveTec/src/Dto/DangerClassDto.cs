/*
 * Plain pair of an integer Id and a Name, with no logic attached.
 */
namespace SolveTec.Dto
{
    public class DangerClassDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
