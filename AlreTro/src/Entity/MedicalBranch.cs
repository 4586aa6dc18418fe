/*
 * NPoco mapping of the MedicalBranch table: one row per Id with its code and name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("MedicalBranch")]
    [NPoco.PrimaryKey("Id")]
    public class MedicalBranch : BaseEntity
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
