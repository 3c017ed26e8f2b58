using System;

namespace CallaTia
{
	/// <summary>The administrative rights of a user (User.eRechte, a bit set).</summary>
	[Flags]
	public enum Access
	{
		Keine = 0,
		Benutzerverwaltung = 1,
		Mandanten = 2,
		UserProcessAdmin = 4
	}
}
