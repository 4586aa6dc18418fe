/*
 * Translates prescription data between three shapes: the e-prescription service's generated
 * message classes, the application's DTOs, and the data-access entities. Inbound, a service reply
 * first becomes a PrescriptionResultDto, and only a reply whose code is "0000" has its ereceteDVO
 * expanded through the drug, diagnosis, description and person helpers. Outbound, a
 * PrescriptionDto can become either an ereceteDVO, which is built from arrays and copies serial
 * and tracking numbers, or an ereceteBilgisi, which is built from lists, writes fixed serial and
 * tracking values and drops a zero usage id. Entity and DTO conversions go through AutoMapper with
 * a fresh configuration on every call, except for Person, which is copied by hand. All members are
 * static and share no state.
 */
using AutoMapper;
using BelteNo.WsPrescription;
using ElleZa.Dto;
using AlreTro.Entity;
using ElleZa.EreceteDto;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace ElleZa.Mapper
{
    /// <summary>
    /// Stateless holder of static conversion methods. The service-facing helpers call one another
    /// to build nested graphs, so a prescription's drugs carry their own description lists and the
    /// prescription carries a person.
    /// </summary>
    public class PrescriptionMapper
    {
        /// <summary>
        /// Builds the result for a reply to a plain (unsigned) prescription entry. Code, message
        /// and warning are always copied, so a caller can show the service's text even when the
        /// call was refused.
        /// </summary>
        public static PrescriptionResultDto MapEreceteGirisCevapDVOToPrescriptionResultDto(ereceteGirisCevapDVO ereceteGirisCevap)
        {
            PrescriptionResultDto prescriptionResult = new PrescriptionResultDto
            {
                Code = ereceteGirisCevap.sonucKodu,
                Message = ereceteGirisCevap.sonucMesaji,
                Warning = ereceteGirisCevap.uyariMesaji
            };
            // The nested prescription is mapped only when the code is exactly the string "0000".
            // For any other code, including null, Prescription keeps its default and ereceteDVO is
            // never read, so a reply without one does not throw.
            if (prescriptionResult.Code == "0000")
            {
                prescriptionResult.Prescription = MapEreceteDVOToPrescriptionDto(ereceteGirisCevap.ereceteDVO);
            }
            return prescriptionResult;
        }

        /// <summary>
        /// Same shape as the unsigned-entry mapper, but reads the signed reply type. Both feed the
        /// same MapEreceteDVOToPrescriptionDto, so a change to the nested mapping affects both
        /// paths.
        /// </summary>
        public static PrescriptionResultDto MapImzaliEreceteGirisCevapDVOToPrescriptionResultDto(imzaliEreceteGirisCevapDVO imzaliEreceteGirisCevap)
        {
            PrescriptionResultDto prescriptionResult = new PrescriptionResultDto
            {
                Code = imzaliEreceteGirisCevap.sonucKodu,
                Message = imzaliEreceteGirisCevap.sonucMesaji,
                Warning = imzaliEreceteGirisCevap.uyariMesaji
            };
            // Same "0000" gate as the unsigned path. A reply with any other code returns only
            // code, message and warning.
            if (prescriptionResult.Code == "0000")
            {
                prescriptionResult.Prescription = MapEreceteDVOToPrescriptionDto(imzaliEreceteGirisCevap.ereceteDVO);
            }
            return prescriptionResult;
        }

        /// <summary>
        /// A delete reply carries no prescription, so the result only has code, message and
        /// warning, and Prescription stays at its default whatever the code.
        /// </summary>
        public static PrescriptionResultDto MapEreceteSilCevapDVOToPrescriptionResultDto(ereceteSilCevapDVO ereceteSilCevap)
        {
            PrescriptionResultDto prescriptionResult = new PrescriptionResultDto
            {
                Code = ereceteSilCevap.sonucKodu,
                Message = ereceteSilCevap.sonucMesaji,
                Warning = ereceteSilCevap.uyariMesaji
            };
            return prescriptionResult;
        }

        /// <summary>
        /// The signed-delete counterpart of the delete-reply mapper. It is resolved by overload on
        /// the imzaliEreceteSilCevapDVO parameter type and builds the same three-field result.
        /// </summary>
        public static PrescriptionResultDto Map(imzaliEreceteSilCevapDVO imzaliEreceteSilCevap)
        {
            PrescriptionResultDto prescriptionResult = new PrescriptionResultDto
            {
                Code = imzaliEreceteSilCevap.sonucKodu,
                Message = imzaliEreceteSilCevap.sonucMesaji,
                Warning = imzaliEreceteSilCevap.uyariMesaji
            };
            return prescriptionResult;
        }

        /// <summary>
        /// Converts each service prescription in order, so index i of the result matches index i of
        /// the input. A null list throws from the foreach, because there is no guard.
        /// </summary>
        public static List<PrescriptionDto> MapEreceteDVOListToPrescriptionDtoList(List<ereceteDVO> ereceteList)
        {
            List<PrescriptionDto> prescriptionDtoList = new List<PrescriptionDto>();
            foreach (var prescription in ereceteList)
            {
                prescriptionDtoList.Add(PrescriptionMapper.MapEreceteDVOToPrescriptionDto(prescription));
            }

            return prescriptionDtoList;
        }

        /// <summary>
        /// Copies the service prescription field by field into a new DTO and delegates the nested
        /// arrays to the list helpers below. The description array is optional, but the drug and
        /// diagnosis arrays and kisiDVO are used without a null check, so they must be present.
        /// Enumerable.ToList throws ArgumentNullException on a null array.
        /// </summary>
        public static PrescriptionDto MapEreceteDVOToPrescriptionDto(ereceteDVO erecete)
        {
            PrescriptionDto prescription = new PrescriptionDto();

            prescription.DoctorName = erecete.doktorAdi;
            prescription.DoctorMedicalBranchCode = erecete.doktorBransKodu;
            prescription.DoctorCertificateCode = erecete.doktorSertifikaKodu;
            prescription.DoctorLastName = erecete.doktorSoyadi;
            prescription.DoctorIdentityNumber = erecete.doktorTcKimlikNo;
            // When the service omits descriptions, PrescriptionDescriptions is left at the DTO's
            // default rather than set to an empty list.
            if (erecete.ereceteAciklamaListesi != null)
            {
                prescription.PrescriptionDescriptions = MapEreceteAciklamaDVOListToPrescriptionDescriptionDtoList(erecete.ereceteAciklamaListesi.ToList());
            }
            // The drug and diagnosis arrays are turned into lists first, because the helper
            // methods take List parameters.
            prescription.PrescriptionDrugs = MapEreceteIlacDVOListToPrescriptionDrugDtoList(erecete.ereceteIlacListesi.ToList());
            prescription.PrescriptionNumber = erecete.ereceteNo;
            prescription.PrescriptionDiagnosis = MapEreceteTaniDVOListToPrescriptionDiagnosisDtoList(erecete.ereceteTaniListesi.ToList());
            // Only the person's name, gender name, birth date and identity number come from the
            // service. Id and GenderId stay at their defaults, so this DTO cannot be passed
            // straight to MapPersonDtoToPerson without filling them in.
            prescription.Person = MapKisiDVOToPersonDto(erecete.kisiDVO);
            prescription.ProtocolNumber = erecete.protokolNo;
            prescription.ProvisionTypeId = erecete.provizyonTipi;
            prescription.PrescriptionSubTypeId = erecete.receteAltTuru;
            // The service's "dd.MM.yyyy" date string is parsed in that format whatever the thread
            // culture, so "07.03.2021" reads as 7 March; a null string gives DateTime.MinValue.
            prescription.PrescriptionDate = ParseServiceDate(erecete.receteTarihi);
            prescription.PrescriptionTypeId = erecete.receteTuru;
            prescription.SerialNumber = erecete.seriNo;
            prescription.TrackingNumber = erecete.takipNo;
            prescription.IdentityNumber = erecete.tcKimlikNo;
            prescription.FacilityCode = erecete.tesisKodu;

            return prescription;
        }

        /// <summary>
        /// Converts DTOs to service prescriptions one by one, keeping their order. A null list
        /// throws, and a null element reaches MapPrescriptionDtoToEreceteDVO and throws there.
        /// </summary>
        public static List<ereceteDVO> MapPrescriptionDtoListToEreceteDVOList(List<PrescriptionDto> prescriptionList)
        {
            List<ereceteDVO> ereceteDVOList = new List<ereceteDVO>();
            foreach (var prescription in prescriptionList)
            {
                ereceteDVOList.Add(MapPrescriptionDtoToEreceteDVO(prescription));
            }
            return ereceteDVOList;
        }

        /// <summary>
        /// Builds the array-based service prescription. Description and diagnosis lists may be
        /// null, because their helpers return empty lists that become empty arrays.
        /// PrescriptionDrugs and Person must not be null, because neither helper guards against it.
        /// </summary>
        public static ereceteDVO MapPrescriptionDtoToEreceteDVO(PrescriptionDto prescription)
        {
            // The date is formatted with the custom pattern "dd.MM.yyyy", where "." is a literal,
            // so 2021-03-07 always becomes "07.03.2021" in any culture. Serial and tracking
            // numbers are taken from the DTO, unlike the ereceteBilgisi path.
            ereceteDVO ereceteDVO = new ereceteDVO {
                doktorAdi = prescription.DoctorName,
                doktorBransKodu = prescription.DoctorMedicalBranchCode,
                doktorSertifikaKodu = prescription.DoctorCertificateCode,
                doktorSoyadi = prescription.DoctorLastName,
                doktorTcKimlikNo = prescription.DoctorIdentityNumber,
                ereceteAciklamaListesi = MapPrescriptionDescriptionDtoListToereceteAciklamaDVOList(prescription.PrescriptionDescriptions).ToArray(),
                ereceteIlacListesi = MapPrescriptionDrugListToEreceteIlacDVOList(prescription.PrescriptionDrugs).ToArray(),
                ereceteNo = prescription.PrescriptionNumber,
                ereceteTaniListesi = MapPrescriptionDiagnosisDtoListToEreceteTaniDVOList(prescription.PrescriptionDiagnosis).ToArray(),
                kisiDVO = MapPersonDtoToKisiDVO(prescription.Person),
                protokolNo = prescription.ProtocolNumber,
                provizyonTipi = prescription.ProvisionTypeId,
                receteAltTuru = prescription.PrescriptionSubTypeId,
                receteTarihi= prescription.PrescriptionDate.ToString("dd.MM.yyyy"),
                receteTuru = prescription.PrescriptionTypeId,
                seriNo = prescription.SerialNumber,
                takipNo = prescription.TrackingNumber,
                tcKimlikNo = prescription.IdentityNumber,
                tesisKodu = prescription.FacilityCode
            };
            return ereceteDVO;
        }


        /// <summary>
        /// Turns the DTO diagnosis list into service diagnosis entries. A null list returns an
        /// empty list, so a prescription with no diagnoses becomes an empty array rather than a
        /// null one.
        /// </summary>
        public static List<ereceteTaniDVO> MapPrescriptionDiagnosisDtoListToEreceteTaniDVOList(List<PrescriptionDiagnosisDto> prescriptionDiagnosisList)
        {
            List<ereceteTaniDVO> ereceteTaniDVOList = new List<ereceteTaniDVO>();

            // This guard is what lets callers pass a DTO whose PrescriptionDiagnosis was never
            // set.
            if (prescriptionDiagnosisList == null)
                return ereceteTaniDVOList;

            foreach (var prescriptionDiagnosis in prescriptionDiagnosisList)
            {
                ereceteTaniDVOList.Add(MapPrescriptionDiagnosisDtoToEreceteTaniDVO(prescriptionDiagnosis));
            }

            return ereceteTaniDVOList;
        }

        /// <summary>
        /// Reads the name and code through the nested Diagnosis object. Each
        /// PrescriptionDiagnosisDto must therefore carry a non-null Diagnosis, or a
        /// NullReferenceException is raised while the initializer runs.
        /// </summary>
        public static ereceteTaniDVO MapPrescriptionDiagnosisDtoToEreceteTaniDVO(PrescriptionDiagnosisDto prescriptionDiagnosis)
        {
            ereceteTaniDVO ereceteTani = new ereceteTaniDVO
            {
                taniAdi = prescriptionDiagnosis.Diagnosis.Name,
                taniKodu = prescriptionDiagnosis.Diagnosis.Code
            };
            return ereceteTani;
        }

        /// <summary>
        /// Same as the ereceteTaniDVO list mapper but yields the EreceteTaniBilgisi type used by
        /// ereceteBilgisi. A null input likewise gives an empty list.
        /// </summary>
        public static List<EreceteTaniBilgisi> MapPrescriptionDiagnosisDtoListToEreceteTaniBilgisiList(List<PrescriptionDiagnosisDto> prescriptionDiagnosisList)
        {
            List<EreceteTaniBilgisi> ereceteTaniDVOList = new List<EreceteTaniBilgisi>();

            if (prescriptionDiagnosisList == null)
                return ereceteTaniDVOList;

            foreach (var prescriptionDiagnosis in prescriptionDiagnosisList)
            {
                ereceteTaniDVOList.Add(MapPrescriptionDiagnosisDtoToEreceteTaniBilgisi(prescriptionDiagnosis));
            }

            return ereceteTaniDVOList;
        }

        /// <summary>
        /// Copies only the diagnosis name and code, read through the nested Diagnosis, so a DTO
        /// without a Diagnosis throws here too.
        /// </summary>
        public static EreceteTaniBilgisi MapPrescriptionDiagnosisDtoToEreceteTaniBilgisi(PrescriptionDiagnosisDto prescriptionDiagnosis)
        {
            EreceteTaniBilgisi ereceteTani = new EreceteTaniBilgisi
            {
                taniAdi = prescriptionDiagnosis.Diagnosis.Name,
                taniKodu = prescriptionDiagnosis.Diagnosis.Code
            };
            return ereceteTani;
        }

        /// <summary>
        /// Null-tolerant mapper for prescription-level notes. A null list gives an empty one, which
        /// the ereceteDVO builder then turns into an empty array.
        /// </summary>
        public static List<ereceteAciklamaDVO> MapPrescriptionDescriptionDtoListToereceteAciklamaDVOList(List<PrescriptionDescriptionDto> prescriptionDescriptionList)
        {
            List<ereceteAciklamaDVO> ereceteAciklamaDVOList = new List<ereceteAciklamaDVO>();

            if (prescriptionDescriptionList == null)
                return ereceteAciklamaDVOList;

            foreach (var prescriptionDescription in prescriptionDescriptionList)
            {
                ereceteAciklamaDVOList.Add(MapPrescriptionDescriptionDtoToereceteAciklamaDVO(prescriptionDescription));
            }
            return ereceteAciklamaDVOList;
        }

        /// <summary>
        /// Copies the note text and its type id unchanged. No lookup against DescriptionType is
        /// made here.
        /// </summary>
        public static ereceteAciklamaDVO MapPrescriptionDescriptionDtoToereceteAciklamaDVO(PrescriptionDescriptionDto prescriptionDescription)
        {
            ereceteAciklamaDVO ereceteAciklama = new ereceteAciklamaDVO
            {
                aciklama = prescriptionDescription.Description,
                aciklamaTuru = prescriptionDescription.DescriptionTypeId
            };
            return ereceteAciklama;

        }

        /// <summary>
        /// Drug list for the ereceteDVO path. Unlike the description and diagnosis mappers it has
        /// no null guard, so PrescriptionDrugs must be set, even if it is empty.
        /// </summary>
        public static List<ereceteIlacDVO> MapPrescriptionDrugListToEreceteIlacDVOList(List<PrescriptionDrugDto> prescriptionDrugList)
        {
            List<ereceteIlacDVO> ereceteDVO = new List<ereceteIlacDVO>();
            // The output keeps the DTO order, so the service receives the drugs in the sequence
            // the caller listed them.
            foreach (var prescriptionDrug in prescriptionDrugList)
            {
                ereceteDVO.Add(MapPrescriptionDrugToEreceteIlacDVO(prescriptionDrug));
            }
            return ereceteDVO;
        }

        /// <summary>
        /// Builds the array-based service drug, including the refund flag that the
        /// EreceteIlacBilgisi path does not send. Drug notes go through the null-tolerant helper,
        /// so a drug with no notes gets an empty array.
        /// </summary>
        public static ereceteIlacDVO MapPrescriptionDrugToEreceteIlacDVO(PrescriptionDrugDto prescriptionDrug)
        {
            ereceteIlacDVO ereceteIlac = new ereceteIlacDVO {
                adet = prescriptionDrug.Piece,
                barkod = prescriptionDrug.Barcode,
                ereceteIlacAciklamaListesi = MapPrescriptionDrugDescriptionDtoListToEreceteIlacAciklamaDVOList(prescriptionDrug.PrescriptionDrugDescriptions).ToArray(),
                geriOdemeKapsaminda = prescriptionDrug.UnderRefund,
                ilacAdi = prescriptionDrug.Name,
                kullanimDoz1 = prescriptionDrug.Dose1,
                kullanimDoz2 = Convert.ToDouble(prescriptionDrug.Dose2),
                kullanimPeriyot = prescriptionDrug.UsagePeriod,
                kullanimPeriyotBirimi = prescriptionDrug.UsagePeriodUnitId,
                kullanimSekli = prescriptionDrug.UsageId
            };
            return ereceteIlac;
        }

        /// <summary>
        /// Maps notes attached to a single drug. They share the PrescriptionDescriptionDto type
        /// with prescription-level notes, and only the target service type differs. A null list
        /// returns empty.
        /// </summary>
        public static List<ereceteIlacAciklamaDVO> MapPrescriptionDrugDescriptionDtoListToEreceteIlacAciklamaDVOList(List<PrescriptionDescriptionDto> prescriptionDrugDescriptionList)
        {
            List<ereceteIlacAciklamaDVO> ereceteIlacAciklamaDVOList = new List<ereceteIlacAciklamaDVO>();

            if (prescriptionDrugDescriptionList == null)
                return ereceteIlacAciklamaDVOList;

            foreach (var prescriptionDrugDescription in prescriptionDrugDescriptionList)
            {
                ereceteIlacAciklamaDVOList.Add(MapPrescriptionDrugDescriptionDtoToEreceteIlacAciklamaDVO(prescriptionDrugDescription));
            }
            return ereceteIlacAciklamaDVOList;
        }

        /// <summary>
        /// Copies the drug note's text and type id into the service's drug-note type.
        /// </summary>
        public static ereceteIlacAciklamaDVO MapPrescriptionDrugDescriptionDtoToEreceteIlacAciklamaDVO(PrescriptionDescriptionDto prescriptionDrugDescription)
        {
            ereceteIlacAciklamaDVO ereceteIlacAciklama = new ereceteIlacAciklamaDVO
            {
                aciklama = prescriptionDrugDescription.Description,
                aciklamaTuru = prescriptionDrugDescription.DescriptionTypeId
            };
            return ereceteIlacAciklama;

        }

        /// <summary>
        /// Builds the service person for ereceteDVO. GenderId must be set and IdentityNumber must
        /// hold a value, because .Value throws InvalidOperationException when it is null.
        /// </summary>
        public static kisiDVO MapPersonDtoToKisiDVO(PersonDto person)
        {
            // Gender is chosen from GenderId alone: 1 yields the first literal, while any other
            // value, including null or 2, yields the second. The birth date uses the same
            // culture-independent "dd.MM.yyyy" pattern as the prescription date.
            kisiDVO kisiDVO = new kisiDVO
            {
                adi = person.Name,
                cinsiyeti = person.GenderId == 1 ? "Erkek" : "Bayan",
                dogumTarihi = person.DateOfBirth.ToString("dd.MM.yyyy"),
                soyadi = person.LastName,
                tcKimlikNo = person.IdentityNumber.Value,
            };
            return kisiDVO;
        }

        /// <summary>
        /// Builds the list-based ereceteBilgisi variant. Compared with ereceteDVO, it sends fixed
        /// serial and tracking values, requires PrescriptionTypeId to have a value, and omits a
        /// zero or missing usage id on each drug. PrescriptionDrugs and Person must be non-null,
        /// while the description and diagnosis lists may be null.
        /// </summary>
        public static ereceteBilgisi MapPrescriptionDtoToEreceteBilgisi(PrescriptionDto prescription)
        {

            // seriNo is always "1" and takipNo is always "0" here, whatever SerialNumber and
            // TrackingNumber hold in the DTO. receteTuru reads PrescriptionTypeId.Value, so a null
            // type id throws InvalidOperationException.
            ereceteBilgisi ereceteBilgisi = new ereceteBilgisi
            {
                doktorAdi = prescription.DoctorName,
                doktorBransKodu = prescription.DoctorMedicalBranchCode,
                doktorSertifikaKodu = prescription.DoctorCertificateCode,
                doktorSoyadi = prescription.DoctorLastName,
                doktorTcKimlikNo = prescription.DoctorIdentityNumber,
                ereceteAciklamaBilgisi = MapPrescriptionDescriptionDtoListToEreceteAciklamaBilgisiList(prescription.PrescriptionDescriptions),
                ereceteIlacBilgisi = MapPrescriptionDrugListToEreceteIlacBilgisiList(prescription.PrescriptionDrugs),
                ereceteTaniBilgisi = MapPrescriptionDiagnosisDtoListToEreceteTaniBilgisiList(prescription.PrescriptionDiagnosis),
                kisiBilgisi = MapPersonDtoToKisiBilgisi(prescription.Person),
                protokolNo = prescription.ProtocolNumber,
                provizyonTipi = prescription.ProvisionTypeId,
                receteAltTuru = prescription.PrescriptionSubTypeId,
                receteTarihi = prescription.PrescriptionDate.ToString("dd.MM.yyyy"), 
                receteTuru = prescription.PrescriptionTypeId.Value,
                seriNo = "1",
                takipNo = "0",
                tcKimlikNo = prescription.IdentityNumber,
                tesisKodu = prescription.FacilityCode
            };


            return ereceteBilgisi;
        }

        /// <summary>
        /// Copies one prescription note into EreceteAciklamaBilgisi. Its body is identical to
        /// MapPrescriptionDrugDescriptionDtoToEreceteAciklamaBilgisi below, which is the one the
        /// list mapper calls.
        /// </summary>
        public static EreceteAciklamaBilgisi MapPrescriptionDescriptionDtoToEreceteAciklamaBilgisi(PrescriptionDescriptionDto prescriptionDescription)
        {
            EreceteAciklamaBilgisi ereceteAciklama = new EreceteAciklamaBilgisi
            {
                aciklama = prescriptionDescription.Description,
                aciklamaTuru = prescriptionDescription.DescriptionTypeId
            };
            return ereceteAciklama;

        }

        /// <summary>
        /// Drug list for the ereceteBilgisi path. It has no null guard, so PrescriptionDrugs must
        /// be a list, even an empty one, and the order is kept.
        /// </summary>
        public static List<EreceteIlacBilgisi> MapPrescriptionDrugListToEreceteIlacBilgisiList(List<PrescriptionDrugDto> prescriptionDrugList)
        {
            List<EreceteIlacBilgisi> ereceteBilgisiList = new List<EreceteIlacBilgisi>();
            foreach (var prescriptionDrug in prescriptionDrugList)
            {
                ereceteBilgisiList.Add(MapPrescriptionDrugToEreceteIlacBilgisi(prescriptionDrug));
            }
            return ereceteBilgisiList;
        }

        /// <summary>
        /// Builds the list-based service drug. The refund flag is not copied, drug notes use the
        /// null-tolerant helper, and the usage id is copied only when it is present and non-zero.
        /// </summary>
        public static EreceteIlacBilgisi MapPrescriptionDrugToEreceteIlacBilgisi(PrescriptionDrugDto prescriptionDrug)
        {
            EreceteIlacBilgisi ereceteIlac = new EreceteIlacBilgisi();

            ereceteIlac.adet = prescriptionDrug.Piece;
            ereceteIlac.barkod = prescriptionDrug.Barcode;
            ereceteIlac.ereceteIlacAciklamaBilgisi = MapPrescriptionDrugDescriptionDtoListToEreceteIlacAciklamaBilgisiList(prescriptionDrug.PrescriptionDrugDescriptions);
            ereceteIlac.ilacAdi = prescriptionDrug.Name;
            ereceteIlac.kullanimDoz1 = prescriptionDrug.Dose1;
            ereceteIlac.kullanimDoz2 = Convert.ToDouble(prescriptionDrug.Dose2);
            ereceteIlac.kullanimPeriyot = prescriptionDrug.UsagePeriod;
            ereceteIlac.kullanimPeriyotBirimi = prescriptionDrug.UsagePeriodUnitId;
            // The nested check leaves kullanimSekli at its generated default when UsageId is null
            // or 0. With UsageId 3 the field becomes 3, and with 0 it is not assigned at all.
            if (prescriptionDrug.UsageId != null)
            {
                if (prescriptionDrug.UsageId.Value != 0)
                {
                    ereceteIlac.kullanimSekli = prescriptionDrug.UsageId.Value;
                }
            }

            return ereceteIlac;
        }

        /// <summary>
        /// Drug-level notes for the ereceteBilgisi path. A null list gives an empty list, so a drug
        /// without notes still sends an empty collection.
        /// </summary>
        public static List<EreceteIlacAciklamaBilgisi> MapPrescriptionDrugDescriptionDtoListToEreceteIlacAciklamaBilgisiList(List<PrescriptionDescriptionDto> prescriptionDrugDescriptionList)
        {
            List<EreceteIlacAciklamaBilgisi> ereceteIlacAciklamaList = new List<EreceteIlacAciklamaBilgisi>();

            if (prescriptionDrugDescriptionList == null)
                return ereceteIlacAciklamaList;

            foreach (var prescriptionDrugDescription in prescriptionDrugDescriptionList)
            {
                ereceteIlacAciklamaList.Add(MapPrescriptionDrugDescriptionDtoToEreceteIlacAciklamaBilgisi(prescriptionDrugDescription));
            }
            return ereceteIlacAciklamaList;
        }

        /// <summary>
        /// Copies a drug note's text and type id into the list-based drug-note type.
        /// </summary>
        public static EreceteIlacAciklamaBilgisi MapPrescriptionDrugDescriptionDtoToEreceteIlacAciklamaBilgisi(PrescriptionDescriptionDto prescriptionDrugDescription)
        {
            EreceteIlacAciklamaBilgisi ereceteIlacAciklama = new EreceteIlacAciklamaBilgisi
            {
                aciklama = prescriptionDrugDescription.Description,
                aciklamaTuru = prescriptionDrugDescription.DescriptionTypeId
            };
            return ereceteIlacAciklama;
        }

        /// <summary>
        /// Prescription-level notes for ereceteBilgisi. A null list returns empty. Each element
        /// goes through MapPrescriptionDrugDescriptionDtoToEreceteAciklamaBilgisi, which produces
        /// the same prescription-level note type.
        /// </summary>
        public static List<EreceteAciklamaBilgisi> MapPrescriptionDescriptionDtoListToEreceteAciklamaBilgisiList(List<PrescriptionDescriptionDto> prescriptionDescriptionList)
        {
            List<EreceteAciklamaBilgisi> ereceteAciklamaList = new List<EreceteAciklamaBilgisi>();

            if (prescriptionDescriptionList == null)
                return ereceteAciklamaList;

            foreach (var prescriptionDrugDescription in prescriptionDescriptionList)
            {
                // Despite the loop variable's name, these are prescription-level notes, and the
                // helper called returns EreceteAciklamaBilgisi, not a drug-note type.
                ereceteAciklamaList.Add(MapPrescriptionDrugDescriptionDtoToEreceteAciklamaBilgisi(prescriptionDrugDescription));
            }
            return ereceteAciklamaList;
        }

        /// <summary>
        /// Produces a prescription-level EreceteAciklamaBilgisi from a note DTO by copying text and
        /// type id. It is the element mapper used by
        /// MapPrescriptionDescriptionDtoListToEreceteAciklamaBilgisiList.
        /// </summary>
        public static EreceteAciklamaBilgisi MapPrescriptionDrugDescriptionDtoToEreceteAciklamaBilgisi(PrescriptionDescriptionDto prescriptionDrugDescription)
        {
            EreceteAciklamaBilgisi ereceteAciklama = new EreceteAciklamaBilgisi
            {
                aciklama = prescriptionDrugDescription.Description,
                aciklamaTuru = prescriptionDrugDescription.DescriptionTypeId
            };
            return ereceteAciklama;

        }


        /// <summary>
        /// Same rules as MapPersonDtoToKisiDVO but for KisiBilgisi: GenderId 1 picks the first
        /// literal and anything else the second, the date is formatted "dd.MM.yyyy", and
        /// IdentityNumber must hold a value.
        /// </summary>
        public static KisiBilgisi MapPersonDtoToKisiBilgisi(PersonDto person)
        {
            KisiBilgisi kisiBilgisi = new KisiBilgisi
            {
                adi = person.Name,
                cinsiyeti = person.GenderId == 1 ? "Erkek" : "Bayan",
                dogumTarihi = person.DateOfBirth.ToString("dd.MM.yyyy"),
                soyadi = person.LastName,
                tcKimlikNo = person.IdentityNumber.Value,
            };
            return kisiBilgisi;
        }
        /// <summary>
        /// Converts service diagnoses to DTOs in order. The list must not be null, because there is
        /// no guard.
        /// </summary>
        public static List<PrescriptionDiagnosisDto> MapEreceteTaniDVOListToPrescriptionDiagnosisDtoList(List<ereceteTaniDVO> ereceteTaniDVOList)
        {
            List<PrescriptionDiagnosisDto> prescriptionDiagnosisDtoList = new List<PrescriptionDiagnosisDto>();
            foreach (var ereceteTaniDVO in ereceteTaniDVOList)
            {
                prescriptionDiagnosisDtoList.Add(MapEreceteTaniDVOToPrescriptionDiagnosisDto(ereceteTaniDVO));
            }
            return prescriptionDiagnosisDtoList;
        }

        /// <summary>
        /// Each DTO gets a new DiagnosisDto holding only the name and code. Any id on the diagnosis
        /// stays at its default, because the service entry supplies none.
        /// </summary>
        public static PrescriptionDiagnosisDto MapEreceteTaniDVOToPrescriptionDiagnosisDto(ereceteTaniDVO ereceteTani)
        {
            PrescriptionDiagnosisDto prescriptionDiagnosis = new PrescriptionDiagnosisDto();
            // The nested object must be created before its properties are set, or the next two
            // lines would throw on a null Diagnosis.
            prescriptionDiagnosis.Diagnosis = new DiagnosisDto();
            prescriptionDiagnosis.Diagnosis.Name = ereceteTani.taniAdi;
            prescriptionDiagnosis.Diagnosis.Code = ereceteTani.taniKodu;

            return prescriptionDiagnosis;
        }

        /// <summary>
        /// Converts service prescription notes to DTOs in order. The caller,
        /// MapEreceteDVOToPrescriptionDto, only calls it when the source array was non-null.
        /// </summary>
        public static List<PrescriptionDescriptionDto> MapEreceteAciklamaDVOListToPrescriptionDescriptionDtoList(List<ereceteAciklamaDVO> ereceteAciklamaDVOList)
        {
            List<PrescriptionDescriptionDto> prescriptionDescriptionDtoList = new List<PrescriptionDescriptionDto>();
            foreach (var ereceteAciklamaDVO in ereceteAciklamaDVOList)
            {
                prescriptionDescriptionDtoList.Add(MapEreceteAciklamaDVOToPrescriptionDescriptionDto(ereceteAciklamaDVO));
            }
            return prescriptionDescriptionDtoList;
        }

        /// <summary>
        /// Copies the note text and type id. Both fields pass through unchanged.
        /// </summary>
        public static PrescriptionDescriptionDto MapEreceteAciklamaDVOToPrescriptionDescriptionDto(ereceteAciklamaDVO ereceteAciklama)
        {
            PrescriptionDescriptionDto prescriptionDescription = new PrescriptionDescriptionDto
            {
                Description = ereceteAciklama.aciklama,
                DescriptionTypeId = ereceteAciklama.aciklamaTuru
            };

            return prescriptionDescription;
        }

        /// <summary>
        /// Converts service drugs to DTOs in order. A null list throws, because there is no guard.
        /// </summary>
        public static List<PrescriptionDrugDto> MapEreceteIlacDVOListToPrescriptionDrugDtoList(List<ereceteIlacDVO> ereceteIlacDVOList)
        {
            List<PrescriptionDrugDto> prescriptionDrugDtoList = new List<PrescriptionDrugDto>();
            foreach (var ereceteIlacDVO in ereceteIlacDVOList)
            {
                prescriptionDrugDtoList.Add(MapEreceteIlacDVOToPrescriptionDrugDto(ereceteIlacDVO));
            }
            return prescriptionDrugDtoList;
        }

        /// <summary>
        /// Builds a drug DTO from the service drug, including the refund flag. Drug notes are
        /// copied only when the service sent them, so PrescriptionDrugDescriptions can stay at its
        /// default.
        /// </summary>
        public static PrescriptionDrugDto MapEreceteIlacDVOToPrescriptionDrugDto(ereceteIlacDVO ereceteIlac)
        {
            PrescriptionDrugDto prescriptionDrug = new PrescriptionDrugDto();

            prescriptionDrug.Piece = ereceteIlac.adet;
            prescriptionDrug.Barcode = ereceteIlac.barkod;
            // A null drug-note array is skipped rather than turned into an empty list. The
            // list-mapper below would throw on null, since it iterates the list directly.
            if (ereceteIlac.ereceteIlacAciklamaListesi != null)
            {
                prescriptionDrug.PrescriptionDrugDescriptions = MapEreceteIlacAciklamaDVOListToPrescriptionDescriptionDtoList(ereceteIlac.ereceteIlacAciklamaListesi.ToList());
            }
            prescriptionDrug.UnderRefund = ereceteIlac.geriOdemeKapsaminda;
            prescriptionDrug.Name = ereceteIlac.ilacAdi;
            prescriptionDrug.Dose1 = ereceteIlac.kullanimDoz1;
            prescriptionDrug.Dose2 = Convert.ToDecimal(ereceteIlac.kullanimDoz2);
            prescriptionDrug.UsagePeriod = ereceteIlac.kullanimPeriyot;
            prescriptionDrug.UsagePeriodUnitId = ereceteIlac.kullanimPeriyotBirimi;
            // The service usage value is copied even when it is 0. Only the ereceteBilgisi
            // outbound path filters out zero.
            prescriptionDrug.UsageId = ereceteIlac.kullanimSekli;

            return prescriptionDrug;
        }

        /// <summary>
        /// Converts service drug notes to DTOs in order. The caller guards against a null array
        /// before converting it with ToList.
        /// </summary>
        public static List<PrescriptionDescriptionDto> MapEreceteIlacAciklamaDVOListToPrescriptionDescriptionDtoList(List<ereceteIlacAciklamaDVO> ereceteIlacAciklamaList)
        {
            List<PrescriptionDescriptionDto> prescriptionDescriptionDtoList = new List<PrescriptionDescriptionDto>();
            foreach (var ereceteIlacAciklama in ereceteIlacAciklamaList)
            {
                prescriptionDescriptionDtoList.Add(MapEreceteIlacAciklamaDVOToPrescriptionDescriptionDto(ereceteIlacAciklama));
            }
            return prescriptionDescriptionDtoList;
        }

        /// <summary>
        /// Copies a drug note's text and type id into the shared PrescriptionDescriptionDto type.
        /// </summary>
        public static PrescriptionDescriptionDto MapEreceteIlacAciklamaDVOToPrescriptionDescriptionDto(ereceteIlacAciklamaDVO ereceteIlacAciklama)
        {
            PrescriptionDescriptionDto prescriptionDescriptionDto = new PrescriptionDescriptionDto
            {
                Description = ereceteIlacAciklama.aciklama,
                DescriptionTypeId = ereceteIlacAciklama.aciklamaTuru
            };

            return prescriptionDescriptionDto;
        }


        /// <summary>
        /// Builds a person DTO from the service person. kisi must not be null. Id and GenderId are
        /// not set, so only the text gender reaches the DTO.
        /// </summary>
        public static PersonDto MapKisiDVOToPersonDto(kisiDVO kisi)
        {
            PersonDto person = new PersonDto();
            person.Name = kisi.adi;
            // The service sends gender as text, so it is stored on a new GenderDto's Name rather
            // than mapped to an id.
            person.Gender = new GenderDto();
            person.Gender.Name = kisi.cinsiyeti;
            // Parsed in the service's "dd.MM.yyyy" format, like the prescription date. A null string
            // gives DateTime.MinValue.
            person.DateOfBirth = ParseServiceDate(kisi.dogumTarihi);
            person.LastName = kisi.soyadi;
            // The identity number is stored as received. Outbound mappers read it with .Value, so
            // it must be set before the DTO is sent back.
            person.IdentityNumber = kisi.tcKimlikNo;
            return person;
        }

        /// <summary>
        /// Reads a date the service writes as "dd.MM.yyyy", in any thread culture. A null string
        /// gives DateTime.MinValue.
        /// </summary>
        private static DateTime ParseServiceDate(string date)
        {
            return date == null ? DateTime.MinValue : DateTime.ParseExact(date, "dd.MM.yyyy", CultureInfo.InvariantCulture);
        }



        /// <summary>
        /// Each call to these AutoMapper helpers builds a new configuration and mapper. No mapper
        /// instance or cached map is shared between calls or threads.
        /// </summary>
        public static List<PrescriptionDto> MapPrescriptionListToPrescriptionDtoList(List<Prescription> prescriptionList)
        {
            // AutoMapper pairs members by matching names, and the list overload maps each element
            // with the configured Prescription map. A null source list maps to an empty list under
            // AutoMapper's default settings.
            return GetPrescriptionMapperConfiguration().CreateMapper().Map<List<Prescription>, List<PrescriptionDto>>(prescriptionList);
        }

        /// <summary>
        /// Goes through the same configuration factory as the entity-to-DTO direction, with the
        /// list and element types swapped.
        /// </summary>
        public static List<Prescription> MapPrescriptionDtoListToPrescriptionList(List<PrescriptionDto> prescriptionDtoList)
        {
            return GetPrescriptionMapperConfiguration().CreateMapper().Map<List<PrescriptionDto>, List<Prescription>>(prescriptionDtoList);
        }

        public static PrescriptionDto MapPrescriptionToPrescriptionDto(Prescription prescription)
        {
            return GetPrescriptionMapperConfiguration().CreateMapper().Map<Prescription, PrescriptionDto>(prescription);
        }

        public static Prescription MapPrescriptionDtoToPrescription(PrescriptionDto prescriptionDto)
        {
            return GetPrescriptionMapperConfiguration().CreateMapper().Map<PrescriptionDto, Prescription>(prescriptionDto);
        }



        /// <summary>
        /// Drug-line conversions between entity and DTO, each built from a fresh configuration that
        /// holds the PrescriptionDrug map.
        /// </summary>
        public static List<PrescriptionDrugDto> MapPrescriptionDrugListToPrescriptionDrugDtoList(List<PrescriptionDrug> prescriptionDrugList)
        {
            return GetPrescriptionDrugMapperConfiguration().CreateMapper().Map<List<PrescriptionDrug>, List<PrescriptionDrugDto>>(prescriptionDrugList);
        }

        public static List<PrescriptionDrug> MapPrescriptionDrugDtoListToPrescriptionDrugList(List<PrescriptionDrugDto> prescriptionDrugDtoList)
        {
            return GetPrescriptionDrugMapperConfiguration().CreateMapper().Map<List<PrescriptionDrugDto>, List<PrescriptionDrug>>(prescriptionDrugDtoList);
        }

        public static PrescriptionDrugDto MapPrescriptionDrugToPrescriptionDrugDto(PrescriptionDrug prescriptionDrug)
        {
            return GetPrescriptionDrugMapperConfiguration().CreateMapper().Map<PrescriptionDrug, PrescriptionDrugDto>(prescriptionDrug);
        }

        public static PrescriptionDrug MapPrescriptionDrugDtoToPrescriptionDrug(PrescriptionDrugDto prescriptionDrugDto)
        {
            return GetPrescriptionDrugMapperConfiguration().CreateMapper().Map<PrescriptionDrugDto, PrescriptionDrug>(prescriptionDrugDto);
        }



        /// <summary>
        /// Diagnosis-line conversions between entity and DTO through a one-map configuration built
        /// per call.
        /// </summary>
        public static List<PrescriptionDiagnosisDto> MapPrescriptionDiagnosisListToPrescriptionDiagnosisDtoList(List<PrescriptionDiagnosis> prescriptionDiagnosisList)
        {
            return GetPrescriptionDiagnosisMapperConfiguration().CreateMapper().Map<List<PrescriptionDiagnosis>, List<PrescriptionDiagnosisDto>>(prescriptionDiagnosisList);
        }

        public static List<PrescriptionDiagnosis> MapPrescriptionDiagnosisDtoListToPrescriptionDiagnosisList(List<PrescriptionDiagnosisDto> prescriptionDiagnosisDtoList)
        {
            return GetPrescriptionDiagnosisMapperConfiguration().CreateMapper().Map<List<PrescriptionDiagnosisDto>, List<PrescriptionDiagnosis>>(prescriptionDiagnosisDtoList);
        }

        public static PrescriptionDiagnosisDto MapPrescriptionDiagnosisToPrescriptionDiagnosisDto(PrescriptionDiagnosis prescriptionDiagnosis)
        {
            return GetPrescriptionDiagnosisMapperConfiguration().CreateMapper().Map<PrescriptionDiagnosis, PrescriptionDiagnosisDto>(prescriptionDiagnosis);
        }

        public static PrescriptionDiagnosis MapPrescriptionDiagnosisDtoToPrescriptionDiagnosis(PrescriptionDiagnosisDto prescriptionDiagnosisDto)
        {
            return GetPrescriptionDiagnosisMapperConfiguration().CreateMapper().Map<PrescriptionDiagnosisDto, PrescriptionDiagnosis>(prescriptionDiagnosisDto);
        }



        /// <summary>
        /// Note conversions between entity and DTO. The same PrescriptionDescriptionDto type serves
        /// prescription-level and drug-level notes elsewhere in this class.
        /// </summary>
        public static List<PrescriptionDescriptionDto> MapPrescriptionDescriptionListToPrescriptionDescriptionDtoList(List<PrescriptionDescription> prescriptionDescriptionList)
        {
            return GetPrescriptionDescriptionMapperConfiguration().CreateMapper().Map<List<PrescriptionDescription>, List<PrescriptionDescriptionDto>>(prescriptionDescriptionList);
        }

        public static List<PrescriptionDescription> MapPrescriptionDescriptionDtoListToPrescriptionDescriptionList(List<PrescriptionDescriptionDto> prescriptionDescriptionDtoList)
        {
            return GetPrescriptionDescriptionMapperConfiguration().CreateMapper().Map<List<PrescriptionDescriptionDto>, List<PrescriptionDescription>>(prescriptionDescriptionDtoList);
        }

        public static PrescriptionDescriptionDto MapPrescriptionDescriptionToPrescriptionDescriptionDto(PrescriptionDescription prescriptionDescription)
        {
            return GetPrescriptionDescriptionMapperConfiguration().CreateMapper().Map<PrescriptionDescription, PrescriptionDescriptionDto>(prescriptionDescription);
        }

        public static PrescriptionDescription MapPrescriptionDescriptionDtoToPrescriptionDescription(PrescriptionDescriptionDto prescriptionDescriptionDto)
        {
            return GetPrescriptionDescriptionMapperConfiguration().CreateMapper().Map<PrescriptionDescriptionDto, PrescriptionDescription>(prescriptionDescriptionDto);
        }



        /// <summary>
        /// Drug catalogue conversions between entity and DTO, done per call by AutoMapper with
        /// name-matched members.
        /// </summary>
        public static List<DrugDto> MapDrugListToDrugDtoList(List<Drug> DrugList)
        {
            return GetDrugMapperConfiguration().CreateMapper().Map<List<Drug>, List<DrugDto>>(DrugList);
        }

        public static List<Drug> MapDrugDtoListToDrugList(List<DrugDto> DrugDtoList)
        {
            return GetDrugMapperConfiguration().CreateMapper().Map<List<DrugDto>, List<Drug>>(DrugDtoList);
        }

        public static DrugDto MapDrugToDrugDto(Drug Drug)
        {
            return GetDrugMapperConfiguration().CreateMapper().Map<Drug, DrugDto>(Drug);
        }

        public static Drug MapDrugDtoToDrug(DrugDto DrugDto)
        {
            return GetDrugMapperConfiguration().CreateMapper().Map<DrugDto, Drug>(DrugDto);
        }



        /// <summary>
        /// Usage lookup conversions between entity and DTO, each built from a fresh one-map
        /// configuration.
        /// </summary>
        public static List<UsageDto> MapUsageListToUsageDtoList(List<Usage> UsageList)
        {
            return GetUsageMapperConfiguration().CreateMapper().Map<List<Usage>, List<UsageDto>>(UsageList);
        }

        public static List<Usage> MapUsageDtoListToUsageList(List<UsageDto> UsageDtoList)
        {
            return GetUsageMapperConfiguration().CreateMapper().Map<List<UsageDto>, List<Usage>>(UsageDtoList);
        }

        public static UsageDto MapUsageToUsageDto(Usage Usage)
        {
            return GetUsageMapperConfiguration().CreateMapper().Map<Usage, UsageDto>(Usage);
        }

        public static Usage MapUsageDtoToUsage(UsageDto UsageDto)
        {
            return GetUsageMapperConfiguration().CreateMapper().Map<UsageDto, Usage>(UsageDto);
        }



        /// <summary>
        /// Conversions of usage-period unit lookups between entity and DTO through AutoMapper.
        /// </summary>
        public static List<UsagePeriodUnitDto> MapUsagePeriodUnitListToUsagePeriodUnitDtoList(List<UsagePeriodUnit> UsagePeriodUnitList)
        {
            return GetUsagePeriodUnitMapperConfiguration().CreateMapper().Map<List<UsagePeriodUnit>, List<UsagePeriodUnitDto>>(UsagePeriodUnitList);
        }

        public static List<UsagePeriodUnit> MapUsagePeriodUnitDtoListToUsagePeriodUnitList(List<UsagePeriodUnitDto> UsagePeriodUnitDtoList)
        {
            return GetUsagePeriodUnitMapperConfiguration().CreateMapper().Map<List<UsagePeriodUnitDto>, List<UsagePeriodUnit>>(UsagePeriodUnitDtoList);
        }

        public static UsagePeriodUnitDto MapUsagePeriodUnitToUsagePeriodUnitDto(UsagePeriodUnit UsagePeriodUnit)
        {
            return GetUsagePeriodUnitMapperConfiguration().CreateMapper().Map<UsagePeriodUnit, UsagePeriodUnitDto>(UsagePeriodUnit);
        }

        public static UsagePeriodUnit MapUsagePeriodUnitDtoToUsagePeriodUnit(UsagePeriodUnitDto UsagePeriodUnitDto)
        {
            return GetUsagePeriodUnitMapperConfiguration().CreateMapper().Map<UsagePeriodUnitDto, UsagePeriodUnit>(UsagePeriodUnitDto);
        }



        /// <summary>
        /// Conversions of provision type lookups between entity and DTO, configured per call.
        /// </summary>
        public static List<ProvisionTypeDto> MapProvisionTypeListToProvisionTypeDtoList(List<ProvisionType> ProvisionTypeList)
        {
            return GetProvisionTypeMapperConfiguration().CreateMapper().Map<List<ProvisionType>, List<ProvisionTypeDto>>(ProvisionTypeList);
        }

        public static List<ProvisionType> MapProvisionTypeDtoListToProvisionTypeList(List<ProvisionTypeDto> ProvisionTypeDtoList)
        {
            return GetProvisionTypeMapperConfiguration().CreateMapper().Map<List<ProvisionTypeDto>, List<ProvisionType>>(ProvisionTypeDtoList);
        }

        public static ProvisionTypeDto MapProvisionTypeToProvisionTypeDto(ProvisionType ProvisionType)
        {
            return GetProvisionTypeMapperConfiguration().CreateMapper().Map<ProvisionType, ProvisionTypeDto>(ProvisionType);
        }

        public static ProvisionType MapProvisionTypeDtoToProvisionType(ProvisionTypeDto ProvisionTypeDto)
        {
            return GetProvisionTypeMapperConfiguration().CreateMapper().Map<ProvisionTypeDto, ProvisionType>(ProvisionTypeDto);
        }



        /// <summary>
        /// Conversions of prescription type lookups between entity and DTO through a per-call
        /// configuration.
        /// </summary>
        public static List<PrescriptionTypeDto> MapPrescriptionTypeListToPrescriptionTypeDtoList(List<PrescriptionType> PrescriptionTypeList)
        {
            return GetPrescriptionTypeMapperConfiguration().CreateMapper().Map<List<PrescriptionType>, List<PrescriptionTypeDto>>(PrescriptionTypeList);
        }

        public static List<PrescriptionType> MapPrescriptionTypeDtoListToPrescriptionTypeList(List<PrescriptionTypeDto> PrescriptionTypeDtoList)
        {
            return GetPrescriptionTypeMapperConfiguration().CreateMapper().Map<List<PrescriptionTypeDto>, List<PrescriptionType>>(PrescriptionTypeDtoList);
        }

        public static PrescriptionTypeDto MapPrescriptionTypeToPrescriptionTypeDto(PrescriptionType PrescriptionType)
        {
            return GetPrescriptionTypeMapperConfiguration().CreateMapper().Map<PrescriptionType, PrescriptionTypeDto>(PrescriptionType);
        }

        public static PrescriptionType MapPrescriptionTypeDtoToPrescriptionType(PrescriptionTypeDto PrescriptionTypeDto)
        {
            return GetPrescriptionTypeMapperConfiguration().CreateMapper().Map<PrescriptionTypeDto, PrescriptionType>(PrescriptionTypeDto);
        }



        /// <summary>
        /// Conversions of prescription sub-type lookups between entity and DTO, configured per
        /// call.
        /// </summary>
        public static List<PrescriptionSubTypeDto> MapPrescriptionSubTypeListToPrescriptionSubTypeDtoList(List<PrescriptionSubType> PrescriptionSubTypeList)
        {
            return GetPrescriptionSubTypeMapperConfiguration().CreateMapper().Map<List<PrescriptionSubType>, List<PrescriptionSubTypeDto>>(PrescriptionSubTypeList);
        }

        public static List<PrescriptionSubType> MapPrescriptionSubTypeDtoListToPrescriptionSubTypeList(List<PrescriptionSubTypeDto> PrescriptionSubTypeDtoList)
        {
            return GetPrescriptionSubTypeMapperConfiguration().CreateMapper().Map<List<PrescriptionSubTypeDto>, List<PrescriptionSubType>>(PrescriptionSubTypeDtoList);
        }

        public static PrescriptionSubTypeDto MapPrescriptionSubTypeToPrescriptionSubTypeDto(PrescriptionSubType PrescriptionSubType)
        {
            return GetPrescriptionSubTypeMapperConfiguration().CreateMapper().Map<PrescriptionSubType, PrescriptionSubTypeDto>(PrescriptionSubType);
        }

        public static PrescriptionSubType MapPrescriptionSubTypeDtoToPrescriptionSubType(PrescriptionSubTypeDto PrescriptionSubTypeDto)
        {
            return GetPrescriptionSubTypeMapperConfiguration().CreateMapper().Map<PrescriptionSubTypeDto, PrescriptionSubType>(PrescriptionSubTypeDto);
        }



        /// <summary>
        /// Conversions of medical branch lookups between entity and DTO through AutoMapper.
        /// </summary>
        public static List<MedicalBranchDto> MapMedicalBranchListToMedicalBranchDtoList(List<MedicalBranch> MedicalBranchList)
        {
            return GetMedicalBranchMapperConfiguration().CreateMapper().Map<List<MedicalBranch>, List<MedicalBranchDto>>(MedicalBranchList);
        }

        public static List<MedicalBranch> MapMedicalBranchDtoListToMedicalBranchList(List<MedicalBranchDto> MedicalBranchDtoList)
        {
            return GetMedicalBranchMapperConfiguration().CreateMapper().Map<List<MedicalBranchDto>, List<MedicalBranch>>(MedicalBranchDtoList);
        }

        public static MedicalBranchDto MapMedicalBranchToMedicalBranchDto(MedicalBranch MedicalBranch)
        {
            return GetMedicalBranchMapperConfiguration().CreateMapper().Map<MedicalBranch, MedicalBranchDto>(MedicalBranch);
        }

        public static MedicalBranch MapMedicalBranchDtoToMedicalBranch(MedicalBranchDto MedicalBranchDto)
        {
            return GetMedicalBranchMapperConfiguration().CreateMapper().Map<MedicalBranchDto, MedicalBranch>(MedicalBranchDto);
        }



        /// <summary>
        /// Conversions of diagnosis catalogue records between entity and DTO, each built from a
        /// fresh configuration.
        /// </summary>
        public static List<DiagnosisDto> MapDiagnosisListToDiagnosisDtoList(List<Diagnosis> DiagnosisList)
        {
            return GetDiagnosisMapperConfiguration().CreateMapper().Map<List<Diagnosis>, List<DiagnosisDto>>(DiagnosisList);
        }

        public static List<Diagnosis> MapDiagnosisDtoListToDiagnosisList(List<DiagnosisDto> DiagnosisDtoList)
        {
            return GetDiagnosisMapperConfiguration().CreateMapper().Map<List<DiagnosisDto>, List<Diagnosis>>(DiagnosisDtoList);
        }

        public static DiagnosisDto MapDiagnosisToDiagnosisDto(Diagnosis Diagnosis)
        {
            return GetDiagnosisMapperConfiguration().CreateMapper().Map<Diagnosis, DiagnosisDto>(Diagnosis);
        }

        public static Diagnosis MapDiagnosisDtoToDiagnosis(DiagnosisDto DiagnosisDto)
        {
            return GetDiagnosisMapperConfiguration().CreateMapper().Map<DiagnosisDto, Diagnosis>(DiagnosisDto);
        }



        /// <summary>
        /// Conversions of description type lookups between entity and DTO, configured per call.
        /// </summary>
        public static List<DescriptionTypeDto> MapDescriptionTypeListToDescriptionTypeDtoList(List<DescriptionType> DescriptionTypeList)
        {
            return GetDescriptionTypeMapperConfiguration().CreateMapper().Map<List<DescriptionType>, List<DescriptionTypeDto>>(DescriptionTypeList);
        }

        public static List<DescriptionType> MapDescriptionTypeDtoListToDescriptionTypeList(List<DescriptionTypeDto> DescriptionTypeDtoList)
        {
            return GetDescriptionTypeMapperConfiguration().CreateMapper().Map<List<DescriptionTypeDto>, List<DescriptionType>>(DescriptionTypeDtoList);
        }

        public static DescriptionTypeDto MapDescriptionTypeToDescriptionTypeDto(DescriptionType DescriptionType)
        {
            return GetDescriptionTypeMapperConfiguration().CreateMapper().Map<DescriptionType, DescriptionTypeDto>(DescriptionType);
        }

        public static DescriptionType MapDescriptionTypeDtoToDescriptionType(DescriptionTypeDto DescriptionTypeDto)
        {
            return GetDescriptionTypeMapperConfiguration().CreateMapper().Map<DescriptionTypeDto, DescriptionType>(DescriptionTypeDto);
        }

        /// <summary>
        /// Hand-written, not AutoMapper. It copies only the six listed members and returns null for
        /// a null DTO, so the nested Gender object is never carried over.
        /// </summary>
        public static Person MapPersonDtoToPerson(PersonDto personDto)
        {
            // The null check lets callers pass an optional person straight through. A non-null DTO
            // still needs IdentityNumber set, because .Value throws InvalidOperationException on
            // null.
            if (personDto == null)
                return null;
            // Only the listed members are set, so any other Person properties keep their defaults
            // on the new entity.
            return new Person
            {
                Id = personDto.Id,
                Name = personDto.Name,
                LastName = personDto.LastName,
                IdentityNumber = personDto.IdentityNumber.Value,
                GenderId = personDto.GenderId,
                DateOfBirth = personDto.DateOfBirth,
            };
        }

        /// <summary>
        /// Converts each person in order. A null element becomes a null entry through
        /// MapPersonToPersonDto, but a null list throws.
        /// </summary>
        public static List<PersonDto> MapPersonListToPersonDtoList(List<Person> personList)
        {
            List<PersonDto> people = new List<PersonDto>();
            foreach (var person in personList)
            {
                people.Add(PrescriptionMapper.MapPersonToPersonDto(person));
            }
            return people;
        }

        /// <summary>
        /// Reverse of MapPersonDtoToPerson. It returns null for null and copies the same six
        /// members, leaving Gender unset on the DTO.
        /// </summary>
        public static PersonDto MapPersonToPersonDto(Person person)
        {
            if (person == null)
                return null;
            // IdentityNumber is assigned directly here, while the reverse direction has to unwrap
            // it with .Value.
            return new PersonDto
            {
                Id = person.Id,
                Name = person.Name,
                LastName = person.LastName,
                IdentityNumber = person.IdentityNumber,
                GenderId = person.GenderId,
                DateOfBirth = person.DateOfBirth,
            };
        }

        /// <summary>
        /// Signature conversion from DTO to entity, built from the signature configuration on each
        /// call.
        /// </summary>
        public static PrescriptionSignature MapPrescriptionSignatureDtoToPrescriptionSignature(PrescriptionSignatureDto prescriptionSignatureDto)
        {
            return GetPrescriptionSignatureMapperConfiguration().CreateMapper().Map<PrescriptionSignatureDto, PrescriptionSignature>(prescriptionSignatureDto);
        }

        public static PrescriptionSignatureDto MapPrescriptionSignatureToPrescriptionSignatureDto(PrescriptionSignature prescriptionSignature)
        {
            return GetPrescriptionSignatureMapperConfiguration().CreateMapper().Map<PrescriptionSignature, PrescriptionSignatureDto>(prescriptionSignature);
        }

        public static PrescriptionStatus MapPrescriptionStatusDtoToPrescriptionStatus(PrescriptionStatusDto prescriptionStatusDto)
        {
            return GetPrescriptionStatusMapperConfiguration().CreateMapper().Map<PrescriptionStatusDto, PrescriptionStatus>(prescriptionStatusDto);
        }

        public static PrescriptionStatusDto MapPrescriptionStatusToPrescriptionStatusDto(PrescriptionStatus prescriptionStatus)
        {
            return GetPrescriptionStatusMapperConfiguration().CreateMapper().Map<PrescriptionStatus, PrescriptionStatusDto>(prescriptionStatus);
        }

        /// <summary>
        /// Status DTOs to entities, keeping their order. A null list throws.
        /// </summary>
        public static List<PrescriptionStatus> MapPrescriptionStatusDtoListToPrescriptionStatusList(List<PrescriptionStatusDto> prescriptionStatusDtos)
        {
            List<PrescriptionStatus> prescriptionStatusList = new List<PrescriptionStatus>();
            foreach (var prescriptionStatusDto in prescriptionStatusDtos)
            {
                prescriptionStatusList.Add(MapPrescriptionStatusDtoToPrescriptionStatus(prescriptionStatusDto));
            }
            return prescriptionStatusList;
        }

        /// <summary>
        /// Overload from status entities to DTOs, keeping their order. A null list throws, because
        /// there is no guard.
        /// </summary>
        public static List<PrescriptionStatusDto> MapPrescriptionStatusListToPrescriptionStatusDtoList(List<PrescriptionStatus> prescriptionStatusList)
        {
            List<PrescriptionStatusDto> prescriptionStatusDtos = new List<PrescriptionStatusDto>();
            foreach (var prescriptionStatus in prescriptionStatusList)
            {
                prescriptionStatusDtos.Add(MapPrescriptionStatusToPrescriptionStatusDto(prescriptionStatus));
            }
            return prescriptionStatusDtos;
        }



        #region Mapper Configuration
        /// <summary>
        /// Each factory below returns a new MapperConfiguration holding a single entity-to-DTO map
        /// and its reverse.
        /// Its public callers build a mapper from it and discard both after one Map call.
        /// </summary>
        private static MapperConfiguration GetPrescriptionMapperConfiguration()
        {
            // The lambda registers Prescription to PrescriptionDto and back. Nested members such as drug or
            // diagnosis collections get no explicit maps in this configuration.
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Prescription, PrescriptionDto>().ReverseMap();
            });
        }

        /// <summary>
        /// Holds the PrescriptionDrug to PrescriptionDrugDto map and its reverse, which the drug-line
        /// helpers use in both directions.
        /// </summary>
        private static MapperConfiguration GetPrescriptionDrugMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionDrug, PrescriptionDrugDto>().ReverseMap();
            });
        }

        /// <summary>
        /// Holds the PrescriptionDiagnosis to PrescriptionDiagnosisDto map and its reverse for the
        /// diagnosis-line helpers.
        /// </summary>
        private static MapperConfiguration GetPrescriptionDiagnosisMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionDiagnosis, PrescriptionDiagnosisDto>().ReverseMap();
            });
        }

        /// <summary>
        /// Holds the PrescriptionDescription to PrescriptionDescriptionDto map and its reverse for the
        /// note helpers.
        /// </summary>
        private static MapperConfiguration GetPrescriptionDescriptionMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionDescription, PrescriptionDescriptionDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the Drug to DrugDto map and its reverse for the drug catalogue helpers.
        /// </summary>
        private static MapperConfiguration GetDrugMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Drug, DrugDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the Usage to UsageDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetUsageMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Usage, UsageDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the UsagePeriodUnit to UsagePeriodUnitDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetUsagePeriodUnitMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<UsagePeriodUnit, UsagePeriodUnitDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the ProvisionType to ProvisionTypeDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetProvisionTypeMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ProvisionType, ProvisionTypeDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the PrescriptionType to PrescriptionTypeDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetPrescriptionTypeMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionType, PrescriptionTypeDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the PrescriptionSubType to PrescriptionSubTypeDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetPrescriptionSubTypeMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionSubType, PrescriptionSubTypeDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the MedicalBranch to MedicalBranchDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetMedicalBranchMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<MedicalBranch, MedicalBranchDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the Diagnosis to DiagnosisDto map and its reverse for the diagnosis catalogue helpers.
        /// </summary>
        private static MapperConfiguration GetDiagnosisMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Diagnosis, DiagnosisDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the DescriptionType to DescriptionTypeDto map and its reverse.
        /// </summary>
        private static MapperConfiguration GetDescriptionTypeMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DescriptionType, DescriptionTypeDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the PrescriptionSignature to PrescriptionSignatureDto map and its reverse, for the
        /// signature helpers.
        /// </summary>
        private static MapperConfiguration GetPrescriptionSignatureMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionSignature, PrescriptionSignatureDto>().ReverseMap();
            });
        }
        /// <summary>
        /// Holds the PrescriptionStatus to PrescriptionStatusDto map and its reverse, for the status
        /// helpers.
        /// </summary>
        private static MapperConfiguration GetPrescriptionStatusMapperConfiguration()
        {
            return new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PrescriptionStatus, PrescriptionStatusDto>().ReverseMap();
            });
        }
        #endregion
    }
}
