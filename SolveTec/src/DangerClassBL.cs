/*
 * Provides list, lookup-by-id, save and delete operations for danger classes, and wraps every
 * outcome in a Result<DangerClassDto>. Each call opens its own data access provider in a using
 * block. Any exception is caught and reported through Status = false and Message instead of being
 * thrown. Save and delete run inside a transaction that is aborted on failure. DtoMapper converts
 * entities to DTOs and back.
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
    public static class DangerClassBL
    {
        public static Result<DangerClassDto> GetDangerClassList()
        {
            Result<DangerClassDto> result = new Result<DangerClassDto>();
            // The provider is disposed when the block ends, including after an exception is caught
            // below.
            using (var dao = DataAccessProvider())
            {
                try
                {
                    // Materialises the whole table with ToList before mapping, so the query runs
                    // while the provider is still open.
                    List<DangerClassDto> dtoList = DtoMapper.Map(dao.Select<DangerClass>().ToList());

                    result.Items = dtoList;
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
        /// FirstOrDefault yields null when no row has this id, and that null is handed to DtoMapper
        /// as it is.
        /// </summary>
        public static Result<DangerClassDto> GetDangerClassById(int id)
        {
            Result<DangerClassDto> result = new Result<DangerClassDto>();
            using (var dao = DataAccessProvider())
            {
                try
                {
                    DangerClassDto dto = DtoMapper.Map(dao.Select<DangerClass>(x => x.Id == id).FirstOrDefault());

                    result.Items.Add(dto);
                }
                catch (Exception e)
                {
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }
        public static Result<DangerClassDto> SaveDangerClass(DangerClassDto DangerClassDto)
        {
            Result<DangerClassDto> result = new Result<DangerClassDto>();
            using (var dao = DataAccessProvider())
            {
                try
                {
                    DangerClass DangerClass = DtoMapper.Map(DangerClassDto);
                    dao.BeginTransaction();
                    // An Id of 0 marks a new record that is inserted; any other Id updates the
                    // existing row.
                    if (DangerClass.Id == 0)
                    {
                        dao.Save(DangerClass);
                    }
                    else
                    {
                        dao.Update(DangerClass);
                    }
                    // Copies the entity's Id back onto the caller's own DTO, so any key the insert
                    // assigns is visible in the returned item.
                    DangerClassDto.Id = DangerClass.Id;
                    result.Items.Add(DangerClassDto);
                    // The DTO is added to Items before the commit, so callers should read Status
                    // rather than Items to tell whether the save succeeded.
                    dao.CompleteTransaction();
                }
                catch (Exception e)
                {
                    dao.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }
        public static Result<DangerClassDto> DeleteDangerClass(int Id)
        {
            Result<DangerClassDto> result = new Result<DangerClassDto>();
            using (var dao = DataAccessProvider())
            {
                try
                {
                    dao.BeginTransaction();
                    // Deletes by a predicate on Id, and the result carries no items whether or not
                    // a row matched.
                    dao.DeleteByQuery<DangerClass>(x => x.Id == Id);
                    dao.CompleteTransaction();
                }
                catch (Exception e)
                {
                    // The rollback comes before the failure is recorded, so nothing written in
                    // this transaction is kept.
                    dao.AbortTransaction();
                    result.Status = false;
                    result.Message = e.Message;
                }
            }
            return result;
        }

    }
}
