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
            Post["/SignString/{pin}"] = p => JsonConvert.SerializeObject(BESSign.Sign(p.pin.Value, Context.Request.Body.AsString()));

            Post["/SignPrescription/{Id}"] = p => JsonConvert.SerializeObject(SignPrescription(int.Parse(p.Id.Value)));

            Post["/SendPrescriptionToSgk/{Id}"] = p => JsonConvert.SerializeObject(SendPrescriptionToSgk(int.Parse(p.Id.Value)));

            Post["/DeletePrescriptionFromSgk/{Id}"] = p => JsonConvert.SerializeObject(DeletePrescriptionFromSgk(int.Parse(p.Id.Value)));

        }

        /// <summary>
        /// Signs the prescription
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> SignPrescription(int Id)
        {
            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            var PrescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, Id).Items.First();

            var result = PrescriptionBL.SignPrescription(PrescriptionDto);

            if (result.Status)
            {
                clientLogic.SavePrescriptionSignature(loginRequest.Items[0].Token, PrescriptionDto.PrescriptionSignature);
                PrescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.Signed;
                clientLogic.SavePrescription(loginRequest.Items[0].Token, PrescriptionDto);
            }

            return result;
        }

        /// <summary>
        /// Sends the prescription to SGK
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> SendPrescriptionToSgk(int Id)
        {
            var result = new Result<ElleZa.Dto.PrescriptionDto>();

            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            var PrescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, Id).Items.First();

            var SgkResult = PrescriptionBL.SendESignaturePrescription(PrescriptionDto);

            if (SgkResult.Status)
            {
                var SgkResultDto = SgkResult.Items.First();
                PrescriptionDto.SgkCode = SgkResultDto.Code;
                PrescriptionDto.SgkMessage = SgkResultDto.Message;

                if (SgkResultDto.Code == "0000")
                {
                    PrescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.SentToSGK;
                    PrescriptionDto.PrescriptionNumber = SgkResultDto.Prescription.PrescriptionNumber;
                }
                else
                {
                    result.Status = false;
                    result.Message = SgkResult.Items.First().Message;
                }

                clientLogic.SavePrescription(loginRequest.Items[0].Token, PrescriptionDto);
            }
            else
            {
                result.Status = false;
                result.Message = SgkResult.Message;
            }

            result.Items.Add(PrescriptionDto);

            return result;
        }

        /// <summary>
        /// Deletes the prescription from SGK
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        private Result<ElleZa.Dto.PrescriptionDto> DeletePrescriptionFromSgk(int Id)
        {
            var result = new Result<ElleZa.Dto.PrescriptionDto>();

            var loginRequest = new AccountClientBL().Login(ConfigurationManager.AppSettings["AgentUserName"], ConfigurationManager.AppSettings["AgentPassword"]);
            PrescriptionClientBL clientLogic = new PrescriptionClientBL();

            var PrescriptionDto = clientLogic.GetPrescription(loginRequest.Items[0].Token, Id).Items.First();

            var SgkResult = PrescriptionBL.DeletePrescriptionFromSgk(PrescriptionDto);

            if (SgkResult.Status)
            {
                var SgkResultDto = SgkResult.Items.First();
                PrescriptionDto.SgkCode = SgkResultDto.Code;
                PrescriptionDto.SgkMessage = SgkResultDto.Message;

                if (SgkResultDto.Code == "0000")
                {
                    PrescriptionDto.PrescriptionStatusId = (int)EPrescriptionStatus.Signed;
                    PrescriptionDto.PrescriptionNumber = "";
                }
                else
                {
                    result.Status = false;
                    result.Message = SgkResult.Items.First().Message;
                }

                clientLogic.SavePrescription(loginRequest.Items[0].Token, PrescriptionDto);
            }
            else
            {
                result.Status = false;
                result.Message = SgkResult.Message;
            }

            result.Items.Add(PrescriptionDto);

            return result;
        }
    }
}
