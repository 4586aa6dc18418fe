/*
 * Tests PrescriptionBL against the database. It covers a new prescription built from a user, whole
 * saves with drug, diagnosis and description lines, and lists by corporation and date with paging.
 * It also covers the rule that refuses to delete sent or dispensed prescriptions, saves and
 * deletes of single lines, signatures, and the lookup lists. Samples supplies a savable
 * prescription with one line of each kind and reads a stored one back whole. Saved() is the save
 * step that most tests use: it calls SavePrescription and fails the test with the returned message
 * when Status is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTro.Entity;
using ElleZa.Dto;
using ElleZa.Enum;
using SolveTec;
using Syvotix.DataAccess.Provider;
using Xunit;

namespace Backend.Tests
{
    [Collection("db")]
    public class PrescriptionBLTests
    {
        private static PrescriptionDto Saved(PrescriptionDto prescription)
        {
            // The returned item is the stored DTO, so its Id and line ids can be used in the next
            // save.
            var result = PrescriptionBL.SavePrescription(prescription, true);
            Assert.True(result.Status, result.Message);
            return result.Items.Single();
        }

        [Fact]
        public void A_new_prescription_takes_the_doctor_from_the_parameters_and_the_next_protocol_number()
        {
            // The protocol number counts per year and per corporation. Deleting this year's
            // Protocol rows restarts the count, so the first new prescription gets "1".
            DataBase.DataAccessProvider().DeleteByQuery<Protocol>(x => x.Year == DateTime.Today.Year);
            // The user gives only the name, the last name and the corporation. The facility code,
            // the doctor's identity number and the branch code asserted below come from elsewhere,
            // and the last name comes from the user.
            var user = new SolveTec.Dto.UserDto { Name = "Ayşe", LastName = "Yılmaz", CorporationId = Samples.Corporation() };

            var first = PrescriptionBL.GetNewPrescription(user).Items.Single();
            Assert.Equal("1", first.ProtocolNumber);
            Assert.Equal(Samples.FacilityCode, first.FacilityCode);
            Assert.Equal(Samples.DoctorIdentityNumber, first.DoctorIdentityNumber);
            Assert.Equal(1100, first.DoctorMedicalBranchCode);
            Assert.Equal("Yılmaz", first.DoctorLastName);
            // GetNewPrescription already stores a row, so it can be read back by Id with the Ilac
            // type.
            Assert.Equal((int)PrescriptionTypeEnum.Ilac, Samples.Read(first.Id).PrescriptionTypeId);
            // A second call for the same corporation takes the next number, "2", and a new
            // corporation starts again at "1".
            Assert.Equal("2", PrescriptionBL.GetNewPrescription(user).Items.Single().ProtocolNumber);
            user.CorporationId = Samples.Corporation();
            Assert.Equal("1", PrescriptionBL.GetNewPrescription(user).Items.Single().ProtocolNumber);
        }

        [Fact]
        public void A_saved_prescription_is_read_back_whole_and_lines_no_longer_listed_are_removed()
        {
            var prescription = Samples.SavablePrescription();
            var secondDrug = Samples.Saved(new Drug { Name = "IBUPROFEN 400 MG 20 TABLET", Barcode = 8690000000003 });
            prescription.PrescriptionDrugs.Add(new PrescriptionDrugDto { DrugId = secondDrug.Id, Name = secondDrug.Name, Piece = 1, UsagePeriodUnitId = 3 });
            var secondDiagnosis = Samples.Saved(new Diagnosis { Code = "R51", Name = "Baş ağrısı" });
            prescription.PrescriptionDiagnosis.Add(new PrescriptionDiagnosisDto { DiagnosisId = secondDiagnosis.Id });
            var unit = Samples.Saved(new UsagePeriodUnit { Name = "Gün" });
            prescription.PrescriptionDrugs[0].UsagePeriodUnitId = unit.Id;
            // An IdentityNumber of 0 is filled from the patient on save, as the read below checks.
            prescription.IdentityNumber = 0;
            var saved = Saved(prescription);

            var read = Samples.Read(saved.Id);
            Assert.Equal(Samples.PatientIdentityNumber, read.IdentityNumber);
            Assert.Equal("Ali", read.Person.Name);
            Assert.Equal("İmza Bekliyor", read.PrescriptionStatus.Name);
            Assert.Equal("İlaç", read.PrescriptionType.Name);
            // Drug lines are read back in the order they were added.
            Assert.Equal(new[] { "PARASETAMOL 500 MG 20 TABLET", "IBUPROFEN 400 MG 20 TABLET" }, read.PrescriptionDrugs.Select(x => x.Drug.Name));
            Assert.Equal("Gün", read.PrescriptionDrugs[0].UsagePeriodUnit.Name);
            Assert.Equal("Tok karnına", read.PrescriptionDrugs[0].PrescriptionDrugDescriptions.Single().Description);
            Assert.Equal(new[] { "J06", "R51" }, read.PrescriptionDiagnosis.Select(x => x.Diagnosis.Code));
            Assert.Equal("Kontrol 1 hafta sonra", read.PrescriptionDescriptions.Single().Description);
            // The read prescription also carries the SGK user with the password, the pin and the
            // IsTest flag.
            Assert.Equal("sgk1234", read.SgkUser.Password);
            Assert.Equal(BESSignTests.Pin, read.SgkUser.PinCode);
            Assert.True(read.SgkUser.IsTest);

            // Removing lines from the saved DTO and saving it again deletes those rows. The
            // remaining drug keeps its own description.
            saved.PrescriptionDrugs.RemoveAt(1);
            saved.PrescriptionDiagnosis.RemoveAt(1);
            saved.PrescriptionDescriptions.Clear();
            Saved(saved);
            read = Samples.Read(saved.Id);
            Assert.Equal("Tok karnına", read.PrescriptionDrugs.Single().PrescriptionDrugDescriptions.Single().Description);
            Assert.Equal("J06", read.PrescriptionDiagnosis.Single().Diagnosis.Code);
            Assert.Empty(read.PrescriptionDescriptions);

            var withoutPerson = Samples.SavablePrescription();
            withoutPerson.PersonId = 0;
            // A missing person is refused with a message and a false Status, not with an
            // exception.
            var refused = PrescriptionBL.SavePrescription(withoutPerson, true);
            Assert.False(refused.Status);
            Assert.Equal("Kişi bilgisi girilmesi gerekmektedir.", refused.Message);
        }

        [Fact]
        public void Prescriptions_are_listed_by_corporation_and_by_date_range_with_paging()
        {
            // This prescription is never saved; it only supplies the CorporationId that the three
            // copies share.
            var prescription = Samples.SavablePrescription();
            foreach (var day in new[] { 10, 11, 12 })
            {
                var copy = Samples.SavablePrescription();
                copy.CorporationId = prescription.CorporationId;
                copy.PrescriptionDate = new DateTime(2024, 1, day);
                Saved(copy);
            }

            var all = PrescriptionBL.GetPrescriptionListByCorporationId(prescription.CorporationId).Items;
            Assert.Equal(3, all.Count);
            Assert.All(all, x => Assert.Equal("J06", x.PrescriptionDiagnosis.Single().Diagnosis.Code));
            Assert.All(all, x => Assert.Equal("Tok karnına", x.PrescriptionDrugs.Single().PrescriptionDrugDescriptions.Single().Description));
            Assert.All(all, x => Assert.Equal("Kontrol 1 hafta sonra", x.PrescriptionDescriptions.Single().Description));
            Assert.Equal("İmza Bekliyor", all[0].PrescriptionStatus.Name);
            Assert.Equal("Ali", all[0].Person.Name);

            // From Jan 11 with no end, the 11th and the 12th match, giving 2 rows on page 1 of
            // size 10.
            var fromThe11th = PrescriptionBL.GetPrescriptionList(prescription.CorporationId, new DateTime(2024, 1, 11), null, 1, 10).Items;
            Assert.Equal(2, fromThe11th.Count);
            Assert.Equal("PARASETAMOL 500 MG 20 TABLET", fromThe11th[0].PrescriptionDrugs.Single().Drug.Name);
            // Jan 1 up to Jan 11 yields only Jan 10, so a prescription dated exactly on the end
            // date is left out.
            Assert.Single(PrescriptionBL.GetPrescriptionList(prescription.CorporationId, new DateTime(2024, 1, 1), new DateTime(2024, 1, 11)).Items);
            Assert.Single(PrescriptionBL.GetPrescriptionList(prescription.CorporationId, new DateTime(2024, 1, 1), null, 2, 2).Items);
            // Three records with a page size of 2 give two pages, since 3 / 2 is rounded up to 2.
            var paging = PrescriptionBL.GetPrescriptionListCount(prescription.CorporationId, new DateTime(2024, 1, 1), null, 2);
            Assert.Equal(3, paging.RecordCount);
            Assert.Equal(2, paging.PageCount);
        }

        [Fact]
        public void Only_a_prescription_not_sent_nor_dispensed_is_deleted()
        {
            var prescription = Saved(Samples.SavablePrescription());
            // A signature alone does not block deletion, and deleting the prescription also
            // removes its drug lines.
            PrescriptionBL.SavePrescriptionSignature(prescription.Id, "imza");
            Assert.True(PrescriptionBL.DeletePrescription(prescription.Id).Status);
            Assert.Empty(PrescriptionBL.GetPrescription(prescription.Id).Items);
            Assert.Empty(DataBase.DataAccessProvider().Select<PrescriptionDrug>(x => x.PrescriptionId == prescription.Id));

            var sent = Samples.SavablePrescription();
            // A PrescriptionNumber alone, or the Ilaclandi status alone, is enough to have the
            // deletion refused with the same message.
            sent.PrescriptionNumber = "ABC0001";
            var dispensed = Samples.SavablePrescription();
            dispensed.PrescriptionStatusId = (int)PrescriptionStatusEnum.Ilaclandi;
            foreach (var kept in new[] { Saved(sent), Saved(dispensed) })
            {
                var refused = PrescriptionBL.DeletePrescription(kept.Id);
                Assert.False(refused.Status);
                Assert.Equal("SGK'ya gönderilmiş reçeteler silinemez.", refused.Message);
                Assert.Single(PrescriptionBL.GetPrescription(kept.Id).Items);
            }
        }

        [Fact]
        public void Diagnoses_drugs_and_descriptions_are_saved_and_deleted_one_by_one()
        {
            var prescription = Saved(Samples.SavablePrescription());
            var drug = Samples.Saved(new Drug { Name = "OMEPRAZOL 20 MG 28 KAPSUL", Barcode = 8690000000024 });
            var usage = Samples.Saved(new Usage { Name = "Ağızdan" });

            // The saved line takes its Name and Barcode from the drug and comes back with Usage
            // and Drug filled.
            var line = PrescriptionBL.SavePrescriptionDrug(new PrescriptionDrugDto { PrescriptionId = prescription.Id, DrugId = drug.Id, UsageId = usage.Id }, true).Items.Single();
            Assert.Equal("OMEPRAZOL 20 MG 28 KAPSUL", line.Name);
            Assert.Equal(8690000000024, line.Barcode);
            Assert.Equal("Ağızdan", line.Usage.Name);
            Assert.Equal(drug.Id, line.Drug.Id);

            var diagnosis = PrescriptionBL.SavePrescriptionDiagnosis(new PrescriptionDiagnosisDto { PrescriptionId = prescription.Id, DiagnosisId = prescription.PrescriptionDiagnosis[0].DiagnosisId }, true).Items.Single();
            Assert.Equal("J06", diagnosis.Diagnosis.Code);
            var descriptionType = Samples.Saved(new DescriptionType { Name = "Tanı" });
            var description = PrescriptionBL.SavePrescriptionDescription(new PrescriptionDescriptionDto { PrescriptionId = prescription.Id, DescriptionTypeId = descriptionType.Id, Description = "Not" }, true).Items.Single();
            Assert.Equal("Tanı", description.DescriptionType.Name);
            // The sample's own drug plus the new line gives two lines.
            Assert.Equal(2, Samples.Read(prescription.Id).PrescriptionDrugs.Count);

            PrescriptionBL.DeletePrescriptionDrug(line.Id);
            PrescriptionBL.DeletePrescriptionDiagnosis(diagnosis.Id);
            PrescriptionBL.DeletePrescriptionDescription(description.Id);
            var read = Samples.Read(prescription.Id);
            // Each delete removes only the line it was given, leaving the sample's own line of
            // each kind.
            Assert.Single(read.PrescriptionDrugs);
            Assert.Single(read.PrescriptionDiagnosis);
            Assert.Single(read.PrescriptionDescriptions);
        }

        [Fact]
        public void A_signature_is_saved_by_prescription_id_or_whole_and_read_back()
        {
            var prescription = Saved(Samples.SavablePrescription());
            // With no signature stored, the read reports Status false.
            Assert.False(PrescriptionBL.GetPrescriptionSignature(prescription.Id).Status);

            var signature = PrescriptionBL.SavePrescriptionSignature(prescription.Id, "imza-1").Items.Single();
            // Saving by prescription id again replaces the value instead of adding a second
            // signature, so Single() still holds.
            PrescriptionBL.SavePrescriptionSignature(prescription.Id, "imza-2");
            Assert.Equal("imza-2", PrescriptionBL.GetPrescriptionSignature(prescription.Id).Items.Single().Signature);

            signature.Signature = "imza-3";
            signature.SignedXml = "<ereceteBilgisi />";
            // The whole DTO is saved, including SignedXml, and is read back with the prescription.
            PrescriptionBL.SavePrescriptionSignature(signature);
            Assert.Equal("<ereceteBilgisi />", Samples.Read(prescription.Id).PrescriptionSignature.SignedXml);

            var other = Saved(Samples.SavablePrescription());
            // A DTO with only a PrescriptionId and no Id is saved as a new signature; the second
            // such save still leaves a single one holding the latest value.
            PrescriptionBL.SavePrescriptionSignature(new PrescriptionSignatureDto { PrescriptionId = other.Id, Signature = "imza-4" });
            Assert.Equal("imza-4", PrescriptionBL.GetPrescriptionSignature(other.Id).Items.Single().Signature);
            PrescriptionBL.SavePrescriptionSignature(new PrescriptionSignatureDto { PrescriptionId = other.Id, Signature = "imza-5" });
            Assert.Equal("imza-5", PrescriptionBL.GetPrescriptionSignature(other.Id).Items.Single().Signature);
        }

        [Fact]
        public void The_lookups_of_a_prescription_are_listed()
        {
            // The unique name makes each search return only the rows saved here.
            var name = DatabaseFixture.Unique("L");
            var drug = Samples.Saved(new Drug { Name = name });
            var diagnosis = Samples.Saved(new Diagnosis { Name = name, Code = "Z00" });
            var usage = Samples.Saved(new Usage { Name = name });
            var unit = Samples.Saved(new UsagePeriodUnit { Name = name });
            var branch = Samples.Saved(new MedicalBranch { Name = name, Code = "1100" });
            var descriptionType = Samples.Saved(new DescriptionType { Name = name });

            // The arguments are the search text, the page size 10 and page 1.
            Assert.Equal(drug.Id, PrescriptionBL.GetDrugList(name, 10, 1).Single().Id);
            Assert.Equal(name, PrescriptionBL.GetDrugById(drug.Id).Name);
            Assert.Equal(1, PrescriptionBL.GetDrugListCount(name));
            Assert.Equal("Z00", PrescriptionBL.GetDiagnosisList(name, 10, 1).Single().Code);
            Assert.Equal(name, PrescriptionBL.GetDiagnosisById(diagnosis.Id).Name);
            Assert.Equal(1, PrescriptionBL.GetDiagnosisListCount(name));
            Assert.Equal(name, PrescriptionBL.GetUsageById(usage.Id).Name);
            Assert.Contains(PrescriptionBL.GetUsageList(), x => x.Id == usage.Id);
            Assert.Equal(name, PrescriptionBL.GetUsagePeriodUnitById(unit.Id).Name);
            Assert.Contains(PrescriptionBL.GetUsagePeriodUnitList(), x => x.Id == unit.Id);
            Assert.Equal("1100", PrescriptionBL.GetMedicalBranchList().Single(x => x.Id == branch.Id).Code);
            Assert.Equal(name, PrescriptionBL.GetDescriptionTypeById(descriptionType.Id).Name);
            Assert.Contains(PrescriptionBL.GetDescriptionTypeList(), x => x.Id == descriptionType.Id);
            Assert.Equal("İlk", PrescriptionBL.GetProvisionTypeList().Single(x => x.Id == (int)ProvisionTypeEnum.Ilk).Name);
            Assert.Equal("İlaç", PrescriptionBL.GetPrescriptionTypeList().Single().Name);
            Assert.Equal("Normal", PrescriptionBL.GetPrescriptionSubTypeList().Single(x => x.Id == (int)PrescriptionSubTypeEnum.Normal).Name);
            // The status list holds exactly the ids 1 to 4, in that order.
            Assert.Equal(new[] { 1, 2, 3, 4 }, PrescriptionBL.GetPrescriptionStatusList().Select(x => x.Id));
            Assert.Equal("SGK'ya Gönderildi", PrescriptionBL.GetPrescriptionStatusList().Single(x => x.Id == (int)EPrescriptionStatus.SentToSGK).Name);
        }
    }
}
