// The routes of the web API stand-in (see Program.cs). Login reads a password grant from a form body and
// hands out a random bearer token kept in memory for the user; every other route needs it (else 401 with a
// JSON message) and answers the Result<T> JSON of the business logic.
using System;
using System.Collections.Concurrent;
using System.Linq;
using ElleZa.Dto;
using Nancy;
using Nancy.Extensions;
using Nancy.Responses;
using Newtonsoft.Json;
using SolveTec;
using SolveTec.Dto;

namespace ApiService
{
    public class ApiModule : NancyModule
    {
        private static readonly ConcurrentDictionary<string, UserDto> Tokens = new ConcurrentDictionary<string, UserDto>();

        public ApiModule() : base("/api")
        {
            Post["/Login"] = _ =>
            {
                var form = Request.Form;
                var login = AccountBL.GetUserByEmailAndPassword((string)form.username, (string)form.password);
                if ((string)form.grant_type != "password" || !login.Status)
                    return Plain(HttpStatusCode.BadRequest, login.Status ? "unsupported_grant_type" : login.Message);

                var token = Guid.NewGuid().ToString("N");
                Tokens[token] = login.Items.Single();
                return Json(new { access_token = token, token_type = "bearer", username = (string)form.username });
            };

            Get["/User"] = _ => Authorized(user => AccountBL.GetUserById(user.Id));
            Get["/Parameter"] = _ => Authorized(user => ParameterBL.GetParameterList(user.CorporationId));
            Get["/Prescription"] = _ => Authorized(user => Request.Query.Id.HasValue
                ? PrescriptionBL.GetPrescription((int)Request.Query.Id, true, true, true)
                : PrescriptionBL.GetPrescriptionListByCorporationId(user.CorporationId));
            Post["/Prescription"] = _ => Authorized(user => PrescriptionBL.SavePrescription(Body<PrescriptionDto>()));
            Get["/PrescriptionSignature"] = _ => Authorized(user => PrescriptionBL.GetPrescriptionSignature((int)Request.Query.Id));
            Post["/PrescriptionSignature"] = _ => Authorized(user => PrescriptionBL.SavePrescriptionSignature(Body<PrescriptionSignatureDto>()));
        }

        private Response Authorized(Func<UserDto, object> answer)
        {
            var header = Request.Headers.Authorization ?? "";
            if (!header.StartsWith("Bearer ") || !Tokens.TryGetValue(header.Substring("Bearer ".Length), out var user))
                return Plain(HttpStatusCode.Unauthorized, JsonConvert.SerializeObject(new { Message = "Authorization has been denied for this request." }), "application/json");
            return Json(answer(user));
        }

        private T Body<T>() => JsonConvert.DeserializeObject<T>(Request.Body.AsString());

        private static Response Json(object value) => Plain(HttpStatusCode.OK, JsonConvert.SerializeObject(value), "application/json");

        private static Response Plain(HttpStatusCode status, string text, string contentType = "text/plain") =>
            new TextResponse(status, text) { ContentType = contentType + "; charset=utf-8" };
    }
}
