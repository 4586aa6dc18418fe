/*
 * Calls the SGK prescription web service through PrescriptionWs and UtilityOperationBL, without
 * PrescriptionBL. A prescription is sent, found in the patient's list and deleted. Refusals come
 * back as result codes and bad credentials raise a fault. Drug and active ingredient lists are
 * read from the service and saved to the database. Send and ListOfPatient build their requests
 * from the Samples values. The save tests use a random barcode or a unique code to find their own
 * rows among those of other runs.
 */
using System;
using System.Linq;
using BelteNo;
using BelteNo.WsPrescription;
using ElleZa;
using ElleZa.Dto;
using ElleZa.Enum;
using ElleZa.Mapper;
using Syvotix.DataAccess.Provider;
using Xunit;

namespace Backend.Tests
{
    /// <summary>The SGK services through BelteNo's clients and the SGK stand-in.</summary>
    [Collection("db")]
    public class SgkServiceTests
    {
        /// <summary>
        /// Maps the DTO with the plain mapper and adds the facility and doctor numbers; only the
        /// password varies, so the credential test can reuse this helper.
        /// </summary>
        private static ereceteGirisCevapDVO Send(PrescriptionDto prescription, string password = "sgk1234")
        {
            var request = new ereceteGirisIstekDVO
            {
                ereceteDVO = PrescriptionMapper.MapPrescriptionDtoToEreceteDVO(prescription),
                tesisKodu = Samples.FacilityCode,
                doktorTcKimlikNo = Samples.DoctorIdentityNumber
            };
            return new PrescriptionWs().SendPrescription("10000000146", password, request, true);
        }

        private static ereceteListeSorguCevapDVO ListOfPatient() => new PrescriptionWs().GetPrescriptionList("10000000146", "sgk1234",
            new ereceteListeSorguIstekDVO { hastaTcKimlikNo = Samples.PatientIdentityNumber, doktorTcKimlikNo = Samples.DoctorIdentityNumber, tesisKodu = Samples.FacilityCode }, false);

        [Fact]
        public void A_prescription_is_sent_listed_and_deleted()
        {
            // The answer is mapped back through the same mapper, so the date, drug, diagnosis and
            // birth date checks cover the round trip through the service.
            var sent = PrescriptionMapper.MapEreceteGirisCevapDVOToPrescriptionResultDto(Send(Samples.Prescription()));
            Assert.Equal("0000", sent.Code);
            var number = sent.Prescription.PrescriptionNumber;
            Assert.False(string.IsNullOrEmpty(number));
            Assert.Equal(new DateTime(2021, 3, 25), sent.Prescription.PrescriptionDate);
            Assert.Equal("PARASETAMOL 500 MG 20 TABLET", sent.Prescription.PrescriptionDrugs.Single().Name);
            Assert.Equal("J06", sent.Prescription.PrescriptionDiagnosis.Single().Diagnosis.Code);
            Assert.Equal(new DateTime(1980, 3, 7), sent.Prescription.Person.DateOfBirth);
            Assert.Contains(ListOfPatient().ereceteListesi, x => x.ereceteNo == number);

            var delete = new ereceteSilIstekDVO { ereceteNo = number, tesisKodu = Samples.FacilityCode, doktorTcKimlikNo = Samples.DoctorIdentityNumber };
            Assert.Equal("0000", new PrescriptionWs().DeletePrescription("10000000146", "sgk1234", delete, false).sonucKodu);
            Assert.DoesNotContain(ListOfPatient().ereceteListesi, x => x.ereceteNo == number);
            // A second delete of an already deleted number returns 3001 instead of throwing.
            var again = new PrescriptionWs().DeletePrescription("10000000146", "sgk1234", delete, false);
            Assert.Equal("3001", again.sonucKodu);
        }

        [Fact]
        public void A_refused_prescription_carries_the_services_code_and_message()
        {
            var prescription = Samples.Prescription();
            // The service rejects this identity number with 1003 and its message, and the mapped
            // result then has no prescription.
            prescription.IdentityNumber = 12345678901;
            var refused = PrescriptionMapper.MapEreceteGirisCevapDVOToPrescriptionResultDto(Send(prescription));
            Assert.Equal("1003", refused.Code);
            Assert.Equal("Hasta T.C. kimlik numarası hatalı.", refused.Message);
            Assert.Null(refused.Prescription);

            prescription = Samples.Prescription();
            // With no drugs the prescription still maps and is sent; the service answers 1004.
            prescription.PrescriptionDrugs.Clear();
            Assert.Equal("1004", Send(prescription).sonucKodu);
        }

        [Fact]
        public void Wrong_credentials_end_in_a_fault()
        {
            // A credential failure surfaces as an exception whose type is named FaultException,
            // with the service's message as Exception.Message.
            var ex = Assert.ThrowsAny<Exception>(() => Send(Samples.Prescription(), "wrong"));
            Assert.Equal("FaultException", ex.GetType().Name);
            Assert.Equal("Kullanıcı adı veya şifre hatalı.", ex.Message);
        }

        [Fact]
        public void Drug_lists_are_read_per_type_and_all_together()
        {
            // The red list has two drugs with known barcodes. The combined list has 28 entries
            // over types 1 to 14, and its red entries come in the same order as those from the
            // per-type call.
            var red = UtilityOperationBL.GetDrugList(Samples.SgkUser(), EDrugType.RedPrescriptionDrug);
            Assert.Equal(2, red.Count);
            Assert.All(red, x => Assert.Equal((int)EDrugType.RedPrescriptionDrug, x.DrugTypeId));
            Assert.Equal(new long[] { 8690000000005, 8690000000006 }, red.Select(x => x.Barcode));
            Assert.Equal(10, red[0].PackingQuantity);

            var all = UtilityOperationBL.GetAllDrugList(Samples.SgkUser());
            Assert.Equal(28, all.Count);
            Assert.Equal(Enumerable.Range(1, 14), all.Select(x => x.DrugTypeId).Distinct().OrderBy(x => x));
            Assert.Equal(red.Select(x => x.Name), all.Where(x => x.DrugTypeId == (int)EDrugType.RedPrescriptionDrug).Select(x => x.Name));
        }

        [Fact]
        public void Active_ingredient_lists_are_read_per_type_all_together_and_from_the_sut_list()
        {
            var abroad = UtilityOperationBL.GetActiveIngredientList(Samples.SgkUser(), EActiveIngredientType.AbroadDrugActiveIngredient);
            Assert.Equal(new[] { "SGKY01", "SGKY02" }, abroad.Select(x => x.Code));
            Assert.Equal("12 MG", abroad[0].ContentAmount);
            Assert.Equal("FLAKON", abroad[0].Formula);

            var all = UtilityOperationBL.GetAllActiveIngredientList(Samples.SgkUser());
            // The combined list comes grouped by type, two entries of type 1 followed by two of
            // type 2.
            Assert.Equal(new[] { 1, 1, 2, 2 }, all.Select(x => x.ActiveIngredientTypeId));

            var sut = UtilityOperationBL.GetActiveIngredientSutList(Samples.SgkUser());
            Assert.Equal(new[] { "SGKS01", "SGKS02" }, sut.Select(x => x.Code));
            // Every SUT entry is typed as a local drug active ingredient.
            Assert.All(sut, x => Assert.Equal((int)EActiveIngredientType.LocalDrugActiveIngredient, x.ActiveIngredientTypeId));
        }

        [Fact]
        public void Saving_the_drug_list_inserts_new_drugs_and_updates_one_found_by_barcode_and_type()
        {
            var drugs = UtilityOperationBL.GetDrugList(Samples.SgkUser(), EDrugType.ActiveDrug);
            // Multiplying by 10 as a long cannot overflow. Every random barcode then ends in 0 and
            // barcode + 1 ends in 1; for example, 123 gives 1230 and 1231.
            var barcode = new Random().Next(1, int.MaxValue) * 10L;
            drugs[0].Barcode = barcode;
            drugs[1].Barcode = barcode + 1;
            UtilityOperationBL.SaveDrugList(drugs);

            // The second save sends one drug with the first barcode and a new name. Because it is
            // found by barcode and type, that row is updated, leaving two rows instead of three.
            var again = UtilityOperationBL.GetDrugList(Samples.SgkUser(), EDrugType.ActiveDrug).Take(1).ToList();
            again[0].Barcode = barcode;
            again[0].Name = "YENİ AD";
            UtilityOperationBL.SaveDrugList(again);

            var saved = DataBase.DataAccessProvider().Select<AlreTro.Entity.Drug>(x => x.Barcode == barcode || x.Barcode == barcode + 1);
            Assert.Equal(2, saved.Count);
            Assert.Equal("YENİ AD", saved.Single(x => x.Barcode == barcode).Name);
            Assert.All(saved, x => Assert.Equal((int)EDrugType.ActiveDrug, x.DrugTypeId));
        }

        [Fact]
        public void Saving_the_active_ingredient_list_inserts_new_ones_and_updates_one_found_by_code()
        {
            // A unique code makes the first save insert. The second save with the same code
            // updates only the name, while ContentAmount keeps the value from the service list.
            var code = DatabaseFixture.Unique("EM");
            var list = UtilityOperationBL.GetActiveIngredientList(Samples.SgkUser(), EActiveIngredientType.LocalDrugActiveIngredient);
            list[0].Code = code;
            UtilityOperationBL.SaveActiveIngredientList(list.Take(1).ToList());
            list[0].Name = "YENİ ETKİN MADDE";
            UtilityOperationBL.SaveActiveIngredientList(list.Take(1).ToList());

            var saved = DataBase.DataAccessProvider().Select<AlreTro.Entity.ActiveIngredient>(x => x.Code == code).Single();
            Assert.Equal("YENİ ETKİN MADDE", saved.Name);
            Assert.Equal("500 MG", saved.ContentAmount);
        }
    }
}
