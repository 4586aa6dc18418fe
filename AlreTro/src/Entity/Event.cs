/*
 * Maps the Event table, keyed by Id: a row tied by integer Ids to a corporation, user, workplace
 * and person, with start and end dates and a description.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;
using System;

namespace AlreTro.Entity
{
    [NPoco.TableName("Event")]
    [NPoco.PrimaryKey("Id")]
    public class Event : BaseEntity
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int UserId { get; set; }
        public int WorkplaceId { get; set; }
        public int PersonId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Description { get; set; }
    }
}
