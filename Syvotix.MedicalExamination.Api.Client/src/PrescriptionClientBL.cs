/*
 * Reads and saves prescriptions and their signatures over the API, and each method sends the
 * caller's bearer token and blocks on the HTTP call. Reads use GET, optionally with an Id query
 * parameter, while saves serialize the DTO to a UTF-8 JSON body and POST it. Every method follows
 * the same path: a non-success status copies the raw body into a failed result, success replaces
 * the result with the server's deserialized Result, and an exception becomes a failed result
 * holding its message. The Authorization header lives on the instance's shared HttpClient
 * defaults, so each call resets it before sending.
 */
using Syvotix.Common.Contract.Contract;
using Syvotix.MedicalExamination.Api.Client;
using SolveTec.Dto;
using ElleZa.Dto;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Syvotix.MedicalExamination.Api.Client
{
    public class PrescriptionClientBL:BaseApiClient
    {
        /// <summary>
        /// Fetches one prescription by id, passed as a query parameter; for example, id 42 requests
        /// Prescription?Id=42 under the base address.
        /// </summary>
        public Result<PrescriptionDto> GetPrescription(string accessToken, int id)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                // The base address is joined here by plain string concatenation, so it must end
                // with a slash for the path to land under it; the built-in default does.
                var response = Client.GetAsync(Client.BaseAddress + $"Prescription?Id={id}");
                // Result blocks until the response arrives and its body is read, and the body is
                // read before the status check so that a failure can report it.
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                // The server's Result replaces the local one, so its Status and Message are
                // returned unchanged; a body of JSON null would make the returned value null.
                result = JsonConvert.DeserializeObject<Result<PrescriptionDto>>(resultString);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Calls Prescription with no Id and otherwise behaves like the overload above, so what
        /// comes back depends only on how the server handles a bare Prescription request.
        /// </summary>
        public Result<PrescriptionDto> GetPrescription(string accessToken)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                var response = Client.GetAsync(Client.BaseAddress + "Prescription");
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                result = JsonConvert.DeserializeObject<Result<PrescriptionDto>>(resultString);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Saves a prescription by posting it as JSON and returns the server's reply, deserialized
        /// as a Result of PrescriptionDto.
        /// </summary>
        public Result<PrescriptionDto> SavePrescription(string accessToken, PrescriptionDto prescription)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                // Newtonsoft default settings are used, so property names go out as declared and
                // null properties are included in the body.
                ByteArrayContent content = new ByteArrayContent(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(prescription)));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                // This relative path is resolved against BaseAddress rather than concatenated, so
                // a base address without a trailing slash would lose its last segment here.
                var response = Client.PostAsync("Prescription", content);
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                result = JsonConvert.DeserializeObject<Result<PrescriptionDto>>(resultString);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Reads one signature by id in the same way GetPrescription reads a prescription, but
        /// against the PrescriptionSignature endpoint.
        /// </summary>
        public Result<PrescriptionSignatureDto> GetPrescriptionSignature(string accessToken, int id)
        {
            Result<PrescriptionSignatureDto> result = new Result<PrescriptionSignatureDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                var response = Client.GetAsync(Client.BaseAddress + $"PrescriptionSignature?Id={id}");
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                result = JsonConvert.DeserializeObject<Result<PrescriptionSignatureDto>>(resultString);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Posts a signature DTO as a JSON body in the same way SavePrescription posts a
        /// prescription, and returns the server's deserialized Result.
        /// </summary>
        public Result<PrescriptionSignatureDto> SavePrescriptionSignature(string accessToken, PrescriptionSignatureDto prescriptionSignature)
        {
            Result<PrescriptionSignatureDto> result = new Result<PrescriptionSignatureDto>();
            try
            {
                //client işlemi
                Client.DefaultRequestHeaders.Clear();
                Client.DefaultRequestHeaders.Add("Authorization", $"Bearer {accessToken}");

                ByteArrayContent content = new ByteArrayContent(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(prescriptionSignature)));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                var response = Client.PostAsync("PrescriptionSignature", content);
                var resultString = response.Result.Content.ReadAsStringAsync().Result;
                if (!response.Result.IsSuccessStatusCode)
                {
                    result.Status = false;
                    result.Message = resultString;
                    return result;
                }
                // The server's Result is taken as is, so a failure the server reports with a
                // success status shows up only through its Status and Message.
                result = JsonConvert.DeserializeObject<Result<PrescriptionSignatureDto>>(resultString);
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
