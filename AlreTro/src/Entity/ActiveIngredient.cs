/*
 * NPoco row of the ActiveIngredient table keyed by Id; UtilityOperationBL.SaveActiveIngredientList
 * finds existing rows by Code and rewrites only Name, ContentAmount and Formula.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ActiveIngredient")]
    [NPoco.PrimaryKey("Id")]
    public class ActiveIngredient : BaseEntity
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string ContentAmount { get; set; }
        public string Formula { get; set; }
        public int ActiveIngredientTypeId { get; set; }
    }
}
