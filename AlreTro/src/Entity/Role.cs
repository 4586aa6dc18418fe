/*
 * NPoco maps this class to the Role table, keyed by Id.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Role")]
    [NPoco.PrimaryKey("Id")]
    public class Role : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
