/*
 * Loads every detail row of one examination and attaches to each row its parameter and its chosen
 * value, which are matched by id against full lists of those two tables read on the same
 * connection. Any exception from the queries or the mapping is caught and reported inside the
 * Result, with Status false and the exception's message, instead of being thrown to the caller.
 */
using Syvotix.Common.Contract.Contract;
using static Syvotix.DataAccess.Provider.DataBase;
using AlreTro.Entity;
using SolveTec.Dto;
using SolveTec.Mapper;
using System;
using System.Linq;

namespace SolveTec
{
    public static class ExaminationBL
    {
        /// <summary>
        /// Muayenenin detaylarını, parametre ve parametre değerleriyle getirir.
        /// </summary>
        public static Result<ExaminationDetailDto> GetExaminationDetailList(int examinationId)
        {
            var result = new Result<ExaminationDetailDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var detailList = DtoMapper.Map(db.Select<ExaminationDetail>(x => x.ExaminationId == examinationId).ToList());
                    // The parameter and value tables are read whole and unfiltered, and the
                    // matching is then done in memory for each detail row.
                    var parameterList = DtoMapper.Map(db.Select<ExaminationParameter>().ToList());
                    var parameterValueList = DtoMapper.Map(db.Select<ExaminationParameterValue>().ToList());

                    foreach (var item in detailList)
                    {
                        // FirstOrDefault leaves the property null when no row has that id, so
                        // callers must allow for a missing parameter or value.
                        item.ExaminationParameter = parameterList.FirstOrDefault(x => x.Id == item.ExaminationParameterId);
                        item.ExaminationParameterValue = parameterValueList.FirstOrDefault(x => x.Id == item.ExaminationParameterValueId);
                    }
                    result.Items = detailList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
    }
}
