/*
 * Serializable person record whose constructor creates Gender up front, so its members can be read
 * without a null check, and whose ToString joins Name and LastName with one space.
 */
using System;

namespace ElleZa.Dto{
    [Serializable]
    public class PersonDto
    {
        public int Id { get; set; }
        /// <summary>
        /// IdentityNumber is nullable, so a person can exist without one.
        /// </summary>
        public long? IdentityNumber { get; set; }
        public string Name { get; set; } //adı
        public string LastName { get; set; } //soyadı
        public int GenderId { get; set; } //cinsiyet
        public GenderDto Gender { get; set; }
        public DateTime DateOfBirth { get; set; } //dogum tarihi

        public override string ToString()
        {
            return Name + " " + LastName;
        }

        public PersonDto()
        {
            Gender = new GenderDto();  
        }
    }
}
