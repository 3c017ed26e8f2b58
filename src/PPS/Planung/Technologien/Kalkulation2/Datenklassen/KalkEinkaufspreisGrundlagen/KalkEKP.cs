/*
 * Holds one purchase-price entry for a calculation quantity tier: supplier text, price, delivery
 * time and optional links to batch-group, material and outsourced-work bases and a catalogue
 * article. It overrides the FenvitoDatenklasse hooks that name the Kalkekp table, list the columns
 * to save and read a row back, so GetSaveFields and LoadFields must stay in step column by column.
 */
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Base;
using Fenvito.Globalization;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen
{
	/// <summary>
	/// Datenklasse Kalkulationseinkaufspreise (Fremdleistungs-, Batchgruppen- und Materialkalkulation).
	/// </summary>
	public class KalkEKP : FenvitoDatenklasse
	{
		#region Felder
		/// <summary>
		/// Only kalkMengenStaffelID is saved and read as a plain int; the other four IDs go through
		/// the nullsafe helpers on both paths.
		/// </summary>
		private int			kalkMengenStaffelID,
							kalkBGGundlagenID,
							kalkMatGrundlagenID,
							kalkFLGrundlagenID,
							katalogartikelID;
		private decimal		ek;
		private string		lieferantenBezeichnung = "";
		/// <summary>
		/// New entries start with a delivery time of 0.1 in the unit with ID 13 until a caller or
		/// LoadFields replaces it.
		/// </summary>
		private WertEinheit lieferzeit = new WertEinheit(0.1m, Einheiten.GetEinheitByID(13));
		#endregion

		#region Properties
		public string Lieferantenbezeichnung { get{return lieferantenBezeichnung;} set{lieferantenBezeichnung=value;} }
		public decimal EK { get{return ek;} set{ek=value;} }
		public int KatalogartikelID { get{return katalogartikelID;} set{katalogartikelID=value;} }
		public int KalkFLGrundlagenID { get{return kalkFLGrundlagenID;} set{kalkFLGrundlagenID=value;} }
		public int KalkBGGundlagenID { get{return kalkBGGundlagenID;} set{kalkBGGundlagenID=value;} }
		public int KalkMatGrundlagenID { get{return kalkMatGrundlagenID;} set{kalkMatGrundlagenID=value;} }
		public int KalkMengenStaffelID { get{return kalkMengenStaffelID;} set{kalkMengenStaffelID=value;} }
		public WertEinheit Lieferzeit { get{return lieferzeit;} set{lieferzeit=value;} }
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Neuer Kalkulationseinkaufpreis (nicht in der DB gespeichert).
		/// </summary>
		/// <param name="parent"></param>
		public KalkEKP(PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel parent) : base (parent)
		{
		}

		/// <summary>
		/// Laden eines existierenden Eintrags aus der DB.
		/// </summary>
		/// <param name="parent"></param>
		public KalkEKP(PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel parent, int ID) : base (parent, ID)
		{
		}
		#endregion

		#region Methoden
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkekp;
			parms.EntityBezeichnung = "Kalkulationseinkaufpreis";
			parms.EntityGeschlecht = Geschlecht.m;
		}

		protected override Parameter[] GetSaveFields()
		{
			// The length must equal the nine entries filled below, so a new column needs both a
			// larger size and a new index.
			Parameter[] parms = new Parameter[9];

			parms[0] = new Parameter(Schema.Tables.Kalkekp.KalkMengenStaffelID.ColumnName   , kalkMengenStaffelID);
			// Each optional foreign key is wrapped in DB_Connection.NullsafeInt, matching
			// GetNullsafeInt in LoadFields.
			parms[1] = new Parameter(Schema.Tables.Kalkekp.KalkBGGundlagenID.ColumnName     , DB_Connection.NullsafeInt(kalkBGGundlagenID));
			parms[2] = new Parameter(Schema.Tables.Kalkekp.KalkMatGrundlagenID.ColumnName   , DB_Connection.NullsafeInt(kalkMatGrundlagenID));
			parms[3] = new Parameter(Schema.Tables.Kalkekp.KalkFLGrundlagenID.ColumnName     , DB_Connection.NullsafeInt(kalkFLGrundlagenID));
			parms[4] = new Parameter(Schema.Tables.Kalkekp.KatalogartikelID.ColumnName       , DB_Connection.NullsafeInt(katalogartikelID));
			parms[5] = new Parameter(Schema.Tables.Kalkekp.fpEK.ColumnName                   , ek);
			parms[6] = new Parameter(Schema.Tables.Kalkekp.aLieferant.ColumnName             , lieferantenBezeichnung);
			// Delivery time is split into two columns, the value under "Lieferzeit" and the unit
			// under "LieferzeitWE", both taken from the same WertEinheit.
			parms[7] = new WertParameter("Lieferzeit",		lieferzeit);			
			parms[8] = new EinheitParameter("LieferzeitWE",	lieferzeit);
			return parms;
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			// Columns are read by name, so the order here does not matter; KalkMengenStaffelID
			// uses GetInt32 and expects a non-null value.
			KalkMengenStaffelID			= rd.GetInt32(   Schema.Tables.Kalkekp.KalkMengenStaffelID.ColumnName);
			KalkBGGundlagenID			= rd.GetNullsafeInt(  Schema.Tables.Kalkekp.KalkBGGundlagenID.ColumnName);
			KalkMatGrundlagenID			= rd.GetNullsafeInt(  Schema.Tables.Kalkekp.KalkMatGrundlagenID.ColumnName);
			KalkFLGrundlagenID			= rd.GetNullsafeInt(  Schema.Tables.Kalkekp.KalkFLGrundlagenID.ColumnName);
			KatalogartikelID			= rd.GetNullsafeInt(  Schema.Tables.Kalkekp.KatalogartikelID.ColumnName);
			EK							= rd.GetDecimal(Schema.Tables.Kalkekp.fpEK.ColumnName);
			Lieferantenbezeichnung		= rd.GetString(  Schema.Tables.Kalkekp.aLieferant.ColumnName);
			// Rebuilds value and unit from the "Lieferzeit" column pair written by GetSaveFields,
			// replacing the initial default.
			lieferzeit					= WE.GetWertEinheit(rd, "Lieferzeit");
		}

		/// <summary>
		/// Adds no checks beyond the base validation.
		/// </summary>
		protected override void ValidateBeforeSave()
		{base.ValidateBeforeSave ();}
		#endregion
	}
}
