/*
 * Reads, saves and deletes workplaces, and attaches a DangerClass to each returned WorkplaceDto.
 * The DangerClass is looked up in memory by DangerClassId, from the full danger class list fetched
 * in the same call. Every method opens its own connection, maps between Workplace and WorkplaceDto
 * through DtoMapper, and turns any exception into a Result with Status false and the exception
 * message. Listing can be narrowed to one corporation, and save and delete run inside a
 * transaction that is aborted on failure.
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
    public static class WorkplaceBL
    {
        public static Result<WorkplaceDto> GetWorkplace(int id)
        {
            var result = new Result<WorkplaceDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    // The entity is kept alongside the mapped DTO because its DangerClassId is
                    // read below to find the danger class.
                    var workplace = db.Select<Workplace>(x=>x.Id == id).FirstOrDefault();
                    var retVal = DtoMapper.Map(workplace);
                    var dangerClassList = DtoMapper.Map(db.Select<DangerClass>().ToList());
                    retVal.DangerClass = dangerClassList.FirstOrDefault(x => x.Id == workplace.DangerClassId);
                    result.Items.Add(retVal);
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// A corporationId of 0 is the default and means no filter; any other value restricts the
        /// list to that corporation. For example, GetWorkplaceList() returns every workplace, while
        /// GetWorkplaceList(5) returns only those with CorporationId 5.
        /// </summary>
        public static Result<WorkplaceDto> GetWorkplaceList(int corporationId = 0)
        {
            var result = new Result<WorkplaceDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    List<Workplace> workplaceList;
                    if (corporationId == 0)
                    {
                        workplaceList =  db.Select<Workplace>().ToList();
                    }
                    else
                    {
                        workplaceList =  db.Select<Workplace>(x => x.CorporationId == corporationId).ToList();
                    }

                    var retVal = DtoMapper.Map(workplaceList);
                    var dangerClassList = DtoMapper.Map(db.Select<DangerClass>().ToList());

                    foreach (var item in retVal)
                    {
                        // The danger class list is read once and then searched for each item. A
                        // DangerClassId with no match leaves DangerClass null.
                        item.DangerClass = dangerClassList.FirstOrDefault(x => x.Id == item.DangerClassId);
                    }
                    
                    result.Items = retVal;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        public static Result<WorkplaceDto> SaveWorkplace(WorkplaceDto workplace)
        {
            var result = new Result<WorkplaceDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var workplaceItem = DtoMapper.Map(workplace);
                    db.BeginTransaction();
                    if ( workplaceItem.Id== 0)
                    {
                        db.Save(workplaceItem);
                    }
                    else
                    {
                        db.Update(workplaceItem);
                    }

                    // The key from the entity is copied back into the caller's DTO, which is the
                    // object returned. DangerClass is then filled from the saved entity's
                    // DangerClassId, so the caller gets the full view without a second read.
                    workplace.Id = workplaceItem.Id;
                    var dangerClassList = DtoMapper.Map(db.Select<DangerClass>().ToList());
                    workplace.DangerClass =  dangerClassList.FirstOrDefault(x => x.Id == workplaceItem.DangerClassId);
                    // Items is filled before CompleteTransaction. If completing fails, this DTO is
                    // still returned, together with Status false.
                    result.Items.Add(workplace);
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

        public static Result<WorkplaceDto> DeleteWorkplace(int Id)
        {
            var result = new Result<WorkplaceDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    db.BeginTransaction();
                    // Rows matching the Id are removed in one query, and no items are returned.
                    db.DeleteByQuery<Workplace>(x => x.Id == Id);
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
