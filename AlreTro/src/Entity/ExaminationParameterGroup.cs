/*
 * NPoco maps this class to the ExaminationParameterGroup table, keyed by Id, with a Name column.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ExaminationParameterGroup")]
    [NPoco.PrimaryKey("Id")]
    public class ExaminationParameterGroup : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
