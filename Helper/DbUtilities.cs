/*
 * Returns the boolean result of one DataAccessHelper non-query call.
 */
namespace Helper
{
    public class DbUtilities
    {
        public static bool ValidateWindowsUser()
        {
            return DataAccessHelper.ExecuteNonQuery("");
        }
    }
}
