using System;
using FiBuModul;
using GeschäftspartnerModul;

namespace VerkaufsModul
{
	/// <summary>Rules of sales order processing.</summary>
	public static class Auftragsbearbeitung
	{
		/// <summary>
		/// The tax key of a sales line: the one given (of the kind given), else the tenant's
		/// standard sales key.
		/// </summary>
		public static Steuerschlüssel SteuerschlüsselPosition(Steuerschlüssel schlüssel, Geschäftspartner gp, DateTime datum, SchlüsselArt art)
		{
			if (schlüssel != null && schlüssel.ID > 0)
				return schlüssel;
			return Steuerschlüssel.GetStandardSchlüsselVK(Benutzerverwaltung.User.Current);
		}
	}
}
