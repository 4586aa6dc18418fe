/*
 * Forwards query requests to a second remote web service that returns drug and active-ingredient
 * lists. Each public method builds a new client through GetProxy with the caller's credentials,
 * sends one request and returns the service's response unchanged. The drug-list methods share one
 * request and response type and differ only in the remote operation they call. Each has a domestic
 * variant and an abroad variant. The address comes from one app setting with a built-in default
 * and has no test switch. The binding matches the prescription client, and these calls run with
 * whatever TLS setting the process already has.
 */
using BelteNo.WsUtilityOperation;
using System.ServiceModel;

namespace BelteNo
{
    /// <summary>
    /// Keeps no state, so each call is independent. Unlike PrescriptionWs, its methods take the
    /// request first and the credentials after.
    /// </summary>
    public class UtilityOperationWs
    {
        /// <summary>
        /// Queries active drugs; the Abroad method below uses the same request type against the
        /// abroad operation.
        /// </summary>
        public ilacListesiSorguCevapDVO GetActiveDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).aktifIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetActiveAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).aktifYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        /// <summary>
        /// The red, purple, normal, orange and green methods below follow one pattern, each paired
        /// with an abroad variant, with the colour naming which prescription list the remote
        /// operation returns.
        /// </summary>
        public ilacListesiSorguCevapDVO GetRedPrescriptionDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).kirmiziReceteIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetRedPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).kirmiziReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetPurplePrescriptionDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).morReceteIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetPurplePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).morReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetNormalPrescriptionDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).normalReceteIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetNormalPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).normalReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        /// <summary>
        /// Queries passive drugs, with an abroad variant after it taking the same request.
        /// </summary>
        public ilacListesiSorguCevapDVO GetPassiveDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).pasifIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetPassiveAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).pasifYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetOrangePrescriptionDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).turuncuReceteIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetOrangePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).turuncuReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetGreenPrescriptionDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).yesilReceteIlacListesiSorgula(ilacListesiSorguIstek);
        }

        public ilacListesiSorguCevapDVO GetGreenPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO ilacListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).yesilReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstek);
        }

        /// <summary>
        /// The active-ingredient queries use their own request and response types, and the abroad
        /// variant reuses those types.
        /// </summary>
        public etkinMaddeListesiSorguCevapDVO GetActiveIngredientList(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).etkinMaddeListesiSorgula(etkinMaddeListesiSorguIstek);
        }

        public etkinMaddeListesiSorguCevapDVO GetAbroadDrugActiveIngredientList(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).yurtdisiIlacEtkinMaddeListesiSorgula(etkinMaddeListesiSorguIstek);
        }

        /// <summary>
        /// Uses a separate request and response pair from the other ingredient queries.
        /// </summary>
        public etkinMaddeSutListesiSorguCevapDVO GetActiveIngredientSutList(etkinMaddeSutListesiSorguIstekDVO etkinMaddeSutListesiSorguIstek, string userName, string password)
        {
            return GetProxy(userName, password).etkinMaddeSutListesiSorgula(etkinMaddeSutListesiSorguIstek);
        }

        /// <summary>
        /// Servis istemcisini oluşturur
        /// </summary>
        /// <param name="userName">SGKt SSO KullaniciAdi</param>
        /// <param name="password">SGKt SSO Sifre</param>
        private SaglikTesisiYardimciIslemleriClient GetProxy(string userName, string password)
        {
            // The address comes only from the SgkUtilityOperationUrl setting or the built-in
            // default, so switching environments requires a configuration change.
            EndpointAddress address = new EndpointAddress(System.Configuration.ConfigurationManager.AppSettings["SgkUtilityOperationUrl"] ?? "https://sgkt.sgk.gov.tr/medula/eczane/saglikTesisiYardimciIslemleriWS");
            // A new client is created per call, and nothing is cached between requests.
            SaglikTesisiYardimciIslemleriClient service = new SaglikTesisiYardimciIslemleriClient(GetBinding(), address);
            // Sent as user-name credentials in the SOAP security header over HTTPS.
            service.ClientCredentials.UserName.UserName = userName;
            service.ClientCredentials.UserName.Password = password;
            return service;
        }
        System.ServiceModel.Channels.CustomBinding GetBinding()
        {
            // Same binding as the prescription client: responses above 6553600 bytes (6400 KB)
            // fail, and the CustomBinding wrapper lets the next line reach its security element.
            System.ServiceModel.Channels.CustomBinding binding = new System.ServiceModel.Channels.CustomBinding(new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportWithMessageCredential) { MaxReceivedMessageSize = 6553600, Security = { Message = { ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.UserName } }, MessageEncoding = System.ServiceModel.WSMessageEncoding.Text });
            // The TransportWithMessageCredential mode guarantees this element exists; disabling
            // the timestamp leaves it out of the outgoing security header.
            binding.Elements.Find<System.ServiceModel.Channels.SecurityBindingElement>().IncludeTimestamp = false;
            return binding;
        }
    }
}
