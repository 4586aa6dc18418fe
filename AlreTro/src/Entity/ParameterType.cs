/*
 * NPoco mapping of the ParameterType table, where each Id carries only a name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ParameterType")]
    [NPoco.PrimaryKey("Id")]
    public class ParameterType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
