/*
 * Holds a protocol number together with the year it belongs to.
 */
namespace SolveTec.Dto
{
    public class ProtocolDto
    {
        public int Id { get; set; }
        public int Year { get; set; }
        public int ProtocolNumber { get; set; }
    }
}
