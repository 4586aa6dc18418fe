/*
 * NPoco maps this class to the Usage table, keyed by Id.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Usage")]
    [NPoco.PrimaryKey("Id")]
    public class Usage : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
