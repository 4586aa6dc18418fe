/*
 * Joins a UserId to a RoleId; Role holds the RoleDto object and stays null until set.
 */
namespace SolveTec.Dto
{
    public class UserRoleDto
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public RoleDto Role { get; set; }
    }
}
