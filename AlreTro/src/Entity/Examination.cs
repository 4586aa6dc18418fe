/*
 * Maps the Examination table, keyed by Id, linking a corporation, a person and a workplace by
 * integer Id with the date of the examination.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;
using System;

namespace AlreTro.Entity
{
    [NPoco.TableName("Examination")]
    [NPoco.PrimaryKey("Id")]
    public class Examination : BaseEntity
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public int PersonId { get; set; }
        public int WorkplaceId { get; set; }
        public DateTime Date { get; set; }
    }
}
