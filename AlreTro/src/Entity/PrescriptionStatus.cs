/*
 * NPoco maps this class to the PrescriptionStatus table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionStatus")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionStatus : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
