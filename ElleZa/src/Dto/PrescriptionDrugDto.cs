/*
 * Serializable prescription line: a drug with its count, two dose parts, usage period and unit,
 * usage, and its own list of notes.
 */
using System;
using System.Collections.Generic;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionDrugDto
    {
        public int Id { get; set; }
        public int PrescriptionId { get; set; }
        public int DrugId { get; set; }
        public DrugDto Drug { get; set; }
        public long Barcode { get; set; }
        public string Name { get; set; }
        public int Piece { get; set; }
        public int Dose1 { get; set; }
        /// <summary>
        /// Dose1 is a whole number while Dose2 is decimal, so only the second part can hold a
        /// fraction such as 0.5.
        /// </summary>
        public decimal Dose2 { get; set; }

        public int UsagePeriod { get; set; }
        public int UsagePeriodUnitId { get; set; }
        public UsagePeriodUnitDto UsagePeriodUnit { get; set; }
        public int? UsageId { get; set; }        //Kullaniim sekli
        public UsageDto Usage { get; set; }        //Kullaniim sekli

        public string UnderRefund { get; set; }        //Ruhsat ek endeksi - karekod sorgulama için
        /// <summary>
        /// No constructor creates this list, so it stays null until it is assigned.
        /// </summary>
        public List<PrescriptionDescriptionDto> PrescriptionDrugDescriptions { get; set; }
    }
}
