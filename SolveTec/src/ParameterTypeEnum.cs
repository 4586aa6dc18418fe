namespace SolveTec
{
    /// <summary>Ids of the ParameterType rows: the corporation's SGK and doctor settings.</summary>
    public enum ParameterTypeEnum
    {
        FacilityCode = 1,
        DoctorIdentityNumber,
        DoctorMedicalBranchCode,
        DoctorCertificateCode,
        UserName,
        Password,
        PinCode,
        IsTest
    }
}
