/*
 * Builds the data the tests share, in two layers. Prescription returns an in-memory prescription
 * that the SGK service accepts. SavablePrescription ties it to a new corporation and to a saved
 * person, drug and diagnosis, so PrescriptionBL can store it. Corporation writes the SGK user
 * name, password, PIN and doctor codes as Parameter rows. These repeat the values in SgkUser, so
 * in-memory and stored prescriptions describe the same SGK user. Every helper that saves creates
 * new rows, so callers never share records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTro.Entity;
using ElleZa.Dto;
using SolveTec;
using Syvotix.DataAccess.Provider;

namespace Backend.Tests
{
    /// <summary>Data the tests share: the SGK stand-in's user and a prescription it accepts.</summary>
    public static class Samples
    {
        /// <summary>
        /// SgkServiceTests sends with these numbers; changing the patient number to another value
        /// makes the service refuse with 1003.
        /// </summary>
        public const long DoctorIdentityNumber = 10000000146;
        public const long PatientIdentityNumber = 12345678950;
        public const int FacilityCode = 11069032;

        /// <summary>
        /// These credentials are passed straight to service calls; PinCode is the token PIN from
        /// BESSignTests that signing checks against.
        /// </summary>
        public static SgkUserDto SgkUser() => new SgkUserDto
        {
            UserName = "10000000146",
            Password = "sgk1234",
            PinCode = BESSignTests.Pin,
            FacilityCode = FacilityCode,
            DoctorIdentityNumber = DoctorIdentityNumber,
        };

        /// <summary>A new corporation whose parameters are the SGK stand-in's user, the token's PIN and
        /// the doctor's codes; returns its id.</summary>
        public static int Corporation()
        {
            // A unique name per call keeps the parameter rows of different tests under different
            // corporations.
            var corporation = new Corporation { Name = DatabaseFixture.Unique("Kurum") };
            // The corporation is saved first so that its Id is set before the parameter rows refer
            // to it.
            var db = DataBase.DataAccessProvider();
            db.Save(corporation);
            // Each entry becomes one Parameter row; every value is stored as text, including the
            // flag for IsTest.
            var values = new Dictionary<ParameterTypeEnum, string>
            {
                [ParameterTypeEnum.FacilityCode] = FacilityCode.ToString(),
                [ParameterTypeEnum.DoctorIdentityNumber] = DoctorIdentityNumber.ToString(),
                [ParameterTypeEnum.DoctorMedicalBranchCode] = "1100",
                [ParameterTypeEnum.DoctorCertificateCode] = "0",
                [ParameterTypeEnum.UserName] = "10000000146",
                [ParameterTypeEnum.Password] = "sgk1234",
                [ParameterTypeEnum.PinCode] = BESSignTests.Pin,
                [ParameterTypeEnum.IsTest] = "true",
            };
            // ParameterTypeId stores the enum's integer value, so the row's type follows the
            // dictionary key.
            foreach (var value in values)
                db.Save(new Parameter { CorporationId = corporation.Id, ParameterTypeId = (int)value.Key, Value = value.Value });
            return corporation.Id;
        }

        /// <summary>Saves an entity of a test and returns it.</summary>
        public static T Saved<T>(T entity) where T : Syvotix.DataAccess.Provider.Abstract.BaseEntity
        {
            // Callers read the entity's Id straight after this returns, so Save must have filled
            // it.
            DataBase.DataAccessProvider().Save(entity);
            return entity;
        }

        /// <summary>A prescription of a new corporation, with a saved person, drug and diagnosis.</summary>
        public static PrescriptionDto SavablePrescription()
        {
            var prescription = Prescription();
            // Each call creates a new corporation, person, drug and diagnosis and copies their ids
            // into the prescription; the person's identity number and the drug's barcode and name
            // match the in-memory sample.
            prescription.CorporationId = Corporation();
            prescription.PersonId = Saved(new Person { Name = "Ali", LastName = "Demir", IdentityNumber = PatientIdentityNumber, GenderId = 1, CorporationId = prescription.CorporationId }).Id;
            prescription.PrescriptionDrugs.Single().DrugId = Saved(new Drug { Name = "PARASETAMOL 500 MG 20 TABLET", Barcode = 8690000000001 }).Id;
            prescription.PrescriptionDiagnosis.Single().DiagnosisId = Saved(new Diagnosis { Code = "J06", Name = "Üst solunum yolu enfeksiyonu" }).Id;
            prescription.PrescriptionStatusId = 1;
            return prescription;
        }

        /// <summary>Saves a SavablePrescription, of the given corporation if one is named (1 is the
        /// agent's), changed as asked; returns its id.</summary>
        public static int SavedPrescriptionId(int? corporationId = null, Action<PrescriptionDto> change = null)
        {
            var prescription = SavablePrescription();
            // Without an argument, the new corporation from SavablePrescription stays. change runs
            // after this line, so it can override any field, the corporation included.
            prescription.CorporationId = corporationId ?? prescription.CorporationId;
            change?.Invoke(prescription);
            return PrescriptionBL.SavePrescription(prescription, true).Items.Single().Id;
        }

        /// <summary>A stored prescription read whole, as the web API gives it.</summary>
        public static PrescriptionDto Read(int id) => PrescriptionBL.GetPrescription(id, true, true, true).Items.Single();

        /// <summary>
        /// Serial and tracking numbers differ from what the signed form writes, and the drug has
        /// usage 0 and one description. This lets the mapper tests see how each field is handled in
        /// both forms.
        /// </summary>
        public static PrescriptionDto Prescription() => new PrescriptionDto
        {
            FacilityCode = FacilityCode,
            DoctorIdentityNumber = DoctorIdentityNumber,
            DoctorName = "Ayşe",
            DoctorLastName = "Yılmaz",
            DoctorMedicalBranchCode = 1100,
            DoctorCertificateCode = 0,
            IdentityNumber = PatientIdentityNumber,
            PrescriptionDate = new DateTime(2021, 3, 25),
            ProtocolNumber = "7",
            PrescriptionTypeId = 1,
            PrescriptionSubTypeId = 1,
            ProvisionTypeId = 1,
            SerialNumber = "S-9",
            TrackingNumber = "T-9",
            Person = new PersonDto { Name = "Ali", LastName = "Demir", IdentityNumber = PatientIdentityNumber, GenderId = 1, DateOfBirth = new DateTime(1980, 3, 7) },
            PrescriptionDrugs = new List<PrescriptionDrugDto>
            {
                new PrescriptionDrugDto
                {
                    // The name here is the one the signing test expects as ilacAdi in the signed
                    // XML.
                    Barcode = 8690000000001, Name = "PARASETAMOL 500 MG 20 TABLET", Piece = 1, Dose1 = 2, Dose2 = 1.5m,
                    UsagePeriod = 1, UsagePeriodUnitId = 3, UsageId = 0,
                    PrescriptionDrugDescriptions = new List<PrescriptionDescriptionDto> { new PrescriptionDescriptionDto { DescriptionTypeId = 2, Description = "Tok karnına" } }
                }
            },
            PrescriptionDiagnosis = new List<PrescriptionDiagnosisDto> { new PrescriptionDiagnosisDto { Diagnosis = new DiagnosisDto { Code = "J06", Name = "Üst solunum yolu enfeksiyonu" } } },
            PrescriptionDescriptions = new List<PrescriptionDescriptionDto> { new PrescriptionDescriptionDto { DescriptionTypeId = 1, Description = "Kontrol 1 hafta sonra" } },
        };
    }
}
