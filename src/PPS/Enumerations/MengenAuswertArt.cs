/*
 * Defines four named quantity-evaluation kinds as static EnumWrapper instances, each pairing an
 * integer id from 0 to 3 with a display text. GetValues and GetByID cast the base class lookups to
 * this type.
 */
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;

using Fenvito.Globalization;

namespace PPS.Enumerations
{
	public class MengenAuswertArt : EnumWrapper
	{
		public static MengenAuswertArt StrukturStückliste = new MengenAuswertArt(0, "Strukturstückliste");
		public static MengenAuswertArt MengenStückliste = new MengenAuswertArt(1, "Mengenstückliste");
		public static MengenAuswertArt LagerÜbersicht = new MengenAuswertArt(2, "Lagerübersicht");
		public static MengenAuswertArt LagerStrukturÜbersicht = new MengenAuswertArt(3, "Lagerstrukturübersicht");

		/// <summary>
		/// The constructor is public, so callers can create instances beyond the four static ones.
		/// </summary>
		public MengenAuswertArt(int val, string bez) : base(val, bez) {}

		public static MengenAuswertArt[] GetValues()
		{
			return (MengenAuswertArt[])EnumWrapper.GetValues(typeof(MengenAuswertArt));
		}

		public static MengenAuswertArt GetByID(int val)
		{
			return (MengenAuswertArt)EnumWrapper.GetByID(typeof(MengenAuswertArt), val);
		}
	}
}
