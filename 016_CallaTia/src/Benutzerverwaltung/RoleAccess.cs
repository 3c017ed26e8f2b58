namespace Benutzerverwaltung
{
	/// <summary>The ways a right can be used (User.RolePermission).</summary>
	public enum RoleAccess
	{
		Read,
		AddNew
	}
}
