/*
 * NPoco maps this class to the MeritalStatus table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("MeritalStatus")]
    [NPoco.PrimaryKey("Id")]
    public class MeritalStatus : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
