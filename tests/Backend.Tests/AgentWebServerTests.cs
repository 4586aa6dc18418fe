/*
 * Exercises the agent's local web server over HTTP. WebServerFixture starts one WebServer for the
 * AgentWebServerTests class and stops it afterwards. Each test posts with a shared HttpClient and
 * reads the Result<T> JSON it gets back. Signatures are checked with BESSignTests' PIN and
 * verification helper. The SGK tests sign, send and delete a Samples prescription, each step
 * working on what the previous one stored, and then read the stored row back. AgentStartTests
 * checks the port probe that Program uses outside Windows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using ElleZa.Dto;
using AlreTro.Entity;
using ElleZa.Enum;
using Newtonsoft.Json;
using SolveTec;
using Syvotix.Common.Contract.Contract;
using Syvotix.DataAccess.Provider;
using Syvotix.MedicalExamination.Agent;
using Xunit;

namespace Backend.Tests
{
    /// <summary>Runs the agent's web server for the tests, as the tray application starts it.</summary>
    public class WebServerFixture : IDisposable
    {
        private readonly WebServer webServer = new WebServer();

        /// <summary>
        /// xUnit creates a class fixture once for its test class and disposes it after the class's
        /// last test, so one server serves every test there.
        /// </summary>
        public WebServerFixture() => webServer.Start();

        public void Dispose() => webServer.Stop();
    }

    /// <summary>
    /// Being in the "db" collection keeps this test from running in parallel with
    /// AgentWebServerTests, whose fixture listens on the same port.
    /// </summary>
    [Collection("db")]
    public class AgentStartTests
    {
        [Fact]
        public void A_connection_closed_by_the_agents_port_is_not_taken_for_a_running_agent()
        {
            // A plain TCP listener takes the agent's port in place of the web server. It accepts
            // one connection and closes it without any reply. The client's one-byte read returns
            // on that close, so the exchange is over before the listener stops and the probe runs.
            var listener = new TcpListener(IPAddress.Loopback, new Uri(WebServer.BaseAddress).Port);
            listener.Start();
            using (var client = new TcpClient("127.0.0.1", new Uri(WebServer.BaseAddress).Port))
            {
                listener.AcceptTcpClient().Close();
                client.GetStream().Read(new byte[1], 0, 1);
            }
            listener.Stop();
            Assert.False(WebServer.IsPortAlreadyHost());
        }
    }

    /// <summary>The agent's web routes over HTTP, with the API and SGK stand-ins running.</summary>
    [Collection("db")]
    public class AgentWebServerTests : IClassFixture<WebServerFixture>
    {
        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri(WebServer.BaseAddress) };

        /// <summary>
        /// Every body is sent as JSON content, even plain text like "10" or "x". .Result blocks
        /// until the reply arrives.
        /// </summary>
        private static HttpResponseMessage Post(string path, string body = "") =>
            Client.PostAsync(path, new StringContent(body, Encoding.UTF8, "application/json")).Result;

        /// <summary>
        /// The reply is read as Result&lt;T&gt; whatever its status code, so refusals surface
        /// through Status and Message.
        /// </summary>
        private static Result<T> Answer<T>(string path, string body = "") =>
            JsonConvert.DeserializeObject<Result<T>>(Post(path, body).Content.ReadAsStringAsync().Result);

        [Fact]
        public void The_sample_routes_answer_and_the_prescription_routes_allow_other_origins()
        {
            Assert.Equal("Hello World!", Client.GetStringAsync("/").Result);
            Assert.Equal("15", Post("/sum", "10").Content.ReadAsStringAsync().Result);

            // Only the response headers matter here: every allowed origin, method and header must
            // be present, each as a single value.
            var headers = Post("/SignString/" + BESSignTests.Pin, "x").Headers;
            Assert.Equal("*", headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Equal("POST,GET", headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Equal("Accept, Origin, Content-type", headers.GetValues("Access-Control-Allow-Headers").Single());
        }

        [Fact]
        public void The_web_server_listens_again_when_started_after_a_stop()
        {
            // The test expects Stop on a WebServer that was never started to pass without error,
            // and the base address to answer after the new server's Start.
            var webServer = new WebServer();
            webServer.Stop();
            webServer.Start();
            Assert.Equal("Hello World!", Client.GetStringAsync("/").Result);
        }

        [Fact]
        public void The_about_box_serves_the_routes_on_its_own_port_while_it_is_open()
        {
            // Show raises Load, which starts the window's own host on port 7880. The using block
            // disposes the window, which stops that host.
            using (var about = new AboutBox())
            {
                about.Show();
                Assert.Equal("Hello World!", new HttpClient().GetStringAsync("http://localhost:7880/").Result);
            }
        }

        [Fact]
        public void SignString_signs_the_body_and_refuses_a_wrong_pin()
        {
            // The body, with its non-ASCII "ç", must come back byte for byte from the verified
            // signature.
            var signed = Answer<string>("/SignString/" + BESSignTests.Pin, "{\"belge\":\"reçete\"}");
            Assert.True(signed.Status, signed.Message);
            Assert.Equal("{\"belge\":\"reçete\"}", Encoding.UTF8.GetString(BESSignTests.VerifiedContent(signed.Items.Single())));

            // "0000" is taken as a wrong PIN, and BESSign's refusal message is passed through
            // unchanged.
            var refused = Answer<string>("/SignString/0000", "x");
            Assert.False(refused.Status);
            Assert.Equal("Token pin kodu hatalı!", refused.Message);
        }

        [Fact]
        public void SignPrescription_signs_the_prescription_of_the_api_and_marks_it_signed()
        {
            var id = Samples.SavedPrescriptionId(1);
            // The route signs the prescription and must store it as Signed. The stored Signature
            // must verify, and its content must equal the UTF-8 bytes of the stored SignedXml.
            var answer = Answer<PrescriptionDto>("/SignPrescription/" + id);
            Assert.True(answer.Status, answer.Message);

            var stored = Samples.Read(id);
            Assert.Equal((int)EPrescriptionStatus.Signed, stored.PrescriptionStatusId);
            Assert.Contains("<ilacAdi>PARASETAMOL 500 MG 20 TABLET</ilacAdi>", stored.PrescriptionSignature.SignedXml);
            Assert.Equal(Encoding.UTF8.GetBytes(stored.PrescriptionSignature.SignedXml), BESSignTests.VerifiedContent(stored.PrescriptionSignature.Signature));
        }

        [Fact]
        public void SendPrescriptionToSgk_keeps_the_number_code_and_message_of_sgk_or_its_refusal()
        {
            var id = Samples.SavedPrescriptionId(1);
            // Sending follows signing, as in every SGK test here.
            Answer<PrescriptionDto>("/SignPrescription/" + id);
            var sent = Answer<PrescriptionDto>("/SendPrescriptionToSgk/" + id);
            Assert.True(sent.Status, sent.Message);
            var stored = Samples.Read(id);
            Assert.Equal((int)EPrescriptionStatus.SentToSGK, stored.PrescriptionStatusId);
            Assert.Equal(7, stored.PrescriptionNumber.Length);
            Assert.Equal("0000", stored.SgkCode);
            Assert.Equal("Reçete kaydedildi.", stored.SgkMessage);

            var withoutDrugs = Samples.SavedPrescriptionId(1, x => x.PrescriptionDrugs.Clear());
            Answer<PrescriptionDto>("/SignPrescription/" + withoutDrugs);
            var refused = Answer<PrescriptionDto>("/SendPrescriptionToSgk/" + withoutDrugs);
            Assert.False(refused.Status);
            Assert.Equal("Reçetede en az bir ilaç bulunmalıdır.", refused.Message);
            Assert.Equal("1004", Samples.Read(withoutDrugs).SgkCode);
            Assert.Equal((int)EPrescriptionStatus.Signed, Samples.Read(withoutDrugs).PrescriptionStatusId);
        }

        [Fact]
        public void DeletePrescriptionFromSgk_clears_the_number_and_marks_it_signed_again()
        {
            var id = Samples.SavedPrescriptionId(1);
            Answer<PrescriptionDto>("/SignPrescription/" + id);
            Answer<PrescriptionDto>("/SendPrescriptionToSgk/" + id);

            // Deleting clears the number to an empty string and returns the status to Signed.
            var deleted = Answer<PrescriptionDto>("/DeletePrescriptionFromSgk/" + id);
            Assert.True(deleted.Status, deleted.Message);
            var stored = Samples.Read(id);
            Assert.Equal("", stored.PrescriptionNumber);
            Assert.Equal((int)EPrescriptionStatus.Signed, stored.PrescriptionStatusId);
            Assert.Equal("Reçete silindi.", stored.SgkMessage);

            var again = Answer<PrescriptionDto>("/DeletePrescriptionFromSgk/" + id);
            Assert.False(again.Status);
            Assert.Equal("Silinecek reçete bulunamadı.", again.Message);
        }

        [Fact]
        public void Send_and_delete_report_it_when_sgk_refuses_the_login()
        {
            var id = Samples.SavedPrescriptionId();
            Answer<PrescriptionDto>("/SignPrescription/" + id);
            var db = DataBase.DataAccessProvider();
            var password = db.Select<Parameter>(x => x.CorporationId == Samples.Read(id).CorporationId && x.ParameterTypeId == (int)ParameterTypeEnum.Password).Single();
            password.Value = "yanlış";
            db.Update(password);

            foreach (var route in new[] { "/SendPrescriptionToSgk/", "/DeletePrescriptionFromSgk/" })
            {
                var refused = Answer<PrescriptionDto>(route + id);
                Assert.False(refused.Status);
                Assert.Equal("Kullanıcı adı veya şifre hatalı.", refused.Message);
            }
        }
    }
}
