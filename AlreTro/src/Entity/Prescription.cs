/*
 * Maps the Prescription table, keyed by Id: one prescription for a person in a corporation, with
 * its date, protocol, prescription, tracking and serial numbers, type and status Ids, the doctor's
 * details, and an SGK code and message.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;
using System;

namespace AlreTro.Entity
{
    [NPoco.TableName("Prescription")]
    [NPoco.PrimaryKey("Id")]
    public class Prescription : BaseEntity
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int PersonId { get; set; }
        public long IdentityNumber { get; set; }
        public DateTime PrescriptionDate { get; set; }
        public string ProtocolNumber { get; set; }
        public string PrescriptionNumber { get; set; }
        public int ProvisionTypeId { get; set; }
        /// <summary>
        /// PrescriptionTypeId is the only nullable type Id here; ProvisionTypeId and
        /// PrescriptionSubTypeId always hold a value.
        /// </summary>
        public int? PrescriptionTypeId { get; set; }
        public int PrescriptionSubTypeId { get; set; }
        public string TrackingNumber { get; set; }
        public int FacilityCode { get; set; }
        public string SerialNumber { get; set; }
        public long DoctorIdentityNumber { get; set; }
        public string DoctorName { get; set; }
        public string DoctorLastName { get; set; }
        public int DoctorMedicalBranchCode { get; set; }
        public int DoctorCertificateCode { get; set; }
        public int PrescriptionStatusId { get; set; }
        /// <summary>
        /// SgkCode is a string here, while Drug.SGKCode is an int.
        /// </summary>
        public string SgkCode { get; set; }
        public string SgkMessage { get; set; }
    }
}
