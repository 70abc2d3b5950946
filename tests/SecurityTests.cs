/*
 * Checks hashing, the round trip of data protection, and the role algebra of ObjectPermission.
 * Union keeps the higher role, intersection keeps the lower one, and subset tests compare roles by
 * rank.
 */
using System;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using Helper;
using Xunit;

namespace Tests
{
    public class SecurityTests
    {
        [Fact]
        public void HashIsSha512OfUtf16Text()
        {
            // Each hash byte is written as two lower-case hex digits so the result can be compared
            // with one fixed string.
            string hex = string.Concat(Security.GetHash("abc").Select(b => b.ToString("x2")));
            Assert.Equal("add8b8154df7a734d2947a981f4e61c5366710d610040e5b54894d1006e89283"
                + "cba082287ed5dd4c25cdaa5af56d24ab9fbedc56897130b0b5f3e50c7f9ee6df", hex);
        }

        [Fact]
        public void ProtectedTextUnprotectsAndOtherBytesGiveEmptyText()
        {
            byte[] secret = Security.Protect("pa$$word");
            // The protected bytes must differ from the plain UTF-16 bytes of the text.
            Assert.NotEqual(Encoding.Unicode.GetBytes("pa$$word"), secret);
            Assert.Equal("pa$$word", Security.Unprotect(secret));
            // Bytes that are not valid protected data give an empty string instead of an
            // exception.
            Assert.Equal("", Security.Unprotect(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void UnionKeepsTheHigherRoleAndIntersectTheLower()
        {
            var guest = new ObjectPermission(UserRoles.Guest);
            var admin = new ObjectPermission(UserRoles.Administrator);

            // Results are cast back to ObjectPermission so their role can be read.
            Assert.Equal(UserRoles.Administrator, ((ObjectPermission)guest.Union(admin)).CurrentRole);
            Assert.Equal(UserRoles.Guest, ((ObjectPermission)admin.Intersect(guest)).CurrentRole);
            // Intersecting with role None yields null rather than an empty permission.
            Assert.Null(admin.Intersect(new ObjectPermission(UserRoles.None)));
            // Guest keeps its role, so Union returns a new object instead of changing its operand.
            Assert.Equal(UserRoles.Guest, guest.CurrentRole);
        }

        [Fact]
        public void LowerRoleIsSubsetOfHigher()
        {
            var user = new ObjectPermission(UserRoles.User);

            Assert.True(user.IsSubsetOf(new ObjectPermission(UserRoles.SystemAdmin)));
            Assert.True(user.IsSubsetOf(new ObjectPermission(UserRoles.User)));
            Assert.False(user.IsSubsetOf(new ObjectPermission(UserRoles.Guest)));
            // Null is never a superset, and a permission of another type throws ArgumentException.
            Assert.False(user.IsSubsetOf(null));
            Assert.Throws<ArgumentException>(() => user.IsSubsetOf(new SecurityPermission(PermissionState.None)));
        }
    }
}
