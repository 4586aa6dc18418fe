/*
 * NPoco row of the Workplace table keyed by Id, holding contact data as plain strings plus two
 * integer links, CorporationId and DangerClassId, stored as bare ids.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Workplace")]
    [NPoco.PrimaryKey("Id")]
    public class Workplace : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string SgkNumber { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public int CorporationId { get; set; }
        public int DangerClassId { get; set; }
    }
}
