/*
 * NPoco row of the User table keyed by Id; UserRole rows refer to it through UserId, and
 * CorporationId also appears on Workplace.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("User")]
    [NPoco.PrimaryKey("Id")]
    public class User : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public int CorporationId { get; set; }
    }
}
