/*
 * Runs a modal dialog that assigns stock withdrawal proposals to the material and assembly
 * positions of one production order's operations. The constructor lists the open demand per
 * operation and creates one proposal collection per technology position in evCollections. Picking
 * a material fills the storage location list and shows its proposals. Picking a location suggests
 * a quantity, and the add button then stores a new proposal in the matching collection. On
 * confirm, buWeiter_Click checks the start date and lead time, generates stock plans for every
 * collection, can fill missing quantities, and may move the order to a dispatched status. The
 * handlers share the selection fields fap, matPos and artikel and the reference date von, so they
 * depend on the order in which the user selects rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Globalization;
using ArtikelModul;
using LagerModul;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Enum;


namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Formularklasse für ControlDispo
	/// </summary>
	public class DispoControlFormular : FenvitoBaseDialog
	{
		private ColumnHeader chBezMaterial;
		private ColumnHeader chBezLager;
		private ColumnHeader chBezEntnahme;
        private GroupBox gbControl;
		private FenvitoButton buAdd;
		private GroupBox gbLager;
		private FenvitoListView lvLager;
		private FenvitoButton buRemove;
		private GroupBox gbEntnahmevorschlag;
		private FenvitoListView lvEntnahmevorschlag;
		private GroupBox gbMaterial;
		private FenvitoListView lvMaterial;
		private FenvitoButton buWeiter;

		/// <summary>
		/// Pflichtvariable des Designers.
		/// </summary>
		private System.ComponentModel.Container components;

		private ColumnHeader chArtNrMaterial;
		private ColumnHeader chMengeMaterial;
		private ColumnHeader chMengeEntnahme;
        private ColumnHeader chEvDatum;
		/// <summary>
		/// Quantity of the next proposal. Its decimal places follow the PPS setting applied in the
		/// constructor. It stays protected until a location row is selected.
		/// </summary>
		private EinheitenControl ucMenge;
		private GroupBox gbEigenschaften;
		private FenvitoTextBox tbArbeitsgang;
		private FertigungsauftragPicker ucAuftrag;
		private FenvitoTextBox tbAuftragTyp;
		private FenvitoLabel laAuftrag;
		private FenvitoLabel laArbeitsgang;
		private FenvitoLabel laAuftragTyp;
		/// <summary>
		/// Start of the operation. buAdd_Click uses it as the needed-by date of new proposals, and
		/// buWeiter_Click checks it against the database time before anything is stored.
		/// </summary>
		private FenvitoDateTimePicker dtStartdatum;
		private ColumnHeader chArtNrEntnahme;
		private FenvitoLabel laEntnahmeMenge;
		private FenvitoDateTimePicker dtEnddatum;
		private FenvitoButton buDefLager;
		private FenvitoButton buAllLager;
		private GroupBox gbAutomatisch;
		private GroupBox gbMenge;
		private GroupBox gbWeiter;
		private FenvitoLabel laVon;
		private FenvitoLabel laBis;
        private ColumnHeader chBestandLager;
		private ColumnHeader chVerfügBestandLager;
		private GroupBox groupBox1;
		/// <summary>
		/// Provisioning lead time. Its unit is set in the constructor, and buWeiter_Click subtracts
		/// it from the start date.
		/// </summary>
		private EinheitenControl ecBereitstellungsvorlauf;
        private FenvitoLabel label1;

	    private ColumnHeader chBestellOffset;

        /// <summary>
        /// Reference date for the available stock queries. In time mode it holds the earliest
        /// booking or scheduled operation start found in FillListView_Material. buWeiter_Click
        /// overwrites it with the confirmed start date.
        /// </summary>
        DateTime von;

        /// <summary>
        /// The technology position last handled while building the collections. Only
        /// FillListView_Material reads it.
        /// </summary>
        private TechnologiePosition techPos;
        private Technologie tech;
        private Fertigungsauftrag auftrag;
        /// <summary>
        /// Material or assembly position selected in lvMaterial, or null when nothing is selected.
        /// The add, remove, display and quantity logic all resolve their material assignment from
        /// it.
        /// </summary>
        private FertigungsauftragPosition fap;
        /// <summary>
        /// Material assignment of fap. It is reset on every material selection. Local variables
        /// with the same name in FillMaterial and lvLager_SelectedIndexChanged hide it.
        /// </summary>
        private MatZuordnungBase matPos;

		private WertEinheit sollMenge;
        private FenvitoEinrichtung meine_fenvitoEinrichtung;
		/// <summary>
		/// Standard numeric format string with the PPS number of decimals. Example: a setting of 3
		/// gives "n3", so 12.5 is shown as 12.500.
		/// </summary>
		private string formatMenge;
		/// <summary>
		/// Article variant of the selected position. FillListView_Lager lists its storage
		/// locations.
		/// </summary>
		private Artikel artikel;

        /// <summary>
        /// Holds one EVCHilfsKlasse per operation with material. It is filled only while the
        /// constructor runs, and later steps only add proposals to the existing collections.
        /// </summary>
        ArrayList evCollections = new ArrayList();

		private ColumnHeader chLagerPlatzNrLager;
		private ColumnHeader chLagerplatzEntnahme;
		private ColumnHeader chTyp;
		private ColumnHeader chArtBezEntnahme;
        
		/// <summary>
		/// Chooses between the scheduled times of resource bookings and a start date entered by
		/// hand. It is fixed for the life of the dialog.
		/// </summary>
		private bool mitZeitwerten;

		/// <summary>
		/// Loaded only when mitZeitwerten is true, so every read of these two lists is guarded by
		/// that flag.
		/// </summary>
		private ArrayList ressourcenbelegungen;
		private ArrayList terminierteAG;
		private FenvitoRadioButton rbPerFA;
		private FenvitoRadioButton rbPerAG;

		/// <summary>
		/// Backing store of al_fapList. It stays null until the first access.
		/// </summary>
		private ArrayList al_fapList_intern;

		#region Konstruktoren
		/// <summary>
		/// Konstruktoren des DispoControlFormular
		/// </summary>
		public DispoControlFormular()
		{
			// Only the controls are built. The order, technology and collections are left unset.
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktoren des DispoControlFormular
		/// </summary>
		/// <param name="mitZeitwerten"></param>
		/// <param name="auftrag"></param>
		public DispoControlFormular(bool mitZeitwerten, Fertigungsauftrag auftrag)
		{
			InitializeComponent();
		    HandBuchTyp = HandBuchTyp.Fertigungsauftrag;
			this.auftrag = auftrag;
            // Technology position caching is switched on for the lifetime of this dialog. Dispose
            // switches it off again, because the order object can outlive the form.
            this.auftrag.TechPositionCaching = true;
			this.tech = this.auftrag.Technologie;
			this.mitZeitwerten = mitZeitwerten;

            // Without scheduled times both radio buttons are locked, so the reservation mode stays
            // at the designer default, which is per order.
            rbPerFA.Protected = !mitZeitwerten;
            rbPerAG.Protected = !mitZeitwerten;
			
            // The order field and order type box are display only and are protected in the
            // designer.
            ucAuftrag.Fertigungsauftrag = this.auftrag;
            if (this.auftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Planungsauftrag)
            {
                tbAuftragTyp.Text = Sprachtools.Translate("Planungsauftrag");
                tbAuftragTyp.ForeColor = Color.Red;
                rbPerFA.Text = rbPerFA.Text = "Reservierung bis Beginn Planungsauftrag";
            }
            else
            {
                tbAuftragTyp.Text = Sprachtools.Translate("Fertigungsauftrag");
                tbAuftragTyp.ForeColor = Color.Black;
                rbPerFA.Text = rbPerFA.Text = "Reservierung bis Beginn Fertigungsauftrag";
            }
			// Unit 14 is used as days here and again in buWeiter_Click. Both places must use the
			// same unit.
			ecBereitstellungsvorlauf.Einheit = Einheiten.GetEinheitByID(14); //14 = Tage

			// The installation settings are read before FillListView_Material, because the listed
			// quantities are formatted with formatMenge.
			this.meine_fenvitoEinrichtung = FenvitoEinrichtung.GetEinrichtung();
			this.formatMenge = "n" + meine_fenvitoEinrichtung.MengenAngabenNKS_PPS;
            this.ucMenge.MaxNachkommaStellen = meine_fenvitoEinrichtung.MengenAngabenNKS_PPS;

			// Single selection overrides the designer setting. Every handler reads only
			// SelectedItems[0].
			lvEntnahmevorschlag.MultiSelect = false;
			lvLager.MultiSelect = false;
			lvMaterial.MultiSelect = false;

			// Needs auftrag and tech to be assigned first, because it looks up positions and
			// technology positions through them.
			FillListView_Material();

			ecBereitstellungsvorlauf.Select();
			ecBereitstellungsvorlauf.Focus();

			// Column layouts are restored here and saved again in OnClosing.
			lvEntnahmevorschlag.AutoSaveUserSettings = true;
			lvLager.AutoSaveUserSettings = true;
			lvMaterial.AutoSaveUserSettings = true;
            lvEntnahmevorschlag.SetListViewColumns();
			lvLager.SetListViewColumns();
			lvMaterial.SetListViewColumns();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The null check covers the parameterless constructor, which never assigns an order.
            if (auftrag != null)
            {
                auftrag.TechPositionCaching = false;
            }
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region CLICK-Methoden
		private void buWeiter_Click(object sender, System.EventArgs e)
		{
			try
			{
				ArtikelModul.Artikel.CacheDataFromDB = true;
				// A missing lead time stops the method before the start date or any plan is
				// touched.
				if (ecBereitstellungsvorlauf.WertEinheit == null)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie einen Bereitstellungsvorlauf ein!"));
					ecBereitstellungsvorlauf.Select();
					ecBereitstellungsvorlauf.Focus();
					return;
				}
				#region Einplanung Mit Zeitwerten
				if (mitZeitwerten)
				{
                    // With scheduled times, the start date is forced to the earliest resource
                    // booking or scheduled operation start found in FillListView_Material, not the
                    // date of the selected row. Without them it is the date the user entered for
                    // a picked material, or else one hour from now.
                    dtStartdatum.FenvitoValue = (FenvitoDate)von;
				}
				else if (dtStartdatum.Protected || dtStartdatum.FenvitoValue == null)
				{
					dtStartdatum.FenvitoValue = new FenvitoDate(DateTime.Now.AddHours(1));
				}
				#endregion

				if (dtStartdatum.FenvitoValue == null)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie einen gültigen Starttermin des Arbeitsganges ein!"));
					return;
				}
				// Both date checks compare against the database server time, not the local clock.
				if (dtStartdatum.Value < User.Current.Datenbankverbindung.GetDateTime())
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der Starttermin für den Arbeitsgang liegt in der Vergangenheit!"));
					return;
				}

				// The lead time is converted to days, the same unit set up in the constructor, and
				// subtracted from the start date. Example: a start 5 days from now with a lead
				// time of 7 days gives a point 2 days in the past, so confirmation stops here.
				if (dtStartdatum.Value.AddDays((double) - ecBereitstellungsvorlauf.WertEinheit.ConvertTo(Einheiten.GetEinheitByID(14), true).Wert) < User.Current.Datenbankverbindung.GetDateTime())
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Starttermin abzgl. Bereitstellungzeitraum würde in der Vergangenheit liegen!"));
					return;
				}

				// The confirmed start date becomes the reference date only after both date checks
				// have passed.
				von = dtStartdatum.Value;
                // The first flag remembers a Yes and the second a No, so the question is shown at
                // most once per confirmation.
                bool benutzerDurchNotwendigkeitVerstanden = false, benutzerDurchOptionalitaetVerstanden = false;
                // Material zuordnen
                foreach (EVCHilfsKlasse evCol in evCollections)
                {
                    // Stock plans are generated for the manually entered proposals first. Only
                    // after that does the check for missing quantities see what has already been
                    // reserved.
                    LagerplanungGenerator.GenerateLagerplanungen(evCol.evc, auftrag, true);

                    // FindAGFAPByTechposID throws if no operation position carries the
                    // collection's technology position ID.
                    if (EntnahmevorschlagHilfsklasse.ExistierenFehlendeMengen(evCol.evc,
                        FindAGFAPByTechposID(evCol.tpid), tech, auftrag))
                    {
                        // Once the user answers Yes, every later operation with missing quantities
                        // is completed without asking again. Once the user answers No, the
                        // question is never shown again, and the remaining operations keep their
                        // gaps.
                        if (benutzerDurchNotwendigkeitVerstanden || (!benutzerDurchOptionalitaetVerstanden && MessageBox.Show(
                            "Es wurden nicht alle Positionen vollständig disponiert.\r\nSollen diese automatisch disponiert werden?",
                            "Unvollständige Disposition", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) == DialogResult.Yes))
                        {
                            benutzerDurchNotwendigkeitVerstanden = true;
                            EntnahmevorschlagCollection neueEVC =
                                EntnahmevorschlagHilfsklasse.FehlendeMengenBerechnen(evCol.evc,
                                    this.FindAGFAPByTechposID(evCol.tpid), tech, auftrag, rbPerAG.Checked);
                            // The computed supplement proposals need their own stock plans. The
                            // continue statement then skips setting the refusal flag for this
                            // operation.
                            LagerplanungGenerator.GenerateLagerplanungen(neueEVC, auftrag, true);
                            continue;
                        }
                        // Der Benutzer wollte nicht alles automatisch disponieren!
                        benutzerDurchOptionalitaetVerstanden = true;
                    }
				}
				// The status change depends only on the order's Disponiert flag after all plans
				// are written. An order in any status other than the three listed keeps its
				// status.
				if (auftrag.Disponiert == true)
				{
					// Auftragsstati anpassung....
					if (auftrag.Status == FertigungsauftragStatus.Terminiert)
					{
						FAStatiChanger.Terminiert2Disponiert(auftrag);
					}
					else if (auftrag.Status == FertigungsauftragStatus.Erstellt)
					{
						FAStatiChanger.Erstellt2Disponiert(auftrag);
					}
					else if (auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					{
						FAStatiChanger.Ausgesteuert2Disponiert(auftrag);
					}
				}
				// Setting the result closes the modal dialog. Every earlier return leaves the
				// dialog open with nothing confirmed.
				DialogResult = DialogResult.OK;
			}
			finally
			{
				// The article DB cache flag is reset in finally, so that an early return or an
				// exception cannot leave it switched on for the rest of the application.
				ArtikelModul.Artikel.CacheDataFromDB = false;
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
            Close();
		}

        private void buAdd_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The quantity check runs first, so a zero or negative amount adds nothing and
                // leaves the lists unchanged.
                if (DatenAusDialog_ADD())
                {
                    // fap is set here, because buAdd is only enabled after a location is selected,
                    // and that requires a selected material.
                    MatZuordnungBase matZub = FertigungsauftragUtils.GetMatZuordnungsBase(fap);

                    // With no location row selected nothing is created, but the quantity is still
                    // recomputed below.
                    if (lvLager.SelectedItems.Count > 0)
                    {
                        if (lvLager.SelectedItems[0].Tag != null)
                        {
                            LagerVariante lv = (LagerVariante) lvLager.SelectedItems[0].Tag;
                            // The proposal ties the article variant and storage location to the
                            // position ID, the amount and the material assignment ID.
                            Entnahmevorschlag ev = new Entnahmevorschlag(artikel.VariantenID,
                                                                         lv.LagerPlatz.ID, fap.ID, ucMenge.WertEinheit,
                                                                         matZub.MatZuOrdnungID);
                            // An unset picker yields default(DateTime), in which case the proposal
                            // keeps its own needed-by date.
                            if (dtStartdatum.Value != default(DateTime))
                            {
                                ev.BenötigtBis_NONDB = dtStartdatum.Value;
                            }
                            foreach (EVCHilfsKlasse evCol in evCollections)
                            {
                                // Proposals are grouped by the technology position of the
                                // operation above the material position. A proposal whose
                                // operation has no collection is shown but never stored.
                                if (evCol.tpid == fap.OberPosition.TechPosition.ID)
                                {
                                    evCol.evc.Add(ev);
                                }
                            }
                            
                            // The storage location chosen last is written back to the material
                            // assignment, so that it becomes that assignment's location.
                            if (matZub.LagerplatzID != lv.LagerPlatz.ID)
                            {
                                matZub.LagerplatzID = lv.LagerPlatz.ID;
                                matZub.Update();
                            }
                            // FillListView_EntnahmeVorschlag shows the row only when the
                            // proposal's variant matches the selected position.
                            FillListView_EntnahmeVorschlag(ev);
                        }
                        else
                        {
                            // A row whose Tag is null stands for direct withdrawal without a
                            // storage location. The IDs 1 for variant and location are passed for
                            // that case.
                            Entnahmevorschlag ev = new Entnahmevorschlag(1, 1, fap.ID, ucMenge.WertEinheit,
                                                                         matZub.MatZuOrdnungID);
                            // In this branch the needed-by date is set only when per-operation
                            // reservation is selected. The branch above sets it in both modes.
                            if (rbPerAG.Checked)
                            {
                                if (dtStartdatum.Value != default(DateTime))
                                {
                                    ev.BenötigtBis_NONDB = dtStartdatum.Value;
                                }
                            }
                            foreach (EVCHilfsKlasse evCol in evCollections)
                            {
                                if (evCol.tpid == fap.OberPosition.TechPosition.ID)
                                {
                                    evCol.evc.Add(ev);
                                }
                            }
                            
                            FillListView_EntnahmeVorschlag(ev);
                        }
                    }

                    // Recomputes the remaining quantity, so that the amount field reflects the
                    // proposal just added.
                    lvLager_SelectedIndexChanged(null, null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}

		private void buRemove_Click(object sender, System.EventArgs e)
		{
            try
			{
				// SelectedItems[0] throws when nothing is selected. The catch below then shows the
				// failure message, although the button is enabled only while a row is selected.
				Entnahmevorschlag ev = (Entnahmevorschlag)lvEntnahmevorschlag.SelectedItems[0].Tag;
                foreach (EVCHilfsKlasse evCol in evCollections)
                {
                    // The lookup uses fap.TechPosID here, while add and display use
                    // fap.OberPosition.TechPosition.ID.
                    if (evCol.tpid == fap.TechPosID)
                    {
                        evCol.evc.Remove(ev);
                    }
                }
                
                EntahmeAusListView(ev);
				// The proposal is removed from the collection and the list before it is deleted
				// with its stock plan. A failure shows the message, but the entry has already left
				// the view.
				ev.DeleteMitLagerplanung();
            }
			catch
			{
				MessageBox.Show("Der ausgewählte Entnahmevorschlag konnte nicht gelöscht werden!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		#endregion

		#region ListView-Methoden
		private void FillListView_Material()
		{
			lvMaterial.Items.Clear();
			// The hashtable keys the IDs of operation positions already handled through resource
			// bookings. This keeps the second loop from adding a collection for the same operation
			// twice.
			Hashtable agProc = new Hashtable();

			//Die Ressoucenbelegung laden, wenn mitZeitwerten==true ist.
			if (mitZeitwerten == true)
			{
				// Bookings and scheduled operations are loaded once here and read again whenever a
				// material is selected.
				ressourcenbelegungen = auftrag.RessourcenbelegungenLaden();
				terminierteAG = TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(auftrag.ID);
				// The first booking seeds von, and every later booking can only move it earlier,
				// so von ends up as the minimum start.
				Boolean erzwin = true;
				foreach (Ressourcenbelegung rsb in ressourcenbelegungen)
				{
					if (erzwin == true)
					{
						von = rsb.DateVon;
						erzwin = false;
					}
					else
					{
						von = FenvitoDate.Min(von, rsb.DateVon);
					}
					FertigungsauftragPosition fapKnoten_tmp;
					// The operation position is looked up for every booking, and
					// FindAGFAPByTechposID throws on an unknown ID. Only the first booking of an
					// operation creates its collection.
					if (!agProc.ContainsKey((fapKnoten_tmp = this.FindAGFAPByTechposID(rsb.TechPosID)).ID))
					{
						agProc.Add(fapKnoten_tmp.ID, fapKnoten_tmp);
						// FindTechPosByID matches on PosID, while the collection is keyed by
						// techPos.ID.
						techPos = FindTechPosByID(rsb.TechPosID);
						evCollections.Add(
							new EVCHilfsKlasse(EntnahmevorschlagCollection.Load(techPos), techPos.ID)
						);
						// Here the target quantity comes from the whole order. In the loop below
						// it comes from the operation position.
						sollMenge = auftrag.MengeGesamt;
                        //besorge die Artikel aus der Materialliste
                        if (techPos.MaterialCollection.Count != 0)
                        FillMaterial(fapKnoten_tmp);
					}
				}
                // Scheduled operations can move von even earlier than the resource bookings. If
                // there are no bookings, the first operation seeds von.
                if (terminierteAG.Count > 0)
                {
                    if (erzwin == true)
                    {
                        von = ((TerminierterArbeitsgang)terminierteAG[0]).Start;
                        erzwin = false;
                    }
                    else
                    {
                        von = FenvitoDate.Min(von, ((TerminierterArbeitsgang)terminierteAG[0]).Start);
                    }
                    // Index 0 was handled above, so the loop starts at 1. Example: bookings give
                    // 07:00 and operations start at 08:00, 06:00 and 09:00, so von ends at 06:00.
                    for (int i = 1; i < terminierteAG.Count; i++)
                    {
                        if (((TerminierterArbeitsgang)terminierteAG[i]).Start < von)
                        {
                            von = ((TerminierterArbeitsgang) terminierteAG[i]).Start;
                        }
                    }
                }
			}


			// Operations without resource bookings, or all operations when there are no scheduled
			// times, are added here, but only if their technology position lists material.
			foreach (FertigungsauftragPosition fapKnoten in al_fapList)
			{
				// The material-count check keeps operations without material from getting a
				// collection in this pass.
				if (fapKnoten.Typ == PositionsTyp.Arbeitsgang && !agProc.ContainsKey(fapKnoten.ID) && fapKnoten.TechPosition.MaterialCollection.Count > 0)
				{
					techPos = fapKnoten.TechPosition;
					evCollections.Add(new EVCHilfsKlasse(EntnahmevorschlagCollection.Load(techPos), techPos.ID));
					sollMenge = fapKnoten.SollMenge;
                    //besorge die Artikel aus der Materialliste
					FillMaterial(fapKnoten);
				}
			}
		}

        /// <summary>
        /// Only material kept in stock, and assemblies that are bought, are not made in-house and
        /// are kept in stock, are listed as open demand.
        /// </summary>
        private void FillMaterial (FertigungsauftragPosition agFap)
        {
            // Only direct sub-positions of the operation are examined. Deeper levels are not
            // walked.
            foreach (FertigungsauftragPosition matFap in agFap.UnterPositionen)
            {
                if (matFap.Typ == PositionsTyp.Material)
                {
                    MaterialPosition matPos = FertigungsauftragUtils.GetMatZuordnungsBase(matFap) as MaterialPosition;
                    // Material without stock keeping, or without a material position assignment,
                    // gets no row.
                    if (matPos != null && matPos.Lagerführung == true)
                    {
                        // The open quantity is the target quantity minus the good quantity,
                        // floored at zero. Example: target 10, good 12, shown as 0.
                        WertEinheit sollMengeAuftrag = matFap.SollMenge;
                        if (matFap.Gutmenge != null)
                        {
                            sollMengeAuftrag -= matFap.Gutmenge;
                        }
                        if (sollMengeAuftrag.Wert < 0)
                        {
                            sollMengeAuftrag.Wert = 0;
                        }
                        // The string array creates one sub-item per column, so sub-items can be
                        // addressed by each column header's Index.
                        ListViewItem litem = new ListViewItem(new string[lvMaterial.Columns.Count] );
                        litem.SubItems[chArtNrMaterial.Index].Text = matPos.PrintNummer;
                        litem.SubItems[chBezMaterial.Index].Text = matPos.PrintBezeichnung;
                        litem.SubItems[chMengeMaterial.Index].Text = sollMengeAuftrag.ToString(formatMenge);
                        litem.SubItems[chTyp.Index].Text = Sprachtools.Translate("Material");
                        // Customer-supplied material is marked in the type column.
                        // FillListView_Lager uses the same flag to choose the allowed store type.
                        if (matPos.IsKundenbeistellung)
                        {
                            ListViewItem.ListViewSubItem lvItem = litem.SubItems[chTyp.Index];
                            lvItem.Text += " (" + Sprachtools.Translate("KBS") + ")";
                        }

                        // A purchase lead time is shown in red. An article with none leaves the
                        // cell empty.
                        if (matPos.Artikel.VorlaufBestellung != null)
                        {
                            litem.SubItems[chBestellOffset.Index].Text = matPos.Artikel.VorlaufBestellung.ToString(formatMenge);
                            litem.SubItems[chBestellOffset.Index].ForeColor = Color.Red;
                        }

                        // The position in Tag is read back by lvMaterial_SelectedIndexChanged.
                        litem.Tag = matFap;
                        lvMaterial.Items.Add(litem);

                    }
                
                }
                else if (matFap.Typ == PositionsTyp.Technologie && matFap.IstLagerentnahme == true)
                {

                    BaugruppenPosition bgPos =  FertigungsauftragUtils.GetMatZuordnungsBase(matFap) as BaugruppenPosition;
                    // An assembly is listed only when it is withdrawn from stock, can be bought,
                    // cannot be made in-house and is kept in stock.
                    if (bgPos != null && bgPos.CanEinkauf && !bgPos.CanEigenleistung && bgPos.Lagerführung == true)
                    {
                        ListViewItem litem = new ListViewItem(new string[lvMaterial.Columns.Count]);
                        WertEinheit sollMengeAuftrag = matFap.SollMenge;
                        if (matFap.Gutmenge != null)
                        {
                            sollMengeAuftrag -= matFap.Gutmenge;
                        }
                        if (sollMengeAuftrag.Wert < 0)
                        {
                            sollMengeAuftrag.Wert = 0;
                        }
                        // Assemblies show the number and name of the default variant of their base
                        // article.
                        litem.SubItems[chArtNrMaterial.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Artikelnummer;
                        litem.SubItems[chBezMaterial.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Bezeichnung;
                        litem.SubItems[chMengeMaterial.Index].Text = sollMengeAuftrag.ToString(formatMenge);
                        litem.SubItems[chTyp.Index].Text = Sprachtools.Translate("Baugruppe");
                        if (bgPos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung != null)
                        {
                            litem.SubItems[chBestellOffset.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung.ToString(formatMenge);
                            litem.SubItems[chBestellOffset.Index].ForeColor = Color.Red;
                        }

                        litem.Tag = matFap;
                        lvMaterial.Items.Add(litem);
                    }
                }
            }
        }

		private void FillListView_Lager()
		{
			// The list is rebuilt on every material selection change, so a previous location
			// selection never carries over.
			lvLager.Items.Clear();
			ListViewItem lvItem;
			// Variant IDs of 1 or below get no storage locations listed. For a position, such an
			// article falls through to the single direct-withdrawal row.
			if (artikel != null && artikel.VariantenID > 1)
			{
				// Null entries in the article's location variants are skipped.
				foreach (LagerVariante lv in artikel.LagerVarianten)
				{
					if (lv != null)
					{
						lvItem = new ListViewItem(new string[lvLager.Columns.Count]);
						LagerPlatz lPlatz = lv.LagerPlatz;
						lvItem.SubItems[chLagerPlatzNrLager.Index].Text = lPlatz.Nummer.ToString();
						if(matPos != null)
						{
							// A customer-supplied item may only come from a customer supply store,
							// and any other item only from a normal store. Rows that do not match
							// are greyed out, and their Tag is set to false so the add button
							// stays disabled.
							if(matPos.IsKundenbeistellung && (lv.LagerBereich.LagerTyp != LagerTyp.Kundenbeistelllager) ||
								!matPos.IsKundenbeistellung && (lv.LagerBereich.LagerTyp != LagerTyp.Normal))
							{
								lvItem.SubItems[chLagerPlatzNrLager.Index].Tag = false;
								lvItem.ForeColor = Color.FromArgb(144,144,144);
							}
							else
							{
								lvItem.SubItems[chLagerPlatzNrLager.Index].Tag = true;
							}
						}
						else
						{
							// Without a material assignment every location is allowed.
							lvItem.SubItems[chLagerPlatzNrLager.Index].Tag = true;
						}
						lvItem.SubItems[chBezLager.Index].Text = Sprachtools.Translate("{0} / {1} / {2}",
							lPlatz.LagerBereich.Lager.Bezeichnung, lPlatz.LagerBereich.Bezeichnung, lPlatz.Bezeichnung);
						// The stock column shows the plain stock. The next column shows the stock
						// available at von, limited to the order's customers for customer-supplied
						// items.
						lvItem.SubItems[chBestandLager.Index].Text = Sprachtools.Translate("{0} {1}", (Lagerplanung.Bestand(artikel.ID, lPlatz)).ToString(formatMenge), lv.Artikel.BasisArtikel.VKEinheit);
						lvItem.SubItems[chVerfügBestandLager.Index].Text = Sprachtools.Translate("{0} {1}",
													Lagerplanung.VerfügbarerLagerbestandAnDatum(artikel.ID, lPlatz, von, 0, true, 0, matPos.IsKundenbeistellung ? auftrag.GetKundenIDs() : null).ToString(formatMenge),
                                                     lv.Artikel.BasisArtikel.VKEinheit);
						// The location variant in Tag is read by buAdd_Click and by the quantity
						// suggestion.
						lvItem.Tag = lv;
						lvLager.Items.Add(lvItem);
					}
				}
			}
			else if(matPos != null)
			{
				// This single row stands for direct withdrawal. Its null Tag sends buAdd_Click
				// into the branch without a storage location.
				ListViewItem lvEntnahmeLaplatz = new ListViewItem(new string[lvLager.Columns.Count]);
				lvEntnahmeLaplatz.SubItems[chLagerPlatzNrLager.Index].Text = "-";
				lvEntnahmeLaplatz.SubItems[chBezLager.Index].Text = Sprachtools.Translate("Direkte Entnahme");
				lvEntnahmeLaplatz.SubItems[chBestandLager.Index].Text = "-";
				lvEntnahmeLaplatz.SubItems[chVerfügBestandLager.Index].Text = "-";
				lvEntnahmeLaplatz.Tag = null;
				lvLager.Items.Add(lvEntnahmeLaplatz);
			}
		}

        private void FillListView_EntnahmeVorschlag(Entnahmevorschlag ev)
        {
            ListViewItem lvItem = new ListViewItem(new string[lvEntnahmevorschlag.Columns.Count]);
            MatZuordnungBase matZub = FertigungsauftragUtils.GetMatZuordnungsBase(fap);
            // The storage location is fetched before the variant check, even for proposals that
            // are then skipped.
            LagerPlatz LP = LagerManager.GetLagerPlatz(User.Current, ev.LagerPlatzID);
            // Proposals for a different article variant than the selected position are skipped, so
            // the list shows only the current material.
            if (fap.WaWiArtikel.VariantenID != ev.VarID)
            {
                return;
            }
            // If the assignment is neither a material nor an assembly position, the row is still
            // added, but with empty cells.
            if (fap != null && matZub != null)
            {   
                if (matZub is MaterialPosition)
                {
                    MaterialPosition matPos = matZub as MaterialPosition;
                    lvItem.SubItems[chArtNrEntnahme.Index].Text = matPos.Artikel.Artikelnummer;
                    lvItem.SubItems[chArtBezEntnahme.Index].Text = matPos.Artikel.Bezeichnung;
                    lvItem.SubItems[chLagerplatzEntnahme.Index].Text = LP.Nummer.ToString();
                    lvItem.SubItems[chBezEntnahme.Index].Text = Sprachtools.Translate("{0} / {1} / {2}", LP.LagerBereich.Lager.Bezeichnung, LP.LagerBereich.Bezeichnung, LP.Bezeichnung);
                    lvItem.SubItems[chMengeEntnahme.Index].Text = ev.Menge.ToString(formatMenge);
                    lvItem.SubItems[chEvDatum.Index].Text = ev.BenötigtBis.ToShortDateString();
                }
                else if (matZub is BaugruppenPosition)
                {
                    BaugruppenPosition bgPos = matZub as BaugruppenPosition;
                    lvItem.SubItems[chArtNrEntnahme.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Artikelnummer;
                    lvItem.SubItems[chArtBezEntnahme.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Bezeichnung;
                    lvItem.SubItems[chLagerplatzEntnahme.Index].Text = LP.Nummer.ToString();
                    lvItem.SubItems[chBezEntnahme.Index].Text = Sprachtools.Translate("{0} / {1} / {2}", LP.LagerBereich.Lager.Bezeichnung, LP.LagerBereich.Bezeichnung, LP.Bezeichnung);
                    lvItem.SubItems[chMengeEntnahme.Index].Text = ev.Menge.ToString(formatMenge);
                    lvItem.SubItems[chEvDatum.Index].Text = ev.BenötigtBis.ToShortDateString();
                }

                
            }
           
            // The proposal in Tag is used by buRemove_Click and summed by
            // lvLager_SelectedIndexChanged.
            lvItem.Tag = ev;
            lvEntnahmevorschlag.Items.Add(lvItem);
        }

        private void EntahmeAusListView(Entnahmevorschlag ev)
        {
            lvEntnahmevorschlag.DeleteItem(ev);
        }

		#endregion

		#region methoden
		private bool DatenAusDialog_ADD()
		{
            // Returns true only for a positive quantity. Zero or a negative value warns the user
            // and moves the focus back to the field.
            if (ucMenge.Wert <= 0)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte geben Sie die zu entnehmende Menge ein!"),
								Sprachtools.Translate("Achtung!"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
                ucMenge.Focus();
                return false;
            }
            return true;
		}

		private TechnologiePosition FindTechPosByID(int techPosID)
		{
			// Linear search over the technology's positions. The first match wins.
			foreach (TechnologiePosition tp in tech.Positioncollection)
			{
				if (techPosID == tp.PosID)
				{
					return tp;					
				}
			}
			// A lookup with no match throws instead of returning null, so callers never receive
			// null.
			throw new ApplicationException(Sprachtools.Translate("Es existiert ein Missmatch der Technologie-ID"));
		}


		private FertigungsauftragPosition FindAGFAPByTechposID(int techPosID)
		{
			// Linear search over all order positions that returns the first operation with the
			// given technology position ID. Material and assembly positions are ignored.
			foreach (FertigungsauftragPosition fPos in al_fapList)
			{
				if (fPos.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fPos.TechPosID == techPosID)
					{
						return fPos;
					}
				}
			}
			throw new ApplicationException(Sprachtools.Translate("Es existiert ein Missmatch der Fertigungsauftrags-ID"));
		}

		/// <summary>
		/// All positions are loaded once on first access and then reused for the dialog's lifetime.
		/// </summary>
		private ArrayList al_fapList
		{
			get
			{
				if (al_fapList_intern == null)
				{
					this.al_fapList_intern = auftrag.GetAllePositionen();
				}
				return this.al_fapList_intern;
			}
		}
		#endregion

		#region SelectedIndexChanged-Methoden
		private void lvMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selection state is reset first, so that an empty selection leaves no stale
			// position behind for the add and remove handlers.
			matPos = null;
			artikel = null;
			fap = null;
			if (lvMaterial.SelectedIndices.Count > 0)
			{
				// The Tag was set in FillMaterial, so it is always a position.
				fap = lvMaterial.SelectedItems[0].Tag as FertigungsauftragPosition;
				tbArbeitsgang.Text = fap.TechPosition.Arbeitsgang.Bezeichnung;

				if (mitZeitwerten == true)
				{
                    bool isAnPlanung = false;
					// The loop does not stop at a match, so the last booking for the technology
					// position sets the dates. Bookings take precedence over scheduled operations.
					foreach (Ressourcenbelegung rb in this.ressourcenbelegungen)
					{
						if (rb.TechPosID == fap.TechPosID)
						{
                            isAnPlanung = true;
							dtStartdatum.Value = rb.DateVon;
							dtEnddatum.Value = rb.DateBis;
							dtStartdatum.ForeColor = Color.Red;
						}
					}
                    if (!isAnPlanung)
                    {
                        foreach (TerminierterArbeitsgang tag in terminierteAG)
                        {
                            // Scheduled operations are matched by the parent operation's position
                            // ID, not by the technology position.
                            if (tag.FapID == fap.OberPositionID)
                            {
                                dtStartdatum.Value = tag.Start;
                                dtEnddatum.Value = tag.Ende;
                                dtStartdatum.ForeColor = Color.Red;
                            }
                        }
                    }
				}
				else
				{
					// In manual mode every new selection unlocks the date and resets it to one
					// hour from now, so a date entered earlier is lost.
					this.dtStartdatum.Protected = false;
					this.dtStartdatum.FenvitoValue = new FenvitoDate(DateTime.Now.AddHours(1));
					this.dtEnddatum.FenvitoValue = null;
				}

				matPos = FertigungsauftragUtils.GetMatZuordnungsBase(fap);
					
				if (matPos != null)
				{
					if (matPos is MaterialPosition)
					{
						artikel = (matPos as MaterialPosition).Artikel;
					}
					else if (matPos is BaugruppenPosition)
					{
						artikel = (matPos as BaugruppenPosition).Technologie.BasisArtikel.DefaultVariante;
					}
				}
				else
				{
					// A position without a material assignment cannot be shown, so the method
					// throws.
					throw new ApplicationException(Sprachtools.Translate("Unbekannter Tagtyp!"));
				}
				// Only proposals of the collection belonging to the parent operation's technology
				// position are listed again.
				lvEntnahmevorschlag.Items.Clear();

                foreach (EVCHilfsKlasse evCol in evCollections)
                {
                    if (evCol.tpid == fap.OberPosition.TechPosition.ID)
                    {
                        foreach (Entnahmevorschlag ev in evCol.evc)
                        {
                            FillListView_EntnahmeVorschlag(ev);
                        }
                    }
                }
			}
			else
			{
				dtStartdatum.FenvitoValue = null;
				dtEnddatum.FenvitoValue = null;
				tbArbeitsgang.Text = "";
				lvEntnahmevorschlag.Items.Clear();
			}
			// Add stays disabled until a location row is chosen in lvLager.
			buAdd.Enabled = false;
			// Also runs when the selection is empty. artikel and matPos are null then, so the
			// location list ends up empty.
			FillListView_Lager();
		}

		private void lvLager_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if (lvMaterial.SelectedIndices.Count > 0 && lvLager.SelectedIndices.Count > 0)
			{
				// The flag decides whether the selected location may be used for this article.
				bool bNarMitKundenbestand = true;
				// A false Tag on the location number marks a store of the wrong type for this
				// article. A null Tag counts as allowed.
				if(lvLager.SelectedItems[0].SubItems[chLagerPlatzNrLager.Index].Tag != null
					&& !(bool)lvLager.SelectedItems[0].SubItems[chLagerPlatzNrLager.Index].Tag)
				{
					bNarMitKundenbestand = false;
				}
				else
				{
					bNarMitKundenbestand = true;
				}

				buAdd.Enabled = bNarMitKundenbestand;

				// For a location of the wrong store type no quantity is suggested, and ucMenge
				// keeps its previous value.
				if(!bNarMitKundenbestand)
				{
					return;
				}
				MatZuordnungBase matZub = FertigungsauftragUtils.GetMatZuordnungsBase(fap);
				// The suggested amount is the target quantity minus the good quantity minus the
				// proposals already listed, floored at zero. It is capped by the available stock
				// converted to the PPS unit. Example: target 10, already 4, available 3, so 3 is
				// suggested.
				WertEinheit sollMengeAuftrag = fap.SollMenge;
				if (fap.Gutmenge != null)
				{
					sollMengeAuftrag -= fap.Gutmenge;
				}


				// Only proposals currently listed are subtracted. These belong to the selected
				// material's variant.
				foreach (ListViewItem lvItems in lvEntnahmevorschlag.Items)
				{
					Entnahmevorschlag ev = lvItems.Tag as Entnahmevorschlag;
					if (ev != null)
					{
						sollMengeAuftrag -= ev.Menge;
					}

				}
				if (sollMengeAuftrag.Wert < 0)
				{
					sollMengeAuftrag.Wert = 0;
				}
				if (lvLager.SelectedItems[0].Tag != null)
				{ 
					LagerVariante lv = (LagerVariante)lvLager.SelectedItems[0].Tag;
					Artikel anArt = lv.Artikel;
					// Available stock at von, returned in the sales unit and converted to the PPS
					// unit on the next line so that the two values can be compared.
					decimal deverf = Lagerplanung.VerfügbarerLagerbestandAnDatum(artikel.ID, lv.LagerPlatz, von, 100, true, 0, matPos.IsKundenbeistellung ? auftrag.GetKundenIDs() : null);
					WertEinheit verfAnArt = new WertEinheit(anArt.BasisArtikel.VkEinheitZuPpsEinheit(deverf), anArt.BasisArtikel.PPSEinheit);
					// The smaller of open demand and available stock is suggested. If the two are
					// equal, the available stock is used.
					if (sollMengeAuftrag.Wert < verfAnArt.Wert)
					{
						ucMenge.WertEinheit = sollMengeAuftrag;
						ucMenge.Focus();
	                    
					}
					else
					{
						ucMenge.WertEinheit = verfAnArt;
						ucMenge.Focus();

					}
				}
				else
				{
					
					// For direct withdrawal only a material position gets the open quantity. An
					// assembly leaves the quantity field unchanged.
					MaterialPosition matPos = matZub as MaterialPosition;
					if (matPos != null)
					{
						ucMenge.WertEinheit = sollMengeAuftrag;
						ucMenge.Focus();
					}
					//Baugruppe ist zu diesem Zeitpunkt uninteressant
				}
			}
			// The quantity becomes editable whenever a location is selected. Without a location,
			// add is disabled.
			if (lvLager.SelectedItems.Count > 0)
			{
				ucMenge.Protected = false;
			}
			else
			{
				buAdd.Enabled = false;
			}
		}

		private void lvEntnahmevorschlag_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Remove is enabled exactly while a proposal row is selected.
			if (lvEntnahmevorschlag.SelectedIndices.Count > 0)
			{
				buRemove.Enabled = true;
			}
			else
			{
				buRemove.Enabled = false;
			}
		}
		#endregion		
		

		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			// Saves the column layouts restored in the constructor.
			lvEntnahmevorschlag.SaveListViewColumns();
			lvLager.SaveListViewColumns();
			lvMaterial.SaveListViewColumns();
		}

		#region Hilfsklassen
		/// <summary>
		/// This pairs the proposal collection of one operation with the technology position ID used
		/// to find it again.
		/// </summary>
		private class EVCHilfsKlasse
		{
			/// <summary>
			/// Proposals of one operation, loaded in FillListView_Material and extended by
			/// buAdd_Click.
			/// </summary>
			public EntnahmevorschlagCollection evc;
			/// <summary>
			/// Technology position ID compared with fap.OberPosition.TechPosition.ID when proposals
			/// are added or shown.
			/// </summary>
			public int tpid;
			public EVCHilfsKlasse(EntnahmevorschlagCollection evc, int tpid)
			{
				this.evc = evc;
				this.tpid = tpid;
			}
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispoControlFormular));
            this.chBezMaterial = new System.Windows.Forms.ColumnHeader();
            this.chLagerPlatzNrLager = new System.Windows.Forms.ColumnHeader();
            this.chBezLager = new System.Windows.Forms.ColumnHeader();
            this.chBestandLager = new System.Windows.Forms.ColumnHeader();
            this.chMengeEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chEvDatum = new System.Windows.Forms.ColumnHeader();
            this.chBezEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chLagerplatzEntnahme = new System.Windows.Forms.ColumnHeader();
            this.gbControl = new System.Windows.Forms.GroupBox();
            this.gbWeiter = new System.Windows.Forms.GroupBox();
            this.buWeiter = new WindowsControlLibrary.FenvitoButton();
            this.gbMenge = new System.Windows.Forms.GroupBox();
            this.ucMenge = new WindowsControlLibrary.EinheitenControl();
            this.laEntnahmeMenge = new WindowsControlLibrary.FenvitoLabel();
            this.gbAutomatisch = new System.Windows.Forms.GroupBox();
            this.buAllLager = new WindowsControlLibrary.FenvitoButton();
            this.buDefLager = new WindowsControlLibrary.FenvitoButton();
            this.buAdd = new WindowsControlLibrary.FenvitoButton();
            this.gbLager = new System.Windows.Forms.GroupBox();
            this.lvLager = new WindowsControlLibrary.FenvitoListView();
            this.chVerfügBestandLager = new System.Windows.Forms.ColumnHeader();
            this.buRemove = new WindowsControlLibrary.FenvitoButton();
            this.gbEntnahmevorschlag = new System.Windows.Forms.GroupBox();
            this.lvEntnahmevorschlag = new WindowsControlLibrary.FenvitoListView();
            this.chArtNrEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chArtBezEntnahme = new System.Windows.Forms.ColumnHeader();
            this.gbMaterial = new System.Windows.Forms.GroupBox();
            this.lvMaterial = new WindowsControlLibrary.FenvitoListView();
            this.chArtNrMaterial = new System.Windows.Forms.ColumnHeader();
            this.chMengeMaterial = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chBestellOffset = new System.Windows.Forms.ColumnHeader();
            this.gbEigenschaften = new System.Windows.Forms.GroupBox();
            this.laAuftragTyp = new WindowsControlLibrary.FenvitoLabel();
            this.tbAuftragTyp = new WindowsControlLibrary.FenvitoTextBox();
            this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
            this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.laArbeitsgang = new WindowsControlLibrary.FenvitoLabel();
            this.tbArbeitsgang = new WindowsControlLibrary.FenvitoTextBox();
            this.laVon = new WindowsControlLibrary.FenvitoLabel();
            this.dtEnddatum = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.laBis = new WindowsControlLibrary.FenvitoLabel();
            this.dtStartdatum = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPerFA = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbPerAG = new WindowsControlLibrary.FenvitoRadioButton();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.ecBereitstellungsvorlauf = new WindowsControlLibrary.EinheitenControl();
            this.gbControl.SuspendLayout();
            this.gbWeiter.SuspendLayout();
            this.gbMenge.SuspendLayout();
            this.gbAutomatisch.SuspendLayout();
            this.gbLager.SuspendLayout();
            this.gbEntnahmevorschlag.SuspendLayout();
            this.gbMaterial.SuspendLayout();
            this.gbEigenschaften.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chBezMaterial
            // 
            this.chBezMaterial.Text = "Artikelbez.";
            this.chBezMaterial.Width = 80;
            // 
            // chLagerPlatzNrLager
            // 
            this.chLagerPlatzNrLager.Text = "Lagerplatz Nr.";
            this.chLagerPlatzNrLager.Width = 93;
            // 
            // chBezLager
            // 
            this.chBezLager.Text = "Lagerplatz Bz.";
            this.chBezLager.Width = 90;
            // 
            // chBestandLager
            // 
            this.chBestandLager.Text = "Bestand";
            this.chBestandLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestandLager.Width = 75;
            // 
            // chMengeEntnahme
            // 
            this.chMengeEntnahme.DisplayIndex = 3;
            this.chMengeEntnahme.Text = "ausgewählte Menge";
            this.chMengeEntnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeEntnahme.Width = 135;
            // 
            // chEvDatum
            // 
            this.chEvDatum.DisplayIndex = 5;
            this.chEvDatum.Text = "benötigt bis";
            this.chEvDatum.Width = 120;
            // 
            // chBezEntnahme
            // 
            this.chBezEntnahme.DisplayIndex = 2;
            this.chBezEntnahme.Text = "Lagerplatz Bez.";
            this.chBezEntnahme.Width = 80;
            // 
            // chLagerplatzEntnahme
            // 
            this.chLagerplatzEntnahme.DisplayIndex = 1;
            this.chLagerplatzEntnahme.Text = "Lagerplatz Nr.";
            this.chLagerplatzEntnahme.Width = 94;
            // 
            // gbControl
            // 
            this.gbControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbControl.Controls.Add(this.gbWeiter);
            this.gbControl.Controls.Add(this.gbMenge);
            this.gbControl.Controls.Add(this.gbAutomatisch);
            this.gbControl.Controls.Add(this.buAdd);
            this.gbControl.Controls.Add(this.gbLager);
            this.gbControl.Controls.Add(this.buRemove);
            this.gbControl.Controls.Add(this.gbEntnahmevorschlag);
            this.gbControl.Controls.Add(this.gbMaterial);
            this.gbControl.Location = new System.Drawing.Point(0, 118);
            this.gbControl.Name = "gbControl";
            this.gbControl.Size = new System.Drawing.Size(998, 404);
            this.gbControl.TabIndex = 4;
            this.gbControl.TabStop = false;
            // 
            // gbWeiter
            // 
            this.gbWeiter.Controls.Add(this.buWeiter);
            this.gbWeiter.Location = new System.Drawing.Point(664, 346);
            this.gbWeiter.Name = "gbWeiter";
            this.gbWeiter.Size = new System.Drawing.Size(328, 52);
            this.gbWeiter.TabIndex = 18;
            this.gbWeiter.TabStop = false;
            // 
            // buWeiter
            // 
            this.buWeiter.Location = new System.Drawing.Point(8, 16);
            this.buWeiter.Name = "buWeiter";
            this.buWeiter.Size = new System.Drawing.Size(312, 25);
            this.buWeiter.TabIndex = 6;
            this.buWeiter.Text = "Beenden";
            this.buWeiter.Click += new System.EventHandler(this.buWeiter_Click);
            // 
            // gbMenge
            // 
            this.gbMenge.Controls.Add(this.ucMenge);
            this.gbMenge.Controls.Add(this.laEntnahmeMenge);
            this.gbMenge.Location = new System.Drawing.Point(320, 346);
            this.gbMenge.Name = "gbMenge";
            this.gbMenge.Size = new System.Drawing.Size(340, 52);
            this.gbMenge.TabIndex = 17;
            this.gbMenge.TabStop = false;
            this.gbMenge.Text = "Menge";
            // 
            // ucMenge
            // 
            this.ucMenge.ComboboxProtected = true;
            this.ucMenge.EinheitenListe = null;
            this.ucMenge.Location = new System.Drawing.Point(120, 16);
            this.ucMenge.Name = "ucMenge";
            this.ucMenge.Protected = true;
            this.ucMenge.Size = new System.Drawing.Size(208, 24);
            this.ucMenge.TabIndex = 14;
            this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMenge.TextboxProtected = true;
            this.ucMenge.TextboxProtectedSperre = false;
            // 
            // laEntnahmeMenge
            // 
            this.laEntnahmeMenge.Location = new System.Drawing.Point(10, 20);
            this.laEntnahmeMenge.Name = "laEntnahmeMenge";
            this.laEntnahmeMenge.Size = new System.Drawing.Size(115, 18);
            this.laEntnahmeMenge.TabIndex = 6;
            this.laEntnahmeMenge.Text = "Entnahmemenge";
            this.laEntnahmeMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbAutomatisch
            // 
            this.gbAutomatisch.Controls.Add(this.buAllLager);
            this.gbAutomatisch.Controls.Add(this.buDefLager);
            this.gbAutomatisch.Location = new System.Drawing.Point(8, 346);
            this.gbAutomatisch.Name = "gbAutomatisch";
            this.gbAutomatisch.Size = new System.Drawing.Size(308, 52);
            this.gbAutomatisch.TabIndex = 16;
            this.gbAutomatisch.TabStop = false;
            this.gbAutomatisch.Text = "autom. Entnahme";
            // 
            // buAllLager
            // 
            this.buAllLager.Location = new System.Drawing.Point(10, 17);
            this.buAllLager.Name = "buAllLager";
            this.buAllLager.Size = new System.Drawing.Size(135, 26);
            this.buAllLager.TabIndex = 7;
            this.buAllLager.Text = "aus allen Lagern";
            // 
            // buDefLager
            // 
            this.buDefLager.Location = new System.Drawing.Point(159, 17);
            this.buDefLager.Name = "buDefLager";
            this.buDefLager.Size = new System.Drawing.Size(137, 26);
            this.buDefLager.TabIndex = 15;
            this.buDefLager.Text = "aus Standardlager";
            // 
            // buAdd
            // 
            this.buAdd.Enabled = false;
            this.buAdd.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buAdd.Image = ((System.Drawing.Image)(resources.GetObject("buAdd.Image")));
            this.buAdd.Location = new System.Drawing.Point(630, 14);
            this.buAdd.Name = "buAdd";
            this.buAdd.Size = new System.Drawing.Size(29, 162);
            this.buAdd.TabIndex = 1;
            this.buAdd.Click += new System.EventHandler(this.buAdd_Click);
            // 
            // gbLager
            // 
            this.gbLager.Controls.Add(this.lvLager);
            this.gbLager.Location = new System.Drawing.Point(320, 10);
            this.gbLager.Name = "gbLager";
            this.gbLager.Size = new System.Drawing.Size(306, 336);
            this.gbLager.TabIndex = 0;
            this.gbLager.TabStop = false;
            this.gbLager.Text = "Material in Lagerplätzen";
            // 
            // lvLager
            // 
            this.lvLager.AllowColumnReorder = true;
            this.lvLager.BackColor = System.Drawing.SystemColors.Window;
            this.lvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerPlatzNrLager,
            this.chBezLager,
            this.chBestandLager,
            this.chVerfügBestandLager});
            this.lvLager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLager.FullRowSelect = true;
            this.lvLager.GridLines = true;
            this.lvLager.HideSelection = false;
            this.lvLager.Location = new System.Drawing.Point(3, 17);
            this.lvLager.MultiSelect = true;
            this.lvLager.Name = "lvLager";
            this.lvLager.Protected = false;
            this.lvLager.Size = new System.Drawing.Size(300, 316);
            this.lvLager.TabIndex = 2;
            this.lvLager.UseCompatibleStateImageBehavior = false;
            this.lvLager.View = System.Windows.Forms.View.Details;
            this.lvLager.SelectedIndexChanged += new System.EventHandler(this.lvLager_SelectedIndexChanged);
            // 
            // chVerfügBestandLager
            // 
            this.chVerfügBestandLager.Text = "verfügbarer Bestand";
            this.chVerfügBestandLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVerfügBestandLager.Width = 98;
            // 
            // buRemove
            // 
            this.buRemove.Enabled = false;
            this.buRemove.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buRemove.Image = ((System.Drawing.Image)(resources.GetObject("buRemove.Image")));
            this.buRemove.Location = new System.Drawing.Point(630, 182);
            this.buRemove.Name = "buRemove";
            this.buRemove.Size = new System.Drawing.Size(29, 162);
            this.buRemove.TabIndex = 1;
            this.buRemove.Click += new System.EventHandler(this.buRemove_Click);
            // 
            // gbEntnahmevorschlag
            // 
            this.gbEntnahmevorschlag.Controls.Add(this.lvEntnahmevorschlag);
            this.gbEntnahmevorschlag.Location = new System.Drawing.Point(664, 10);
            this.gbEntnahmevorschlag.Name = "gbEntnahmevorschlag";
            this.gbEntnahmevorschlag.Size = new System.Drawing.Size(328, 336);
            this.gbEntnahmevorschlag.TabIndex = 0;
            this.gbEntnahmevorschlag.TabStop = false;
            this.gbEntnahmevorschlag.Text = "Entnahmevorschlag";
            // 
            // lvEntnahmevorschlag
            // 
            this.lvEntnahmevorschlag.AllowColumnReorder = true;
            this.lvEntnahmevorschlag.BackColor = System.Drawing.SystemColors.Window;
            this.lvEntnahmevorschlag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtNrEntnahme,
            this.chArtBezEntnahme,
            this.chLagerplatzEntnahme,
            this.chBezEntnahme,
            this.chMengeEntnahme,
            this.chEvDatum});
            this.lvEntnahmevorschlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEntnahmevorschlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEntnahmevorschlag.FullRowSelect = true;
            this.lvEntnahmevorschlag.GridLines = true;
            this.lvEntnahmevorschlag.HideSelection = false;
            this.lvEntnahmevorschlag.Location = new System.Drawing.Point(3, 17);
            this.lvEntnahmevorschlag.MultiSelect = true;
            this.lvEntnahmevorschlag.Name = "lvEntnahmevorschlag";
            this.lvEntnahmevorschlag.Protected = false;
            this.lvEntnahmevorschlag.Size = new System.Drawing.Size(322, 316);
            this.lvEntnahmevorschlag.TabIndex = 3;
            this.lvEntnahmevorschlag.UseCompatibleStateImageBehavior = false;
            this.lvEntnahmevorschlag.View = System.Windows.Forms.View.Details;
            this.lvEntnahmevorschlag.SelectedIndexChanged += new System.EventHandler(this.lvEntnahmevorschlag_SelectedIndexChanged);
            // 
            // chArtNrEntnahme
            // 
            this.chArtNrEntnahme.Text = "Art. Nr.";
            this.chArtNrEntnahme.Width = 65;
            // 
            // chArtBezEntnahme
            // 
            this.chArtBezEntnahme.DisplayIndex = 4;
            this.chArtBezEntnahme.Text = "Artikelbezeichnung";
            // 
            // gbMaterial
            // 
            this.gbMaterial.Controls.Add(this.lvMaterial);
            this.gbMaterial.Location = new System.Drawing.Point(8, 10);
            this.gbMaterial.Name = "gbMaterial";
            this.gbMaterial.Size = new System.Drawing.Size(308, 336);
            this.gbMaterial.TabIndex = 4;
            this.gbMaterial.TabStop = false;
            this.gbMaterial.Text = "Material";
            // 
            // lvMaterial
            // 
            this.lvMaterial.AllowColumnReorder = true;
            this.lvMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtNrMaterial,
            this.chBezMaterial,
            this.chMengeMaterial,
            this.chTyp,
            this.chBestellOffset});
            this.lvMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterial.FullRowSelect = true;
            this.lvMaterial.GridLines = true;
            this.lvMaterial.HideSelection = false;
            this.lvMaterial.Location = new System.Drawing.Point(3, 17);
            this.lvMaterial.MultiSelect = true;
            this.lvMaterial.Name = "lvMaterial";
            this.lvMaterial.Protected = false;
            this.lvMaterial.Size = new System.Drawing.Size(302, 316);
            this.lvMaterial.TabIndex = 2;
            this.lvMaterial.UseCompatibleStateImageBehavior = false;
            this.lvMaterial.View = System.Windows.Forms.View.Details;
            this.lvMaterial.SelectedIndexChanged += new System.EventHandler(this.lvMaterial_SelectedIndexChanged);
            // 
            // chArtNrMaterial
            // 
            this.chArtNrMaterial.Text = "Art. Nr.";
            this.chArtNrMaterial.Width = 58;
            // 
            // chMengeMaterial
            // 
            this.chMengeMaterial.Text = "noch benötigt";
            this.chMengeMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeMaterial.Width = 75;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            // 
            // chBestellOffset
            // 
            this.chBestellOffset.Text = "Bestellvorlauf";
            this.chBestellOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestellOffset.Width = 105;
            // 
            // gbEigenschaften
            // 
            this.gbEigenschaften.Controls.Add(this.laAuftragTyp);
            this.gbEigenschaften.Controls.Add(this.tbAuftragTyp);
            this.gbEigenschaften.Controls.Add(this.laAuftrag);
            this.gbEigenschaften.Controls.Add(this.ucAuftrag);
            this.gbEigenschaften.Controls.Add(this.laArbeitsgang);
            this.gbEigenschaften.Controls.Add(this.tbArbeitsgang);
            this.gbEigenschaften.Location = new System.Drawing.Point(0, 0);
            this.gbEigenschaften.Name = "gbEigenschaften";
            this.gbEigenschaften.Size = new System.Drawing.Size(998, 48);
            this.gbEigenschaften.TabIndex = 5;
            this.gbEigenschaften.TabStop = false;
            this.gbEigenschaften.Text = "Eigenschaften";
            // 
            // laAuftragTyp
            // 
            this.laAuftragTyp.Location = new System.Drawing.Point(344, 16);
            this.laAuftragTyp.Name = "laAuftragTyp";
            this.laAuftragTyp.Size = new System.Drawing.Size(80, 24);
            this.laAuftragTyp.TabIndex = 7;
            this.laAuftragTyp.Text = "Auftragtyp";
            this.laAuftragTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAuftragTyp
            // 
            this.tbAuftragTyp.BackColor = System.Drawing.Color.Beige;
            this.tbAuftragTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuftragTyp.Location = new System.Drawing.Point(424, 16);
            this.tbAuftragTyp.Name = "tbAuftragTyp";
            this.tbAuftragTyp.Protected = true;
            this.tbAuftragTyp.ReadOnly = true;
            this.tbAuftragTyp.Size = new System.Drawing.Size(184, 21);
            this.tbAuftragTyp.TabIndex = 6;
            this.tbAuftragTyp.TabStop = false;
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(8, 16);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(64, 22);
            this.laAuftrag.TabIndex = 3;
            this.laAuftrag.Text = "Auftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(72, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Protected = true;
            this.ucAuftrag.Size = new System.Drawing.Size(248, 22);
            this.ucAuftrag.TabIndex = 2;
            this.ucAuftrag.TabStop = false;
            // 
            // laArbeitsgang
            // 
            this.laArbeitsgang.Location = new System.Drawing.Point(640, 16);
            this.laArbeitsgang.Name = "laArbeitsgang";
            this.laArbeitsgang.Size = new System.Drawing.Size(88, 20);
            this.laArbeitsgang.TabIndex = 1;
            this.laArbeitsgang.Text = "Arbeitsgang";
            this.laArbeitsgang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArbeitsgang
            // 
            this.tbArbeitsgang.BackColor = System.Drawing.Color.Beige;
            this.tbArbeitsgang.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArbeitsgang.Location = new System.Drawing.Point(728, 16);
            this.tbArbeitsgang.Name = "tbArbeitsgang";
            this.tbArbeitsgang.Protected = true;
            this.tbArbeitsgang.ReadOnly = true;
            this.tbArbeitsgang.Size = new System.Drawing.Size(260, 21);
            this.tbArbeitsgang.TabIndex = 0;
            this.tbArbeitsgang.TabStop = false;
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(8, 16);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(38, 24);
            this.laVon.TabIndex = 10;
            this.laVon.Text = "von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtEnddatum
            // 
            this.dtEnddatum.Algorithmus = WindowsControlLibrary.EventAlgorithmusDateTimePicker.RisingEventsBeforeChange;
            this.dtEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtEnddatum.LeftAllign = false;
            this.dtEnddatum.Location = new System.Drawing.Point(72, 40);
            this.dtEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtEnddatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtEnddatum.Name = "dtEnddatum";
            this.dtEnddatum.Protected = true;
            this.dtEnddatum.Size = new System.Drawing.Size(160, 21);
            this.dtEnddatum.TabIndex = 9;
            this.dtEnddatum.TabStop = false;
            this.dtEnddatum.TopAllign = false;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(8, 40);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(24, 24);
            this.laBis.TabIndex = 8;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtStartdatum
            // 
            this.dtStartdatum.Algorithmus = WindowsControlLibrary.EventAlgorithmusDateTimePicker.RisingEventsBeforeChange;
            this.dtStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtStartdatum.ForeColor = System.Drawing.Color.Red;
            this.dtStartdatum.LeftAllign = false;
            this.dtStartdatum.Location = new System.Drawing.Point(72, 16);
            this.dtStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtStartdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtStartdatum.Name = "dtStartdatum";
            this.dtStartdatum.Protected = true;
            this.dtStartdatum.Size = new System.Drawing.Size(160, 21);
            this.dtStartdatum.TabIndex = 4;
            this.dtStartdatum.TabStop = false;
            this.dtStartdatum.TopAllign = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbPerFA);
            this.groupBox1.Controls.Add(this.rbPerAG);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ecBereitstellungsvorlauf);
            this.groupBox1.Controls.Add(this.dtStartdatum);
            this.groupBox1.Controls.Add(this.laBis);
            this.groupBox1.Controls.Add(this.dtEnddatum);
            this.groupBox1.Controls.Add(this.laVon);
            this.groupBox1.Location = new System.Drawing.Point(0, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(998, 70);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "geplanter Zeitraum der Bearbeitung";
            // 
            // rbPerFA
            // 
            this.rbPerFA.AutoSize = true;
            this.rbPerFA.Checked = true;
            this.rbPerFA.Location = new System.Drawing.Point(344, 16);
            this.rbPerFA.Name = "rbPerFA";
            this.rbPerFA.Size = new System.Drawing.Size(261, 19);
            this.rbPerFA.TabIndex = 11;
            this.rbPerFA.TabStop = true;
            this.rbPerFA.Text = "Reservierung bis Beginn Fertigungsauftrag";
            this.rbPerFA.UseVisualStyleBackColor = true;
            // 
            // rbPerAG
            // 
            this.rbPerAG.AutoSize = true;
            this.rbPerAG.Location = new System.Drawing.Point(344, 40);
            this.rbPerAG.Name = "rbPerAG";
            this.rbPerAG.Size = new System.Drawing.Size(230, 19);
            this.rbPerAG.TabIndex = 12;
            this.rbPerAG.Text = "Reservierung bis Beginn Arbeitsgang";
            this.rbPerAG.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(640, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 24);
            this.label1.TabIndex = 12;
            this.label1.Text = "Bereitstellungsvorlauf";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ecBereitstellungsvorlauf
            // 
            this.ecBereitstellungsvorlauf.ComboboxProtected = false;
            this.ecBereitstellungsvorlauf.EinheitenListe = null;
            this.ecBereitstellungsvorlauf.Location = new System.Drawing.Point(808, 16);
            this.ecBereitstellungsvorlauf.Name = "ecBereitstellungsvorlauf";
            this.ecBereitstellungsvorlauf.Protected = false;
            this.ecBereitstellungsvorlauf.Size = new System.Drawing.Size(181, 23);
            this.ecBereitstellungsvorlauf.TabIndex = 13;
            this.ecBereitstellungsvorlauf.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecBereitstellungsvorlauf.TextboxProtected = false;
            this.ecBereitstellungsvorlauf.TextboxProtectedSperre = false;
            // 
            // DispoControlFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 525);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbEigenschaften);
            this.Controls.Add(this.gbControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DispoControlFormular";
            this.Text = "Disposition auf Arbeitsgangebene";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.gbControl.ResumeLayout(false);
            this.gbWeiter.ResumeLayout(false);
            this.gbMenge.ResumeLayout(false);
            this.gbAutomatisch.ResumeLayout(false);
            this.gbLager.ResumeLayout(false);
            this.gbEntnahmevorschlag.ResumeLayout(false);
            this.gbMaterial.ResumeLayout(false);
            this.gbEigenschaften.ResumeLayout(false);
            this.gbEigenschaften.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
