/*
 * Plain data holder pairing a numeric Code and a Name with an Id.
 */
namespace ElleZa.Dto{
    public class DoseUnitDto
    {
        public int Id { get; set; }
        public int Code { get; set; }
        public string Name { get; set; }
    }
}
