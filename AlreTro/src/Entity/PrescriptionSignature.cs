/*
 * Maps the PrescriptionSignature table, keyed by Id, storing a Signature string and a SignedXml
 * string for a PrescriptionId.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("PrescriptionSignature")]
    [NPoco.PrimaryKey("Id")]
    public class PrescriptionSignature : BaseEntity
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public string Signature { get; set; }
        public string SignedXml { get; set; }
    }
}
