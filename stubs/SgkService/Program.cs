// Stands in for the SGK e-prescription web services (saglikTesisiReceteIslemleriWS and
// saglikTesisiYardimciIslemleriWS), which cannot be reached here: an HTTPS SOAP 1.1 server on
// 127.0.0.1 that answers the operations BelteNo's clients call. Settings are in appsettings.json
// (port, TLS certificate made by stubs/certs.sh, the users it accepts, its drug data file).
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var settings = builder.Configuration;
string Local(string key) => Path.Combine(builder.Environment.ContentRootPath, settings[key]!);
var certificate = X509Certificate2.CreateFromPemFile(Local("CertificateFile"), Local("CertificateKeyFile"));
builder.WebHost.ConfigureKestrel(kestrel =>
    kestrel.Listen(IPAddress.Loopback, settings.GetValue<int>("Port"), listen => listen.UseHttps(certificate)));

var users = settings.GetSection("Users").GetChildren().ToDictionary(x => x["UserName"]!, x => x["Password"]!);
var server = new SgkServer(users, File.ReadAllText(Local("DataFile")));

var app = builder.Build();
app.MapPost("/medula/eczane/{service}", async (HttpContext context) =>
{
    var request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
    var (status, reply) = server.Handle(request);
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/xml; charset=utf-8";
    await context.Response.WriteAsync(reply.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
});
app.Run();
