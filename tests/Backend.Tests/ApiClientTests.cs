/*
 * Drives the API client classes against the running web API, its business logic and the database.
 * A login yields a bearer token, and the user, parameter and prescription clients pass that token
 * on every call. A wrong password or an unknown token comes back as a result whose Status is
 * false, not as an exception. Token() logs in again each time it is called, so each test gets a
 * fresh token.
 */
using System.Linq;
using SolveTec;
using Syvotix.MedicalExamination.Api.Client;
using Xunit;

namespace Backend.Tests
{
    /// <summary>The API client through the web API stand-in, the business logic and the database.</summary>
    [Collection("db")]
    public class ApiClientTests
    {
        /// <summary>The agent's account of the stand-ins' seed (stubs/ApiService/seed.sql).</summary>
        public static string Token() => new AccountClientBL().Login("agent.user@mail.example", "<PASSWORD>").Items.Single().Token;

        [Fact]
        public void Login_gives_a_token_for_the_right_password_and_the_servers_message_otherwise()
        {
            // The password is the seeded one, so Status must be true; the server's Message is
            // passed to the assert so that a failure shows it.
            var login = new AccountClientBL().Login("agent.user@mail.example", "<PASSWORD>");
            Assert.True(login.Status, login.Message);
            Assert.Equal("bearer", login.Items.Single().TokenType);
            // The assertion pins the token to exactly 32 characters.
            Assert.Equal(32, login.Items.Single().Token.Length);

            // A wrong password is refused with the server's own message text, which is compared
            // word for word.
            var refused = new AccountClientBL().Login("agent.user@mail.example", "yanlış");
            Assert.False(refused.Status);
            Assert.Equal("Email ve/veya şifre hatalı!", refused.Message);
            // Each client that needs a token reports an unknown token through Status false rather
            // than by throwing.
            Assert.False(new UserClientBL().GetUser("no-such-token").Status);
            Assert.False(new ParameterClientBL().GetParameter("no-such-token").Status);
            Assert.False(new PrescriptionClientBL().GetPrescription("no-such-token").Status);
        }

        [Fact]
        public void The_logged_in_user_and_its_parameters_are_read()
        {
            var token = Token();
            var user = new UserClientBL().GetUser(token).Items.Single();
            Assert.Equal("agent.user@mail.example", user.Email);
            // UserRoleId is a collection, and the seeded agent must have exactly the single role
            // 3.
            Assert.Equal(new[] { 3 }, user.UserRoleId);

            var parameters = new ParameterClientBL().GetParameter(token).Items;
            // Entries are picked by ParameterTypeId compared with the cast enum value, and each
            // entry carries its ParameterType, whose Name is read for the user name entry.
            Assert.Equal("1234", parameters.Single(x => x.ParameterTypeId == (int)ParameterTypeEnum.PinCode).Value);
            Assert.Equal("Kullanıcı Adı", parameters.Single(x => x.ParameterTypeId == (int)ParameterTypeEnum.UserName).ParameterType.Name);
        }

        [Fact]
        public void A_prescription_and_its_signature_are_read_listed_and_saved()
        {
            var id = Samples.SavedPrescriptionId(1);
            // The signature is written through the business layer before any client call, so the
            // client read below can show that it arrives attached to the prescription.
            PrescriptionBL.SavePrescriptionSignature(id, "imza-1");
            var token = Token();
            var client = new PrescriptionClientBL();

            var prescription = client.GetPrescription(token, id).Items.Single();
            Assert.Equal("PARASETAMOL 500 MG 20 TABLET", prescription.PrescriptionDrugs.Single().Drug.Name);
            Assert.Equal("10000000146", prescription.SgkUser.UserName);
            Assert.Equal("imza-1", prescription.PrescriptionSignature.Signature);
            // With only a token, GetPrescription lists prescriptions rather than fetching one, and
            // the saved id must be among them.
            Assert.Contains(client.GetPrescription(token).Items, x => x.Id == id);

            // A changed SgkMessage is sent back with the whole prescription and must be seen on a
            // fresh read by id.
            prescription.SgkMessage = "Reçete kaydedildi.";
            Assert.True(client.SavePrescription(token, prescription).Status);
            Assert.Equal("Reçete kaydedildi.", client.GetPrescription(token, id).Items.Single().SgkMessage);

            // The signature has its own save and read calls, keyed by the prescription id.
            prescription.PrescriptionSignature.Signature = "imza-2";
            Assert.True(client.SavePrescriptionSignature(token, prescription.PrescriptionSignature).Status);
            Assert.Equal("imza-2", client.GetPrescriptionSignature(token, id).Items.Single().Signature);
        }
    }
}
