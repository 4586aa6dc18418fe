/*
 * Carries Id, Name, ParentJobId, SkrsCode and IskurCode as plain integers and text; it has no
 * logic.
 */
namespace SolveTec.Dto
{
    public class JobDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentJobId { get; set; }
        public int SkrsCode { get; set; }
        public int IskurCode { get; set; }
    }
}
