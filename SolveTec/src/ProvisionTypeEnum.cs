namespace SolveTec
{
    /// <summary>Ids of the ProvisionType rows.</summary>
    public enum ProvisionTypeEnum
    {
        Ilk = 1
    }
}
