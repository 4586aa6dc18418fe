/*
 * Carries an integer Id and a Name string, with no behavior or validation.
 */
namespace SolveTec.Dto
{
    public class BloodGroupDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
