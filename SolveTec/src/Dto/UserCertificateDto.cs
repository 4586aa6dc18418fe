/*
 * Records a user's certificate and registration numbers with their dates, linked by UserId;
 * Serializable like UserDto, which embeds it.
 */
using System;

namespace SolveTec.Dto
{
    [Serializable]
    public class UserCertificateDto
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime CertificateDate { get; set; }
        public string CertificateNumber { get; set; }
        public DateTime CertificateRegistrationDate { get; set; }
        public string CertificateRegistrationNumber { get; set; }
        public DateTime WorkplaceMedicalCertificateDate { get; set; }
        public string WorkplaceMedicalCertificateNumber { get; set; }
       
    }
}
