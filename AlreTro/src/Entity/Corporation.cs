/*
 * NPoco maps this class to the Corporation table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Corporation")]
    [NPoco.PrimaryKey("Id")]
    public class Corporation : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
