using Helper.Properties;
namespace Helper
{
    public class DbUtilities
    {
        /// <summary>
        /// Returns the result of running an empty command through DataAccessHelper.
        /// </summary>
        public static bool ValidateWindowsUser()
        {
            var state = DataAccessHelper.ExecuteNonQuery("");
            return state;
        }
    }
}
