/*
 * NPoco maps this class to the PrescriptionType table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionType")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
