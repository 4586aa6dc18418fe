/*
 * Maps the ExaminationParameter table, keyed by Id: a named parameter that carries a group Id and
 * a type Id.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ExaminationParameter")]
    [NPoco.PrimaryKey("Id")]
    public class ExaminationParameter : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ExaminationParameterGroupId { get; set; }
        public int ExaminationParameterTypeId { get; set; }
    }
}
