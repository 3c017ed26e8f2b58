/*
 * Helper types for work operations: a record for one technology that uses an operation, which
 * flattens into a four-column table row, and an enum-like class of three fixed execution kinds
 * looked up through EnumWrapper.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using PPS.Stammdaten;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	internal class VerwendetInTechnologieEntry
	{
		internal string TechnologieNummer;
		internal string TechnologieBezeichnung;
		internal string Position;
		internal string Baugruppenpfad = "";
		internal int TechnologieID;
		internal int LetzteOberTechnologieID;

		internal string[] ToStringArray()
		{
			// Column order is number, name, position, then assembly path; the path stays empty
			// unless it is set.
			string[] zeile = new string[4];
			zeile[0] = TechnologieNummer;
			zeile[1] = TechnologieBezeichnung;
			zeile[2] = Position;
			zeile[3] = Baugruppenpfad;
			return zeile;
		}
	}

	public class DurchführungenArt : EnumWrapper
	{
		private DurchführungenArt(int val, string bez) : base(val, bez){}
		public static DurchführungenArt[] GetValues()
		{ return (DurchführungenArt[]) EnumWrapper.GetValues(typeof(DurchführungenArt)); }
		
		public static DurchführungenArt GetByID(int val)
		{ return (DurchführungenArt) EnumWrapper.GetByID(typeof(DurchführungenArt),val); }
		
		/// <summary>
		/// Value 0 covers both the variable and the fix kind.
		/// </summary>
		public static DurchführungenArt Beliebig = new DurchführungenArt(0,"variabel / fix");
		public static DurchführungenArt Variabel = new DurchführungenArt(1,"variabel");
		public static DurchführungenArt Fix = new DurchführungenArt(2,"fix");
	}
}
