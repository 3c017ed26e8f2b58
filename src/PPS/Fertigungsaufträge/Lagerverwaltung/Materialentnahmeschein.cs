/*
 * Represents one material withdrawal or return slip for a production order and books its positions
 * against stock. The parameterless constructor starts a new slip with the next free number, and
 * the ID constructors load the header, its positions and their order positions. Save writes the
 * header and every position, and QueryEditmode/LeaveEditmode lock the slip row together with its
 * order. Entnahme and Rückgabe run inside one transaction on the current user's connection. They
 * resolve each position's order position and material position, branch by how the article is
 * stocked (residual pieces, numbered stock objects or plain quantities), adjust reservations, and
 * always end with Reject, which reloads the positions from the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using PPS.Planung.Technologien;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Repräsentiert eine Entnahme oder Einlagerung auf einen Fertigungsauftrag
	/// </summary>
	public class Materialentnahmeschein : ILockableDatensatz
    {
		/// <summary>
		/// True only for a slip built by the parameterless constructor until Save succeeds; it
		/// decides between insert and update in Save and makes Delete only discard positions.
		/// </summary>
		private bool neu;
		/// <summary>
		/// Save returns at once while this is false; the parameterless constructor and SetModified
		/// set it, and Save and Reject clear it.
		/// </summary>
		private bool geändert;
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Stays 0 for a new slip until Save stores the ID returned by the insert; every later
		/// update, delete and lock uses it.
		/// </summary>
		private int materialentnahmescheinID;
		private string aMaterialentnahmescheinnummer;
		/// <summary>
		/// Kept in step with the order object by the Fertigungsauftrag setter; the getter reloads
		/// the order whenever this ID and the cached order disagree.
		/// </summary>
		private int auftragID;
		/// <summary>
		/// Filled only by Load, from the joined production order row.
		/// </summary>
		private string auftragsnummer;
		private Fertigungsauftrag fertigungsauftrag;
		private FenvitoDate dateAngelegt;
		/// <summary>
		/// Holds EntnahmeEinlagerungZuo objects; Save and the booking loops cast each element to
		/// that type.
		/// </summary>
		private ArrayList positionen;
		private Benutzerverwaltung.User bearbeiter;
		/// <summary>
		/// Null until Load runs or a first Save inserts the row, so Editiermodus reports false for
		/// a slip that was never stored.
		/// </summary>
		private DataRowLocker rowLocker;
		
		/// <summary>
		/// Gibt die ID dieses Vorganges zurück
		/// </summary>
		public int ID { get { return materialentnahmescheinID; } }
		/// <summary>
		/// gibt den Wert zurück, ob der Scheine gerade neu erstellt wird
		/// </summary>
		public bool IsNew { get { return neu; } }
		/// <summary>
		/// Gibt den Wert zurück, ob die Datensätze verändert wurden
		/// </summary>
		public bool Modified { get { return geändert; } }
		/// <summary>
		/// Gibt den zugehörigen Fertigungsauftrag zurück oder setzt diesen
		/// </summary>
		public Fertigungsauftrag Fertigungsauftrag
		{
			get
			{
				try
				{
					// Reloads only when an order ID is set and the cache is empty or belongs to
					// another order; for example, auftragID 12 with a cached order 7 loads order
					// 12, while auftragID 0 returns whatever is cached, possibly null.
					if ( (auftragID != 0 && fertigungsauftrag != null && fertigungsauftrag.ID != auftragID) || (auftragID != 0 && fertigungsauftrag == null) )
					{
						fertigungsauftrag = new Fertigungsauftrag(auftragID);
					}
				}
				catch(Exception)
				{
					// Any failure while loading yields null instead of an exception, and clearing
					// the cache makes the next get try again.
					fertigungsauftrag = null; 
					return null;
				}
				return fertigungsauftrag;
			}
			set
			{
				// A null order resets the ID to 0 so the getter stops trying to reload.
				if(value == null)
					auftragID = 0;
				else
					auftragID = value.ID;
				
				fertigungsauftrag = value;
			}
		}

		/// <summary>
		/// Gibt die Nummer des Scheines zurück oder setzt diesen
		/// </summary>
		public string Materialentnahmescheinnummer { get { return aMaterialentnahmescheinnummer; } set { aMaterialentnahmescheinnummer = value; } }
		
		/// <summary>
		/// Gibt den Erstelldatum zurück oder setzt diesen
		/// </summary>
		public FenvitoDate AngelegtAm { get { return dateAngelegt; } set { dateAngelegt = value; } }
		/// <summary>
		/// Gibt die zugehörigen EntnahmeZuo-Objekte zurück
		/// </summary>
		public ArrayList Positionen {get{return positionen;}}
		/// <summary>
		/// Gibt den/Bearbeiter zurück oder setzt diesen
		/// </summary>
		public Benutzerverwaltung.User Bearbeiter { get { return bearbeiter; } set { bearbeiter = value; }}

		#region Konstruktoren
		/// <summary>
		/// Erzeugt eine neue Instanz der Materialentnahmeschein-Klasse
		/// Diese sollte genutzt werden wenn ein neuer Schein erstellt werden soll
		/// </summary>
		public Materialentnahmeschein()
		{
			// Every database call of this instance goes through the current user's connection
			// taken here.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			neu = true;
			geändert = true;
			// The creation date comes from the database clock, not the local machine.
			dateAngelegt = new FenvitoDate(dbConn.GetDateTime());

			positionen = new ArrayList();

			// The next number is the largest stored number plus one, read as integers; stored
			// numbers 3, 17 and 9 give "18", and an empty table gives "1".
			using (IDataReaderEx dRead = dbConn.getResultReaderEx("SELECT aMaterialentnahmescheinnummer FROM Materialentnahmeschein", null))
			{
                int tmpMaterialentnahmescheinnummer = 0;
				while (dRead.Read())
				{
					int tmpNr = dRead.GetInt32(0);
					if (tmpNr > tmpMaterialentnahmescheinnummer)
						tmpMaterialentnahmescheinnummer = tmpNr;
				}

				tmpMaterialentnahmescheinnummer++;
				aMaterialentnahmescheinnummer = tmpMaterialentnahmescheinnummer.ToString();
			}

            // A new slip is attributed to the current user; Save needs a non-null editor because
            // it writes bearbeiter.ID.
            bearbeiter = Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Erstellt eine neue Instanz der Materialentnahmeschein-Klasse
		/// Diese Methode kann genutzt werden, wenn die MaterialentnahmescheinID bekannt ist
		/// </summary>
		/// <param name="id">MaterialentnahmescheinID im physischen DateiSystem</param>
		public Materialentnahmeschein( int id )
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			this.materialentnahmescheinID = id;
			// Load throws an ApplicationException if the positions cannot be matched to the order,
			// so a constructed object always has resolved positions.
			Load();
		}

        public Materialentnahmeschein(int id, Fertigungsauftrag auftrag) {
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            materialentnahmescheinID = id;
            fertigungsauftrag = auftrag;
            // Handing in the order lets Load reuse it through the getter as long as its ID equals
            // the loaded AuftragID; otherwise the getter replaces it.
            Load();
        }
        #endregion
		
		#region Public Funktionen

		/// <summary>
		/// Speichert die veränderten Datensätze
		/// </summary>
		public void Save() 
		{
			// An unchanged slip writes nothing, not even its positions.
			if (!geändert)
				return;

			Parameter[] prms = 
			{
				new Parameter("aMaterialentnahmescheinnummer", aMaterialentnahmescheinnummer),
				new Parameter("AuftragID", auftragID),
				new Parameter("dateAngelegt", dateAngelegt),
				new Parameter("Bearbeiter", bearbeiter.ID)
			};
			
			try
			{
				if (neu)
				{
					// The insert returns the new key, and the locker must be created after this
					// assignment because CreateDataRowLocker reads this.ID.
					materialentnahmescheinID = dbConn.InsertValues_ID("Materialentnahmeschein",prms);
					rowLocker = CreateDataRowLocker();
				}
				else
				{
					// Existing slips are updated by primary key with the same four columns as the
					// insert.
					dbConn.UpdateValues("Materialentnahmeschein","MaterialentnahmescheinID=" + materialentnahmescheinID, prms);
				}

				foreach(EntnahmeEinlagerungZuo zuo in positionen)
				{
					// Positions are written after the header so a new slip already has its ID when
					// they are saved.
					zuo.SaveLazy();
				}
			}
			catch (Exception ex)
			{
				// Any database or position error is rethrown as an ApplicationException with the
				// original message, and the flags below stay as they were.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Materialentnahmescheins:\n{0}", ex.Message));
			}

			// The flags are cleared only after the header and all positions were written.
			geändert = false;
			neu = false;
		}

		/// <summary>
		/// Lädt den Materialentnahmeschein aus der Datenbank im physischen Dateisystem
		/// </summary>
		private void Load()
		{
			// The inner join with the order table means that a slip whose AuftragID has no order
			// row returns no row, and the fields keep their previous values.
			string strSQL = "SELECT ms.AuftragID, ms.aMaterialentnahmescheinnummer, ";
			strSQL += "ms.dateAngelegt, ms.Bearbeiter, f.aAuftragnummer ";
			strSQL += "FROM Materialentnahmeschein ms, Fertigungsauftrag f ";
			strSQL += "WHERE ms.AuftragID = f.AuftragID AND MaterialentnahmescheinID = " + materialentnahmescheinID;


			try
			{
				using (DataReaderEx dRead = dbConn.getResultReaderEx(strSQL, null))
				{
					while(dRead.Read())
					{
						// If several rows came back, the values of the last one would remain.
						auftragID = dRead.GetInt32("AuftragID");
						aMaterialentnahmescheinnummer = dRead.GetString("aMaterialentnahmescheinnummer");
						dateAngelegt = dRead.GetFenvitoDate("dateAngelegt");
						auftragsnummer = dRead.GetString("aAuftragnummer");
						// The editor is rebuilt as a user object from the stored user ID.
						bearbeiter = new Benutzerverwaltung.User(user, dRead.GetInt32("Bearbeiter"));
					}
				}

				// Positions are always reloaded from the database for this slip ID, replacing any
				// list held in memory.
				positionen = EntnahmeEinlagerungZuo.Load(0,materialentnahmescheinID,false);
				foreach(EntnahmeEinlagerungZuo entnahmeEinlagerungZuo in positionen)
				{
					// Each position is matched by PositionID against all positions of the order;
					// using the getter loads the order here if it is not cached yet.
					foreach(FertigungsauftragPosition fap in Fertigungsauftrag.GetAllePositionen())
					{
						if (entnahmeEinlagerungZuo.PositionID == fap.ID)
						{
							entnahmeEinlagerungZuo.Auftragsposition = fap;
							break;
						}
					}
					// A position without a matching order position aborts the whole load, and the
					// message is wrapped again by the catch below.
					if (entnahmeEinlagerungZuo.Auftragsposition == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Es herscht eine Inkonsitenz hinsichtlich der IDs!"));
					}
				}
				// The locker is created only after every position was resolved.
				rowLocker = CreateDataRowLocker();
			}
			catch(Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Materialentnahmescheines:\n{0}" ,ex.Message));
			}
		}

        /// <summary>
        /// Legt fest das einer Änderung stattgefuden hat
        /// </summary>
        public void SetModified() => geändert = true;

        /// <summary>
        /// Verwirft die aktuell vorgenommen Änderungen
        /// </summary>
        public void Reject()
		{
			// Discards in-memory changes to the positions only; header fields such as number, date
			// or editor are not reset here.
			geändert = false;
			// Unlike Load, positions without a matching order position keep a null
			// Auftragsposition instead of raising an error.
			positionen = EntnahmeEinlagerungZuo.Load(0,ID,false);
			foreach(EntnahmeEinlagerungZuo pos in positionen)
				foreach(FertigungsauftragPosition fap in fertigungsauftrag.GetAllePositionen())
					if (pos.PositionID == fap.ID)
						pos.Auftragsposition = fap;			
		}

		/// <summary>
		/// löscht den Datenbankeintrag des Materialentnahmescheins
		/// </summary>
		public void Delete()
		{
			// A slip that was never inserted has no row to delete, so only the in-memory positions
			// are reset.
			if (neu)
			{
				Reject();
				return;
			}

			try
			{
				// Deletes only the header row of this slip; positions are not touched by this
				// method.
				dbConn.DeleteRow("Materialentnahmeschein","MaterialentnahmescheinID=" + materialentnahmescheinID);
			}
			catch(Exception e)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Materialentnahmescheines:\n{0}", e.Message));
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			// The lock always belongs to the current user and addresses the slip row by its
			// primary key.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Materialentnahmeschein", "MaterialentnahmescheinID", this.ID);
		}
		#endregion

        #region ILockableDatenSatz Members

        /// <summary>
        /// Needs a locker, which exists only after Load or the first Save of a new slip.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // When the slip lock is granted, the slip is reloaded so editing starts from the
                // current database state.
                if (rowLocker.QueryEditmode())
                {
                    Load();
                }
                // The result depends only on the order lock, so the slip counts as editable just
                // when its production order can also be edited.
                if(Fertigungsauftrag.QueryEditmode())
                {
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by someone else reaches the caller as an ApplicationException naming
                // that user.
                throw new ApplicationException(Sprachtools.Translate("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        /// <summary>
        /// False while no locker exists, i.e. for a new, unsaved slip.
        /// </summary>
        public bool Editiermodus => (rowLocker != null && rowLocker.Editiermodus);

        public void LeaveEditmode()
        {
            // The order lock is released only when the order is not loaded in its own edit form,
            // so that form keeps its lock.
            rowLocker?.LeaveEditmode();
            if (Fertigungsauftrag != null && !Fertigungsauftrag.InEditFormGeladen)
                Fertigungsauftrag.LeaveEditmode();
        }

        #endregion

        #region Entnahmebuchung
        /// <summary>
        /// Books all pending positions in one transaction; autoEntnahmeBeiBDE chooses between
        /// matching reservations to the remaining need and simply reducing the proposal's
        /// reservation.
        /// </summary>
        public void Entnahme(bool autoEntnahmeBeiBDE)
        {
            try
            {
                // Every booking below shares this transaction; any exception rolls back
                // everything, including positions already processed.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                foreach (EntnahmeEinlagerungZuo zuo in this.Positionen)
                {
                    //wenn schon durchgeführt, dann überspringen, damit können auch Entnahmen vorkommen, die im Materialentnahmeschein enthalten sind, die aber nicht durchgeführt worden, da diese als "nicht zu entnehmen" gesetzt wurden
                    if (zuo.WurdeDurchgeführt || zuo.EntnahmeVorschlagID <= 0) continue;
                    // The withdrawal proposal supplies the material position, the variant and the
                    // reservation used for the stock check.
                    var evorschlag = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(zuo.EntnahmeVorschlagID);
                    //Bei einer automatischen Entnahme, soll auch keine 0-Menge entnommen werden, zu diesen evorschlägen zählen auch die Reststücke.
                    if (zuo.Menge.Wert == 0M) continue;

                    // Positions reloaded by Reject may lack their order position; only the direct
                    // sub-positions of the main position are searched, and a position that is not
                    // found is skipped without a message.
                    if (zuo.Auftragsposition == null)
                    {
                        FertigungsauftragPosition fap = FindFap(Fertigungsauftrag.HauptPosition.UnterPositionen, zuo.PositionID);
                        if (fap == null)
                            continue;
                        zuo.Auftragsposition = fap;
                    }
                    // Without a material position for the position's technology position, nothing
                    // is booked for this entry.
                    MatZuordnungBase bg = evorschlag.GetMatBgPos(zuo.Auftragsposition.TechPosition);
                    if (bg == null) continue;
                    // Customer-supplied material is only booked when the order has document
                    // assignments; otherwise the user is notified and the position is skipped.
                    if(bg.IsKundenbeistellung && fertigungsauftrag.BelegZuordnungCollection.Count == 0)
                    {
                        WindowsControlLibrary.FenvitoEvents.Notification(Sprachtools.Translate("Kundenbeistellungen dürfen nur innerhalb eines Kundenauftrags verwendet werden: {0} - {1}", bg.Nummer, bg.Bezeichnung));
                        continue;
                    }
                    // Real stock movements happen only for variant IDs above 1 with stock
                    // management; every other position only raises the actual quantity in the else
                    // branch.
                    if (bg.VariantenID > 1  && zuo.Auftragsposition.WaWiArtikel.BasisArtikel.Bestandführung)
                    {
                        //Bei der Überprüfung, ob der Negativbestand zugelassen wird, auch auf
                        //die Reservierungen des FAs achten

                        int[] kundenIDs = null;

                        if (bg.IsKundenbeistellung)
                        {
                            // For customer-supplied material, availability is limited to the
                            // order's customers.
                            kundenIDs = fertigungsauftrag.GetKundenIDs();
                        }
                            // Availability is taken at the current database time for the
                            // proposal's variant and storage place, with the proposal's
                            // reservation passed in; a negative result counts as zero.
                            decimal lagerbestandDerReservierungFuerFa = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(evorschlag.VarID,
                            zuo.Lagerplatz, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(), 100, true, evorschlag.ReservID,kundenIDs);
                        if (lagerbestandDerReservierungFuerFa < 0)
                        {
                            lagerbestandDerReservierungFuerFa = 0;
                        }

                        ArtikelModul.Artikel zuordnungsartikel = ArtikelModul.Artikel.Load(evorschlag.VarID);
                        // If the reloaded article is the same as the order position's article, the
                        // position gets the freshly loaded instance.
                        if (zuordnungsartikel.ID > 1 && zuordnungsartikel.ID == zuo.Auftragsposition.WaWiArtikel.ID)
                        {
                            zuo.Auftragsposition.WaWiArtikel = zuordnungsartikel;
                        }
                        // The available quantity is converted from the sales unit into the PPS
                        // unit so it can be compared with the requested quantity.
                        WertEinheit wevkVerfuegbar = new WertEinheit(zuordnungsartikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerbestandDerReservierungFuerFa), zuordnungsartikel.BasisArtikel.PPSEinheit);
                        if (wevkVerfuegbar.Wert < 0)
                        {
                            wevkVerfuegbar.Wert = 0;
                        }

                        // Example: 10 requested and 6 available leads into the shortage handling;
                        // 6 requested and 10 available skips it.
                        if (zuo.Menge > wevkVerfuegbar) //Negativbestand???
                        {

                            //Lagerbestand negativ, wenn entnommen wird
                            System.Windows.Forms.DialogResult dlgres;

                            // When negative stock is not allowed and nothing is available, the
                            // position is deleted and skipped. When some stock is available, Yes
                            // lowers the quantity to what is available, No deletes the position,
                            // and Cancel aborts the whole booking.
                            if (zuordnungsartikel.BasisArtikel.NegativbestandZulassen == false)
                            { //Negativbestand art nicht zugelassen
                                System.Windows.Forms.Form dlg;
                                if (wevkVerfuegbar.Wert <= 0)
                                {
                                    //Keine Menge verfügbar, keine Entnahme möglich
                                    dlg = WindowsControlLibrary.ProgressDialogAsync.SuspendProgressbar();
                                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Die Entnahme von {0} würde einen negativen Lagerbestand erzeugen!\nBitte überprüfen sie die eingetragenen Mengen.\nDie Entnahme wird abgebrochen.", bg.Bezeichnung),
                                        Sprachtools.Translate("Achtung!"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    zuo.Delete();
                                    ProgressDialogAsync.ResumeProgressbar(dlg);
                                    continue; //Materialposition überspringen
                                }
                                else
                                {
                                    //Angeforderte Menge überschreitet verfübare Menge, fordere zur Nachfrage auf
                                    //ob die momentan verfügbare Meng aus dem Lager entnommen werden soll

                                    dlg = WindowsControlLibrary.ProgressDialogAsync.SuspendProgressbar();
                                    dlgres = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Die Entnahme von {0} würde einen negativen Lagerbestand erzeugen!\nSoll stattdessen nur die verfügbare Menge ({1} statt {2}) entnommen werden?", bg.Bezeichnung, wevkVerfuegbar.ToString("n4"), zuo.Menge.ToString("n4")),
                                        Sprachtools.Translate("Achtung!"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
                                    if (dlgres == System.Windows.Forms.DialogResult.No)
                                    {
                                        zuo.Delete();
                                        ProgressDialogAsync.ResumeProgressbar(dlg);
                                        continue;
                                    }
                                    else if (dlgres == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        ProgressDialogAsync.ResumeProgressbar(dlg);
                                        // Throwing here rolls back the transaction, and the
                                        // finally block reloads the positions.
                                        throw new ApplicationException(Sprachtools.Translate("Abbruch durch Benutzer"));
                                    }
                                    else
                                    {
                                        // Example: 10 requested with 6 available becomes a
                                        // withdrawal of 6.
                                        zuo.Menge = wevkVerfuegbar;
                                        ProgressDialogAsync.ResumeProgressbar(dlg);
                                    }
                                }
                            }
                            else
                            {
                                //Negativbestand zugelassen
                                if (zuordnungsartikel.BasisArtikel.Negativbestandwarnung)
                                {
                                    System.Windows.Forms.Form dlg = WindowsControlLibrary.ProgressDialogAsync.SuspendProgressbar();
                                    dlgres = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für das Material '{0}' steht im Lager '{1}' nicht die komplette Menge bereit!\nDer Lagerbestand würde negativ werden!\nSoll die benötigte Menge {2} trotzdem aus dem Lager entnommen werden?", zuordnungsartikel.Bezeichnung, zuo.LagerPlatzBezeichnungKomplett, zuo.Menge.ToString("n4")),
                                         Sprachtools.Translate("Achtung!"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                                    if (dlgres == System.Windows.Forms.DialogResult.No)
                                    {
                                        zuo.Delete();
                                        ProgressDialogAsync.ResumeProgressbar(dlg);
                                        continue;
                                    }
                                    else if (dlgres == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        ProgressDialogAsync.ResumeProgressbar(dlg);
                                        throw new ApplicationException(Sprachtools.Translate("Abbruch durch Benutzer"));
                                    }
                                    ProgressDialogAsync.ResumeProgressbar(dlg);
                                }
                            }
                        }

                        // The order position's article decides which of the four booking paths
                        // below is taken.
                        ArtikelModul.Artikel artikel = zuo.Auftragsposition.WaWiArtikel;

                        // With both numbering and residual pieces, each selected object is handled
                        // by its runtime type, and residual pieces first copy serial, batch and
                        // drawing number from their stock object onto the position.
                        if (artikel.NummernverwaltungInLager && artikel.Reststückverwaltung)
                        {
                            foreach (object objekt in zuo.EntnahmeEinzelobjekte)
                            {
                                if (objekt is ArtikelModul.Reststückverwaltung.Reststück)
                                {
                                    ArtikelModul.Reststückverwaltung.Reststück rs = objekt as ArtikelModul.Reststückverwaltung.Reststück;
                                    LagerModul.LagerEinzelobjekt leo_Rs = new LagerModul.LagerEinzelobjekt(this.user, rs.LagerEinzelobjektID);
                                    zuo.Serial = leo_Rs.Serial; zuo.Charge = leo_Rs.Charge; zuo.Zeichnungsnummer = leo_Rs.Zeichnungsnummer;
                                    ReststückEntnehmen(rs, zuo);
                                    // After the residual piece is booked, its stock object is
                                    // linked to the order position as well.
                                    leo_Rs.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
                                    leo_Rs.Save();
                                }
                                else if (objekt is LagerModul.LagerEinzelobjekt)
                                {
                                    LagereinzelobjektEntnehmen(objekt as LagerModul.LagerEinzelobjekt, zuo);
                                }
                            }
                        }
                        else if (artikel.Reststückverwaltung)
                        {
                            if (zuo.Menge.Wert >= 0)
                            {
                                if (zuo.EntnahmeEinzelobjekte.Count > 0)
                                {
                                    foreach (ArtikelModul.Reststückverwaltung.Reststück rs in zuo.EntnahmeEinzelobjekte)
                                        ReststückEntnehmen(rs, zuo);
                                }

                                if (zuo.Menge.Wert > 0)
                                {
                                    // The number is cleared so the plain quantity is not recorded
                                    // under the last residual piece's number.
                                    zuo.Reststücknummer = "";
                                    CreateReststückDummy(zuo, artikel);
                                    MaterialEntnehmen(zuo);
                                }
                            }
                            else if (zuo.Menge.Wert < 0)
                            {
                                //Da dies nur bei automatisch erstellten Materialentnahmescheinpositionen vorkommen sollte,
                                //tritt dieser Fall vermutlich nie ein.
                                MaterialZurückgeben(zuo, true);
                            }
                        }
                        else if (artikel.NummernverwaltungInLager)
                        {
                            // Each selected object is cast to a numbered stock object and booked
                            // on its own, so its dialog can split it.
                            foreach (LagerModul.LagerEinzelobjekt leo in zuo.EntnahmeEinzelobjekte)
                            {
                                LagereinzelobjektEntnehmen(leo, zuo);
                            }
                        }
                        else
                        {
                            // Zero quantities were already skipped above, so only the sign decides
                            // between withdrawal and return.
                            if (zuo.Menge.Wert > 0)
                            {
                                MaterialEntnehmen(zuo);
                            }
                            else if (zuo.Menge.Wert < 0)
                            {
                                //Da dies nur bei automatisch erstellten Materialentnahmescheinpositionen vorkommen sollte,
                                //tritt dieser Fall vermutlich nie ein.
                                MaterialZurückgeben(zuo, true);
                            }

                        }

                        // In automatic mode, reservations are matched to the remaining need of the
                        // order position rather than reduced by the booked quantity.
                        if (autoEntnahmeBeiBDE)
                        {
                            //Wenn eine Reserv. existiert, so muss 
                            //die Reservierung durch die Entnahme an den Auftrag
                            //angeglichen werden
                            ReservierungenAngleichenBeiBDE(zuo, artikel);
                        }
                        else
                        {
                            // Otherwise the proposal's reservation is reduced by the withdrawn
                            // quantity converted back to sales units; for example, a reservation
                            // of 8 and a withdrawal of 3 leave 5. Reservations of zero or less
                            // stay unchanged.
                            LagerModul.Lagerplanung lp_evorschlagres = new LagerModul.Lagerplanung(evorschlag.ReservID);
                            if (lp_evorschlagres.Menge > 0.0M)
                            {
                                //Wenn Reserv in PPSEINHEITEN größer 0 dann den entnommenen Teil abziehen
                                lp_evorschlagres.Menge = lp_evorschlagres.Menge - zuordnungsartikel.BasisArtikel.PpsEinheitZuVkEinheit(zuo.Menge.Wert);
                                lp_evorschlagres.Save();
                            }
                        }
                    }
                    else
                    {
                        // Without stock management, only the actual quantity grows, and the entry
                        // is marked done with the database time and the current user.
                        zuo.Auftragsposition.IstMenge = zuo.Auftragsposition.IstMenge + zuo.Menge;
                        zuo.Auftragsposition.SaveMengen();
                        zuo.IstEntnahme = true;
                        zuo.WurdeDurchgeführt = true;
                        zuo.Eintrag = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
                        zuo.Bearbeiter = Benutzerverwaltung.User.Current.ToString();
                        zuo.Save();
                    }
                    // In both branches, the material position takes over the order position's
                    // withdrawn quantity; only MaterialPosition instances are written back.
                    bg.EntnommeneMenge = zuo.Auftragsposition.Entnahme;
                    if (bg is MaterialPosition)
                        (bg as MaterialPosition).Update();
                }
                // Delivery availability of documents is refreshed once after all positions and
                // still inside the transaction.
                LagerModul.Lagerverwaltung.UpdateBelegeLieferbarkeit();
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
            finally
            {
                // Runs after commit as well as after rollback, so positions deleted or shortened
                // by the dialogs are replaced by the stored state.
                Reject();
            }
        }

        /// <summary>
        /// Follows rootID upwards, loading each parent order, until it reaches an order without a
        /// root. A customer order returns its document assignments; any other order shows an error
        /// and returns null.
        /// </summary>
        private BelegZuordnungCollection KundenUnterauftrag(Fertigungsauftrag FAAuftrag)
        {
            if (FAAuftrag.rootID != 0)
            {
                return KundenUnterauftrag(new Fertigungsauftrag(FAAuftrag.rootID));
            }
            else
            {
                if (FAAuftrag.Art != PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Kundenauftrag)
                {
                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Dieser Fertigungsauftrag ist Unterauftrag eines Lagerauftrags.\r\nKundenbeistellungen können darin nicht verwendet werden, da diese immer einen speziellen Kunden zugeordnet sind."), Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return null;
                }
                else
                {
                    return FAAuftrag.BelegZuordnungCollection;
                }
            }
        }

        #region Aktulisierung der Reservierungen
        /// <summary>
        /// Remaining need is target minus actual quantity, converted into the PPS unit and then
        /// into sales units by dividing by the factor, where a factor of 0 leaves the value as is.
        /// Example: target 20, actual 14 and factor 2 give a need of 3.
        /// </summary>
        private void ReservierungenAngleichenBeiBDE(EntnahmeEinlagerungZuo zuo, ArtikelModul.Artikel artikel)
        {
            WindowsControlLibrary.WertEinheit tempMaterialENG = new WertEinheit(zuo.Auftragsposition.SollMenge - zuo.Auftragsposition.IstMenge);
            if (tempMaterialENG.AktEinheit != artikel.BasisArtikel.PPSEinheit)
            {
                tempMaterialENG.ConvertTo(artikel.BasisArtikel.PPSEinheit);
            }
            decimal tempMaterialV = artikel.BasisArtikel.FaktorVkZuPPS == 0M ? tempMaterialENG.Wert : tempMaterialENG.Wert / artikel.BasisArtikel.FaktorVkZuPPS; //in VKEinheiten

            decimal reservierteMengeVKEinheit = 0M;
            List<LagerModul.Lagerplanung> loeschmenge;
            // Loads the reservations for this article and order position and sums them into
            // reservierteMengeVKEinheit.
            loeschmenge = GetReservierungen(artikel.ID, zuo.Auftragsposition.ID, ref reservierteMengeVKEinheit);
            // Reservations are trimmed only when the need is below the reserved total; otherwise
            // the variant's planning is only recalculated.
            if (tempMaterialV < reservierteMengeVKEinheit)
            {
                //reservierung reduzieren
                if (tempMaterialV > 0)
                {
                    foreach (LagerModul.Lagerplanung l in loeschmenge)
                    {
                        if (tempMaterialV <= 0)
                        {
                            l.Delete();
                            continue;
                        }

                        // Reservations are used up in list order: each one that fits completely is
                        // kept, the first that does not fit is cut down to the rest, later ones are
                        // deleted. Example: need 5, reservations 3 and 4 give keep 3, then set 4 to 2.
                        if (l.Menge <= tempMaterialV)
                        {
                            tempMaterialV -= l.Menge;
                        }
                        else
                        {
                            l.Menge = tempMaterialV;
                            l.Save();
                            tempMaterialV = 0;
                        }
                    }
                }
                else
                {
                    // With no remaining need, every reservation is deleted at once, or, if none
                    // exists, the variant's planning is recalculated.
                    if (loeschmenge.Count > 0)
                        LagerModul.Lagerplanung.DeleteMultipleDatasets(loeschmenge);
                    else
                        LagerModul.Lagerplanung.UpdateLagervariante(artikel.ID);
                }
            }
            else
            {
                //Da wird mehr enfommen als reserviert, d.h. Aktuallisierung
                LagerModul.Lagerplanung.UpdateLagervariante(artikel.ID);
            }
        }
        
        /// <summary>
        /// Uses the same need calculation as the BDE case. When reservations exist and the need now
        /// exceeds the reserved total, only the first reservation grows by the difference; for
        /// example, a need of 7 and 4 reserved add 3.
        /// </summary>
        private void ReservierungenAngleichenBeiRückgabe(EntnahmeEinlagerungZuo zuo, ArtikelModul.Artikel artikel)
        {
            //Zurückgabe des Materials an den Lagerplatz, d.h. es müssen der Auftrag sowie die Reservierung aktualisiert werden

            WindowsControlLibrary.WertEinheit tempMaterialENG = new WertEinheit(zuo.Auftragsposition.SollMenge - zuo.Auftragsposition.IstMenge);

            if (tempMaterialENG.AktEinheit != artikel.BasisArtikel.PPSEinheit)
            {
                tempMaterialENG.ConvertTo(artikel.BasisArtikel.PPSEinheit);
            }
            decimal tempMaterialNeuV = artikel.BasisArtikel.FaktorVkZuPPS == 0M ? tempMaterialENG.Wert : tempMaterialENG.Wert / artikel.BasisArtikel.FaktorVkZuPPS; //in VKEinheiten

            decimal reservierteMengeVKEinheit = 0M;
            List<LagerModul.Lagerplanung> liste = GetReservierungen(artikel.ID, zuo.Auftragsposition.ID, ref reservierteMengeVKEinheit);

            if (liste.Count > 0 && tempMaterialNeuV > reservierteMengeVKEinheit)
            {
                LagerModul.Lagerplanung lplanung = liste[0];
                lplanung.Menge = lplanung.Menge + (tempMaterialNeuV - reservierteMengeVKEinheit);
                lplanung.Save();
            }
            //wenn liste = 0, dann gibt es die Reservierung schon nicht mehr, weil sie bei
            //Fertigstellung gelöscht wurden.
        }
        #endregion

        /// <summary>
        /// Adds the reservation quantities to the incoming value of the ref parameter; the callers
        /// shown start it at 0.
        /// </summary>
        private List<LagerModul.Lagerplanung> GetReservierungen(int artikelID, int fapID, ref decimal reservierteMengeVKEinheit)
        {
            List<LagerModul.Lagerplanung> reservierungen = LagerModul.Lagerplanung.LoadLagerplanungen(artikelID, fapID);

            foreach (LagerModul.Lagerplanung l in reservierungen)
            {
                reservierteMengeVKEinheit = reservierteMengeVKEinheit + l.Menge;
            }
            return reservierungen;
        }


        /// <summary>
        /// Runs at most once per database: an existing marker row in dbwartung ends the call. The
        /// marker is written before any correction, so later calls return at once whatever this run
        /// does.
        /// </summary>
        public static void KorrigiereReservierungen()
        {
            using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT wartungid, aBemerkung FROM dbwartung WHERE aVersion ='2.1.02' AND etyp = 2"))
            {
                if (reader.Read()) return;
            }

            Parameter[] prs = new Parameter[] { new Parameter("eTyp", 2), new Parameter("Zeitpunkt", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime()), 
                new Parameter("aVersion", "2.1.02"), new Parameter("aBemerkung", "Korrektur Reservierungen") };
            Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("dbwartung", prs);

            //Query auf Varianten, bei denen eine Reserv. auf einen abgeschlossenen FA (kein Kunde/Lagerauftrag) vorhanden ist,
            //aber in der FAP die sollMenge = istMenge ist

            string query = @"SELECT DISTINCT positionid FROM (
SELECT SUM(lp.fpmenge) AS fpReserv, fap.positionid, fap.fpSollmenge, fap.fpSollmengeWE, fap.fpIstmenge, fap.fpIstmengeWE
FROM lagerplanung lp 
JOIN fertigungsauftrag f ON f.auftragid = lp.fertigungsauftragid AND f.estatus = 3 AND lp.eplanungstyp = 3
JOIN fertigungsauftragsposition fap ON fap.auftragid = f.auftragid AND lp.variantenid = fap.komponentenid AND fap.etyp = 6 AND lp.variantenid > 1
JOIN entnahmevorschlag ev ON ev.fapid = fap.positionid AND ev.reservid = lp.lagerplanungid
GROUP BY fap.positionid
ORDER BY lagerplanungid DESC) AS t
WHERE fpSollmenge - fpIstmenge < fpReserv AND fpReserv > 0";

            try
            {
                // The progress bar is disposed in the finally block on every path.
                WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Reservierungen werden überprüft..."));

                //Liste aller betroffenen Positionen erstellen
                ArrayList positionenListe = new ArrayList();
                // All position IDs are read first, so this reader is closed before the
                // per-position queries run.
                using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (dr.Read())
                    {
                        positionenListe.Add(dr.GetInt32("positionid"));
                    }
                }

                //Anschließend über jeden Eintrag loopen und die Reserv. aktualisieren
                foreach (int positionid in positionenListe)
                {
                    //Zuerst den Summenmengeneintrag / Reserv von FAP holen, dann Reserv-Positionen holen und löschen
                    string queryReserv = @"SELECT lp.fpmenge, lp.lagerplanungid, fap.fpSollmenge, fap.fpSollmengeWE, fap.fpIstmenge, fap.fpIstmengeWE, IF (ba.fpfaktorvkzupps = 0, 1, ba.fpfaktorvkzupps) AS fpfaktorvkzupps, ba.ppseinheitid
FROM fertigungsauftragsposition fap
JOIN fertigungsauftrag f ON fap.auftragid = f.auftragid AND fap.positionid = " + positionid + @" JOIN lagerplanung lp ON f.auftragid = lp.fertigungsauftragid AND f.estatus = 3 AND lp.eplanungstyp = 3 AND lp.variantenid = fap.komponentenid
JOIN entnahmevorschlag ev ON ev.fapid = fap.positionid AND ev.reservid = lp.lagerplanungid
JOIN varianten v ON v.variantenid = lp.variantenid
JOIN basisartikel ba ON ba.basisartikelid = v.basisartikelid
ORDER BY lagerplanungid DESC";

                    decimal reservierteMengeVKEinheit = 0M;
                    decimal tempMaterialV = 0M;

                    ArrayList loeschmenge = new ArrayList();

                    using (IDataReaderEx dReserv = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(queryReserv))
                    {
                        while (dReserv.Read())
                        {
                            //Berechne die Menge, die der Fertigungsauftrag in PPS-Einheiten-haben will
                            //zuerst Menge holen, von Einzel- zu Stechnole umrechnen und dann ist es die benötigte Material-Menge für den FA
                            bool first = true;

                            try
                            {
                                if (first)
                                {
                                    Einheit ppsEinheit = WindowsControlLibrary.Einheiten.GetEinheitByID(dReserv.GetInt32("ppseinheitid"));

                                    // Need is the position's target minus actual quantity,
                                    // converted into the PPS unit and then divided by the factor
                                    // to give sales units.
                                    WertEinheit tempMaterialENG = WE.GetWertEinheit(dReserv, "fpSollMenge") - WE.GetWertEinheit(dReserv, "fpIstMenge");
                                    if (tempMaterialENG.AktEinheit != ppsEinheit)
                                    {
                                        tempMaterialENG.ConvertTo(ppsEinheit);
                                    }
                                    tempMaterialV = dReserv.GetDecimal("fpfaktorvkzupps") == 0M ? tempMaterialENG.Wert : tempMaterialENG.Wert / dReserv.GetDecimal("fpfaktorvkzupps"); //in VKEinheiten

                                    first = false;
                                }

                                loeschmenge.Add(new LagerModul.Lagerplanung(dReserv.GetInt32("lagerplanungid")));

                                // A row that throws is left out of both the deletion list and the
                                // reserved sum.
                                reservierteMengeVKEinheit = reservierteMengeVKEinheit + dReserv.GetDecimal("fpMenge");
                            }
                            catch (Exception)
                            {
                            }

                        }
                    }
                    // Same trimming as the BDE case: reservations are used up in query order, the
                    // first one that does not fit is cut to the rest, and later ones are deleted.
                    if (tempMaterialV < reservierteMengeVKEinheit)
                    {
                        //reservierung reduzieren
                        if (tempMaterialV > 0)
                        {
                            foreach (LagerModul.Lagerplanung l in loeschmenge)
                            {
                                if (tempMaterialV <= 0)
                                {
                                    l.Delete();
                                    continue;
                                }

                                if (l.Menge <= tempMaterialV)
                                {
                                    tempMaterialV = tempMaterialV - l.Menge;
                                }
                                else
                                {
                                    l.Menge = tempMaterialV;
                                    l.Save();
                                    tempMaterialV = 0;
                                }
                            }
                        }
                        else
                        {
                            if (loeschmenge.Count > 0)
                            {
                                // With no remaining need, all listed reservations go in one
                                // statement; IDs 5 and 9 produce "DELETE FROM lagerplanung WHERE
                                // lagerplanungid IN (5,9)".
                                string queryDel = "DELETE FROM lagerplanung WHERE lagerplanungid IN (" + ((LagerModul.Lagerplanung)loeschmenge[0]).ID;

                                for (int i = 1; i < loeschmenge.Count; i++)
                                {
                                    queryDel += "," + ((LagerModul.Lagerplanung)loeschmenge[i]).ID;
                                }
                                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(queryDel + ")");
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
            }
	    }

        /// <summary>
        /// Linear search by ID in the given list only, with no descent into nested positions; the
        /// first match wins, and null means not found.
        /// </summary>
        private FertigungsauftragPosition FindFap(ArrayList positionen, int posid)
        {
            foreach (FertigungsauftragPosition fap in positionen)
            {
                if (fap.ID == posid)
                    return fap;
            }
            return null;
        }

        /// <summary>
        /// An unnamed residual piece of the same variant on the order position is enough; only when
        /// none exists is a new one created and linked to the order position.
        /// </summary>
        private void CreateReststückDummy(EntnahmeEinlagerungZuo zuo,ArtikelModul.Artikel artikel)
        {
            bool vorhandeneAngelegteReststücke = false;
            foreach (ArtikelModul.Reststückverwaltung.Reststück rs in zuo.Auftragsposition.Reststücke)
            {
                //Es müssen neue Reststücke angelegt werden, falls keine übrig sind
                if (string.IsNullOrEmpty(rs.Reststücknummer) && rs.VariantenID == artikel.VariantenID)
                {
                    vorhandeneAngelegteReststücke = true;
                }
            }

            if (!vorhandeneAngelegteReststücke)
            {
                ArtikelModul.Reststückverwaltung.Reststück rs = new ArtikelModul.Reststückverwaltung.Reststück(artikel, false);
                rs.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
                rs.Save();
            }
        }

        private void MaterialEntnehmen(EntnahmeEinlagerungZuo zuo)
        {
            // Books the entry's quantity from its storage place against the order position, then
            // persists the position's quantities.
            zuo.Auftragsposition.Lagerentnahme(zuo.Menge, zuo.Lagerplatz, this, zuo);
            zuo.Auftragsposition.SaveMengen();
        }

        /// <summary>
        /// Tries each document assignment's customer in order and stops at the first successful
        /// withdrawal; an empty collection or no success returns false.
        /// </summary>
        private bool MaterialEntnehmenKBS(EntnahmeEinlagerungZuo zuo, BelegZuordnungCollection bZuoColl)
        {
            foreach (BelegZuordnung bZuo in bZuoColl)
            {
                if (zuo.Auftragsposition.Lagerentnahme(zuo.Menge, zuo.Lagerplatz, GeschäftspartnerModul.Geschäftspartner.GeschäftspartnerLaden(bZuo.KundenID), zuo))
                {
                    zuo.Auftragsposition.SaveMengen();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With rückgabeDurchMaterialentnahme, the sign is flipped only for the call to Einlagern
        /// and flipped back afterwards; an entry of -2 stores 2, and the entry keeps -2.
        /// </summary>
        private void MaterialZurückgeben(EntnahmeEinlagerungZuo zuo, bool rückgabeDurchMaterialentnahme)
        {
            zuo.Auftragsposition.Lagerplatz = zuo.Lagerplatz;

            if (rückgabeDurchMaterialentnahme) zuo.Menge.Wert = -zuo.Menge.Wert;
            zuo.Auftragsposition.Einlagern(zuo.Menge);
            zuo.Auftragsposition.SaveMengen();
            if (rückgabeDurchMaterialentnahme) zuo.Menge.Wert = -zuo.Menge.Wert;
        }

        /// <summary>
        /// The quantity dialog appears only for articles numbered in stock, without residual pieces
        /// and whose serial number mode is not LagerPlusVerkauf. All other articles book the whole
        /// object directly.
        /// </summary>
        private void LagereinzelobjektEntnehmen(LagerModul.LagerEinzelobjekt leo, EntnahmeEinlagerungZuo zuo)
        {

            if (zuo.Auftragsposition.WaWiArtikel.BasisArtikel.SerienNrVerw != ArtikelModul.SerienNrVerw.LagerPlusVerkauf
                && !zuo.Auftragsposition.WaWiArtikel.Reststückverwaltung
                && zuo.Auftragsposition.WaWiArtikel.NummernverwaltungInLager)
            {
                ChargenmengeDialog chdlg = new ChargenmengeDialog(leo, zuo.Auftragsposition.WaWiArtikel, true);
                DialogResult res = chdlg.ShowDialog();

				// A partial withdrawal copies the object, assigns the copy to the order position
				// with the dialog quantity converted into sales units, and books using both the
				// copy and the original.
				if (res == System.Windows.Forms.DialogResult.OK && !chdlg.Komplettentnahme)
				{
					LagerModul.LagerEinzelobjekt leo_lager = new LagerModul.LagerEinzelobjekt(leo);
                    leo_lager.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
					leo_lager.Menge = zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(chdlg.Entnahmemenge);
					leo_lager.Save();
					leo.Save();

					WindowsControlLibrary.WertEinheit wevk = new WertEinheit(chdlg.Entnahmemenge, zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);
					zuo.Auftragsposition.Lagerentnahme(wevk, leo_lager, leo, this, zuo.EntnahmeVorschlagID);
					zuo.Auftragsposition.SaveMengen();
				}
                else if (res == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Cancel books nothing for this object.
                    return;
                }
                else
				{
					// A full withdrawal, or any other dialog result, assigns the whole object and
					// books its quantity converted from sales into PPS units.
					leo.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
					leo.Save();
					WindowsControlLibrary.WertEinheit wevk = new WertEinheit(zuo.Auftragsposition.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge), zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);
					zuo.Auftragsposition.Lagerentnahme(wevk, leo, null, this, zuo.EntnahmeVorschlagID);
					zuo.Auftragsposition.SaveMengen();
				}
			}
			else
			{
				leo.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
				leo.Save();
				WindowsControlLibrary.WertEinheit wevk = new WertEinheit(zuo.Auftragsposition.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge), zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);
				zuo.Auftragsposition.Lagerentnahme(wevk, leo, null, this, zuo.EntnahmeVorschlagID);
				zuo.Auftragsposition.SaveMengen();
			}
        }

        /// <summary>
        /// Uses the same dialog condition as LagereinzelobjektEntnehmen, with the dialog opened in
        /// return mode.
        /// </summary>
        private void LagereinzelobjektZurückgeben(LagerModul.LagerEinzelobjekt rückgabeLEO, EntnahmeEinlagerungZuo zuo)
        {

            if (zuo.Auftragsposition.WaWiArtikel.BasisArtikel.SerienNrVerw != ArtikelModul.SerienNrVerw.LagerPlusVerkauf
                && !zuo.Auftragsposition.WaWiArtikel.Reststückverwaltung
                && zuo.Auftragsposition.WaWiArtikel.NummernverwaltungInLager
                )
            {
                ChargenmengeDialog chdlg = new ChargenmengeDialog(rückgabeLEO, zuo.Auftragsposition.WaWiArtikel, false);
                DialogResult res = chdlg.ShowDialog();
                // Only OK books anything; other results leave the object and the position
                // untouched.
                if (res == DialogResult.OK)
                {
                    decimal neuEinzulagerndeMenge = zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(chdlg.Entnahmemenge);
                    LagerModul.LagerEinzelobjekt leo_lager = chdlg.EinlagerLEO;
                    if (leo_lager == null)
                    {
                        // Without a target object chosen in the dialog, a copy starting at
                        // quantity 0 receives the returned amount.
                        leo_lager = new LagerModul.LagerEinzelobjekt(rückgabeLEO);  //neues LEO muss angelegt werden
                        leo_lager.Menge = 0M;
                    }
                    leo_lager.FertigungsauftragpositionID = 0;
                    // Moves the amount between the objects; for example, an object holding 10 with
                    // 4 returned keeps 6 and the target gains 4.
                    rückgabeLEO.Menge = rückgabeLEO.Menge - neuEinzulagerndeMenge;
                    leo_lager.Menge = leo_lager.Menge + neuEinzulagerndeMenge;
                    rückgabeLEO.Save();
                    leo_lager.Save();
                    zuo.Auftragsposition.NummerobjektEinlagern(leo_lager, neuEinzulagerndeMenge);
                    zuo.Auftragsposition.SaveMengen();
                }
            }
            else
            {
                // Without the dialog, the whole object is detached from the order position and
                // stored again.
                rückgabeLEO.FertigungsauftragpositionID = 0;
                rückgabeLEO.Save();
                zuo.Auftragsposition.NummerobjektEinlagern(rückgabeLEO);
                zuo.Auftragsposition.SaveMengen();
            }
        }

        private void ReststückEntnehmen(ArtikelModul.Reststückverwaltung.Reststück rs, EntnahmeEinlagerungZuo zuo)
        {
            // The residual piece is linked to the order position, and its number is recorded on
            // the entry.
            rs.FertigungsauftragpositionID = zuo.Auftragsposition.ID;
            rs.Save();
            zuo.Reststücknummer = rs.Reststücknummer;

            // The piece's PPS quantity is converted into the article's PPS unit before it is
            // booked from the piece's own storage place.
            WertEinheit wevk = new WertEinheit(rs.MengePPS);
            wevk.ConvertTo(zuo.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);

            zuo.Auftragsposition.Lagerentnahme(wevk, rs.LagerPlatz, this, zuo);
            zuo.Auftragsposition.SaveMengen();
        }

        private void ReststückZurückgeben(ArtikelModul.Reststückverwaltung.Reststück rs,EntnahmeEinlagerungZuo zuo)
        {
            // Detaches the piece from the order position and records its number on the entry.
            rs.FertigungsauftragpositionID = 0;
            rs.Save();
            zuo.Reststücknummer = rs.Reststücknummer;
            // A piece with a stock object is returned together with that object; otherwise its
            // quantity is stored under its number.
            if (rs.LagerEinzelobjektID > 0)
            {
                zuo.Auftragsposition.ReststückMitNummernobjektEinlagern(rs);
            }
            else
            {
                zuo.Auftragsposition.Einlagern(rs.MengePPS, rs.Reststücknummer);
            }
            zuo.Auftragsposition.SaveMengen();
        }

        /// <summary>
        /// Mirrors Entnahme for a single entry, but shows no stock check or dialogs, and has no
        /// reservation handling except inside the quantity dialog path.
        /// </summary>
        public void Rückgabe(EntnahmeEinlagerungZuo zuo)
		{
			try
			{
				// Returns one entry in a transaction; a missing position or material position
				// leaves early after a rollback.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				var evorschlag = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(zuo.EntnahmeVorschlagID);

				if (zuo.Auftragsposition == null)
				{
					FertigungsauftragPosition fap = FindFap(Fertigungsauftrag.HauptPosition.UnterPositionen, zuo.PositionID);
					if (fap == null)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
						return;
					}
					zuo.Auftragsposition = fap;
				}
                MatZuordnungBase bg = evorschlag.GetMatBgPos(zuo.Auftragsposition.TechPosition);
                if (bg == null)
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    return;
                }

                // The branches follow those of Entnahme, each calling the matching return helper.
                if (bg.VariantenID > 1 && zuo.Auftragsposition.WaWiArtikel.BasisArtikel.Bestandführung)
                {
                    ArtikelModul.Artikel artikel = zuo.Auftragsposition.WaWiArtikel;

                    if (artikel.NummernverwaltungInLager && artikel.Reststückverwaltung)
                    {
                        foreach (object objekt in zuo.EntnahmeEinzelobjekte)
                        {
                            if (objekt is ArtikelModul.Reststückverwaltung.Reststück)
                            {
                                ArtikelModul.Reststückverwaltung.Reststück rs = objekt as ArtikelModul.Reststückverwaltung.Reststück;
                                LagerModul.LagerEinzelobjekt leo_Rs = new LagerModul.LagerEinzelobjekt(this.user, rs.LagerEinzelobjektID);
                                zuo.Serial = leo_Rs.Serial; zuo.Charge = leo_Rs.Charge; zuo.Zeichnungsnummer = leo_Rs.Zeichnungsnummer;
                                ReststückZurückgeben(rs, zuo);
                                leo_Rs.FertigungsauftragpositionID = 0;
                                leo_Rs.Save();
                            }
                            else if (objekt is LagerModul.LagerEinzelobjekt)
                            {
                                LagereinzelobjektZurückgeben(objekt as LagerModul.LagerEinzelobjekt, zuo);
                            }
                        }
                    }
                    else if (artikel.Reststückverwaltung)
                    {
                        // With residual pieces only, a negative quantity books nothing here.
                        if (zuo.Menge.Wert >= 0)
                        {
                            if (zuo.EntnahmeEinzelobjekte.Count > 0)
                            {
                                foreach (ArtikelModul.Reststückverwaltung.Reststück rs in zuo.EntnahmeEinzelobjekte)
                                    ReststückZurückgeben(rs, zuo);
                            }

                            if (zuo.Menge.Wert > 0)
                            {
                                zuo.Reststücknummer = "";
                                // The flag is false, so the quantity is stored with its sign
                                // unchanged.
                                MaterialZurückgeben(zuo, false);
                            }
                        }
                    }
                    else if (artikel.NummernverwaltungInLager)
                    {
                        foreach (LagerModul.LagerEinzelobjekt leo in zuo.EntnahmeEinzelobjekte)
                        {
                            LagereinzelobjektZurückgeben(leo, zuo);
                        }
                    }
                    else
                    {
                        MaterialZurückgeben(zuo, false);
                    }
                }
                else
                {
                    // The entry's quantity is negated in place so that adding it lowers the actual
                    // quantity; for example, actual 10 and entry 3 give an entry of -3 and actual
                    // 7, and the entry is saved as -3.
                    zuo.Menge.Wert = -zuo.Menge.Wert;
                    zuo.Auftragsposition.IstMenge = zuo.Auftragsposition.IstMenge + zuo.Menge;
                    zuo.Auftragsposition.SaveMengen();
                    zuo.IstEntnahme = true;
                    zuo.WurdeDurchgeführt = true;
                    zuo.Eintrag = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
                    zuo.Bearbeiter = Benutzerverwaltung.User.Current.ToString();
                    zuo.Save();
                }

				bg.EntnommeneMenge = zuo.Auftragsposition.Entnahme;
				if (bg is MaterialPosition)
					(bg as MaterialPosition).Update();
				LagerModul.Lagerverwaltung.UpdateBelegeLieferbarkeit();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
			finally
			{
				// Reloads the positions after commit or rollback, as in Entnahme.
				Reject();
			}
		}
        #endregion
    }

		
}
