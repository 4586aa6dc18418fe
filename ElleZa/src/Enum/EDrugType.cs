/*
 * Drug categories numbered 1 to 14, with each local kind directly followed by its abroad twin, so
 * local values are odd and abroad values even.
 */
namespace ElleZa.Enum{
    public enum EDrugType
    {
        ActiveDrug = 1,
        ActiveAbroadDrug,
        GreenPrescriptionDrug,
        GreenPrescriptionAbroadDrug,
        NormalPrescriptionDrug,
        NormalPrescriptionAbroadDrug,
        OrangePrescriptionDrug,
        OrangePrescriptionAbroadDrug,
        PurplePrescriptionDrug,
        PurplePrescriptionAbroadDrug,
        RedPrescriptionDrug,
        RedPrescriptionAbroadDrug,
        PassiveDrug,
        PassiveAbroadDrug
    }
}
