/*
 * Carries a corporation's workplace with contact details and a danger class; Name and Email are
 * checked by data annotations.
 */
using System.ComponentModel.DataAnnotations;

namespace SolveTec.Dto
{
    public class WorkplaceDto
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "İşyeri adı zorunludur.")]
        public string Name { get; set; }
        public string SgkNumber { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// EmailAddress accepts null, so Required is what rejects a missing email; a present value
        /// must also pass the format check.
        /// </summary>
        [Required(ErrorMessage = "E-Posta zorunludur.")]
        [EmailAddress(ErrorMessage = "E-Posta geçersiz.")]
        public string Email { get; set; }
        public string Address { get; set; }
        public int CorporationId { get; set; }

        public int DangerClassId { get; set; }
        public DangerClassDto DangerClass { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
