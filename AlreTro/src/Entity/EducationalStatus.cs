/*
 * NPoco maps this class to the EducationalStatus table, keyed by Id, with a Name.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("EducationalStatus")]
    [NPoco.PrimaryKey("Id")]
    public class EducationalStatus : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
