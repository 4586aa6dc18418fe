/*
 * Contract pairing an API URL string with a settable HttpClient instance.
 */
using System.Net.Http;

namespace Syvotix.Common.Contract.Interface
{
    public interface IApiClient
    {
        string ApiUrl { get; set; }

        HttpClient Client { get; set; }
    }
}
