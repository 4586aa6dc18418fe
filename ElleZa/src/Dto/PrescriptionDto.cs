/*
 * Serializable prescription aggregate holding patient, doctor, facility and type data, its drug
 * lines, diagnoses, notes, signature and SGK user, plus the SgkCode and SgkMessage strings. The
 * constructor sets the date and builds empty child lists and objects. Person, ProvisionType,
 * PrescriptionType and PrescriptionSubType stay null until they are assigned.
 */
using System;
using System.Collections.Generic;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionDto
    {
        /// <summary>
        /// Creating the lists here lets callers add drug lines, diagnoses and notes straight away
        /// without null checks. PrescriptionDate starts as local DateTime.Now, the moment the
        /// object is constructed.
        /// </summary>
        public PrescriptionDto()
        {
            PrescriptionDate = DateTime.Now;
            PrescriptionStatus = new PrescriptionStatusDto();
            PrescriptionDrugs = new List<PrescriptionDrugDto>();
            PrescriptionDiagnosis = new List<PrescriptionDiagnosisDto>(); 
            PrescriptionDescriptions = new List<PrescriptionDescriptionDto>();
            PrescriptionSignature = new PrescriptionSignatureDto();
            SgkUser = new SgkUserDto();
        }
        public int Id { get; set; }
        
        public int CorporationId { get; set; }
        public int PersonId { get; set; }
        /// <summary>
        /// This IdentityNumber is a non-nullable long, unlike the nullable one on PersonDto, so a
        /// missing value reads as 0.
        /// </summary>
        public long IdentityNumber { get; set; }
        public PersonDto Person { get; set; }

        
        public DateTime PrescriptionDate { get; set; }
        public string ProtocolNumber { get; set; }

        public string PrescriptionNumber { get; set; }
        public int ProvisionTypeId { get; set; }
        public ProvisionTypeDto ProvisionType { get; set; }

        /// <summary>
        /// Of the type ids, only PrescriptionTypeId is nullable, so it alone can be left unset
        /// rather than 0.
        /// </summary>
        public int? PrescriptionTypeId { get; set; }
        public PrescriptionTypeDto PrescriptionType { get; set; }

        public int PrescriptionSubTypeId { get; set; }
        public PrescriptionSubTypeDto PrescriptionSubType { get; set; }

        public string TrackingNumber { get; set; }
        public int FacilityCode { get; set; }
        public string SerialNumber { get; set; }
        public long DoctorIdentityNumber { get; set; }

        public string DoctorName { get; set; }
        public string DoctorLastName { get; set; }
        public int DoctorMedicalBranchCode { get; set; }
        public int DoctorCertificateCode { get; set; }
        public int PrescriptionStatusId { get; set; }
        public string SgkCode { get; set; }
        public string SgkMessage { get; set; }
        public PrescriptionStatusDto PrescriptionStatus { get; set; }

        public List<PrescriptionDrugDto> PrescriptionDrugs { get; set; }
        public List<PrescriptionDiagnosisDto> PrescriptionDiagnosis { get; set; }
        public List<PrescriptionDescriptionDto> PrescriptionDescriptions { get; set; }

        public SgkUserDto SgkUser { get; set; }
        public PrescriptionSignatureDto PrescriptionSignature { get; set; }


    }
}
