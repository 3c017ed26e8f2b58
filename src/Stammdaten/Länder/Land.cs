/*
 * Holds a country record that is loaded from and saved to the Land table through the
 * FenvitoLockableDatenklasse base. The flag image and the list of Bundesländer are each read from
 * the database only on first access and then cached in the instance. Before a save,
 * ValidateBeforeSave requires a valid language and a valid currency.
 */
using System.Collections;
using System.Data;
using Fenvito.Dal.Schema; 
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Base;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Summary description for Land.
	/// </summary>
	public class Land : FenvitoLockableDatenklasse
	{
		public int BundeslandBezeichnungID = 0;
		public int SpracheID;
		public string Ländername;
		public string KurzZeichen;
		public string IntrastatKurzZeichen;
		public int ArtID;
		public int RegionID;
		public string Vorwahl;
		public int WährungID;

		LandTable t = Tables.Land;

		private byte[] image;
		/// <summary>
		/// Set to true by either accessor, so a value assigned through the setter is never
		/// overwritten by a later database read.
		/// </summary>
		private bool imageLoaded;
		public byte[] ImageData
		{
			get
			{
				// Flagge lazy laden
				if (!imageLoaded && ID!=0)
				{
					image = User.Current.Datenbankverbindung.ReadBlob(t.TableName,t.BlobFlagge.ColumnName,t.LandID.ColumnName,ID);
					imageLoaded = true;
				}
				return image;

			}
			set
			{
				image = value;
				imageLoaded = true;
			}
		}

		private Bundesland[] bundesländer;

		public Land()
		{
		}

		public Land(int landID):base(landID)
		{
		}

		protected override void  CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Land;
			parms.EntityBezeichnung = "Land";
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}
		protected override Parameter[] GetSaveFields()
		{
			
			Parameter[] param = new Parameter[10];
			param[0]=new Parameter(t.SprachID,SpracheID);
			param[1]=new Parameter(t.aLandname,Ländername);
			param[2]=new Parameter(t.aVorwahl,Vorwahl);
			param[3]=new Parameter(t.aKrzZeichen,KurzZeichen);
			param[4]=new Parameter(t.aIntrastatKrzZeichen,IntrastatKurzZeichen);
			param[5]=new Parameter(t.WaehrungID,WährungID);
			param[6]=new Parameter(t.LandArtID,ArtID);
			param[7]=new Parameter(t.LandRegionID,RegionID);
			param[8]=new Parameter(t.BundeslandBezeichnungID,DB_Connection.NullsafeInt(BundeslandBezeichnungID));
			// Reading ImageData here makes saving an existing record load its flag first, so the
			// blob is written back rather than replaced by null.
			param[9]=new Parameter(t.BlobFlagge, ImageData);
			
			return param;
		}
		protected override void LoadFields(IDataReaderEx rd)
		{
			SpracheID = rd.GetInt32(t.SprachID.ColumnName);
			Ländername = rd.GetString(t.aLandname.ColumnName);
			Vorwahl = rd.GetString(t.aVorwahl.ColumnName);
			KurzZeichen = rd.GetString(t.aKrzZeichen.ColumnName);
			IntrastatKurzZeichen = rd.GetString(t.aIntrastatKrzZeichen.ColumnName);
			WährungID = rd.GetInt32(t.WaehrungID.ColumnName);
			ArtID = rd.GetInt32(t.LandArtID.ColumnName);
			RegionID = rd.GetInt32(t.LandRegionID.ColumnName);
			// A null database value is read through GetNullsafeInt, matching the NullsafeInt
			// conversion used when saving.
			BundeslandBezeichnungID = rd.GetNullsafeInt(t.BundeslandBezeichnungID.ColumnName);
			
		}

		protected override void ValidateBeforeSave()
		{
			// Both IDs must pass IsValidID; otherwise the save is aborted with a translated
			// message.
			if (!DatensatzToolkit.IsValidID(SpracheID))
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sprache muss ausgewählt werden"));
			}
			if (!DatensatzToolkit.IsValidID(WährungID))
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Währung muss ausgewählt werden"));
			}
		}

		public Bundesland[] Bundesländer
		{
			get
			{
				// The array is built once per instance and not refreshed, so Bundesländer added
				// after the first access are not included.
				if (bundesländer == null)
				{
					ArrayList al = new ArrayList();
					IList bundesländerIDs = Db.getSingleColumn_Raw("SELECT "+Db.Functions.SQL_Cache.ExpressionString+" BundID FROM bundesland WHERE LandID="+ID);
					foreach(int BundeslandID in bundesländerIDs)
					{
						Bundesland bl = new Bundesland(this,BundeslandID);
						al.Add(bl);
					}

					bundesländer = (Bundesland[])al.ToArray(typeof (Bundesland));
				}

				return bundesländer;
			}
		}
	}
}
