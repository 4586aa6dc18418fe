/*
 * Provides static read, save and delete operations for events, each opening its own data access
 * provider in a using block and reporting any exception through the returned Result's Status and
 * Message instead of throwing. Reads map stored entities to DTOs and attach related DTOs, such as
 * corporation, user and person, by matching ids. Save and delete run inside a transaction that is
 * completed on success and aborted on any exception. The class has no fields, so calls share no
 * state.
 */
using Syvotix.Common.Contract.Contract;
using Syvotix.DataAccess.Provider;
using AlreTro.Entity;
using SolveTec.Dto;
using SolveTec.Mapper;
using System;
using System.Linq;

namespace SolveTec
{
    public static class EventBL
    {
        /// <summary>
        /// Etkinliklerin listesini getirir.
        /// </summary>
        /// <returns></returns>
        public static Result<EventDto> GetEventList()
        {
            var result = new Result<EventDto>();
            using (var dal = DataBase.DataAccessProvider())
            {
                try
                {
                    // Every event, corporation, user, person and workplace row is loaded and
                    // mapped up front, and links are resolved in memory below, so five queries run
                    // however many events there are.
                    var list = DtoMapper.Map(dal.Select<Event>().ToList());
                    var lcorporation = DtoMapper.Map(dal.Select<Corporation>().ToList());
                    var luser = DtoMapper.Map(dal.Select<User>().ToList());
                    var lperson = DtoMapper.Map(dal.Select<Person>().ToList());
                    var lworkplace = DtoMapper.Map(dal.Select<Workplace>().ToList());

                    foreach (var item in list)
                    {
                        // An id with no matching row leaves the property null; for example, an
                        // event with CorporationId 5 and no corporation 5 gets a null Corporation.
                        item.Corporation = lcorporation.FirstOrDefault(x => x.Id == item.CorporationId);
                        item.User = luser.FirstOrDefault(x => x.Id == item.UserId);
                        item.Person = lperson.FirstOrDefault(x => x.Id == item.PersonId);
                        item.Workplace = lworkplace.FirstOrDefault(x => x.Id == item.WorkplaceId);
                    }
                    result.Items = list;
                }
                catch (Exception ex)
                {
                    // Items is not assigned on this path, so callers should check Status before
                    // relying on the list.
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// CorporationId'ye göre Etkinliklerin listesini getirir.
        /// </summary>
        /// <returns></returns>
        public static Result<EventDto> GetEventListByCorporationId(int corporationId)
        {
            var result = new Result<EventDto>();
            using (var dal = DataBase.DataAccessProvider())
            {
                try
                {
                    var list = DtoMapper.Map(dal.Select<Event>(x => x.CorporationId == corporationId).ToList());
                    // Related rows are filtered to the same corporation, so a user, person or
                    // workplace from another corporation is not found and the matching property
                    // stays null.
                    var lcorporation = DtoMapper.Map(dal.Select<Corporation>(x => x.Id == corporationId).ToList());
                    var luser = DtoMapper.Map(dal.Select<User>(x => x.CorporationId == corporationId).ToList());
                    var lperson = DtoMapper.Map(dal.Select<Person>(x => x.CorporationId == corporationId).ToList());
                    var lworkplace = DtoMapper.Map(dal.Select<Workplace>(x => x.CorporationId == corporationId).ToList());

                    foreach (var item in list)
                    {
                        item.Corporation = lcorporation.FirstOrDefault(x => x.Id == item.CorporationId);
                        item.User = luser.FirstOrDefault(x => x.Id == item.UserId);
                        item.Person = lperson.FirstOrDefault(x => x.Id == item.PersonId);
                        item.Workplace = lworkplace.FirstOrDefault(x => x.Id == item.WorkplaceId);
                    }
                    result.Items = list;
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
        /// Etkinliği getirir.
        /// </summary>
        /// <returns></returns>
        public static Result<EventDto> GetEventById(int id)
        {
            var result = new Result<EventDto>();
            using (var dal = DataBase.DataAccessProvider())
            {
                try
                {
                    // Only the first matching event is used; any further matches are ignored.
                    var item = dal.Select<Event>(x => x.Id == id).FirstOrDefault();
                    var dtoItem = DtoMapper.Map(item);
                    // When mapping yields null, the related lookups are skipped.
                    if (dtoItem != null)
                    {
                        var corporation = dal.Select<Corporation>(x => x.Id == dtoItem.CorporationId).FirstOrDefault();
                        dtoItem.Corporation = DtoMapper.Map(corporation);
                        var user = dal.Select<User>(x => x.Id == dtoItem.UserId).FirstOrDefault();
                        dtoItem.User = DtoMapper.Map(user);
                        var person = dal.Select<Person>(x => x.Id == dtoItem.PersonId).FirstOrDefault();
                        dtoItem.Person = DtoMapper.Map(person);
                        dtoItem.StartDateTmp = dtoItem.StartDate;
                    }
                    // The value is added whether or not it is null, so a run that reaches this
                    // line puts exactly one entry in Items.
                    result.Items.Add(dtoItem);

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
        /// Etkinliği kaydeder.
        /// </summary>
        /// <param name="Event"></param>
        /// <returns></returns>
        public static Result<EventDto> SaveEvent(EventDto Event)
        {
            var result = new Result<EventDto>();
            using (var dal = DataBase.DataAccessProvider())
            {
                try
                {
                    var item = DtoMapper.Map(Event);
                    dal.BeginTransaction();
                    // An Id of zero marks a new event to insert; any other Id updates the existing
                    // row.
                    if (item.Id == 0)
                    {
                        dal.Save(item);
                    }
                    else
                    {
                        dal.Update(item);
                    }
                    // Copies the entity's Id back onto the caller's DTO, so after an insert the
                    // caller sees the Id the entity holds after Save; this same DTO instance is
                    // returned in Items.
                    Event.Id = item.Id;
                    // User and person are read inside the transaction, so an exception here also
                    // aborts the save or update.
                    var user = dal.Select<User>(x => x.Id == item.UserId).FirstOrDefault();
                    Event.User = DtoMapper.Map(user);
                    var person = dal.Select<Person>(x => x.Id == item.PersonId).FirstOrDefault();
                    Event.Person = DtoMapper.Map(person);
                    result.Items.Add(Event);
                    dal.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    // Aborting undoes the insert or update when any step after BeginTransaction
                    // threw.
                    dal.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// Etkinliği siler.
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static Result<EventDto> DeleteEvent(int Id)
        {
            var result = new Result<EventDto>();
            using (var dal = DataBase.DataAccessProvider())
            {
                try
                {
                    dal.BeginTransaction();
                    // No item is added to Items, so on success the result carries no data and on
                    // failure only Status and Message describe the outcome.
                    dal.DeleteByQuery<Event>(x => x.Id == Id);
                    dal.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    dal.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }
            return result;
        }
    }
}
