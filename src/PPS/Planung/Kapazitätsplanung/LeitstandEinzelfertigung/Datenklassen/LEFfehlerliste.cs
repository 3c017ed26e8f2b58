/*
 * Models Ablage entries as rows of the LEFablage table and holds message records. LEFablage tracks
 * edits with a modified flag. Its setters raise the flag only on a real change, and Save writes
 * only while the flag is set: it inserts when the ID is not in the table and updates otherwise.
 * LEFablageCollection reads rows ordered by position, optionally filtered by the admin or
 * read-only visibility column, and can renumber all positions into a gap-free sequence.
 * LEFagMeldung is a plain record that copies the IDs of an LEFzuordnung together with the message
 * type, error type, priority and texts.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using System.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// Holds one message; the constructor reads four IDs from lefz, mapping WaWiAngebotPositionID
	/// to BelegPosID, so a null lefz throws a NullReferenceException.
	/// </summary>
	public class LEFagMeldung
	{
		public LEFagMeldungTyp Typ;
		public LEFfehlermeldungenTyp Fehlertyp;
		public LEFfehlermeldungenPriorität Priorität;
		public int LefMaschineID, LefAblageID, FapAgID, BelegPosID;
		public string Text = "", Betroffen = "";

		public LEFagMeldung(LEFagMeldungTyp typ, LEFfehlermeldungenTyp fehlertyp, LEFfehlermeldungenPriorität priorität, LEFzuordnung lefz, string text, string betroffen)
		{
			Text = text;
			Typ = typ;
			Fehlertyp = fehlertyp;
			LefMaschineID = lefz.LefMaschineID;
			LefAblageID = lefz.LefAblageID;
			FapAgID = lefz.FapAgID;
			BelegPosID = lefz.WaWiAngebotPositionID;
			Betroffen = betroffen;
			Priorität = priorität;
		}
	}

	public class LEFablage : WindowsControlLibrary.IDatabaseRow
	{
		int id;
		LEFablageTyp typ;
		LEFsichtbarkeit sichtbarkeitAdmin, sichtbarkeitReadonly;
		string bezeichnung = "";
		string kommentar = "";
		int position;
		/// <summary>
		/// Set by every setter that changes a value and by the public creating constructor; Save
		/// does no database work while it is false and clears it after writing.
		/// </summary>
		internal bool modified;

		public bool TypBeiToStringAusgeben;

		/// <summary>
		/// Creates a new entry and stores it at once: modified is forced true and id is still 0, so
		/// Save inserts a row, assigns the next position and fills id.
		/// </summary>
		public LEFablage(LEFablageTyp typ, string bezeichnung, string kommentar)
		{
			this.bezeichnung = bezeichnung;
			this.kommentar = kommentar;
			this.typ = typ;
			modified = true;
			this.Save();
		}

		/// <summary>
		/// Used by LEFablageCollection for rows already read; modified stays false, so Save does
		/// nothing until a setter changes a value.
		/// </summary>
		internal LEFablage(int ID, LEFablageTyp typ, string bezeichnung, string kommentar,
			LEFsichtbarkeit sichtbarkeitAdmin, LEFsichtbarkeit sichtbarkeitReadonly, int position)
		{
			this.id = ID;
			this.bezeichnung = bezeichnung;
			this.kommentar = kommentar;
			this.typ = typ;
			this.sichtbarkeitAdmin = sichtbarkeitAdmin;
			this.sichtbarkeitReadonly = sichtbarkeitReadonly;
			this.position = position;
		}

		/// <summary>
		/// Loads one row by ID and throws FenvitoRecordNotFoundException when no row matches.
		/// </summary>
		public LEFablage(int id)
		{
			string sql = "SELECT * FROM lefablage WHERE LEFablageID=" + id;
			using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (reader.Read())
				{
					this.id = id;
					typ = (LEFablageTyp)reader.GetInt16("eTyp");
					bezeichnung = reader.GetString("aBezeichnung");
					kommentar = reader.GetString("aKommentar");
					sichtbarkeitAdmin = (LEFsichtbarkeit)reader.GetInt16("eSichtbarAdmin");
					sichtbarkeitReadonly = (LEFsichtbarkeit)reader.GetInt16("eSichtbarReadonly");
					position = reader.GetInt32("position");
				}
				else
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Ablage nicht gefunden"));
			}
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				if (bezeichnung != value)
				{
					bezeichnung = value;
					modified = true;
				}
			}
		}

		public string Kommentar
		{
			get
			{
				return kommentar;
			}
			set
			{
				if (kommentar != value)
				{
					kommentar = value;
					modified = true;
				}
			}
		}

		public LEFablageTyp LEFablageTyp
		{
			get
			{
				return typ;
			}
		}

		public LEFsichtbarkeit SichtbarkeitAdmin
		{
			get
			{
				return sichtbarkeitAdmin;
			}
			set
			{
				if (sichtbarkeitAdmin != value)
				{
					sichtbarkeitAdmin = value;
					modified = true;
				}
			}
		}

		public LEFsichtbarkeit SichtbarkeitReadonly
		{
			get
			{
				return sichtbarkeitReadonly;
			}
			set
			{
				if (sichtbarkeitReadonly != value)
				{
					sichtbarkeitReadonly = value;
					modified = true;
				}
			}
		}

		public int Position
		{
			get
			{
				return position;
			}
			set
			{
				if (position != value)
				{
					position = value;
					modified = true;
				}
			}
		}

		/// <summary>
		/// Adds a translated short type prefix only when TypBeiToStringAusgeben is set and the type
		/// is FREMDLEISTER, SPEDITION or LAGER; every other case yields just the Bezeichnung.
		/// </summary>
		public override string ToString()
		{
			string addPrefix = "";
			if (TypBeiToStringAusgeben)
			{
				if (LEFablageTyp == LEFablageTyp.FREMDLEISTER) addPrefix = Fenvito.Globalization.Sprachtools.Translate("FL.") + " ";
				else if (LEFablageTyp == LEFablageTyp.SPEDITION) addPrefix = Fenvito.Globalization.Sprachtools.Translate("Sped.") + " ";
				else if (LEFablageTyp == LEFablageTyp.LAGER) addPrefix = Fenvito.Globalization.Sprachtools.Translate("Lager") + " ";
			}
			return addPrefix + bezeichnung;
		}

		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFablage WHERE LEFablageID=" + id);
			// Resetting id to 0 makes a later Save insert a new row, but only after a change has
			// set modified.
			id = 0;
		}

		public void Save()
		{
			if (modified == false) return;

			// A position of 0 counts as unassigned, so the entry goes after the current highest;
			// for example, with a maximum of 7 it gets 8.
			if (position == 0)
			{
				using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(position) AS position FROM LEFablage"))
				{
					if (reader.Read()) position = reader.GetNullsafeInt("position") + 1;
					else position = 1;
				}
			}

			Parameter[] para = new Parameter[] {
				new Parameter("etyp",(int)typ),
				new Parameter("aBezeichnung",Bezeichnung),
				new Parameter("aKommentar",Kommentar),
				new Parameter("Position",position),
				new Parameter("eSichtbarAdmin",sichtbarkeitAdmin),
				new Parameter("eSichtbarReadonly",sichtbarkeitReadonly)
			};
			// If no row with this id exists, including when id is 0, id becomes 0 and the entry is
			// inserted under a newly returned ID instead of updated.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM LEFablage WHERE LEFablageid=" + id))
			{
				if (!reader.Read() || reader.GetInt32("CNT") == 0) id = 0;
			}
			if (id == 0)
				id = User.Current.Datenbankverbindung.InsertValues_ID("LEFablage", para);
			else
				User.Current.Datenbankverbindung.UpdateValues("LEFablage", "LEFablageid=" + ID, para);
			modified = false;
		}
	}

	public class LEFablageCollection : List<LEFablage>
	{
		/// <summary>
		/// Renumbers every entry in stored order to 1..n, so positions 2, 5, 9 become 1, 2, 3;
		/// because Position marks only real changes, Save writes just the rows whose number moved.
		/// </summary>
		public static void PositionsnummernÜberprüfen()
		{
			LEFablageCollection ablagen = new LEFablageCollection();
			ablagen.LadeEinträge();
			for (int i = 0; i < ablagen.Count; ++i)
			{
				ablagen[i].Position = i + 1;
				ablagen[i].Save();
			}
		}

		public void LadeEinträge()
		{
			LadeEinträge(true, true, null, false);
		}

		/// <summary>
		/// Loads only FREMDLEISTER entries, with no visibility filter.
		/// </summary>
		public void LadeFremdleister()
		{
			LadeEinträge(true, true, null, true);
		}

		public void LadeEinträge(bool isAdmin)
		{
			LadeEinträge(false, isAdmin, null, false);
		}

		public void LadeEinträge(bool isAdmin, List<int> mitLEFablageIDs)
		{
			LadeEinträge(false, isAdmin, mitLEFablageIDs, false);
		}

		/// <summary>
		/// With alle set, every row is read. Otherwise only rows whose admin or read-only
		/// visibility column equals IMMER are read, plus any row whose ID is in mitLEFablageIDs; a
		/// null or empty list adds no IN clause. Results are always ordered by position.
		/// </summary>
		private void LadeEinträge(bool alle, bool isAdmin, List<int> mitLEFablageIDs, bool nurFL)
		{
			Clear();
			string sql = "SELECT * FROM LEFablage";
			if (!alle)
			{
				string sichtbarkeitFeldname = isAdmin ? "eSichtbarAdmin" : "eSichtbarReadonly";
				sql += " WHERE (" + sichtbarkeitFeldname + "=" + (int)LEFsichtbarkeit.IMMER;
				if (mitLEFablageIDs != null && mitLEFablageIDs.Count > 0)
				{
					sql += " OR LEFablageID IN(" + mitLEFablageIDs[0];
					for (int i = 1; i < mitLEFablageIDs.Count; ++i) sql += "," + mitLEFablageIDs[i];
					sql += ")";
				}
				if (nurFL) sql += " AND eTyp=" + (int)LEFablageTyp.FREMDLEISTER;
				sql += ")";
			}
			else if (nurFL) sql += " WHERE eTyp=" + (int)LEFablageTyp.FREMDLEISTER;
			sql += " ORDER BY position";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
					Add(new LEFablage(
						reader.GetInt32("LEFablageID"),
						(LEFablageTyp)(int)reader.GetInt16("eTyp"),
						reader.GetString("aBezeichnung"),
						reader.GetString("aKommentar"),
						(LEFsichtbarkeit)(int)reader.GetInt16("eSichtbarAdmin"),
						(LEFsichtbarkeit)(int)reader.GetInt16("eSichtbarReadonly"),
						reader.GetInt32("position")));
			}
		}
	}
}
