namespace SolveTec
{
    /// <summary>Ids of the PrescriptionStatus rows (1 to 3 as ElleZa's EPrescriptionStatus).</summary>
    public enum PrescriptionStatusEnum
    {
        Ilaclandi = 4
    }
}
