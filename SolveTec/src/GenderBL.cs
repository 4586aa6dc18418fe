/*
 * Lists, fetches, saves and deletes gender rows, opening a new connection for each call and using
 * DtoMapper to move between Gender and GenderDto. Each method returns a Result<GenderDto> that
 * carries either the items or, after any exception, Status false and the exception message. Save
 * and delete run inside a transaction that the catch block aborts.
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
    public static class GenderBL
    {
        public static Result<GenderDto> GetGenderList()
        {
            var result = new Result<GenderDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var genderList = DtoMapper.Map(db.Select<Gender>().ToList());
                    result.Items = genderList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        public static Result<GenderDto> GetGenderById(int id)
        {
            var result = new Result<GenderDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    // With no matching id, FirstOrDefault yields null, and that null is what gets
                    // mapped and added to Items.
                    var genderDto = DtoMapper.Map(db.Select<Gender>(x => x.Id == id).FirstOrDefault());
                    result.Items.Add(genderDto);
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        public static Result<GenderDto> SaveGender(GenderDto GenderDto)
        {
            var result = new Result<GenderDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    var gender = DtoMapper.Map(GenderDto);
                    db.BeginTransaction();
                    // Id 0 means insert; any other Id goes to Update. A DTO with a nonzero Id that
                    // matches no row is therefore updated rather than created.
                    if (gender.Id == 0)
                    {
                        db.Save(gender);
                    }
                    else
                    {
                        db.Update(gender);
                    }
                    GenderDto.Id = gender.Id;
                    // The DTO is added before CompleteTransaction runs. If completing the
                    // transaction throws, the catch block still leaves this item in Items,
                    // alongside Status false and the exception message.
                    result.Items.Add(GenderDto);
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

        public static Result<GenderDto> DeleteGender(int Id)
        {
            var result = new Result<GenderDto>();
            using (var db = DataAccessProvider())
            {
                try
                {
                    db.BeginTransaction();
                    // All rows matching the Id are removed through one query, and nothing is
                    // returned in Items.
                    db.DeleteByQuery<Gender>(x => x.Id == Id);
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
