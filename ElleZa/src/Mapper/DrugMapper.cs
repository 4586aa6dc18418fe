/*
 * Turns drug and active-ingredient records from a web service's DVO types into DTOs, then turns
 * DTOs into entity objects. The DVO-to-DTO steps copy fields by hand and stamp each result with
 * the caller's enum as an integer type id. The DTO-to-entity steps rely on AutoMapper matching
 * property names between the DTO and entity types. Each of those methods builds its own mapper
 * configuration on every call, so calls share no state.
 */
using AutoMapper;
using AlreTro.Entity;
using BelteNo;
using BelteNo.WsUtilityOperation;
using ElleZa.Dto;
using ElleZa.Enum;
using System;
using System.Collections.Generic;

namespace ElleZa.Mapper
{
    public static class DrugMapper
    {
        /// <summary>
        /// Keeps input order and gives one DTO per record, all with the same drugType; an empty
        /// list gives an empty list, and a null list throws when enumerated.
        /// </summary>
        public static List<DrugDto> MapilacDVOListToDrugDtoList(List<ilacDVO> ilacDVOList, EDrugType drugType)
        {
            List<DrugDto> drugDtoList = new List<DrugDto>();


            foreach (ilacDVO ilac in ilacDVOList)
            {
                drugDtoList.Add(MapilacDVOToDrugDto(ilac, drugType));
            }

            return drugDtoList;
        }

        /// <summary>
        /// The three quantity fields pass through Convert.ToDecimal, and the enum goes through
        /// Convert.ToInt32, which yields its underlying number, so a member valued 2 sets
        /// DrugTypeId to 2.
        /// </summary>
        public static DrugDto MapilacDVOToDrugDto(ilacDVO ilac, EDrugType drugType)
        {
            return new DrugDto()
            {
                Barcode = ilac.barkod,
                Name = ilac.ilacAdi,
                SGKCode = ilac.sgkIlacKodu,
                SingleDoseAmount = Convert.ToDecimal(ilac.tekDozMiktari),
                PackingQuantity = Convert.ToDecimal(ilac.ambalajMiktari),
                BoxUnitQuantity = Convert.ToDecimal(ilac.kutuBirimMiktari),
                DrugTypeId = Convert.ToInt32(drugType)
            };
        }


        /// <summary>
        /// Only properties whose names match between DrugDto and Drug are copied; unmatched Drug
        /// properties keep their defaults.
        /// </summary>
        public static Drug MapDrugDtoToDrug(DrugDto drugDto)
        {
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<DrugDto, Drug>();
            });

            IMapper iMapper = config.CreateMapper();

            return iMapper.Map<DrugDto, Drug>(drugDto);
        }

        public static List<Drug> MapDrugDtoListToDrugList(List<DrugDto> drugDtoList)
        {
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<DrugDto, Drug>();
            });

            IMapper iMapper = config.CreateMapper();

            return iMapper.Map<List<DrugDto>, List<Drug>>(drugDtoList);
        }




        public static List<ActiveIngredientDto> MapEtkinMaddeDVOListToActiveIngredientDtoList(List<etkinMaddeDVO> etkinMaddeDVOList, EActiveIngredientType activeIngredientType)
        {
            List<ActiveIngredientDto> activeIngredientDtoList = new List<ActiveIngredientDto>();

            foreach (etkinMaddeDVO etkinMadde in etkinMaddeDVOList)
            {
                activeIngredientDtoList.Add(MapEtkinMaddeDVOToActiveIngredientDto(etkinMadde, activeIngredientType));
            }

            return activeIngredientDtoList;
        }

        /// <summary>
        /// Unlike the drug mapping, these fields are assigned directly, with no Convert calls.
        /// </summary>
        public static ActiveIngredientDto MapEtkinMaddeDVOToActiveIngredientDto(etkinMaddeDVO etkinMadde, EActiveIngredientType activeIngredientType)
        {
            return new ActiveIngredientDto()
            {
                Code = etkinMadde.kodu,
                Name = etkinMadde.adi,
                ContentAmount = etkinMadde.icerikMiktari,
                Formula = etkinMadde.formu,
                ActiveIngredientTypeId = Convert.ToInt32(activeIngredientType)
            };
        }



        /// <summary>
        /// Maps the whole list in one call; AutoMapper applies the
        /// ActiveIngredientDto-to-ActiveIngredient map to each element in order.
        /// </summary>
        public static List<ActiveIngredient> MapActiveIngredientDtoListToActiveIngredientList(List<ActiveIngredientDto> activeIngredientDtoList)
        {
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<ActiveIngredientDto, ActiveIngredient>();
            });

            IMapper iMapper = config.CreateMapper();

            return iMapper.Map<List<ActiveIngredientDto>, List<ActiveIngredient>>(activeIngredientDtoList);
        }

    }
}
