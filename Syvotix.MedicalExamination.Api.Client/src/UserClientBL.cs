/*
 * Fetches the user for a bearer token from the User endpoint. On success it returns the server's
 * deserialized result; otherwise it returns a failed result holding the response body or the
 * exception message.
 */
using Syvotix.Common.Contract.Contract;
using Syvotix.MedicalExamination.Api.Client;
using SolveTec.Dto;
using Newtonsoft.Json;
using System;

namespace Syvotix.MedicalExamination.Api.Client
{
    public class UserClientBL : BaseApiClient
    {
        public Result<UserDto> GetUser(string accessToken)
        {
            Result<UserDto> result = new Result<UserDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                // The only input the caller supplies in this request is the token in the
                // Authorization header.
                var response = Client.GetAsync(Client.BaseAddress + "User");
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                // Success replaces the local result wholesale with the server's Result of UserDto.
                result = JsonConvert.DeserializeObject<Result<UserDto>>(resultString);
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
