/*
 * NPoco maps this class to the PrescriptionSubType table, keyed by Id, with a Name column.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionSubType")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionSubType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
