/*
 * Shows a searchable list of Prüfmittel records beside a one-tab edit mask. Selecting a list item
 * loads that record by the ID in the item's Tag into aktPrüfmittel, and MaskenLaden fills the
 * controls from it. Bearbeiten asks the record for edit mode and unlocks the tab. Edits in the
 * watched controls flag the record as modified. Speichern validates, copies the controls back
 * through DatenAusDialog, saves and reloads. The type combo decides whether the article picker or
 * the resource picker is shown, and RessourcenID is stored and read according to that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtikelModul;
using Benutzerverwaltung;
using PPS;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using CallaTia;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Edit form for one Prüfmittel: a search list on the left, a detail tab on the right.
	/// aktPrüfmittel is the record shown; null means the mask is empty and only Neu is useful.
	/// </summary>
	public class PrüfmittelFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Replaced on each list selection, set to a fresh object by Neu, and set to null after a
		/// successful delete or when the selection is emptied.
		/// </summary>
		private Prüfmittel aktPrüfmittel;

		/// <summary>
		/// Only ucPrüfplan_Validating reads this flag, and it is true only while the constructor
		/// runs.
		/// </summary>
		private bool isLoading;

		private TabPage tabPage1;

		private FocusableGroupBox gbPrüfplanung;

		private FocusableGroupBox gbKurztext;

		private MehrsprachenTextTab tabSprachenKurztext;

		private FocusableGroupBox gbStammdaten;

		private FenvitoDatePicker zdpGeaendertAm;

		private FenvitoLabel fenvitoLabel8;

		private FenvitoTextBox tbZeichnungsNummer;

		private FenvitoLabel fenvitoLabel7;

		private RessourcenPicker ucRessource;

		private ArtikelPicker ucArtikel;

		private FenvitoLabel fenvitoLabel5;

		private FenvitoComboBox cobTyp;

		private FenvitoDatePicker zdpAngelegtAm;

		private FenvitoLabel fenvitoLabel6;

		private FenvitoTextBox tbBezeichnung;

		private FenvitoTextBox tbNummer;

		private FenvitoLabel fenvitoLabel2;

		private FenvitoLabel fenvitoLabel3;

		private FenvitoLabel fenvitoLabel4;

		private FenvitoTabControl tcPrüfmittel;

		private PrüfplanPicker ucPrüfplan;

		private FenvitoLabel fenvitoLabel9;

		/// <summary>
		/// Set to true once validation passes in Speichern, and set back to false on every return
		/// from that method.
		/// </summary>
		private bool speichert;

		private PrüfmittelSuchPanel ucPrüfmittelListe;

		private IContainer components;

		/// <summary>
		/// Hands the current record to the base form, so base actions work on whatever
		/// aktPrüfmittel holds at the time, including null.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return aktPrüfmittel;
			}
		}

		/// <summary>
		/// Read-only access to the record currently shown; it is null when the mask is empty.
		/// </summary>
		public Prüfmittel AktPrüfmittel
		{
			get
			{
				return aktPrüfmittel;
			}
		}

		public PrüfmittelFormular(bool dialog)
			: base((LizenzTyp)16318529, "")
		{
			// isLoading stays true until the constructor ends so ucPrüfplan_Validating does not
			// write into aktPrüfmittel while it is still null.
			isLoading = true;
			InitializeComponent();
			Init();
			// The dialog flag changes only the visibility of the three dialog buttons and the
			// height of the list. Everything else behaves the same in both modes.
			if (dialog)
			{
				buOK.Visible = true;
				buAbbrechen.Visible = true;
				buErweitern.Visible = true;
				// In dialog mode the list is shortened by 29 pixels to leave room for the OK,
				// Cancel and Erweitern buttons anchored below it.
				ucPrüfmittelListe.Size = new Size(ucPrüfmittelListe.Size.Width, ucPrüfmittelListe.Size.Height - 29);
			}
			else
			{
				buAbbrechen.Visible = false;
				buOK.Visible = false;
				buErweitern.Visible = false;
			}
			isLoading = false;
		}

		/// <summary>
		/// Order matters here: the base setup comes first, then the initial search, then the list
		/// event wiring, the default type, the change handlers, and finally locking the tab.
		/// </summary>
		private void Init()
		{
			InitFenvitoBaseClass(ucPrüfmittelListe, tcPrüfmittel, false);
			// The combo holds enum names as strings, so every later read and write of SelectedItem
			// must compare against ToString() of a PrüfmittelTyp value.
			cobTyp.Items.AddRange(Enum.GetNames(typeof(PrüfmittelTyp)));
			// Assigning the enum value here selects nothing, because the items are strings; the
			// string assignment further down is what actually selects Artikel.
			cobTyp.SelectedItem = PrüfmittelTyp.Artikel;
			buÄnderungen.Visible = true;
			ucPrüfmittelListe.VorauswahlSetzen(null);
			ucPrüfmittelListe.SucheBeginnen();
			ucPrüfmittelListe.SuchfeldFokussieren();
			// Handlers are attached after SucheBeginnen, so results of the initial search do not
			// run the selection logic here.
			ucPrüfmittelListe.ActiveListView.ItemActivate += PrüfmittelListView_ItemActivate;
			ucPrüfmittelListe.ActiveListView.SelectedIndexChanged += PrüfmittelListView_SelectedIndexChanged;
			cobTyp.SelectedItem = PrüfmittelTyp.Artikel.ToString();
			// With Artikel selected, the empty mask shows ucArtikel and hides ucRessource.
			UpdateRessPicker();
			// Change handlers are attached only after the combo and the pickers are prepared. Even
			// so, ModifiedHandler would do nothing here, because aktPrüfmittel is still null.
			SetModifiedHandler();
			SetEditable(tcPrüfmittel, false);
			UpdateButtons();
		}

		/// <summary>
		/// Empty override: the change overview does nothing on this form.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
		}

		/// <summary>
		/// Empty override: the change history does nothing on this form.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
		}

		/// <summary>
		/// Subscribes exactly these six controls. cobTyp and the Kurztext tab are not among them.
		/// Every call must be balanced by ResetModifiedHandler, or the handler ends up attached
		/// twice.
		/// </summary>
		private void SetModifiedHandler()
		{
			tbNummer.ContentChanged += ModifiedHandler;
			tbBezeichnung.ContentChanged += ModifiedHandler;
			tbZeichnungsNummer.ContentChanged += ModifiedHandler;
			ucArtikel.ContentChanged += ModifiedHandler;
			ucRessource.ContentChanged += ModifiedHandler;
			ucPrüfplan.ContentChanged += ModifiedHandler;
		}

		/// <summary>
		/// Mirror of SetModifiedHandler. OnClosing uses it to detach the handlers while the base
		/// close logic runs.
		/// </summary>
		private void ResetModifiedHandler()
		{
			tbNummer.ContentChanged -= ModifiedHandler;
			tbBezeichnung.ContentChanged -= ModifiedHandler;
			tbZeichnungsNummer.ContentChanged -= ModifiedHandler;
			ucArtikel.ContentChanged -= ModifiedHandler;
			ucRessource.ContentChanged -= ModifiedHandler;
			ucPrüfplan.ContentChanged -= ModifiedHandler;
		}

		/// <summary>
		/// Marks the record modified only once; later edits skip UpdateButtons until a save or
		/// reload clears Modified.
		/// </summary>
		private void ModifiedHandler(object sender, EventArgs args)
		{
			if (aktPrüfmittel != null && !aktPrüfmittel.Modified)
			{
				aktPrüfmittel.SetModified();
				UpdateButtons();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Detach the change handlers before the base close logic so that clearing controls
			// during closing does not flag the record as modified.
			ResetModifiedHandler();
			base.OnClosing(e);
			// If the base logic cancelled the close, the handlers are attached again so the form,
			// which stays open, keeps tracking edits.
			if (e.Cancel)
			{
				SetModifiedHandler();
			}
		}

		/// <summary>
		/// Chooses which picker is shown for the selected type. Artikel shows ucArtikel; every
		/// other type shows ucRessource. The resource picker first takes the other fields'
		/// protection; Manuell then protects it and leaves its Typ unchanged.
		/// </summary>
		private void UpdateRessPicker()
		{
			// When no type is selected, both pickers keep their current visibility and protection.
			if (cobTyp.SelectedItem != null)
			{
				ucRessource.Protected = tbBezeichnung.Protected;
				if (cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Maschine.ToString())
				{
					ucRessource.Typ = StrukturTyp.Maschinengruppe;
				}
				else if (cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Werkzeug.ToString())
				{
					ucRessource.Typ = StrukturTyp.Werkzeug;
				}
				else if (cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Manuell.ToString())
				{
					ucRessource.Protected = true;
				}
				bool visible = cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Artikel.ToString();
				ucArtikel.Visible = visible;
				ucRessource.Visible = !visible;
			}
		}

		/// <summary>
		/// Empty override: discarding changes does nothing here, even though buVerwerfen is enabled
		/// together with buSpeichern.
		/// </summary>
		protected override void Verwerfen()
		{
		}

		protected override void UpdateButtons()
		{
			// Without a current record every action except Neu stays disabled; Bearbeiten is also
			// off while already in edit mode.
			bool datensatzGewählt = aktPrüfmittel != null;
			buBearbeiten.Enabled = (datensatzGewählt && !editiermodus);
			// Example: a record that was just loaded and is not being edited gets Bearbeiten and
			// Löschen enabled, and Speichern and Verwerfen disabled.
			buSpeichern.Enabled = (datensatzGewählt && aktPrüfmittel.Modified);
			buVerwerfen.Enabled = buSpeichern.Enabled;
			buLöschen.Enabled = datensatzGewählt;
		}

		protected override void Neu()
		{
			// No QueryEditmode call is made for a new object; the tab is unlocked directly.
			aktPrüfmittel = new Prüfmittel();
			SetEditable(tcPrüfmittel, true);
			zdpAngelegtAm.Protected = true;
			zdpGeaendertAm.Protected = true;
			// Nummer comes from the new object, so any default it assigns shows in the mask
			// instead of an empty box.
			tbNummer.Text = aktPrüfmittel.Nummer;
			tbBezeichnung.Text = Sprachtools.Translate("Neues Prüfmittel");
			// If the selection actually changes, this raises cobTyp_SelectedIndexChanged, which
			// switches to the article picker.
			cobTyp.SelectedItem = PrüfmittelTyp.Artikel.ToString();
			UpdateButtons();
		}

		protected override void Bearbeiten()
		{
			try
			{
				// QueryEditmode may throw; if it does, the mask stays read-only and only the
				// message is shown.
				aktPrüfmittel.QueryEditmode();
				SetEditable(tcPrüfmittel, true);
				zdpAngelegtAm.Protected = true;
				zdpGeaendertAm.Protected = true;
				// Runs after SetEditable, so the resource picker copies the protection state that
				// SetEditable has just given tbBezeichnung.
				UpdateRessPicker();
				UpdateButtons();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		protected override void Löschen()
		{
			// Nothing happens when there is no record or when the user answers No.
			if (aktPrüfmittel != null && MessageBox.Show(Sprachtools.Translate("Wollen Sie Prüfmittel \"" + aktPrüfmittel.Bezeichnung + "\" wirklich löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// IsInVerwendung fills this with string arrays of at least three entries, which
				// are listed as "* name (a - b)" when deletion is refused.
				IList list = new List<string[]>();
				if (!aktPrüfmittel.IsInVerwendung(ref list))
				{
					// After a successful delete, the reference is dropped and the list is cleared
					// and searched again, so the removed entry no longer appears.
					aktPrüfmittel.Delete();
					aktPrüfmittel = null;
					ucPrüfmittelListe.ActiveListView.Items.Clear();
					ucPrüfmittelListe.SucheBeginnen();
				}
				else
				{
					string text = "";
					foreach (string[] item in list)
					{
						text = text + Sprachtools.Translate("* {0} ({1} - {2})\r\n", item[0], item[1], item[2]);
					}
					// The collected lines follow the translated heading in one modal window, which
					// is disposed once it closes.
					EventLogWindow eventLogWindow = new EventLogWindow(Sprachtools.Translate("Das Prüfmittel kann nicht gelöscht werden, da es noch verwendet wird!\r\n\r\n") + text, Sprachtools.Translate("Löschen"));
					eventLogWindow.ShowDialog();
					eventLogWindow.Dispose();
				}
				// The mask is cleared after either outcome; when deletion is refused aktPrüfmittel
				// is kept, so the buttons still refer to it.
				LeereMaskeLaden(tcPrüfmittel);
			}
		}

		/// <summary>
		/// Dereferences aktPrüfmittel without a check, so callers must set it to a non-null record
		/// first.
		/// </summary>
		protected override void MaskenLaden()
		{
			tbNummer.Text = aktPrüfmittel.Nummer;
			tbBezeichnung.Text = aktPrüfmittel.Bezeichnung;
			tbZeichnungsNummer.Text = aktPrüfmittel.Zeichnungsnummer;
			// The type is selected by its name to match the string items added in Init. If the
			// value differs from the current one, this raises cobTyp_SelectedIndexChanged.
			cobTyp.SelectedItem = aktPrüfmittel.Typ.ToString();
			zdpAngelegtAm.Value = aktPrüfmittel.AngelegtAm;
			zdpGeaendertAm.Value = aktPrüfmittel.GeändertAm;
			// A PrüfplanID of 0 means no plan; the picker keeps whatever it held, which the
			// selection handler resets to null beforehand.
			if (aktPrüfmittel.PrüfplanID != 0)
			{
				ucPrüfplan.Prüfplan = new Prüfplan(aktPrüfmittel.PrüfplanID);
			}
			// RessourcenID is read against the type: it is an article ID for Artikel and a machine
			// or tool ID otherwise. Manuell loads nothing.
			if (aktPrüfmittel.RessourcenID > 0)
			{
				if (aktPrüfmittel.Typ == PrüfmittelTyp.Artikel)
				{
					ucArtikel.Artikel = Artikel.Load(aktPrüfmittel.RessourcenID);
				}
				else if (aktPrüfmittel.Typ == PrüfmittelTyp.Maschine)
				{
					ucRessource.Ressource = new Maschine(aktPrüfmittel.RessourcenID);
				}
				else if (aktPrüfmittel.Typ == PrüfmittelTyp.Werkzeug)
				{
					ucRessource.Ressource = new Werkzeug(aktPrüfmittel.RessourcenID);
				}
			}
			// Runs last so the picker visibility matches the loaded type, even when the combo
			// selection did not change and no event fired.
			UpdateRessPicker();
		}

		/// <summary>
		/// Copies the mask back into aktPrüfmittel. In this class it is called only from Speichern,
		/// after validation has passed.
		/// </summary>
		private void DatenAusDialog()
		{
			aktPrüfmittel.Nummer = tbNummer.Text;
			aktPrüfmittel.Bezeichnung = tbBezeichnung.Text;
			aktPrüfmittel.Zeichnungsnummer = tbZeichnungsNummer.Text;
			if (cobTyp.SelectedItem != null)
			{
				// The item text is parsed back into the enum, so the combo must only contain names
				// from PrüfmittelTyp.
				aktPrüfmittel.Typ = (PrüfmittelTyp)Enum.Parse(typeof(PrüfmittelTyp), cobTyp.SelectedItem.ToString());
			}
			// Example: type Werkzeug with a picked tool of ID 42 stores RessourcenID 42, and an
			// empty picker stores 0. Manuell always stores 0.
			if (aktPrüfmittel.Typ == PrüfmittelTyp.Artikel)
			{
				if (ucArtikel.Artikel != null)
				{
					aktPrüfmittel.RessourcenID = ucArtikel.Artikel.ID;
				}
				else
				{
					aktPrüfmittel.RessourcenID = 0;
				}
			}
			else if (aktPrüfmittel.Typ == PrüfmittelTyp.Maschine || aktPrüfmittel.Typ == PrüfmittelTyp.Werkzeug)
			{
				if (ucRessource.Ressource != null)
				{
					aktPrüfmittel.RessourcenID = ((IDatabaseRow)ucRessource.Ressource).ID;
				}
				else
				{
					aktPrüfmittel.RessourcenID = 0;
				}
			}
			else if (aktPrüfmittel.Typ == PrüfmittelTyp.Manuell)
			{
				aktPrüfmittel.RessourcenID = 0;
			}
			// A cleared plan picker leaves the old PrüfplanID unchanged here;
			// ucPrüfplan_Validating is what sets it to 0.
			if (ucPrüfplan.Prüfplan != null)
			{
				aktPrüfmittel.PrüfplanID = ucPrüfplan.Prüfplan.ID;
			}
		}

		protected override bool Speichern()
		{
			// speichert blocks re-entry, because focus changes and message boxes during a save can
			// trigger another save.
			if (aktPrüfmittel != null && !speichert)
			{
				try
				{
					// If validation fails, the method returns false and nothing is copied into the
					// record.
					if (ValidateAllControls(tcPrüfmittel))
					{
						speichert = true;
						DatenAusDialog();
						// The check runs after DatenAusDialog, so an empty number is already
						// copied into the object when the save is refused.
						if (tbNummer.Text == "")
						{
							// The message is skipped while the number box has focus or the form is
							// closing, to avoid a popup during focus changes or shutdown.
							if (!tbNummer.Focused && !isClosing)
							{
								MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Nummer ein."), Sprachtools.Translate("Prüfmittel bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							UpdateButtons();
							speichert = false;
							return false;
						}
						// The object is saved before Neuladen, and the list view gets focus only
						// after the flag has been cleared.
						aktPrüfmittel.Save();
						UpdateButtons();
						Neuladen();
						speichert = false;
						ucPrüfmittelListe.ActiveListView.Focus();
						return true;
					}
					UpdateButtons();
					speichert = false;
					return false;
				}
				catch (Exception ex)
				{
					// Any exception from validation, copying or saving makes the number box
					// editable, clears the flag and is reported to the notification handler.
					// Nothing is rethrown, and the caller simply gets false.
					tbNummer.Protected = false;
					speichert = false;
					FenvitoEvents.Notification(ex);
					return false;
				}
			}
			// Reached when there is no record or when the flag was already set; the result is
			// false in both cases.
			speichert = false;
			return false;
		}

		public void PrüfmittelListView_SelectedIndexChanged(object sender, EventArgs args)
		{
			try
			{
				// Offer to save the previous record before it is replaced and its edit mode is
				// left.
				Speicherabfrage();
				// Cleared first because MaskenLaden assigns a plan only when the new record has a
				// non-zero PrüfplanID.
				ucPrüfplan.Prüfplan = null;
				if (aktPrüfmittel != null)
				{
					// The previous record leaves edit mode before it is replaced.
					aktPrüfmittel.LeaveEditmode();
				}
				if (ucPrüfmittelListe.ActiveListView.SelectedItems.Count > 0)
				{
					// List item Tags hold the record ID as an int.
					aktPrüfmittel = new Prüfmittel((int)ucPrüfmittelListe.ActiveListView.SelectedItems[0].Tag);
					// The first entry of the change menu is enabled only while a record is
					// selected.
					buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
					MaskenLaden();
				}
				else
				{
					aktPrüfmittel = null;
					if (ucPrüfmittelListe.ActiveListView.FocusedItem != null)
					{
						ucPrüfmittelListe.ActiveListView.FocusedItem.Selected = false;
					}
					buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
					LeereMaskeLaden(tcPrüfmittel);
					SetEditable(tcPrüfmittel, false);
				}
				// Whichever branch ran, the tab ends up read-only, so a newly selected record must
				// go through Bearbeiten before it can be edited.
				SetEditable(tcPrüfmittel, false);
				UpdateButtons();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		public void PrüfmittelListView_ItemActivate(object sender, EventArgs args)
		{
			// Activating an item opens it for editing only when buBearbeiten is enabled, which per
			// UpdateButtons means a record is selected and edit mode is not already active.
			if (aktPrüfmittel != null && buBearbeiten.Enabled)
			{
				Bearbeiten();
			}
		}

		private void ucPrüfplan_Validating(object sender, CancelEventArgs e)
		{
			// Skipped during construction, while closing, or without a record. Otherwise a chosen
			// plan stores its ID and an empty picker stores 0. e.Cancel is never set, so focus can
			// always leave the picker.
			if (!isLoading && !isClosing && aktPrüfmittel != null)
			{
				if (ucPrüfplan.Prüfplan != null)
				{
					aktPrüfmittel.PrüfplanID = ucPrüfplan.Prüfplan.ID;
				}
				else
				{
					aktPrüfmittel.PrüfplanID = 0;
				}
			}
		}

		private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A type change only switches the pickers; it does not mark the record as modified.
			UpdateRessPicker();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components first, then lets the base form release the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the search panel on the left, and at x=396 the tab control with the
		/// Stammdaten, Prüfplanung and Kurztext groups. ucArtikel and ucRessource occupy the same
		/// position, so the visibility switch in UpdateRessPicker decides which one the user sees.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QMModul.OBRAVO.PrüfmittelFormular));
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.gbPrüfplanung = new WindowsControlLibrary.FocusableGroupBox();
			this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
			this.ucPrüfplan = new QMModul.OBRAVO.PrüfplanPicker();
			this.gbKurztext = new WindowsControlLibrary.FocusableGroupBox();
			this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
			this.gbStammdaten = new WindowsControlLibrary.FocusableGroupBox();
			this.zdpGeaendertAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbZeichnungsNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.ucRessource = new PPS.RessourcenPicker();
			this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
			this.ucArtikel = new ArtikelModul.ArtikelPicker();
			this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
			this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.zdpAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.tcPrüfmittel = new WindowsControlLibrary.FenvitoTabControl();
			this.ucPrüfmittelListe = new QMModul.OBRAVO.PrüfmittelSuchPanel();
			this.tabPage1.SuspendLayout();
			this.gbPrüfplanung.SuspendLayout();
			this.gbKurztext.SuspendLayout();
			this.gbStammdaten.SuspendLayout();
			this.tcPrüfmittel.SuspendLayout();
			this.SuspendLayout();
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
			this.toolBar.Size = new System.Drawing.Size(931, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAbbrechen.Location = new System.Drawing.Point(268, 455);
			this.buAbbrechen.TabIndex = 12;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buOK.Location = new System.Drawing.Point(190, 455);
			this.buOK.TabIndex = 11;
			// 
			// buErweitern
			// 
			this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buErweitern.Location = new System.Drawing.Point(348, 455);
			this.buErweitern.TabIndex = 13;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.gbPrüfplanung);
			this.tabPage1.Controls.Add(this.gbKurztext);
			this.tabPage1.Controls.Add(this.gbStammdaten);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(527, 395);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Prüfmittel";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// gbPrüfplanung
			// 
			this.gbPrüfplanung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbPrüfplanung.Controls.Add(this.fenvitoLabel9);
			this.gbPrüfplanung.Controls.Add(this.ucPrüfplan);
			this.gbPrüfplanung.Location = new System.Drawing.Point(2, 153);
			this.gbPrüfplanung.Name = "gbPrüfplanung";
			this.gbPrüfplanung.Size = new System.Drawing.Size(523, 52);
			this.gbPrüfplanung.TabIndex = 4;
			this.gbPrüfplanung.TabStop = false;
			this.gbPrüfplanung.Text = "Prüfplanung";
			// 
			// fenvitoLabel9
			// 
			this.fenvitoLabel9.Location = new System.Drawing.Point(8, 20);
			this.fenvitoLabel9.Name = "fenvitoLabel9";
			this.fenvitoLabel9.Size = new System.Drawing.Size(53, 21);
			this.fenvitoLabel9.TabIndex = 5;
			this.fenvitoLabel9.Text = "Prüfplan";
			this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucPrüfplan
			// 
			this.ucPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ucPrüfplan.Location = new System.Drawing.Point(90, 20);
			this.ucPrüfplan.Name = "ucPrüfplan";
			this.ucPrüfplan.Prüfplan = null;
			this.ucPrüfplan.Size = new System.Drawing.Size(217, 21);
			this.ucPrüfplan.TabIndex = 8;
			this.ucPrüfplan.Validating += new System.ComponentModel.CancelEventHandler(this.ucPrüfplan_Validating);
			// 
			// gbKurztext
			// 
			this.gbKurztext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbKurztext.Controls.Add(this.tabSprachenKurztext);
			this.gbKurztext.Location = new System.Drawing.Point(2, 207);
			this.gbKurztext.Name = "gbKurztext";
			this.gbKurztext.Size = new System.Drawing.Size(523, 185);
			this.gbKurztext.TabIndex = 9;
			this.gbKurztext.TabStop = false;
			this.gbKurztext.Text = "Kurztext";
			// 
			// tabSprachenKurztext
			// 
			this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
			this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
			this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
			this.tabSprachenKurztext.MehrsprachenText = null;
			this.tabSprachenKurztext.Name = "tabSprachenKurztext";
			this.tabSprachenKurztext.Protected = true;
			this.tabSprachenKurztext.SelectedIndex = 0;
			this.tabSprachenKurztext.Size = new System.Drawing.Size(517, 165);
			this.tabSprachenKurztext.TabIndex = 10;
			this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
			this.tabSprachenKurztext.User = null;
			// 
			// gbStammdaten
			// 
			this.gbStammdaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbStammdaten.Controls.Add(this.zdpGeaendertAm);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel8);
			this.gbStammdaten.Controls.Add(this.tbZeichnungsNummer);
			this.gbStammdaten.Controls.Add(this.ucRessource);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel7);
			this.gbStammdaten.Controls.Add(this.ucArtikel);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel5);
			this.gbStammdaten.Controls.Add(this.cobTyp);
			this.gbStammdaten.Controls.Add(this.zdpAngelegtAm);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel6);
			this.gbStammdaten.Controls.Add(this.tbBezeichnung);
			this.gbStammdaten.Controls.Add(this.tbNummer);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel2);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel3);
			this.gbStammdaten.Controls.Add(this.fenvitoLabel4);
			this.gbStammdaten.Location = new System.Drawing.Point(2, 6);
			this.gbStammdaten.Name = "gbStammdaten";
			this.gbStammdaten.Size = new System.Drawing.Size(523, 143);
			this.gbStammdaten.TabIndex = 0;
			this.gbStammdaten.TabStop = false;
			this.gbStammdaten.Text = "Stammdaten";
			// 
			// zdpGeaendertAm
			// 
			this.zdpGeaendertAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zdpGeaendertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zdpGeaendertAm.Location = new System.Drawing.Point(430, 80);
			this.zdpGeaendertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdpGeaendertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdpGeaendertAm.Name = "zdpGeaendertAm";
			this.zdpGeaendertAm.Protected = true;
			this.zdpGeaendertAm.Size = new System.Drawing.Size(86, 21);
			this.zdpGeaendertAm.TabIndex = 7;
			this.zdpGeaendertAm.TabStop = false;
			// 
			// fenvitoLabel8
			// 
			this.fenvitoLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel8.Location = new System.Drawing.Point(325, 80);
			this.fenvitoLabel8.Name = "fenvitoLabel8";
			this.fenvitoLabel8.Size = new System.Drawing.Size(77, 21);
			this.fenvitoLabel8.TabIndex = 27;
			this.fenvitoLabel8.Text = "geändert am";
			this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZeichnungsNummer
			// 
			this.tbZeichnungsNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbZeichnungsNummer.Location = new System.Drawing.Point(90, 80);
			this.tbZeichnungsNummer.Name = "tbZeichnungsNummer";
			this.tbZeichnungsNummer.Size = new System.Drawing.Size(217, 21);
			this.tbZeichnungsNummer.TabIndex = 2;
			// 
			// ucRessource
			// 
			this.ucRessource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ucRessource.Location = new System.Drawing.Point(90, 110);
			this.ucRessource.Name = "ucRessource";
			this.ucRessource.Ressource = null;
			this.ucRessource.RessourcenNummer = "";
			this.ucRessource.Size = new System.Drawing.Size(217, 21);
			this.ucRessource.TabIndex = 3;
			// 
			// fenvitoLabel7
			// 
			this.fenvitoLabel7.Location = new System.Drawing.Point(9, 80);
			this.fenvitoLabel7.Name = "fenvitoLabel7";
			this.fenvitoLabel7.Size = new System.Drawing.Size(67, 21);
			this.fenvitoLabel7.TabIndex = 25;
			this.fenvitoLabel7.Text = "Zeichn.-Nr.";
			this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucArtikel
			// 
			this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(90, 110);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(217, 21);
			this.ucArtikel.TabIndex = 4;
			// 
			// fenvitoLabel5
			// 
			this.fenvitoLabel5.Location = new System.Drawing.Point(8, 110);
			this.fenvitoLabel5.Name = "fenvitoLabel5";
			this.fenvitoLabel5.Size = new System.Drawing.Size(68, 21);
			this.fenvitoLabel5.TabIndex = 22;
			this.fenvitoLabel5.Text = "Ressource";
			this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTyp
			// 
			this.cobTyp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTyp.FormattingEnabled = true;
			this.cobTyp.ItemHeight = 15;
			this.cobTyp.Location = new System.Drawing.Point(430, 20);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(86, 23);
			this.cobTyp.TabIndex = 5;
			this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
			// 
			// zdpAngelegtAm
			// 
			this.zdpAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zdpAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zdpAngelegtAm.Location = new System.Drawing.Point(430, 50);
			this.zdpAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdpAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdpAngelegtAm.Name = "zdpAngelegtAm";
			this.zdpAngelegtAm.Protected = true;
			this.zdpAngelegtAm.Size = new System.Drawing.Size(86, 21);
			this.zdpAngelegtAm.TabIndex = 6;
			this.zdpAngelegtAm.TabStop = false;
			// 
			// fenvitoLabel6
			// 
			this.fenvitoLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel6.Location = new System.Drawing.Point(325, 50);
			this.fenvitoLabel6.Name = "fenvitoLabel6";
			this.fenvitoLabel6.Size = new System.Drawing.Size(76, 21);
			this.fenvitoLabel6.TabIndex = 18;
			this.fenvitoLabel6.Text = "angelegt am";
			this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.Location = new System.Drawing.Point(90, 50);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(217, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// tbNummer
			// 
			this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNummer.Location = new System.Drawing.Point(90, 20);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(217, 21);
			this.tbNummer.TabIndex = 0;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point(8, 50);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(78, 21);
			this.fenvitoLabel2.TabIndex = 13;
			this.fenvitoLabel2.Text = "Bezeichnung";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Location = new System.Drawing.Point(8, 20);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(56, 21);
			this.fenvitoLabel3.TabIndex = 12;
			this.fenvitoLabel3.Text = "Nummer";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel4.Location = new System.Drawing.Point(325, 20);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(26, 21);
			this.fenvitoLabel4.TabIndex = 3;
			this.fenvitoLabel4.Text = "Typ";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcPrüfmittel
			// 
			this.tcPrüfmittel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tcPrüfmittel.ControlGuid = new System.Guid("ce5cb34a-0505-4608-bbce-7802d34d0a75");
			this.tcPrüfmittel.Controls.Add(this.tabPage1);
			this.tcPrüfmittel.Location = new System.Drawing.Point(396, 56);
			this.tcPrüfmittel.Name = "tcPrüfmittel";
			this.tcPrüfmittel.SelectedIndex = 0;
			this.tcPrüfmittel.Size = new System.Drawing.Size(535, 423);
			this.tcPrüfmittel.TabIndex = 47;
			this.tcPrüfmittel.TabStop = false;
			// 
			// ucPrüfmittelListe
			// 
			this.ucPrüfmittelListe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.ucPrüfmittelListe.AutomatischeSuche = true;
			this.ucPrüfmittelListe.Location = new System.Drawing.Point(4, 56);
			this.ucPrüfmittelListe.Name = "ucPrüfmittelListe";
			this.ucPrüfmittelListe.ProtectedSperre = true;
			this.ucPrüfmittelListe.Size = new System.Drawing.Size(390, 393);
			this.ucPrüfmittelListe.SucheBeimStart = true;
			this.ucPrüfmittelListe.TabIndex = 49;
			// 
			// PrüfmittelFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(931, 483);
			this.Controls.Add(this.ucPrüfmittelListe);
			this.Controls.Add(this.tcPrüfmittel);
			this.Name = "PrüfmittelFormular";
			this.Text = "Prüfmittel";
			this.Controls.SetChildIndex(this.tcPrüfmittel, 0);
			this.Controls.SetChildIndex(this.ucPrüfmittelListe, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabPage1.ResumeLayout(false);
			this.gbPrüfplanung.ResumeLayout(false);
			this.gbKurztext.ResumeLayout(false);
			this.gbStammdaten.ResumeLayout(false);
			this.gbStammdaten.PerformLayout();
			this.tcPrüfmittel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
