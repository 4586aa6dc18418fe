/*
 * Wraps a remote prescription web service behind five calls: send, signed send, delete, signed
 * delete and list query. Each call builds a new client through GetProxy. GetProxy picks the
 * production or test address from app settings, falls back to a built-in default, and attaches the
 * caller's user name and password. GetBinding supplies the channel setup: HTTPS transport with
 * user-name credentials inside the message, text encoding, a raised response size limit and no
 * security timestamp. The four send and delete calls force TLS 1.2 process-wide before their
 * request goes out.
 */
using System.ServiceModel;
using BelteNo.WsPrescription;

namespace BelteNo
{
    /// <summary>
    /// Holds no fields, so calls are independent and the credentials must be passed with every
    /// request.
    /// </summary>
    public class PrescriptionWs
    {
        /// <summary>
        /// SGK'ya reçete gönderme metodu
        /// </summary>
        public ereceteGirisCevapDVO SendPrescription(string userName, string password, ereceteGirisIstekDVO ereceteGirisIstek, bool isTest)
        {
            SaglikTesisiReceteIslemleriClient proxy = GetProxy(userName, password, isTest);

            // Block SSL2.0 and SSL3.0
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            return proxy.ereceteGiris(ereceteGirisIstek);
        }
       
        /// <summary>
        /// Same flow as SendPrescription, but it sends the signed request type through the signed
        /// send operation.
        /// </summary>
        public imzaliEreceteGirisCevapDVO SendESignaturePrescription(string userName, string password, imzaliEreceteGirisIstekDVO imzaliEreceteGiris, bool isTest)
        {
            SaglikTesisiReceteIslemleriClient proxy = GetProxy(userName, password, isTest);

            // Block SSL2.0 and SSL3.0
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            return proxy.imzaliEreceteGiris(imzaliEreceteGiris);
        }

        /// <summary>
        /// SGK'dan reçete silme metodu
        /// </summary>
        public ereceteSilCevapDVO DeletePrescription(string userName, string password, ereceteSilIstekDVO ereceteSilIstek, bool isTest)
        {
            SaglikTesisiReceteIslemleriClient proxy = GetProxy(userName, password, isTest);

            // Block SSL2.0 and SSL3.0
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            return proxy.ereceteSil(ereceteSilIstek);

        }

        /// <summary>
        /// Signed counterpart of DeletePrescription, with the same proxy and protocol steps.
        /// </summary>
        public imzaliEreceteSilCevapDVO DeleteESignaturePrescription(string userName, string password, imzaliEreceteSilIstekDVO imzaliEreceteSilIstek, bool isTest)
        {
            SaglikTesisiReceteIslemleriClient proxy = GetProxy(userName, password, isTest);

            // Block SSL2.0 and SSL3.0
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            return proxy.imzaliEreceteSil(imzaliEreceteSilIstek);
        }

        public ereceteListeSorguCevapDVO GetPrescriptionList(string userName, string password, ereceteListeSorguIstekDVO ereceteListeSorguIstek, bool isTest)
        {
            // Unlike the other four calls, this one leaves the process-wide protocol setting as it
            // finds it.
            return GetProxy(userName, password, isTest).ereceteListeSorgu(ereceteListeSorguIstek);
        }
        /// <summary>
        /// Servis istemcisini oluşturur
        /// </summary>
        /// <param name="userName">SGKt SSO KullaniciAdi</param>
        /// <param name="password">SGKt SSO Sifre</param>
        private SaglikTesisiReceteIslemleriClient GetProxy(string userName, string password, bool isTest)
        {
            var url = System.Configuration.ConfigurationManager.AppSettings["SgkPrescriptionUrl"] ?? "https://medeczane.sgk.gov.tr/medula/eczane/saglikTesisiReceteIslemleriWS";
            // A true isTest replaces the production address entirely, so with isTest true and no
            // test setting, the built-in test default is used even if a production setting exists.
            if (isTest)
                url = System.Configuration.ConfigurationManager.AppSettings["SgkPrescriptionTestUrl"] ?? "https://sgkt.sgk.gov.tr/medula/eczane/saglikTesisiReceteIslemleriWS";
            EndpointAddress address = new EndpointAddress(url);
            SaglikTesisiReceteIslemleriClient service = new SaglikTesisiReceteIslemleriClient(GetBinding(), address);
            // These travel as user-name credentials in the SOAP security header, protected by the
            // HTTPS transport.
            service.ClientCredentials.UserName.UserName = userName;
            service.ClientCredentials.UserName.Password = password;
            return service;
        }
        System.ServiceModel.Channels.CustomBinding GetBinding()
        {
            // The limit of 6553600 bytes is 6400 KB, and a response larger than that fails instead
            // of being read. Wrapping the binding in a CustomBinding exposes its elements so the
            // next step can adjust them.
            System.ServiceModel.Channels.CustomBinding binding = new System.ServiceModel.Channels.CustomBinding(new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportWithMessageCredential) { MaxReceivedMessageSize = 6553600, Security = { Message = { ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.UserName } }, MessageEncoding = System.ServiceModel.WSMessageEncoding.Text });
            // The TransportWithMessageCredential mode guarantees a SecurityBindingElement, so Find
            // does not return null here; this turns off the timestamp in the outgoing security
            // header.
            binding.Elements.Find<System.ServiceModel.Channels.SecurityBindingElement>().IncludeTimestamp = false;
            return binding;


        }
    }
}
