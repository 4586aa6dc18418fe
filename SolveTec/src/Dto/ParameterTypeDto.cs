/*
 * Just an integer Id and a Name string, both settable, with no logic.
 */
namespace SolveTec.Dto
{
    public class ParameterTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
