/*
 * Carries a person's identity and personal details, tied to a corporation and workplace; optional
 * attributes pair a nullable id with a nested DTO.
 */
using System;

namespace SolveTec.Dto
{
    public class PersonDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public long IdentityNumber { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string PlaceOfBirth { get; set; }
        public int GenderId { get; set; }
        public GenderDto Gender { get; set; }
        /// <summary>
        /// Nullable ids mark optional links, while GenderId, CorporationId and WorkplaceId are
        /// plain ints that stay 0 when unset.
        /// </summary>
        public int? BloodGroupId { get; set; }
        public BloodGroupDto BloodGroup { get; set; }
        public int? MeritalStatusId { get; set; }
        public MeritalStatusDto MeritalStatus { get; set; }
        public int? EducationalStatusId { get; set; }
        public EducationalStatusDto EducationalStatus { get; set; }
        public int? NumberOfChildren { get; set; }
        public int? JobId { get; set; }
        public JobDto Job { get; set; }
        public string Tel { get; set; }
        public int CorporationId { get; set; }
        public CorporationDto Corporation { get; set; }
        public int WorkplaceId { get; set; }
        public WorkplaceDto Workplace { get; set; }

        /// <summary>
        /// Joins Name and LastName with a space; a null part becomes empty, so a null Name gives a
        /// leading space.
        /// </summary>
        public override string ToString()
        {
            return Name + " " + LastName;
        }
    }
}
