/*
 * Holds the raw JSON fields of a login reply before they are copied into an AccessToken.
 */
namespace Syvotix.MedicalExamination.Api.Client
{
    public class AccessTokenTmp
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
        public string username { get; set; }
        public string Message { get; set; }
    }
}
