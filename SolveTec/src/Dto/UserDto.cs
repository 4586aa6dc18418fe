/*
 * Carries a user account with validation attributes on the required fields, its corporation and
 * certificate, and role ids that UserRoleIdStr flattens into a comma-separated string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SolveTec.Dto
{
    [Serializable]
    public class UserDto
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Adı zorunludur.")]
        public string Name { get; set; }
        [Required(ErrorMessage = "Soyad zorunludur.")]
        public string LastName { get; set; }
        [Required(ErrorMessage = "Email zorunludur.")]
        [EmailAddress(ErrorMessage = "Email geçersiz.")]
        public string Email { get; set; }
        [Required(ErrorMessage = "Şifre zorunludur.")]
        public string Password { get; set; }
        public int CorporationId { get; set; }

        public CorporationDto Corporation { get; set; }

        public UserCertificateDto UserCertificate { get; set; }

        public int[] UserRoleId { get; set; }
        /// <summary>
        /// Appends each id followed by a comma, then drops the last comma: {1, 4, 7} gives "1,4,7".
        /// A null or empty array returns an empty string; the length check keeps Substring from
        /// getting a negative length on an empty array.
        /// </summary>
        public string UserRoleIdStr
        {
            get
            {
                string str = string.Empty;
                if (UserRoleId != null)
                {
                    foreach (int i in UserRoleId)
                    {
                        str += i + ",";
                    }
                    if (str.Length > 0)
                        str = str.Substring(0, str.Length - 1);
                }

                return str;
            }
        }

        public override string ToString()
        {
            return Name+" "+LastName; 
        }
    }
}
