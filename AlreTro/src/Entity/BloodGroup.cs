/*
 * NPoco maps this class to the BloodGroup table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("BloodGroup")]
    [NPoco.PrimaryKey("Id")]
    public class BloodGroup : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
