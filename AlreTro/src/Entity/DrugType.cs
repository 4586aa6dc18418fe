/*
 * NPoco maps this class to the DrugType table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("DrugType")]
    [NPoco.PrimaryKey("Id")]
    public class DrugType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
