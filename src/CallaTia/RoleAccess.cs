namespace CallaTia
{
	/// <summary>The kinds of access a role right grants on a mask's records.</summary>
	public enum RoleAccess
	{
		View,
		Update,
		RW = Update,
		/// <summary>Any access level: asks only whether the role is held.</summary>
		None,
		New,
		Delete,
		// Further names the callers use:
		Read = View,
		Write = Update,
		Create = New,
		AddNew = New,
		Edit = Update,
		Insert = New,
		Exec = Delete + 1,
		Office,
		Kopieren_Einrichten,
		Full,
		/// <summary>Asks whether the user holds no access under the code.</summary>
		NoAccess,
		Change = Update,
		/// <summary>May confirm (e.g. close machine messages).</summary>
		Confirmable = NoAccess + 1,
		ReadOnly = View,
		Lesen = View,
		Keine = None,
		Vollzugriff = Full
	}
}
