/*
 * Maps the Person table, keyed by Id, holding name, identity number, birth and contact data, plus
 * Ids for gender, corporation and workplace.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;
using System;

namespace AlreTro.Entity
{
    [NPoco.TableName("Person")]
    [NPoco.PrimaryKey("Id")]
    public class Person : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public long IdentityNumber { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string PlaceOfBirth { get; set; }
        public int GenderId { get; set; }
        /// <summary>
        /// BloodGroupId through JobId are nullable, so these columns can be left empty, unlike
        /// GenderId, which always holds an int.
        /// </summary>
        public int? BloodGroupId { get; set; }
        public int? MeritalStatusId { get; set; }
        public int? EducationalStatusId { get; set; }
        public int? NumberOfChildren { get; set; }
        public int? JobId { get; set; }
        public string Tel { get; set; }
        public int CorporationId { get; set; }
        public int WorkplaceId { get; set; }
    }
}
