/*
 * Loads and saves the parameters that belong to a corporation, and lists the parameter types they
 * refer to. Reads filter parameters by CorporationId. Each DTO's ParameterType is then filled in
 * memory by matching ParameterTypeId against the full parameter type list, which is fetched once
 * per call rather than once per item. Saving a list inserts or updates every item inside a single
 * transaction, so one failure aborts the whole batch and the result holds the exception message.
 */
using Syvotix.Common.Contract.Contract;
using static Syvotix.DataAccess.Provider.DataBase;
using AlreTro.Entity;
using SolveTec.Dto;
using SolveTec.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveTec
{
    public static class ParameterBL
    {
        public static Result<ParameterTypeDto> GetParameterTypeList()
        {
            var result = new Result<ParameterTypeDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var parameterTypeList = DtoMapper.Map(db.Select<ParameterType>().ToList());
                    result.Items = parameterTypeList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        public static Result<ParameterDto> GetParameterList(int corporationId)
        {
            var result = new Result<ParameterDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    // Only parameters of the given corporation are loaded, so a corporationId with
                    // no parameters yields no rows.
                    var parameterList = DtoMapper.Map(db.Select<Parameter>(x=> x.CorporationId == corporationId).ToList());
                    var parameterTypeList = DtoMapper.Map(db.Select<ParameterType>().ToList());

                    foreach (var parameter in parameterList)
                    {
                        // A ParameterTypeId with no matching type leaves ParameterType null
                        // instead of failing.
                        parameter.ParameterType = parameterTypeList.FirstOrDefault(x => x.Id == parameter.ParameterTypeId);
                    }
                    result.Items = parameterList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        public static Result<ParameterDto> SaveParameterList(List<ParameterDto> parameterDtoList)
        {
            var result = new Result<ParameterDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var parameterList = DtoMapper.Map(parameterDtoList);
                    db.BeginTransaction();

                    // Each item is inserted when its Id is 0 and updated otherwise. All of them
                    // share the one transaction opened above.
                    foreach (var item in parameterList)
                    {
                        if (item.Id == 0)
                        {
                            db.Save(item);
                        }
                        else
                        {
                            db.Update(item);
                        }
                    }

                    // Nothing earlier in this method changes result.Status, so this branch follows
                    // the value a new Result starts with.
                    if (result.Status)
                    {
                        // The entities are mapped back to fresh DTOs so that any Ids set during
                        // Save reach the caller. ParameterType is then attached from the type list
                        // read inside the same transaction.
                        parameterDtoList = DtoMapper.Map(parameterList);
                        var parameterTypeList = DtoMapper.Map(db.Select<ParameterType>().ToList());

                        foreach (var item in parameterDtoList)
                        {
                            item.ParameterType = parameterTypeList.FirstOrDefault(x => x.Id == item.ParameterTypeId);
                        }

                        result.Items = parameterDtoList;
                        result.Message = "Kaydedildi";
                    }
                    else
                    {
                        result.Message = "Hata oluştu. Kaydedilemedi.";
                    }

                    // The transaction is completed on both branches; only an exception leads to
                    // AbortTransaction.
                    db.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    db.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
    }
}
