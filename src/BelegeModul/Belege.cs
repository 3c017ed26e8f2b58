using System;
using Benutzerverwaltung;
using GeschäftspartnerModul;

namespace BelegeModul
{
	/// <summary>Loading documents and choosing their defaults.</summary>
	public static class Belege
	{
		/// <summary>Decimal places of a unit price.</summary>
		public static int AnzahlEinzelpreisNKS = 2;

		/// <summary>
		/// The contact person a new document of this kind is addressed to: the partner's default
		/// contact, else its first one, else null.
		/// </summary>
		public static Ansprechpartner AnspVorauswahl(BelegTyp typ, Geschäftspartner gp)
		{
			Ansprechpartner erster = null;
			foreach (Ansprechpartner a in gp.Ansprechpartner)
			{
				if (a.Standard)
					return a;
				if (erster == null)
					erster = a;
			}
			return erster;
		}

		/// <summary>The preselected contact (as above); <paramref name="nachfragen"/>: ask among several (nothing is asked here).</summary>
		public static Ansprechpartner AnspVorauswahl(BelegTyp typ, Geschäftspartner gp, bool nachfragen)
		{
			return AnspVorauswahl(typ, gp);
		}

		/// <summary>
		/// The text of this kind (article short or long text) to print for the partner and contact:
		/// the article's text (its default text: the languages are not told apart here).
		/// </summary>
		public static string SprachTextHolen(string textArt, WindowsControlLibrary.MehrsprachenText text, Geschäftspartner gp, Ansprechpartner ansprechpartner)
		{
			return text == null ? "" : text.DefaultText;
		}

		/// <summary>Checks the line's serial numbers against its stock bookings (a line books no stock here: see LagerBebuchen).</summary>
		public static void SerialTest(BasisArtikelPosition position)
		{
		}

		/// <summary>Numbers the document's article lines 1, 2, … in their order (stored with the lines).</summary>
		public static void PositionenNeuNummerieren(IBeleg beleg, PosNummerierungsOptionen optionen)
		{
			int n = 0;
			foreach (IPosition p in beleg.Positionen)
				if (p is IArtikelPosition)
					((IArtikelPosition)p).BelegPosition = ++n;
		}

		/// <summary>The document with this key (einkaufbeleg.BelegID).</summary>
		public static IBeleg BelegLaden(User user, int belegID)
		{
			return new Beleg_aus_DB(user, belegID);
		}

		/// <summary>A new, empty document of this kind (stored at once).</summary>
		public static IBeleg BelegErzeugen(User user, BelegTyp typ)
		{
			return new Beleg_aus_DB(user, typ);
		}
	}
}
