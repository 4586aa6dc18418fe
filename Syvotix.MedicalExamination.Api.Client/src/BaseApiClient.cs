/*
 * Gives each client instance its own HttpClient whose base address comes from the ApiUrl app
 * setting, or from the built-in URL when that setting is absent.
 */
using Syvotix.MedicalExamination.Api.Client.Interface;
using System;
using System.Net.Http;

namespace Syvotix.MedicalExamination.Api.Client
{
    public class BaseApiClient:IApiClient
    {
        public string ApiUrl { get; set; }
        public HttpClient Client { get; set; }
        public BaseApiClient()
        {
            ApiUrl = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"] ?? "https://api.erecete.example/api/";
            Client = new HttpClient();
            Client.BaseAddress = new Uri(ApiUrl);
        }
    }
}
