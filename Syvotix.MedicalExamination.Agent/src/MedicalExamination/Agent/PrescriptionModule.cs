/*
 * Exposes HTTP POST routes that sign text or prescriptions and send prescriptions to, or delete
 * them from, SGK, returning each outcome as JSON. Each prescription handler logs in with the agent
 * account from app settings, fetches the prescription by id, calls PrescriptionBL, and writes the
 * changed status back through PrescriptionClientBL. These handlers do not share state, and every
 * request logs in again.
 */
using Syvotix.Common.Contract.Contract;
using Syvotix.MedicalExamination.Api.Client;
using ElleZa.Enum;
using SyvotixEimzaFactory;
using SolveTec;
using Microsoft.CSharp.RuntimeBinder;
using Nancy.Extensions;
using Newtonsoft.Json;
using System.Configuration;
using System.Linq;

/// This namespace contains the modules
namespace Syvotix.MedicalExamination.Agent
{
    /// <summary>
    /// Prescription module
    /// </summary>
    public class PrescriptionModule : AbstractPrescriptionModule
    {
        public PrescriptionModule() : base(true)
        {
            // The pin comes from the route and the raw request body is the text to sign.
            Post["/SignString/{pin}"] = p => JsonConvert.SerializeObject(BESSign.Sign(p.pin.Value, Context.Request.Body.AsString()));

            // int.Parse throws when the route id is not an integer, so such a request never
            // reaches the handler method.
            Post["/SignPrescription/{Id}"] = p => JsonConvert.SerializeObject(SignPrescription(int.Parse(p.Id.Value)));

            Post["/SendPrescriptionToSgk/{Id}"] = p => JsonConvert.SerializeObject(SendPrescriptionToSgk(int.Parse(p.Id.Value)));

            Post["/DeletePrescriptionFromSgk/{Id}"] = p => JsonConvert.SerializeObject(DeletePrescriptionFromSgk(int.Parse(p.Id.Value)));

        }

        /// <summary>
        /// Signs the prescription
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> SignPrescription(int id)
        {
            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            // Only the first login token and the first fetched prescription are used, and First()
            // throws if the lookup returns no items.
            var prescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, id).Items.First();

            var result = PrescriptionBL.SignPrescription(prescriptionDto);

            // If signing fails, nothing is saved and the failed result is returned unchanged.
            if (result.Status)
            {
                // The signature is saved first, and only then is the prescription saved with
                // status Signed.
                clientLogic.SavePrescriptionSignature(loginRequest.Items[0].Token, prescriptionDto.PrescriptionSignature);
                prescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.Signed;
                clientLogic.SavePrescription(loginRequest.Items[0].Token, prescriptionDto);
            }

            return result;
        }

        /// <summary>
        /// Sends the prescription to SGK
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> SendPrescriptionToSgk(int id)
        {
            // The returned result is built here rather than taken from PrescriptionBL, so it can
            // carry the SGK reply message.
            var result = new Result<ElleZa.Dto.PrescriptionDto>();

            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            var prescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, id).Items.First();

            var sgkResult = PrescriptionBL.SendESignaturePrescription(prescriptionDto);

            if (sgkResult.Status)
            {
                var sgkResultDto = sgkResult.Items.First();
                // The SGK code and message are stored on the prescription whether or not SGK
                // accepted it, so a rejection is also saved.
                prescriptionDto.SgkCode = sgkResultDto.Code;
                prescriptionDto.SgkMessage = sgkResultDto.Message;

                // Only the code "0000" moves the prescription to SentToSGK and stores its SGK
                // number; any other code marks the result failed with SGK's message.
                if (sgkResultDto.Code == "0000")
                {
                    prescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.SentToSGK;
                    prescriptionDto.PrescriptionNumber = sgkResultDto.Prescription.PrescriptionNumber;
                }
                else
                {
                    result.Status = false;
                    result.Message = sgkResultDto.Message;
                }

                clientLogic.SavePrescription(loginRequest.Items[0].Token, prescriptionDto);
            }
            else
            {
                // When the SGK call itself fails, the prescription is not saved and its stored
                // code and message stay as they were.
                result.Status = false;
                result.Message = sgkResult.Message;
            }

            // The prescription is added in every branch, so callers always get its current state,
            // even on failure.
            result.Items.Add(prescriptionDto);

            return result;
        }

        /// <summary>
        /// Deletes the prescription from SGK
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> DeletePrescriptionFromSgk(int id)
        {
            var result = new Result<ElleZa.Dto.PrescriptionDto>();

            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            var prescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, id).Items.First();

            var sgkResult = PrescriptionBL.DeletePrescriptionFromSgk(prescriptionDto);

            if (sgkResult.Status)
            {
                var sgkResultDto = sgkResult.Items.First();
                prescriptionDto.SgkCode = sgkResultDto.Code;
                prescriptionDto.SgkMessage = sgkResultDto.Message;

                // Here "0000" is the success code, as in sending.
                if (sgkResultDto.Code == "0000")
                {
                    // A successful deletion sets the status back to Signed and clears the SGK
                    // prescription number.
                    prescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.Signed;
                    prescriptionDto.PrescriptionNumber = "";
                }
                else
                {
                    result.Status = false;
                    result.Message = sgkResultDto.Message;
                }

                // As in sending, the prescription is saved for any SGK reply code, but not when
                // the call itself failed.
                clientLogic.SavePrescription(loginRequest.Items[0].Token, prescriptionDto);
            }
            else
            {
                result.Status = false;
                result.Message = sgkResult.Message;
            }

            result.Items.Add(prescriptionDto);

            return result;
        }
    }
}
