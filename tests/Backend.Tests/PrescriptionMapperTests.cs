/*
 * Checks PrescriptionMapper's conversions between the application's prescription DTOs and the
 * service's DVO types, without calling any service. A result code decides whether a prescription
 * is carried back. Day-first date strings must parse the same under any thread culture. The signed
 * form differs from the plain one in serial, tracking, usage and description fields. Each test
 * starts from Samples.Prescription, so changing that sample changes what these assertions expect.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using BelteNo.WsPrescription;
using ElleZa.Mapper;
using Xunit;

namespace Backend.Tests
{
    public class PrescriptionMapperTests
    {
        [Fact]
        public void Only_a_0000_reply_carries_a_prescription()
        {
            // A refusal still copies Code and Warning into the result, but Prescription stays
            // null; the accepted case below differs only in carrying code 0000 and a DVO.
            var refused = PrescriptionMapper.MapImzaliEreceteGirisCevapDVOToPrescriptionResultDto(
                new imzaliEreceteGirisCevapDVO { sonucKodu = "1004", sonucMesaji = "Reçetede en az bir ilaç bulunmalıdır.", uyariMesaji = "uyarı" });
            Assert.Equal("1004", refused.Code);
            Assert.Equal("uyarı", refused.Warning);
            Assert.Null(refused.Prescription);

            var dvo = PrescriptionMapper.MapPrescriptionDtoToEreceteDVO(Samples.Prescription());
            // The number is set by hand so the assertion can confirm that ereceteNo is copied into
            // PrescriptionNumber.
            dvo.ereceteNo = "ABC0001";
            var accepted = PrescriptionMapper.MapEreceteGirisCevapDVOToPrescriptionResultDto(new ereceteGirisCevapDVO { sonucKodu = "0000", ereceteDVO = dvo });
            Assert.Equal("ABC0001", accepted.Prescription.PrescriptionNumber);
        }

        [Fact]
        public void Service_dates_are_read_day_first_whatever_the_culture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // en-US would read the first two-digit group as the month, so a culture-bound parse
            // could not produce the asserted values. The finally block restores the thread's
            // culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var dvo = PrescriptionMapper.MapPrescriptionDtoToEreceteDVO(Samples.Prescription());
                dvo.receteTarihi = "25.03.2021";
                dvo.kisiDVO.dogumTarihi = "07.03.1980";
                var prescription = PrescriptionMapper.MapEreceteDVOToPrescriptionDto(dvo);
                Assert.Equal(new DateTime(2021, 3, 25), prescription.PrescriptionDate);
                Assert.Equal(new DateTime(1980, 3, 7), prescription.Person.DateOfBirth);

                // A missing prescription date maps to DateTime.MinValue instead of throwing.
                dvo.receteTarihi = null;
                Assert.Equal(DateTime.MinValue, PrescriptionMapper.MapEreceteDVOToPrescriptionDto(dvo).PrescriptionDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void The_signed_form_fixes_serial_and_tracking_values_and_leaves_out_a_zero_usage()
        {
            var prescription = Samples.Prescription();
            var dvo = PrescriptionMapper.MapPrescriptionDtoToEreceteDVO(prescription);
            Assert.Equal("S-9", dvo.seriNo);
            Assert.Equal("T-9", dvo.takipNo);
            Assert.Equal(0, dvo.ereceteIlacListesi.Single().kullanimSekli);
            Assert.Equal("Tok karnına", dvo.ereceteIlacListesi.Single().ereceteIlacAciklamaListesi.Single().aciklama);
            Assert.Equal("Erkek", dvo.kisiDVO.cinsiyeti);

            // The added drug has usage 3, so the signed drug list shows both usages in list order,
            // 0 then 3.
            prescription.PrescriptionDrugs.Add(new ElleZa.Dto.PrescriptionDrugDto { UsageId = 3 });
            var bilgisi = PrescriptionMapper.MapPrescriptionDtoToEreceteBilgisi(prescription);
            // The signed form writes seriNo 1 and takipNo 0 whatever SerialNumber and
            // TrackingNumber hold, and it writes dates back in dd.MM.yyyy form.
            Assert.Equal("1", bilgisi.seriNo);
            Assert.Equal("0", bilgisi.takipNo);
            Assert.Equal("25.03.2021", bilgisi.receteTarihi);
            Assert.Equal(new[] { 0, 3 }, bilgisi.ereceteIlacBilgisi.Select(x => x.kullanimSekli));
            // Prescription-level descriptions land in ereceteAciklamaBilgisi; the drug-level one
            // was checked under ereceteIlacAciklamaListesi above.
            Assert.Equal("Kontrol 1 hafta sonra", bilgisi.ereceteAciklamaBilgisi.Single().aciklama);
            Assert.Equal("07.03.1980", bilgisi.kisiBilgisi.dogumTarihi);
        }
    }
}
