/*
 * NPoco maps this class to the ProvisionType table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ProvisionType")]
    [NPoco.PrimaryKey("Id")]
    public class ProvisionType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
