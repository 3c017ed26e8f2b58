namespace CallaTia
{
	/// <summary>The kinds of access a role right grants on a mask's records.</summary>
	public enum RoleAccess
	{
		View,
		Update,
		RW = Update
	}
}
