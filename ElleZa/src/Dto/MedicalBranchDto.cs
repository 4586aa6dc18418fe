/*
 * Data holder for a branch, whose Code is text rather than a number.
 */
namespace ElleZa.Dto{
    public class MedicalBranchDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
