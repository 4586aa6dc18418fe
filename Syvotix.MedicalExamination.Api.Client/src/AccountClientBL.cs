/*
 * Logs a user in by posting a form-encoded password grant to the Login endpoint and turning the
 * JSON reply into a single token wrapped in a result. The call is blocked on through Result, so
 * the method runs synchronously. A non-success HTTP status, a reply with an empty access_token,
 * and any thrown exception each produce a failed result that carries a message instead of a token.
 */
using Syvotix.Common.Contract.Contract;
using Syvotix.MedicalExamination.Api.Client;
using SolveTec.Dto;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Web;

namespace Syvotix.MedicalExamination.Api.Client
{
    public class AccountClientBL : BaseApiClient
    {
        public Result<AccessToken> Login(string userName, string password)
        {
            Result<AccessToken> result = new Result<AccessToken>();
            try
            {
                //client işlemi
                var body = new StringContent("grant_type=password&username=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password), System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
                var response = Client.PostAsync("Login", body);

                var task = response.Result.Content.ReadAsStringAsync();
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = task.Result;
                    return result;
                }

                var tmpToken = JsonConvert.DeserializeObject<AccessTokenTmp>(task.Result);
                var token = new AccessToken()
                {
                    Token = tmpToken.access_token,
                    TokenType = tmpToken.token_type,
                    UserName = tmpToken.username
                };
                // A success status can still carry no token, and the server's Message field then
                // becomes the failure text.
                if (string.IsNullOrEmpty(token.Token))
                {
                    result.Status = false;
                    result.Message = tmpToken.Message;
                    return result;
                }

                result.Items.Add(token);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }

    }
}
