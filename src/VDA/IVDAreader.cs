/*
 * A loaded VDA delivery call-off file. LoadFile and LoadString read the file and return a string;
 * IsOK gives a bool, and Meldungen fills a message string by ref and returns a bool. The call-offs
 * are offered as the list Daten and in two keyed forms, by string and by UInt64 order number.
 * CreateImport returns the IVDA4905import that turns them into customer orders.
 */
using System;
using System.Collections.Generic;

namespace VDA
{
	/// <summary>
	/// A loaded VDA delivery call-off file: its header data, its call-off records and the
	/// steps of its import.
	/// </summary>
	public interface IVDAreader
	{
		SortedList<string, GeschäftspartnerModul.AnsprechpartnerContainer> AnsprechpartnerListe { get; }
		string Kundennummer { get; }
		int KundenID { get; }
		string Lieferantennummer { get; }
		int ÜbertragungsnummerNeu { get; }
		DateTime ÜbertragungsdatumNeu { get; }
		int ÜbertragungsnummerAlt { get; }
		DateTime ÜbertragungsdatumAltLautDB { get; }
		int ÜbertragungsnummerAltLautDB { get; }
		List<IVDA4905Ordnungssatz> Daten { get; }
		SortedList<string, List<IVDA4905Ordnungssatz>> DatenOriginalReihenfolge { get; }
		SortedList<UInt64, List<IVDA4905Ordnungssatz>> DatenSortiertNachAuftrag { get; }
		string Importmeldungen { get; set; }
		bool IsOK { get; }
		List<IVDAabrufdatum> Unsortiert();
		List<IVDAabrufdatum> SortiertNach(VDAsortierung sortierung, bool aufsteigend, List<IVDAabrufdatum> alteSortierung);
		IVDA4905import CreateImport();
		string LoadFile(string filename);
		string LoadString(string text);
		void ArtikelDatenLaden(int kundenid);
		void SpeichereDFÜnummer();
		int FindeGPbyNummer();
		bool SpeichereGPnummer();
		bool Meldungen(ref string messages);
	}
}
