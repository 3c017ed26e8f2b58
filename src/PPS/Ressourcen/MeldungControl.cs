/*
 * Shows and edits the maintenance data of one resource: three interval groups (test run,
 * inspection, service) with their last and next due dates, and a list of the resource's messages
 * filtered by type and period. Init must be called first with a saved record. It fills the
 * interval boxes from the record's Wartungsdaten and the last service and inspection dates from
 * the newest message of each type, then loads the list and computes the next due dates. Adding or
 * editing a message goes through MeldeDialog and reloads the list on OK. The host writes the
 * intervals back by calling LogHistory and then SaveWartungValues on a Wartung instance.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Technologien.Logging;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Every load in this control uses the RessourcenHeaderID derived from the record passed to
	/// Init, so that record is the state they all share.
	/// </summary>
	public class MeldungControl : UserControl
	{
		private GroupBox gbMeldungen;
		/// <summary>
		/// Each row carries its Meldung in Tag, and the selection, edit and delete handlers read it
		/// back from there.
		/// </summary>
		private EditableListView lvMeldungen;
		private FenvitoLabel label26;
		/// <summary>
		/// Together with dateZeitVon this forms the optional period filter of LadeMeldungen, and
		/// either end may be left empty.
		/// </summary>
		private FenvitoDatePicker dateZeitBis;
		private FenvitoLabel label25;
		/// <summary>
		/// Holds every MeldungsTyp value plus a trailing string entry for all messages, and its
		/// selection acts as the type filter of the list.
		/// </summary>
		private FenvitoComboBox cobMeldTyp;
		private FenvitoDatePicker dateZeitVon;
		private FenvitoLabel label22;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private GroupBox gbIntervalle;
		private FenvitoLabel label66;
		private FenvitoDatePicker dateWartBis;
		/// <summary>
		/// The designer limits the weeks to 0 through 520, and at 0 no next service date is
		/// computed.
		/// </summary>
		private IntegerTextBox tbWartungWoche;
		private FenvitoDatePicker dateNächsteWartung;
		private FenvitoLabel label23;
		private FenvitoDatePicker dateWartung;
		private FenvitoLabel label27;
		private DecimalTextBox tbWartungMenge;
		private FenvitoLabel label24;
		private FenvitoLabel label21;
		private GroupBox gbInspektion;
		private FenvitoLabel label67;
		private FenvitoDatePicker dateinspektBis;
		private IntegerTextBox tbInspektWochen;
		private FenvitoLabel label39;
		private FenvitoDatePicker dateNächsteInspekt;
		private FenvitoLabel label32;
		private FenvitoLabel label31;
		private DecimalTextBox tbInspektMenge;
		private FenvitoLabel label28;
		private FenvitoDatePicker dateInspektion;
		private GroupBox groupBox10;
		private FenvitoLabel label68;
		/// <summary>
		/// Unlike the service and inspection end dates, this one is taken from
		/// Wartungsdaten.LetzterPrüflauf and not from a message.
		/// </summary>
		private FenvitoDatePicker datePrüflaufBis;
		private IntegerTextBox tbPrüfNachWochen;
		private FenvitoLabel label40;
		private FenvitoDatePicker datePrüflauf;
		private DecimalTextBox tbPrüfNachMenge;
		private FenvitoLabel label35;
		private FenvitoLabel label34;
		private FenvitoLabel label38;
		private FenvitoDatePicker dateNächsterPrüf;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// die ausgewählte Meldungsnummer
		/// </summary>
		private Meldung aktMeldung;

		/// <summary>
		/// Der Datensatz, der diese Ressource bestimmt
		/// </summary>
		private PPS.Stammdaten.AbstractDetaildatensatz datensatz;

		/// <summary>
		/// Die RessourcenHeaderID des bestimmenden Datensatzes, falls kein Datensatz
		/// angegeben ist: 0
		/// </summary>
		private int RessourcenHeaderID
		{
			get
			{
				// The cast throws InvalidCastException if the record does not implement
				// IRessourcenInterface. Without a record the ID is 0, the same value an unsaved
				// record reports.
				if (datensatz != null)
					return ((IRessourcenInterface)datensatz).RessourcenHeaderID;
				else
					return 0;
			}
		}

		/// <summary>
		/// sind alle für Funktionalität notwendigen Schritte erfolgt?
		/// </summary>
		public bool IsInited
		{
			// Only the presence of the record is checked here, not whether its messages were
			// loaded.
			get
			{
				// ohne den bestimmenden Datensatz geht gar nichts
				if (datensatz == null)
					return false;

				return true;
			}
		}

		/// <summary>
		/// LetzterPrüflauf;
		/// </summary>
		public FenvitoDate LetzterPrüf
		{
			// The date pickers allow empty values, so these getters can return null.
			get
			{
				return this.datePrüflauf.FenvitoValue;
			}
		}

		/// <summary>
		/// NächsterPrüfluf;
		/// </summary>
		public FenvitoDate NächsterPrüf
		{
			get
			{
				// dateNächsterPrüflauf_Update fills this value, and it is null when there is no
				// test-run end date or no week interval.
				return this.dateNächsterPrüf.FenvitoValue;
			}
		}

		/// <summary>
		/// Prüflauf_bis;
		/// </summary>
		public FenvitoDate PrüflaufBis
		{
			get
			{
				// Init fills this picker from the record's Wartungsdaten, and it stays empty when
				// there are none.
				return this.datePrüflaufBis.FenvitoValue;
			}
		}

		/// <summary>
		/// This yields a standard numeric format such as "N3" for three decimals. A field
		/// initializer runs before the constructor body.
		/// </summary>
		private string anzahlNachkomma = "N"+FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

		public MeldungControl()
		{
			// The designer creates the controls here, so the handlers below can only be attached
			// after this call.
			InitializeComponent();

			this.lvMeldungen.ItemBearbeiten += new ListViewEditEventHandler(this.lvMeldungen_ItemBearbeiten);
			this.lvMeldungen.ItemHinzufügen += new ListViewEditEventHandler(this.lvMeldungen_ItemHinzufügen);
			this.lvMeldungen.ItemLöschen += new ListViewEditEventHandler(this.lvMeldungen_ItemLöschen);
			this.lvMeldungen.SelectedIndexChanged += new EventHandler(this.lvMeldungen_SelectedIndexChanged);
			// Any change of the type filter reloads the list at once, using the current period
			// filter.
			this.cobMeldTyp.SelectedIndexChanged += new EventHandler(cobMeldTyp_SelectedIndexChanged);
			// DropDownList forbids free text, so only the listed types or the "alle" entry can be
			// chosen.
			this.cobMeldTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			// Clearing first puts the enum values at the start of the list, ahead of the string
			// entry.
			this.cobMeldTyp.Items.Clear();
			this.cobMeldTyp.Items.AddRange(Enumerations.MeldungsTyp.GetValues());
			// This entry is added after the enum values and is a string rather than a MeldungsTyp,
			// which is what makes the cast in LadeMeldungen yield null.
			this.cobMeldTyp.Items.Add("alle Meldungen");

			// These pickers only show values that are loaded from messages or computed, so the
			// user cannot type into them.
			this.dateNächsteInspekt.Protected = true;
			this.dateNächsterPrüf.Protected = true;
			this.dateNächsteWartung.Protected = true;
			this.dateInspektion.Protected = true;
			this.dateWartBis.Protected = true;
			this.dateWartung.Protected = true;
			this.dateinspektBis.Protected = true;
			this.dateWartBis.Protected = true;
		}

		/// <summary>
		/// Das Control sorgt für die Eingabe und Anzeige von Wartungsmeldungen.
		/// Es benötigt dazu die RessourcenHeaderID eines geeigneten IRessourcenInterface-
		/// Datensatzes, z.B. eine Maschine oder Kostenstelle aus den Stammdaten.
		/// </summary>
		/// <param name="datensatz">der bestimmende Stammdatensatz: Maschine oder Kostenstelle, alles, was IRessourceninterface implementiert</param>
		public void Init(PPS.Stammdaten.AbstractDetaildatensatz datensatz)
		{
			// The record is stored before the check, so after the exception IsInited is already
			// true while nothing has been loaded.
			this.datensatz = datensatz;

			// nachsicht mit denen, die den doch noch nicht gespeichert bekommen:
			if (this.RessourcenHeaderID == 0)
				throw new InvalidOperationException(Sprachtools.Translate("Es können keine Meldungen angelegt werden solang der Datensatz noch nicht gespeichert ist!"));

			// The formats are set before the values are assigned, so the loaded values display
			// with them.
			this.tbInspektMenge.Format = this.anzahlNachkomma;
			this.tbWartungMenge.Format = this.anzahlNachkomma;
			this.tbPrüfNachMenge.Format = this.anzahlNachkomma;
			
			// jetzt die Wartungswerte füllen:
			{
				// Without maintenance data the boxes keep their designer defaults of 0, so no next
				// dates are computed.
				if (this.datensatz.Wartungsdaten != null)
				{
					// The record's values replace the designer defaults of 0. The Menge boxes hold
					// decimals and the Wochen boxes hold integers.
					this.tbInspektMenge.Value = this.datensatz.Wartungsdaten.InspektionNachMenge;
					this.tbInspektWochen.Value = this.datensatz.Wartungsdaten.InspektionNachWochen;
					this.tbWartungMenge.Value = this.datensatz.Wartungsdaten.WartungNachMenge;
					this.tbWartungWoche.Value = this.datensatz.Wartungsdaten.WartungNachWochen;
					this.tbPrüfNachMenge.Value = this.datensatz.Wartungsdaten.PrüflaufNachMenge;
					this.tbPrüfNachWochen.Value = this.datensatz.Wartungsdaten.PrüflaufNachWochen;
					// The next test-run date is derived from this end date later, in LadeInfos.
					this.datePrüflaufBis.FenvitoValue = this.datensatz.Wartungsdaten.LetzterPrüflauf;
				}
			}

			Meldung last;
			// GetLastMeldung yields null when the resource has no message of that type, and the
			// pickers then keep their previous content.
			last = Meldung.GetLastMeldung(Enumerations.MeldungsTyp.Wartung, this.RessourcenHeaderID);
			if (last != null)
			{
				this.dateWartung.FenvitoValue = last.DatetimeVon;
				this.dateWartBis.FenvitoValue = last.DatetimeBis;
			}

			last = Meldung.GetLastMeldung(Enumerations.MeldungsTyp.Inspektion, this.RessourcenHeaderID);
			if (last != null)
			{
				this.dateInspektion.FenvitoValue = last.DatetimeVon;
				this.dateinspektBis.FenvitoValue = last.DatetimeBis;
			}

			// The list uses whatever type and period filter the controls hold at this point.
			this.LadeMeldungen(this.RessourcenHeaderID);
			// LadeInfos runs last, after datePrüflaufBis and the interval boxes are set, so all
			// three next dates are computed from the loaded values.
			this.LadeInfos(this.RessourcenHeaderID);
		}

		/// <summary>
		/// setzt das Control in der ganzen Schleife editierbar.
		/// aktuell funktioniert momentan bug- und aufgabenbedingt nur die Eingabe
		/// der Wartungswerte (nicht böse sein!!)
		/// </summary>
		/// <param name="editable"></param>
		public void SetEditable(bool editable)
		{
			// Protected is the inverse of editable. The computed date pickers are not touched here
			// and stay protected.
			this.lvMeldungen.Protected = !editable;
			// Only the message list and the six interval boxes change state here. The type filter
			// and the period pickers are left as they are.
			this.tbInspektMenge.Protected = !editable;
			this.tbInspektWochen.Protected = !editable;
			this.tbPrüfNachMenge.Protected = !editable;
			this.tbPrüfNachWochen.Protected = !editable;
			this.tbWartungMenge.Protected = !editable;
			this.tbWartungWoche.Protected = !editable;
		}

		/// <summary>
		/// speichert die Werte der Wartungsintervalle in die gegebene Wartungsinstanz,
		/// übernimmt also letzte Wartung, letzte Inspektion und letzten Prüflauf und 
		/// die Intervalle selbst
		/// </summary>
		/// <param name="aktWartung">Wartungsinstanz, die diese Werte enthalten soll</param>
		public void SaveWartungValues(PPS.Ressourcen.Wartung aktWartung)
		{
			// LogHistory compares the values in aktWartung with these boxes. It must run before
			// this method overwrites them, or every logged old value equals its new value.
			aktWartung.InspektionNachMenge = this.tbInspektMenge.Value;
			aktWartung.InspektionNachWochen = this.tbInspektWochen.Value;
			aktWartung.WartungNachMenge = this.tbWartungMenge.Value;
			aktWartung.WartungNachWochen = this.tbWartungWoche.Value;
			aktWartung.PrüflaufNachMenge = this.tbPrüfNachMenge.Value;
			aktWartung.PrüflaufNachWochen = this.tbPrüfNachWochen.Value;

			// The "bis" dates are stored as the last dates, not the start dates. The next due
			// dates are computed from the same "bis" values.
			aktWartung.LetzteInspektion = this.dateinspektBis.FenvitoValue;
			// The start dates of the last service, inspection and test run are not written to the
			// Wartung instance.
			aktWartung.LetzterPrüflauf = this.datePrüflaufBis.FenvitoValue;
			aktWartung.LetzteWartung = this.dateWartBis.FenvitoValue;
		}

		/// <summary>
		/// fügt die Logeinträge für die Wartungseinträge einem gegebenen HistoryLogHelper
		/// hinzu
		/// </summary>
		/// <param name="aktWartung"></param>
		/// <param name="histLogHelper"></param>
		public void LogHistory(PPS.Ressourcen.Wartung aktWartung, HistoryLogHelper histLogHelper)
		{
			//inspektionNachMenge
			histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.InspektionNachMenge, 
				this.tbInspektMenge.Value,
				"Inspektion nach Menge"));

			//inspektionNachWochen
			histLogHelper.AddEntry(new HistoryCheckEntry((decimal)aktWartung.InspektionNachWochen, 
				(decimal)this.tbInspektWochen.Value,
				"Inspektion nach Wochen"));

			//wartungNachMenge;
			histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.WartungNachMenge, 
				this.tbWartungMenge.Value,
				"Wartung nach Menge"));

			//wartungNachWochen;
			histLogHelper.AddEntry(new HistoryCheckEntry((decimal)aktWartung.WartungNachWochen, 
				(decimal)this.tbWartungWoche.Value,
				"Wartung nach Wochen"));

			//prüflaufNachMenge;
			histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.PrüflaufNachMenge, 
				this.tbPrüfNachMenge.Value,
				"Prüflauf nach Menge"));

			//prüflaufNachWochen;
			histLogHelper.AddEntry(new HistoryCheckEntry((decimal)aktWartung.PrüflaufNachWochen, 
				(decimal)this.tbPrüfNachWochen.Value,
				"Prüflauf nach Wochen"));
		}

		// füllt das ListView lvMeldungen mit den Elementen für die aktuelle Ressource, die
		// über dieses Control bearbeitet wird.
		private void LadeMeldungen(int ressID)
		{
			//Datum kann im DatetimePicker zum entfernen auf NULL gestellt werden 
			FenvitoDate fromDate = this.dateZeitVon.FenvitoValue;
			FenvitoDate toDate = this.dateZeitBis.FenvitoValue;
			// compare the times below midnight
			this.lvMeldungen.Empty();
			ArrayList melds;

			// For example, an end on day D becomes D at 23:59:59, so messages that start later on
			// that day still fall inside the period.
			if (toDate != null)
				toDate = new FenvitoDate(new DateTime(toDate.Date.Year, toDate.Date.Month, toDate.Date.Day,23,59,59));
			// The "alle Meldungen" entry is a plain string, so the cast gives null for it and for
			// an empty selection. A null type is passed on as it is.
			melds = Meldung.GetMeldungen((this.cobMeldTyp.SelectedItem as Enumerations.MeldungsTyp), 
				fromDate, toDate, ressID);
			// The foreach casts each element to Meldung, so the returned list must hold only
			// Meldung objects.
			foreach(Meldung meld in melds)
			{
				// The five strings fill the five designer columns in order: type, start, end,
				// editor and remark. A message without an end shows "leer".
				ListViewItem lvi = new ListViewItem(
					new string[] {meld.MeldungsTyp.Bezeichnung,
										meld.DatetimeVon.Date.ToString(),
										meld.DatetimeBis != null ? meld.DatetimeBis.Date.ToString() : "leer",
										
										meld.Bearbeiter,
										meld.Bemerkung});
				// Edit and delete read the Meldung back from Tag, so every row must carry one.
				lvi.Tag = meld;
				this.lvMeldungen.Items.Add(lvi);
			}
		}

		// die Stammdaten der Ressource eintragen.
		private void LadeInfos(int ressID)
		{
			Meldung last;
			// These lookups repeat those of Init for the given ressID, so the last dates are
			// current before the next dates are derived from them.
			last = Meldung.GetLastMeldung(Enumerations.MeldungsTyp.Inspektion, 
				ressID);
			if (last != null)
			{
				this.dateInspektion.FenvitoValue = last.DatetimeVon;
				this.dateinspektBis.FenvitoValue = last.DatetimeBis;
			}

			last = Meldung.GetLastMeldung(Enumerations.MeldungsTyp.Wartung, ressID);
			if (last != null)
			{
				this.dateWartung.FenvitoValue = last.DatetimeVon;
				this.dateWartBis.FenvitoValue = last.DatetimeBis;
			}
			// These run after the last dates above are filled, because each computes its result
			// from the "bis" picker.
			this.dateNächsteInspekt_Update(this, new EventArgs());
			// Each update reads its "bis" picker and its weeks box, then either sets or clears its
			// next date.
			this.dateNächsteWartung_Update(this, new EventArgs());
			this.dateNächsterPrüflauf_Update(this, new EventArgs());
		}

		/// <summary>
		/// Opens the dialog for a new message of the current resource, and the list's add action
		/// also ends up here.
		/// </summary>
		public void MeldungEingeben()
		{
			// Init must have set the record first. The cast below also requires the record to
			// implement IRessourcenInterface.
			if (this.datensatz == null)
				throw new NullReferenceException(Sprachtools.Translate("Der die Ressource bestimmenden Datensatz ist nicht zugewiesen!"));

			// The list is reloaded only when the dialog returns OK.
			if (MeldeDialog.MeldungDialog((IRessourcenInterface)datensatz) == DialogResult.OK)
				this.LadeMeldungen(this.RessourcenHeaderID);
		}
		
		#region EventHandlers für LV

		private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When the selection is cleared, the previously chosen report stays in aktMeldung.
			if (this.lvMeldungen.SelectedIndices.Count > 0)
				this.aktMeldung = (Meldung)this.lvMeldungen.SelectedItems[0].Tag;
		}

		private void lvMeldungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// The row's Tag carries the Meldung set in LadeMeldungen. Passing it to the dialog
			// opens that report for editing.
			if (MeldeDialog.MeldungDialog((IRessourcenInterface)this.datensatz,
				e.Item.Tag as Meldung) == DialogResult.OK)
				this.LadeMeldungen(this.RessourcenHeaderID);
		}

		/// <summary>
		/// Adding goes through MeldungEingeben, so it has the same record check and the same
		/// reload-on-OK rule.
		/// </summary>
		private void lvMeldungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			this.MeldungEingeben();
		}

		private void lvMeldungen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// The question comes before any check, so it appears even when no row is selected.
			DialogResult response = MessageBox.Show(this, 
				Sprachtools.Translate("Diese Meldung löschen?"), 
				Sprachtools.Translate("Achtung"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			// Yes alone is not enough: the list must also have focus and a selection, otherwise
			// nothing is deleted. The dialog defaults to No.
			if (response == DialogResult.Yes 
				&& this.lvMeldungen.Focused 
				&& this.lvMeldungen.SelectedItems.Count > 0)
			{
				// The row comes from the event, not from the selection, and a row without a
				// Meldung in Tag is left untouched.
				Meldung m = e.Item.Tag as Meldung;
				if (m != null)
				{
					// The report is deleted from storage first, and only then is its row removed
					// from the list.
					m.Delete();
					e.Item.Remove();
				}
			}
		}

		#endregion

		#region aktionen ohne Enter
		/// <summary>
		/// The reload uses the record's ID, which is 0 before Init has run.
		/// </summary>
		private void cobMeldTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.LadeMeldungen(this.RessourcenHeaderID);
		}

		/// <summary>
		/// Closes the message stored by the last list selection, and aktMeldung is null until a row
		/// has been selected.
		/// </summary>
		private void buMeldungAbschließen_Click(object sender, EventArgs e)
		{
			aktMeldung.AktuelleMeldungAbschließen();
			// The reload takes the closed message's own resource ID rather than the record's.
			LadeMeldungen(aktMeldung.RessourcenHeaderID);
		}

		#region Berechnung der nächsten Zeiten
		private void dateNächsteWartung_Update(object sender, EventArgs e)
		{
			// A week interval of 0, the designer default, counts as no interval here.
			if (this.dateWartBis.FenvitoValue == null || this.tbWartungWoche.Value < 1)
			{
				this.dateNächsteWartung.FenvitoValue = null;
				return;
			}

			// The next date is the end of the last service plus weeks times 7 days, e.g. 4 weeks
			// gives 28 days later. With no end date, or fewer than 1 week, the field is cleared
			// instead.
			dateNächsteWartung.FenvitoValue = new FenvitoDate(this.dateWartBis.FenvitoValue.Date.AddDays(this.tbWartungWoche.Value * 7));
		}

		private void dateNächsteInspekt_Update(object sender, EventArgs e)
		{
			if (this.dateinspektBis.FenvitoValue == null || this.tbInspektWochen.Value < 1)
			{
				this.dateNächsteInspekt.FenvitoValue = null;
				return;
			}

			// This is the same rule as for service: the end of the last inspection plus weeks
			// times 7 days, cleared when there is no end date or the interval is below 1.
			dateNächsteInspekt.FenvitoValue = new FenvitoDate(this.dateinspektBis.FenvitoValue.Date.AddDays(this.tbInspektWochen.Value * 7));
		}

		private void dateNächsterPrüflauf_Update(object sender, EventArgs e)
		{
			if (this.datePrüflaufBis.FenvitoValue == null || this.tbPrüfNachWochen.Value < 1)
			{
				this.dateNächsterPrüf.FenvitoValue = null;
				return;
			}
			
			// This is the same rule for the test run, based on datePrüflaufBis.
			dateNächsterPrüf.FenvitoValue = new FenvitoDate(this.datePrüflaufBis.FenvitoValue.Date.AddDays(this.tbPrüfNachWochen.Value * 7));
		}
		#endregion

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null unless something assigns it, and the check guards the call in
			// that case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call disposes the child controls added in InitializeComponent.
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbMeldungen = new System.Windows.Forms.GroupBox();
			this.lvMeldungen = new WindowsControlLibrary.EditableListView();
			this.label26 = new WindowsControlLibrary.FenvitoLabel();
			this.dateZeitBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.label25 = new WindowsControlLibrary.FenvitoLabel();
			this.cobMeldTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.dateZeitVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.gbIntervalle = new System.Windows.Forms.GroupBox();
			this.label66 = new WindowsControlLibrary.FenvitoLabel();
			this.dateWartBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbWartungWoche = new WindowsControlLibrary.IntegerTextBox();
			this.dateNächsteWartung = new WindowsControlLibrary.FenvitoDatePicker();
			this.label23 = new WindowsControlLibrary.FenvitoLabel();
			this.dateWartung = new WindowsControlLibrary.FenvitoDatePicker();
			this.label27 = new WindowsControlLibrary.FenvitoLabel();
			this.tbWartungMenge = new WindowsControlLibrary.DecimalTextBox();
			this.label24 = new WindowsControlLibrary.FenvitoLabel();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.gbInspektion = new System.Windows.Forms.GroupBox();
			this.label67 = new WindowsControlLibrary.FenvitoLabel();
			this.dateinspektBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbInspektWochen = new WindowsControlLibrary.IntegerTextBox();
			this.label39 = new WindowsControlLibrary.FenvitoLabel();
			this.dateNächsteInspekt = new WindowsControlLibrary.FenvitoDatePicker();
			this.label32 = new WindowsControlLibrary.FenvitoLabel();
			this.label31 = new WindowsControlLibrary.FenvitoLabel();
			this.tbInspektMenge = new WindowsControlLibrary.DecimalTextBox();
			this.label28 = new WindowsControlLibrary.FenvitoLabel();
			this.dateInspektion = new WindowsControlLibrary.FenvitoDatePicker();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.label68 = new WindowsControlLibrary.FenvitoLabel();
			this.datePrüflaufBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbPrüfNachWochen = new WindowsControlLibrary.IntegerTextBox();
			this.label40 = new WindowsControlLibrary.FenvitoLabel();
			this.datePrüflauf = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbPrüfNachMenge = new WindowsControlLibrary.DecimalTextBox();
			this.label35 = new WindowsControlLibrary.FenvitoLabel();
			this.label34 = new WindowsControlLibrary.FenvitoLabel();
			this.label38 = new WindowsControlLibrary.FenvitoLabel();
			this.dateNächsterPrüf = new WindowsControlLibrary.FenvitoDatePicker();
			this.gbMeldungen.SuspendLayout();
			this.gbIntervalle.SuspendLayout();
			this.gbInspektion.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbMeldungen
			// 
			this.gbMeldungen.Controls.Add(this.lvMeldungen);
			this.gbMeldungen.Controls.Add(this.label26);
			this.gbMeldungen.Controls.Add(this.dateZeitBis);
			this.gbMeldungen.Controls.Add(this.label25);
			this.gbMeldungen.Controls.Add(this.cobMeldTyp);
			this.gbMeldungen.Controls.Add(this.dateZeitVon);
			this.gbMeldungen.Controls.Add(this.label22);
			this.gbMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMeldungen.Location = new System.Drawing.Point(0, 264);
			this.gbMeldungen.Name = "gbMeldungen";
			this.gbMeldungen.Size = new System.Drawing.Size(608, 208);
			this.gbMeldungen.TabIndex = 6;
			this.gbMeldungen.TabStop = false;
			this.gbMeldungen.Text = "Meldungen";
			// 
			// lvMeldungen
			// 
			this.lvMeldungen.AllowColumnReorder = true;
			this.lvMeldungen.AllowSorting = true;
			this.lvMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvMeldungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.lvMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMeldungen.FullRowSelect = true;
			this.lvMeldungen.GridLines = true;
			this.lvMeldungen.HideSelection = false;
			this.lvMeldungen.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvMeldungen.Location = new System.Drawing.Point(3, 57);
			this.lvMeldungen.MultiSelect = true;
			this.lvMeldungen.Name = "lvMeldungen";
			this.lvMeldungen.Protected = false;
			this.lvMeldungen.Scrolled = false;
			this.lvMeldungen.Size = new System.Drawing.Size(602, 151);
			this.lvMeldungen.TabIndex = 42;
			this.lvMeldungen.View = System.Windows.Forms.View.Details;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(480, 24);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(20, 23);
			this.label26.TabIndex = 41;
			this.label26.Text = "bis";
			// 
			// dateZeitBis
			// 
			this.dateZeitBis.AllowEmpty = true;
			this.dateZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateZeitBis.Location = new System.Drawing.Point(504, 24);
			this.dateZeitBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateZeitBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateZeitBis.Name = "dateZeitBis";
			this.dateZeitBis.Protected = true;
			this.dateZeitBis.Size = new System.Drawing.Size(86, 20);
			this.dateZeitBis.TabIndex = 4;
			this.dateZeitBis.TabStop = false;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(296, 24);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(80, 23);
			this.label25.TabIndex = 39;
			this.label25.Text = "Zeitraum von";
			// 
			// cobMeldTyp
			// 
			this.cobMeldTyp.Location = new System.Drawing.Point(112, 24);
			this.cobMeldTyp.Name = "cobMeldTyp";
			this.cobMeldTyp.Protected = false;
			this.cobMeldTyp.Size = new System.Drawing.Size(176, 21);
			this.cobMeldTyp.TabIndex = 2;
			this.cobMeldTyp.Text = "fenvitoComboBox1";
			// 
			// dateZeitVon
			// 
			this.dateZeitVon.AllowEmpty = true;
			this.dateZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateZeitVon.Location = new System.Drawing.Point(384, 24);
			this.dateZeitVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateZeitVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateZeitVon.Name = "dateZeitVon";
			this.dateZeitVon.Protected = true;
			this.dateZeitVon.Size = new System.Drawing.Size(86, 20);
			this.dateZeitVon.TabIndex = 3;
			this.dateZeitVon.TabStop = false;
			// 
			// label22
			// 
			this.label22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label22.Location = new System.Drawing.Point(8, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(104, 23);
			this.label22.TabIndex = 1;
			this.label22.Text = "nur Typ anzeigen";
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Meldungstyp";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Von";
			this.columnHeader2.Width = 130;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Bis";
			this.columnHeader3.Width = 130;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Bearbeiter";
			this.columnHeader4.Width = 100;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Bemerkung";
			this.columnHeader5.Width = 120;
			// 
			// gbIntervalle
			// 
			this.gbIntervalle.Controls.Add(this.label66);
			this.gbIntervalle.Controls.Add(this.dateWartBis);
			this.gbIntervalle.Controls.Add(this.tbWartungWoche);
			this.gbIntervalle.Controls.Add(this.dateNächsteWartung);
			this.gbIntervalle.Controls.Add(this.label23);
			this.gbIntervalle.Controls.Add(this.dateWartung);
			this.gbIntervalle.Controls.Add(this.label27);
			this.gbIntervalle.Controls.Add(this.tbWartungMenge);
			this.gbIntervalle.Controls.Add(this.label24);
			this.gbIntervalle.Controls.Add(this.label21);
			this.gbIntervalle.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbIntervalle.Location = new System.Drawing.Point(0, 176);
			this.gbIntervalle.Name = "gbIntervalle";
			this.gbIntervalle.Size = new System.Drawing.Size(608, 88);
			this.gbIntervalle.TabIndex = 3;
			this.gbIntervalle.TabStop = false;
			this.gbIntervalle.Text = "Wartungsintervalle";
			// 
			// label66
			// 
			this.label66.Location = new System.Drawing.Point(208, 24);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(32, 23);
			this.label66.TabIndex = 13;
			this.label66.Text = "bis";
			// 
			// dateWartBis
			// 
			this.dateWartBis.AllowEmpty = true;
			this.dateWartBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateWartBis.Location = new System.Drawing.Point(296, 24);
			this.dateWartBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateWartBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateWartBis.Name = "dateWartBis";
			this.dateWartBis.Protected = true;
			this.dateWartBis.Size = new System.Drawing.Size(86, 20);
			this.dateWartBis.TabIndex = 12;
			this.dateWartBis.TabStop = false;
			// 
			// tbWartungWoche
			// 
			this.tbWartungWoche.BackColor = System.Drawing.SystemColors.Window;
			this.tbWartungWoche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWartungWoche.Format = null;
			this.tbWartungWoche.Location = new System.Drawing.Point(296, 56);
			this.tbWartungWoche.MaxLength = 3;
			this.tbWartungWoche.MaxValue = 520;
			this.tbWartungWoche.MinValue = 0;
			this.tbWartungWoche.Name = "tbWartungWoche";
			this.tbWartungWoche.Protected = false;
			this.tbWartungWoche.Size = new System.Drawing.Size(88, 20);
			this.tbWartungWoche.TabForwardHandling = true;
			this.tbWartungWoche.TabIndex = 2;
			this.tbWartungWoche.Text = "0";
			// 
			// dateNächsteWartung
			// 
			this.dateNächsteWartung.AllowEmpty = true;
			this.dateNächsteWartung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateNächsteWartung.Location = new System.Drawing.Point(504, 24);
			this.dateNächsteWartung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateNächsteWartung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateNächsteWartung.Name = "dateNächsteWartung";
			this.dateNächsteWartung.Protected = true;
			this.dateNächsteWartung.Size = new System.Drawing.Size(86, 20);
			this.dateNächsteWartung.TabIndex = 11;
			this.dateNächsteWartung.TabStop = false;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(392, 24);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(104, 23);
			this.label23.TabIndex = 10;
			this.label23.Text = "nächste Wartung";
			// 
			// dateWartung
			// 
			this.dateWartung.AllowEmpty = true;
			this.dateWartung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateWartung.Location = new System.Drawing.Point(112, 24);
			this.dateWartung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateWartung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateWartung.Name = "dateWartung";
			this.dateWartung.Protected = true;
			this.dateWartung.Size = new System.Drawing.Size(86, 20);
			this.dateWartung.TabIndex = 0;
			this.dateWartung.TabStop = false;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 24);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(96, 23);
			this.label27.TabIndex = 6;
			this.label27.Text = "letzte Wartung";
			// 
			// tbWartungMenge
			// 
			this.tbWartungMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbWartungMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWartungMenge.Format = "n2";
			this.tbWartungMenge.Location = new System.Drawing.Point(112, 56);
			this.tbWartungMenge.MaxLength = 19;
			this.tbWartungMenge.MaxValue = new Decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbWartungMenge.MinValue = new Decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbWartungMenge.Name = "tbWartungMenge";
			this.tbWartungMenge.Protected = false;
			this.tbWartungMenge.Size = new System.Drawing.Size(88, 20);
			this.tbWartungMenge.TabForwardHandling = true;
			this.tbWartungMenge.TabIndex = 1;
			this.tbWartungMenge.Text = "0,00";
			this.tbWartungMenge.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(208, 56);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(80, 23);
			this.label24.TabIndex = 1;
			this.label24.Text = "nach Wochen";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(80, 23);
			this.label21.TabIndex = 0;
			this.label21.Text = "nach Menge";
			// 
			// gbInspektion
			// 
			this.gbInspektion.Controls.Add(this.label67);
			this.gbInspektion.Controls.Add(this.dateinspektBis);
			this.gbInspektion.Controls.Add(this.tbInspektWochen);
			this.gbInspektion.Controls.Add(this.label39);
			this.gbInspektion.Controls.Add(this.dateNächsteInspekt);
			this.gbInspektion.Controls.Add(this.label32);
			this.gbInspektion.Controls.Add(this.label31);
			this.gbInspektion.Controls.Add(this.tbInspektMenge);
			this.gbInspektion.Controls.Add(this.label28);
			this.gbInspektion.Controls.Add(this.dateInspektion);
			this.gbInspektion.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbInspektion.Location = new System.Drawing.Point(0, 88);
			this.gbInspektion.Name = "gbInspektion";
			this.gbInspektion.Size = new System.Drawing.Size(608, 88);
			this.gbInspektion.TabIndex = 5;
			this.gbInspektion.TabStop = false;
			this.gbInspektion.Text = "Inspektionsintervalle";
			// 
			// label67
			// 
			this.label67.Location = new System.Drawing.Point(208, 16);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(32, 23);
			this.label67.TabIndex = 25;
			this.label67.Text = "bis";
			// 
			// dateinspektBis
			// 
			this.dateinspektBis.AllowEmpty = true;
			this.dateinspektBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateinspektBis.Location = new System.Drawing.Point(296, 24);
			this.dateinspektBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateinspektBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateinspektBis.Name = "dateinspektBis";
			this.dateinspektBis.Protected = true;
			this.dateinspektBis.Size = new System.Drawing.Size(86, 20);
			this.dateinspektBis.TabIndex = 24;
			this.dateinspektBis.TabStop = false;
			// 
			// tbInspektWochen
			// 
			this.tbInspektWochen.BackColor = System.Drawing.SystemColors.Window;
			this.tbInspektWochen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbInspektWochen.Format = null;
			this.tbInspektWochen.Location = new System.Drawing.Point(296, 56);
			this.tbInspektWochen.MaxLength = 3;
			this.tbInspektWochen.MaxValue = 520;
			this.tbInspektWochen.MinValue = 0;
			this.tbInspektWochen.Name = "tbInspektWochen";
			this.tbInspektWochen.Protected = false;
			this.tbInspektWochen.Size = new System.Drawing.Size(88, 20);
			this.tbInspektWochen.TabForwardHandling = true;
			this.tbInspektWochen.TabIndex = 2;
			this.tbInspektWochen.Text = "0";
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(392, 24);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(112, 23);
			this.label39.TabIndex = 22;
			this.label39.Text = "nächste Inspektion";
			// 
			// dateNächsteInspekt
			// 
			this.dateNächsteInspekt.AllowEmpty = true;
			this.dateNächsteInspekt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateNächsteInspekt.Location = new System.Drawing.Point(504, 24);
			this.dateNächsteInspekt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateNächsteInspekt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateNächsteInspekt.Name = "dateNächsteInspekt";
			this.dateNächsteInspekt.Protected = true;
			this.dateNächsteInspekt.Size = new System.Drawing.Size(86, 20);
			this.dateNächsteInspekt.TabIndex = 23;
			this.dateNächsteInspekt.TabStop = false;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(8, 56);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(80, 23);
			this.label32.TabIndex = 10;
			this.label32.Text = "nach Menge";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(208, 56);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(80, 23);
			this.label31.TabIndex = 11;
			this.label31.Text = "nach Wochen";
			// 
			// tbInspektMenge
			// 
			this.tbInspektMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbInspektMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbInspektMenge.Format = "n2";
			this.tbInspektMenge.Location = new System.Drawing.Point(112, 56);
			this.tbInspektMenge.MaxLength = 19;
			this.tbInspektMenge.MaxValue = new Decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbInspektMenge.MinValue = new Decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbInspektMenge.Name = "tbInspektMenge";
			this.tbInspektMenge.Protected = false;
			this.tbInspektMenge.Size = new System.Drawing.Size(88, 20);
			this.tbInspektMenge.TabForwardHandling = true;
			this.tbInspektMenge.TabIndex = 1;
			this.tbInspektMenge.Text = "0,00";
			this.tbInspektMenge.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 24);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(96, 23);
			this.label28.TabIndex = 16;
			this.label28.Text = "letzte Inspektion";
			// 
			// dateInspektion
			// 
			this.dateInspektion.AllowEmpty = true;
			this.dateInspektion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateInspektion.Location = new System.Drawing.Point(112, 24);
			this.dateInspektion.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateInspektion.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateInspektion.Name = "dateInspektion";
			this.dateInspektion.Protected = true;
			this.dateInspektion.Size = new System.Drawing.Size(86, 20);
			this.dateInspektion.TabIndex = 0;
			this.dateInspektion.TabStop = false;
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.label68);
			this.groupBox10.Controls.Add(this.datePrüflaufBis);
			this.groupBox10.Controls.Add(this.tbPrüfNachWochen);
			this.groupBox10.Controls.Add(this.label40);
			this.groupBox10.Controls.Add(this.datePrüflauf);
			this.groupBox10.Controls.Add(this.tbPrüfNachMenge);
			this.groupBox10.Controls.Add(this.label35);
			this.groupBox10.Controls.Add(this.label34);
			this.groupBox10.Controls.Add(this.label38);
			this.groupBox10.Controls.Add(this.dateNächsterPrüf);
			this.groupBox10.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox10.Location = new System.Drawing.Point(0, 0);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(608, 88);
			this.groupBox10.TabIndex = 4;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Prüflauf";
			// 
			// label68
			// 
			this.label68.Location = new System.Drawing.Point(208, 24);
			this.label68.Name = "label68";
			this.label68.Size = new System.Drawing.Size(32, 23);
			this.label68.TabIndex = 34;
			this.label68.Text = "bis";
			// 
			// datePrüflaufBis
			// 
			this.datePrüflaufBis.AllowEmpty = true;
			this.datePrüflaufBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.datePrüflaufBis.Location = new System.Drawing.Point(296, 24);
			this.datePrüflaufBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.datePrüflaufBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.datePrüflaufBis.Name = "datePrüflaufBis";
			this.datePrüflaufBis.Protected = true;
			this.datePrüflaufBis.Size = new System.Drawing.Size(86, 20);
			this.datePrüflaufBis.TabIndex = 33;
			this.datePrüflaufBis.TabStop = false;
			// 
			// tbPrüfNachWochen
			// 
			this.tbPrüfNachWochen.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrüfNachWochen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrüfNachWochen.Format = null;
			this.tbPrüfNachWochen.Location = new System.Drawing.Point(296, 56);
			this.tbPrüfNachWochen.MaxLength = 3;
			this.tbPrüfNachWochen.MaxValue = 520;
			this.tbPrüfNachWochen.MinValue = 0;
			this.tbPrüfNachWochen.Name = "tbPrüfNachWochen";
			this.tbPrüfNachWochen.Protected = false;
			this.tbPrüfNachWochen.Size = new System.Drawing.Size(88, 20);
			this.tbPrüfNachWochen.TabForwardHandling = true;
			this.tbPrüfNachWochen.TabIndex = 2;
			this.tbPrüfNachWochen.Text = "0";
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(392, 24);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(104, 23);
			this.label40.TabIndex = 31;
			this.label40.Text = "nächster Prüflauf";
			// 
			// datePrüflauf
			// 
			this.datePrüflauf.AllowEmpty = true;
			this.datePrüflauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.datePrüflauf.Location = new System.Drawing.Point(112, 24);
			this.datePrüflauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.datePrüflauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.datePrüflauf.Name = "datePrüflauf";
			this.datePrüflauf.Protected = true;
			this.datePrüflauf.Size = new System.Drawing.Size(86, 20);
			this.datePrüflauf.TabIndex = 0;
			this.datePrüflauf.TabStop = false;
			// 
			// tbPrüfNachMenge
			// 
			this.tbPrüfNachMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbPrüfNachMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPrüfNachMenge.Format = "n2";
			this.tbPrüfNachMenge.Location = new System.Drawing.Point(112, 56);
			this.tbPrüfNachMenge.MaxLength = 19;
			this.tbPrüfNachMenge.MaxValue = new Decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  65536});
			this.tbPrüfNachMenge.MinValue = new Decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  -2147418112});
			this.tbPrüfNachMenge.Name = "tbPrüfNachMenge";
			this.tbPrüfNachMenge.Protected = false;
			this.tbPrüfNachMenge.Size = new System.Drawing.Size(88, 20);
			this.tbPrüfNachMenge.TabForwardHandling = true;
			this.tbPrüfNachMenge.TabIndex = 1;
			this.tbPrüfNachMenge.Text = "0,00";
			this.tbPrüfNachMenge.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(208, 56);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(80, 23);
			this.label35.TabIndex = 23;
			this.label35.Text = "nach Wochen";
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 56);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(80, 23);
			this.label34.TabIndex = 22;
			this.label34.Text = "nach Menge";
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(8, 24);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(88, 23);
			this.label38.TabIndex = 28;
			this.label38.Text = "letzter Prüflauf";
			// 
			// dateNächsterPrüf
			// 
			this.dateNächsterPrüf.AllowEmpty = true;
			this.dateNächsterPrüf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateNächsterPrüf.Location = new System.Drawing.Point(504, 24);
			this.dateNächsterPrüf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateNächsterPrüf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateNächsterPrüf.Name = "dateNächsterPrüf";
			this.dateNächsterPrüf.Protected = true;
			this.dateNächsterPrüf.Size = new System.Drawing.Size(86, 20);
			this.dateNächsterPrüf.TabIndex = 32;
			this.dateNächsterPrüf.TabStop = false;
			// 
			// MeldungControl
			// 
			this.Controls.Add(this.gbMeldungen);
			this.Controls.Add(this.gbIntervalle);
			this.Controls.Add(this.gbInspektion);
			this.Controls.Add(this.groupBox10);
			this.Name = "MeldungControl";
			this.Size = new System.Drawing.Size(608, 472);
			this.gbMeldungen.ResumeLayout(false);
			this.gbIntervalle.ResumeLayout(false);
			this.gbInspektion.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
