/*
 * Drives PrescriptionBL against the SGK service and the shared database collection. Signing builds
 * the ereceteBilgisi XML and signs it with the SGK user's PIN. Plain and signed prescriptions are
 * sent, found in the patient's list and deleted. A stored prescription can be sent by id only
 * after its signature is saved. Signed is the helper every successful signing goes through, and
 * Stored gives each test a freshly saved prescription read back whole, so tests do not share
 * records.
 */
using System.Linq;
using System.Text;
using ElleZa.Dto;
using SolveTec;
using Xunit;

namespace Backend.Tests
{
    /// <summary>PrescriptionBL's signing and its SGK operations, through the SGK stand-in.</summary>
    [Collection("db")]
    public class PrescriptionSgkTests
    {
        /// <summary>
        /// SignPrescription reports failure through Status and Message rather than by throwing. The
        /// returned message is therefore passed as the assertion text, and the single returned
        /// prescription carries the new signature.
        /// </summary>
        private static PrescriptionDto Signed(PrescriptionDto prescription)
        {
            var signed = PrescriptionBL.SignPrescription(prescription);
            Assert.True(signed.Status, signed.Message);
            return signed.Items.Single();
        }

        private static PrescriptionDto Stored() => Samples.Read(Samples.SavedPrescriptionId());

        [Fact]
        public void The_ereceteBilgisi_xml_is_signed_with_the_pin_of_the_sgk_user()
        {
            var prescription = Samples.Prescription();
            prescription.Id = 5;
            prescription.PersonId = 1;
            prescription.SgkUser = Samples.SgkUser();
            var signature = Signed(prescription).PrescriptionSignature;

            Assert.Equal(5, signature.PrescriptionId);
            Assert.Contains("<seriNo>1</seriNo>", signature.SignedXml);
            Assert.Contains("<ilacAdi>PARASETAMOL 500 MG 20 TABLET</ilacAdi>", signature.SignedXml);
            // The signature must cover exactly the UTF-8 bytes of SignedXml, as recovered by
            // BESSignTests.VerifiedContent.
            Assert.Equal(Encoding.UTF8.GetBytes(signature.SignedXml), BESSignTests.VerifiedContent(signature.Signature));

            // With a wrong PIN, signing fails with the service's PIN message. The signature object
            // is replaced first, so a null Signature shows that nothing was signed on this
            // attempt.
            prescription.SgkUser.PinCode = "0000";
            prescription.PrescriptionSignature = new PrescriptionSignatureDto();
            var refused = PrescriptionBL.SignPrescription(prescription);
            Assert.False(refused.Status);
            Assert.Equal("Token pin kodu hatalı!", refused.Message);
            Assert.Null(refused.Items.Single().PrescriptionSignature.Signature);
        }

        [Fact]
        public void A_prescription_is_sent_found_and_deleted_plain_or_signed()
        {
            var prescription = Stored();
            var sent = PrescriptionBL.SendPrescriptionToSgk(prescription.SgkUser, prescription);
            Assert.Equal("0000", sent.Code);
            Assert.Contains(PrescriptionBL.GetPrescriptionFromSgk(prescription.SgkUser, Samples.PatientIdentityNumber), x => x.PrescriptionNumber == sent.Prescription.PrescriptionNumber);
            // DeletePrescriptionFromSgk reads the number from the prescription, so it is copied
            // from the send result first.
            prescription.PrescriptionNumber = sent.Prescription.PrescriptionNumber;
            Assert.Equal("0000", PrescriptionBL.DeletePrescriptionFromSgk(prescription).Items.Single().Code);
            Assert.DoesNotContain(PrescriptionBL.GetPrescriptionFromSgk(prescription.SgkUser, Samples.PatientIdentityNumber), x => x.PrescriptionNumber == sent.Prescription.PrescriptionNumber);

            prescription.ProtocolNumber = DatabaseFixture.Unique("P");
            Signed(prescription);
            var signedSent = PrescriptionBL.SendESignaturePrescription(prescription).Items.Single();
            Assert.Equal("0000", signedSent.Code);
            Assert.Equal("Tok karnına", signedSent.Prescription.PrescriptionDrugs.Single().PrescriptionDrugDescriptions.Single().Description);
            Assert.Equal("0000", PrescriptionBL.DeleteESignaturePrescriptionFromSgk(prescription).Items.Single().Code);
            // Deleting the same signed prescription a second time gives 3001 rather than 0000 or
            // an exception.
            Assert.Equal("3001", PrescriptionBL.DeleteESignaturePrescriptionFromSgk(prescription).Items.Single().Code);

            // A corrupted signature text makes the signed send return code 2001 instead of
            // throwing.
            prescription.PrescriptionSignature.Signature = "bozuk";
            Assert.Equal("2001", PrescriptionBL.SendESignaturePrescription(prescription).Items.Single().Code);
        }

        [Fact]
        public void A_stored_prescription_is_sent_by_id_only_once_signed()
        {
            var prescription = Stored();
            // Sending by id checks for a stored signature: without one it returns Status false and
            // a message. Once SavePrescriptionSignature has stored the output of Signed, the same
            // call succeeds.
            var unsigned = PrescriptionBL.SendPrescriptionToSgk(prescription.Id);
            Assert.False(unsigned.Status);
            Assert.Equal("İmzalanmamış reçeteler SGK ya gönderilemez.", unsigned.Message);

            PrescriptionBL.SavePrescriptionSignature(Signed(prescription).PrescriptionSignature);
            var sent = PrescriptionBL.SendPrescriptionToSgk(prescription.Id).Items.Single();
            Assert.Equal("0000", sent.Code);
            Assert.Equal(Samples.PatientIdentityNumber, sent.Prescription.IdentityNumber);
        }
    }
}
