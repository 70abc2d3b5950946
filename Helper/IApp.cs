/*
 * Implemented by the application object, so ObjectPermission.Demand can read the current user's
 * role.
 */
namespace Helper
{
    public interface IApp
    {

        UserRoles CurrentUserRole { get; }
    }
}
