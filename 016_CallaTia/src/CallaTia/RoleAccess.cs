using System;

namespace CallaTia
{
	/// <summary>What a role allows (UserRolle.eZugriff, a bit set).</summary>
	[Flags]
	public enum RoleAccess
	{
		Read = 1,
		Edit = 2,
		Insert = 4,
		Delete = 8,
		Exec = 16,
		Office = 32,
		Kopieren_Einrichten = 64,
		Full = Read | Edit | Insert | Delete | Exec | Office | Kopieren_Einrichten
	}
}
