/*
 * Maps the PrescriptionDescription table, keyed by Id: a description text with a
 * DescriptionTypeId, tied by Id to a prescription and to one of its drugs.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionDescription")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionDescription : BaseEntity
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public int PrescriptionDrugId { get; set; }
        public int DescriptionTypeId { get; set; }
        public string Description { get; set; }
    }
}
