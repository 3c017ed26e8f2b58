/*
 * Lists the appointments of one chosen user from the termine table, filtered by date range,
 * participant type, done state and a search text over the fields picked in a combo box. Each
 * filter change handler calls SucheBeginnen, which clears aktTermin and, while the appointments
 * tab is shown, has TermineSuchen build the SQL and refill lvTermine. Selecting a row loads a
 * Termin from the ID kept in the row's Tag. Editing, deleting and marking as done work from there
 * and are refused unless the picker shows the current user. The constructor loads saved settings
 * before its one search, and OnClosing writes the three checkbox states back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Data;
using WindowsControlLibrary.SpecialControls;
using CallaTia;

namespace PIMModul
{
	/// <summary>
	/// Zusammenfassung für TermineSuchDialog.
	/// </summary>
	public partial class TermineSuchDialog : FenvitoBaseForm
    {
        /// <summary>
        /// These strings are both the combo items and the switch labels in TermineSuchen, which
        /// compares the combo text against them. Changing a value changes the shown item and the
        /// match together. Ansprechpartner is shown as "Name".
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Betreff = "Betreff";
		private const string Ansprechpartner = "Name";
		private const string Kunde = "Geschäftspartner";

		/// <summary>
		/// This is the appointment of the first selected row, or null. Datensatz exposes it and
		/// UpdateButtons enables editing and deleting from it.
		/// </summary>
		private Termin aktTermin;
		private bool isLoad;
		/// <summary>
		/// These are indices into imageList1 for the priority icons. Rows with another priority get
		/// no image from TermineSuchen.
		/// </summary>
		private int prioritätHochImageIndex=0;
		private int prioritätMittelImageIndex=1;

		/// <summary>
		/// TermineSuchen rebuilds this string from scratch on each search, because its first
		/// assignment uses "=" rather than "+=".
		/// </summary>
		private string select;
		string[] erinnernarray={"am Tag","1 Tag vorher","3 Tage vorher","1 Woche vorher","2 Wochen vorher","1 Monat vorher"};

		public TermineSuchDialog(User user ,DateTime von, DateTime bis):base(user, LizenzTyp.WaWi,"00")
		{
			this.InitializeComponent();
			// While this flag is set, SucheBeginnen returns at once. Setting the combo index and
			// the date values below can raise change events, and those would otherwise start
			// searches on a half-initialised form.
			this.isLoad = true;

			this.user=user;
			this.ucBenutzerPicker.User=user;
			// The picker starts on the user passed in, so the first search lists that user's
			// appointments.
			this.ucBenutzerPicker.DatensatzID=user.ID;
			// The copy, new, save and discard buttons are taken out, and their overrides further
			// down are empty.
			this.toolBar.Buttons.Remove(this.buKopieren);
			this.toolBar.Buttons.Remove(this.buNeu);
			this.toolBar.Buttons.Remove(this.buSpeichern);
			this.toolBar.Buttons.Remove(this.buVerwerfen);

			// The picker is locked unless the current user is in role "41", so other users only
			// ever see their own list.
			this.ucBenutzerPicker.Protected=!Benutzerverwaltung.User.Current.IsInRole("41");

			// The first column, chDatum, is typed as a date and the other four as default.
			this.lvTermine.SetColumnTypes(FenvitoColumnTypes.Date, FenvitoColumnTypes.Default,
				FenvitoColumnTypes.Default, FenvitoColumnTypes.Default, FenvitoColumnTypes.Default);

			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(Betreff);
			this.cobSuchArt.Items.Add(Kunde);
			this.cobSuchArt.Items.Add(Ansprechpartner);
			// Index 0 is AlleFelder, so the first search covers all fields.
			this.cobSuchArt.SelectedIndex=0;
			this.dateVon.Value=von;
			this.dateBis.Value=bis;
			this.BenutzereinstellungenLaden();
			// The flag is cleared only after the saved settings are loaded, so the single search
			// that follows already uses them.
			this.isLoad=false; 
			this.SucheBeginnen();
		}

		/// <summary>
		/// OnClosing calls this, and the base settings are saved before the three checkbox flags.
		/// </summary>
		protected override void BenutzereinstellungenSpeichern() 
		{
			base.BenutzereinstellungenSpeichern ();

			// The checkbox states are stored as 1 or 0 per form type.
			Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "KundenTermine", this.cbKundenTermine.Checked ? 1 : 0);
			Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "LieferantenTermine", this.cbLieferantenTermine.Checked ? 1 : 0);
			Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "VerpassteTermine", this.cbVerpassteTermine.Checked ? 1 : 0);
		}


		/// <summary>
		/// The base form sees the selected appointment here as its current record, and it is null
		/// when nothing is selected.
		/// </summary>
		protected override IDatensatz Datensatz 
		{ 
			get 
			{ 
				return this.aktTermin; 
			} 
		}


        /// <summary>
        /// e.Cancel is not checked, so the settings are saved even when the base cancels the
        /// closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            this.BenutzereinstellungenSpeichern();
        }




		/// <summary>
		/// Builds one SQL string from the current filters, reads the rows, and adds one list item
		/// per row in the query's sort order.
		/// </summary>
		private void TermineSuchen()
		{
			string suchtext=this.tbSuche.Text;
			string suchArt = this.cobSuchArt.Text;

			// BeginUpdate and the EndUpdate at the end hold back redraws while the list is cleared
			// and filled.
			this.lvTermine.BeginUpdate();
			this.lvTermine.Empty();

            // The join on Ansprechpartner gives one row per contact person of the company. The
            // "group by terminID" appended later folds these back into one row per appointment.
            select = 
                   "SELECT t.dateDatum, t.dateUhrzeit,t.aBetreff, berledigt, ConCat(kk.aFirm1,' ',kk.aFirm2)as firmname, kk.Nummer , " +
                   "ConCat(l.aVName,' ',l.aName)as lName, " +
                   "ConCat(p.aVName,' ',p.aName)as pName, " +
                   "eTeilnehmerTyp, bOhneUhrzeit, dateUhrzeitEnde, ePrioritaet, bArt, terminID\r\n" +
					  "\t\t\t\t\t  from termine t\r\n" +
					  "\t\t\t\t\t  left join leiharbeiter l on eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID = l.LeihArbID " +
					  " left join personal p on eTeilnehmerTyp = " + TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID = p.PersID " +
					  " left join kunden kk on (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " or eTeilnehmerTyp = " +
						TeilnehmerTyp.LieferantHersteller.ID + ") and TeilnehmerID=kk.KundenID ";

						// The "ap" alias is needed by the Ansprechpartner search case, which
						// matches contact names.
						select += " left join Ansprechpartner ap on ap.kundenID=kk.kundenID ";
						select += "where bDeleted = 0 ";
						// The UserID comes from the picker, and SucheBeginnen has already checked
						// that it is a valid ID.
						select += " and UserID=" + this.ucBenutzerPicker.UserID;
						if (!this.cbKundenTermine.Checked)
						{
							// Appointments without a participant always stay in the result. Only
							// rows whose participant type is customer/prospect are dropped.
							this.select += " and (TeilnehmerID is NUll or TeilnehmerID is not NUll and eTeilnehmerTyp <> " + TeilnehmerTyp.KundeInteressent.ID + ")";
						}
						if (!this.cbLieferantenTermine.Checked)
						{
							// This works the same as the customer filter, but for
							// supplier/manufacturer participants.
							this.select += " and (TeilnehmerID is NUll or TeilnehmerID is not NUll and eTeilnehmerTyp <> " + TeilnehmerTyp.LieferantHersteller.ID + ")";
						}
						if (this.dateVon.FenvitoValue != null)
						{
							// Only the date part is compared and both bounds are inclusive. For
							// example, from 01.03. to 31.03. keeps every appointment dated on
							// those two days and in between.
							this.select += " and dateDatum >='" + DB_Connection.DateTimeToDBString(this.dateVon.FenvitoValue.Date) + "'";
						}
						if (this.dateBis.FenvitoValue != null)
						{
							this.select += " and dateDatum<='" + DB_Connection.DateTimeToDBString(this.dateBis.FenvitoValue.Date) + "'";
						}
						if (this.cbVerpassteTermine.Checked)
						{
							// This is the "nur nicht erledigte Termine" checkbox, which keeps only
							// rows not yet marked done.
							this.select += " AND bErledigt = 0";
						}
						// An empty text is replaced by "*" so a search string is always passed.
						// The " and " appended below must be followed by a condition.
						if (suchtext=="")
						{
							suchtext="*";
						}
						// When the combo has no text, the search falls back to all fields. This
						// keeps the switch from leaving the trailing " and " without a condition.
						if (suchArt == "")
						{
							suchArt = AlleFelder;
						}
						this.select += " and ";
				// Picks the columns that GetSuchString matches against suchtext. For example,
				// Betreff passes only t.aBetreff, while AlleFelder passes eight columns across the
				// firm, subject, temp-worker and staff joins.
				switch (suchArt)
				{
					case AlleFelder: 
					{
						this.select += SucheToolkit.GetSuchString(new string[]{
						"kk.aFirm1", "kk.aFirm2", "t.aBetreff", 
						"l.aVName", "l.aName", 
						"p.aVName", "p.aName",
						"kk.Nummer"}, suchtext);
						break;
					}
					case Kunde: 
					{
						this.select += SucheToolkit.GetSuchString(new string[]{
						"kk.aFirm1", "kk.aFirm2", "kk.Nummer"}, suchtext);
						break;
					}
					// Besides the contact names from the ap join, this case also matches the names
					// of temp-worker and staff participants.
					case Ansprechpartner: 
					{
						this.select += SucheToolkit.GetSuchString(new string[]{
						"ap.aVName", "ap.aName", 
						"l.aVName", "l.aName", 
						"p.aVName", "p.aName"}, suchtext);
						break;
					}
					case Betreff: 
					{
						this.select += SucheToolkit.GetSuchString(new string[]{
						"t.aBetreff"}, suchtext);
						break;
					}
						
				}

				// Grouping by terminID removes the duplicates caused by the contact person join.
				// Appointments without a time sort before timed ones on the same day.
				this.select += "  group by terminID order by datedatum, bOhneUhrzeit DESC ,dateuhrzeit, ePrioritaet";          

			// The query runs on the user's database connection, and the rows are walked with EOF
			// and Next.
			FenvitoDataTable tableTermine = new FenvitoDataTable(user.Datenbankverbindung, this.select);
			while (!tableTermine.EOF)
			{
				// Every column gets an empty subitem up front, so the subitems can be addressed by
				// column index in any order.
				ListViewItem lvItem = new ListViewItem(new string[this.lvTermine.Columns.Count]);
				// The appointment ID is kept in the Tag. Selection, marking as done and
				// UpdateListView all cast or look it up from there.
				lvItem.Tag = tableTermine.GetInt32("terminID");
				// The participant type decides which joined name column fills the Teilnehmer cell.
				int teilnehmertyp = tableTermine.GetInt32("eteilnehmerTyp");
				lvItem.SubItems[this.chDatum.Index].Text = tableTermine.GetDateTime("dateDatum").ToShortDateString();
				lvItem.SubItems[this.chStatus.Index].Text = tableTermine.GetBoolean("berledigt") ? "erledigt" : "";
				// For private appointments the subject is never shown, only a fixed notice.
				lvItem.SubItems[this.chBetreff.Index].Text = tableTermine.GetBoolean("bArt")  ? "Privater Termin - Einsicht nicht möglich!" : tableTermine.GetString("aBetreff");
				// Customers and suppliers both come from the kunden join, so both show the
				// combined firm name.
				if (teilnehmertyp == TeilnehmerTyp.KundeInteressent.ID || teilnehmertyp == TeilnehmerTyp.LieferantHersteller.ID)
				{
					lvItem.SubItems[this.chTeilnehmer.Index].Text = tableTermine.GetString("firmname");
				}
				else if (teilnehmertyp == TeilnehmerTyp.Leiharbeiter.ID)
				{
					lvItem.SubItems[this.chTeilnehmer.Index].Text = tableTermine.GetString("lName");
				}
						
				else if (teilnehmertyp == TeilnehmerTyp.PersonalBewerber.ID)
				{
					lvItem.SubItems[this.chTeilnehmer.Index].Text =tableTermine.GetString("pName");
				}
				else
				{
					// Rows with an unknown participant type or no participant get an empty
					// participant text.
					lvItem.SubItems[this.chTeilnehmer.Index].Text = Sprachtools.Translate("");
				}

				// An appointment without a time shows the configured placeholder instead of a
				// start–end range.
				lvItem.SubItems[this.chUhrzeit.Index].Text = tableTermine.GetBoolean("bOhneUhrzeit") ? TerminEinstellung.OhneUhrzeitString : tableTermine.GetDateTime("dateUhrzeit").ToShortTimeString() + " - " + tableTermine.GetDateTime("dateUhrzeitEnde").ToShortTimeString();
				// High and medium priority get their icon. Any other priority keeps the item's
				// default image index.
				if (Priorität.GetByID(tableTermine.GetInt32("ePrioritaet")) == Priorität.Hoch)
				{
					lvItem.ImageIndex = this.prioritätHochImageIndex;
				}
				else if (Priorität.GetByID(tableTermine.GetInt32("ePrioritaet")) == Priorität.Mittel)
				{lvItem.ImageIndex = this.prioritätMittelImageIndex;}

				this.lvTermine.Items.Add(lvItem);
				tableTermine.Next();
                        
			}
			this.lvTermine.EndUpdate();
			// The count shown is the number of list items, which after the grouping is one per
			// appointment.
			this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", this.lvTermine.Items.Count);
		}
		/// <summary>
		/// All filter handlers, the tab change and marking as done come here, so this is the single
		/// place where the list is reloaded.
		/// </summary>
		private void SucheBeginnen()
		{

			// No search runs before construction finishes or while no valid user is chosen. The
			// current appointment is cleared because the list is rebuilt.
			if (this.user == null || this.isLoad || !DatensatzToolkit.IsValidID(this.ucBenutzerPicker.UserID))
				return;
			this.aktTermin=null;

			// Termine
			if (this.tabControl1.SelectedTab == this.tabTermine)
			{
				this.TermineSuchen();
			}
			this.UpdateButtons();
		}

		/// <summary>
		/// The button check also covers the path from lvTermine_ItemActivate, so activating a row
		/// does nothing while no appointment is selected.
		/// </summary>
		protected override void Bearbeiten() 
		{
			if (!this.buBearbeiten.Enabled || this.aktTermin == null)
				return;
			// Appointments can only be changed in the current user's own view, even when another
			// user's list is shown.
			if (this.ucBenutzerPicker.DatensatzID != Benutzerverwaltung.User.Current.ID)
			{
				MessageBox.Show(
					Sprachtools.Translate("Sie können in der Terminansicht von Benutzer '{0}' keinen Termin bearbeiten.", this.user.VollName), 
					Sprachtools.Translate("Keine Berechtigung"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// The reminder is removed before editing and inserted again afterwards, so the
			// reminder matches the edited data. Both steps run whatever the dialog result is.
			Erinnerung.DialogManager.TerminEntfernen(this.aktTermin.ID);

			// The dialog result is not looked at. The reminder is added again and the row
			// refreshed even after a cancel.
			TerminDialog dialog = new TerminDialog(this.aktTermin);
			dialog.ShowDialog();

			Erinnerung.DialogManager.TerminEinfügen(this.aktTermin);
			// Only the row of the edited appointment is refreshed; there is no new search.
			this.UpdateListView();
		}

		/// <summary>
		/// Asks for confirmation, then removes the reminder, deletes the record and removes the
		/// list row, in that order.
		/// </summary>
		protected override void Löschen() 
		{
			if (!this.buLöschen.Enabled || this.aktTermin == null)
			{
				return;
			}
			// This is the same own-view rule as for editing.
			if (this.ucBenutzerPicker.DatensatzID != Benutzerverwaltung.User.Current.ID)
			{
				MessageBox.Show(
					Sprachtools.Translate("Sie können in der Terminansicht von Benutzer '{0}' keinen Termin löschen.", this.user.VollName), 
					Sprachtools.Translate("Keine Berechtigung"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (MessageBox.Show(
				Sprachtools.Translate("Sind Sie sicher dass Sie diesen Termin löschen wollen?"),
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// An ApplicationException from any step is reported, and the steps after it are
				// skipped. A failed Delete therefore leaves the row in the list while the reminder
				// is already gone.
				try
				{
					//Löschen aus Erinnerung
					Erinnerung.DialogManager.TerminEntfernen(this.aktTermin.ID);

					this.aktTermin.Delete();
					
					// aus ListView löschen
					this.lvTermine.DeleteItem(this.aktTermin.ID);
				}
				catch (ApplicationException exc)
				{
					FenvitoEvents.Notification(exc);
				}
			}
		}

		/// <summary>
		/// Both buttons are enabled exactly when an appointment is selected, and Bearbeiten and
		/// Löschen check these flags before acting.
		/// </summary>
		protected override void UpdateButtons() 
		{
			this.buBearbeiten.Enabled = this.aktTermin != null;
			this.buLöschen.Enabled = this.aktTermin != null;
		}


		/// <summary>
		/// These empty overrides fill base-form hooks that do nothing on this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		protected override void Kopieren()
		{
		}

		protected override void MaskenLaden()
		{
		}

		protected override void Neu()
		{

		}

		protected override void Drucken()
		{
		}

		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// Nothing is saved from this form, and it reports success.
		/// </summary>
		protected override bool Speichern()
		{
			return true;
		}
		/// <summary>
		/// After an edit, this refreshes only the row of aktTermin from the object's own
		/// properties. The participant column is left as it was.
		/// </summary>
		private void UpdateListView()
		{
			// The row is found by the appointment ID stored in its Tag. When no such row is in the
			// list, nothing changes.
			ListViewItem lvTermin = this.lvTermine.FindByTag(this.aktTermin.ID);
			if (lvTermin != null)
			{
				// Rows may have fewer subitems than columns. Padding keeps the index assignments
				// below from failing.
				while (lvTermin.SubItems.Count < this.lvTermine.Columns.Count)
				{
					lvTermin.SubItems.Add("");
				}
				lvTermin.SubItems[this.chDatum.Index].Text = this.aktTermin.Datum.Date.ToShortDateString();
				lvTermin.SubItems[this.chStatus.Index].Text = this.aktTermin.Erledigt ? "erledigt" : "";
				lvTermin.SubItems[this.chBetreff.Index].Text = this.aktTermin.Betreff;
				lvTermin.SubItems[this.chUhrzeit.Index].Text = this.aktTermin.OhneUhrzeit ? TerminEinstellung.OhneUhrzeitString : this.aktTermin.TerminBeginn.ToShortTimeString() + " - " + this.aktTermin.TerminEnde.ToShortTimeString();
				// The image index is set for high or medium priority; otherwise the image is
				// cleared.
				if (this.aktTermin.Priorität == Priorität.Hoch)
				{
					lvTermin.ImageIndex = this.prioritätHochImageIndex;
					return;
				}
				if (this.aktTermin.Priorität == Priorität.Mittel)
				{
					lvTermin.ImageIndex = this.prioritätMittelImageIndex;
					return;
				}
				// An index of -1 removes the image when the priority is neither high nor medium.
				lvTermin.ImageIndex = -1;
			}
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TermineSuchDialog));
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabTermine = new System.Windows.Forms.TabPage();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbLieferantenTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKundenTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.dateBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.ucBenutzerPicker = new Benutzerverwaltung.UserPicker();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbVerpassteTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.lvTermine = new WindowsControlLibrary.FenvitoListView();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chUhrzeit = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chTeilnehmer = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabGeburtstage = new System.Windows.Forms.TabPage();
			this.geburtstageSuchPanel1 = new PIMModul.GeburtstageSuchPanel();
			this.tabControl1.SuspendLayout();
			this.tabTermine.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.tabGeburtstage.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(570, 44);
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(448, 152);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Visible = false;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(368, 152);
			this.buOK.Name = "buOK";
			this.buOK.Visible = false;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(528, 152);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Visible = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabTermine);
			this.tabControl1.Controls.Add(this.tabGeburtstage);
			this.tabControl1.Location = new System.Drawing.Point(0, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(570, 656);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabTermine
			// 
			this.tabTermine.Controls.Add(this.gbSuche);
			this.tabTermine.Controls.Add(this.lvTermine);
			this.tabTermine.Location = new System.Drawing.Point(4, 24);
			this.tabTermine.Name = "tabTermine";
			this.tabTermine.Size = new System.Drawing.Size(562, 628);
			this.tabTermine.TabIndex = 0;
			this.tabTermine.Text = "Termine";
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbLieferantenTermine);
			this.gbSuche.Controls.Add(this.cbKundenTermine);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.dateBis);
			this.gbSuche.Controls.Add(this.dateVon);
			this.gbSuche.Controls.Add(this.label8);
			this.gbSuche.Controls.Add(this.label7);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Controls.Add(this.ucBenutzerPicker);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cbVerpassteTermine);
			this.gbSuche.Location = new System.Drawing.Point(-4, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(570, 168);
			this.gbSuche.TabIndex = 56;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cbLieferantenTermine
			// 
			this.cbLieferantenTermine.Location = new System.Drawing.Point(368, 80);
			this.cbLieferantenTermine.Name = "cbLieferantenTermine";
			this.cbLieferantenTermine.Size = new System.Drawing.Size(104, 16);
			this.cbLieferantenTermine.TabIndex = 23;
			this.cbLieferantenTermine.Text = "Lieferanten";
			// 
			// cbKundenTermine
			// 
			this.cbKundenTermine.Location = new System.Drawing.Point(368, 48);
			this.cbKundenTermine.Name = "cbKundenTermine";
			this.cbKundenTermine.Size = new System.Drawing.Size(152, 24);
			this.cbKundenTermine.TabIndex = 22;
			this.cbKundenTermine.Text = "Kunden / Interessenten";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbSearchResult.Location = new System.Drawing.Point(8, 144);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(288, 14);
			this.tbSearchResult.TabIndex = 21;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(264, 48);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 20);
			this.dateBis.TabIndex = 7;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(96, 48);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 24);
			this.dateVon.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(232, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(32, 20);
			this.label8.TabIndex = 17;
			this.label8.Text = "bis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 20);
			this.label7.TabIndex = 16;
			this.label7.Text = "Datum von";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(368, 16);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(168, 23);
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(96, 16);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(256, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.Text = "";
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 16);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 20);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBenutzerPicker
			// 
			this.ucBenutzerPicker.AllowEmpty = false;
			this.ucBenutzerPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucBenutzerPicker.ForeColor = System.Drawing.Color.Black;
			this.ucBenutzerPicker.Location = new System.Drawing.Point(96, 104);
			this.ucBenutzerPicker.Name = "ucBenutzerPicker";
			this.ucBenutzerPicker.Nummer = "";
			this.ucBenutzerPicker.Protected = false;
			this.ucBenutzerPicker.Size = new System.Drawing.Size(256, 20);
			this.ucBenutzerPicker.TabIndex = 54;
			this.ucBenutzerPicker.AuswahlGeändert += new System.EventHandler(this.ucBenutzerPicker_AuswahlGeändert);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.TabIndex = 55;
			this.label1.Text = "Bearbeiter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbVerpassteTermine
			// 
			this.cbVerpassteTermine.Location = new System.Drawing.Point(368, 104);
			this.cbVerpassteTermine.Name = "cbVerpassteTermine";
			this.cbVerpassteTermine.Size = new System.Drawing.Size(184, 24);
			this.cbVerpassteTermine.TabIndex = 53;
			this.cbVerpassteTermine.Text = "nur nicht erledigte Termine";
			this.cbVerpassteTermine.CheckedChanged += new System.EventHandler(this.cbKundenTermine_CheckedChanged);
			// 
			// lvTermine
			// 
			this.lvTermine.AllowColumnReorder = true;
			this.lvTermine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvTermine.BackColor = System.Drawing.SystemColors.Window;
			this.lvTermine.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chDatum,
																						this.chUhrzeit,
																						this.chBetreff,
																						this.chTeilnehmer,
																						this.chStatus});
			this.lvTermine.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTermine.FullRowSelect = true;
			this.lvTermine.GridLines = true;
			this.lvTermine.HideSelection = false;
			this.lvTermine.Location = new System.Drawing.Point(0, 176);
			this.lvTermine.MultiSelect = true;
			this.lvTermine.Name = "lvTermine";
			this.lvTermine.Protected = false;
			this.lvTermine.Size = new System.Drawing.Size(556, 416);
			this.lvTermine.SmallImageList = this.imageList1;
			this.lvTermine.TabIndex = 52;
			this.lvTermine.View = System.Windows.Forms.View.Details;
			this.lvTermine.ItemActivate += new System.EventHandler(this.lvTermine_ItemActivate);
			this.lvTermine.SelectedIndexChanged += new System.EventHandler(this.lvTermine_SelectedIndexChanged);
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 80;
			// 
			// chUhrzeit
			// 
			this.chUhrzeit.Text = "Uhrzeit";
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 186;
			// 
			// chTeilnehmer
			// 
			this.chTeilnehmer.Text = "Teilnehmer";
			this.chTeilnehmer.Width = 160;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tabGeburtstage
			// 
			this.tabGeburtstage.Controls.Add(this.geburtstageSuchPanel1);
			this.tabGeburtstage.Location = new System.Drawing.Point(4, 24);
			this.tabGeburtstage.Name = "tabGeburtstage";
			this.tabGeburtstage.Size = new System.Drawing.Size(562, 628);
			this.tabGeburtstage.TabIndex = 1;
			this.tabGeburtstage.Text = "Geburtstage";
			// 
			// geburtstageSuchPanel1
			// 
			this.geburtstageSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.geburtstageSuchPanel1.Location = new System.Drawing.Point(0, 0);
			this.geburtstageSuchPanel1.Name = "geburtstageSuchPanel1";
			this.geburtstageSuchPanel1.Size = new System.Drawing.Size(568, 600);
			this.geburtstageSuchPanel1.TabIndex = 0;
			// 
			// TermineSuchDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(570, 669);
			this.Controls.Add(this.tabControl1);
			this.Name = "TermineSuchDialog";
			this.Text = "Termine / Geburtstage";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabTermine.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.tabGeburtstage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		
        /// <summary>
        /// Closing goes through OnClosing, which saves the checkbox settings.
        /// </summary>
        private void buBeenden_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		private void lvTermine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rows without a Tag count as no selection, so aktTermin becomes null and the buttons
			// are disabled.
			if (this.lvTermine.SelectedItems.Count != 0 && this.lvTermine.SelectedItems[0].Tag != null)
			{
				// The Termin is created from the ID in the Tag, and only the first selected row
				// counts when several are selected.
				this.aktTermin = new Termin(this.user, (int)this.lvTermine.SelectedItems[0].Tag);
			}
			else { this.aktTermin = null; }
					
			this.UpdateButtons();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Marks every checked row as done for the current user's own view.
		/// </summary>
		private void buErledigen_Click(object sender, System.EventArgs e)
		{
			// Same rule as for editing: only the current user's own appointments can be marked
			// done.
			if (this.ucBenutzerPicker.DatensatzID != Benutzerverwaltung.User.Current.ID)
			{
				MessageBox.Show(
					Sprachtools.Translate("Sie können in der Terminansicht von Benutzer '{0}' keinen Termin erledigen.", this.user.VollName), 
					Sprachtools.Translate("Keine Berechtigung"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// This works on checked rows, not on the selection. Each one loses its reminder, is
			// saved as done, and then the list is reloaded.
			foreach (ListViewItem lvitem in this.lvTermine.Items)
			{
				if (lvitem.Checked)
				{
					// aktTermin is overwritten for each checked row, so after the loop it holds
					// the last one until SucheBeginnen clears it.
					this.aktTermin = new Termin(this.user, (int)lvitem.Tag);
					Erinnerung.DialogManager.TerminEntfernen(this.aktTermin.ID);

					this.aktTermin.Erledigt = true;
					this.aktTermin.Save();
				}
			}
			// The reload shows the new done state and drops the selection-based aktTermin.
			this.SucheBeginnen();
		}

		/// <summary>
		/// A search runs each time the start date field is validated when it loses focus.
		/// </summary>
		private void dateVon_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.SucheBeginnen();		
		}

		/// <summary>
		/// InitializeComponent wires this handler to cbVerpassteTermine, so toggling the done
		/// filter reloads the list.
		/// </summary>
		private void cbKundenTermine_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		private void ucBenutzerPicker_AuswahlGeändert(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Every change to the text, including each keystroke, runs a new database query.
		/// </summary>
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Activating a row, for example by double-click, opens the edit dialog through Bearbeiten
		/// with all its checks.
		/// </summary>
		private void lvTermine_ItemActivate(object sender, System.EventArgs e)
		{
			this.Bearbeiten();
		}

		private void lvGeburtstage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void lvGeburtstage_ItemActivate(object sender, System.EventArgs e)
		{
		
		}
	}

}
