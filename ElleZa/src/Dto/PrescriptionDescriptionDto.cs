/*
 * Serializable note tied to a prescription and to a prescription drug by id, with its type held
 * both as an Id and as an object.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionDescriptionDto
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public int PrescriptionDrugId { get; set; }
        public int DescriptionTypeId { get; set; }
        public DescriptionTypeDto DescriptionType { get; set; }
        public string Description { get; set; }
    }
}
