/*
 * Checks that ReportBL.FillReport sets FastReport parameters from one examination's
 * ExaminationDetail rows and from a user's certificate. Details are saved under a random
 * examination id, so rows from earlier runs are unlikely to mix in. One detail under the next id
 * checks that GetExaminationDetailList loads the related value and parameter. Choice answers come
 * out as paired Evet/Hayir fields holding X or an empty string. Free-text answers are copied or
 * formatted. A user id with no user leaves the doctor fields empty.
 */
using System;
using System.Linq;
using AlreTro.Entity;
using FastReport;
using SolveTec;
using SolveTec.Dto;
using Xunit;

namespace Backend.Tests
{
    [Collection("db")]
    public class ReportTests
    {
        /// <summary>
        /// Saves one detail row. valueId selects a stored choice and text carries free input; the
        /// defaults, 0 and null, leave the other kind unset.
        /// </summary>
        private static void Detail(int examinationId, int parameterId, int valueId = 0, string text = null) =>
            Samples.Saved(new ExaminationDetail { ExaminationId = examinationId, ExaminationParameterId = parameterId, ExaminationParameterValueId = valueId, ExaminationParameterValueText = text });

        [Fact]
        public void A_report_is_filled_from_the_examination_details_and_the_doctors_certificate()
        {
            // The upper bound keeps examinationId + 1, used below, from overflowing int.
            var examinationId = new Random().Next(100000, int.MaxValue - 1);
            var value = Samples.Saved(new ExaminationParameterValue { Name = "Var" });
            var parameter = Samples.Saved(new ExaminationParameter { Name = "Kronik hastalık", ExaminationParameterGroupId = 3 });
            // The fixed parameter and value ids are the ones FillReport reads; as the assertions
            // show, value 1 marks the Evet field of a pair and value 2 the Hayir field.
            Detail(examinationId, 1, value.Id);
            Detail(examinationId, 10, 1);
            Detail(examinationId, 11, 2);
            Detail(examinationId, 27, 1);
            Detail(examinationId, 33, 1);
            Detail(examinationId, 34, 1);
            Detail(examinationId, 5, text: "Yok");
            Detail(examinationId, 45, text: "120/80");
            Detail(examinationId, 50, text: "Çalışabilir");
            // This row sits on the next examination id, so it stays out of the report filled for
            // examinationId and is read only by the detail-list check.
            Detail(examinationId + 1, parameter.Id, value.Id);
            var user = AccountBL.SaveUser(new UserDto { Name = "Ayşe", LastName = "Yılmaz", Email = DatabaseFixture.Unique("d") + "@mail.example", CorporationId = 1 }).Items.Single();
            AccountBL.SaveUserCertificate(new UserCertificateDto { UserId = user.Id, CertificateDate = new DateTime(2010, 6, 1), CertificateNumber = "D-42" });

            var detail = ExaminationBL.GetExaminationDetailList(examinationId + 1).Items.Single();
            Assert.Equal("Var", detail.ExaminationParameterValue.Name);
            Assert.Equal(3, detail.ExaminationParameter.ExaminationParameterGroupId);

            var report = ReportBL.FillReport(new Report(), examinationId, user.Id);
            Assert.Equal("Var", report.GetParameterValue("ParKonjanitalKronikHastalik"));
            Assert.Equal("Yok", report.GetParameterValue("ParDiger"));
            Assert.Equal("X", report.GetParameterValue("ParBalgamliOksurukEvet"));
            Assert.Equal("", report.GetParameterValue("ParBalgamliOksurukHayir"));
            Assert.Equal("", report.GetParameterValue("ParNefesDarligiEvet"));
            Assert.Equal("X", report.GetParameterValue("ParNefesDarligiHayir"));
            Assert.Equal("X", report.GetParameterValue("ParGormeHayir"));
            Assert.Equal("X", report.GetParameterValue("ParHastanedeYattiEvetTani"));
            Assert.Equal("", report.GetParameterValue("ParAmeliyatGecirdiEvetTani"));
            Assert.Equal("X", report.GetParameterValue("ParSiharaIciyorEvet"));
            Assert.Equal("", report.GetParameterValue("ParSiharaIciyorHayir"));
            Assert.Equal("X", report.GetParameterValue("ParAlkolAliyorEvet"));
            Assert.Equal("", report.GetParameterValue("ParAlkolAliyorHayir"));
            // Free text is formatted: the blood pressure gets its unit appended, and the opinion
            // is numbered, leaving ParKanaat2 null when there is only one opinion.
            Assert.Equal("120/80 mm-Hg", report.GetParameterValue("ParTA"));
            Assert.Equal("1 - Çalışabilir", report.GetParameterValue("ParKanaat1"));
            Assert.Null(report.GetParameterValue("ParKanaat2"));
            Assert.Equal("Ayşe Yılmaz", report.GetParameterValue("ParHekimAdSoyad"));
            Assert.Equal("01.06.2010  D-42", report.GetParameterValue("ParDiplomaTarihVeNo"));

            // User id -1 matches no user or certificate, and the doctor fields then become empty
            // strings rather than null.
            var withoutCertificate = ReportBL.FillReport(new Report(), examinationId, -1);
            Assert.Equal("", withoutCertificate.GetParameterValue("ParHekimAdSoyad"));
            Assert.Equal("", withoutCertificate.GetParameterValue("ParIsyeriHekimBelgesiTarihVeNo"));
        }
    }
}
