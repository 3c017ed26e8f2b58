/*
 * Creates, loads, synchronises and documents manufacturing orders and their sub-orders, building
 * them from a technology tree and writing to the current user's database connection through
 * concatenated SQL. The parameterless constructor starts a new order with the next free number,
 * and the int constructors load an existing one. CreateFertigungsauftrag has the user confirm a
 * working copy of a technology through dialogs, optionally clears the existing positions when
 * synchronising, and takes the copy over. CreateUnteraufträge then walks all positions and, for
 * each in-house assembly, either creates a sub-order (recursively) or re-points it to an existing
 * sub-order, optionally synchronising that one through SynchronisiereUnterauftrag. CopyDoks and
 * DeleteDoks keep document rows and files in the document directories in step with the order.
 */
#pragma warning disable 1591

namespace PPS.Fertigungsaufträge
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Collections;
	using System.Text;
	using System.IO;

	using Fenvito.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
    using Fenvito.Customizing;

	using PPS.Fertigungsaufträge.Enum;

	#region Programmkommentare
	/// <summary>
	/// Class or Interface:		Fertigungsauftrag
	/// Beschreibung:			Entspricht einem Fertigungs- bzw. Lagerauftrag
	/// </summary>
	#endregion
	public partial class Fertigungsauftrag : ILockableDatensatz, Fenvito.Customizing.ICustomizedRecord
	{
        /// <summary>
        /// Returns true as soon as any technology position has at least one material position, or
        /// an assembly position that can be made in-house (CanEigenleistung). It returns false when
        /// no position qualifies, including when the technology has no positions.
        /// </summary>
        internal bool HasMaterial()
        {
            foreach (PPS.Planung.Technologien.TechnologiePosition tp in this.Technologie.Positioncollection)
            {
                // The body returns on the first element, so this loop only tests whether the
                // material collection is non-empty.
                foreach (PPS.Planung.Technologien.MaterialPosition mp in tp.MaterialCollection)
                {
                    return true;
                }

                foreach (PPS.Planung.Technologien.BaugruppenPosition bp in tp.BaugruppenCollection)
                {
                    if (bp.CanEigenleistung)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads target and good quantities of the sub-order linked to a technology position; any
        /// other position type yields null. A sub-order is linked when its ParentFAPID equals the
        /// position's TechPosMatZuordnungID or its ParentFAP equals the position's ID. Only its
        /// top-level position (oberpositionid IS NULL) is joined in. Returns null when no such
        /// sub-order row exists.
        /// </summary>
        internal static FASollUndGutmenge GetUASollUndGutmengeDB(FertigungsauftragPosition fap)
		{
			if (fap.Typ != PPS.Planung.Technologien.PositionsTyp.Technologie) return null;

			String SQL;
			SQL = "SELECT f.AuftragID, f.fpsollmenge, f.fpsollmengewe, fap.fpistmengewe, fap.fpistmenge, fap.fpmehrarbeitwe, fap.fpmehrarbeit from fertigungsauftrag f "
				+ "JOIN fertigungsauftragsposition fap ON fap.auftragid = f.auftragid "
				+ "WHERE fap.oberpositionid IS NULL AND (f.ParentFAPID="+fap.TechPosMatZuordnungID+" OR f.ParentFAP= "+fap.ID+")";

			// Only the first row read is used, and the query has no ORDER BY, so with several
			// matching sub-orders the database's row order decides.
			using (IDataReaderEx data = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL))
			{
				if (data.Read())
				{
					WertEinheit wistmenge = WE.GetWertEinheit(data, "fpistmenge");
					WertEinheit wmehrarbeit = WE.GetWertEinheit(data, "fpmehrarbeit");
					WertEinheit wsollmenge = WE.GetWertEinheit(data, "fpsollmenge");
					FASollUndGutmenge saGm = new FASollUndGutmenge();

					// Good quantity counts actual quantity plus extra work, e.g. fpistmenge 80 and
					// fpmehrarbeit 5 give a Gutmenge of 85.
					saGm.Gutmenge = wistmenge + wmehrarbeit;
					saGm.Sollmenge = wsollmenge;
					saGm.AuftragID = data.GetNullsafeInt("AuftragID");

					return saGm;
				}
			}

			return null;

		}
        /// <summary>
        /// Builds a pre-calculation for the order's total quantity, technology and scrap setting
        /// inside one transaction on the current user's connection, collecting messages in a
        /// StringBuilder. On success the calculation is marked as the current one for its
        /// technology, its ID is stored on the order, the messages go to returnValue, the
        /// transaction is committed and true is returned. When no calculation comes back, the
        /// collected messages are thrown as an exception; the catch rolls back, puts the exception
        /// message into returnValue and the method returns false.
        /// </summary>
        public static bool CreateVorkalkulation(Fertigungsauftrag auftrag, ref string returnValue)
        {
            try
            {
                int oldKalkID = auftrag.VorkalkulationID;
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                StringBuilder sb = new StringBuilder();
                PPS.Planung.Technologien.Kalkulation.Kalkulation  kalkulation = PPS.Planung.Technologien.Kalkulation.KalkulationForm.CreateKalkulation(auftrag.MengeGesamt, auftrag.Technologie, auftrag.AusschussNachProduktionsmenge, sb, false);              
                if (kalkulation != null)
                {
                    // SetKalkActual runs before the commit, so a later failure rolls it back
                    // together with the new calculation.
                    PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalkActual(kalkulation.ID,kalkulation.AktuelleTechnologie.ID);
                    auftrag.VorkalkulationID = kalkulation.ID;
                }
                else
                {
                    throw new Exception(sb.ToString());
                }

                returnValue = sb.ToString();
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                return true;

            }
            catch (Exception ex)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                returnValue = ex.Message;
            }
            return false;

        }

        /// <summary>
        /// Passes -1 as type, which makes the full overload read the type from the root order.
        /// </summary>
        public static Fertigungsauftrag CreateUnterauftrag(int rootAuftragID, FertigungsauftragPosition fap, PPS.Planung.Technologien.BaugruppenPosition bgPos, bool bAusschussNachProduktionsmenge)
        {
            return CreateUnterauftrag(rootAuftragID, fap, bgPos, bAusschussNachProduktionsmenge, -1);
        }

        /// <summary>
        /// Builds an unsaved sub-order for an assembly position of a parent order position; the
        /// caller must Save it. Returns null when the root ID is invalid, fap or bgPos is null, or
        /// no technology with the assembly's technology number and KopieNummer 0 exists. A typ of
        /// -1 is replaced by the root order's stored type, or Normal when the root row is missing.
        /// </summary>
        public static Fertigungsauftrag CreateUnterauftrag(int rootAuftragID, FertigungsauftragPosition fap, PPS.Planung.Technologien.BaugruppenPosition bgPos, bool bAusschussNachProduktionsmenge, int typ)
        {
            if (!WindowsControlLibrary.DatensatzToolkit.IsValidID(rootAuftragID) || fap == null || bgPos == null)
            {
                return null;
            }

            // Versuche die TechnologieId zu laden.
            int tid = 0;
            // Looks up the technology by the assembly technology's number, restricted to
            // KopieNummer 0. Its ID becomes originalTechnologieID, which Synchronisieren and
            // CopyDoks later start from. EscapeSqlText doubles quotes in the number.
            string sql = "SELECT TechnologieID FROM technologie t where KopieNummer=0 AND atechnologienummer='" + EscapeSqlText(bgPos.Technologie.Nummer) + "'";

            using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (rd.Read())
                {
                    tid = rd.GetNullsafeInt("TechnologieID");
                }
                else
                {
                    return null;
                }
            }

            // Prüfen ob Typ mitübergeben wird.
            if (typ == -1)
            {
                // rootAuftragID is an int, so it goes into the SQL unquoted.
                sql = "SELECT bFertigungsauftragTyp FROM fertigungsauftrag WHERE auftragid =" + rootAuftragID;
                using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
                {
                    // Ja der Typ wird aus der datenbank bestimmt.
                    if (rd.Read())
                    {
                        typ = rd.GetInt32("bFertigungsauftragTyp");
                    }
                    else
                    {
                        // Wenn keine Type bestimmt werden kann default normalen Typ nehmen
                        typ = (int)Enum.FertigungsauftragTyp.Normal;
                    }
                }
            }

            Fertigungsauftrag retval = new Fertigungsauftrag();
            retval.originalTechnologieID = tid;
            retval.Technologie = bgPos.Technologie;
            // An absolute scrap calculation on the production quantity maps to AbsoluteBottomUp;
            // otherwise SimpleBottomUp is used.
            retval.AusschussStrategie = bAusschussNachProduktionsmenge ? PPS.Planung.AusschussStrategie.AbsoluteBottomUp : PPS.Planung.AusschussStrategie.SimpleBottomUp;
            retval.Sollmenge = fap.SollMenge;
            // MinSollmenge starts equal to the parent position's target quantity, so the new order
            // begins at that minimum.
            retval.MinSollmenge = fap.SollMenge;
            retval.Zusatzmenge = fap.Zusatzmenge;
            retval.bearbeiter = Benutzerverwaltung.User.Current;
            retval.Art = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Unterauftrag;
            // Both the desired start and the desired finish are set to the current moment;
            // scheduling has to adjust them later.
            retval.WunschFertig = new FenvitoDate(DateTime.Now);
            retval.WunschStart = new FenvitoDate(DateTime.Now);
            // These two links carry the values UnterAuftragID searches by (the assembly's
            // MatZuOrdnungID and the parent position's ID), so the saved sub-order is found again
            // on later runs.
            retval.ParentMatPosID = bgPos.MatZuOrdnungID;
            retval.ParentFapID = fap.ID;
            retval.auftragRootID = rootAuftragID;
            // Fertigungsauftragtyp is Normal while TechnologieÜbernehmen runs. Afterwards the
            // field receives the resolved typ, so the new order ends up with the passed or
            // looked-up type.
            retval.Fertigungsauftragtyp = FertigungsauftragTyp.Normal;
            retval.TechnologieÜbernehmen();
            retval.fertigungsauftragTyp = (FertigungsauftragTyp)typ;
            return retval;
        }
      
		/// <summary>
		/// Setting this to false resets the cached technology position on every position of the
		/// order, provided a main position exists. Setting it to true only stores the flag.
		/// </summary>
		public bool TechPositionCaching
        {
            get { return techPositionCaching; }
            set
            {
                techPositionCaching = value;

                if (!techPositionCaching && this.HauptPosition != null)
                {
                    foreach (FertigungsauftragPosition fap in this.GetAllePositionen())
                    {
                        fap.ResetTechPosition();
                    }
                }
            }
        }

        /// <summary>
        /// The default scrap strategy; CreateUnterauftrag and CreateFertigungsauftrag overwrite it
        /// through AusschussStrategie.
        /// </summary>
        PPS.Planung.AusschussStrategie ausschuss_strategie = PPS.Planung.AusschussStrategie.SimpleBottomUp;

		private Unterpositionen unterpos = new Unterpositionen();

        string message = String.Empty;

       
		ArrayList history = new ArrayList();

		/// <summary>
		/// Konstruktor um Fertigungsauftrag mit der Nr aAuftragnummer zu erstellen
		/// </summary>
        public Fertigungsauftrag()
		{
			// Counts all rows of the Fertigungsauftrag table first. At 100 or more it shows a
			// warning and returns before any initialisation, so the object keeps its field
			// defaults: no number, and the new and modified flags are not set.
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;
			erstelltVonID = Benutzerverwaltung.User.Current.ID;
			erstelltVon = Benutzerverwaltung.User.Current;

            int LIMIT_FERTIGUNGSAUFTRAG = 100;
            string TABLE_NAME = "Fertigungsauftrag";
			string whereClauseDemo = "(1=1)";
			// The where clause (1=1) matches every row, so this counts the whole table.
			string result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM " + TABLE_NAME + " WHERE " + whereClauseDemo);
			System.Diagnostics.Trace.WriteLine(result, "Neuer Fertigungsauftrag");

			// A null result skips the limit check; a non-numeric result would make Convert.ToInt32
			// throw.
			if (result != null && Convert.ToInt32(result) >= LIMIT_FERTIGUNGSAUFTRAG)
			{
				// Anzeige dass die Grenze überschritten ist.
				MessageBox.Show(Sprachtools.Translate("Sie können in der Demo-Version nur {0}{1} verwalten.", LIMIT_FERTIGUNGSAUFTRAG, TABLE_NAME), Sprachtools.Translate(" Fenvito Avenue Demo"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Marks the order as new and modified so a later Save inserts it. Until a technology
			// is created from a template, the order is a stock order in status Erstellt.
			this.neu = true;
			this.geaendert = true;
			this.techKopie = true;
			this.bArchiv = false;
            this.Art = FertigungsauftragArt.Lagerauftrag;
            this.Status = FertigungsauftragStatus.Erstellt;
            this.langText = new MehrsprachenText(Benutzerverwaltung.User.Current);
            // Takes the next free value of column aAuftragnummer in table fertigungsauftrag; it is
            // narrowed to int for auftragNummer.
            this.laufendeNummer = new FreieLaufendeNummer("fertigungsauftrag", "Fertigungsauftrag", "aAuftragnummer");
            this.auftragNummer = (int)laufendeNummer.Nummer;
           
		}

		/// <summary>
		/// Konstruktor um Fertigungsauftrag zu laden wird die DB_ID angegeben
		/// </summary>
		/// <param name="id">FertigungsauftragID wenn isDBID true ist; sonst wird die AuftragNr erwartet</param>
        public Fertigungsauftrag(int id)
            : this(id, true)
		{
			
		}

		/// <summary>
		/// Konstruktor um anhand der FertigungsauftragID oder der AuftragNr
		/// einen Fertigungsauftrag zu laden.
		/// </summary>
		/// <param name="id">FertigungsauftragID wenn isDBID true ist; sonst wird die AuftragNr erwartet</param>
		/// <param name="isDBID">true, wenn id, die FertigungsauftragID ist, sonst false und es wird die AuftragNr erwartet</param>
        public Fertigungsauftrag(int id, bool isDBID)
		{
			// Depending on isDBID, either the database ID field or the order-number property is
			// set before Load(isDBID) reads the record. The row locker is created only after
			// loading, when the record's version data is present.
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;

			if (isDBID)
			{
				this.auftragID = id;
			}
			else
			{
				this.AuftragNummer = id;
			}			
			
			Load(isDBID);
            this.rowVersionInfo = CreateDataRowLocker();
		}

        /// <summary>
        /// Reloads the original technology by originalTechnologieID and reruns the creation in
        /// synchronising mode, then saves. A user cancel inside CreateFertigungsauftrag throws
        /// ApplicationException, so Save is not reached in that case.
        /// </summary>
        public void Synchronisieren(bool showProgressBar, bool uaSynchronisieren)
        {
            CreateFertigungsauftrag((new PPS.Planung.Technologien.Technologie(this.originalTechnologieID)), showProgressBar, true, uaSynchronisieren);
            Save(false, false, true);
        }

        /// <summary>
        /// Ermittelt die FertigungsauftragID zur übergebenen Auftragsnummer.
        /// </summary>
        /// <param name="faNummer">Nummer des Fertigungsauftrags.</param>
        public static int GetFertigungsauftragID(int faNummer)
        {
            // The number is compared as a quoted string. Only the first matching row counts, and 0
            // is returned when none exists.
            using (IDataReaderEx rdr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragnummer='" + faNummer + "'"))
            {
                if (rdr.Read())
                {
                    return rdr.GetInt32("AuftragID");
                }
            }

            return 0;
        }

        /// <summary>
        /// Erstellt einen Fertigungsauftrag und optional Unteraufträge anhand der
        /// übergebenen Technologie. Dabei werden die differenzen der Technologien ermittelt. Der
        /// der Anwender entscheidet dann wie diese Differenzen in den Fertigungsauftrag übernommen werden.
        /// </summary>
        /// <param name="originalTechnologie">Technologie welche zur Erstellung verwendet wird.</param>
        /// <param name="synchronisieren">Wenn false kann der Auftrag nicht synchronisiert werden.</param>
        /// <param name="uaSynchronisieren">Wenn gesetzt und bereits Unteraufträge vorhanden sind, 
        /// nämlich aufträge die von den synchronisierte Fertigungsauftrag erstellt worden sind, 
        /// werden auch diese Unteraufträge synchronisiert. Diese Aktion benötigt dann mehr zeit.</param>
        public void CreateFertigungsauftrag(PPS.Planung.Technologien.Technologie originalTechnologie, bool showProgressBar, bool synchronisieren, bool uaSynchronisieren)
        {
            // The outer try/finally disposes the progress bar on every path, including user
            // cancels and errors.
            try
            {
                // Fails before any dialog opens, because an order cannot be built from a
                // technology with no positions.
                if (originalTechnologie.Positioncollection.Count == 0)
                {
                    // Kein Fertigungsauftrag kann erzeugt werden wenn keine Positionen vorhanden sind.
                    throw new ApplicationException(Sprachtools.Translate("Die Technologie '{0} - {1}' hat keine Positionen.\r\nFertigungsauftrag kann nicht erstellt werden.", originalTechnologie.TechnologieNummer, originalTechnologie.Bezeichnung));
                }

                if (showProgressBar)
                {
                    if (synchronisieren)
                    {
                        ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird synchronisiert...", this.VolleNummer));
                    }
                    else
                    {
                        ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird erstellt...", this.VolleNummer));
                    }
                }

                // The dialog works on a copy of the original technology; diag.Technologie is the
                // copy that the order will use.
                PPS.Planung.Technologien.Kalkulation2.Controls.TechnologieChoozerDialog diag =
                    new PPS.Planung.Technologien.Kalkulation2.Controls.TechnologieChoozerDialog(originalTechnologie);

                DialogResult showDialogResult = DialogResult.OK;

                // When the dialog has nothing to show, the order technology is built directly from
                // the calculation tree without user interaction, and showDialogResult stays OK.
                if (diag.MustShow || diag.MustShowMessages())
                {
                    ProgressDialogAsync.SuspendProgressbar();

                    diag.ShowMessages();

                    if (diag.MustShow)
                    {
                        showDialogResult = diag.ShowDialog(FenvitoBaseForm.MainWindow);
                    }
                }
                else
                {
                    diag.CreateTechnologieForFertigungsauftragFromKalkulationTreeView();
                }

                // On cancel the copied technology is deleted so no orphan copy is left, and the
                // cancel is signalled as ApplicationException with the standard cancel text.
                if (showDialogResult != DialogResult.OK)
                {
                    diag.Technologie.Delete();
                    ProgressDialogAsync.DisposeProgressbar();
                    throw new ApplicationException(Sprachtools.ABBRUCH_DURCH_BENUTZER);
                }

                FertigungsauftragSynchronisierenDlg diag2 = null;
                // Synchronising needs a second confirmation in which the user compares the order
                // with the new copy; a cancel there also deletes the copy.
                if (synchronisieren)
                {
                    diag2 = new FertigungsauftragSynchronisierenDlg(this, diag.Technologie);

                    ProgressDialogAsync.SuspendProgressbar();

                    if (diag2.ShowDialog() != DialogResult.OK)
                    {
                        diag.Technologie.Delete();

                        ProgressDialogAsync.DisposeProgressbar();
                        throw new ApplicationException(Sprachtools.ABBRUCH_DURCH_BENUTZER);
                    }
                }

                ProgressDialogAsync.ResumeProgressbar(null);

                // The current static cache switches are saved and then forced on for the bulk work
                // below. The inner finally restores them even on exceptions. They are static, so
                // they affect all code running in the process meanwhile.
                bool cacheArbeitsGaenge = Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
                bool cacheArtikel = ArtikelModul.Artikel.CacheDataFromDB;
                bool cacheRessRessourcenFactory = Ressourcen.RessourcenFactory.CacheDataFromDB;
                bool cacheArbeitskraft = Ressourcen.Arbeitskraft.CacheDataFromDB;
                bool cacheMaschine = Ressourcen.Maschine.CacheDataFromDB;
                bool cacheLieferant = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten;

                PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
                ArtikelModul.Artikel.CacheDataFromDB = true;
                Ressourcen.RessourcenFactory.CacheDataFromDB = true;
                Ressourcen.Arbeitskraft.CacheDataFromDB = true;
                Ressourcen.Maschine.CacheDataFromDB = true;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;

                try
                {
                    // Alle Positionen löschen wenn synchronisiert wird.
                    if (synchronisieren)
                    {
                        KillDispo();
                        for (int i = this.HauptPosition.UnterPositionen.Count - 1; i >= 0; i--)
                        {
                            FertigungsauftragPosition currentFAP = (FertigungsauftragPosition)this.HauptPosition.UnterPositionen[i];

                            if (currentFAP.SynchronisierenMitTechPos == 0)
                            {
                                PositionLöschen(currentFAP, false);
                            }
                            else
                            {
                                for (Int32 j = currentFAP.UnterPositionen.Count - 1; j >= 0; j--)
                                {
                                    PositionLöschen((FertigungsauftragPosition)currentFAP.UnterPositionen[j], false);
                                }
                            }
                        }
                    }

                    // The order now refers to the technology it was just rebuilt from, which
                    // Synchronisieren uses next time.
                    this.originalTechnologieID = originalTechnologie.ID;

                    // When synchronising, calculations of the previous technology copy are moved
                    // to the new copy before the order switches to it.
                    if (synchronisieren && technologie != null)
                    {
                        PPS.Planung.Technologien.Kalkulation.Kalkulation.ChangeTechID(technologie.ID, diag.Technologie.ID);
                    }

                   
                    this.Technologie = diag.Technologie;

                    // Long and short descriptions are taken from the original as new
                    // MehrsprachenText objects instead of keeping the copy's.
                    if (this.Technologie != null && diag.Technologie != null)
                    {
                        this.Technologie.LangBeschreibung = new MehrsprachenText(originalTechnologie.LangBeschreibung);
                        this.Technologie.KurzBeschreibung = new MehrsprachenText(originalTechnologie.KurzBeschreibung);
                    }

                   
                    // The scrap strategy follows the chosen technology; it must be set before
                    // TechnologieÜbernehmen builds the positions.
                    AusschussStrategie = Technologie.AusschussStrategie;

                    this.TechnologieÜbernehmen();
                    // A freshly created order becomes a stock order with the default print options
                    // from the setup. A synchronised one is saved at once so its positions have
                    // IDs before sub-orders are searched.
                    if (!synchronisieren)
                    {
                        Art = Fertigungsaufträge.Enum.FertigungsauftragArt.Lagerauftrag;
                        Druckoptionen = PPS.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
                    }
                    else
                    {
                        Save();
                    }
                    // Sub-orders need this order's saved ID as their root; CreateUnteraufträge
                    // saves first when the order is still new.
                    CreateUnteraufträge(synchronisieren, uaSynchronisieren);
                }
                finally
                {
                    PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = cacheArbeitsGaenge;
                    ArtikelModul.Artikel.CacheDataFromDB = cacheArtikel;
                    Ressourcen.RessourcenFactory.CacheDataFromDB = cacheRessRessourcenFactory;
                    Ressourcen.Arbeitskraft.CacheDataFromDB = cacheArbeitskraft;
                    Ressourcen.Maschine.CacheDataFromDB = cacheMaschine;
                    LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = cacheLieferant;
                }
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }

        }

        /// <summary>
        /// Anhand der aktuellen Technologie werden Unteraufträge erzeugt.
        /// </summary>
        private void CreateUnteraufträge(bool synchronisieren, bool uaSynchronisieren)
        {
            // Sub-orders store this order's ID as root, so an unsaved order is saved first. If the
            // ID is still invalid afterwards, nothing is created.
            if (this.IsNew)
            {
                this.Save();
            }

            if (DatensatzToolkit.IsValidID(this.ID) == false)
            {
                return;
            }

            // Only saved positions of type Technologie with a resolved technology position are
            // considered. Within them, only assemblies whose variant matches the position's
            // article variant and that can be made in-house lead to sub-orders.
            foreach (FertigungsauftragPosition fap in this.GetAllePositionen())
            {
                if (DatensatzToolkit.IsValidID(fap.ID))
                {
                    PPS.Planung.Technologien.TechnologiePosition techPos = fap.TechPosition;

                    // Nur für Technologiepositionen kann man Unteraufträge anwerfen.
                    if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie && techPos != null)
                    {
                        bool technologieConverted = false;
                        ArrayList converted = new ArrayList();
                        foreach (PPS.Planung.Technologien.BaugruppenPosition bgPos in techPos.BaugruppenCollection)
                        {
                            if (fap.WaWiArtikel != null && bgPos.VariantenID == fap.WaWiArtikel.VariantenID && bgPos.CanEigenleistung)
                            {
                                int techID = 0;
                                // Finds an existing sub-order under this root for the assembly or
                                // the position, and also returns that sub-order's technology ID.
                                int auftragsID = UnterAuftragID(this.ID, bgPos.MatZuOrdnungID, fap.ID, out techID);

                                // With no existing sub-order, a new one is created with this
                                // order's type, saved, has its quantities booked onto its
                                // positions, and is recursed into. Nested in-house assemblies
                                // therefore get nested sub-orders. This order's list of sub-orders
                                // is then emptied.
                                if (auftragsID == 0)
                                {
                                    // Es gibt den in der Baugruppenposition festgelegten Unterauftrag derzeit nicht, also mache einen neuen Auftrag
                                    Fertigungsauftrag unterauftrag = Fertigungsauftrag.CreateUnterauftrag(this.ID, fap, bgPos, this.AusschussNachProduktionsmenge, (int)this.fertigungsauftragTyp);
                                    if (unterauftrag != null)
                                    {
                                        unterauftrag.Save();
                                        unterauftrag.MengenVerrechnen(NUR_POSITIONEN_SPEICHERN, unterauftrag.Sollmenge, unterauftrag.Zusatzmenge, unterauftrag.AusschussNachProduktionsmenge);
                                        unterauftrag.CreateUnteraufträge(synchronisieren, uaSynchronisieren);
                                        if (this.unterAufträge != null)
                                        {
                                            this.unterAufträge.RemoveRange(0, this.unterAufträge.Count);
                                        }
                                    }
                                    continue;
                                }

                                // Kontrolle ob Unterauftrag prinzipiell den gleichen Artikel wie in aktueller Technologieposition enthält ansonsten könnte es sein
                                // dass Arbeitsplan und fertigungsauftragsposition zum Unterauftrag nicht paast.
                                if (techID != bgPos.TechnologieID)
                                {
                                    technologieConverted = true;

                                    bool bDoSyncUnterauftrag = false;
                                    if (synchronisieren)
                                    {
                                        if (uaSynchronisieren)
                                        {
                                            // Unterauftrag synchronisieren
                                            Fertigungsauftrag unterauftrag = new Fertigungsauftrag(auftragsID);
                                            bDoSyncUnterauftrag = SynchronisiereUnterauftrag(unterauftrag, bgPos.Technologie);
                                        }
                                    }

                                    // Re-pointing happens when no synchronisation was requested,
                                    // or when the sub-order refused it or was cancelled. The
                                    // replaced technology IDs are collected for deletion.
                                    if (bDoSyncUnterauftrag == false)
                                    {
                                        converted.Add(bgPos.TechnologieID);
                                        bgPos.TechnologieID = techID;
                                        bgPos.TechnologieIDSpeichern();
                                        fap.KomponentenID = techID;
                                        fap.SetModified();
                                    }
                                }
                            }
                        }
                        // After all assemblies of this position are handled, a changed position is
                        // saved, the technology position is refreshed in its collection, and the
                        // replaced technology IDs are removed from the technology tree.
                        if (technologieConverted == true)
                        {
                            fap.Save(fap.FEAuftrag.ID, /*Gridrendered*/false);
                            techPos.Technologie.Positioncollection.UpdateSinglePosition(techPos, true);
                            PPS.Planung.Technologien.Technologie.DeleteFromTechnologiebaum(converted);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only after the sub-order took over the new technology completely. It
        /// returns false when its status is neither Ausgesteuert nor Erstellt, the user cancels the
        /// dialog, or an ApplicationException occurs.
        /// </summary>
        private bool SynchronisiereUnterauftrag(Fertigungsauftrag ua, PPS.Planung.Technologien.Technologie neueTechnologie)
        {
            if (ua.Status != FertigungsauftragStatus.Ausgesteuert && ua.Status != FertigungsauftragStatus.Erstellt)
            {
                // nur bei den aufträgen mit dem Status ausgesteuert oder erstellt darf die Technologie übernommen werden...
                ProgressDialogAsync.SuspendProgressbar();
                MessageBox.Show(Sprachtools.Translate("Auftrag {0} ist vom Status {1} und kann deshalb nicht synchronisert werden.", ua.VolleNummer, ua.Status.ToString()), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ProgressDialogAsync.ResumeProgressbar(null);
                return false;
            }

            try
            {
                // Puts the sub-order into edit mode. An ApplicationException from here or from any
                // later step in the try is reported as the order being already in use. The finally
                // always leaves edit mode once the try has been entered.
                ua.QueryEditmode();

                // The progress bar is suspended so the modal dialog is usable, and resumed with
                // the sub-order's own caption afterwards.
                ProgressDialogAsync.SuspendProgressbar();

                FertigungsauftragSynchronisierenDlg diag =
                    new FertigungsauftragSynchronisierenDlg(ua, neueTechnologie);

                DialogResult dialogResult = diag.ShowDialog();

                ProgressDialogAsync.ResumeProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird synchronisiert...", ua.VolleNummer));

                if (dialogResult != DialogResult.OK)
                {
                    return false;
                }

                // Same clearing as for the parent: scheduling is deleted, children are walked
                // backwards, and positions kept by SynchronisierenMitTechPos lose only their own
                // children.
                ua.KillDispo();
                // Alle Positionen löschen
                for (int i = ua.HauptPosition.UnterPositionen.Count - 1; i >= 0; i--)
                {
                    FertigungsauftragPosition currentFAP = (FertigungsauftragPosition)ua.HauptPosition.UnterPositionen[i];

                    if (currentFAP.SynchronisierenMitTechPos == 0)
                    {
                        ua.PositionLöschen(currentFAP, false);
                    }
                    else
                    {
                        for (Int32 j = currentFAP.UnterPositionen.Count - 1; j >= 0; j--)
                        {
                            ua.PositionLöschen((FertigungsauftragPosition)currentFAP.UnterPositionen[j], false);
                        }
                    }
                }

                // Moves calculations to the new technology and sets both the object and the ID
                // before taking it over. After saving, the recursive call with both flags true
                // also synchronises this sub-order's own sub-orders.
                PPS.Planung.Technologien.Kalkulation.Kalkulation.ChangeTechID(ua.technologie.ID, neueTechnologie.ID);
                ua.Technologie = neueTechnologie;
                ua.technologieID = neueTechnologie.ID;
                ua.TechnologieÜbernehmen();
                ua.Save();
                ua.CreateUnteraufträge(true, true);
            }
            catch (ApplicationException)
            {
                ProgressDialogAsync.SuspendProgressbar();
                MessageBox.Show(Sprachtools.Translate("Auftrag {0} wird bereits bearbeitet und kann deshalb nicht synchronisert werden.", ua.VolleNummer), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ProgressDialogAsync.ResumeProgressbar(null);
                return false;
            }
            finally
            {
                ua.LeaveEditmode();
            }
            return true;
        }

        private void KillDispo()
        {
            // Removes the order's scheduled operations and resource bookings by order ID. For an
            // order in status Disponiert, the disposition is deleted as well.
            Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(this.ID);
            Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.DeleteTerminierung(this.ID);

            // Wenn disponiert muss dispo auch gelöscht werden.
            if (this.Status == FertigungsauftragStatus.Disponiert)
            {
                Disposition.Programmgesteuert.DispoLöschen.Löschen(this, false, true);
            }
 
         }

        private int UnterAuftragID(int AuftragID, int MatZuOrdnungID, int ParentFapID, out int techid)
        {
            techid = 0;
            // Matches orders under this root linked either by the assembly's MatZuOrdnungID or by
            // the parent position's ID. ORDER BY AuftragID DESC LIMIT 1 picks the highest ID: if
            // sub-orders 120 and 135 both match, 135 and its technologieid are returned.
            String SQL = "SELECT DISTINCT AuftragID, technologieid FROM fertigungsauftrag WHERE root=" + AuftragID + " AND (ParentFAPID=" + MatZuOrdnungID + " OR ParentFAP= " + ParentFapID + ") ORDER BY AuftragID DESC LIMIT 1";

            using (IDataReaderEx data = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                // When no row matches, both the returned ID and techid are 0; callers read 0 as
                // "no sub-order".
                if (data.Read())
                {
                    techid = data.GetInt32("technologieid");
                    return data.GetInt32("AuftragID");
                }
                else
                {
                    // Kein Unterauftrag vorhanden.
                    return 0;
                }
            }
        }

		#region CopyDocs
		/// <summary>
		/// kopiert alle Dokumente einer Technologie in den Fertigungsauftrag
		/// </summary>
		/// <param name="fa">der Fertigungsauftrag, dessen Originaltechnologie die Dokumente liefert</param>
		public void CopyDoks(Fertigungsauftrag fa)
		{
			// Daten in der DB kopieren
			dbConn.BeginTransaction();

			// Copies every document row of fa's original technology into fertigungsdokumente for
			// this order, using this order's ID both as document ID and as target directory. The
			// current user is recorded. All inserts run in one transaction: any failure rolls back
			// and rethrows, so no files are copied then.
			try
			{
			using (IDataReaderEx r = dbConn.getResultReaderEx("select * from technologiedokumente where dokumentenid = " + fa.originalTechnologieID))
			{
			while (r.Read())
			{
				// Text columns go through EscapeSqlText and dates through MakeDBDateString.
				// Numeric values are also written as quoted literals.
				dbConn.nonquery("insert into fertigungsdokumente (DOKUMENTENID, apfad, adateiname, averzeichnis, atyp, dateerstellt, dategeaendert, fpgroesse, bmove, aQuelle, abeschreibung, daterunat, daterunto, aZielVerzeichnis, aPcName, aUser) values(" +
					this.ID + ", '" +
					EscapeSqlText(r.GetString("apfad")) + "', '" +
					EscapeSqlText(r.GetString("adateiname")) + "', '" +
					EscapeSqlText(r.GetString("averzeichnis")) + "', '" +
					EscapeSqlText(r.GetString("aTyp")) + "', '" +
					MakeDBDateString(r.GetDateTime("dateerstellt")) + "', '" +
					MakeDBDateString(r.GetDateTime("dategeaendert")) + "', '" +
					r.GetDecimal("fpgroesse") + "', '" +
					r.GetInt16("bmove") + "', '" +
					EscapeSqlText(r.GetString("aQuelle")) + "', '" +
					EscapeSqlText(r.GetString("abeschreibung")) + "', '" +
					MakeDBDateString(r.GetDateTime("daterunat")) + "', '" +
					MakeDBDateString(r.GetDateTime("daterunto")) + "', '" +
					this.ID + "', '" +
					EscapeSqlText(r.GetString("aPcName")) + "', '" +	// PcName
					Benutzerverwaltung.User.Current.ID + // User ID
					"')");
			}
			}
			dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}

			// die Files am Dateisystem kopieren
			string pfad_Artikel_Docs = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(Benutzerverwaltung.User.Current).Artikel;

			// A trailing backslash is appended when missing, so the folder name can be
			// concatenated directly.
			if (pfad_Artikel_Docs.Substring(pfad_Artikel_Docs.Length - 1, 1) != "\\")
			{
				pfad_Artikel_Docs += "\\";
			}

			string pfad_Fertigung_Docs = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(Benutzerverwaltung.User.Current).PPS_Fertigung;

			if (pfad_Fertigung_Docs.Substring(pfad_Fertigung_Docs.Length - 1, 1) != "\\")
			{
				pfad_Fertigung_Docs += "\\";
			}

			string[] sourceFiles = new string[0];

			// Only files directly in the technology's folder are copied, not subfolders. The
			// target folder named by this order's ID is created if missing, and existing files of
			// the same name are overwritten.
			if (Directory.Exists(pfad_Artikel_Docs + fa.originalTechnologieID))
			{
				sourceFiles = Directory.GetFiles((pfad_Artikel_Docs + fa.originalTechnologieID));

				if (!Directory.Exists(pfad_Fertigung_Docs + this.ID))
				{
					Directory.CreateDirectory(pfad_Fertigung_Docs + this.ID);
				}

				for (int index = 0; index < sourceFiles.Length; index++)
				{
					// The target file name is the last backslash-separated segment of the source
					// path, e.g. a source ending in \42\plan.pdf yields plan.pdf.
					string[] destFiles = sourceFiles[index].Split(new char[] { '\\' });
					File.Copy(sourceFiles[index], pfad_Fertigung_Docs + this.ID + "\\" + destFiles[destFiles.Length - 1], true);
				}
			}
		}
		#endregion

        #region DeleteDocs
        /// <summary>
        /// Löscht die Dokumente des Fertigungsauftrags
        /// </summary>
        public void DeleteDoks()
        {
            // Daten in der DB löschen
            dbConn.DeleteMultipleRows("fertigungsdokumente", "dokumentenid = " + this.ID);

            //Dokumentenpfad für Fertigungsaufträge parsen
            string pfad_fertigung_docs = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(Benutzerverwaltung.User.Current).PPS_Fertigung;

            // The database rows are deleted first; files are removed only when the directory
            // setting is not null. Only the files in the order's folder are deleted, and the
            // folder itself stays.
            if (pfad_fertigung_docs != null)
            {
                
                if (pfad_fertigung_docs.Substring(pfad_fertigung_docs.Length - 1, 1) != "\\")
                {
                    pfad_fertigung_docs += "\\";
                }

                // daten des Fertigungsauftrages am File-System löschen
                string[] sourceFiles = new string[0];
                
                if(Directory.Exists(pfad_fertigung_docs + ID))
                {
                    // Directory.GetFiles does not return null, so this test always passes and
                    // every file in the folder is deleted.
                    if ((sourceFiles = Directory.GetFiles((pfad_fertigung_docs + ID))) != null)
                    {

                        for (int j = 0; j < sourceFiles.Length; j++)
                        {
                            if (sourceFiles[j] != null)
                            {
                                File.Delete(sourceFiles[j]);
                            }
                        }
                    }
                }
            }            
        }
        #endregion

        /// <summary>
        /// Converts the value to text and doubles every single quote so it fits inside a quoted SQL
        /// literal, e.g. it's becomes it''s. A null value yields an empty string.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}

#pragma warning restore 1591
