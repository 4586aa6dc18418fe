/*
 * Maps the Parameter table, keyed by Id: a string Value stored with a CorporationId and a
 * ParameterTypeId.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Parameter")]
    [NPoco.PrimaryKey("Id")]
    public class Parameter : BaseEntity
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int ParameterTypeId { get; set; }
        public string Value { get; set; }
    }
}
