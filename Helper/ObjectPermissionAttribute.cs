using System;
using System.Security;
using System.Security.Permissions;

namespace Helper
{
    /// <summary>
    /// Declares the role a class or member requires, as an ObjectPermission.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public sealed class ObjectPermissionAttribute : CodeAccessSecurityAttribute
    {
        public ObjectPermissionAttribute(SecurityAction action) : base(action)
        {
        }

        public UserRoles RequiredPermissionAccess { get; set; }

        public override IPermission CreatePermission()
        {
            return new ObjectPermission(RequiredPermissionAccess);
        }
    }
}
