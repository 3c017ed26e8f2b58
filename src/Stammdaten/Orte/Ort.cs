/*
 * Holds a place record (name, postal code, dialling code, and country and state IDs) that the
 * FenvitoLockableDatenklasse base loads and saves. SelectQuery joins land and Bundesland so that
 * LoadFields can also fill the display names Staat and Bundesland. Only the IDs and the place's
 * own columns are written back on save.
 */
using System.Data;
using Fenvito.Dal.Schema; 
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Base;

namespace Stammdaten.Orte
{
	/// <summary>
	/// Summary description for Ort.
	/// </summary>
	public class Ort : FenvitoLockableDatenklasse
	{

		#region Fields
		string ort = "";
		string vorwahl = "";
		string staat =  "";
		string bundesland =  "";
		string plz =  "";
		int landid;
		int bundeslandid;
		OrtTable table = Fenvito.Dal.Schema.Tables.Ort;
		#endregion Fields


		#region Propertys
		public string Ortsname
		{
			get 
			{
				return ort;
			}
			set 
			{
				ort = value;
			}
		}
		public string PLZ
		{
			get 
			{
				return plz;
			}
			set 
			{
				plz = value;
			}
		}
		public string Vorwahl
		{
			get 
			{
				return vorwahl;
			}
			set 
			{
				vorwahl = value;
			}
		}
		public string Staat
		{
			get 
			{
				return staat;
			}
			set 
			{
				staat = value;
			}
		}
		public string Bundesland
		{
			get 
			{
				return bundesland;
			}
			set 
			{
				bundesland = value;
			}
		}
		public int BundeslandID
		{
			get 
			{
				return bundeslandid;
			}
			set 
			{
				bundeslandid = value;
			}
		}
		public int LandID
		{
			get 
			{
				return landid;
			}
			set 
			{
				landid = value;
			}
		}
		#endregion Propertys

		#region Constructors & Destructors
		public Ort()
		{
		}

		/// <summary>
		/// Ort direkt aus DB Laden.
		/// </summary>
		/// <param name="id">ID des Ortes</param>
		public Ort(int id) : base(id)
		{
		}
		#endregion Constructors & Destructors

		#region Methods
		protected override void  CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Ort;
			parms.EntityBezeichnung = "Ort";
			parms.EntityGeschlecht = Geschlecht.Männlich;
		}

		/// <summary>
		/// Ermittelt die zu speichernden Felder des Objekts
		/// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields()
		{
			Parameter[] param = new Parameter[6];
			param[0]=new Parameter(table.aOrt, ort);
			param[1]=new Parameter(table.aPLZ, plz);
			param[2]=new Parameter(table.aVorwahl, vorwahl);
			param[3]=new Parameter(table.BundID, bundeslandid);
			param[4]=new Parameter(table.LandID, landid);
			// Every saved place is stored with bBenutzerdefiniert set to 1, whatever its state
			// when it was loaded.
			param[5]=new Parameter(table.bBenutzerdefiniert, 1);
			return param;
		}

		/// <summary>
		/// Assert, dass ein Land gewählt und alle Felder ausgefüllt sind.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			// Both 0 and -1 count as "no country chosen".
			if (LandID == - 1 || LandID == 0)
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen ein Land und ein Bundesland auswählen"));
			// Staat and Bundesland are not saved, but they must still be non-empty. A new Ort
			// therefore needs those display names set, or its save is rejected.
			if (ort == "" || vorwahl =="" || staat == "" || bundesland == "" || plz == "")
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Es sind nicht alle Felder ausgefüllt"));
		}

		protected override string SelectQuery 
		{
			get 
			{
				// The left joins keep the place row even without a matching country or state. o.*
				// supplies the columns that LoadFields reads through the table schema.
				return @"
					SELECT b.aBundName,l.aLandname, o.* 
					FROM ort o 
					left join land l on o.LandID=l.LandiD 
					left join Bundesland b on o.BundID=b.BundID 
					WHERE o.ortID=" + ID;
			}
		}

		/// <summary>
		/// Lädt alle Felder des Ortes aus der DB.
		/// </summary>
		/// <param name="rd">Datenreader des SELECT ...-Abrufes der Daten</param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			ort = rd.GetString(table.aOrt.ColumnName);
			plz = rd.GetString(table.aPLZ.ColumnName);
			vorwahl = rd.GetString(table.aVorwahl.ColumnName);
			bundeslandid = rd.GetInt32(table.BundID.ColumnName);
			landid = rd.GetInt32(table.LandID.ColumnName);
			// The state and country names come from the joined columns aBundName and aLandname,
			// not from the ort table.
			bundesland = rd.GetString(Fenvito.Dal.Schema.Tables.Bundesland.aBundName.ColumnName);
			staat = rd.GetString(Fenvito.Dal.Schema.Tables.Land.aLandname.ColumnName);
			
		}
		#endregion Methods

	}
}
