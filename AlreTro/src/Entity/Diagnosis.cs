/*
 * NPoco row of the Diagnosis table, keyed by Id, holding a code and a name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Diagnosis")]
    [NPoco.PrimaryKey("Id")]
    public class Diagnosis : BaseEntity
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
