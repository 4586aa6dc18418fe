/*
 * Maps the Job table, keyed by Id, with a Name, a ParentJobId, and the integers SkrsCode and
 * IskurCode.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Job")]
    [NPoco.PrimaryKey("Id")]
    public class Job : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentJobId { get; set; }
        public int SkrsCode { get; set; }
        public int IskurCode { get; set; }
    }
}
