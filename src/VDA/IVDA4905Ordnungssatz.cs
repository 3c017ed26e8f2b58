using System;
using System.Collections.Generic;

namespace VDA
{
	/// <summary>One call-off (record 512 with its following records) of a VDA 4905 file.</summary>
	public interface IVDA4905Ordnungssatz
	{
		ArtikelModul.Artikel Artikel { get; set; }
		string WerkAbSt { get; }
		string WerkKunde { get; }
		string ZeichenKunde { get; }
		string LagerKunde { get; }
		string Abladestelle { get; }
		string MatNr { get; }
		ulong AuftrNr { get; }
		List<IVDAabrufdatum> Liefertermine { get; }
		int AbrufnummerNeu { get; }
		int AbrufnummerAlt { get; }
		DateTime AbrufdatumNeu { get; }
		DateTime AbrufdatumAlt { get; }
		int AbrufnummerAltLautDB { get; }
		DateTime AbrufdatumAltLautDB { get; }
		string Text { get; }
		VDAverwendungsschlüssel Verwendungsschlüssel { get; }
		VDAanlieferungsIntervall AnlieferungsIntervall { get; }
		WindowsControlLibrary.Einheit Einheit { get; }
		bool Importieren { get; set; }
		string Meldung { get; set; }
		FiBuModul.Steuerschlüssel Steuerschlüssel { get; }
		/// <summary>Tax keys of the call-off by kind of key (first one wins).</summary>
		List<KeyValuePair<FiBuModul.SchlüsselArt, VDAsteuerschlüssel>> Steuerschlüsselliste { get; }
	}
}
