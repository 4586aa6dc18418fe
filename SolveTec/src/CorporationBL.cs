/*
 * Reads, saves and deletes corporation rows, opening a new data-access connection through
 * DataAccessProvider on each call. DtoMapper converts between Corporation entities and
 * CorporationDto, and every method reports back in a Result<CorporationDto>. No method throws to
 * its caller: any exception is caught, Status is set false and the exception message goes into
 * Message. The write methods do their database work inside a transaction that is completed on
 * success and aborted in the catch block.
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
    public static class CorporationBL
    {
        public static Result<CorporationDto> GetCorporation(int Id)
        {
            var result = new Result<CorporationDto>();
            using ( var db = DataAccessProvider())
            {
                try
                {
                    // FirstOrDefault gives null when no row has this Id, and that null is what
                    // gets passed to the mapper.
                    var corporationDto = DtoMapper.Map(db.Select<Corporation>(x => x.Id == Id).FirstOrDefault());
                    result.Items.Add(corporationDto);
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        public static Result<CorporationDto> GetCorporationList()
        {
            var result = new Result<CorporationDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    // ToList loads the whole table before mapping, so every corporation row is
                    // returned, with no filter or paging.
                    var corporationList = DtoMapper.Map(db.Select<Corporation>().ToList());
                    result.Items = corporationList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        public static Result<CorporationDto> SaveCorporation(CorporationDto corporationDto)
        {
            var result = new Result<CorporationDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var corporation = DtoMapper.Map(corporationDto);
                    db.BeginTransaction();
                    // An Id of 0 marks a new record to insert; any other value is treated as an
                    // existing row and updated.
                    if (corporation.Id == 0)
                    {
                        db.Save(corporation);                        
                    }
                    else
                    {
                        db.Update(corporation);
                    }
                    // The entity's Id is copied back into the caller's DTO, which is also the
                    // object returned. For an insert this is how the caller learns the new key, as
                    // long as Save sets it on the entity.
                    corporationDto.Id = corporation.Id;
                    db.CompleteTransaction();
                    result.Items.Add(corporationDto);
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

        public static Result<CorporationDto> DeleteCorporation(int Id)
        {
            var result = new Result<CorporationDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    db.BeginTransaction();
                    // Every row matching the Id is removed by one query. On success nothing is
                    // added to Items, so only Status and Message describe the outcome.
                    db.DeleteByQuery<Corporation>(x => x.Id == Id);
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
