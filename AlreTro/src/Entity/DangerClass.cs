/*
 * NPoco maps this class to the DangerClass table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("DangerClass")]
    [NPoco.PrimaryKey("Id")]
    public class DangerClass : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
