/*
 * Holds one vehicle reminder row and maps it to and from the Fahrzeugerinnerung table for its base
 * class. CreateEntityParameter names the table and entity, GetSaveFields turns the public fields
 * into column parameters for saving, and LoadFields fills the same fields back from a data reader.
 * ValidateBeforeSave adds no checks, so every field value is saved as it stands.
 */
using Fenvito.Base;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Vehicle reminder, due either by date or by mileage; persistence is handled by
	/// FenvitoDatenklasse through the hooks below.
	/// </summary>
	public class Erinnerung  : FenvitoDatenklasse
	{
		public int fahrzeugID;
		public FenvitoDate datum;
		public decimal kmStand;
		public int anzeigen;
		public int art;
		public string erinnerung = "";

		private FahrzeugerinnerungTable table = Tables.Fahrzeugerinnerung;

		#region Konstruktoren

		public Erinnerung(IDatensatz parent) : base(parent)
		{		
		}

		public Erinnerung(IDatensatz parent, int id) : base(parent, id)
		{
		}

		#endregion Konstruktoren

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Fahrzeugerinnerung;
			parms.EntityBezeichnung = "Erinnerung";
			parms.EntityGeschlecht = Geschlecht.Weiblich;
		}

		/// <summary>
		/// Each field is paired with its column here; LoadFields reads the same six columns back,
		/// so a field added in one place must also be handled in the other.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[]
			{
				new Parameter(table.aErinnerung, erinnerung),
				new Parameter(table.dateErinnerungsdatum, datum),
				new Parameter(table.fpKmStand, kmStand),
				new Parameter(table.eAnzeigen, anzeigen),
				new Parameter(table.FahrzeugID, fahrzeugID),
				new Parameter(table.eArt, art)
			};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			fahrzeugID = rd.GetInt32(table.FahrzeugID.ColumnName);
			erinnerung = rd.GetString(table.aErinnerung.ColumnName);
			datum = rd.GetFenvitoDate(table.dateErinnerungsdatum.ColumnName);
			kmStand = rd.GetDecimal(table.fpKmStand.ColumnName);
			// anzeigen and art are read as 16-bit values and widened to int, while GetSaveFields
			// writes them back as int.
			anzeigen = rd.GetInt16(table.eAnzeigen.ColumnName);
			art = rd.GetInt16(table.eArt.ColumnName);
		}

		protected override void ValidateBeforeSave()
		{
		}
	}
}
