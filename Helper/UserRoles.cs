/*
 * Defines user roles as integers 0 to 4; unset values default to None.
 */
namespace Helper
{
    #region UserRoles enumerator
    public enum UserRoles
    {
        None = 0,
        Guest = 1,
        User = 2,
        Administrator = 3,
        SystemAdmin = 4,
    }
    #endregion

}
