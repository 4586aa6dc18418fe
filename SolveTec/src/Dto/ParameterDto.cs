/*
 * Stores one corporation-scoped setting as a string Value, keyed by a parameter type id.
 */
namespace SolveTec.Dto
{
    public class ParameterDto
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int ParameterTypeId { get; set; }
        public ParameterTypeDto ParameterType { get; set; }
        public string Value { get; set; }
    }
}
