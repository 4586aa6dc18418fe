/*
 * UtilityOperationBL passes UserName and Password on every service call and copies FacilityCode
 * and DoctorIdentityNumber into each request.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class SgkUserDto
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PinCode { get; set; }
        public int FacilityCode { get; set; }
        public long DoctorIdentityNumber { get; set; }
        public bool IsTest { get; set; }
    }
}
