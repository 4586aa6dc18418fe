/*
 * NPoco maps this class to the ExaminationParameterValue table, keyed by Id, with a Name column.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ExaminationParameterValue")]
    [NPoco.PrimaryKey("Id")]
    public class ExaminationParameterValue : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
