/*
 * Integer Id and Name pair with public setters and no behavior.
 */
namespace SolveTec.Dto
{
    public class MeritalStatusDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
