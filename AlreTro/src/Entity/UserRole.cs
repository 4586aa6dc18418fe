/*
 * NPoco link row pairing a UserId with a RoleId, with its own Id as key.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("UserRole")]
    [NPoco.PrimaryKey("Id")]
    public class UserRole : BaseEntity
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }
    }
}
