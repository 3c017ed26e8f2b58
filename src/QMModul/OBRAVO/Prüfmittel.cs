/*
 * Represents one Prüfmittel row of the Pruefmittel table, on top of PrüfBase's number,
 * description, date and edit-lock state. The parameterless constructor starts a new, modified
 * record and reserves a running number right away. The ID constructor loads an existing row. Save
 * requires edit mode. It inserts or updates inside a transaction, and after an insert it creates
 * the row locker, which needs the new ID. IsInVerwendung collects the Prüfaufträge and Prüfpläne
 * that refer to this item into a caller-supplied list.
 */
using System;
using System.Collections;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using Fenvito.Globalization;

using Benutzerverwaltung;

namespace QMModul.OBRAVO
{
    /// <summary>
    /// Zusammenfassung für Prüfmittel.
    /// </summary>
    public class Prüfmittel : PrüfBase, ILockablePrüfling
    {
        /// <summary>
        /// Saved as ressID. For the Artikel type, GetMengeInLager uses this ID as the article whose
        /// stock is read.
        /// </summary>
        private int aktRessourcenID;

        /// <summary>
        /// Typ des Prüfmittels
        /// </summary>
        private PrüfmittelTyp typ;
		
		/// <summary>
		/// Fremdschlüssel zum Prüfplan
		/// </summary>
		private int prüfplanID;

        #region Constructors

        /// <summary>
        /// Both creation and change dates start from the same database time, and isNew makes Save
        /// insert rather than update.
        /// </summary>
        public Prüfmittel()
        {
            dbConn = User.Current.Datenbankverbindung;
            this.angelegtAm = dbConn.GetDateTime();
            this.geändertAm = angelegtAm;
            this.isNew = true;
            this.modified = true;

            // The number is read and immediately saved through LaufnummerAlpha while the object is
            // constructed, before the record itself is ever saved.
            GetLaufendeNummer();
        }

        /// <summary>
        /// Load throws FenvitoRecordNotFoundException if no row has this ID.
        /// </summary>
        public Prüfmittel(int id)
        {
            dbConn = User.Current.Datenbankverbindung;
            this.id = id;
            this.Load();
        }
        #endregion Constructors

        private void GetLaufendeNummer()
        {
            WindowsControlLibrary.LaufnummerAlpha laufNummer = new WindowsControlLibrary.LaufnummerAlpha("Pruefmittel", "pruefmittel", "aNummer");
            laufNummer.SetAllowAlpha("Pruefmittel", false);
            nummer = laufNummer.Nummer;
            laufNummer.Save(nummer);
        }

        // gibt den Lagerbestand eines Prüfmittels anhand von Lagerort zurück
        public decimal GetMengeInLager(int lagerOrtID)
        {
            // Only the Artikel type asks the article stock for the given storage location; every
            // other type reports a quantity of 1.
            switch (typ)
            {
                case PrüfmittelTyp.Artikel:
                    return ArtikelModul.Artikel.GetMengeInLagerAusDB(this.aktRessourcenID, lagerOrtID);
				default: //Lehren und Anzeigen können nur einzeln vorhanden sein
					return 1;
            }
        }

        // lädt das Prüfmittel anhand der ID aus der Datenbank
        protected override void Load()
        {
            using (IDataReaderEx result = dbConn.getResultReaderEx("SELECT * from Pruefmittel WHERE pruefmittelID=" + id))
            {
                if (!result.Read())
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das Prüfmittel wurde nicht gefunden!"));
                this.nummer = result.GetString("aNummer");
                this.bezeichnung = result.GetString("aBez");
                this.angelegtAm = result.GetDateTime("dateAngelegtAm");
                this.geändertAm = result.GetDateTime("dateGeaendertAm");
                this.zeichnungsNummer = result.GetString("aZeichnNummer");
                this.typ = (PrüfmittelTyp)result.GetInt32("typID");
                this.aktRessourcenID = result.GetNullsafeInt("ressID");

                // A NULL pruefplanID leaves prüfplanID at 0. Save writes 0 back as NULL.
                if (!result.IsDBNull("pruefplanID"))
                {
                    this.prüfplanID = result.GetInt32("pruefplanID");
                }
            }
        }

        /// sucht das Prüfmittle nach eindeutiger Nummer aus der Datenbank
        public static Prüfmittel Load(string nummer)
        {
            int id;
            // A null number becomes an empty string. Backslashes are doubled and quotes are
            // doubled inside the literal, so A'B is sent as A''B.
            string query = "SELECT pruefmittelID FROM pruefmittel WHERE aNummer='" + (nummer ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
            string idString = User.Current.Datenbankverbindung.gettext(query);
            // If no row matches, or the result is not an integer, FenvitoRecordNotFoundException
            // is thrown.
            if (int.TryParse(idString, out id))
                return new Prüfmittel(id);
            else
                throw new FenvitoRecordNotFoundException();
        }


        /// <summary>
		/// Speichert ein Prüfmittel in der Datenbank
		/// </summary>
		public override void Save()
		{
			// The deleted check comes before the edit-mode check.
			if (IsDeleted)
				throw new ApplicationException(Sprachtools.Translate("Schwerer Fehler: Dieses Prüfmittel wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich."));
			
			if (!this.Editiermodus)
				throw new System.InvalidOperationException(Sprachtools.Translate("Sie können das Prüfmittel nicht speichern, da Sie sich nicht im Editiermodus befinden."));

			Parameter pruefplanID;
			// 0 means no plan and is saved as NULL, matching how Load leaves 0 for a NULL column.
			if (this.prüfplanID != 0)
				pruefplanID = new Parameter("pruefplanID", this.prüfplanID);
			else
				pruefplanID = new Parameter("pruefplanID", null);

			try
			{
				Parameter[] values = {
					new Parameter("aNummer", this.nummer),
					new Parameter("aBez", this.bezeichnung),
					new Parameter("dateAngelegtAm", this.angelegtAm),
					new Parameter("dateGeaendertAm", this.geändertAm),
					new Parameter("ressID", this.aktRessourcenID),
					new Parameter("aZeichnNummer", this.zeichnungsNummer),
					new Parameter("typID", (int)this.typ),
					pruefplanID };

				dbConn.BeginTransaction();

				if (isNew)
				{
					// The ID must be known before CreateDataRowLocker, which builds the locker
					// from id. The locker is then queried for edit mode.
					this.id = dbConn.InsertValues_ID("Pruefmittel", values);

					this.rowLocker = this.CreateDataRowLocker();
					this.QueryEditmode();
				}
				else
				{
					dbConn.UpdateValues("Pruefmittel", "pruefmittelID=" + id, values);
					// An update goes through the existing RowLocker, so it is needed after a load
					// as well.
					this.RowLocker.Modify();
				}

				dbConn.Commit();

				// The flags are cleared only after Commit, so a failed save leaves isNew and
				// modified as they were and a retry repeats the insert or update.
				this.isNew = false;
				this.modified = false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				// Rolls back on User.Current.Datenbankverbindung, the connection both constructors
				// assign to dbConn. The message names the duplicate number.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Prüfmittel mit der Nummer '{0}'.", Nummer));
			}
			catch (Exception e)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden ({0})",e.Message));
			}
		}

		/// <summary>
		/// Löscht ein vorhandenes Prüfmittel aus der Datenbank
		/// </summary>
		public override void Delete()
		{
			try
			{
				// Prüfmittel aus DB löschen
				this.dbConn.DeleteRow("Pruefmittel", "pruefmittelID=" + this.id);
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with the full text of the original exception as its
				// message.
				throw new ApplicationException(ex.ToString());
			}
		}

        public override void Reject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>Erstellt einen DataRowLocker für dieses Prüfmittel.</summary>
        public override DataRowLocker CreateDataRowLocker()
        {
            // Locks the pruefmittel row by pruefmittelID, so id must already be set.
            return new DataRowLocker(User.Current, "pruefmittel", "pruefmittelID", id);
        }

        /// <summary>Überprüft/setzt das Editiermodus-Flag anhand des DataRowLockers.</summary>
		public override bool QueryEditmode()
		{
            return RowLocker.QueryEditmode();
        }

        /// <summary>Gibt das Prüfmittel zur Bearbeitung wieder frei.</summary>
		public void LeaveEditMode()
		{
            // Delegates to the base class's LeaveEditmode.
            LeaveEditmode();
        }

        /// <summary>
        /// Appends entries of the form {type, number, description} to trefferListe without clearing
        /// it. The result is therefore true if the list is non-empty, even when it was non-empty
        /// before the call.
        /// </summary>
        public bool IsInVerwendung(ref IList trefferListe)
		{
            // DISTINCT
			Hashtable doppeltErfasst = new Hashtable();
			
			// Matches Prüfaufträge whose prueflingID is this ID. The Hashtable records each number
			// so that the same Prüfauftrag number is added only once, across this query and the
			// next.
			DataReaderEx database = dbConn.getResultReaderEx("SELECT aPruefAuftragNummer AS aNummer, aBezeichnung FROM pruefauftrag WHERE prueflingID=" + this.id + " AND eTyp=3");
			while (database.Read())
			{
				if(!doppeltErfasst.ContainsKey(database.GetString("aNummer")))
				{
					trefferListe.Add( new string[]{ "Prüfauftrag", database.GetString("aNummer"), database.GetString("aBezeichnung") });
					doppeltErfasst.Add(database.GetString("aNummer"), null);
				}
			}
			database.Dispose();

			// 2. Abfrage bezieht sich auf die Verwendung der Lehre im Prüfplan (nicht Prüfauftrag)
			database = dbConn.getResultReaderEx(@"SELECT IF(pp.aBezeichnung IS NULL,'Prüfauftrag','Prüfplan') AS typ, pp.aBezeichnung AS PPBez, pp.aPruefplanNummer, pa.aPruefauftragnummer, pa.aBezeichnung AS PABez
FROM pruefplan pp LEFT JOIN pruefauftrag pa ON pa.pruefplanid = pp.pruefplanID
WHERE pp.pruefplanID IN (SELECT DISTINCT pruefplanID FROM pruefanweisung WHERE pruefmittelID=" + this.id + ")"); 
			
			string typ = "", nummer = "", bezeichnung = "";
			while (database.Read())
			{
				typ = database.GetString("typ");
				// Rows typed Prüfplan are added without the duplicate check. Only Prüfauftrag rows
				// go through doppeltErfasst.
				if (typ == "Prüfplan")
				{
					nummer = database.GetString("aPruefplanNummer");
					bezeichnung = database.GetString("PPBez");
					trefferListe.Add( new string[]{ typ, nummer, bezeichnung });
				}
				else  //Verwendung im PA
				{
					nummer = database.GetString("aPruefauftragNummer");
					bezeichnung = database.GetString("PABez");

					if(!doppeltErfasst.ContainsKey(nummer))
					{
						trefferListe.Add( new string[]{ typ, nummer, bezeichnung });
						doppeltErfasst.Add(nummer, null);
					}
				}
			}
			database.Dispose();

			return trefferListe.Count>0;
		}


        #region Properties
				
        /// <summary>
        /// get/set, Typ des Prüfmittels
        /// </summary>
        public PrüfmittelTyp Typ
        {
            set
            {
                typ = value;
            }
            get
            {
                return typ;
            }
        }

        /// <summary>
        /// get, Prüflingstyp des Prüfmittels
        /// </summary>
        public int PrüflingTypID
        {
			get
            {
                // Always returns the Prüfmittel value of PrüflingTyp, whatever the instance holds.
                return (int)PrüflingTyp.Prüfmittel;
            }
        }

		/// <summary>
		/// Fremdschlüssel zum Prüfplan
		/// </summary>
		public int PrüfplanID
		{
			// 0 stands for no plan and is saved as NULL.
			set
			{
				prüfplanID = value;
			}
			get
			{
				return prüfplanID;
			}

		}

        public int RessourcenID
        {
            set
            {
                aktRessourcenID = value;
            }
            get
            {
                return aktRessourcenID;
            }
        }

        #endregion Properties
    }
}
