/*
 * Registers two demo routes: GET / returns a fixed greeting, and POST /sum adds five to an integer
 * bound from the request.
 */
using Nancy;
using Nancy.ModelBinding;

namespace Syvotix.MedicalExamination.Agent
{
    public class SampleModule : NancyModule
    {
        public SampleModule()
        {
            Get["/"] = args => "Hello World!";

            Post["/sum"] = args =>
            {
                var subTotal = this.Bind<int>();

                return (subTotal + 5).ToString();
            };
        }
    }
}
