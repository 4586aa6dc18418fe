/*
 * Declares the base URL and HTTP client that API clients expose.
 */
using System.Net.Http;

namespace Syvotix.MedicalExamination.Api.Client.Interface
{
    public interface IApiClient
    {
        string ApiUrl { get; set; }
        HttpClient Client { get; set; }
    }
}
