/*
 * NPoco maps this class to the Gender table, keyed by Id.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Gender")]
    [NPoco.PrimaryKey("Id")]
    public class Gender : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
