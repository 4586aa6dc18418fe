/*
 * Two ingredient kinds numbered from 1: local is 1 and abroad is 2.
 */
namespace ElleZa.Enum{
    public enum EActiveIngredientType
    {
        LocalDrugActiveIngredient =1  ,
        AbroadDrugActiveIngredient  ,

    }
}
