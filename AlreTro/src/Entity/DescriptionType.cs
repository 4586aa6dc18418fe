/*
 * NPoco maps this class to the DescriptionType table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("DescriptionType")]
    [NPoco.PrimaryKey("Id")]
    public class DescriptionType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
