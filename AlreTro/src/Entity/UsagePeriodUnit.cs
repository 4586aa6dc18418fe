/*
 * NPoco maps this class to the UsagePeriodUnit table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("UsagePeriodUnit")]
    [NPoco.PrimaryKey("Id")]
    public class UsagePeriodUnit : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
