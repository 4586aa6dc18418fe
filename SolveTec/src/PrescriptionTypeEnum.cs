namespace SolveTec
{
    /// <summary>Ids of the PrescriptionType rows.</summary>
    public enum PrescriptionTypeEnum
    {
        Ilac = 1
    }
}
