/*
 * NPoco maps this class to the ExaminationParameterType table, keyed by Id, with a Name column.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ExaminationParameterType")]
    [NPoco.PrimaryKey("Id")]
    public class ExaminationParameterType : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
