/*
 * Checks that a read right stored for the user in the tenant's UserRecht table allows reading F7
 * but not writing it, and that RolePermissionEx throws SecurityException wherever RolePermission
 * returns false.
 */
using System.Security;
using CallaTia;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The user's rights from the tenant's table UserRecht (CallaTia, Benutzerverwaltung.User).</summary>
	public class BenutzerverwaltungTests
	{
		[Fact]
		public void LeserechtErlaubtLesenAberNichtSchreiben_OhneRechtVerweigert()
		{
			var user = Datenbank.User;
			// The right is written straight into the tenant database before any permission check.
			Datenbank.Sql("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (" + user.ID + ",'F7'," + (int)RoleAccess.Read + ");", Datenbank.Tenant);

			Assert.True(user.RolePermission("F7", RoleAccess.Read));
			Assert.False(user.RolePermission("F7", RoleAccess.Write));
			Assert.Throws<SecurityException>(() => user.RolePermissionEx("F7", RoleAccess.Write));
			// No row is written for F8 here.
			Assert.False(user.RolePermission("F8", RoleAccess.Read));
			Assert.Throws<SecurityException>(() => user.RolePermissionEx("F8", RoleAccess.Read));
		}
	}
}
