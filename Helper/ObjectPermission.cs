/*
 * Controls access to application objects as a code-access permission keyed on a UserRoles value,
 * where a higher numeric value grants more access. Demand compares that required role with the
 * current user's role, which it reads from the application object. IsSubsetOf, Intersect and Union
 * compare or combine two roles numerically, and the last two return shallow clones that carry the
 * resulting role. The XML form records only the class name and a securable object name, not the
 * role.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Windows;

namespace Helper
{
    [Serializable]
    public sealed class ObjectPermission : CodeAccessPermission, IUnrestrictedPermission, ICloneable
    {
        //We want to control the permissions of objects within the application.
        //This security class allows you to set permissions on these objects depending
        //on the user's role.
        private UserRoles currPerm;
        private string securableObjectName = "";        

        /// <summary>
        /// The only usable constructor; the role given here is the minimum a user needs to pass
        /// Demand.
        /// </summary>
        public ObjectPermission(UserRoles currentPermissionAccess)
        {
            currPerm = currentPermissionAccess;
        }

        /// <summary>
        /// Always throws, so instances can only be built from a role.
        /// </summary>
        public ObjectPermission(PermissionState state)
        {
            throw new ArgumentException("Invalid permission state.");
        }
        public UserRoles CurrentRole
        {
            get {return currPerm;}
            set{currPerm=value;}
        }
        public override string ToString()
        {
            return ToXml().ToString();
        }
        /// <summary>
        /// Copies every field through MemberwiseClone, including the securable object name, and
        /// then replaces only the role.
        /// </summary>
        private ObjectPermission Clone(UserRoles currState)
        {
            ObjectPermission op = (ObjectPermission)Clone();
            op.CurrentRole = currState;
            return op;
        }
        public void Demand()
        {
            // Application.Current must implement IApp, or this cast throws InvalidCastException.
            int currUserRoleVal = (int)((IApp)Application.Current).CurrentUserRole;
            int thisRoleVal = (int)this.currPerm;

            // A user passes when their role's value is equal to or above the required one; for
            // example, user 2 against required 3 throws.
            if (currUserRoleVal < thisRoleVal)
            {
                 throw new SecurityException();
            }
            
        }
        public override IPermission Copy()
        {
            return (IPermission)Clone();
        }
        public bool IsUnrestricted()
        {
            //Not using this wildcard.
            return false;
        }
        private ObjectPermission VerifyTypeMatch(IPermission target)
        {
            if (this.GetType() != target.GetType())
                throw new ArgumentException(string.Format("target must be of the {0} type", this.GetType().FullName));

            return (ObjectPermission)target;
        }
        public override bool IsSubsetOf(IPermission target)
        {
            if (target == null)
                return false;

            try
            {
                ObjectPermission that = this.VerifyTypeMatch(target);
                // This permission is a subset when its required role is no higher than the
                // target's.
                return (this.currPerm <= that.CurrentRole);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException(string.Format("Argument_WrongType", this.GetType().FullName));
            }
        }
        public override IPermission Intersect(IPermission target)
        {
            if (target == null)
                return null;

            ObjectPermission that = this.VerifyTypeMatch(target);

            // Keeps the lower role; for example, values 3 and 1 give 1, and a result of None means
            // no common access, so null is returned.
            UserRoles min = (UserRoles)Math.Min((int)this.CurrentRole, (int)that.CurrentRole);
            if (min == UserRoles.None)
                return null;

            return this.Clone(min);
        }
        public override IPermission Union(IPermission target)
        {
            if (target == null)
                return this.Copy();

            ObjectPermission that = this.VerifyTypeMatch(target);

            // Keeps the higher role, so the union grants whatever either permission grants.
            return this.Clone((UserRoles)Math.Max((int)this.CurrentRole, (int)that.CurrentRole));
        }
        /// <summary>
        /// Reads only the Name attribute, so the role set at construction is left as it was.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            securableObjectName = e.Attribute("Name");
        }
        /// <summary>
        /// A null name leaves out the Name attribute; the empty default is still written.
        /// </summary>
        public override SecurityElement ToXml()
        {
            SecurityElement securityElement = new SecurityElement("IPermission");
            String typeName = typeof(ObjectPermission).AssemblyQualifiedName;
            securityElement.AddAttribute("Class", typeName);

            if (securableObjectName != null)
                securityElement.AddAttribute("Name", securableObjectName);

            return securityElement;
        }
        /// <summary>
        /// A shallow copy: both fields are copied as they stand.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
