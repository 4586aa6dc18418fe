/*
 * Adds permissive CORS headers (any origin, POST and GET, three request headers) to every response
 * from modules derived from this base, through Nancy's After pipeline.
 */
using Nancy;

namespace Syvotix.MedicalExamination.Agent
{
    public abstract class AbstractPrescriptionModule : NancyModule
    {
        protected AbstractPrescriptionModule(bool hasRazorView = true)
        {
            // The hook runs after the route handler, so headers are added to whatever response the
            // handler produced.
            After += ctx =>
            {
                ctx.Response
                    .WithHeader("Access-Control-Allow-Origin", "*")
                    .WithHeader("Access-Control-Allow-Methods", "POST,GET")
                    .WithHeader("Access-Control-Allow-Headers", "Accept, Origin, Content-type");
            };
        }
    }

}
