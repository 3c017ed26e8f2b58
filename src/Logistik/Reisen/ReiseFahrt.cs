/*
 * Holds one trip assigned to a journey: usage ID, start and destination addresses, distance,
 * travel time, route, remarks, journey ID and a sequence number. A new instance gets empty
 * addresses and the next sequence number for its parent, and Übernehmen can fill it from a logbook
 * entry. Through the FenvitoDatenklasse overrides it writes to and reads from the journey
 * assignment table. GetSaveFields saves both addresses before writing their IDs as references.
 */
using System;
using WindowsControlLibrary;
using Fenvito.Base;
using Fenvito.Dal;

namespace Logistik.Reisen
{
	/// <summary>
	/// Zusammenfassung für ReiseFahrt.
	/// </summary>
	public class ReiseFahrt : FenvitoDatenklasse
	{
		private int nutzungsid;
		private int reiseID;
		private Anschrift anschriftVon;
		private Anschrift anschriftNach;
		private decimal entfernung;
		private FenvitoDate fahrtzeit;
		private string route="";
		private string bemerkungen="";
		private int	sequence;
		/// <summary>
		/// Schema of the journey assignment table whose columns name every saved and loaded field.
		/// </summary>
		Fenvito.Dal.Schema.FahrtenbuchreisezuordnungTable table = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;
		
		#region Konstruktor
		public ReiseFahrt(IDatensatz parent):base(parent)
		{
			anschriftVon = new Anschrift();
			anschriftNach = new Anschrift();
			// The sequence number is requested from the parent's ID when the object is created,
			// not when it is saved.
			sequence = Logistik.Tools.FBToolkit.GetNextSequence(parent.ID);
		}
		/// <summary>
		/// Addresses are not created here; they stay null until LoadFields assigns them.
		/// </summary>
		public ReiseFahrt(IDatensatz parent, int id):base(parent, id)
		{
		}
		#endregion
		#region Eigenschaften
		public int Nutzungsid
		{
			get{return nutzungsid;}
			set{nutzungsid = value;}
		}
		public int ReiseID
		{
			get{return reiseID;}
			set{reiseID = value;}
		}
		public Anschrift AnschriftVon{get{return anschriftVon;}}
		public Anschrift AnschriftNach{get{return anschriftNach;}}
		public decimal Entfernung
		{
			get{return entfernung;}
			set{entfernung = value;}
		}
		public FenvitoDate Fahrtzeit
		{
			get{return fahrtzeit;}
			set{fahrtzeit = value;}
		}
		public string Route
		{
			get{return route;}
			set{route = value;}
		}
		public string Bemerkungen
		{
			get{return bemerkungen;}
			set{bemerkungen = value;}
		}

		public int Sequence
		{
			get{return sequence;}
			set{sequence=value;}
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Copies the trip data of a logbook entry; reiseID and sequence keep their current values.
		/// </summary>
		public void Übernehmen(Logistik.Fahrtenbücher.Fahrtenbuch fb)
		{
			anschriftNach.Übernehmen(fb.AnschriftNach);
			anschriftVon.Übernehmen(fb.AnschriftVon);
			bemerkungen = fb.Bemerkungen;
			entfernung = fb.Entfernung;
			// The travel time is kept as a time of day on today's date: departure 10:00 and
			// arrival 11:45 give today at 01:45:00. Only Hours, Minutes and Seconds of the span
			// are used, so whole days drop out (26:10 becomes 02:10), and a negative span makes
			// the DateTime constructor throw.
			Fahrtzeit = new FenvitoDate(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
				(fb.Ankunft - fb.Abfahrt).Hours, (fb.Ankunft - fb.Abfahrt).Minutes, (fb.Ankunft - fb.Abfahrt).Seconds));
			Nutzungsid = fb.Nutzungsid;
			route = fb.Route;
		}
		#endregion

		#region Überschriebene Methoden: CreateEntityParameter, GetSaveFields, Validate, LoadFields
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;
			parms.EntityBezeichnung = "Fahrt der Reise";
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}

		/// <summary>
		/// Array alle zu Speichernder Felder
		/// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields()
		{
			// Both addresses are saved first so their AnschriftID values exist before they are
			// written as references below.
			anschriftVon.Save();
			anschriftNach.Save();

			return new Parameter[]{new Parameter(table.NutzungsID, nutzungsid),
									  new Parameter(table.AnschriftVonID, anschriftVon.AnschriftID),
									  new Parameter(table.AnschriftNachID, anschriftNach.AnschriftID),
									  new Parameter(table.DatetimeFahrtzeit, fahrtzeit),
									  new Parameter(table.fpEntfernung, entfernung),
									  new Parameter(table.aRoute, route),
									  new Parameter(table.aBemerkungen, bemerkungen),
									  new Parameter(table.ReiseID, reiseID),
									  new Parameter(table.Sequence, sequence) };
		}
		// Die Daten des Datensatzes ins Objekt einlesen
		protected override void LoadFields(IDataReaderEx rd)
		{
			nutzungsid = rd.GetInt32(table.NutzungsID.ColumnName);
			fahrtzeit = rd.GetFenvitoDate(table.DatetimeFahrtzeit.ColumnName);
			entfernung = rd.GetDecimal(table.fpEntfernung.ColumnName);
			route = rd.GetString(table.aRoute.ColumnName);
			bemerkungen = rd.GetString(table.aBemerkungen.ColumnName);
			
			// Addresses are rebuilt from the stored IDs, replacing any instances made by the
			// constructor.
			anschriftVon = new Anschrift(rd.GetInt32(table.AnschriftVonID.ColumnName));
			anschriftNach = new Anschrift(rd.GetInt32(table.AnschriftNachID.ColumnName));

			reiseID = rd.GetInt32(table.ReiseID.ColumnName);
			sequence = rd.GetInt32(table.Sequence.ColumnName);
		}
		// Die Formulardaten überprüfen
		protected override void ValidateBeforeSave()
		{
			// nichts zu machen
		}
		#endregion
	}
}
