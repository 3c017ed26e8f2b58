/*
 * Edits shift models. A search panel lists the models, and the tab shows the header fields,
 * status, remark and a grid with one row per week and one column per weekday; each cell holds the
 * first letter of the shift calendar assigned to it. Selecting a list entry builds a SchichtModell
 * from the item's Tag, and MaskenLaden and ModellAufbauLoad fill the mask. Bearbeiten, Neu and
 * Kopieren switch into edit mode. Speichern copies the mask back to the model, turns the grid's
 * pending clicks into insert, update and delete lists on the model, then either saves it or, when
 * SchichtModellVerweisPruefung returns true, stores it through a renamed copy. The inserting flag
 * makes the list's selection handler ignore changes that the form's own code triggers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using CallaTia;

using Fenvito.Globalization;
using System.Text;
using Betriebskalender.Betriebskalender;


namespace Betriebskalender.SchichtModell
{

	public class SchichtModellFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Letter drawn into grid cells when the chosen shift calendar has ID 1, in place of that
		/// calendar's first letter.
		/// </summary>
		private const char standardSchichtBezeichnung = '0';

		private System.ComponentModel.IContainer components;
		private SchichtModell aktSchichtmodell;
		public bool Zugeordnet = false;
		/// <summary>
		/// True while code inserts, sorts or updates search-list items, so
		/// SchichtModellListView_SelectedIndexChanged returns at once instead of reloading the
		/// mask.
		/// </summary>
		private bool inserting = false;
		/// <summary>
		/// Form-level edit flag, separate from the base class's editiermodus: MaskenLaden also
		/// fills the mask on other tabs when it is set, and ModellAufbauLoad paints empty day cells
		/// white when it is set.
		/// </summary>
		private bool bearbeiten = false;
		/// <summary>
		/// Set when the week count shrinks; updateInsertDeleteVerteilen then also deletes every
		/// stored cell whose week lies beyond NumberOfRows.
		/// </summary>
		private bool bZeilenWurdeGeloescht = false;



		private SchichtModellSuchPanel schichtModellSuchPanel1;
		private int schichtModellIDBearbeiten = 0;
		private TabPage tabPageSchichtModell;
		private GroupBox gbSchichtModell;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoLabel label3;
		private FenvitoTextBox tbMatchCode;
		private FenvitoLabel label2;
		private FenvitoTextBox tbSchichtModellnummer;
		private FenvitoLabel label1;
		private FenvitoTabControl tabControl1;
		private GroupBox groupBox2;
		private FenvitoLabel label9;
		private FenvitoLabel laSchicht;
		private FenvitoNumericUpDown numUmfang;
		private FenvitoComboBox cbSchicht;
		private SchichtListView lvSchichtAufbau;
		private ColumnHeader chWoche;
		private ColumnHeader chMo;
		private ColumnHeader chDi;
		private ColumnHeader chMi;
		private ColumnHeader chDo;
		private ColumnHeader chFr;
		private ColumnHeader chSa;
		private ColumnHeader chSo;
		private GroupBox groupBox1;
		private FenvitoLabel label5;
		private FenvitoDatePicker dateLetzteAenderung;
		private FenvitoDatePicker dateAngelegtAm;
		private FenvitoLabel label8;
		private FenvitoLabel label7;
		private FenvitoLabel label6;
		private FenvitoRichTextBox rtbBemerkung;
		private FenvitoComboBox cobStatus;
		#region Mandatory Fields
		/// <summary>
		/// The base form works on the current model through this property, which is null when
		/// nothing is selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return this.aktSchichtmodell;
			}
		}
		#endregion
		#region Constructor
		public SchichtModellFormular(User user)
			: this(user, false)
		{
		}

		public SchichtModellFormular(bool suche)
			: this(User.Current, suche)
		{
		}

		/// <summary>
		/// Grid cells last read from storage for the current model, as SchichtWoche entries keyed
		/// by week number and weekday.
		/// </summary>
		ArrayList arrSchichtAufbauLoad = new ArrayList();

		/// <summary>
		/// Builds the controls before handing the embedding form to the grid and the panel and tab
		/// control to the base class. The status list is filled before the empty mask is loaded,
		/// and the change handlers are installed only after that load.
		/// </summary>
		public SchichtModellFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.IstKostenpflichtig, "3E")
		{
			this.user = User.Current;
			InitializeComponent();
			lvSchichtAufbau.SetEmbeddingForm(this);


			// Parameterübergabe Explorer-Baum an Basisklasse
			InitFenvitoBaseClass(schichtModellSuchPanel1,
				tabControl1,
				suche);


			schichtModellSuchPanel1.VorauswahlSetzen(null);

			this.HandBuchTyp = WindowsControlLibrary.HandBuchTyp.Planung;
			



			CbStatusAusfuellen();
			


			LeereMaskeLaden(tabControl1);
			this.UpdateButtons();
			Editiermodus(false);
			ChangedHandlerInstallieren(tabControl1);

			schichtModellSuchPanel1.SchichtModellListView.SelectedIndexChanged += SchichtModellListView_SelectedIndexChanged;
			schichtModellSuchPanel1.SchichtModellListView.ItemActivate += SchichtModellListView_ItemActivate;

			// In search mode with read permission the extend buttons are disabled and the tabs
			// hidden. The AddNew check that follows runs afterwards and can enable the buttons
			// again.
			if (suche && User.Current.RolePermission("3E", RoleAccess.Read))
			{
				buErweitern.Enabled = false;
				schichtModellSuchPanel1.buErweitern.Enabled = false;
				SetTabControlAnzeigen(false);
			}

			if (User.Current.RolePermission("3E", RoleAccess.AddNew))
			{
				this.buErweitern.Enabled = true;
				schichtModellSuchPanel1.buErweitern.Enabled = true;
			}

		}

		#endregion

		#region Window Designer generated code
		public SchichtModell GewaehlterSchichtModell
		{
			get
			{
				return aktSchichtmodell;
			}
		}

		/// <summary>
		/// Reloads only a stored, unmodified model that is not being edited, so switching tabs
		/// never overwrites unsaved input.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (aktSchichtmodell != null && !aktSchichtmodell.IsNew  && !aktSchichtmodell.Modified && !bearbeiten)
			{
				MaskenLaden();
			}
		}

		
		#endregion

		#region Events
		/// <summary>
		/// Ignores selections made by code, and stays on the current model when Speicherabfrage
		/// returns false. The old state is cleared first, then the model whose ID sits in the
		/// selected item's Tag is loaded; with no selection the form is left empty.
		/// </summary>
		private void SchichtModellListView_SelectedIndexChanged(object sender, EventArgs e)
		{

			if (inserting)
				return;


			if (Speicherabfrage() == false)
				return;



			//Update des Wochen von auf 1 damit es nicht auslösen 
			numUmfang.Value = 1;

			KeinSchichtModellAusgewaehlt();

			if (schichtModellSuchPanel1.SchichtModellListView.SelectedItems.Count > 0)
			{
				// The item's Tag holds the model ID, which the SchichtModell constructor receives.
				aktSchichtmodell = new SchichtModell((int)(schichtModellSuchPanel1.SchichtModellListView.Items[schichtModellSuchPanel1.SchichtModellListView.SelectedIndices[0]].Tag));
				MaskenLaden();
				cbSchichtAusfuellung(false);

			}

			else
			{
				KeinSchichtModellAusgewaehlt();
			}

			lvSchichtAufbau.MausClick = false;
			UpdateButtons();
		}

		/// <summary>
		/// Activating an item (for example by double-click) starts editing unless the form is
		/// already in edit mode.
		/// </summary>
		private void SchichtModellListView_ItemActivate(object sender, EventArgs e)
		{
			if (!this.editiermodus)
				Bearbeiten();



		}

		#endregion
		#region Maske laden, erstellen, Verwerfen

		/// <summary>
		/// Fills the fields only while the model tab is visible or the form is in edit mode. In
		/// edit mode it also refills the shift combo box with notifications on and makes sure the
		/// grid has at least one row to paint in.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktSchichtmodell != null)
			{
				if (tabControl1.SelectedTab == tabPageSchichtModell || bearbeiten)
				{
					tbBezeichnung.Text = aktSchichtmodell.Bezeichnung;
					tbSchichtModellnummer.Text = aktSchichtmodell.Nummer;
					tbMatchCode.Text = aktSchichtmodell.MatchCode;
					dateAngelegtAm.Value = aktSchichtmodell.AngelegtAm;
					dateLetzteAenderung.FenvitoValue = aktSchichtmodell.LetzteÄnderung;
					rtbBemerkung.Text = aktSchichtmodell.Bemerkung;
					numUmfang.Text = aktSchichtmodell.WoAnzahl.ToString();
					cobStatus.Text = aktSchichtmodell.Status.Bezeichnung;
                    lvSchichtAufbau.FullRowSelect = false;
                    
					this.ModellAufbauLoad();
					// Records the row count as loaded; numUmfang_ValueChanged lowers it when weeks
					// are removed, and updateInsertDeleteVerteilen deletes stored cells above it.
					aktSchichtmodell.NumberOfRows = lvSchichtAufbau.Items.Count;

					if (bearbeiten)
					{
						this.cbSchichtAusfuellung(true);
					}

				
					if (bearbeiten && lvSchichtAufbau.Items.Count == 0)
					{
						zeileHinzufuegen(1);
					}
				}
			}
			else
			{
				LeereMaskeLaden(tabControl1);
			}
		}
		
		/// <summary>
		/// Rebuilds the grid from storage: one row per week up to WoAnzahl and one column per
		/// weekday. Day columns are at indices 1 to 7 (Mo to So), so a stored woTag of 1 lands
		/// under Mo.
		/// </summary>
		private void ModellAufbauLoad()
		{
			lvSchichtAufbau.BackColor = Color.LightYellow;

			lvSchichtAufbau.Items.Clear();
			if (arrSchichtAufbauLoad != null)
			arrSchichtAufbauLoad.Clear();

		    arrSchichtAufbauLoad = aktSchichtmodell.ModellAufbauAfterLoad(aktSchichtmodell.ID);
				
            foreach (SchichtWoche sw in arrSchichtAufbauLoad)
            {
                // LetzteAusgefuellteZeile is only raised here, to the highest week number that has
                // a stored cell; for stored weeks 1 and 3 it becomes at least 3.
                if (sw.woNummer > aktSchichtmodell.LetzteAusgefuellteZeile)
                    aktSchichtmodell.LetzteAusgefuellteZeile = sw.woNummer;
            }
            
            
            
            

            ListViewItem item;

			for (int i = 1; i <= aktSchichtmodell.WoAnzahl; i++)
			{

				item = new ListViewItem(new string[lvSchichtAufbau.Columns.Count]);
				item.UseItemStyleForSubItems = false;


				foreach (ColumnHeader header in lvSchichtAufbau.Columns)
				{
                    foreach (SchichtWoche sw in arrSchichtAufbauLoad)
                    {
                        if (sw.woNummer == i && sw.woTag == header.Index)
                        {
                            item.SubItems[header.Index].BackColor = Color.PeachPuff;
                            // A stored cell shows the first letter of its shift name, or "-" when
                            // the name is null or empty, in the same way the combo box picks the
                            // grid's drawing letter.
                            item.SubItems[header.Index].Text = (sw.Bezeichnung != null && sw.Bezeichnung.Length > 0) ? sw.Bezeichnung[0].ToString() : "-";
                        }
                        else if (bearbeiten && header.Index != 0 && item.SubItems[header.Index].Text == "")
                        {
                            item.SubItems[header.Index].BackColor = Color.White;
                        }
                        
                    }
				}
			
                
                
                
               
                item.SubItems[chWoche.Index].Text = i.ToString();
				lvSchichtAufbau.Items.Add(item);

			}
			
		}

		
		
		/// <summary>
		/// Save and discard are enabled by a modified or new model, or by a grid in edit mode that
		/// has received a mouse click. The model with ID 1 can never be deleted, and an inactive
		/// model can't be edited, deleted or copied.
		/// </summary>
		protected override void UpdateButtons()
		{
			bool modifiziert = aktSchichtmodell != null && (aktSchichtmodell.Modified || aktSchichtmodell.IsNew || (lvSchichtAufbau.Bearbeiten && lvSchichtAufbau.MausClick));
			buVerwerfen.Enabled = modifiziert;
			buSpeichern.Enabled = modifiziert;

			buBearbeiten.Enabled = (aktSchichtmodell != null && !editiermodus);

			if (schichtModellSuchPanel1.SchichtModellListView.SelectedItems.Count > 0)
			{
				buLöschen.Enabled = (aktSchichtmodell != null && !aktSchichtmodell.IsNew && !editiermodus);
				buNeu.Enabled = (aktSchichtmodell != null);
				buKopieren.Enabled = (aktSchichtmodell != null && !editiermodus);
			}

			else
			{
				buBearbeiten.Enabled = false;
				buLöschen.Enabled = false;
				buNeu.Enabled = true;
				buKopieren.Enabled = false;
			}

			if (aktSchichtmodell != null && aktSchichtmodell.ID == 1)
				buLöschen.Enabled = false;


			if(aktSchichtmodell != null && !aktSchichtmodell.Aktiv)
			{
				buLöschen.Enabled = false;
				buBearbeiten.Enabled= false ;
				buKopieren.Enabled = false;
			}

			PrepareButtons(false);
		}

		/// <summary>
		/// Writes the current model's number, match code and name back into its list item, padding
		/// missing sub-items first so indices 1 and 2 exist, then sorts by number. The inserting
		/// flag keeps the sort from firing a reload.
		/// </summary>
		private void UpdateListView()
		{
			inserting = true;
			ListViewItem item = schichtModellSuchPanel1.SchichtModellListView.FindByTag(aktSchichtmodell.ID);
			if (item != null)
			{
				for (int i = item.SubItems.Count; i < schichtModellSuchPanel1.SchichtModellListView.Columns.Count; i++)
				{
					item.SubItems.Add("");
				}
				item.SubItems[0].Text = aktSchichtmodell.Nummer.ToString();
				item.SubItems[1].Text = aktSchichtmodell.MatchCode.ToString();
				item.SubItems[2].Text = aktSchichtmodell.Bezeichnung.ToString();

				schichtModellSuchPanel1.SchichtModellListView.SortBy(0, true);
			}

			inserting = false;
		}

		/// <summary>
		/// Refills the shift combo box without notifications and makes it editable only in edit
		/// mode.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus(editable);
			cbSchichtAusfuellung(false);
			if (editable)
				cbSchicht.Protected = false;
			else
				this.cbSchicht.Protected = true;
		}

		/// <summary>
		/// Copies the header fields and the week count back into the model; the creation date is
		/// stored without its time part.
		/// </summary>
		void DatenAusDialog()
		{
			aktSchichtmodell.Nummer = tbSchichtModellnummer.Text;
			aktSchichtmodell.Bezeichnung = tbBezeichnung.Text;
			aktSchichtmodell.MatchCode = tbMatchCode.Text;
			aktSchichtmodell.Bemerkung = rtbBemerkung.Text;
			aktSchichtmodell.WoAnzahl = (int)numUmfang.Value;
			aktSchichtmodell.Status = (Status)cobStatus.SelectedItem;
			aktSchichtmodell.AngelegtAm = dateAngelegtAm.FenvitoValue.Date;

		}

		#endregion

		#region Buttons
		
		/// <summary>
		/// Does nothing while an insert is running, when Speicherabfrage returns false or when the
		/// new button is disabled. Otherwise it clears the mask, creates a model and a list item
		/// for its ID, and opens an editable one-week grid with the first status (Aktiv)
		/// preselected.
		/// </summary>
		protected override void Neu()
		{
			if (inserting)
			{
				return;
			}

			if (Speicherabfrage() && this.buNeu.Enabled)
			{
				BearbeitenVerlassen(true);
				LeereMaskeLaden(tabControl1);
				Editiermodus(true);
				tbSchichtModellnummer.Focus();

				aktSchichtmodell = new SchichtModell();
				tbSchichtModellnummer.Text = aktSchichtmodell.Nummer;
				dateAngelegtAm.Value = aktSchichtmodell.AngelegtAm.Date;
				// Guards InsertNewItem so that selecting the new item does not run the selection
				// handler, which would discard the new model.
				inserting = true;
				ListViewItem item = new ListViewItem();
				item = schichtModellSuchPanel1.SchichtModellListView.InsertNewItem(aktSchichtmodell.ID);
				item.SubItems[0].Text = aktSchichtmodell.Nummer;
				inserting = false;
				dateAngelegtAm.Protected = false;
				dateLetzteAenderung.Protected = true;

				// Resets the week count to 1 before the grid is cleared and its single row added.
				numUmfang.Value = 1;
                lvSchichtAufbau.FullRowSelect = false;
				//Colorierung der Aufbautabelle am anfang 
				lvSchichtAufbau.BackColor = Color.LightYellow;
				// Emptying the mask leaves the grid: the last model's weeks go, the new one starts with one empty week.
				lvSchichtAufbau.Items.Clear();
				

				if (lvSchichtAufbau.Items.Count == 0)
				{
					zeileHinzufuegen(1);	
				}
               
				cbSchichtAusfuellung(true);
		    
				cobStatus.SelectedIndex = 0;
                lvSchichtAufbau.Bearbeiten = true;
                this.UpdateButtons();
			}
		}

		/// <summary>
		/// Status choices in fixed order; index 0 (Aktiv) is the default for new models.
		/// </summary>
		void CbStatusAusfuellen()
		{
			cobStatus.Items.Clear();
			cobStatus.Items.Add( Status.Aktiv);
			cobStatus.Items.Add(Status.Gesperrt);
			cobStatus.Items.Add(Status.Planung);

			cobStatus.SelectedIndex = 0;

		}


		/// <summary>
		/// Starts editing when a model is selected, not already in edit mode and active. Exceptions
		/// of type ApplicationException from the edit request are shown as notifications and leave
		/// the form as it was.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktSchichtmodell == null || aktSchichtmodell.Editiermodus || !aktSchichtmodell.Aktiv)
			{
				return;
			}

			// Eintrag kann bearbeitet werden?
			try
			{
				if (aktSchichtmodell.QueryEditmode())
				{
					MaskenLaden();
					schichtModellIDBearbeiten = aktSchichtmodell.ID;
				}

				bearbeiten = true;
				lvSchichtAufbau.Bearbeiten = true;
				Editiermodus(true);
				bZeilenWurdeGeloescht = false;

				// The base flag is held false while the mask is reloaded and set true again right
				// afterwards.
				editiermodus = false;
				MaskenLaden();
				editiermodus = true;

				dateAngelegtAm.Protected = true;
				dateLetzteAenderung.Protected = true;

				// The number of the model with ID 1 stays read-only, so the focus moves to the
				// match code instead.
				if (aktSchichtmodell.ID == 1)
				{
					tbSchichtModellnummer.Protected = true;
					tbMatchCode.Focus();
				}
				else
				{
					tbSchichtModellnummer.Protected = false;
					tbSchichtModellnummer.Focus();
				}

			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}

			this.UpdateButtons();
		}

		/// <summary>
		/// Validates all controls, copies the mask into the model, collects the grid's pending
		/// clicks and splits them against the stored cells, then asks about empty trailing weeks
		/// before saving. On a failed check or an ApplicationException the model stays in edit mode
		/// and false is returned.
		/// </summary>
		protected override bool Speichern()
		{
			// A copied model clears IsNew here, before the split further down is computed.
			if (aktSchichtmodell.CopyFlag)
			{
				aktSchichtmodell.IsNew = false;
			}

			if (ValidateAllControls(tabControl1))
			{
				try
				{
					DatenAusDialog();
					aktSchichtmodell.ModellAufbauAfterClick = modellAufbauAfterClick();
					
					if (aktSchichtmodell.IsNew)
					{
						arrSchichtAufbauLoad = null;
					}

					arrSchichtAufbauLoad = aktSchichtmodell.ModellAufbauAfterLoad(aktSchichtmodell.ID);
					
					updateInsertDeleteVerteilen(arrSchichtAufbauLoad, aktSchichtmodell.ModellAufbauAfterClick);
					
					LeereZeilenPruefung();
					
					
					// In this case the edited model is not saved in place: its change counter
					// rises, its name becomes the old name plus "." plus that counter (old name
					// "Früh", counter 2 becomes "Früh.3"), it is set inactive, and a copy with
					// AltesModellID pointing to it is inserted into the list and stored through
					// HistorySave.
					if (aktSchichtmodell.SchichtModellVerweisPruefung())
					{

						BearbeitenVerlassen(true);
						aktSchichtmodell.ChangeNr += 1;
						aktSchichtmodell.Bezeichnung = aktSchichtmodell.AlteBezeichnung + "." + aktSchichtmodell.ChangeNr.ToString();
						aktSchichtmodell.SetNichtActiv();
						aktSchichtmodell.AltesModellID = aktSchichtmodell.ID;
						aktSchichtmodell = aktSchichtmodell.Copy(aktSchichtmodell);

						inserting = true;
						ListViewItem item = new ListViewItem();
						item = schichtModellSuchPanel1.SchichtModellListView.InsertNewItem(aktSchichtmodell.ID);
						item.SubItems[0].Text = aktSchichtmodell.Nummer;
						MaskenLaden();
						inserting = false;
						aktSchichtmodell.HistorySave();
						aktSchichtmodell.SetModifiedFalse();
					}
					else
					{
						aktSchichtmodell.Save();
					}
					// After either path the pending-click flag is reset, buttons and list entry
					// refreshed and the grid rebuilt from storage.
					lvSchichtAufbau.MausClick = false;
					this.UpdateButtons();
					this.UpdateListView();
					this.ModellAufbauLoad();
					return true;
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
					return false;
				}
			}
			else
			{
				this.UpdateButtons();
				return false;
			}

			
		}


		/// <summary>
		/// Takes the week number of the last grid row with any non-empty day cell, since rows are
		/// read in order. If WoAnzahl exceeds it, the user is asked whether to keep the empty
		/// weeks; the default button is No, and No cuts WoAnzahl down to the last filled week.
		/// Example: 5 weeks with the last entry in week 3 gives 2 empty weeks, and No sets the
		/// count to 3.
		/// </summary>
		private void LeereZeilenPruefung()
		{
			int vorhandenWeek = 0;

			foreach (ListViewItem item in lvSchichtAufbau.Items)
			{
				foreach (ColumnHeader header in lvSchichtAufbau.Columns)
				{
					if (header.Index != 0)
						if (item.SubItems[header.Index].Text != "")
						{
							vorhandenWeek = int.Parse(item.SubItems[0].Text);
						}
				}
			}

			aktSchichtmodell.LetzteAusgefuellteZeile = vorhandenWeek;
			DialogResult result = DialogResult.None;
			string anzeige = "";
			int loescheZeilen = 0;
			
			loescheZeilen = aktSchichtmodell.WoAnzahl - aktSchichtmodell.LetzteAusgefuellteZeile;

			if (loescheZeilen > 0)
			{
				if (loescheZeilen == 1)
				{
					anzeige = "Es existiert eine nicht belegte Woche. Diese wird in den Planung als frei definiert.\nMöchten Sie diese Woche dem Modell hinzufügen?";
				}
				else
				{
					anzeige = "Es existieren " +loescheZeilen.ToString() +" nicht belegten Wochen. Diese werden in den Planung als frei definiert.\nMöchten Sie diese Wochen dem Modell hinzufügen?";
				}

				result = MessageBox.Show(this, anzeige, Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}

			
			if (result == DialogResult.No)
			{
				aktSchichtmodell.WoAnzahl = aktSchichtmodell.LetzteAusgefuellteZeile;
				numUmfang.Text = aktSchichtmodell.WoAnzahl.ToString();
			}






		}
		/// <summary>
		/// With a modified model in edit mode, its changes are rejected and the grid is rebuilt; a
		/// model that Reject leaves marked deleted is also removed from the list. In every case
		/// edit mode ends and the grid is reloaded without edit colouring, since bearbeiten is
		/// cleared first.
		/// </summary>
		protected override void Verwerfen()
		{
			// Verwerfen nur im Editiermodus möglich
			if (editiermodus && buVerwerfen.Enabled && aktSchichtmodell.Modified)
			{
				aktSchichtmodell.Reject();
				Editiermodus(false);
				lvSchichtAufbau.MausClick = false;
				lvSchichtAufbau.Bearbeiten = false;
				bearbeiten = false;
				ModellAufbauLoad();

				if (aktSchichtmodell.Deleted)
				{
					schichtModellSuchPanel1.SchichtModellListView.DeleteItem(aktSchichtmodell.ID);
				}

			}
			else
			{
				Editiermodus(false);
				lvSchichtAufbau.Bearbeiten = false;
				lvSchichtAufbau.MausClick = false;
				bearbeiten = false;
				ModellAufbauLoad();
			}
			this.UpdateButtons();
		}

		/// <summary>
		/// Asks before deleting, with No as default; on confirmation the model is deleted and the
		/// selected list item removed. An ApplicationException from the delete is shown in a
		/// message box and the item stays.
		/// </summary>
		protected override void Löschen()
		{
			if (!editiermodus && buLöschen.Enabled && schichtModellSuchPanel1.SchichtModellListView.SelectedItems.Count > 0)
			{
				DialogResult ergebnis = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (ergebnis == DialogResult.Yes)
				{
					try
					{

						aktSchichtmodell.Delete();
						schichtModellSuchPanel1.SchichtModellListView.DeleteItem(schichtModellSuchPanel1.SchichtModellListView.SelectedItems[0].Tag);
					}
					catch (ApplicationException ex)
					{

						MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					return;
				}

			}
			this.UpdateButtons();
		}

		/// <summary>
		/// After confirmation the copy gets its own list item and opens directly in edit mode.
		/// CopyFlag is set on the source model before Copy is called, and Speichern checks that
		/// flag on the model it holds.
		/// </summary>
		protected override void Kopieren()
		{
			if (schichtModellSuchPanel1.SchichtModellListView.SelectedItems.Count > 0)
			{
				DialogResult ergebnis = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell kopieren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (ergebnis == DialogResult.Yes)
				{
					tbSchichtModellnummer.Focus();
					aktSchichtmodell.CopyFlag = true;
					lvSchichtAufbau.Bearbeiten = true;
					BearbeitenVerlassen(true);
					aktSchichtmodell = aktSchichtmodell.Copy(aktSchichtmodell);
					inserting = true;
					ListViewItem item = new ListViewItem();
					item = schichtModellSuchPanel1.SchichtModellListView.InsertNewItem(aktSchichtmodell.ID);
					item.SubItems[0].Text = aktSchichtmodell.Nummer;
					bearbeiten = true;
					Editiermodus(true);
					aktSchichtmodell.QueryEditmode();
					MaskenLaden();
					inserting = false;
					UpdateButtons();
					UpdateListView();
					dateAngelegtAm.Protected = true;
					dateLetzteAenderung.Protected = true;
				}
			}
		}

		protected override void Schnelldrucken()
		{
		}


		#endregion

		#region Hilfsfunktionen

		/// <summary>
		/// Leaves edit mode, clears the mask unless pageflag is set, drops the current model and
		/// refreshes the buttons.
		/// </summary>
		void KeinSchichtModellAusgewaehlt()
		{
			BearbeitenVerlassen(true);
			if (!pageflag)
				LeereMaskeLaden(this);
			aktSchichtmodell = null;
			bearbeiten = false;
			lvSchichtAufbau.Bearbeiten = false;
			UpdateButtons();
		}

		#endregion

		#region Hintergrund-Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The grid's columns are Woche followed by Mo to So at indices 0 to 7,
		/// which both the loader and the click arrays rely on, and numUmfang has a minimum of 1, so
		/// a model always has at least one week.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchichtModellFormular));
			this.tabPageSchichtModell = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.laSchicht = new WindowsControlLibrary.FenvitoLabel();
			this.numUmfang = new WindowsControlLibrary.FenvitoNumericUpDown();
			this.cbSchicht = new WindowsControlLibrary.FenvitoComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.dateLetzteAenderung = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.rtbBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.gbSchichtModell = new System.Windows.Forms.GroupBox();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMatchCode = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSchichtModellnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.schichtModellSuchPanel1 = new global::Betriebskalender.SchichtModell.SchichtModellSuchPanel();
			this.lvSchichtAufbau = new global::Betriebskalender.SchichtModell.SchichtListView();
			this.chWoche = new System.Windows.Forms.ColumnHeader();
			this.chMo = new System.Windows.Forms.ColumnHeader();
			this.chDi = new System.Windows.Forms.ColumnHeader();
			this.chMi = new System.Windows.Forms.ColumnHeader();
			this.chDo = new System.Windows.Forms.ColumnHeader();
			this.chFr = new System.Windows.Forms.ColumnHeader();
			this.chSa = new System.Windows.Forms.ColumnHeader();
			this.chSo = new System.Windows.Forms.ColumnHeader();
			this.tabPageSchichtModell.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUmfang)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.gbSchichtModell.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(1002, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(256, 544);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(168, 544);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 544);
			// 
			// tabPageSchichtModell
			// 
			this.tabPageSchichtModell.Controls.Add(this.groupBox2);
			this.tabPageSchichtModell.Controls.Add(this.groupBox1);
			this.tabPageSchichtModell.Controls.Add(this.gbSchichtModell);
			this.tabPageSchichtModell.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tabPageSchichtModell.Location = new System.Drawing.Point(4, 24);
			this.tabPageSchichtModell.Name = "tabPageSchichtModell";
			this.tabPageSchichtModell.Size = new System.Drawing.Size(600, 492);
			this.tabPageSchichtModell.TabIndex = 0;
			this.tabPageSchichtModell.Text = "Schichtmodell";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.laSchicht);
			this.groupBox2.Controls.Add(this.numUmfang);
			this.groupBox2.Controls.Add(this.cbSchicht);
			this.groupBox2.Controls.Add(this.lvSchichtAufbau);
			this.groupBox2.Location = new System.Drawing.Point(4, 88);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 200);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Aufbau";
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label9.Location = new System.Drawing.Point(440, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 16);
			this.label9.TabIndex = 27;
			this.label9.Text = "Umfang:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSchicht
			// 
			this.laSchicht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.laSchicht.Location = new System.Drawing.Point(440, 140);
			this.laSchicht.Name = "laSchicht";
			this.laSchicht.Size = new System.Drawing.Size(120, 16);
			this.laSchicht.TabIndex = 26;
			this.laSchicht.Text = "Schicht:";
			this.laSchicht.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numUmfang
			// 
			this.numUmfang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numUmfang.Location = new System.Drawing.Point(448, 44);
			this.numUmfang.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numUmfang.Name = "numUmfang";
			this.numUmfang.Size = new System.Drawing.Size(88, 21);
			this.numUmfang.TabIndex = 5;
			this.numUmfang.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numUmfang.ValueChanged += new System.EventHandler(this.numUmfang_ValueChanged);
			// 
			// cbSchicht
			// 
			this.cbSchicht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSchicht.ItemHeight = 15;
			this.cbSchicht.Location = new System.Drawing.Point(448, 164);
			this.cbSchicht.Name = "cbSchicht";
			this.cbSchicht.Size = new System.Drawing.Size(136, 23);
			this.cbSchicht.TabIndex = 6;
			this.cbSchicht.ContentChanged += new System.EventHandler(this.cbSchicht_ContentChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.dateLetzteAenderung);
			this.groupBox1.Controls.Add(this.dateAngelegtAm);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.rtbBemerkung);
			this.groupBox1.Controls.Add(this.cobStatus);
			this.groupBox1.Location = new System.Drawing.Point(4, 288);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 200);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Historie";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "Status";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetzteAenderung
			// 
			this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 24);
			this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.Name = "dateLetzteAenderung";
			this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteAenderung.TabIndex = 9;
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(312, 24);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(86, 20);
			this.dateAngelegtAm.TabIndex = 8;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(416, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 23);
			this.label8.TabIndex = 13;
			this.label8.Text = "letzte Änd.";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(224, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 23);
			this.label7.TabIndex = 12;
			this.label7.Text = "Angelegt am";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 23);
			this.label6.TabIndex = 11;
			this.label6.Text = "Bemerkung";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbBemerkung
			// 
			this.rtbBemerkung.AcceptsTab = true;
			this.rtbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkung.HideSelection = false;
			this.rtbBemerkung.Location = new System.Drawing.Point(96, 56);
			this.rtbBemerkung.Name = "rtbBemerkung";
			this.rtbBemerkung.Protected = false;
			this.rtbBemerkung.Size = new System.Drawing.Size(488, 136);
			this.rtbBemerkung.TabIndex = 10;
			this.rtbBemerkung.TabStop = false;
			this.rtbBemerkung.Text = "";
			// 
			// cobStatus
			// 
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Location = new System.Drawing.Point(96, 24);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(112, 23);
			this.cobStatus.TabIndex = 7;
			// 
			// gbSchichtModell
			// 
			this.gbSchichtModell.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSchichtModell.Controls.Add(this.tbBezeichnung);
			this.gbSchichtModell.Controls.Add(this.label3);
			this.gbSchichtModell.Controls.Add(this.tbMatchCode);
			this.gbSchichtModell.Controls.Add(this.label2);
			this.gbSchichtModell.Controls.Add(this.tbSchichtModellnummer);
			this.gbSchichtModell.Controls.Add(this.label1);
			this.gbSchichtModell.Location = new System.Drawing.Point(4, 0);
			this.gbSchichtModell.Name = "gbSchichtModell";
			this.gbSchichtModell.Size = new System.Drawing.Size(592, 88);
			this.gbSchichtModell.TabIndex = 0;
			this.gbSchichtModell.TabStop = false;
			this.gbSchichtModell.Text = "Schichtmodell";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 56);
			this.tbBezeichnung.MaxLength = 100;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(488, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Bezeichnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMatchCode
			// 
			this.tbMatchCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchCode.Location = new System.Drawing.Point(360, 24);
			this.tbMatchCode.MaxLength = 100;
			this.tbMatchCode.Name = "tbMatchCode";
			this.tbMatchCode.Size = new System.Drawing.Size(224, 21);
			this.tbMatchCode.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(288, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Matchcode";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSchichtModellnummer
			// 
			this.tbSchichtModellnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSchichtModellnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSchichtModellnummer.Location = new System.Drawing.Point(96, 24);
			this.tbSchichtModellnummer.MaxLength = 100;
			this.tbSchichtModellnummer.Name = "tbSchichtModellnummer";
			this.tbSchichtModellnummer.Size = new System.Drawing.Size(176, 21);
			this.tbSchichtModellnummer.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("f2826451-4302-4689-9139-10b7cf3d396e");
			this.tabControl1.Controls.Add(this.tabPageSchichtModell);
			this.tabControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tabControl1.ItemSize = new System.Drawing.Size(90, 20);
			this.tabControl1.Location = new System.Drawing.Point(392, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(608, 520);
			this.tabControl1.TabIndex = 47;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// schichtModellSuchPanel1
			// 
			this.schichtModellSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.schichtModellSuchPanel1.AutomatischeSuche = true;
			this.schichtModellSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.schichtModellSuchPanel1.Name = "schichtModellSuchPanel1";
			this.schichtModellSuchPanel1.ProtectedSperre = true;
			this.schichtModellSuchPanel1.Size = new System.Drawing.Size(384, 488);
			this.schichtModellSuchPanel1.SucheBeimStart = true;
			this.schichtModellSuchPanel1.TabIndex = 1;
			// 
			// lvSchichtAufbau
			// 
			this.lvSchichtAufbau.AktSchichtID = 0;
			this.lvSchichtAufbau.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.lvSchichtAufbau.AllowColumnReorder = true;
			this.lvSchichtAufbau.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvSchichtAufbau.ArraySchichtID = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
			this.lvSchichtAufbau.BackColor = System.Drawing.SystemColors.Window;
			this.lvSchichtAufbau.Bearbeiten = true;
			this.lvSchichtAufbau.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWoche,
            this.chMo,
            this.chDi,
            this.chMi,
            this.chDo,
            this.chFr,
            this.chSa,
            this.chSo});
			this.lvSchichtAufbau.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSchichtAufbau.FullRowSelect = true;
			this.lvSchichtAufbau.GridLines = true;
			this.lvSchichtAufbau.HideSelection = false;
			this.lvSchichtAufbau.Location = new System.Drawing.Point(96, 20);
			this.lvSchichtAufbau.MausClick = false;
			this.lvSchichtAufbau.Name = "lvSchichtAufbau";
			this.lvSchichtAufbau.Protected = false;
			this.lvSchichtAufbau.SchichtArbeitstage = new bool[] {
        false,
        false,
        false,
        false,
        false,
        false,
        false};
			this.lvSchichtAufbau.SchichtBezeichnung = ((char)(0));
			this.lvSchichtAufbau.Size = new System.Drawing.Size(336, 168);
			this.lvSchichtAufbau.TabIndex = 4;
			this.lvSchichtAufbau.UseCompatibleStateImageBehavior = false;
			this.lvSchichtAufbau.View = System.Windows.Forms.View.Details;
			// 
			// chWoche
			// 
			this.chWoche.Text = "Woche";
			this.chWoche.Width = 50;
			// 
			// chMo
			// 
			this.chMo.Text = "Mo";
			this.chMo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chMo.Width = 40;
			// 
			// chDi
			// 
			this.chDi.Text = "Di";
			this.chDi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDi.Width = 40;
			// 
			// chMi
			// 
			this.chMi.Text = "Mi";
			this.chMi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chMi.Width = 40;
			// 
			// chDo
			// 
			this.chDo.Text = "Do";
			this.chDo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDo.Width = 40;
			// 
			// chFr
			// 
			this.chFr.Text = "Fr";
			this.chFr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chFr.Width = 40;
			// 
			// chSa
			// 
			this.chSa.Text = "Sa";
			this.chSa.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chSa.Width = 40;
			// 
			// chSo
			// 
			this.chSo.Text = "So";
			this.chSo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chSo.Width = 40;
			// 
			// SchichtModellFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1002, 573);
			this.Controls.Add(this.schichtModellSuchPanel1);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SchichtModellFormular";
			this.Text = "Schichtmodelle";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.schichtModellSuchPanel1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabPageSchichtModell.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numUmfang)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.gbSchichtModell.ResumeLayout(false);
			this.gbSchichtModell.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Brings the row count in line with the spin box unless it is protected. Example: 2 rows
		/// and a value of 5 give a step of 3, so rows 3 to 5 are added; 3 rows and a value of 1
		/// give a step of -2, so two rows are removed. A step of zero takes the removal branch too,
		/// removing nothing but still setting bZeilenWurdeGeloescht.
		/// </summary>
		private void numUmfang_ValueChanged(object sender, EventArgs e)
		{
			if (numUmfang.Protected)
				return;

			int step = (int)numUmfang.Value - lvSchichtAufbau.Items.Count;
			if (step > 0)
			{
				zeileHinzufuegen(step);
			}
			else
			{
				zeileLoeschen(Math.Abs(step));
				bZeilenWurdeGeloescht = true;
			    // NumberOfRows only ever goes down here, so on save the stored cells of removed
			    // weeks are deleted.
			    if (aktSchichtmodell.NumberOfRows > lvSchichtAufbau.Items.Count)
			        aktSchichtmodell.NumberOfRows = lvSchichtAufbau.Items.Count;
			}
		}

		/// <summary>
		/// Appends rows with a yellow week cell and white day cells. With several rows they are
		/// numbered on from the current count (2 rows plus 3 gives 3, 4, 5); a single row takes its
		/// number from numUmfang's value, which matches count + 1 when called from the value
		/// handler.
		/// </summary>
		private void zeileHinzufuegen(int step)
		{
			int number = 1;
			int numberWoche = lvSchichtAufbau.Items.Count + 1;

			for (int i = number; i <= step; i++)
			{
				ListViewItem item = new ListViewItem(new string[lvSchichtAufbau.Columns.Count]);
				item.UseItemStyleForSubItems = false;

				item.SubItems[chWoche.Index].BackColor = Color.LightYellow;
				if (step > 1)
				{
					item.SubItems[chWoche.Index].Text = numberWoche++.ToString();
				}
				else
					item.SubItems[chWoche.Index].Text = numUmfang.Value.ToString();


				item.SubItems[chMo.Index].BackColor = Color.White;
				item.SubItems[chDi.Index].BackColor = Color.White;
				item.SubItems[chMi.Index].BackColor = Color.White;
				item.SubItems[chDo.Index].BackColor = Color.White;
				item.SubItems[chFr.Index].BackColor = Color.White;
				item.SubItems[chSa.Index].BackColor = Color.White;
				item.SubItems[chSo.Index].BackColor = Color.White;

				lvSchichtAufbau.Items.Add(item);



			}

		}

		/// <summary>
		/// Removes the row at index numUmfang.Value once per step; each removal shifts the later
		/// rows down. Example: 5 rows and a value of 3 give two removals at index 3, dropping weeks
		/// 4 and 5.
		/// </summary>
		private void zeileLoeschen(int step)
		{
			for (int i = 1; i <= step; i++)
			{
				ListViewItem item = new ListViewItem(new string[lvSchichtAufbau.Columns.Count]);

				item.UseItemStyleForSubItems = false;

				if (numUmfang.Value >= 1)
				{
					lvSchichtAufbau.Items.RemoveAt((int)numUmfang.Value);

				}
			}
		}

		/// <summary>
		/// Rebuilds the shift combo box from CbSchichtLaden, giving each entry its ID, name and
		/// seven workday flags read from the columns "1_Arbeitstag" to "7_Arbeitstag". An empty
		/// table leaves the box empty and notifies only when verbose is set. A new model, or a list
		/// with a single entry, selects index 0; otherwise index 1 is selected.
		/// </summary>
		private void cbSchichtAusfuellung(bool verbose)
		{

			if (aktSchichtmodell != null)
			{

				FenvitoDataTable table = aktSchichtmodell.CbSchichtLaden();
				cbSchicht.Items.Clear();
				if (table.RowCount == 0)
				{
					if (verbose)
					FenvitoEvents.Notification(Sprachtools.Translate("Legen Sie bitte zuerst eine Schichtmodell an!"));

					return;
				}
				else
				{
					foreach (FenvitoDataRow row in table)
					{

						Betriebskalendar cbS = new Betriebskalendar(true);
						cbS.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
						cbS.Bezeichnung = row.GetString("aBezeichnung");

						for (int i = 0; i < 7; i++)
						{
							if(row.GetBoolean((i + 1) + "_Arbeitstag"))
							{
								cbS.ArbeitstageCheckboxes[i] = true;
							}
							else
							{
								cbS.ArbeitstageCheckboxes[i] = false;
							}
						}
						cbSchicht.Items.Add(cbS);
						cbSchicht.DisplayMember = "Bezeichnung";
					}
				}

				if (cbSchicht.Items.Count == 1 || aktSchichtmodell.IsNew)
					cbSchicht.SelectedIndex = 0;
				else
					cbSchicht.SelectedIndex = 1;

			}
		}

		/// <summary>
		/// Sets the letter, shift ID and workday flags the grid uses for the cells clicked next.
		/// With no selection the user is notified and the grid keeps its previous values.
		/// </summary>
		private void cbSchicht_ContentChanged(object sender, EventArgs e)
		{

			Betriebskalendar bk = (Betriebskalendar)cbSchicht.SelectedItem;
			if (bk == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Legen Sie bitte zuerst eine Schichtplanung an!"));
				return;
			}
			if (bk.ID == 1)
			{

				this.lvSchichtAufbau.SchichtBezeichnung = standardSchichtBezeichnung;
			}
			else if (bk.Bezeichnung != null && bk.Bezeichnung.Length > 0)
			{
				this.lvSchichtAufbau.SchichtBezeichnung = bk.Bezeichnung[0]; // immer der erste Buchstabe!
			}
			else
			{
				this.lvSchichtAufbau.SchichtBezeichnung = '-';
			}
			this.lvSchichtAufbau.AktSchichtID = bk.BetriebskalenderID;
			this.lvSchichtAufbau.SchichtArbeitstage = bk.ArbeitstageCheckboxes;
		}

		/// <summary>
		/// Refreshes the buttons and then marks the current model modified, which requires a
		/// current model.
		/// </summary>
		internal void SetSchichtmodellModified()
		{
			this.UpdateButtons();
			aktSchichtmodell.SetModified();
		}

		/// <summary>
		/// Each grid row's Tag is taken as that week's pending click data and then cleared, so the
		/// next save starts with no pending clicks. Rows never clicked yield null entries, which
		/// updateInsertDeleteVerteilen skips.
		/// </summary>
		private ArrayList modellAufbauAfterClick()
		{
			ArrayList arrayReturn = new ArrayList();
			arrayReturn.Clear();
			foreach (ListViewItem item in lvSchichtAufbau.AktSchichtListView.Items)
			{
				arrayReturn.Add(item.Tag);
				item.Tag = null;
			}
			return arrayReturn;
		}

		/// <summary>
		/// Each entry of arrClick is an int array with one value per weekday, Mo first: 0 means
		/// untouched, -1 means cleared and a positive value is a shift ID. With no stored cells,
		/// positive values go to ArrInsert and -1 values to ArrDelete. Otherwise a value whose week
		/// and day match a stored cell goes to update (or to delete when it is -1), a positive
		/// value with no matching stored cell goes to insert, and a -1 with no stored cell is
		/// dropped.
		/// </summary>
		private void updateInsertDeleteVerteilen(ArrayList arrLoad, ArrayList arrClick)
		{
			ArrayList arrUpdate = new ArrayList();
			ArrayList arrInsert = new ArrayList();
			ArrayList arrDelete = new ArrayList();
			int woNummerSonders = 0;
			int woTagSonders = 0;
			int idSonders = 0;
			int[] array = new int[7];

			if (arrLoad == null || arrLoad.Count == 0)
			{
				aktSchichtmodell.ArrInsert.Clear();
				aktSchichtmodell.ArrDelete.Clear();

				for (int numberClick = 0; numberClick < arrClick.Count; numberClick++)
				{
                    if (arrClick[numberClick] != null)
                    {
                        array = ((int[])(arrClick[numberClick]));
                        int tagClick = 1;
                        foreach (int id in array)
                        {
                            if (id > 0)
                            {
                                SchichtWoche swClick = new SchichtWoche();
                                // Click entries are indexed from 0 while week numbers start at 1,
                                // hence the + 1; tagClick runs from 1 for Mo to 7 for So.
                                swClick.woNummer = numberClick + 1;
                                swClick.woTag = tagClick;
                                swClick.schichtID = id;
                                swClick.SchichtModellID = aktSchichtmodell.ID;
                                aktSchichtmodell.ArrInsert.Add(swClick);
                            }

                            if (id == -1)
                            {
                                SchichtWoche swClickDelete = new SchichtWoche();
                                swClickDelete.woNummer = numberClick + 1;
                                swClickDelete.woTag = tagClick;
                                swClickDelete.schichtID = id;
                                swClickDelete.SchichtModellID = aktSchichtmodell.ID;
                                aktSchichtmodell.ArrDelete.Add(swClickDelete);
                            }

                            tagClick++;
                        }
                    }
				}

				return;
			}

			for (int numberClick = 0; numberClick < arrClick.Count; numberClick++)
			{
                if (arrClick[numberClick] != null)
                {
                    array = ((int[])(arrClick[numberClick]));
                    int tagClick = 1;
                    foreach (int id in array)
                    {
                        bool okInsert = false;
                        bool okDelete = false;
                        bool okEquals = false;
                        if (id != 0)
                        {
                            foreach (SchichtWoche swLoad in arrLoad)
                            {
                                if ((okInsert == true && okDelete == true) == false)
                                {
                                    if (swLoad.woNummer == numberClick + 1 && swLoad.woTag == tagClick)
                                    {
                                        SchichtWoche swClick = new SchichtWoche();
                                        swClick.woNummer = numberClick + 1;
                                        swClick.woTag = tagClick;
                                        swClick.schichtID = id;
                                        swClick.SchichtModellID = aktSchichtmodell.ID;
                                        if (id == -1)
                                        {
                                            arrDelete.Add(swClick);
                                            okDelete = true;
                                        }
                                        else
                                        {
                                            arrUpdate.Add(swClick);
                                            okInsert = true;
                                        }
                                    }
                                }

                                // While no match has been found, every non-matching stored cell
                                // keeps okEquals true through continue; a match sets okInsert or
                                // okDelete, after which okEquals is reset, so an insert is made
                                // only when no stored cell matches.
                                if (okInsert == false && okDelete == false && id > 0)
                                {
                                    if (swLoad.woNummer == numberClick + 1 && swLoad.woTag == tagClick)
                                    {
                                        okEquals = false;
                                    }
                                    else
                                    {
                                        woNummerSonders = numberClick + 1;
                                        woTagSonders = tagClick;
                                        idSonders = aktSchichtmodell.ID;
                                        okEquals = true;
                                        continue;
                                    }
                                }
                                okEquals = false;
                            }

                            if (okEquals == true)
                            {
                                SchichtWoche swClick = new SchichtWoche();
                                swClick.woNummer = woNummerSonders;
                                swClick.woTag = woTagSonders;
                                swClick.schichtID = id;
                                swClick.SchichtModellID = idSonders;
                                arrInsert.Add(swClick);
                            }
                        }

                        tagClick++;
                    }
                }
			}

			// After weeks were removed, every stored cell beyond the row count also goes to the
			// delete list, alongside cells cleared by click.
			if (bZeilenWurdeGeloescht == true)
			{
				foreach (SchichtWoche sw in arrLoad)
				{
					if (sw.woNummer > aktSchichtmodell.NumberOfRows)
						arrDelete.Add(sw);
				}
			}

			aktSchichtmodell.ArrInsert = arrInsert;
			aktSchichtmodell.ArrUpdate = arrUpdate;
			aktSchichtmodell.ArrDelete = arrDelete;
		}


	}
}
