/*
 * Holds the single set of report settings (print date and time, which reports to include, sort
 * orders, report kind and scope), stored in row 1 of the AuswertungEinrichtung table.
 * GetEinrichtung creates the one instance on first use, and its constructor loads that row,
 * inserting and saving a default row if none exists. Save writes every field back to row 1, and
 * Delete always throws. Editing goes through a DataRowLocker: QueryEditmode must succeed before
 * changes, it reloads the row so edits start from the stored values, and LeaveEditmode releases
 * the lock.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Data;

namespace AuswertungModul
{
	public class AuswertungEinrichtung: ILockableDatensatz
	{
		#region Singleton
		/// <summary>
		/// Created lazily by GetEinrichtung and then shared by every caller for the life of the
		/// process.
		/// </summary>
		private static AuswertungEinrichtung einrichtung;
		#endregion

		#region Instanzmerkmale
		/// <summary>
		/// Taken from the user passed to the first GetEinrichtung call, so later calls with another
		/// user still use this connection.
		/// </summary>
		private DB_Connection dbConn;
		private User user = null;
		/// <summary>
		/// Set only by SetModified and cleared by Save and Reject. Assigning the public fields
		/// directly does not set it.
		/// </summary>
		private bool modified;
		public AuswertungsArt AuswertungsArt;
		public AuswertungsBereich AuswertungsBereich;
		public bool Druckdatum;
		public bool Druckzeit;
		public bool NullUnterdrücken;
		public bool FortlaufendeNummern;
		public bool Buchungsjournal;
		public bool SummenSaldenListe;
		public bool OPListe;
		public bool BWA;
		public bool UStVA;
		public bool Deckblatt;
		public bool Schlussbemerkung;
		public bool Personenkonten;
		public bool Kontennachweis;
		public bool Bilanz;
		public bool GuV;
		public bool KstKtr;
		public bool Kumuliert;
		public bool NullKonten;
		public bool SeiteJeKonto;
		public bool SortiertBelegdatumK;
		public bool SortiertKontenNrK;
		public bool SortiertKontenBezK;
		public bool SeiteJeFirma;
		public bool SortiertBelegdatumOP;
		public bool SortiertKontenNrOP;
		public bool SortiertKontenBezOP;
        #endregion

        #region Zugriff
        /// <summary>
        /// Null until Load finishes, so Editiermodus, QueryEditmode and LeaveEditmode depend on the
        /// constructor having completed.
        /// </summary>
        private DataRowLocker rowVersionInfo; // = null
		/// <summary>
		/// Receives the key returned by InsertValues_ID when Load creates the row.
		/// </summary>
		private int id;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Not synchronized. The first caller's user fixes the connection and the lock owner, and
		/// later user arguments are ignored once the instance exists.
		/// </summary>
		public static AuswertungEinrichtung GetEinrichtung(User user)
		{
			if (einrichtung == null)
			{
				einrichtung = new AuswertungEinrichtung(user);
			}
			return einrichtung;
		}

		private AuswertungEinrichtung(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			Load();
		}
		#endregion

		#region RowVersionInfo erzeugen
		/// <summary>
		/// Keys the lock on table AuswertungEinrichtung, column AuswertungEinrichtungID and the
		/// value of ID, which is 1.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user,
				"AuswertungEinrichtung",
				"AuswertungEinrichtungID",
				ID);
		}
		#endregion

		#region Laden
		/// <summary>
		/// Reads row 1. If it exists, every flag and both enum values are copied from its columns.
		/// If it does not, a row is inserted and both enum fields are set to their entry with ID 0.
		/// The boolean fields keep their current values, which are false on first construction, and
		/// Save writes them to row 1. In either case the lock helper is created anew at the end.
		/// </summary>
		private void Load()
		{
			string query = "select * from AuswertungEinrichtung where AuswertungEinrichtungID="
				+ 1;

			using (IDataReaderEx rdr = dbConn.getResultReaderEx(query))
			{
				if (rdr.Read())
				{
					Druckdatum = rdr.GetBoolean("bDruckdatum");
					Druckzeit = rdr.GetBoolean("bDruckzeit");
					NullUnterdrücken = rdr.GetBoolean("bNullUnterdruecken");
					FortlaufendeNummern = rdr.GetBoolean("bFortlaufendeNummern");
					Buchungsjournal = rdr.GetBoolean("bBuchungsjournal");
					SummenSaldenListe = rdr.GetBoolean("bSummenSaldenListe");
					OPListe = rdr.GetBoolean("bOPListe");
					BWA = rdr.GetBoolean("bBWA");
					UStVA = rdr.GetBoolean("bUStVA");
					Deckblatt = rdr.GetBoolean("bDeckblatt");
					Schlussbemerkung = rdr.GetBoolean("bSchlussbemerkung");
					Personenkonten = rdr.GetBoolean("bPersonenkonten");
					Kontennachweis = rdr.GetBoolean("bKontennachweis");
					Bilanz = rdr.GetBoolean("bBilanz");
					this.GuV = rdr.GetBoolean("bGuV");
					KstKtr = rdr.GetBoolean("bKstKtr");
					Kumuliert = rdr.GetBoolean("bKumuliert");
					NullKonten = rdr.GetBoolean("bNullKonten");
					SeiteJeKonto = rdr.GetBoolean("bSeiteJeKonto");
					SortiertBelegdatumK = rdr.GetBoolean("bSortiertBelegdatumK");
					SortiertKontenNrK = rdr.GetBoolean("bSortiertKontenNrK");
					SortiertKontenBezK = rdr.GetBoolean("bSortiertKontenBezK");
					SeiteJeFirma = rdr.GetBoolean("bSeiteJeFirma");
					SortiertBelegdatumOP = rdr.GetBoolean("bSortiertBelegdatumOP");
					SortiertKontenNrOP = rdr.GetBoolean("bSortiertKontenNrOP");
					SortiertKontenBezOP = rdr.GetBoolean("bSortiertKontenBezOP");
					this.AuswertungsArt = AuswertungsArt.GetByID(
						rdr.GetInt32("eAuswertungsArt")
						);
					this.AuswertungsBereich = AuswertungsBereich.GetByID(
						rdr.GetInt32("eAuswertungsBereich")
						);
				}
				else
				{
					id = dbConn.InsertValues_ID("AuswertungEinrichtung");
					this.AuswertungsArt = AuswertungsArt.GetByID(
						0
						);
					this.AuswertungsBereich = AuswertungsBereich.GetByID(
						 0
						);
					Save();
				}
			}
			rowVersionInfo = CreateRowVersionInfo();
		}
		#endregion

		#region IDatensatz Member

		/// <summary>
		/// Fixed at 1, matching the row that Load and Save address.
		/// </summary>
		public int ID
		{
			get
			{
				return 1; //Konstante
			}
		}

		public bool IsNew
		{
			get
			{
				return false;//immer alt
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Callers must call this after changing fields for Modified to report true.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		public bool Deleted //false
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Updates row 1 with all 26 flags and both enum values. The modified flag is cleared only
		/// if the update returns without throwing.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.UpdateValues(
					"AuswertungEinrichtung", 
					"AuswertungEinrichtungID=" + 1,
					new Parameter("bDruckdatum", Druckdatum),
					new Parameter("bDruckzeit", Druckzeit),
					new Parameter("bNullUnterdruecken", NullUnterdrücken),
					new Parameter("bFortlaufendeNummern", FortlaufendeNummern),
					new Parameter("bBuchungsjournal", Buchungsjournal),
					new Parameter("bSummenSaldenListe", SummenSaldenListe),
					new Parameter("bOPListe", OPListe),
					new Parameter("bBWA", BWA),
					new Parameter("bUStVA", UStVA),
					new Parameter("bDeckblatt", Deckblatt),
					new Parameter("bSchlussbemerkung", Schlussbemerkung),
					new Parameter("bPersonenkonten", Personenkonten),
					new Parameter("bKontennachweis", Kontennachweis),
					new Parameter("bBilanz", Bilanz),
					new Parameter("bGuV", GuV),
					new Parameter("bKstKtr", KstKtr),
					new Parameter("bKumuliert", Kumuliert),
					new Parameter("bNullKonten", NullKonten),
					new Parameter("bSeiteJeKonto", SeiteJeKonto),
					new Parameter("bSortiertBelegdatumK", SortiertBelegdatumK),
					new Parameter("bSortiertKontenNrK", SortiertKontenNrK),
					new Parameter("bSortiertKontenBezK", SortiertKontenBezK),
					new Parameter("bSeiteJeFirma", SeiteJeFirma),
					new Parameter("bSortiertBelegdatumOP", SortiertBelegdatumOP),
					new Parameter("bSortiertKontenNrOP", SortiertKontenNrOP),
					new Parameter("bSortiertKontenBezOP", SortiertKontenBezOP),
					new Parameter("eAuswertungsArt", AuswertungsArt),
					new Parameter("eAuswertungsBereich", AuswertungsBereich)
					);
				modified = false;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

		public void Delete()
		{
			throw new FenvitoIllegalOperationException();
		}

		/// <summary>
		/// Only clears the flag. The fields keep their changed values until the next Load, for
		/// example through QueryEditmode.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		#endregion

		#region ILockableDatensatz Member

		/// <summary>
		/// Returns true after acquiring the lock and reloading the row, so any unsaved field values
		/// are overwritten. Returns false if the lock helper refuses without throwing. An
		/// EditmodeFailedException is turned into an ApplicationException whose translated message
		/// names the user holding the lock.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException exc)
			{
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate(
						"Die Einkauf-Einrichtung kann nicht bearbeitet werden"
						+ " da sie bereits von {0} bearbeitet wird", 
						exc.User.VollName)
					);
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

        #endregion
    }
}
