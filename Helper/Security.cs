using System;
using System.Text;
using System.Security.Principal;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Management;

namespace Helper
{
    /// <summary>
    /// Provides encryption and decryption features for the application.  
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Generates a binary hash of the targeted string.
        /// </summary>
        /// <param name="targetString">The string to be hashed.</param>
        /// <returns>A binary array of the hashed string.</returns>
        public static byte[] GetHash(string targetString)
        {
            // Text is encoded as UTF-16 before hashing, so a UTF-8 hash of the same text would not
            // match. SHA-512 always returns 64 bytes.
            byte[] byteData = System.Text.Encoding.Unicode.GetBytes(targetString);
            SHA512 shaM = new SHA512Managed();
            return shaM.ComputeHash(byteData);
        }
        /// <summary>
        /// Unencrypts data for the current user only.
        /// </summary>
        /// <param name="data">The current encrypted data.</param>
        /// <returns>The unencrypted string.</returns>
        public static String Unprotect(byte[] data)
        {
            
            // Any failure, such as data protected by another user or corrupted bytes, returns an
            // empty string instead of throwing.
            try
            {
                return BytesToString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
            }
            catch 
            {
                return "";
            }
            
        }
        private static byte[] StringToBytes(string original)
        {
            // This must use the same encoding as BytesToString so Protect and Unprotect
            // round-trip.
            return System.Text.Encoding.Unicode.GetBytes(original);
        }
        private static string BytesToString(byte[] bytes)
        {
            return System.Text.Encoding.Unicode.GetString(bytes);
        }
       /// <summary>
        /// Encrypts a string for the current user only.
        /// </summary>
        /// <param name="data">The regular string to be encrypted.</param>
        /// <returns>A encrypted array of bytes.</returns>
        public static byte[] Protect(string data)
        {
            // Encoding runs outside the try, so a null string throws ArgumentNullException, while
            // a protection failure returns null.
            byte[] byteData = StringToBytes(data);
            try
            {
                // CurrentUser scope means only the same Windows user can decrypt the result.
                return ProtectedData.Protect(byteData, null, DataProtectionScope.CurrentUser);
            }
            catch 
            {
                return null;
            }
        }
    }
    public enum DatabaseObjectTypes
    {
        Database,
        Table,
        Schema,
        Role,
        Function,
        Procedure,
        Login,
        User
    }
}
