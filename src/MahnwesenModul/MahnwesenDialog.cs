/*
 * Drives the dunning dialog for one partner type, customers or suppliers. The constructor locks
 * the dunning setup, refreshes open items, and wires the search panel's list views to handlers.
 * Each selection loads one of three current records into shared fields: a proposal (aktVorschlag),
 * a printed notice (aktMahnung) or an open item (aktOP), always together with the partner
 * aktFirma. The selected tab of the search panel sets the mode: tabs 0 and 1 show proposals (tab 0
 * as payment reminders), tab 2 shows printed notices, and any other tab turns the editing buttons
 * off. Printing turns a proposal into a notice and asks for confirmation; Yes records it on the
 * partner and deletes the proposal, No deletes the notice again. The isLoading flag is raised
 * while the mask is filled, so the change handlers skip their prompts.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CallaTia;
using Benutzerverwaltung;
using FormularModul;
using Fenvito.Mailing;

using Fenvito.Globalization;
using BuchungModul;
using FiBuModul;
using GeschäftspartnerModul;
using BelegeModul;
using WährungsModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace MahnwesenModul
{
	public partial class MahnwesenDialog: FenvitoBaseForm
	{
		#region Variablen
		/// <summary>
		/// Partner type given to the constructor. It switches the labels to the supplier wording
		/// and is passed as the "Typ" parameter of the proposal list print.
		/// </summary>
		private GeschäftspartnerTyp    typ;
		/// <summary>
		/// Put into edit mode by the constructor and held for the dialog's whole lifetime; OnClosed
		/// releases it.
		/// </summary>
		private MahnwesenEinrichtung   aktEinrichtung		= null;
		/// <summary>
		/// Partner of the current selection, set by MahnVorschlagAusgewählt, MahnungAusgewählt and
		/// OPAusgewählt. It is not cleared when the selection is emptied.
		/// </summary>
		private Geschäftspartner	   aktFirma				= null;
		/// <summary>
		/// Current dunning proposal. It is also the record the base form sees through Datensatz.
		/// </summary>
		private MahnVorschlag          aktVorschlag			= null;
		/// <summary>
		/// Printed notice selected in tab 2, or the notice just created while printing from a
		/// proposal.
		/// </summary>
		private Mahnung                aktMahnung			= null;
		/// <summary>
		/// Read-only snapshot of an item on a printed notice, filled only from the printed and
		/// legal-case item lists.
		/// </summary>
		private OPMahnung				  opMahnung				= null;
		/// <summary>
		/// Open item selected from a proposal's item list. Editing it and saving it go through
		/// SpeichernOP.
		/// </summary>
		private OffenePosten           aktOP				= null;
		/// <summary>
		/// Level object for the item's stored level plus one. tbStufeOP_TextChanged uses its
		/// Zinssatz to work out the item's interest.
		/// </summary>
		private MahnStufe			   aktMahnStufe;
		/// <summary>
		/// Currency chosen in the search panel's combo box. Its Bezeichnung and WKZ feed the print
		/// parameters and the five currency labels, so it must be set before any print runs.
		/// </summary>
		private Währung                währung				= null;
		/// <summary>
		/// Fee taken from tbGebührM when an item is being saved. UpdateMahnung then overwrites that
		/// box with the recomputed fee, so this value keeps the fee the user entered.
		/// </summary>
		private decimal                geänderterGebührenWert;
		/// <summary>
		/// Set true when the proposal list gains focus while an item is being edited. A successful
		/// Speichern sets it back to false.
		/// </summary>
		internal bool                  Gebührengeändert;

		#endregion

		#region Formular erweitern

		/// <summary>
		/// Calls only the base constructor. InitializeComponent and the rest of the setup are
		/// skipped, so all control fields stay null.
		/// </summary>
		public MahnwesenDialog() : base(LizenzTyp.Null, "00")
		{
		}

		/// <summary>
		/// Same as the full constructor with the search flag off.
		/// </summary>
		public MahnwesenDialog(User user, GeschäftspartnerTyp typ) : this(user, false, typ)
		{
		}

        /// <summary>
        /// InitializeComponent must run first, because every later step touches the controls it
        /// creates.
        /// </summary>
        public MahnwesenDialog(User user, bool suche, GeschäftspartnerTyp typ) : base(user, LizenzTyp.RW|LizenzTyp.WaWi, "24")
		{
			//
			// Erforderlich für Unterstützung des Windows Form-Designers
			//
			InitializeComponent();	
			// Hands the search panel, the tab control and the search flag to the base form.
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche); 

			this.typ		 = typ;

			// The user and the partner type are passed down to the child controls before the
			// search starts.
			ucAnsprechpartner.User			= user;
			ucAnsprechpartner.BelegArt      = GeschäftspartnerModul.BelegArt.Neutral;
            ucSuchPanel.User = user;
			ucSuchPanel.Typ = typ;
			ucAnschrift.User = user;

			try
			{	
				// The setup is locked before the open items are refreshed. If UpdateOP fails, the
				// inner catch releases the lock and rethrows, so a failed construction does not
				// keep the setup locked.
				aktEinrichtung	= MahnwesenEinrichtung.GetMahnwesenEinrichtung();
				aktEinrichtung.QueryEditmode();

				try
				{
					// Refreshes the open items for this user and partner type before the first
					// search reads them.
					MahnVorschlag.UpdateOP(user, typ);
				}
				catch
				{
					aktEinrichtung.LeaveEditmode();
					throw;
				}
			}
			catch(ApplicationException exp)
			{
				// A FormFailedException is also shown as a user-limit warning. Every
				// ApplicationException is rethrown, so the dialog is not built; other exception
				// types are not caught here.
				if (exp is FormFailedException)
				{
					MessageBox.Show(exp.Message, Sprachtools.Translate("Benutzerlimit"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				throw exp;

			}

			// Supplier dialogs get supplier wording and e-mail participant type; the customer
			// wording comes from the designer.
			if ( typ == GeschäftspartnerTyp.Lieferant )
			{
				ucSuchPanel.GedruckteMahnListView.Columns[0].Text = Sprachtools.Translate("Lief.Nr");
				gbKunde.Text				 = Sprachtools.Translate("Lieferant");
				laKuNr.Text					 = Sprachtools.Translate("Lief.Nr.");
				miAktKu.Text				 = Sprachtools.Translate("für aktuellen Lieferant");
				miAlleKu.Text				 = Sprachtools.Translate("für alle Lieferanten");
				cbMahnen.Text			     = Sprachtools.Translate("Lieferant mahnen");
				Text						 = Sprachtools.Translate("Mahnwesen Lieferanten");

				LinkEmail.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
			}
			else
			{
				LinkEmail.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
			}

			// Starts with an empty, read-only mask. Each tab page gets change tracking, which
			// feeds the modified state that UpdateButtons reads.
			WindowState = FormWindowState.Maximized;
            LeereMaskeLaden((Control)tcFormular);
            foreach (TabPage tp in tcFormular.TabPages)
            {
                SetEditable(tp, false);
                ChangedHandlerInstallieren(tp);
            }

			// Events einbinden
			ucSuchPanel.AuswahlGeändert	+= new EventHandler(this.SuchPanel_AuswahlGeändert);

			// Each list follows the same pattern: a selection change loads a record, ItemActivate
			// calls Bearbeiten, and focus on the proposal or item list decides whether the fee or
			// the item interest can be edited.
			ucSuchPanel.ErinnerungListView.SelectedIndexChanged		+= new EventHandler(this.ErinnerungListView_SelectedIndexChanged);
			ucSuchPanel.ErinnerungListView.ItemActivate				+= new EventHandler(this.ErinnerungListView_ItemActivate);
			ucSuchPanel.ErinnerungOPListView.SelectedIndexChanged   += new EventHandler(this.ErinnerungOPListView_SelectedIndexChanged);
			ucSuchPanel.ErinnerungOPListView.ItemActivate           += new EventHandler(this.ErinnerungOPListView_ItemActivate);
			ucSuchPanel.VorschlagKundenListView.SelectedIndexChanged   += new EventHandler(this.VorschlagListView_SelectedIndexChanged);
			ucSuchPanel.VorschlagKundenListView.ItemActivate           += new EventHandler(this.VorschlagListView_ItemActivate);
			ucSuchPanel.VorschlagKundenListView.GotFocus			   += new EventHandler(this.VorschlagListView_GotFocus);
			ucSuchPanel.VorschlagOPListView.SelectedIndexChanged	   += new EventHandler(this.VorschlagOPListView_SelectedIndexChanged);
			ucSuchPanel.VorschlagOPListView.ItemActivate		       += new EventHandler(this.VorschlagOPListView_ItemActivate);
			ucSuchPanel.VorschlagOPListView.GotFocus			       += new EventHandler(this.VorschlagOPListView_GotFocus);
			ucSuchPanel.GedruckteMahnListView.SelectedIndexChanged     += new EventHandler(this.MahnungListView_SelectedIndexChanged);
			ucSuchPanel.GedruckteOPListView.SelectedIndexChanged       += new EventHandler(this.MahnungOPListView_SelectedIndexChanged);
			ucSuchPanel.RechtsfallKundenListView.SelectedIndexChanged  += new EventHandler(this.RechtsfallListView_SelectedIndexChanged);
			ucSuchPanel.RechtsfallOPListView.SelectedIndexChanged      += new EventHandler(this.RechtsfallOPListView_SelectedIndexChanged);
			ucAnsprechpartner.AuswahlGeändert					+= new EventHandler(this.ucAnsprechpartner_AuswahlGeändert);

			// The currency is read before the first search, so the print paths can use währung.
			währung = Währung.GetByID(ucSuchPanel.cobWährung.GetSelectedValueDBKey());
			ucSuchPanel.SucheBeginnen();
			LoadDefaultButtons();
			UpdateButtons();
		}

		#endregion

		#region Überschriebene Methoden

		/// <summary>
		/// Only the proposal is exposed. When only a printed notice or an open item is selected,
		/// this returns null.
		/// </summary>
		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get{return aktVorschlag;}
		}

		/// <summary>
		/// "New" opens the dunning parameter dialog and creates no record.
		/// </summary>
		protected override void Neu()
		{
			MahnParameterDialogStarten();
		}

		/// <summary>
		/// Does nothing when the edit button is disabled or the proposal is already in edit mode.
		/// Only ApplicationException is caught and reported.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled)
			{
				return;
			}

			if (aktVorschlag != null)
			{
				if (aktVorschlag.Editiermodus)
				{
					return;
				}
			}

			try
			{
				// A partner with a dunning block cannot be edited; the message names the partner
				// type.
				if (aktFirma.Mahnsperre)
				{
					MessageBox.Show(Sprachtools.Translate("Dieser {0} wurde auf Mahnsperre gesetzt!",aktFirma.Typ));
					return;
				}

				// Both branches test a positive item total, which is only a warning here. For a
				// customer it means credit notes, for a supplier invoices. Editing goes on either
				// way.
				if (aktFirma.Typ == GeschäftspartnerTyp.Kunde && aktFirma.OffenePosten>0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Gutschrift(en) vorhanden!"),
						Sprachtools.Translate("Achtung"));
				}
				else
				if (aktFirma.Typ == GeschäftspartnerTyp.Lieferant && aktFirma.OffenePosten>0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Rechnung(en) vorhanden!"),
						Sprachtools.Translate("Achtung"));
				}

				// The proposal is put into edit mode first. The selected item follows; with no
				// item selected, the item group stays locked.
				MahnvorschlagBearbeiten();
				if (aktOP != null)
				{
					OPBearbeiten();
				}
				else
				{
					SetEditable(gbOP, false);
				}
			}
			catch (ApplicationException exp)
			{
				FenvitoEvents.Notification(exp);
			}
		}

		/// <summary>
		/// Returns false when the save button is off or a control fails validation. In the catch it
		/// returns false after the message; otherwise it returns true.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled)
			{
				return false;
			}

			if (!ValidateAllControls(tcFormular))
			{
				return false;
			}

			try
			{
				// With an item in edit mode, the item is saved first and the totals are recomputed
				// into the boxes. That way the counts and amounts copied below already include the
				// item's change.
				if (aktOP != null && aktOP.Editiermodus)
				{
					geänderterGebührenWert = tbGebührM.Value;
					SpeichernOP();
					UpdateMahnung();
				}

				// Copies the mask into the proposal, with the rich text as RTF.
				aktVorschlag.Firmenname			= tbKuFirm1.Text;
				aktVorschlag.DatumAktMahn 		= dateMahnDatum.Value;
				aktVorschlag.DatumZahlungsziel 	= dateZahlung.Value;
				aktVorschlag.Ansprechpartner	= ucAnsprechpartner.Ansprechpartner;
				aktVorschlag.ZinsenOPs			= tbZinsenM.Value;
				aktVorschlag.AnzahlOPs			= tbAnzahlOP.Value;
				aktVorschlag.BetragOPs			= tbBetragM.Value;

				// A captured fee of zero cannot be told apart from "nothing captured", so in that
				// case the current box value is used. The field is reset to 0 once the proposal
				// has been saved.
				if (geänderterGebührenWert != 0)
				{
					aktVorschlag.Gebühr = geänderterGebührenWert;
				}
				else
				{
					aktVorschlag.Gebühr	= tbGebührM.Value;
				}

				// The level comes from tbStufeM, which Editiermodus keeps protected, so it carries
				// the loaded or recomputed value.
				aktVorschlag.MahnStufe			= tbStufeM.Value;
                aktVorschlag.Mahnstatus			= cbMahnen.Checked;

				aktVorschlag.MahnText			= riMahntext.Rtf;

				// After Save the captured fee is reset, the mask is reloaded from the saved
				// proposal, and the search panel row is refreshed.
				aktVorschlag.Save();
				geänderterGebührenWert = 0;

				MaskeLadenVorschlag(aktVorschlag);
				ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);

				UpdateButtons();
				Gebührengeändert = false;
			}
			catch (ApplicationException exp)
			{
				FenvitoEvents.Notification(exp);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Without a proposal there is nothing to discard.
		/// </summary>
		protected override void Verwerfen()
		{
			if (aktVorschlag == null)
			{
				return ;
			}

			// The item is rejected and released before the proposal, so each mask is refilled from
			// its own restored data.
			if (aktOP != null && aktOP.Modified)
			{
				aktOP.Reject();
				MaskeLadenOP(aktOP);
				aktOP.LeaveEditmode();
			}

			if (aktVorschlag != null && aktVorschlag.Modified)
			{
				aktVorschlag.Reject();
				MaskeLadenVorschlag(aktVorschlag);
			}

			BearbeitenVerlassen(true);
		}

		/// <summary>
		/// Works on a printed notice when one is selected together with a partner; otherwise on the
		/// proposal. In both branches the finally block releases the partner's edit mode.
		/// </summary>
		protected override void Löschen()
		{
			if (!buLöschen.Enabled)
			{
				return;
			}

			if (aktMahnung != null && aktFirma != null)
			{
				// The Yes/No question must be answered with Yes before anything is deleted.
				if (MessageBox.Show(Sprachtools.Translate("Wenn die Mahnung gelöscht wird\n"+
					"wird für jeden Offenen Posten die Mahnstufe verringert und \n"+
					"die Adresse in die Mahnvorschlagsliste übernommen!\r\n"+
					"Wollen Sie die Mahnung löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					return;
				}

				try
				{
					aktMahnung.Delete();

					// After the notice is deleted, the partner's last dunning date and level are
					// set from the values stored on that notice and saved.
					aktFirma.MahnungDate 			   = aktMahnung.DatumLtzMahn;
					aktFirma.MahnStufe     			   = aktMahnung.LtzMahnStufe;
					aktFirma.SaveLtzMahnung();

					// Removes the row for this notice and resets the panel's loaded state, so the
					// other tabs load again.
					ucSuchPanel.GedruckteMahnListView.DeleteItem(aktMahnung.MahnungID);
					ucSuchPanel.TabLoadedReset();

					UpdateButtons();
				}
				catch (ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
				finally 
				{
					if (aktFirma != null)
					{
						aktFirma.LeaveEditmode();
					}
				}
			}
			else if (aktVorschlag != null)
			{
				try
				{
					// With an item selected, only that item's dunning flag is cleared. Otherwise
					// every item in the partner's list loses its flag. Both questions default to
					// No.
					if (aktOP != null)
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen offenen Posten aus der Mahnvorschlagsliste wirklich löschen?"),
							Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							// The item is locked, its flag is cleared and saved, and the lock is
							// released. Then the totals are recomputed and both masks and the list
							// row are refreshed.
							aktOP.QueryEditmode();
							aktOP.Mahnen = false;
							aktOP.Save();
							aktOP.LeaveEditmode();

							MaskeLadenOP(aktOP);

							UpdateMahnung();
							MaskeLadenVorschlag(aktVorschlag);

							ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);
						}
					}
					else 
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie alle offene Posten aus der Mahnvorschlagsliste wirklich löschen?"),
							Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							// Uses the same OPList(…, true) call as the unchecking path in
							// cbMahnen_CheckedChanged. SetMahnStatusAlleOP skips the items it does
							// not dun.
							SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, true), false);

							UpdateMahnung();
							MaskeLadenVorschlag(aktVorschlag);

							ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);
						}
					}
				}
				catch(ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
				finally 
				{
					if (aktFirma != null)
					{
						aktFirma.LeaveEditmode();
					}
				}
			}
		}

		/// <summary>
		/// With a current proposal or notice, only that partner is printed. With neither, all
		/// partners are printed after a confirmation.
		/// </summary>
		protected override void Drucken()
		{
			if (aktVorschlag != null || aktMahnung != null)
			{
				DruckenKunde();
			}
			else
			{
				DruckenAlle();
			}
		}
		
		/// <summary>
		/// Quick print does nothing in this dialog.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Copying does nothing in this dialog.
		/// </summary>
		protected override void Kopieren()
		{
		}

		/// <summary>
		/// First every tab page is set to the requested state. Then the partner group is locked
		/// again and the computed or source fields are protected in every case. The contact picker
		/// follows the mode.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			editiermodus = editable;

			foreach (TabPage tp in tcFormular.TabPages)
			{
				SetEditable(tp, editable);
			}

			SetEditable(gbKunde, false);
			ucAnsprechpartner.Protected = !editable;

			tbStufeM.Protected		= true;
			tbAnzahlOP.Protected	= true;
			tbBetragM.Protected		= true;
			tbBelegNR.Protected		= true;
			tbLtzMahnOP.Protected	= true;
			tbBetragOP.Protected	= true;
			tbZinsenM.Protected		= true;
			dateBeleg.Protected		= true;
			dateFällig.Protected	= true;
			dateBuchung.Protected	= true;

			// While editing, the deferral date can be changed only when deferral is checked.
			if (editable)
			{
				dateStund.Protected = !cbStunden.Checked;
			}
		}

		/// <summary>
		/// Releases the setup lock taken in the constructor.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			if (aktEinrichtung != null)
			{
				aktEinrichtung.LeaveEditmode();
			}

			base.OnClosed(e);
		}

		#endregion

		#region Bearbeiten
		/// <summary>
		/// The mask is reloaded only when edit mode is granted, so it shows the locked, current
		/// data. The edit button is then turned off.
		/// </summary>
		private void MahnvorschlagBearbeiten()
		{
			if (aktVorschlag != null)
			{
				if (aktVorschlag.QueryEditmode())
				{
					MaskeLadenVorschlag(aktVorschlag);
				}
			}

			Editiermodus(true);
			ucAnsprechpartner.Focus();
			buBearbeiten.Enabled = false;
		}
		#endregion

		#region Laden Aller Infos
		/// <summary>
		/// Sets the title to "Zahlungserinnerung" on search tab 0 and "Mahnung" on the other tabs.
		/// The partner block is filled before the proposal fields. The parameter hides the field of
		/// the same name.
		/// </summary>
		private void MaskeLadenVorschlag(MahnVorschlag aktVorschlag)
		{
			isLoading = true;

			if (ucSuchPanel.TabControl.SelectedIndex == 0)
			{
				tpMahnung.Text    = Sprachtools.Translate("Zahlungserinnerung");
				gbMahnung.Text	  = Sprachtools.Translate("Zahlungserinnerung");
			}
			else
			{
				tpMahnung.Text	 = Sprachtools.Translate("Mahnung");
				gbMahnung.Text	 = Sprachtools.Translate("Mahnung");
			}

			MaskeLadenFirma(aktFirma);

			if (aktVorschlag != null)
			{
				dateBuchung.Value 				= aktVorschlag.DatumLtzBuch;
				dateMahnDatum.Value 			= aktVorschlag.DatumAktMahn;
				dateZahlung.Value 				= aktVorschlag.DatumZahlungsziel;
				ucAnsprechpartner.Ansprechpartner = aktVorschlag.Ansprechpartner;

				// A contact with a non-empty e-mail address supplies it; otherwise the address
				// comes from the partner set on the contact picker.
				if (ucAnsprechpartner.Ansprechpartner!=null && ucAnsprechpartner.Ansprechpartner.EMail !="")
				{
					tbEmail.Text 						= ucAnsprechpartner.Ansprechpartner.EMail;
				}
				else
				{
					tbEmail.Text  					= ucAnsprechpartner.Firma.Email;
				}
				
				tbZinsenM.Value     			= aktVorschlag.ZinsenOPs;
				tbAnzahlOP.Value 				= aktVorschlag.AnzahlOPs;
				// The amount is shown without its sign. For example, BetragOPs -250.00 is shown as
				// 250.00.
				tbBetragM.Value     			= Math.Abs(aktVorschlag.BetragOPs);
				tbGebührM.Value   		 		= aktVorschlag.Gebühr;
				tbStufeM.Value      			= aktVorschlag.MahnStufe;

				cbMahnen.Checked				= aktVorschlag.Mahnstatus;

				riMahntext.Rtf					= aktVorschlag.MahnText;

				// Gives the active list focus with NoAutoFocus raised, marks the row tagged with
				// this proposal's ID as focused if it exists, then resets the flag.
				FenvitoListView liv   = ucSuchPanel.ActiveListView;
				liv.NoAutoFocus  = true;
				liv.Focus();
				ListViewItem item = liv.FindByTag(aktVorschlag.ID);
				if (item != null)
				{
					item.Focused = true;
				}
				liv.NoAutoFocus  = false;
			}
			else
			{
				// Without a proposal only the dunning group is cleared; the partner group has
				// already been filled by MaskeLadenFirma.
				LeereMaskeLaden(gbMahnung);
			}

			isLoading = false;
		}

		/// <summary>
		/// The ID is the tag of the selected partner row. The old item and proposal are released
		/// first, then a new proposal is built from the partner and the partner's items are listed.
		/// On failure, edit mode is switched off and the message is shown.
		/// </summary>
		private void MahnVorschlagAusgewählt(int kontoID)
		{
			try
			{
				KeinOPAusgewählt();
				if (aktVorschlag != null)
				{
					KeinMahnVorschlagAusgewählt();
				}

				aktMahnung = null;
				aktFirma = Geschäftspartner.CreateGeschäftspartner(kontoID);
				ucAnsprechpartner.Firma = aktFirma;

				aktVorschlag = new MahnVorschlag(user, aktFirma);
				ucSuchPanel.FillListViewOP(kontoID);

				MaskeLadenVorschlag(aktVorschlag);
			}
			catch(ApplicationException exp)
			{
				Editiermodus(false);
				FenvitoEvents.Notification(exp);
			}
		}

		/// <summary>
		/// Leaves edit mode, releases the item, and clears the mask and both proposal item lists.
		/// The current proposal, item and e-mail link are dropped, but aktFirma is kept.
		/// </summary>
		private void KeinMahnVorschlagAusgewählt()
		{
			BearbeitenVerlassen(true);

			if (aktOP != null)
			{
				aktOP.LeaveEditmode();
			}

			LeereMaskeLaden(tcFormular);
			ucSuchPanel.ErinnerungOPListView.Items.Clear();
			ucSuchPanel.VorschlagOPListView.Items.Clear();

			aktVorschlag = null;
			aktOP   = null;
			LinkEmail.Datensatz = null;
		}

		/// <summary>
		/// A proposal takes precedence over a printed notice; with neither, the form is cleared.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktVorschlag != null)
			{
				MaskeLadenVorschlag(aktVorschlag);
			}
			else if (aktMahnung != null)
			{
				MaskeLadenMahnung(aktMahnung);
			}
			else
			{
				LeereMaskeLaden(tcFormular);
			}
		}

		/// <summary>
		/// Fills the partner fields straight from aktFirma, without MaskeLadenFirma, so phone, fax
		/// and e-mail are not refreshed here. Dunning is always shown as checked because the notice
		/// has already been printed. The item group is cleared.
		/// </summary>
		private void MaskeLadenMahnung(Mahnung aktMahnung)
		{
			isLoading = true;

			tpMahnung.Text    = Sprachtools.Translate("Mahnung");
			gbMahnung.Text	  = Sprachtools.Translate("Mahnung");
			tbKuNr.Text = aktFirma.KontoNr.ToString();

			cbMahnsperre.Checked			= aktFirma.Mahnsperre;
			tbMahn1.Value = aktFirma.MTag1;
			tbMahn2.Value = aktFirma.MTag2;
			tbMahn3.Value = aktFirma.MTag3;
			tbMahn4.Value = aktFirma.MahnRhyt;

            // A last dunning date equal to DateTime's default (year 1) counts as none and shows as
            // blank.
            tbLtzMahn.Text = aktFirma.MahnungDate != null && aktFirma.MahnungDate.Date != new DateTime(1, 1, 1) ?
                aktFirma.MahnungDate.Date.ToShortDateString() : "";

			dateBuchung.Value		= aktMahnung.DatumLtzBuch;
			dateMahnDatum.Value		= aktMahnung.DatumMahnung;
			dateZahlung.Value		= aktMahnung.DatumZahlungsziel;
			ucAnsprechpartner.Ansprechpartner = aktMahnung.Ansprechpartner;
			tbZinsenM.Value			= aktMahnung.ZinsenM;
			tbAnzahlOP.Value = aktMahnung.AnzahlOP;
			tbBetragM.Value			= Math.Abs(aktMahnung.BetragM);
			tbGebührM.Value			= aktMahnung.GebuehrM;
			tbStufeM.Value			= aktMahnung.MahnStufe;
			cbMahnen.Checked			= true;
			riMahntext.Rtf			= aktMahnung.MahnText;

			FenvitoListView list   = ucSuchPanel.ActiveListView;
			list.NoAutoFocus  = true;
			list.Focus();
			ListViewItem item = list.FindByTag(aktMahnung.MahnungID);
			// Marks the row tagged with the notice ID as focused. The list focus is handled the
			// same way as in MaskeLadenVorschlag.
			item.Focused  = true;
			list.NoAutoFocus  = false;
			
			LeereMaskeLaden(gbOP);

			isLoading = false;
		}

		/// <summary>
		/// Used for both the printed-notice list and the legal-case list, whose tags are notice
		/// IDs. The item list is filled by notice ID, not by account.
		/// </summary>
		private void MahnungAusgewählt(int mahnungID)
		{
			try
			{
				KeinOPAusgewählt();

				aktMahnung = new Mahnung(user, mahnungID);
				aktFirma = Geschäftspartner.CreateGeschäftspartner(aktMahnung.KundenID);
				ucSuchPanel.FillListViewOP(mahnungID);
				MaskeLadenMahnung(aktMahnung);

				UpdateButtons();
			}
			catch(ApplicationException exp)
			{
				Editiermodus(false);
				FenvitoEvents.Notification(exp);
			}
		}

		/// <summary>
		/// Clears the whole form and both item lists that belong to notices.
		/// </summary>
		private void KeineMahnungAusgewählt()
		{
			LeereMaskeLaden(this);

			ucSuchPanel.GedruckteOPListView.Items.Clear();
			ucSuchPanel.RechtsfallOPListView.Items.Clear();

			aktMahnung = null;
			opMahnung  = null;
			LinkEmail.Datensatz = null;
		}

		#endregion

		#region OP bearbeiten

		/// <summary>
		/// While an item is edited the fee box is locked; it is unlocked only when the proposal
		/// list gets focus.
		/// </summary>
		private void OPBearbeiten()
		{
            tbGebührM.Protected = true;

            if (aktOP.QueryEditmode())
            {
                MaskeLadenOP(aktOP);
            }
			tbStufeOP.Focus();    
		}

		/// <summary>
		/// The previous item is released. The proposal only leaves edit mode and stays current,
		/// because Speichern writes to it after saving the item. The partner is taken from the
		/// item.
		/// </summary>
		private void OPAusgewählt(int opID)
		{
			try
			{
				if (aktOP != null)
				{
					KeinOPAusgewählt();
				}

				if (aktVorschlag != null)
				{
					BearbeitenVerlassen(true);
				}

				aktOP	= new OffenePosten(user, opID);
				aktFirma = aktOP.Geschäftspartner;

				MaskeLadenFirma(aktFirma);

				MaskeLadenOP(aktOP);
			}
			catch(ApplicationException ex)
			{
				Editiermodus(false);
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Releases the item and the proposal's edit mode, clears the item group, and drops both
		/// item references.
		/// </summary>
		private void KeinOPAusgewählt()
		{
			if (aktOP != null)
			{
				aktOP.LeaveEditmode();
			}

			if (aktVorschlag != null)
			{
				BearbeitenVerlassen(true);
			}

			LeereMaskeLaden(gbOP);
			aktOP    = null;
			opMahnung	= null;
		}

		#endregion

		#region Speichern

		/// <summary>
		/// Copies the item fields from the mask, then sets the item's MahnVorschlag flag from the
		/// server date. Each day count is the partner's own value, or the FiBu parameter when that
		/// value is 0. The method always returns true.
		/// </summary>
		private bool SpeichernOP()
		{
			DateTime now = user.Datenbankverbindung.GetDate();

			int akzeptiert = 0;
			int mahnungen  = 0;

			// angaben aus der Maske holen und speichern
			aktOP.Mahnen   = cbMahnenOP.Checked;
			aktOP.MahnStufe = tbStufeOP.Value;
			aktOP.Zinsen    = tbZinsenOP.Value;
			aktOP.Stunden   = cbStunden.Checked;

			// The deferral date is written only while deferral is checked. Unchecking leaves the
			// stored date unchanged.
			if (cbStunden.Checked)
			{
				aktOP.DatumNeuFällig = dateStund.FenvitoValue;
			}

			switch (aktOP.MahnStufe)
			{
				// Level 0 is proposed only after the due date plus the first allowance, with a
				// strict comparison. Example: 14 allowance days and due day D give a proposal from
				// D+15, and a last dunning must also lie more than 14 days back.
				case 0:
					akzeptiert = (aktOP.Geschäftspartner.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage :  aktOP.Geschäftspartner.MTag1);
					
					aktOP.MahnVorschlag = ( now > aktOP.DatumOhneSkonto.Date.AddDays(akzeptiert) && (aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && now > aktOP.DatumLtzMahn.Date.AddDays(akzeptiert)) ? true : false);
					break;
				// Levels 1 and 2 use >= on the due date plus the first allowance. The time since
				// the last dunning must then exceed the second or third allowance.
				case 1:
					akzeptiert = (aktOP.Geschäftspartner.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage :  aktOP.Geschäftspartner.MTag1);
					mahnungen  = (aktOP.Geschäftspartner.MTag2 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe2.Kulanztage :  aktOP.Geschäftspartner.MTag2);
					
					aktOP.MahnVorschlag = ( now >= aktOP.DatumOhneSkonto.Date.AddDays(akzeptiert) && (aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && now > aktOP.DatumLtzMahn.Date.AddDays(mahnungen)) ? true : false);
					break;
				case 2:
					akzeptiert = (aktOP.Geschäftspartner.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage :  aktOP.Geschäftspartner.MTag1);
					mahnungen  = (aktOP.Geschäftspartner.MTag3 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe3.Kulanztage :  aktOP.Geschäftspartner.MTag3);
					
					aktOP.MahnVorschlag = ( now >= aktOP.DatumOhneSkonto.Date.AddDays(akzeptiert) && (aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && now > aktOP.DatumLtzMahn.Date.AddDays(mahnungen)) ? true : false);
					break;
				// From level 3 on, the gap since the last dunning uses the dunning rhythm, read
				// from the current proposal's partner, so a proposal must be loaded.
				default:
					akzeptiert = (aktOP.Geschäftspartner.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage : aktOP.Geschäftspartner.MTag1);
					mahnungen  = (aktVorschlag.Firma.MahnRhyt  == 0 ? FiBuParameter.GetFibuParameter().MahnRhythmus        : aktVorschlag.Firma.MahnRhyt);
					
					aktOP.MahnVorschlag = ( now >= aktOP.DatumOhneSkonto.Date.AddDays(akzeptiert) && (aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && now > aktOP.DatumLtzMahn.Date.AddDays(mahnungen)) ? true : false); 
					break;
			}

			// The item is saved, shown again and refreshed in its list row.
			aktOP.Save();
			MaskeLadenOP(aktOP);

			ucSuchPanel.UpdateKundenOPListView(aktOP);

			return true;
		}

		#endregion

		#region OP Laden
		
		/// <summary>
		/// Fills the item group. The parameter hides the field of the same name. Setting cbMahnenOP
		/// clears cbStunden through its handler, so cbStunden is set from the data afterwards.
		/// </summary>
		private void MaskeLadenOP(OffenePosten aktOP)
		{
			isLoading = true;

			if (aktOP != null)
			{
				gbOP.Text = Sprachtools.Translate("Offener Posten {0}", aktOP.OffenerPostenTyp);

                cbMahnenOP.Checked = aktOP.Mahnen;
                dateBeleg.FenvitoValue = aktOP.DatumBeleg;
                dateFällig.FenvitoValue = aktOP.DatumOhneSkonto;
                tbBelegNR.Text = aktOP.BelegNr1;
                // The rest amount is negated, converted with the item's rate and rounded. Example:
                // Restbetrag -100 at Kurs 1.1 shows 110.
                tbBetragOP.Value = FMath.Round(-aktOP.Restbetrag * aktOP.Kurs);
                tbStufeOP.Value = aktOP.MahnStufe;
				cbStunden.Checked =  aktOP.Stunden;
                // A deferred item shows its new due date. Otherwise the proposal's payment target
                // is shown, so dateZahlung must already be loaded.
                dateStund.FenvitoValue = (cbStunden.Checked ? aktOP.DatumNeuFällig : dateZahlung.FenvitoValue);
                // Prepares the next level. For example, stored level 2 loads MahnStufe 3.
                aktMahnStufe = new MahnStufe(user, tbStufeOP.Value + 1);

                tbZinsenOP.Value = aktOP.Zinsen;
                tbLtzMahnOP.Text = aktOP.DatumLtzMahn != null ? aktOP.DatumLtzMahn.Date.ToShortDateString() : "";
                laStund.Text = (cbStunden.Checked ? "Stunden bis" : "Zahlungsziel");
			}
			else
			{
				LeereMaskeLaden(gbOP);
			}

			isLoading = false;
		}

		/// <summary>
		/// Shows an item of a printed notice as read-only data. It does not change aktOP, and the
		/// deferral field shows the notice's payment target.
		/// </summary>
		private void MaskeLadenOPMahnung(OPMahnung aktOP)
		{
			isLoading = true;

			cbMahnenOP.Checked			= true;
			dateBeleg.Value 			= aktOP.BelegDatum;
			dateFällig.Value			= aktOP.DatumFaelligohneSK;
			tbBelegNR.Text				= aktOP.BuchBelegNr;
			tbBetragOP.Value			= aktOP.BetragOP;
			tbStufeOP.Value             = aktOP.MahnstufeOP;
			dateStund.Value				= dateZahlung.Value;

			tbZinsenOP.Value			= aktOP.ZinsenOP;
            tbLtzMahnOP.Text = aktOP.DatumLtzMahnOP != null ? aktOP.DatumLtzMahnOP.Date.ToShortDateString() : "";
			laStund.Text = Sprachtools.Translate("Zahlungsziel");

			isLoading = false;
		}

		/// <summary>
		/// Phone and fax join prefix and number with a space through the "{0} {1}" format. A null
		/// partner clears the partner group.
		/// </summary>
		private void MaskeLadenFirma(GeschäftspartnerModul.Geschäftspartner aktFirma)
		{
			if (aktFirma != null)
			{
				tbKuNr.Text = aktFirma.KontoNr.ToString();

				cbMahnsperre.Checked 			= aktFirma.Mahnsperre;
				tbMahn1.Value					= aktFirma.MTag1;
				tbMahn2.Value					= aktFirma.MTag2;
				tbMahn3.Value					= aktFirma.MTag3;
				tbMahn4.Value					= aktFirma.MahnRhyt;

                tbLtzMahn.Text = (aktFirma.MahnungDate != null && aktFirma.MahnungDate.Date != new DateTime(1, 1, 1) ?
                    aktFirma.MahnungDate.Date.ToShortDateString() : "");

				// Ansprechpartner
				ucAnsprechpartner.Firma = aktFirma;

				tbTelefon.Text					= Sprachtools.Translate("{0} {1}", aktFirma.TelefonVorw, aktFirma.Telefon);
				tbFax.Text						= Sprachtools.Translate("{0} {1}", aktFirma.FaxVorw, aktFirma.Fax);

				tbEmail.Text					= aktFirma.Email;
				LinkEmail.Datensatz			= aktFirma;
			}
			else
			{
				LeereMaskeLaden(gbKunde);
			}
		}

		#endregion

		#region Aussehen

		/// <summary>
		/// Replaces the designer's toolbar with a fixed set and order of buttons. Only parameters,
		/// help and exit are enabled until UpdateButtons runs.
		/// </summary>
		private void LoadDefaultButtons()
		{
			toolBar.Buttons.Clear();
			this.toolBar.Buttons.AddRange(
				new ToolBarButton[]{
					buParameter,
					buBearbeiten,
					buSpeichern,
					buVerwerfen,
					buLöschen,
					buMaDrucken,
					buHilfe,
					buBeenden});

			buParameter.Enabled		= true;
			buBearbeiten.Enabled	= false;
			buSpeichern.Enabled		= false;
			buVerwerfen.Enabled		= false;
			buLöschen.Enabled		= false;
			buMaDrucken.Enabled		= false;
			buHilfe.Enabled			= true;
			buBeenden.Enabled		= true;
		}

		/// <summary>
		/// Tabs 0 and 1 enable saving and discarding when the proposal or the item is modified. Tab
		/// 2 sets only delete, print and the menu entry, and leaves edit, save and discard as they
		/// were. Any other tab turns the main buttons off.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (ucSuchPanel.TabControl.SelectedIndex <2)
			{
				buVerwerfen.Enabled		= aktVorschlag != null && aktVorschlag.Modified || aktOP != null && aktOP.Modified;
				buSpeichern.Enabled		= aktVorschlag != null && aktVorschlag.Modified || aktOP != null && aktOP.Modified;
				if (aktOP != null)
				{
					buBearbeiten.Enabled	= (!editiermodus);
				}
				else
				{
					buBearbeiten.Enabled	= !editiermodus && aktVorschlag != null;
				}

				buLöschen.Enabled		= !editiermodus && aktVorschlag != null;
				buMaDrucken.Enabled		= ucSuchPanel.ActiveListView.Items.Count > 0;

				// Printing for the current partner needs a proposal with a non-zero amount.
				miAktKu.Enabled			= aktVorschlag!=null && aktVorschlag.BetragOPs !=0;
				miListe.Enabled 		= ucSuchPanel.ActiveListView.Items.Count > 0;

			}
			else
			{
				if (ucSuchPanel.TabControl.SelectedIndex == 2)
				{
					buLöschen.Enabled		= (aktMahnung != null);
					buMaDrucken.Enabled		= ucSuchPanel.ActiveListView.Items.Count > 0;
					miAktKu.Enabled			= (aktMahnung != null);
					miListe.Enabled         = false;

				}
				else
				{
					buVerwerfen.Enabled		= false;
					buSpeichern.Enabled		= false;
					buBearbeiten.Enabled	= false;
					buLöschen.Enabled		= false;
					buMaDrucken.Enabled		= false;
				}
			}
		}

		#endregion

		#region Mahnparameter
		/// <summary>
		/// Shows the FiBu setup dialog modally, disposes it, and runs the search again so changed
		/// parameters take effect in the lists.
		/// </summary>
		private void MahnParameterDialogStarten()
		{
			FiBuEinrichtungDialog parameterDlg = new FiBuEinrichtungDialog(user, true);
			parameterDlg.ShowDialog();
			parameterDlg.Dispose();
			ucSuchPanel.SucheBeginnen();
		}
		#endregion

		#region Mahnung drucken
		/// <summary>
		/// Stops when the save prompt is declined, and releases any open edit modes before
		/// printing.
		/// </summary>
		public void DruckenKunde()
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (aktVorschlag != null && aktVorschlag.Editiermodus)
			{
				BearbeitenVerlassen(false);
			}

			if (aktOP != null && aktOP.Editiermodus)
			{
				aktOP.LeaveEditmode();
			}
			
			ArrayList param = new ArrayList();
			MailMessage mail;

			if (ucSuchPanel.TabControl.SelectedIndex < 2)
			{
				if (aktVorschlag != null)
				{
					// Only proposals marked for dunning are printed. The notice is created from
					// the proposal and the partner's item list.
					if (aktVorschlag.Mahnstatus)
					{ 
						try
						{
							aktMahnung = new Mahnung(user, aktVorschlag, ucSuchPanel.OPList(aktVorschlag.Firma.ID, true));
							
							// The preview opens only when a list row is selected, but the
							// confirmation question is asked in either case.
							if (ucSuchPanel.ActiveListView.SelectedItems.Count>0)
							{
								param.Clear();
								param.Add(new FormParam("MahnungID", aktMahnung.MahnungID));
								param.Add(new FormParam("Kundennummer", aktFirma.KontoNr));
								param.Add(new FormParam("Währung", währung.Bezeichnung));
								param.Add(new FormParam("WährungsSymbol", währung.WKZ));
								param.Add(new FormParam("MandantAnschrift", user.Mandant.Firma1 + " " + user.Mandant.Anschrift.Straße + " " + user.Mandant.Anschrift.Plz + " " + user.Mandant.Anschrift.Ort));

								// On tab 0 the form is titled as a payment reminder. Otherwise the
								// title is level plus ". Mahnung", for example "2. Mahnung", which
								// is also used as the mail subject and attachment name.
								if (ucSuchPanel.TabControl.SelectedIndex == 0)
								{
									param.Add(new FormParam("Bezeichnung", "Zahlungserinnerung"));
									mail = EmailHeaderBauen(aktMahnung, "Zahlungserinnerung" );
								}
								else
								{
									param.Add(new FormParam("Bezeichnung", aktMahnung.MahnStufe + ". Mahnung"));
									mail = EmailHeaderBauen(aktMahnung, aktMahnung.MahnStufe + ". Mahnung" );
								}
							
								PreviewForm frm = new PreviewForm(user, 9, 1, 1, 0, param, null, mail, null);
								frm.Caption = "Zahlungserinnerung / Mahnung: " + aktFirma.KontoNr;
								frm.ShowDialog();
							}
												
							switch (MessageBox.Show(this, Sprachtools.Translate("Ist die Mahnung (Zahlungserinnerung) für\n{0} in Ordnung?",aktFirma.Firmenname), "", MessageBoxButtons.YesNo))
							{
								case DialogResult.Yes:
									// Yes records the notice date and level on the partner and
									// deletes the proposal and its row. Any other answer deletes
									// the notice that was just created.
									aktFirma.MahnungDate = new FenvitoDate(aktMahnung.DatumMahnung);
									aktFirma.MahnStufe = aktMahnung.MahnStufe;
									aktFirma.SaveLtzMahnung();
									aktVorschlag.Delete();
									ucSuchPanel.ActiveListView.DeleteItem(aktVorschlag.ID);
									break;
								default:
									aktMahnung.Delete();
									break;
							}
						}
						catch (Exception exp)
						{
							FenvitoEvents.Notification(exp);
						}
						finally 
						{
							aktFirma.LeaveEditmode();
						}
						ucSuchPanel.TabLoadedReset();
					}
				}
			}
			else if (ucSuchPanel.TabControl.SelectedIndex == 2)
			{
				// In tab 2 the notice already exists; the preview opens as a non-modal MDI child
				// and nothing is deleted.
				if (aktMahnung != null)
				{
					int mahnungID	= (int)ucSuchPanel.ActiveListView.Items[ucSuchPanel.ActiveListView.SelectedIndices[0]].Tag;
					param.Clear();
					param.Add(new FormParam("MahnungID", aktMahnung.MahnungID));
					param.Add(new FormParam("Währung", währung.Bezeichnung));
					param.Add(new FormParam("Kundennummer", aktFirma.KontoNr));
					param.Add(new FormParam("MandantAnschrift", user.Mandant.Firma1 + " " + user.Mandant.Anschrift.Straße + " " + user.Mandant.Anschrift.Plz + " " + user.Mandant.Anschrift.Ort));
					param.Add(new FormParam("Bezeichnung", aktMahnung.MahnStufe + ". Mahnung"));
					mail = EmailHeaderBauen(aktMahnung, aktMahnung.MahnStufe + ". Mahnung" );
							
					PreviewForm frm = new PreviewForm(user, 9, 1, 1, 0, param, null, mail, null);
					frm.Caption = "Mahnung: " + aktFirma.KontoNr;
					MdiHelper.AddChild(frm, this);
				}
			}
		}

		/// <summary>
		/// Asks about all partners before the save prompt. On the proposal tabs each row is loaded
		/// through MahnVorschlagAusgewählt, so the mask follows the loop.
		/// </summary>
		public void DruckenAlle()
		{
			if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die Mahnungen für ALLE Geschäftspartner drucken?"),
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			if (!Speicherabfrage())
			{
				return;
			}

			if (aktVorschlag != null && aktVorschlag.Editiermodus)
			{
				BearbeitenVerlassen(false);
			}

			if (aktOP != null && aktOP.Editiermodus)
			{
				aktOP.LeaveEditmode();
			}

			ArrayList param = new ArrayList();
			MailMessage mail;

			if (ucSuchPanel.TabControl.SelectedIndex < 2)
			{
				// The loop goes by index over Items while Yes answers remove rows through
				// DeleteItem, so the row after a deleted one moves into the current index; the
				// index is then stepped back so that row is printed too.
				for (int index=0;index<ucSuchPanel.ActiveListView.Items.Count;index ++)
				{
					try
					{
						MahnVorschlagAusgewählt((int)ucSuchPanel.ActiveListView.Items[index].Tag);
						// Proposals not marked for dunning are skipped and stay in the list.
						if (aktVorschlag.Mahnstatus)
						{ 
							aktMahnung = new Mahnung(user, aktVorschlag, ucSuchPanel.OPList(aktVorschlag.Firma.ID, true));
								
							param.Clear();
							param.Add(new FormParam("MahnungID", aktMahnung.MahnungID));
							param.Add(new FormParam("Währung", währung.Bezeichnung));
							param.Add(new FormParam("Kundennummer", aktFirma.KontoNr));
							param.Add(new FormParam("MandantAnschrift", user.Mandant.Firma1 + " " + user.Mandant.Anschrift.Straße + " " + user.Mandant.Anschrift.Plz + " " + user.Mandant.Anschrift.Ort));

							if (ucSuchPanel.TabControl.SelectedIndex == 0)
							{
								param.Add(new FormParam("Bezeichnung", "Zahlungserinnerung"));
								mail = EmailHeaderBauen(aktMahnung, "Zahlungserinnerung" );
							}
							else
							{
								param.Add(new FormParam("Bezeichnung", aktMahnung.MahnStufe + ". Mahnung"));
								mail = EmailHeaderBauen(aktMahnung, aktMahnung.MahnStufe + ". Mahnung" );
							}
							
							PreviewForm frm = new PreviewForm(user, 9, 1, 1, 0, param, null, mail, null);
							frm.Caption = "Zahlungserinnerung / Mahnung: " + aktFirma.KontoNr;
							frm.ShowDialog();

							// Same confirmation as for a single partner, but with no owner window.
							switch (MessageBox.Show(Sprachtools.Translate("Ist die Mahnung (Zahlungserinnerung) für\n{0} in Ordnung?",aktFirma.Firmenname), Sprachtools.Translate(""), MessageBoxButtons.YesNo))
							{
								case DialogResult.Yes:
									aktFirma.MahnungDate = new FenvitoDate(aktMahnung.DatumMahnung);
									aktFirma.MahnStufe = aktMahnung.MahnStufe;
									aktFirma.SaveLtzMahnung();
									aktVorschlag.Delete();
									ucSuchPanel.ActiveListView.DeleteItem(aktVorschlag.ID);
									index--;
									break;
								default:
									aktMahnung.Delete();
									break;
							}
						}
					}
					catch (Exception exp)
					{
						FenvitoEvents.Notification(exp);
					}
					finally 
					{
						aktFirma.LeaveEditmode();
					}
				}
				ucSuchPanel.TabLoadedReset();
			}
			else
			{
				// On tab 2 and any later tab, each listed notice opens its own non-modal preview.
				// The search then runs again.
				for (int index=0;index<ucSuchPanel.ActiveListView.Items.Count;index ++)
				{
					try
					{
						MahnungAusgewählt((int)ucSuchPanel.ActiveListView.Items[index].Tag);
						param.Clear();
						param.Add(new FormParam("MahnungID", aktMahnung.MahnungID));
						param.Add(new FormParam("Währung", währung.Bezeichnung));
						param.Add(new FormParam("Kundennummer", aktFirma.KontoNr));
						param.Add(new FormParam("MandantAnschrift", user.Mandant.Firma1 + " " + user.Mandant.Anschrift.Straße + " " + user.Mandant.Anschrift.Plz + " " + user.Mandant.Anschrift.Ort));
						param.Add(new FormParam("Bezeichnung", aktMahnung.MahnStufe + ". Mahnung"));
						mail = EmailHeaderBauen(aktMahnung, aktMahnung.MahnStufe + ". Mahnung" );
							
						PreviewForm frm = new PreviewForm(user, 9, 1, 1, 0, param, null, mail, null);
						frm.Caption = "Mahnung: " + aktFirma.KontoNr;
						MdiHelper.AddChild(frm, this);
					}
					catch (Exception exp)
					{
						FenvitoEvents.Notification(exp);
					}
				}
				ucSuchPanel.SucheBeginnen();
			}
		}

		/// <summary>
		/// Only the two proposal tabs have a list print. The tab index itself is passed as the
		/// "Mahnvorschlag" parameter.
		/// </summary>
		public void DruckenListe()
		{
			if (ucSuchPanel.TabControl.SelectedIndex > 1)
			{
				return;
			}

			ArrayList param = new ArrayList(3);
			param.Add(new FormParam("Mahnvorschlag", ucSuchPanel.TabControl.SelectedIndex)); 
			param.Add(new FormParam("Typ", typ.ID)); 
			param.Add(new FormParam("Währung", währung.Bezeichnung));
			// Mandant number and name are joined by a space character.
			param.Add(new FormParam("Mandant", user.Mandant.MandantNr.ToString() + ' ' + user.Mandant.Firma1));

			PreviewForm frm = new PreviewForm(user, 9, 1, 3, 0, param);
			frm.Caption = "Mahnvorschlagsliste";
			MdiHelper.AddChild(frm, this);
		}

		#endregion

		#region Email

		/// <summary>
		/// The recipient name is the contact's full name, or else the firm name from the notice.
		/// The address is the contact's e-mail when it is not empty, or else the partner's e-mail,
		/// read again by KundenID.
		/// </summary>
		private MailMessage EmailHeaderBauen(Mahnung mahnung, string betreff)
		{
			MailMessage mail = new MailMessage();

			if (mahnung.Ansprechpartner != null)
			{
				mail.EmpfängerName = mahnung.Ansprechpartner.VollName;
			}
			else
			{
				mail.EmpfängerName = mahnung.Firmenname;
			}
			if (mahnung.Ansprechpartner !=null && mahnung.Ansprechpartner.EMail !="")
			{
				mail.EmpfängerMail = mahnung.Ansprechpartner.EMail;
			}
			else
			{
				Geschäftspartner fi = Geschäftspartner.CreateGeschäftspartner(mahnung.KundenID);
				mail.EmpfängerMail = fi.Email;
			}

			mail.AbsenderName = user.VollName;
			mail.AbsenderMail = user.Mail;
			// The subject is also used as the attachment name.
			mail.Betreff = betreff;
			mail.Anhang  = betreff;

			return mail;
		}
		#endregion

		#region Mahnung update

		/// <summary>
		/// Recomputes the proposal totals from the partner's item list and copies them into the
		/// boxes. Unlike MaskeLadenVorschlag, the amount keeps its sign here. isLoading keeps
		/// cbMahnen's handler from prompting.
		/// </summary>
		private void UpdateMahnung()
		{
			isLoading		= true;

			aktVorschlag.MahnungDaten(ucSuchPanel.OPList(aktFirma.ID));
			tbZinsenM.Value			= aktVorschlag.ZinsenOPs;
			tbAnzahlOP.Value 		= aktVorschlag.AnzahlOPs;
			tbBetragM.Value			= aktVorschlag.BetragOPs;
			tbGebührM.Value			= aktVorschlag.Gebühr;
			tbStufeM.Value			= aktVorschlag.MahnStufe;
			cbMahnen.Checked		= aktVorschlag.Mahnstatus;

			isLoading		= false;
		}
		#endregion

		#region setze Fl.Status in OP
		/// <summary>
		/// An item still in edit mode is saved and released first, so its mask values are stored
		/// before the bulk change.
		/// </summary>
		public void SetMahnStatusAlleOP(IList list, bool mahnen)
		{
			if (aktOP != null && aktOP.Editiermodus)
			{
				SpeichernOP();
				aktOP.LeaveEditmode();
				SetEditable(gbOP, false);
				LeereMaskeLaden(gbOP);
				aktOP = null;
			}

			// The IDs come as strings and are parsed one by one.
			foreach (string id in list)
			{
				OffenePosten op = new OffenePosten(user, Int32.Parse(id));
				// Deferred items are skipped. For supplier accounts only credit notes change; for
				// customer accounts only invoices not paid by direct debit. Items of other account
				// types are always set.
				try
				{	// Erinnerungsvorschlag verhindern

					if (op.Stunden)
					{
						continue;
					}
					if (op.Geschäftspartner.KontoArt == KontoArt.Lieferant &&
						op.OffenerPostenTyp != OPTyp.Gutschrift)
					{
						continue;
					}
					if (op.Geschäftspartner.KontoArt == KontoArt.Kunde)
					{
						if (op.OffenerPostenTyp != OPTyp.Rechnung || op.ZahlungsArt == ZahlungsArt.Lastschrift)
						{
							continue;
						}
					}

					// A failure is reported and the loop goes on. Because continue runs the
					// finally block, every item, skipped or not, gets LeaveEditmode.
					op.QueryEditmode();
					op.Mahnen = mahnen;
					op.Save();
				}
				catch (ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
				finally 
				{
					op.LeaveEditmode();
				}
			}
		}

		#endregion
		#region EventHandler

		/// <summary>
		/// Handles the dialog's two own buttons, then passes every click on to the base form.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Parameter aufrufen
			if (e.Button == this.buParameter)
			{
				MahnParameterDialogStarten();
			}
			if (e.Button == this.buMaDrucken)
			{
				Drucken();
			}

			base.OnToolbarButtonClick(e);
		}

		/// <summary>
		/// A declined save prompt leaves the current record loaded. A selection switches edit mode
		/// off, clears the item list and loads the proposal; an empty selection clears it.
		/// </summary>
		private void ErinnerungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.ErinnerungListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				ucSuchPanel.ErinnerungOPListView.Items.Clear();
				MahnVorschlagAusgewählt((int)ucSuchPanel.ErinnerungListView.SelectedItems[0].Tag);
			}
			else
			{
				KeinMahnVorschlagAusgewählt();
			}

			UpdateButtons();
		}

		private void VorschlagListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.VorschlagKundenListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				ucSuchPanel.VorschlagOPListView.Items.Clear();
				MahnVorschlagAusgewählt((int)ucSuchPanel.VorschlagKundenListView.SelectedItems[0].Tag);
			}
			else
			{
				KeinMahnVorschlagAusgewählt();
			}

			UpdateButtons();
		}

		/// <summary>
		/// Activating a row starts editing, with the same checks as the toolbar.
		/// </summary>
		private void ErinnerungListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		private void VorschlagListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// When an item is being edited and focus moves to the proposal list, the fee becomes
		/// editable and the item interest is locked. VorschlagOPListView_GotFocus reverses this.
		/// </summary>
		private void VorschlagListView_GotFocus(object sender, EventArgs e)
		{
			if (aktOP != null && aktOP.Editiermodus)
			{
				tbGebührM.Protected = false;
				tbZinsenOP.Protected = true;
				Gebührengeändert = true;
			}
		}

		/// <summary>
		/// The tag of the item row is the item ID.
		/// </summary>
		private void ErinnerungOPListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.ErinnerungOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				int opID	  = (int)ucSuchPanel.ErinnerungOPListView.SelectedItems[0].Tag;

				try
				{
					OPAusgewählt(opID);
				}
				catch(ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
			}
			else
			{
				KeinOPAusgewählt();
			}

			UpdateButtons();
		}

		private void VorschlagOPListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.VorschlagOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				int opID = (int)ucSuchPanel.VorschlagOPListView.SelectedItems[0].Tag;
				try
				{
					OPAusgewählt(opID);
				}
				catch(ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
			}
			else
			{
				KeinOPAusgewählt();
			}

			UpdateButtons();
		}

		private void VorschlagOPListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		private void VorschlagOPListView_GotFocus(object sender, EventArgs e)
		{
			if (aktOP != null && aktOP.Editiermodus)
			{
				tbGebührM.Protected = true;
				tbZinsenOP.Protected = false;
			}
		}

		private void ErinnerungOPListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// The printed-notice list works like the proposal lists but loads a notice.
		/// </summary>
		private void MahnungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.GedruckteMahnListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				ucSuchPanel.GedruckteOPListView.Items.Clear();
				MahnungAusgewählt((int)ucSuchPanel.GedruckteMahnListView.SelectedItems[0].Tag);
			}
			else
			{
				KeineMahnungAusgewählt();
			}

			UpdateButtons();
		}

		/// <summary>
		/// No save prompt here: the items of a printed notice are only shown, never edited.
		/// </summary>
		private void MahnungOPListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.GedruckteOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				int id = (int)ucSuchPanel.GedruckteOPListView.SelectedItems[0].Tag;
				try
				{
					opMahnung = new OPMahnung(user, id);
					MaskeLadenOPMahnung(opMahnung);
					UpdateButtons();
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Rows of the legal-case list carry notice IDs and load through MahnungAusgewählt.
		/// </summary>
		private void RechtsfallListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
			{
				return;
			}

			if (ucSuchPanel.RechtsfallKundenListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				ucSuchPanel.RechtsfallOPListView.Items.Clear();
                MahnungAusgewählt((int)ucSuchPanel.RechtsfallKundenListView.SelectedItems[0].Tag);
			}
			else
			{
				KeineMahnungAusgewählt();
			}

			UpdateButtons();
		}

		private void RechtsfallOPListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.RechtsfallOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
                int id             = (int)ucSuchPanel.RechtsfallOPListView.SelectedItems[0].Tag;

				try
				{
					opMahnung = new OPMahnung(user, id);
					MaskeLadenOPMahnung(opMahnung);
					UpdateButtons();
				}
				catch(ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		private void ucAnsprechpartner_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucAnsprechpartner.Ansprechpartner != null)
			{
				tbKuFirm1.Text   = ucAnsprechpartner.Ansprechpartner.FirmBez1 + " "
					+ ucAnsprechpartner.Ansprechpartner.FirmBez2;

				ucAnschrift.Anschrift = ucAnsprechpartner.Ansprechpartner.Anschrift;

				LinkEmail.AnspID = ucAnsprechpartner.AnspID;
				tbEmail.Text = ucAnsprechpartner.Ansprechpartner.EMail;
			}
			else
			{
				tbKuFirm1.Text   = aktFirma.Firmenname;

				ucAnschrift.Anschrift = aktFirma.Anschrift;

				LinkEmail.AnspID = 0;
				tbEmail.Text = aktFirma.Email;
			}
		}

		/// <summary>
		/// If the save prompt is accepted, both the proposal and the notice are cleared. The
		/// labels, the currency and the buttons are updated in every case.
		/// </summary>
		private void SuchPanel_AuswahlGeändert(object sender, EventArgs e)
		{
			if (Speicherabfrage())
			{
				KeinMahnVorschlagAusgewählt();

				KeineMahnungAusgewählt();
			}

			tpMahnung.Text	 = (ucSuchPanel.TabControl.SelectedIndex == 0 ? "Zahlungserinnerung" : "Mahnung");
			gbMahnung.Text	 = (ucSuchPanel.TabControl.SelectedIndex == 0 ? "Zahlungserinnerung" : "Mahnung");

			währung = Währung.GetByID(ucSuchPanel.cobWährung.GetSelectedValueDBKey());

			laWährung1.Text  = währung.WKZ;
			laWährung2.Text  = währung.WKZ;
			laWährung3.Text  = währung.WKZ;
			laWährung4.Text  = währung.WKZ;
			laWährung5.Text  = währung.WKZ;

			UpdateButtons();
		}

		#region Checkbox changed
		/// <summary>
		/// Warnings appear only for user changes: a positive customer total, a negative supplier
		/// total, or a direct-debit customer item. The answer sets the box again while isLoading is
		/// raised, so these warnings are skipped on re-entry.
		/// </summary>
		private void cbMahnenOP_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				if(cbMahnenOP.Checked && aktFirma.OffenePosten > 0 && aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					isLoading = true;

					if (MessageBox.Show(Sprachtools.Translate("Die Gesamtsumme OPs ist positiv\nMöchten Sie trotzdem fortfahren?"),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
					{
						cbMahnenOP.Checked = false;
					}

					isLoading = false;
				}

				if(cbMahnenOP.Checked && aktFirma.OffenePosten < 0 && aktFirma.Typ == GeschäftspartnerTyp.Lieferant)
				{
					isLoading = true;

					if (MessageBox.Show(Sprachtools.Translate("Die Gesamtsumme OPs ist negativ\nMöchten Sie trotzdem fortfahren?"),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
					{
						cbMahnenOP.Checked = false;
					}

					isLoading = false;
				}

				if(cbMahnenOP.Checked && aktOP.ZahlungsArt == ZahlungsArt.Lastschrift && aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					isLoading = true;

					if (MessageBox.Show(Sprachtools.Translate("Die Zahlungsart des OPs ist Lastschrift\nMöchten Sie trotzdem fortfahren?"),
							Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
					{
						cbMahnenOP.Checked = false;
					}
					isLoading = false;
				}
			}
			// Runs even while loading: dunning an item always clears its deferral.
			if (cbMahnenOP.Checked)
			{
				cbStunden.Checked = false;
			}
		}

		/// <summary>
		/// Reacts only in edit mode. Checking with zero items marks all items for dunning;
		/// unchecking with items present removes them. The answer No restores the box.
		/// </summary>
		private void cbMahnen_CheckedChanged(object sender, EventArgs e)
		{
			if (!editiermodus)
			{
				return;
			}
			if (cbMahnen.Checked && !isLoading && tbAnzahlOP.Value == 0)
			{
				isLoading = true;

				string text = "";
				if (aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					text = (aktFirma.OffenePosten >0 ? "Die Gesamtsumme OPs ist positiv (Gutschrift)\n" : "");
				}
				else
				{
					text = (aktFirma.OffenePosten <0 ? "Die Gesamtsumme OPs ist negativ \n" : "");
				}
				

				text += "Alle offenen Posten werden in die Mahnung übernommen\nMöchten Sie fortfahren?";

				if(MessageBox.Show(text,
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					cbMahnen.Checked = true;
					SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, false),cbMahnen.Checked);
					UpdateMahnung();
				}
				else
				{
					cbMahnen.Checked = false;
				}

				// After the bulk change the item group is shown from a freshly read copy of the
				// item, without replacing aktOP.
				if (aktOP != null)
				{
					MaskeLadenOP(new OffenePosten(user, aktOP.ID));
				}

				isLoading = false;
			}

			if (!cbMahnen.Checked && !isLoading && tbAnzahlOP.Value > 0)
			{
				isLoading = true;

				string text = "Alle offenen Posten werden aus der Mahnung gelöscht\nMöchten Sie trotzdem fortfahren?";

				if(MessageBox.Show(text,
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					cbMahnen.Checked = false;
					SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, true),cbMahnen.Checked);
					UpdateMahnung();
				}
				else
				{
					cbMahnen.Checked = true;
				}
				isLoading = false;
			}
		}

		/// <summary>
		/// Shows a message whenever the typed level differs from the stored one. For example,
		/// stored 1 and typed 2 gives "Es wurde bisher 1 Mahnung ...".
		/// </summary>
		private void tbStufeOP_TextChanged(object sender, EventArgs e)
		{
			if (!isLoading && !tbStufeOP.Text.Equals("") && aktOP != null)
			{
				isLoading = true;
				String stufe = "";

				if (aktOP.MahnStufe == 0)
				{
					stufe = " keine  Mahnung ";
				}
				else if (aktOP.MahnStufe == 1)
				{
					stufe = aktOP.MahnStufe + " Mahnung ";
				}
				else
				{
					stufe = aktOP.MahnStufe + " Mahnungen ";
				}

				if (tbStufeOP.Value > aktOP.MahnStufe)
				{
					MessageBox.Show(Sprachtools.Translate("Es wurde bisher {0} für diesen offenen Posten generiert",stufe),
						Sprachtools.Translate("Achtung")); 
				}

				if (tbStufeOP.Value < aktOP.MahnStufe)
				{
					MessageBox.Show(Sprachtools.Translate("Es wurde bisher {0} für diesen offenen Posten generiert\n" +
						"Um die Mahnstufe zu verringern löschen Sie bitte die gedruckte Mahnung",stufe),
						Sprachtools.Translate("Achtung"));
				}

				tbStufeOP.Value   = tbStufeOP.Value;

				aktMahnStufe = new MahnStufe(user, tbStufeOP.Value + 1);
				// Interest is the next level's rate applied to the negated rest amount. Example:
				// Zinssatz 5 and Restbetrag -200 give 10.
				tbZinsenOP.Value = (aktMahnStufe.Zinssatz * -aktOP.Restbetrag / 100m);

				// Each level change saves the item at once, then refreshes the proposal's totals
				// and its dunning text.
				SpeichernOP();
				aktVorschlag.MahnungDaten(ucSuchPanel.OPList(aktFirma.ID));
				riMahntext.Rtf = aktVorschlag.MahnText;
				isLoading = false;
			}
		}
		#endregion
		/// <summary>
		/// Reacts only in edit mode. Checking deferral clears item dunning; unchecking leaves
		/// dunning as it was.
		/// </summary>
		private void cbStunden_CheckedChanged(object sender, EventArgs e)
		{
			if (!editiermodus)
			{
				return;
			}

			cbMahnenOP.Checked = (!cbStunden.Checked && cbMahnenOP.Checked ? true : false);

			FenvitoDate stunden = aktOP.DatumNeuFällig;

			// A stored deferral date equal to DateTime.MinValue counts as none.
			if (stunden != null)
			{
				if (stunden.Date == DateTime.MinValue)
				{
					stunden = null;
				}
			}

			dateStund.FenvitoValue = (cbStunden.Checked ? stunden : dateZahlung.FenvitoValue);
			laStund.Text     = (cbStunden.Checked ? "Stunden bis" : "Zahlungsziel");
			// A deferred item gets an editable deferral date but a locked level and interest;
			// without deferral it is the other way round.
			dateStund.Protected =  (cbStunden.Checked ? false : true);
			tbZinsenOP.Protected = (cbStunden.Checked ? true : false);
			tbStufeOP.Protected = (cbStunden.Checked ? true : false);
		}
		#endregion

		#region Menüs

		/// <summary>
		/// Prints the current partner, then resets the search panel's loaded tabs.
		/// </summary>
		private void miAktKu_Click(object sender, System.EventArgs e)
		{
			DruckenKunde();
			ucSuchPanel.TabLoadedReset();
		}

		private void miAlleKu_Click(object sender, System.EventArgs e)
		{
			DruckenAlle();
		}

		private void miListe_Click(object sender, System.EventArgs e)
		{
			DruckenListe();
		}
		#endregion

		#region teste Eingaben richtig
		/// <summary>
		/// Runs only for a proposal when not loading, and never cancels the event. A target before
		/// the server's current date is reported and set back to the stored target.
		/// </summary>
		private void dateZahlung_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (aktVorschlag != null && !isLoading)
			{
				int tagezahlung = (dateZahlung.Value - dateMahnDatum.Value).Days;

				if (dateZahlung.Value < user.Datenbankverbindung.GetDate())
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Zahlungsziel liegt in Vergangenheit"));
					dateZahlung.Value = aktVorschlag.DatumZahlungsziel;
				}
				else
				{
					// Warns when the target lies beyond the dunning date plus the allowance for
					// the current level. Example: level 0, MTag1 10 and a target 14 days after the
					// dunning date give "Zahlungsfrist (14) ... (10)".
					switch (aktVorschlag.MahnStufe)
					{
						case 0: 
							int tage       = (aktVorschlag.Firma.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage :  aktVorschlag.Firma.MTag1);
							                          
							if ((dateZahlung.Value > dateMahnDatum.Value.AddDays(tage)))
							{					
								MessageBox.Show(Sprachtools.Translate("Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung",tagezahlung, tage));
							}
							break;
						case 1:
							tage = (aktVorschlag.Firma.MTag2 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe2.Kulanztage :  aktVorschlag.Firma.MTag2);
							
							if ((dateZahlung.Value > dateMahnDatum.Value.AddDays(tage)))
							{					
								MessageBox.Show(Sprachtools.Translate("Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung",tagezahlung, tage));
							}
							break;
						case 2:
							tage = (aktVorschlag.Firma.MTag3 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe3.Kulanztage :  aktVorschlag.Firma.MTag3);
							
							if ((dateZahlung.Value > dateMahnDatum.Value.AddDays(tage)))
							{					
								MessageBox.Show(Sprachtools.Translate("Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung",tagezahlung, tage));
							}
							break;
						default:
							tage = (aktVorschlag.Firma.MahnRhyt == 0 ? FiBuParameter.GetFibuParameter().MahnRhythmus        :  aktVorschlag.Firma.MahnRhyt);
							
							if (dateZahlung.Value > dateMahnDatum.Value.AddDays(tage))
							{					
								MessageBox.Show(Sprachtools.Translate("Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung",tagezahlung, tage));
							}
							break;
					}
				}
			}
		}

		#endregion
	}
}
