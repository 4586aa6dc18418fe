/*
 * Handles electronic prescriptions. It creates, stores, loads and deletes prescriptions together
 * with their drugs, diagnoses, descriptions and signatures through a DataAccessProvider, and
 * exchanges them with the SGK web service through PrescriptionWs. Database entities and DTOs are
 * converted in both directions by PrescriptionMapper. SignPrescription only fills the DTO and
 * writes nothing to the database, and SendPrescriptionToSgk(int) refuses a prescription that has
 * no stored signature row, so the signature must be saved with SavePrescriptionSignature before
 * that send. Most public methods report failure through Result.Status and Result.Message instead
 * of throwing, and the write methods wrap their changes in one provider transaction that is
 * aborted on any exception. A description row whose PrescriptionDrugId is 0 belongs to the
 * prescription itself; any other value ties it to one drug row.
 */
using System.IO;
using System;
using System.Linq;
using System.Collections.Generic;
using Syvotix.Common.Contract.Contract;
using Syvotix.DataAccess.Provider;
using Syvotix.DataAccess.Provider.Abstract;
using AlreTro.Dao;
using AlreTro.Entity;
using ElleZa;
using ElleZa.Dto;
using ElleZa.Mapper;
using BelteNo;
using SyvotixEimzaFactory;
using SolveTec.Mapper;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using SolveTec.Dto;
using WsPrescription = BelteNo.WsPrescription;
using EreceteDto = ElleZa.EreceteDto;

namespace SolveTec
{
    /// <summary>
    /// Holds no fields, so calls share no in-memory state. Each public method either opens its own
    /// provider or uses the one passed in.
    /// </summary>
    public static class PrescriptionBL
    {
        /// <summary>
        /// Sends an unsigned prescription built from the DTO, using the credentials, facility code,
        /// doctor identity number and test flag carried by user. This method has no try/catch, so
        /// mapping or service errors reach the caller as exceptions rather than as a Result.
        /// </summary>
        public static PrescriptionResultDto SendPrescriptionToSgk(SgkUserDto user, PrescriptionDto prescription)
        {
            PrescriptionWs ws = new PrescriptionWs();

            // The facility code and doctor identity number in the request come from user, not from
            // the stored prescription.
            WsPrescription.ereceteGirisIstekDVO prescriptionRequest = new WsPrescription.ereceteGirisIstekDVO()
            {
                ereceteDVO = PrescriptionMapper.MapPrescriptionDtoToEreceteDVO(prescription),
                tesisKodu = user.FacilityCode,
                doktorTcKimlikNo = user.DoctorIdentityNumber
            };

            return PrescriptionMapper.MapEreceteGirisCevapDVOToPrescriptionResultDto(ws.SendPrescription(user.UserName, user.Password, prescriptionRequest, user.IsTest));
        }

        /// <summary>
        /// Sends an already signed prescription. prescription.SgkUser and
        /// prescription.PrescriptionSignature must both be filled, for example by GetPrescription
        /// with fetchSgkUser and fetchPrescriptionSignature set. A null in either raises an
        /// exception, which is caught and turned into Status false with its message.
        /// </summary>
        public static Result<PrescriptionResultDto> SendESignaturePrescription(PrescriptionDto prescription)
        {
            Result<PrescriptionResultDto> result = new Result<PrescriptionResultDto>();
            try
            {
                SgkUserDto sgkUser = prescription.SgkUser;
                PrescriptionWs ws = new PrescriptionWs();

                // The stored signature text is encoded as UTF-8 bytes for imzaliErecete, and
                // surumNumarasi is fixed at 1.
                WsPrescription.imzaliEreceteGirisIstekDVO prescriptionESignatureRequest = new WsPrescription.imzaliEreceteGirisIstekDVO()
                {
                    imzaliErecete = System.Text.Encoding.UTF8.GetBytes(prescription.PrescriptionSignature.Signature),
                    tesisKodu = sgkUser.FacilityCode,
                    doktorTcKimlikNo = sgkUser.DoctorIdentityNumber,
                    surumNumarasi = 1
                };

                // The reply is mapped to one PrescriptionResultDto and added as the only item.
                // Only a thrown exception sets Status to false here; the reply's content does not.
                PrescriptionResultDto prescriptionResultDto = PrescriptionMapper.MapImzaliEreceteGirisCevapDVOToPrescriptionResultDto(ws.SendESignaturePrescription(sgkUser.UserName, sgkUser.Password, prescriptionESignatureRequest, sgkUser.IsTest));
                result.Items.Add(prescriptionResultDto);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Asks the service to delete a prescription identified by its PrescriptionNumber together
        /// with the facility and doctor from prescription.SgkUser. The local database rows are not
        /// changed by this method.
        /// </summary>
        public static Result<PrescriptionResultDto> DeletePrescriptionFromSgk(PrescriptionDto prescription)
        {
            Result<PrescriptionResultDto> result = new Result<PrescriptionResultDto>();

            try
            {
                SgkUserDto sgkUser = prescription.SgkUser;
                PrescriptionWs ws = new PrescriptionWs();

                WsPrescription.ereceteSilIstekDVO preDel = new WsPrescription.ereceteSilIstekDVO()
                {
                    ereceteNo = prescription.PrescriptionNumber,
                    tesisKodu = sgkUser.FacilityCode,
                    doktorTcKimlikNo = sgkUser.DoctorIdentityNumber
                };
                PrescriptionResultDto preDelResult = PrescriptionMapper.MapEreceteSilCevapDVOToPrescriptionResultDto(ws.DeletePrescription(sgkUser.UserName, sgkUser.Password, preDel, sgkUser.IsTest));
                result.Items.Add(preDelResult);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Deletes a signed prescription on the service side by sending the signature bytes rather
        /// than a prescription number. This request type takes facility code, doctor identity
        /// number and surumNumarasi as strings, which is why ToString is called and "1" is quoted.
        /// </summary>
        public static Result<PrescriptionResultDto> DeleteESignaturePrescriptionFromSgk(PrescriptionDto prescription)
        {
            Result<PrescriptionResultDto> result = new Result<PrescriptionResultDto>();

            try
            {
                SgkUserDto sgkUser = prescription.SgkUser;
                PrescriptionWs ws = new PrescriptionWs();

                WsPrescription.imzaliEreceteSilIstekDVO eImzaliDel = new WsPrescription.imzaliEreceteSilIstekDVO()
                {
                    imzaliEreceteSil = System.Text.Encoding.UTF8.GetBytes(prescription.PrescriptionSignature.Signature),
                    tesisKodu = sgkUser.FacilityCode.ToString(),
                    doktorTcKimlikNo = sgkUser.DoctorIdentityNumber.ToString(),
                    surumNumarasi = "1"
                };

                // PrescriptionMapper.Map is the overload for this reply type, and its result
                // becomes the single item.
                PrescriptionResultDto preEImzaliDel = PrescriptionMapper.Map(ws.DeleteESignaturePrescription(sgkUser.UserName, sgkUser.Password, eImzaliDel, sgkUser.IsTest));
                result.Items.Add(preEImzaliDel);
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Lists the prescriptions the service holds for a patient identity number under this
        /// doctor and facility. There is no try/catch, so a service error, or a null ereceteListesi
        /// in the reply, surfaces as an exception.
        /// </summary>
        public static List<PrescriptionDto> GetPrescriptionFromSgk(SgkUserDto user, long identityNumber)
        {
            PrescriptionWs ws = new PrescriptionWs();

            WsPrescription.ereceteListeSorguIstekDVO prescriptionGet = new WsPrescription.ereceteListeSorguIstekDVO()
            {
                hastaTcKimlikNo = identityNumber,
                doktorTcKimlikNo = user.DoctorIdentityNumber,
                tesisKodu = user.FacilityCode
            };

            WsPrescription.ereceteListeSorguCevapDVO prescriptionDVO = ws.GetPrescriptionList(user.UserName, user.Password, prescriptionGet, user.IsTest);

            return PrescriptionMapper.MapEreceteDVOListToPrescriptionDtoList(prescriptionDVO.ereceteListesi.ToList());
        }

        /// <summary>
        /// Creates and stores a fresh draft prescription with default values and the next protocol
        /// number. The Protocol counter update and the new Prescription row are written in one
        /// transaction. If saving the prescription fails, the counter change is aborted with it and
        /// the number is not used up.
        /// </summary>
        public static Result<PrescriptionDto> GetNewPrescription(SolveTec.Dto.UserDto user)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    // The transaction has to start before GetNewPrescriptionDto, because that
                    // method already writes the Protocol row through this provider.
                    provider.BeginTransaction();
                    PrescriptionDto prescriptionDto = GetNewPrescriptionDto(provider, user);

                    Prescription prescription = PrescriptionMapper.MapPrescriptionDtoToPrescription(prescriptionDto);
                    provider.Save(prescription);
                    // The Id left on the entity by Save is copied back, so the returned DTO refers
                    // to the stored row and later saves can target it.
                    prescriptionDto.Id = prescription.Id;

                    result.Items.Add(prescriptionDto);
                    provider.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    // Aborting covers both the protocol counter write and the prescription insert
                    // made in this transaction.
                    provider.AbortTransaction();

                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new DTO from the corporation's configured facility and doctor values and
        /// reserves the next protocol number. It must run inside the caller's transaction, because
        /// it updates or inserts the Protocol row through the same provider.
        /// </summary>
        private static PrescriptionDto GetNewPrescriptionDto(DataAccessProvider provider, SolveTec.Dto.UserDto user)
        {
            PrescriptionDto prescriptionDto = new PrescriptionDto();

            prescriptionDto.CorporationId = user.CorporationId;
            // The date is the local current time. Type, sub type and provision type start at
            // PrescriptionTypeEnum.Ilac, PrescriptionSubTypeEnum.Normal and ProvisionTypeEnum.Ilk.
            prescriptionDto.PrescriptionDate = DateTime.Now;
            prescriptionDto.PrescriptionTypeId = (int)PrescriptionTypeEnum.Ilac;
            prescriptionDto.PrescriptionSubTypeId = (int)PrescriptionSubTypeEnum.Normal;
            prescriptionDto.ProvisionTypeId = (int)ProvisionTypeEnum.Ilk;

            // All Parameter rows of the corporation are read in one query and then searched in
            // memory, once for each setting.
            List<Parameter> parameters = provider
                .Select<Parameter>(x => x.CorporationId == user.CorporationId)
                .ToList();
            // Each of these four settings must exist as a Parameter row, or First throws
            // InvalidOperationException and the whole creation is aborted. An empty value becomes
            // 0. Otherwise the text is converted, so "1234" gives 1234 and non-numeric text throws
            // FormatException. The doctor identity number is read with Convert.ToInt64 as a 64-bit
            // value.
            prescriptionDto.FacilityCode = string.IsNullOrEmpty(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.FacilityCode).Value) ? 0 : Convert.ToInt32(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.FacilityCode).Value);
            prescriptionDto.DoctorIdentityNumber = string.IsNullOrEmpty(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorIdentityNumber).Value) ? 0 : Convert.ToInt64(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorIdentityNumber).Value);
            prescriptionDto.DoctorMedicalBranchCode = string.IsNullOrEmpty(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorMedicalBranchCode).Value) ? 0 : Convert.ToInt32(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorMedicalBranchCode).Value);
            prescriptionDto.DoctorCertificateCode = string.IsNullOrEmpty(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorCertificateCode).Value) ? 0 : Convert.ToInt32(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.DoctorCertificateCode).Value);
            // The doctor's name comes from the calling user, not from Parameter rows.
            prescriptionDto.DoctorName = user.Name;
            prescriptionDto.DoctorLastName = user.LastName;

            // Protocol numbers are counted per corporation and per calendar year. If this year's
            // row holds 41, it becomes 42 and the draft gets "42". If no row exists for the
            // current year, one is created at 1, so numbering starts over with each new year.
            Protocol protocol = provider.Select<Protocol>(x => x.CorporationId == user.CorporationId && x.Year == DateTime.Today.Year).FirstOrDefault();
            if (protocol != null)
            {
                protocol.ProtocolNumber++;
                prescriptionDto.ProtocolNumber = protocol.ProtocolNumber.ToString();

                provider.Update(protocol);
            }
            else
            {
                protocol = new Protocol();
                protocol.ProtocolNumber = 1;
                protocol.CorporationId = user.CorporationId;
                protocol.Year = DateTime.Today.Year;

                provider.Save(protocol);
                prescriptionDto.ProtocolNumber = "1";
            }

            return prescriptionDto;
        }

        /// <summary>
        /// Loads a prescription by Id. Depending on the flags, it also attaches lookup objects and
        /// child rows, the SGK credentials, and the stored signature. An unknown Id yields an empty
        /// Items list rather than a failure. All three fetch steps use the same provider and work
        /// on whatever prescriptions were found.
        /// </summary>
        public static Result<PrescriptionDto> GetPrescription(int Id, bool fetchSubDtos = false, bool fetchSgkUser = false, bool fetchPrescriptionSignature = false)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<Prescription> prescriptions = provider.Select<Prescription>(x => x.Id == Id).ToList();
                    if (prescriptions.Count == 0)
                        prescriptions = new List<Prescription>();

                    List<PrescriptionDto> prescriptionDtos = PrescriptionMapper.MapPrescriptionListToPrescriptionDtoList(prescriptions);

                    if (fetchSubDtos)
                        FetchPrescriptionSubDtos(provider, prescriptionDtos);

                    // fetchSgkUser and fetchPrescriptionSignature prepare the DTO for
                    // SendESignaturePrescription and DeleteESignaturePrescriptionFromSgk, which
                    // read prescription.SgkUser and prescription.PrescriptionSignature.
                    if (fetchSgkUser)
                        FetchSgkUser(provider, prescriptionDtos);

                    if (fetchPrescriptionSignature)
                        FetchPrescriptionSignature(provider, prescriptionDtos);

                    result.Items = prescriptionDtos;
                }
                catch (Exception e)
                {
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills each DTO with its lookup objects, person, descriptions, drugs and diagnoses. The
        /// seven lookup tables are read once up front. Person, description, drug and diagnosis rows
        /// are then queried separately for each prescription. Any id that has no matching row
        /// leaves the corresponding property null.
        /// </summary>
        private static void FetchPrescriptionSubDtos(DataAccessProvider provider, List<PrescriptionDto> prescriptionDtos)
        {
            List<DescriptionTypeDto> descriptionTypeDtos = GetDescriptionTypeList(provider);
            List<UsagePeriodUnitDto> usagePeriodUnitDtos = GetUsagePeriodUnitList(provider);
            List<UsageDto> usageDtos = GetUsageList(provider);
            List<PrescriptionTypeDto> prescriptionTypeDtos = GetPrescriptionTypeList(provider);
            List<PrescriptionSubTypeDto> prescriptionSubTypeDtos = GetPrescriptionSubTypeList(provider);
            List<ProvisionTypeDto> provisionTypeDtos = GetProvisionTypeList(provider);
            List<PrescriptionStatusDto> prescriptionStatusDtos = GetPrescriptionStatusList(provider);

            foreach (var item in prescriptionDtos)
            {
                // Lookup objects are matched in memory against the tables loaded above;
                // FirstOrDefault leaves them null for an unknown id.
                item.PrescriptionType = prescriptionTypeDtos.FirstOrDefault(x => x.Id == item.PrescriptionTypeId);
                item.PrescriptionSubType = prescriptionSubTypeDtos.FirstOrDefault(x => x.Id == item.PrescriptionSubTypeId);
                item.ProvisionType = provisionTypeDtos.FirstOrDefault(x => x.Id == item.ProvisionTypeId);
                item.PrescriptionStatus = prescriptionStatusDtos.FirstOrDefault(x => x.Id == item.PrescriptionStatusId);

                // The person is read for each prescription, and a missing row passes null to the
                // mapper.
                Person person = provider.Select<Person>(x => x.Id == item.PersonId).FirstOrDefault();
                item.Person = PrescriptionMapper.MapPersonToPersonDto(person);

                // All description rows of the prescription are loaded at once and then split. Rows
                // with PrescriptionDrugId 0 go to the prescription itself; the rest are handed to
                // their drug row further down.
                List<PrescriptionDescription> descriptions = provider.Select<PrescriptionDescription>(x => x.PrescriptionId == item.Id).ToList();
                List<PrescriptionDescriptionDto> descriptionDtos = PrescriptionMapper.MapPrescriptionDescriptionListToPrescriptionDescriptionDtoList(descriptions);
                item.PrescriptionDescriptions = descriptionDtos.Where(x => x.PrescriptionDrugId == 0).ToList();

                foreach (PrescriptionDescriptionDto descriptionItem in item.PrescriptionDescriptions)
                {
                    descriptionItem.DescriptionType = descriptionTypeDtos.FirstOrDefault(x => x.Id == descriptionItem.DescriptionTypeId);
                }

                List<PrescriptionDrug> prescriptionDrugs = provider.Select<PrescriptionDrug>(x => x.PrescriptionId == item.Id).ToList();
                item.PrescriptionDrugs = PrescriptionMapper.MapPrescriptionDrugListToPrescriptionDrugDtoList(prescriptionDrugs);

                // The catalog drugs for every drug row of this prescription are fetched in one
                // query by id and then matched in memory.
                int[] drugIds = item.PrescriptionDrugs.Select(x => x.DrugId).ToArray();
                List<DrugDto> drugDtos = PrescriptionMapper.MapDrugListToDrugDtoList(provider.Select<Drug>(x => drugIds.Contains(x.Id)).ToList());

                foreach (PrescriptionDrugDto drugItem in item.PrescriptionDrugs)
                {
                    drugItem.Drug = drugDtos.FirstOrDefault(x => x.Id == drugItem.DrugId);
                    drugItem.UsagePeriodUnit = usagePeriodUnitDtos.FirstOrDefault(x => x.Id == drugItem.UsagePeriodUnitId);
                    drugItem.Usage = usageDtos.FirstOrDefault(x => x.Id == drugItem.UsageId);

                    // A drug row's descriptions are taken from the list loaded above by matching
                    // its Id against PrescriptionDrugId, so no extra query is needed.
                    drugItem.PrescriptionDrugDescriptions = descriptionDtos.Where(x => x.PrescriptionDrugId == drugItem.Id).ToList();
                    foreach (PrescriptionDescriptionDto prescriptionDrugDescriptionItem in drugItem.PrescriptionDrugDescriptions)
                    {
                        prescriptionDrugDescriptionItem.DescriptionType = descriptionTypeDtos.FirstOrDefault(x => x.Id == prescriptionDrugDescriptionItem.DescriptionTypeId);
                    }
                }

                List<PrescriptionDiagnosis> prescriptionDiagnosis = provider.Select<PrescriptionDiagnosis>(x => x.PrescriptionId == item.Id).ToList();
                item.PrescriptionDiagnosis = PrescriptionMapper.MapPrescriptionDiagnosisListToPrescriptionDiagnosisDtoList(prescriptionDiagnosis);

                // Diagnoses follow the same pattern: catalog rows are read in one query by id and
                // matched to each PrescriptionDiagnosis in memory.
                int[] diagnosisIds = item.PrescriptionDiagnosis.Select(x => x.DiagnosisId).ToArray();
                List<DiagnosisDto> diagnosisDtos = PrescriptionMapper.MapDiagnosisListToDiagnosisDtoList(provider.Select<Diagnosis>(x => diagnosisIds.Contains(x.Id)).ToList());

                foreach (PrescriptionDiagnosisDto diagnosisItem in item.PrescriptionDiagnosis)
                {
                    diagnosisItem.Diagnosis = diagnosisDtos.FirstOrDefault(x => x.Id == diagnosisItem.DiagnosisId);
                }
            }
        }

        /// <summary>
        /// Fills the SgkUser of each DTO. Facility code and doctor identity number come from the
        /// stored prescription; user name, password, PIN code and test flag come from Parameter
        /// rows. The Parameter rows are read for the first prescription's CorporationId and reused
        /// for the rest, and are read again only while the list is still empty. Each DTO must
        /// already have a non-null SgkUser.
        /// </summary>
        private static void FetchSgkUser(DataAccessProvider provider, List<PrescriptionDto> prescriptionDtos)
        {
            List<Parameter> parameters = new List<Parameter>();
            foreach (var item in prescriptionDtos)
            {
                if (parameters.Count == 0)
                {
                    parameters = provider.Select<Parameter>(x => x.CorporationId == item.CorporationId).ToList();
                }

                item.SgkUser.FacilityCode = item.FacilityCode;
                item.SgkUser.DoctorIdentityNumber = item.DoctorIdentityNumber;
                // The UserName, Password and PinCode rows must exist, or First throws and the
                // caller reports the failure through its Result.
                item.SgkUser.UserName = parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.UserName).Value;
                item.SgkUser.Password = parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.Password).Value;
                item.SgkUser.PinCode = parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.PinCode).Value;
                // IsTest falls back to false when its row is missing (First throws) or when its
                // value does not parse (Parse throws). For example, "True" gives true, because
                // Boolean.Parse ignores letter case, while "yes" falls back to false.
                try
                {
                    item.SgkUser.IsTest = Boolean.Parse(parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.IsTest).Value);
                }
                catch
                {
                    item.SgkUser.IsTest = false;
                }
            }
        }

        /// <summary>
        /// Attaches the stored signature to each DTO using one query for all ids. The early return
        /// skips that query for an empty list. A DTO with no signature row keeps whatever
        /// PrescriptionSignature it already had.
        /// </summary>
        private static void FetchPrescriptionSignature(DataAccessProvider provider, List<PrescriptionDto> prescriptionDtos)
        {
            if (prescriptionDtos.Count == 0)
                return;

            int[] prescriptionIds = prescriptionDtos.Select(x => x.Id).ToArray();
            List<PrescriptionSignature> prescriptionSignatures = provider.Select<PrescriptionSignature>(x => prescriptionIds.Contains(x.PrescriptionId)).ToList();
            foreach (var item in prescriptionDtos)
            {
                var signature = prescriptionSignatures.FirstOrDefault(x => x.PrescriptionId == item.Id);
                if (signature != null)
                {
                    item.PrescriptionSignature = PrescriptionMapper.MapPrescriptionSignatureToPrescriptionSignatureDto(signature);
                }
            }
        }

        /// <summary>
        /// Returns the signature of one prescription. When no row exists, it reports Status false
        /// with a fixed not-found message instead of returning an empty list.
        /// </summary>
        public static Result<PrescriptionSignatureDto> GetPrescriptionSignature(int prescriptionId)
        {
            Result<PrescriptionSignatureDto> result = new Result<PrescriptionSignatureDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionSignature prescriptionSignature = provider.Select<PrescriptionSignature>(x => x.PrescriptionId == prescriptionId).FirstOrDefault();
                    if (prescriptionSignature == null)
                    {
                        result.Status = false;
                        result.Message = "Kayıt bulunamadı";
                        return result;
                    }

                    PrescriptionSignatureDto prescriptionSignatureDto = PrescriptionMapper.MapPrescriptionSignatureToPrescriptionSignatureDto(prescriptionSignature);
                    result.Items.Add(prescriptionSignatureDto);
                }
                catch (Exception e)
                {
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts or replaces the signature text of a prescription, keyed on PrescriptionId: an
        /// existing row is updated, otherwise a new one is inserted. The lookup runs before the
        /// transaction begins, and the write runs inside it. This overload sets only PrescriptionId
        /// and Signature and does not take the signed XML.
        /// </summary>
        public static Result<PrescriptionSignatureDto> SavePrescriptionSignature(int prescriptionId, string signature)
        {
            Result<PrescriptionSignatureDto> result = new Result<PrescriptionSignatureDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionSignature prescriptionSignature = provider.Select<PrescriptionSignature>(x => x.PrescriptionId == prescriptionId).FirstOrDefault();

                    provider.BeginTransaction();
                    if (prescriptionSignature == null)
                    {
                        prescriptionSignature = new PrescriptionSignature();
                        prescriptionSignature.PrescriptionId = prescriptionId;
                        prescriptionSignature.Signature = signature;
                        provider.Save(prescriptionSignature);
                    }
                    else
                    {
                        prescriptionSignature.PrescriptionId = prescriptionId;
                        prescriptionSignature.Signature = signature;
                        provider.Update(prescriptionSignature);
                    }

                    // The returned DTO is mapped from the entity after the write, so it reflects
                    // what was stored rather than the raw arguments.
                    result.Items.Add(PrescriptionMapper.MapPrescriptionSignatureToPrescriptionSignatureDto(prescriptionSignature));

                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts or updates the signature from a full DTO, also keyed on PrescriptionId. When a
        /// row already exists, its Id is copied onto the mapped entity, so Update targets that row
        /// whatever Id the DTO held. The caller's DTO is returned as given, so after an insert its
        /// Id is not refreshed from the database.
        /// </summary>
        public static Result<PrescriptionSignatureDto> SavePrescriptionSignature(PrescriptionSignatureDto prescriptionSignatureDto)
        {
            Result<PrescriptionSignatureDto> result = new Result<PrescriptionSignatureDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionSignature prescriptionSignature = PrescriptionMapper.MapPrescriptionSignatureDtoToPrescriptionSignature(prescriptionSignatureDto);
                    PrescriptionSignature originalPrescriptionSignature = provider.Select<PrescriptionSignature>(x => x.PrescriptionId == prescriptionSignatureDto.PrescriptionId).FirstOrDefault();

                    provider.BeginTransaction();
                    if (originalPrescriptionSignature == null)
                    {
                        provider.Save(prescriptionSignature);
                    }
                    else
                    {
                        prescriptionSignature.Id = originalPrescriptionSignature.Id;
                        provider.Update(prescriptionSignature);
                    }

                    result.Items.Add(prescriptionSignatureDto);

                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads every prescription of a corporation with its children using a few set-based
        /// queries. Prescriptions, their drug rows, the matching catalog drugs, diagnoses,
        /// descriptions and persons are each read in one query and joined in memory. Drug-level
        /// descriptions are the exception and are queried once per drug row.
        /// </summary>
        public static Result<PrescriptionDto> GetPrescriptionListByCorporationId(int corporationId)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            // The provider is created inside try and disposed in finally. The null-conditional
            // call covers the case where creating it threw before the assignment.
            DataAccessProvider provider = null;
            try
            {
                provider = DataBase.DataAccessProvider();

                List<PrescriptionDto> prescriptions = PrescriptionMapper.MapPrescriptionListToPrescriptionDtoList(provider.Select<Prescription>(x => x.CorporationId == corporationId).ToList());
                int[] prescriptionIds = prescriptions.Select(x => x.Id).ToArray();

                List<PrescriptionDrugDto> prescriptionDrugs = PrescriptionMapper.MapPrescriptionDrugListToPrescriptionDrugDtoList(provider.Select<PrescriptionDrug>(x => prescriptionIds.Contains(x.PrescriptionId)).ToList());
                int[] drugIds = prescriptionDrugs.Select(x => x.DrugId).ToArray();
                List<DrugDto> drugs = PrescriptionMapper.MapDrugListToDrugDtoList(provider.Select<Drug>(x => drugIds.Contains(x.Id)).ToList());

                var usagePeriodUnits = GetUsagePeriodUnitList(provider);
                var usages = GetUsageList(provider);
                var descriptionTypes = GetDescriptionTypeList(provider);

                List<PrescriptionDescriptionDto> prescriptionDescriptions;

                foreach (var item in prescriptionDrugs)
                {
                    item.Drug = drugs.FirstOrDefault(x => x.Id == item.DrugId);
                    item.UsagePeriodUnit = usagePeriodUnits.FirstOrDefault(x => x.Id == item.UsagePeriodUnitId);
                    item.Usage = usages.FirstOrDefault(x => x.Id == item.UsageId);

                    // Descriptions tied to a drug are matched on both PrescriptionId and
                    // PrescriptionDrugId.
                    prescriptionDescriptions = PrescriptionMapper.MapPrescriptionDescriptionListToPrescriptionDescriptionDtoList(provider.Select<PrescriptionDescription>(x => x.PrescriptionId == item.PrescriptionId && x.PrescriptionDrugId == item.Id).ToList());
                    item.PrescriptionDrugDescriptions = prescriptionDescriptions;

                    foreach (var prescriptionDrugDescriptionItem in item.PrescriptionDrugDescriptions)
                    {
                        prescriptionDrugDescriptionItem.DescriptionType = descriptionTypes.FirstOrDefault(x => x.Id == prescriptionDrugDescriptionItem.DescriptionTypeId);
                    }
                }

                List<PrescriptionDiagnosisDto> prescriptionDiagnosis = PrescriptionMapper.MapPrescriptionDiagnosisListToPrescriptionDiagnosisDtoList(provider.Select<PrescriptionDiagnosis>(x => prescriptionIds.Contains(x.PrescriptionId)).ToList());
                // The whole Diagnosis table is read and matched in memory, whereas catalog drugs
                // were filtered by id.
                List<DiagnosisDto> diagnosis = PrescriptionMapper.MapDiagnosisListToDiagnosisDtoList(provider.Select<Diagnosis>().ToList());

                foreach (var item in prescriptionDiagnosis)
                {
                    item.Diagnosis = diagnosis.FirstOrDefault(x => x.Id == item.DiagnosisId);
                }

                // Prescription-level descriptions are those with PrescriptionDrugId 0; the
                // drug-level ones were already attached to their drug rows above.
                prescriptionDescriptions = PrescriptionMapper.MapPrescriptionDescriptionListToPrescriptionDescriptionDtoList(provider.Select<PrescriptionDescription>(x => prescriptionIds.Contains(x.PrescriptionId) && x.PrescriptionDrugId == 0).ToList());

                int[] personIds = prescriptions.Select(x => x.PersonId).ToArray();
                List<ElleZa.Dto.PersonDto> persons = PrescriptionMapper.MapPersonListToPersonDtoList(provider.Select<Person>(x => personIds.Contains(x.Id)).ToList());

                List<PrescriptionTypeDto> prescriptionTypes = GetPrescriptionTypeList(provider);
                List<PrescriptionSubTypeDto> prescriptionSubTypes = GetPrescriptionSubTypeList(provider);
                List<ProvisionTypeDto> provisionTypes = GetProvisionTypeList(provider);
                // Statuses are read directly here rather than through GetPrescriptionStatusList,
                // and the same mapper method is used.
                List<PrescriptionStatusDto> prescriptionStatuses = PrescriptionMapper.MapPrescriptionStatusListToPrescriptionStatusDtoList(provider.Select<PrescriptionStatus>().ToList());

                foreach (var item in prescriptions)
                {
                    item.PrescriptionType = prescriptionTypes.FirstOrDefault(x => x.Id == item.PrescriptionTypeId);
                    item.PrescriptionSubType = prescriptionSubTypes.FirstOrDefault(x => x.Id == item.PrescriptionSubTypeId);
                    item.ProvisionType = provisionTypes.FirstOrDefault(x => x.Id == item.ProvisionTypeId);
                    item.Person = persons.FirstOrDefault(x => x.Id == item.PersonId);
                    item.PrescriptionStatus = prescriptionStatuses.FirstOrDefault(x => x.Id == item.PrescriptionStatusId);

                    // Children are distributed by PrescriptionId, so a prescription without
                    // children gets empty lists rather than null.
                    item.PrescriptionDrugs = prescriptionDrugs.Where(x => x.PrescriptionId == item.Id).ToList();
                    item.PrescriptionDiagnosis = prescriptionDiagnosis.Where(x => x.PrescriptionId == item.Id).ToList();
                    item.PrescriptionDescriptions = prescriptionDescriptions.Where(x => x.PrescriptionId == item.Id).ToList();
                }

                result.Items = prescriptions;
            }
            catch (Exception e)
            {
                result.Status = false;
                result.Message = e.Message;
            }
            finally
            {
                provider?.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns one page of a corporation's prescriptions between startDate and the optional
        /// endDate, with all sub objects filled by FetchPrescriptionSubDtos. Date filtering and
        /// paging are done by PrescriptionDao, and page and pageSize are passed through unchanged.
        /// GetPrescriptionListCount gives the matching record and page counts for the same filter.
        /// </summary>
        public static Result<PrescriptionDto> GetPrescriptionList(int corporationId, DateTime startDate, DateTime? endDate, int page = 1, int pageSize = 10)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<Prescription> prescriptions = PrescriptionDao.GetItemListByCorporationId(corporationId, startDate, endDate, page, pageSize, provider);
                    List<PrescriptionDto> prescriptionDtos = PrescriptionMapper.MapPrescriptionListToPrescriptionDtoList(prescriptions);

                    FetchPrescriptionSubDtos(provider, prescriptionDtos);

                    result.Items = prescriptionDtos;
                }
                catch (Exception e)
                {
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Computes the record count and page count for the filter used by GetPrescriptionList. It
        /// has no try/catch and opens no provider itself; the optional provider is handed to
        /// PrescriptionDao as is.
        /// </summary>
        public static PagingDto GetPrescriptionListCount(int corporationId, DateTime startDate, DateTime? endDate, int pageSize, DataAccessProvider provider = null)
        {
            PagingDto pagingDto = new PagingDto();

            int recordCount = PrescriptionDao.GetItemListCountByCorporationId(corporationId, startDate, endDate, provider);

            pagingDto.RecordCount = recordCount;
            // This is ceiling division. With pageSize 10, 25 records give 25 % 10 = 5, so 25 / 10
            // + 1 = 3 pages; 20 records give exactly 2; 0 records give 0. A pageSize of 0 throws
            // DivideByZeroException.
            pagingDto.PageCount = recordCount % pageSize == 0 ? recordCount / pageSize : (recordCount / pageSize) + 1;

            return pagingDto;
        }

        /// <summary>
        /// Stores a prescription in one transaction. When saveSubDtos is set, it also brings the
        /// stored drugs, drug descriptions, diagnoses and prescription-level descriptions in line
        /// with the lists on the DTO. The DTO is updated in place with the new Ids and returned as
        /// the single item. In that case PrescriptionDrugs, PrescriptionDiagnosis and
        /// PrescriptionDescriptions must be non-null, or the Select calls throw and everything is
        /// aborted.
        /// </summary>
        public static Result<PrescriptionDto> SavePrescription(PrescriptionDto prescriptionDto, bool saveSubDtos = false)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    provider.BeginTransaction();

                    // Validation runs after the transaction has begun, so a failure aborts it
                    // before anything is written, and the validation Result itself is returned.
                    Result<PrescriptionDto> validate = ValidatePrescription(prescriptionDto);
                    if (!validate.Status)
                    {
                        provider.AbortTransaction();
                        return validate;
                    }

                    // The patient's IdentityNumber is copied from the Person row so that the
                    // stored prescription carries it. An unknown PersonId leaves the DTO's value
                    // unchanged.
                    Person person = provider.Select<Person>(x => x.Id == prescriptionDto.PersonId).FirstOrDefault();
                    if (person != null)
                    {
                        prescriptionDto.IdentityNumber = person.IdentityNumber;
                    }

                    Prescription prescription = PrescriptionMapper.MapPrescriptionDtoToPrescription(prescriptionDto);
                    provider.Save(prescription);
                    // The Id left on the entity after Save is copied back and used as
                    // PrescriptionId for every child row written below.
                    prescriptionDto.Id = prescription.Id;

                    if (saveSubDtos)
                    {
                        // Drug and diagnosis rows are matched by catalog id: stored rows whose
                        // DrugId or DiagnosisId is no longer on the DTO are deleted. For example,
                        // stored drugs 5 and 7 with DTO drugs 7 and 9 delete the row for 5.
                        int[] drugIds = prescriptionDto.PrescriptionDrugs.Select(x => x.DrugId).ToArray();
                        int[] diagnosisIds = prescriptionDto.PrescriptionDiagnosis.Select(x => x.DiagnosisId).ToArray();

                        // The ids of the drug rows being removed are collected so that their own
                        // descriptions can be deleted as well.
                        var deletedPrescriptionDrugIds = provider.Select<PrescriptionDrug>(x => x.PrescriptionId == prescription.Id && !drugIds.Contains(x.DrugId)).Select(x => x.Id);
                        provider.DeleteByQuery<PrescriptionDrug>(x => x.PrescriptionId == prescription.Id && !drugIds.Contains(x.DrugId));
                        provider.DeleteByQuery<PrescriptionDescription>(x => x.PrescriptionId == prescription.Id && deletedPrescriptionDrugIds.Contains(x.PrescriptionDrugId));
                        provider.DeleteByQuery<PrescriptionDiagnosis>(x => x.PrescriptionId == prescription.Id && !diagnosisIds.Contains(x.DiagnosisId));

                        // Each incoming drug row is saved with this PrescriptionId and gets its Id
                        // back. Its descriptions are then written with both the prescription Id
                        // and that drug row's Id.
                        foreach (PrescriptionDrugDto prescriptionDrugDto in prescriptionDto.PrescriptionDrugs)
                        {
                            prescriptionDrugDto.PrescriptionId = prescription.Id;
                            PrescriptionDrug prescriptionDrug = PrescriptionMapper.MapPrescriptionDrugDtoToPrescriptionDrug(prescriptionDrugDto);
                            provider.Save(prescriptionDrug);

                            prescriptionDrugDto.Id = prescriptionDrug.Id;

                            // A null description list on a drug is skipped; the other child lists
                            // are not checked for null.
                            if (prescriptionDrugDto.PrescriptionDrugDescriptions != null)
                            {
                                foreach (var description in prescriptionDrugDto.PrescriptionDrugDescriptions)
                                {
                                    description.PrescriptionId = prescription.Id;
                                    description.PrescriptionDrugId = prescriptionDrug.Id;

                                    PrescriptionDescription prescriptionDescription = PrescriptionMapper.MapPrescriptionDescriptionDtoToPrescriptionDescription(description);
                                    provider.Save(prescriptionDescription);

                                    description.Id = prescriptionDescription.Id;
                                }
                            }
                        }

                        // Each diagnosis row is saved with this PrescriptionId and its Id is
                        // copied back into the DTO.
                        foreach (PrescriptionDiagnosisDto diagnosisDto in prescriptionDto.PrescriptionDiagnosis)
                        {
                            diagnosisDto.PrescriptionId = prescription.Id;
                            PrescriptionDiagnosis prescriptionDiagnosis = PrescriptionMapper.MapPrescriptionDiagnosisDtoToPrescriptionDiagnosis(diagnosisDto);
                            provider.Save(prescriptionDiagnosis);

                            diagnosisDto.Id = prescriptionDiagnosis.Id;
                        }

                        // Prescription-level descriptions are matched by their own Id. Stored rows
                        // with PrescriptionDrugId 0 whose Id is not on the DTO are deleted, and
                        // then every DTO description is saved.
                        var descriptionIds = prescriptionDto.PrescriptionDescriptions.Select(x => x.Id).ToArray();
                        provider.DeleteByQuery<PrescriptionDescription>(x => x.PrescriptionId == prescription.Id && x.PrescriptionDrugId == 0 && !descriptionIds.Contains(x.Id));

                        foreach (PrescriptionDescriptionDto prescriptionDescriptionDto in prescriptionDto.PrescriptionDescriptions)
                        {
                            prescriptionDescriptionDto.PrescriptionId = prescription.Id;
                            PrescriptionDescription prescriptionDescription = PrescriptionMapper.MapPrescriptionDescriptionDtoToPrescriptionDescription(prescriptionDescriptionDto);
                            provider.Save(prescriptionDescription);

                            prescriptionDescriptionDto.Id = prescriptionDescription.Id;
                        }
                    }
                    // The item is added only after the commit, so on any exception Items stays
                    // empty and only the message comes back.
                    provider.CompleteTransaction();

                    result.Items.Add(prescriptionDto);
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();

                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks only that a person is chosen: a PersonId of 0 gives Status false with a fixed
        /// message. Callers treat the returned Result as valid whenever Status has not been set to
        /// false.
        /// </summary>
        private static Result<PrescriptionDto> ValidatePrescription(PrescriptionDto prescriptionDto)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            if (prescriptionDto.PersonId == 0)
            {
                result.Status = false;
                result.Message = "Kişi bilgisi girilmesi gerekmektedir.";

                return result;
            }
            return result;
        }

        /// <summary>
        /// The drug and diagnosis catalog methods pass search, paging and counting to DrugDao and
        /// DiagnosisDao and only map entities to DTOs. The optional provider is passed through
        /// unchanged.
        /// </summary>
        public static List<DrugDto> GetDrugList(string name, int pageSize, int pageNumber, DataAccessProvider provider = null)
        {
            List<Drug> drugs = DrugDao.GetItemList(name, pageSize, pageNumber, provider);
            List<DrugDto> drugDtos = PrescriptionMapper.MapDrugListToDrugDtoList(drugs);

            return drugDtos;
        }

        public static DrugDto GetDrugById(int Id, DataAccessProvider provider = null)
        {
            // What an unknown Id produces is decided by DrugDao.GetItem and the mapper.
            Drug drug = DrugDao.GetItem(Id, provider);
            DrugDto drugDto = PrescriptionMapper.MapDrugToDrugDto(drug);

            return drugDto;
        }

        public static int GetDrugListCount(string name, DataAccessProvider provider = null)
        {
            // Counts drugs matching the same name filter as GetDrugList, so that pages can be
            // computed.
            int drugListCount = DrugDao.GetItemListCount(name, provider);

            return drugListCount;
        }

        //Diagnosis Methods
        public static List<DiagnosisDto> GetDiagnosisList(string name, int pageSize, int pageNumber, DataAccessProvider provider = null)
        {
            // Follows the same pattern as the drug methods, for the diagnosis catalog.
            List<Diagnosis> diagnoses = DiagnosisDao.GetItemList(name, pageSize, pageNumber, provider);
            List<DiagnosisDto> diagnosisDtos = PrescriptionMapper.MapDiagnosisListToDiagnosisDtoList(diagnoses);

            return diagnosisDtos;
        }

        public static DiagnosisDto GetDiagnosisById(int Id, DataAccessProvider provider = null)
        {
            Diagnosis diagnosis = DiagnosisDao.GetItem(Id, provider);
            DiagnosisDto diagnosisDto = PrescriptionMapper.MapDiagnosisToDiagnosisDto(diagnosis);

            return diagnosisDto;
        }

        public static int GetDiagnosisListCount(string name, DataAccessProvider provider = null)
        {
            // Counts diagnoses matching the same name filter as GetDiagnosisList.
            int diagnosisListCount = DiagnosisDao.GetItemListCount(name, provider);

            return diagnosisListCount;
        }

        public static UsageDto GetUsageById(int Id, DataAccessProvider provider = null)
        {
            // The lookup getters from here on open a provider of their own only when none is
            // passed. A caller that passes its provider, as FetchPrescriptionSubDtos does, reads
            // through that same provider.
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // An unknown Id passes null to the mapper.
            Usage usage = provider.Select<Usage>(x => x.Id == Id).FirstOrDefault();
            UsageDto usageDto = PrescriptionMapper.MapUsageToUsageDto(usage);

            return usageDto;
        }

        public static List<UsageDto> GetUsageList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns every Usage row, unfiltered, for in-memory matching by id.
            List<Usage> usages = provider.Select<Usage>().ToList();
            List<UsageDto> usageDtos = PrescriptionMapper.MapUsageListToUsageDtoList(usages);

            return usageDtos;
        }

        public static UsagePeriodUnitDto GetUsagePeriodUnitById(int Id, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // An unknown Id passes null to the mapper.
            UsagePeriodUnit usagePeriodUnit = provider.Select<UsagePeriodUnit>(x => x.Id == Id).FirstOrDefault();
            UsagePeriodUnitDto usagePeriodUnitDto = PrescriptionMapper.MapUsagePeriodUnitToUsagePeriodUnitDto(usagePeriodUnit);

            return usagePeriodUnitDto;
        }

        public static List<UsagePeriodUnitDto> GetUsagePeriodUnitList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all usage period units, unfiltered.
            List<UsagePeriodUnit> usagePeriodUnits = provider.Select<UsagePeriodUnit>().ToList();
            List<UsagePeriodUnitDto> usagePeriodUnitDtos = PrescriptionMapper.MapUsagePeriodUnitListToUsagePeriodUnitDtoList(usagePeriodUnits);

            return usagePeriodUnitDtos;
        }

        public static List<ProvisionTypeDto> GetProvisionTypeList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all provision types, unfiltered, for matching against ProvisionTypeId.
            List<ProvisionType> provisionTypes = provider.Select<ProvisionType>().ToList();
            List<ProvisionTypeDto> provisionTypeDtos = PrescriptionMapper.MapProvisionTypeListToProvisionTypeDtoList(provisionTypes);

            return provisionTypeDtos;
        }

        //Prescription Type
        public static List<PrescriptionTypeDto> GetPrescriptionTypeList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all prescription types, unfiltered, for matching against PrescriptionTypeId.
            List<PrescriptionType> prescriptionTypes = provider.Select<PrescriptionType>().ToList();
            List<PrescriptionTypeDto> prescriptionTypeDtos = PrescriptionMapper.MapPrescriptionTypeListToPrescriptionTypeDtoList(prescriptionTypes);

            return prescriptionTypeDtos;
        }

        //Prescription SubType
        public static List<PrescriptionSubTypeDto> GetPrescriptionSubTypeList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all prescription sub types, unfiltered, for matching against
            // PrescriptionSubTypeId.
            List<PrescriptionSubType> prescriptionSubTypes = provider.Select<PrescriptionSubType>().ToList();
            List<PrescriptionSubTypeDto> prescriptionSubTypeDtos = PrescriptionMapper.MapPrescriptionSubTypeListToPrescriptionSubTypeDtoList(prescriptionSubTypes);

            return prescriptionSubTypeDtos;
        }

        public static List<PrescriptionStatusDto> GetPrescriptionStatusList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all statuses, unfiltered, for matching against PrescriptionStatusId.
            List<PrescriptionStatus> prescriptionStatuses = provider.Select<PrescriptionStatus>().ToList();
            List<PrescriptionStatusDto> prescriptionStatusDtos = PrescriptionMapper.MapPrescriptionStatusListToPrescriptionStatusDtoList(prescriptionStatuses);

            return prescriptionStatusDtos;
        }

        public static List<MedicalBranchDto> GetMedicalBranchList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all medical branches, unfiltered.
            List<MedicalBranch> medicalBranches = provider.Select<MedicalBranch>().ToList();
            List<MedicalBranchDto> medicalBranchDtos = PrescriptionMapper.MapMedicalBranchListToMedicalBranchDtoList(medicalBranches);

            return medicalBranchDtos;
        }

        public static List<DescriptionTypeDto> GetDescriptionTypeList(DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // Returns all description types, unfiltered, for matching against DescriptionTypeId.
            List<DescriptionType> descriptionTypes = provider.Select<DescriptionType>().ToList();
            List<DescriptionTypeDto> descriptionTypeDtos = PrescriptionMapper.MapDescriptionTypeListToDescriptionTypeDtoList(descriptionTypes);

            return descriptionTypeDtos;
        }

        public static DescriptionTypeDto GetDescriptionTypeById(int Id, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataBase.DataAccessProvider();
            }

            // An unknown Id passes null to the mapper.
            DescriptionType descriptionType = provider.Select<DescriptionType>(x => x.Id == Id).FirstOrDefault();
            DescriptionTypeDto descriptionTypeDto = PrescriptionMapper.MapDescriptionTypeToDescriptionTypeDto(descriptionType);

            return descriptionTypeDto;
        }

        //Prescription

        public static Result<PrescriptionDto> DeletePrescription(int Id)
        {
            // Deletes a local prescription and all its child rows. A prescription that already has
            // a PrescriptionNumber, or whose status is Ilaclandi, is refused with a fixed message
            // and no row is touched.
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    // First throws when no row has this Id, and the exception is reported through
                    // the catch below.
                    Prescription prescription = provider.Select<Prescription>(x => x.Id == Id).First();
                    if (!string.IsNullOrEmpty(prescription.PrescriptionNumber) || prescription.PrescriptionStatusId == (int)PrescriptionStatusEnum.Ilaclandi)
                    {
                        result.Status = false;
                        result.Message = "SGK'ya gönderilmiş reçeteler silinemez.";
                        return result;
                    }

                    // Child rows go first (drugs, diagnoses, signature, descriptions) and the
                    // prescription row last, all in one transaction, so a failure leaves every row
                    // in place.
                    provider.BeginTransaction();
                    provider.DeleteByQuery<PrescriptionDrug>(x => x.PrescriptionId == Id);
                    provider.DeleteByQuery<PrescriptionDiagnosis>(x => x.PrescriptionId == Id);
                    provider.DeleteByQuery<PrescriptionSignature>(x => x.PrescriptionId == Id);
                    provider.DeleteByQuery<PrescriptionDescription>(x => x.PrescriptionId == Id);
                    provider.DeleteByQuery<Prescription>(x => x.Id == Id);
                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();

                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// Validates the prescription, serializes it to XML and signs that XML with the PIN code
        /// from prescriptionDto.SgkUser. On success, the XML and the signature are written into
        /// prescriptionDto.PrescriptionSignature, which must already exist. Nothing is stored in
        /// the database here.
        /// </summary>
        public static Result<PrescriptionDto> SignPrescription(PrescriptionDto prescriptionDto)
        {
            Result<PrescriptionDto> result = new Result<PrescriptionDto>();
            try
            {
                // result is replaced by the validation result, so a failed check returns it
                // directly with no items.
                result = ValidatePrescription(prescriptionDto);
                if (!result.Status)
                    return result;

                EreceteDto.ereceteBilgisi prescriptionRequest = PrescriptionMapper.MapPrescriptionDtoToEreceteBilgisi(prescriptionDto);

                string xml = "";
                using (MemoryStream ms = new MemoryStream())
                {
                    // The XML is written as UTF-8 without a byte order mark, with an XML
                    // declaration and indentation. CloseOutput false keeps the MemoryStream open
                    // after the writer is disposed.
                    XmlWriterSettings settings = new XmlWriterSettings()
                    {
                        CloseOutput = false,
                        Encoding = new UTF8Encoding(false),
                        OmitXmlDeclaration = false,
                        Indent = true
                    };
                    using (XmlWriter writer = XmlWriter.Create(ms, settings))
                    {
                        XmlSerializer xsSubmit = new XmlSerializer(typeof(EreceteDto.ereceteBilgisi));
                        xsSubmit.Serialize(writer, prescriptionRequest);
                    }
                    // The bytes are read only after the writer's using block has ended, which
                    // flushes all output into the stream. Decoding them gives the exact text that
                    // is signed and kept as SignedXml.
                    xml = Encoding.UTF8.GetString(ms.ToArray());
                }

                // BESSign.Sign reports its own outcome. Its Status and Message become this
                // method's, and on success its first item is the signature text.
                Result<string> sign = BESSign.Sign(prescriptionDto.SgkUser.PinCode, xml);

                result.Status = sign.Status;
                result.Message = sign.Message;

                if (result.Status)
                {
                    prescriptionDto.PrescriptionSignature.PrescriptionId = prescriptionDto.Id;
                    prescriptionDto.PrescriptionSignature.SignedXml = xml;
                    prescriptionDto.PrescriptionSignature.Signature = sign.Items.First();
                }

                // The DTO is added even when signing failed, so callers must check Status rather
                // than Items.
                result.Items.Add(prescriptionDto);
            }
            catch (Exception e)
            {

                result.Status = false;
                result.Message = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Sends a stored, signed prescription by Id. Unlike SendESignaturePrescription, it takes
        /// everything from the database: the signature row, the prescription's facility code and
        /// doctor identity number, and the corporation's credentials from Parameter rows. Nothing
        /// is written back; the returned item holds the mapped service reply.
        /// </summary>
        public static Result<PrescriptionResultDto> SendPrescriptionToSgk(int Id)
        {
            Result<PrescriptionResultDto> result = new Result<PrescriptionResultDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionSignature prescriptionSignature = provider.Select<PrescriptionSignature>(x => x.PrescriptionId == Id).FirstOrDefault();
                    // A missing signature row stops the send with Status false and a fixed
                    // message, before the prescription is read.
                    if (prescriptionSignature == null)
                    {
                        result.Status = false;
                        result.Message = "İmzalanmamış reçeteler SGK ya gönderilemez.";
                        return result;
                    }

                    // First throws when the prescription row is missing, and the exception is
                    // reported through the catch.
                    Prescription prescription = provider.Select<Prescription>(x => x.Id == Id).First();

                    PrescriptionWs ws = new PrescriptionWs();
                    WsPrescription.imzaliEreceteGirisIstekDVO prescriptionESignatureRequest = new WsPrescription.imzaliEreceteGirisIstekDVO()
                    {
                        imzaliErecete = System.Text.Encoding.UTF8.GetBytes(prescriptionSignature.Signature),
                        tesisKodu = prescription.FacilityCode,
                        doktorTcKimlikNo = prescription.DoctorIdentityNumber,
                        surumNumarasi = 1
                    };

                    // The UserName and Password rows are required, or First throws.
                    var parameters = provider.Select<Parameter>(x => x.CorporationId == prescription.CorporationId).ToList();
                    var userName = parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.UserName).Value;
                    var password = parameters.First(x => x.ParameterTypeId == (int)ParameterTypeEnum.Password).Value;
                    // IsTest is optional here. A missing row, or a value TryParse cannot read,
                    // leaves isTest false, which gives the same fallback as FetchSgkUser.
                    var isTestParam = parameters.FirstOrDefault(x => x.ParameterTypeId == (int)ParameterTypeEnum.IsTest);
                    bool isTest = false;
                    if (isTestParam != null)
                    {
                        bool.TryParse(isTestParam.Value, out isTest);
                    }

                    PrescriptionResultDto prescriptionResultDto = PrescriptionMapper.MapImzaliEreceteGirisCevapDVOToPrescriptionResultDto(ws.SendESignaturePrescription(userName, password, prescriptionESignatureRequest, isTest));
                    result.Items.Add(prescriptionResultDto);
                }
                catch (Exception e)
                {
                    result.Status = false;
                    result.Message = e.Message;
                }
            }

            return result;
        }

        //Prescription Diagnosis

        public static Result<PrescriptionDiagnosisDto> SavePrescriptionDiagnosis(PrescriptionDiagnosisDto prescriptionDiagnosisDto, bool fetchDiagnosis = false)
        {
            // Inserts the diagnosis row when its Id is 0 and updates it otherwise, then copies the
            // Id back into the DTO. With fetchDiagnosis, the catalog Diagnosis is loaded inside
            // the same transaction and attached; an unknown DiagnosisId passes null to the mapper.
            Result<PrescriptionDiagnosisDto> result = new Result<PrescriptionDiagnosisDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionDiagnosis prescriptionDiagnosis = PrescriptionMapper.MapPrescriptionDiagnosisDtoToPrescriptionDiagnosis(prescriptionDiagnosisDto);

                    provider.BeginTransaction();

                    if (prescriptionDiagnosis.Id == 0)
                    {
                        provider.Save(prescriptionDiagnosis);
                    }
                    else
                    {
                        provider.Update(prescriptionDiagnosis);
                    }

                    prescriptionDiagnosisDto.Id = prescriptionDiagnosis.Id;

                    if (fetchDiagnosis)
                    {
                        Diagnosis diagnosis = provider.Select<Diagnosis>(x => x.Id == prescriptionDiagnosisDto.DiagnosisId).FirstOrDefault();
                        prescriptionDiagnosisDto.Diagnosis = PrescriptionMapper.MapDiagnosisToDiagnosisDto(diagnosis);
                    }

                    result.Items.Add(prescriptionDiagnosisDto);

                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        public static Result<PrescriptionDiagnosisDto> DeletePrescriptionDiagnosis(int Id)
        {
            // Deletes the PrescriptionDiagnosis row with this Id inside a transaction; on success
            // Items stays empty.
            Result<PrescriptionDiagnosisDto> result = new Result<PrescriptionDiagnosisDto>();
            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    provider.BeginTransaction();
                    provider.DeleteByQuery<PrescriptionDiagnosis>(x => x.Id == Id);
                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        //Prescription Drug

        public static Result<PrescriptionDrugDto> SavePrescriptionDrug(PrescriptionDrugDto prescriptionDrugDto, bool fetchSubDtos = false)
        {
            // Inserts or updates one drug row of a prescription; an Id of 0 means insert. When the
            // DTO lacks a name or has barcode 0, both fields are taken from the catalog Drug. For
            // example, a DTO with a name but barcode 0 ends up with the catalog's name and
            // barcode. If the catalog has no such drug, the DTO keeps its own values.
            Result<PrescriptionDrugDto> result = new Result<PrescriptionDrugDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    Drug drug = provider.Select<Drug>(x => x.Id == prescriptionDrugDto.DrugId).FirstOrDefault();
                    if (string.IsNullOrEmpty(prescriptionDrugDto.Name) || prescriptionDrugDto.Barcode == 0)
                    {
                        if (drug != null)
                        {
                            prescriptionDrugDto.Name = drug.Name;
                            prescriptionDrugDto.Barcode = drug.Barcode;
                        }
                    }

                    PrescriptionDrug prescriptionDrug = PrescriptionMapper.MapPrescriptionDrugDtoToPrescriptionDrug(prescriptionDrugDto);

                    // The catalog read above happens before the transaction; only the write and
                    // the optional lookups run inside it.
                    provider.BeginTransaction();
                    if (prescriptionDrug.Id == 0)
                    {
                        provider.Save(prescriptionDrug);
                    }
                    else
                    {
                        provider.Update(prescriptionDrug);
                    }

                    prescriptionDrugDto.Id = prescriptionDrug.Id;

                    // With fetchSubDtos, the catalog drug, usage period unit, usage and the drug
                    // row's descriptions are attached. A lookup that finds no row leaves that
                    // property as it was.
                    if (fetchSubDtos)
                    {
                        if (drug != null)
                        {
                            prescriptionDrugDto.Drug = PrescriptionMapper.MapDrugToDrugDto(drug);
                        }

                        UsagePeriodUnit usagePeriodUnit = provider.Select<UsagePeriodUnit>(x => x.Id == prescriptionDrugDto.UsagePeriodUnitId).FirstOrDefault();
                        if (usagePeriodUnit != null)
                        {
                            prescriptionDrugDto.UsagePeriodUnit = PrescriptionMapper.MapUsagePeriodUnitToUsagePeriodUnitDto(usagePeriodUnit);
                        }

                        Usage usage = provider.Select<Usage>(x => x.Id == prescriptionDrugDto.UsageId).FirstOrDefault();
                        if (usage != null)
                        {
                            prescriptionDrugDto.Usage = PrescriptionMapper.MapUsageToUsageDto(usage);
                        }

                        // Descriptions are matched by PrescriptionDrugId alone and are read after
                        // the write, so a newly inserted row is looked up by its new Id.
                        List<PrescriptionDescription> prescriptionDescriptions = provider.Select<PrescriptionDescription>(x => x.PrescriptionDrugId == prescriptionDrugDto.Id).ToList();
                        prescriptionDrugDto.PrescriptionDrugDescriptions = PrescriptionMapper.MapPrescriptionDescriptionListToPrescriptionDescriptionDtoList(prescriptionDescriptions);
                    }

                    result.Items.Add(prescriptionDrugDto);
                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        public static Result<PrescriptionDrugDto> DeletePrescriptionDrug(int Id)
        {
            // Deletes the PrescriptionDrug row with this Id inside a transaction; on success Items
            // stays empty.
            Result<PrescriptionDrugDto> result = new Result<PrescriptionDrugDto>();
            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    provider.BeginTransaction();
                    provider.DeleteByQuery<PrescriptionDrug>(x => x.Id == Id);
                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        //Prescription Description

        public static Result<PrescriptionDescriptionDto> SavePrescriptionDescription(PrescriptionDescriptionDto prescriptionDescriptionDto, bool fetchDescriptionType = false)
        {
            // Inserts or updates one description; an Id of 0 means insert. Its PrescriptionDrugId
            // decides whether the row belongs to the prescription (0) or to one drug row, as
            // FetchPrescriptionSubDtos reads it. With fetchDescriptionType, the DescriptionType is
            // loaded and attached.
            Result<PrescriptionDescriptionDto> result = new Result<PrescriptionDescriptionDto>();

            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    PrescriptionDescription prescriptionDescription = PrescriptionMapper.MapPrescriptionDescriptionDtoToPrescriptionDescription(prescriptionDescriptionDto);

                    provider.BeginTransaction();

                    if (prescriptionDescription.Id == 0)
                    {
                        provider.Save(prescriptionDescription);
                    }
                    else
                    {
                        provider.Update(prescriptionDescription);
                    }

                    prescriptionDescriptionDto.Id = prescriptionDescription.Id;

                    if (fetchDescriptionType)
                    {
                        DescriptionType descriptionType = provider.Select<DescriptionType>(x => x.Id == prescriptionDescriptionDto.DescriptionTypeId).FirstOrDefault();
                        prescriptionDescriptionDto.DescriptionType = PrescriptionMapper.MapDescriptionTypeToDescriptionTypeDto(descriptionType);
                    }

                    result.Items.Add(prescriptionDescriptionDto);

                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

        public static Result<PrescriptionDescriptionDto> DeletePrescriptionDescription(int Id)
        {
            // Deletes the PrescriptionDescription row with this Id inside a transaction; on
            // success Items stays empty.
            Result<PrescriptionDescriptionDto> result = new Result<PrescriptionDescriptionDto>();
            using (DataAccessProvider provider = DataBase.DataAccessProvider())
            {
                try
                {
                    provider.BeginTransaction();
                    provider.DeleteByQuery<PrescriptionDescription>(x => x.Id == Id);
                    provider.CompleteTransaction();
                }
                catch (Exception e)
                {
                    provider.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }
    }
}
