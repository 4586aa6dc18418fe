/*
 * Maps the Protocol table, keyed by Id, storing an integer ProtocolNumber together with a
 * CorporationId and a Year.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Protocol")]
    [NPoco.PrimaryKey("Id")]
    public class Protocol : BaseEntity
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int Year { get; set; }
        public int ProtocolNumber { get; set; }
    }
}
