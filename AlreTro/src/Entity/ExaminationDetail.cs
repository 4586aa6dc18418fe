/*
 * Maps the ExaminationDetail table, keyed by Id; each row ties an ExaminationId and an
 * ExaminationParameterId to a value held both as an Id and as text.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("ExaminationDetail")]
    [NPoco.PrimaryKey("Id")]
    public class ExaminationDetail : BaseEntity
    {
        public int Id { get; set; }
        public int ExaminationId { get; set; }
        public int ExaminationParameterId { get; set; }
        public int ExaminationParameterValueId { get; set; }
        public string ExaminationParameterValueText { get; set; }
    }
}
