namespace SolveTec
{
    /// <summary>Ids of the PrescriptionSubType rows.</summary>
    public enum PrescriptionSubTypeEnum
    {
        Normal = 1
    }
}
