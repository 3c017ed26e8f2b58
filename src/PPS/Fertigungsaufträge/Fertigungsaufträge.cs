using System.Data.OleDb;
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Planung.Technologien;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Describes one sub-position of a production order; the constructor sets the three strings to
	/// empty so callers never see null, while Typ stays null until assigned.
	/// </summary>
	public class Unterpositionen
	{
		private PosTyp typ;

		private string nummer;
		private string bezeichnung;
		private string posnr;

		public Unterpositionen()
		{
			this.nummer="";
			this.bezeichnung="";
			this.posnr="";
		}

		public PosTyp Typ {get{return typ;} set{typ = value;}}
		public string Nummer {get{return nummer;} set{nummer=value;}}
		public string Bezeichnung {get{return bezeichnung;} set{bezeichnung=value;}}
		public string PosNr {get{return posnr;} set{posnr = value;}}
	}

	/// <summary>
	/// Zur Berechnung der Fortschrittsanzeige. Soll- und Gut-Menge werden in der Klasse FertigungsAuftrag bestimmt
	/// und in diesem class-Material übergeben.
	/// </summary>
	internal class FASollUndGutmenge
	{
		internal int AuftragID;
		internal WertEinheit Sollmenge;
		internal WertEinheit Gutmenge;

		/// <summary>
		/// Prozentualer Wert der Rückmeldungsmenge im Verhältnis zur FA-Menge. Ist die Rückmeldung / Bestätigung
		/// größer als die FA-Menge liegt der max. Wert jedoch bei 100.
		/// </summary>
		internal decimal FertigZu
		{
			get
			{
				// With no good quantity, no target quantity or a target of zero, progress is
				// reported as complete instead of dividing by zero.
				if(Gutmenge==null || Sollmenge==null || Sollmenge.Wert==0)
				{
					// keine Fortschrittsanzeige --> voll "fertig"
					return 100;
				}

				// 1. Basiseinheiten synchronisieren
				WertEinheit mRm = Gutmenge / Sollmenge;
				// The quotient is scaled to percent, e.g. 30 good of 120 target gives 0.25 * 100 =
				// 25. The result is capped at 100, so 150 of 120 gives 100.
				decimal prozent = mRm.Wert*100;
				return prozent > 100 ? 100 : prozent;
			}
		}

	}//ENDE internal class FASollUndGutmenge

	#region PosTyp

	/// <summary>
	/// Fixed set of sub-position kinds; the private constructor means only the five static
	/// instances exist, and GetByID maps a stored integer back to one of them.
	/// </summary>
	public class PosTyp : EnumWrapper
	{
		public static PosTyp Arbeitsgang = new PosTyp(1,"Arbeitsgang");
		public static PosTyp Technologie = new PosTyp(2,"Technologie");
		public static PosTyp Material = new PosTyp(3,"Material");
		public static PosTyp Ressourcen = new PosTyp(4,"Ressourcen");
		public static PosTyp Fremdleistung = new PosTyp(5,"Fremdleistung");

		private PosTyp(int val, string bez):base(val, bez)
		{}

		public static PosTyp[] GetValues()
		{
			return (PosTyp[])EnumWrapper.GetValues(typeof(PosTyp));
		}

		public static PosTyp GetByID(int val)
		{
			return (PosTyp)EnumWrapper.GetByID(typeof(PosTyp), val);
		}
	}

	#endregion
}
