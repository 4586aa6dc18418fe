/*
 * Fetches drug and active-ingredient lists from the SGK helper service through UtilityOperationWs,
 * turns each reply into DTOs with DrugMapper, passing the EDrugType or EActiveIngredientType of
 * the list it came from, and writes such DTO lists to the database. Each fetch method creates its
 * own UtilityOperationWs, builds a request from the SgkUserDto's FacilityCode and
 * DoctorIdentityNumber, and passes UserName and Password with every call. The save methods map
 * DTOs to entities, then update or insert row by row inside one provider transaction. The class
 * keeps no state between calls, so the methods can be called in any order.
 */
using Syvotix.DataAccess.Provider;
using Syvotix.DataAccess.Provider.Abstract;
using AlreTro.Entity;
using BelteNo;
using BelteNo.WsUtilityOperation;
using ElleZa.Dto;
using ElleZa.Enum;
using ElleZa.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleZa
{
    public static class UtilityOperationBL
    {
        /// <summary>
        /// Calls the fourteen drug-list queries one after another with the same request and appends
        /// each mapped list, so the result is ordered by list, ActiveDrug items first and
        /// PassiveAbroadDrug last, and a barcode present in several lists appears once per list,
        /// each mapped with that list's EDrugType.
        /// </summary>
        public static List<DrugDto> GetAllDrugList(SgkUserDto user)
        {
            var drugDtoList = new List<DrugDto>();

            var utilityOperationWs = new UtilityOperationWs();
            // Built once, so all fourteen calls carry the same islemTarihi even if the run passes
            // midnight.
            ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO = GetilacListesiSorguIstekDVO(user);

            // A reply whose ilacListesi is null makes ToList throw ArgumentNullException, which
            // ends the method and discards the lists already gathered.
            var inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetActiveDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.ActiveDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetActiveAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.ActiveAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetGreenPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.GreenPrescriptionDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetGreenPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.GreenPrescriptionAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetNormalPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.NormalPrescriptionDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetNormalPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.NormalPrescriptionAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetOrangePrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.OrangePrescriptionDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetOrangePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.OrangePrescriptionAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetPurplePrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.PurplePrescriptionDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetPurplePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.PurplePrescriptionAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetRedPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.RedPrescriptionDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetRedPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.RedPrescriptionAbroadDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetPassiveDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.PassiveDrug);
            drugDtoList.AddRange(inner);
            inner = DrugMapper.MapilacDVOListToDrugDtoList(utilityOperationWs.GetPassiveAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password).ilacListesi.ToList(), EDrugType.PassiveAbroadDrug);
            drugDtoList.AddRange(inner);

            return drugDtoList;
        }

        /// <summary>
        /// Sends just the query that matches drugType and maps its reply with that same drugType.
        /// </summary>
        public static List<DrugDto> GetDrugList(SgkUserDto user, EDrugType drugType)
        {
            var utilityOperationWs = new UtilityOperationWs();
            ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO = GetilacListesiSorguIstekDVO(user);
            // Pre-created empty reply: if drugType matches no case below, no service call is made
            // and its null ilacListesi makes ToList throw ArgumentNullException at the return.
            ilacListesiSorguCevapDVO ilacListesiResponse = new ilacListesiSorguCevapDVO();
            switch(drugType)
            {
                case EDrugType.ActiveDrug:
                    ilacListesiResponse = utilityOperationWs.GetActiveDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.ActiveAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetActiveAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.GreenPrescriptionDrug:
                    ilacListesiResponse = utilityOperationWs.GetGreenPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.GreenPrescriptionAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetGreenPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.NormalPrescriptionDrug:
                    ilacListesiResponse = utilityOperationWs.GetNormalPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.NormalPrescriptionAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetNormalPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.OrangePrescriptionDrug:
                    ilacListesiResponse = utilityOperationWs.GetOrangePrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.OrangePrescriptionAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetOrangePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.PurplePrescriptionDrug:
                    ilacListesiResponse = utilityOperationWs.GetPurplePrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.PurplePrescriptionAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetPurplePrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.RedPrescriptionDrug:
                    ilacListesiResponse = utilityOperationWs.GetRedPrescriptionDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.RedPrescriptionAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetRedPrescriptionAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.PassiveDrug:
                    ilacListesiResponse = utilityOperationWs.GetPassiveDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
                case EDrugType.PassiveAbroadDrug:
                    ilacListesiResponse = utilityOperationWs.GetPassiveAbroadDrugList(ilacListesiSorguIstekDVO, user.UserName, user.Password);
                    break;
            }

            return DrugMapper.MapilacDVOListToDrugDtoList(ilacListesiResponse.ilacListesi.ToList(), drugType);
        }

        /// <summary>
        /// Gathers the local list, then the abroad list, reusing one request; an ingredient present
        /// in both appears twice, mapped once with each type.
        /// </summary>
        public static List<ActiveIngredientDto> GetAllActiveIngredientList(SgkUserDto user)
        {
            var activeIngredientDtoList = new List<ActiveIngredientDto>();

            var utilityOperationWs = new UtilityOperationWs();
            // Active-ingredient requests carry only these two numbers; there is no date to set.
            var etkinMaddeListesiSorguIstek = new etkinMaddeListesiSorguIstekDVO
            {
                tesisKodu = user.FacilityCode,
                doktorTcKimlikNo = user.DoctorIdentityNumber
            };

            // Local ingredients are added first, then abroad ones, so the list order follows the
            // call order.
            var inner = DrugMapper.MapEtkinMaddeDVOListToActiveIngredientDtoList(utilityOperationWs.GetActiveIngredientList(etkinMaddeListesiSorguIstek, user.UserName, user.Password).etkinMaddeListesi.ToList(), EActiveIngredientType.LocalDrugActiveIngredient);
            activeIngredientDtoList.AddRange(inner);
            inner = DrugMapper.MapEtkinMaddeDVOListToActiveIngredientDtoList(utilityOperationWs.GetAbroadDrugActiveIngredientList(etkinMaddeListesiSorguIstek, user.UserName, user.Password).etkinMaddeListesi.ToList(), EActiveIngredientType.AbroadDrugActiveIngredient);
            activeIngredientDtoList.AddRange(inner);

            return activeIngredientDtoList;
        }

        /// <summary>
        /// Same pattern as GetDrugList: one call chosen by activeIngredientType, and an unmatched
        /// value leaves the empty reply, whose null etkinMaddeListesi makes ToList throw.
        /// </summary>
        public static List<ActiveIngredientDto> GetActiveIngredientList(SgkUserDto user, EActiveIngredientType activeIngredientType)
        {
            var utilityOperationWs = new UtilityOperationWs();
            var etkinMaddeListesiSorguIstek = new etkinMaddeListesiSorguIstekDVO
            {
                tesisKodu = user.FacilityCode,
                doktorTcKimlikNo = user.DoctorIdentityNumber
            };
            etkinMaddeListesiSorguCevapDVO etkinMaddeListesiSorguCevapDVO = new etkinMaddeListesiSorguCevapDVO();
            switch (activeIngredientType)
            {
                case EActiveIngredientType.LocalDrugActiveIngredient:
                    etkinMaddeListesiSorguCevapDVO = utilityOperationWs.GetActiveIngredientList(etkinMaddeListesiSorguIstek, user.UserName, user.Password);
                    break;
                case EActiveIngredientType.AbroadDrugActiveIngredient:
                    etkinMaddeListesiSorguCevapDVO = utilityOperationWs.GetAbroadDrugActiveIngredientList(etkinMaddeListesiSorguIstek, user.UserName, user.Password);
                    break;
            }

            return DrugMapper.MapEtkinMaddeDVOListToActiveIngredientDtoList(etkinMaddeListesiSorguCevapDVO.etkinMaddeListesi.ToList(), activeIngredientType);
        }

        /// <summary>
        /// The SUT list has no type of its own here, so its items are mapped as
        /// LocalDrugActiveIngredient and cannot be told apart from the plain local list by that
        /// tag.
        /// </summary>
        public static List<ActiveIngredientDto> GetActiveIngredientSutList(SgkUserDto user)
        {
            var utilityOperationWs = new UtilityOperationWs();
            var etkinMaddeSutListesiSorguIstek = new etkinMaddeSutListesiSorguIstekDVO
            {
                tesisKodu = user.FacilityCode,
                doktorTcKimlikNo = user.DoctorIdentityNumber
            };
            etkinMaddeSutListesiSorguCevapDVO etkinMaddeSutListesiSorguCevapDVO = utilityOperationWs.GetActiveIngredientSutList(etkinMaddeSutListesiSorguIstek, user.UserName, user.Password);
            return DrugMapper.MapEtkinMaddeDVOListToActiveIngredientDtoList(etkinMaddeSutListesiSorguCevapDVO.etkinMaddeListesi.ToList(), EActiveIngredientType.LocalDrugActiveIngredient);
        }

        /// <summary>
        /// islemTarihi is the local date from DateTime.Now; dd and MM zero-pad day and month, so
        /// day 7 of month 3 starts the string with 07.03, and the dots are literal, not the
        /// culture's date separator.
        /// </summary>
        private static ilacListesiSorguIstekDVO GetilacListesiSorguIstekDVO(SgkUserDto user)
        {
            return new ilacListesiSorguIstekDVO
            {
                doktorTcKimlikNo = user.DoctorIdentityNumber,
                tesisKodu = user.FacilityCode,
                islemTarihi = DateTime.Now.ToString("dd.MM.yyyy"),
            };
        }

        /// <summary>
        /// Upserts mapped Drug rows in one transaction: a positive Id means update by key;
        /// otherwise the pair Barcode and DrugTypeId decides between refreshing an existing row and
        /// inserting a new one.
        /// </summary>
        public static void SaveDrugList(List<DrugDto> drugDtoList)
        {
            List<Drug> drugList = DrugMapper.MapDrugDtoListToDrugList(drugDtoList);

            DataAccessProvider provider = DataBase.DataAccessProvider();

            // Every write below runs between BeginTransaction and CompleteTransaction; an
            // exception inside the loop skips CompleteTransaction.
            provider.BeginTransaction();

            foreach (var drug in drugList)
            {
                // A positive Id goes straight to Update, which writes that row by its key without
                // the barcode lookup.
                if (drug.Id > 0)
                    provider.Update(drug);
                else
                {
                    // Matches on barcode and type together: the same barcode saved under two
                    // DrugTypeId values makes two rows, while a later save of the same pair
                    // updates the first.
                    var existingDrug = provider.Select<Drug>(x => x.Barcode == drug.Barcode && x.DrugTypeId == drug.DrugTypeId).FirstOrDefault();

                    if (existingDrug != null)
                    {
                        // Only these five columns are refreshed; the existing row keeps its Id and
                        // every other stored value.
                        existingDrug.BoxUnitQuantity = drug.BoxUnitQuantity;
                        existingDrug.Name = drug.Name;
                        existingDrug.PackingQuantity = drug.PackingQuantity;
                        existingDrug.SGKCode = drug.SGKCode;
                        existingDrug.SingleDoseAmount = drug.SingleDoseAmount;
                        provider.Update(existingDrug);
                    }
                    else provider.Save(drug);
                }
            }

            // Reached only after the loop has handled every item.
            provider.CompleteTransaction();
        }
        /// <summary>
        /// Same update-or-insert flow as SaveDrugList, but an Id of zero or less is matched on Code
        /// alone, with no type in the key.
        /// </summary>
        public static void SaveActiveIngredientList(List<ActiveIngredientDto> activeIngredientDtoList)
        {
            var activeIngredientList = DrugMapper.MapActiveIngredientDtoListToActiveIngredientList(activeIngredientDtoList);

            DataAccessProvider provider = DataBase.DataAccessProvider();

            provider.BeginTransaction();

            foreach (var activeIngredient in activeIngredientList)
            {
                if (activeIngredient.Id > 0)
                    provider.Update(activeIngredient);
                else
                {
                    // Because the type is not part of the match, a code already stored with one
                    // ActiveIngredientTypeId that arrives again with another updates the same row
                    // instead of adding one.
                    var existing = provider.Select<ActiveIngredient>(x => x.Code == activeIngredient.Code).FirstOrDefault();

                    if (existing != null)
                    {
                        // ActiveIngredientTypeId is not copied, so the row keeps the type it was
                        // first saved with; only Name, ContentAmount and Formula change.
                        existing.Name = activeIngredient.Name;
                        existing.ContentAmount = activeIngredient.ContentAmount;
                        existing.Formula = activeIngredient.Formula;
                        provider.Update(existing);
                    }
                    else provider.Save(activeIngredient);
                }
            }

            // Closes the transaction opened before the loop once every item is handled.
            provider.CompleteTransaction();
        }
    }
}
