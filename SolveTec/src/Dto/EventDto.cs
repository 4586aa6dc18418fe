/*
 * Carries one event record linking a corporation, user, workplace and person, each as a
 * foreign-key id plus an optional nested DTO, with a date range and description.
 */
using System;

namespace SolveTec.Dto
{
    public class EventDto
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public CorporationDto Corporation { get; set; }
        public int UserId { get; set; }
        public UserDto User { get; set; }
        public int WorkplaceId { get; set; }
        public WorkplaceDto Workplace { get; set; }
        public int PersonId { get; set; }
        public PersonDto Person { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Held apart from StartDate; nothing here keeps the two in step.
        /// </summary>
        public DateTime StartDateTmp { get; set; }
        public DateTime EndDate { get; set; }
        public string Description { get; set; }
    }
}
