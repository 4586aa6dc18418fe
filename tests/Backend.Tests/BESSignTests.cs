/*
 * Checks that BESSign produces base64 CMS signatures with the data attached. VerifiedContent
 * decodes a result, verifies the signature, requires one signer with a certificate and the
 * expected digest algorithm, and returns the embedded content. Tests compare that content with the
 * input. A wrong pin must give a false Status and no items.
 */
using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Text;
using SyvotixEimzaFactory;
using Xunit;

namespace Backend.Tests
{
    public class BESSignTests
    {
        /// <summary>
        /// PrescriptionBLTests also expects this value as the stored SGK pin code.
        /// </summary>
        public const string Pin = "1234";

        /// <summary>Decodes a BESSign result and checks it as the SGK service would.</summary>
        public static byte[] VerifiedContent(string signature)
        {
            var cms = new SignedCms();
            cms.Decode(Convert.FromBase64String(signature));
            // Passing true checks the signature only and skips validating the certificate chain,
            // so a signing certificate without a trusted root still passes.
            cms.CheckSignature(true);
            // Single() fails the test if the CMS holds more than one signer.
            var signer = cms.SignerInfos.Cast<SignerInfo>().Single();
            Assert.Equal("2.16.840.1.101.3.4.2.1", signer.DigestAlgorithm.Value);
            Assert.NotNull(signer.Certificate);
            // The content is present only because the data is attached; a detached signature would
            // fail the comparisons.
            return cms.ContentInfo.Content;
        }

        [Fact]
        public void Sign_signs_the_utf8_text_with_the_data_attached()
        {
            var result = BESSign.Sign(Pin, "<ereceteBilgisi>İlaç</ereceteBilgisi>");

            Assert.True(result.Status, result.Message);
            Assert.Equal("<ereceteBilgisi>İlaç</ereceteBilgisi>", Encoding.UTF8.GetString(VerifiedContent(result.Items.Single())));
        }

        [Fact]
        public void SignByteArray_signs_the_bytes()
        {
            // The bytes include 0 and values above 127, which a text round trip could alter.
            var data = new byte[] { 0, 1, 2, 250, 255 };
            var result = BESSign.SignByteArray(Pin, data);

            Assert.True(result.Status, result.Message);
            Assert.Equal(data, VerifiedContent(result.Items.Single()));
        }

        [Fact]
        public void A_wrong_pin_gives_no_signature_and_a_message()
        {
            var result = BESSign.Sign("0000", "text");

            Assert.False(result.Status);
            Assert.Equal("Token pin kodu hatalı!", result.Message);
            // A failed signing leaves Items empty, not null.
            Assert.Empty(result.Items);
        }
    }
}
