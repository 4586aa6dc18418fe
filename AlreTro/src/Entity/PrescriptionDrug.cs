/*
 * Maps the PrescriptionDrug table, keyed by Id: one drug line of a prescription, with its barcode,
 * name, piece count, doses and usage period.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionDrug")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionDrug : BaseEntity
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public int DrugId { get; set; }
        public long Barcode { get; set; }
        public string Name { get; set; }
        public int Piece { get; set; }
        /// <summary>
        /// Dose1 is an int while Dose2 is a decimal, so only Dose2 can carry a fraction such as
        /// 0.5.
        /// </summary>
        public int Dose1 { get; set; }
        public decimal Dose2 { get; set; }
        public int UsagePeriodUnitId { get; set; }
        public int UsagePeriod { get; set; }
        /// <summary>
        /// UsageId is nullable, so a drug line can have no usage set.
        /// </summary>
        public int? UsageId { get; set; }
        public string UnderRefund { get; set; }
    }
}
