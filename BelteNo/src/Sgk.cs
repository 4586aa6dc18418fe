namespace BelteNo
{
    /// <summary>What the clients of the SGK services share.</summary>
    internal static class Sgk
    {
        /// <summary>The XML namespace of the services' messages.</summary>
        public const string Namespace = "http://servisler.ws.gss.sgk.gov.tr";
    }
}
