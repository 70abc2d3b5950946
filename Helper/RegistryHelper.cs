using Microsoft.Win32;

namespace Helper
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Keeps the last script in the program's key of the current user, under the value Temp.
        /// </summary>
        public static void StoreTemp(string script)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Dalsalio"))
            {
                key.SetValue("Temp", script);
            }
        }
    }
}
