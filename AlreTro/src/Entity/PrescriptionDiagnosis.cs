/*
 * Maps the PrescriptionDiagnosis table, keyed by Id, pairing a PrescriptionId with a DiagnosisId.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionDiagnosis")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionDiagnosis : BaseEntity
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public int DiagnosisId { get; set; }
    }
}
