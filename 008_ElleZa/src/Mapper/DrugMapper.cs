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
        public static List<DrugDto> MapilacDVOListToDrugDtoList(List<ilacDVO> ilacDVOList, EDrugType drugType)
        {
            List<DrugDto> drugDtoList = new List<DrugDto>();


            foreach (ilacDVO ilac in ilacDVOList)
            {
                drugDtoList.Add(MapilacDVOToDrugDto(ilac, drugType));
            }

            return drugDtoList;
        }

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


        public static Drug MapUserDtoToUser(DrugDto drugDto)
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




        public static List<ActiveIngredientDto> MapEtkinMaddeDVOListToActiveIngredientDtoList(List<etkinMaddeDVO> ilacDVOList, EActiveIngredientType activeIngredientType)
        {
            List<ActiveIngredientDto> activeIngredientDtoList = new List<ActiveIngredientDto>();

            foreach (etkinMaddeDVO ilac in ilacDVOList)
            {
                activeIngredientDtoList.Add(MapEtkinMaddeDVOToActiveIngredientDto(ilac, activeIngredientType));
            }

            return activeIngredientDtoList;
        }

        public static ActiveIngredientDto MapEtkinMaddeDVOToActiveIngredientDto(etkinMaddeDVO ilac, EActiveIngredientType activeIngredientType)
        {
            return new ActiveIngredientDto()
            {
                Code = ilac.kodu,
                Name = ilac.adi,
                ContentAmount = ilac.icerikMiktari,
                Formula = ilac.formu,
                ActiveIngredientTypeId = Convert.ToInt32(activeIngredientType)
            };
        }



        public static List<ActiveIngredient> MapActiveIngredientDtoList2ActiveIngredientList(List<ActiveIngredientDto> activeIngredientDtoList)
        {
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<ActiveIngredientDto, ActiveIngredient>();
            });

            IMapper iMapper = config.CreateMapper();

            return iMapper.Map<List<ActiveIngredientDto>, List<ActiveIngredient>>(activeIngredientDtoList);
        }

    }
}
