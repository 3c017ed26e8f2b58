/*
 * Lets a user correct the BDE history entries (reported quantities and times) of one production
 * order and save the corrections position by position. FaHistoryLaden copies the order into a
 * CachedFA working copy held in kopieDerHistorie. Every edit, delete, auto-correction and
 * target/actual match changes only that copy and its CachedFAP positions. MaskenLaden and
 * ListViewFüllen build the filter combo boxes and the entry list from the copy. Selecting a row
 * sets aktHistory; FahEintragInMaske and FapEintragInMaske then show target, actual and current
 * values and unlock the field that fits the entry's status. The flags isLoading and
 * skipEventHandlers keep change and Leave handlers from writing back while the code fills controls
 * itself, and FaHistorySpeichern writes the copy to the database only on OK or a confirmed save
 * prompt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fenvito.Globalization;

using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;

using Benutzerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.Logging;

namespace PPS.Fertigungsaufträge.BDE
{

	/// <summary>
	/// Dialog zum Korrigieren der BDE-Meldungen zu einem Fertigungsauftrag.
	/// </summary>
	public class BDEKorrekturDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoComboBox cobArbeitsgang;
		private WindowsControlLibrary.FenvitoLabel labelArbeitsgang;
		private WindowsControlLibrary.FenvitoComboBox cobBearbeiter;
		private WindowsControlLibrary.FenvitoLabel labelBearbeiter;
		private WindowsControlLibrary.FenvitoLabel labelMaschine;
		private WindowsControlLibrary.FenvitoComboBox cobMaschine;
		private WindowsControlLibrary.FenvitoComboBox cobArt;
		private WindowsControlLibrary.FenvitoLabel labelArt;
		private FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.FenvitoLabel labelFA;
		private WindowsControlLibrary.FenvitoListView lvMeldungen;
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chMitarbeiter;
		private System.Windows.Forms.ColumnHeader chMaschine;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chDatum;
		private WindowsControlLibrary.FenvitoLabel laAusbring;
		private WindowsControlLibrary.EinheitenControl ucAktMaschine;
		private WindowsControlLibrary.EinheitenControl ucAktArbeiter;
		private WindowsControlLibrary.FenvitoLabel laNacharbeit;
		private WindowsControlLibrary.FenvitoLabel laAusschuss;
		private WindowsControlLibrary.EinheitenControl ucAktRüst;
		private System.Windows.Forms.GroupBox gpEdit;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader chBDE;
		/// <summary>
		/// Set by FahEintragInMaske while it fills the fields. The Akt Leave handlers check it so
		/// that filling a field in code is not taken as a user edit and fed back into
		/// kopieDerHistorie.
		/// </summary>
		private bool skipEventHandlers; 
		private System.Windows.Forms.Label labelBeschreibung;
		private WindowsControlLibrary.FenvitoLabel laMaschine;
		private WindowsControlLibrary.FenvitoLabel laArbeiter;
		private WindowsControlLibrary.FenvitoLabel laRüst;
		private WindowsControlLibrary.EinheitenControl ucIstMaschine;
		private WindowsControlLibrary.EinheitenControl ucSollMaschine;
		private WindowsControlLibrary.EinheitenControl ucIstArbeiter;
		private WindowsControlLibrary.EinheitenControl ucIstRüst;
		private WindowsControlLibrary.EinheitenControl ucSollArbeiter;
		private WindowsControlLibrary.EinheitenControl ucSollRüst;
		private WindowsControlLibrary.FenvitoLabel laEinzulagern;
		private WindowsControlLibrary.EinheitenControl ucEingelagert;
		private WindowsControlLibrary.EinheitenControl ucEinzulagern;
		private WindowsControlLibrary.FenvitoLabel laEingelagert;
		private WindowsControlLibrary.FenvitoLabel laGutmenge;
		private WindowsControlLibrary.FenvitoLabel laAkt;
		private WindowsControlLibrary.FenvitoLabel laIst;
		private WindowsControlLibrary.FenvitoLabel laSoll;
		private WindowsControlLibrary.EinheitenControl ucIstAusbring;
		private WindowsControlLibrary.EinheitenControl ucAktAusbring;
		private WindowsControlLibrary.EinheitenControl ucIstNacharbeit;
		private WindowsControlLibrary.EinheitenControl ucIstAusschuss;
		private WindowsControlLibrary.EinheitenControl ucIstGutmenge;
		private WindowsControlLibrary.EinheitenControl ucSollGutmenge;
		private WindowsControlLibrary.EinheitenControl ucAktNacharbeit;
		private WindowsControlLibrary.EinheitenControl ucAktAusschuss;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoLabel laKommentar1;
		private WindowsControlLibrary.EinheitenControl ucAktGutmenge;
		private WindowsControlLibrary.EinheitenControl ucSollNacharbeit;
		private WindowsControlLibrary.EinheitenControl ucSollAusschuss;
		private WindowsControlLibrary.EinheitenControl ucSollAusbring;
		private WindowsControlLibrary.FenvitoLabel laIstmenge;
		private WindowsControlLibrary.EinheitenControl ucMehrmenge;
		private WindowsControlLibrary.FenvitoLabel laMehrmenge;
		private WindowsControlLibrary.EinheitenControl ucIstmenge;
		private WindowsControlLibrary.FenvitoLabel laAusschussFAP;
		private WindowsControlLibrary.EinheitenControl ucNacharbeit;
		private WindowsControlLibrary.FenvitoLabel laNacharbeitFAP;
		private WindowsControlLibrary.EinheitenControl ucAusschuss;
		private WindowsControlLibrary.FenvitoLabel laKommentar2;
		private WindowsControlLibrary.FenvitoButton buLöschen;
		private WindowsControlLibrary.FenvitoButton buNeu;
		private WindowsControlLibrary.FenvitoLabel laGutmengeFAP;
		private WindowsControlLibrary.EinheitenControl ucGutmengeFAP;
		private WindowsControlLibrary.FenvitoButton buKorrektur;
		private WindowsControlLibrary.FenvitoLabel laWiderspruch;
		/// <summary>
		/// Working copy of the order and all its positions and history entries. Every change in the
		/// dialog goes here first; only FaHistorySpeichern transfers it to the real positions and
		/// database rows. It is null while no order is selected.
		/// </summary>
		private CachedFA kopieDerHistorie = null;
		/// <summary>
		/// Cached position whose summary is shown in the right group box. It is set from the
		/// selected list entry, from the Arbeitsgang combo, or after a delete, and is null when no
		/// single position applies.
		/// </summary>
		private CachedFAP aktCachedFap = null;
		/// <summary>
		/// History entry of the selected list row. It is the target of the Akt Leave handlers and
		/// of the delete button, and it is reset to null when it has been marked as deleted.
		/// </summary>
		private FertigungsauftragHistory aktHistory = null;
		/// <summary>
		/// Order being corrected. It is replaced on every picker change and set to null when
		/// StatusGültig rejects the order.
		/// </summary>
		private Fertigungsauftrag auftrag = null;
		/// <summary>
		/// True only for the constructor with the order picker. In that case MaskenLaden leaves the
		/// picker editable and StatusGültig always asks for edit mode.
		/// </summary>
		private bool faAuswahlMöglich;
		/// <summary>
		/// Records that this dialog entered the order's edit mode itself. OnClosed and a picker
		/// change leave edit mode only when this is set, so a mode the caller had opened stays
		/// active.
		/// </summary>
		private bool leaveEditMode = false;
		private WindowsControlLibrary.FenvitoButton buVergleich;
		private WindowsControlLibrary.FenvitoButton buSollIst;
		private WindowsControlLibrary.FenvitoLabel laEingesteuert;
		/// <summary>
		/// While true, the combo and picker change handlers do nothing. Set around every block that
		/// fills or resets combo boxes in code, so that each assignment does not trigger a separate
		/// list rebuild.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Only used by StatusGültig when no picker is shown: false means the caller already holds
		/// edit mode, so no QueryEditmode call is made.
		/// </summary>
		private bool checkEditMode = true;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Decimal places for quantities, read by setzeRundungsSummand. It is used by runde, by the
		/// nks format string and as MaxNachkommaStellen of every value field; -1 only until the
		/// constructor reads the setting.
		/// </summary>
		private int nks_int = -1;

		#region Konstruktoren

		/// <summary>
		/// Konstruktor, der eine Fertigungsauftragspicker anzeigt.
		/// </summary>
		public BDEKorrekturDialog()
		{
			// Stays None unless the permission check below aborts. OnClosing saves only for OK and
			// prompts only for Cancel.
			this.DialogResult = DialogResult.None;
			InitializeComponent();
			// Must run before Init, because Init copies nks_int into every field's
			// MaxNachkommaStellen.
			setzeRundungsSummand();

			// Without a current user the constructor stops here. The status filter, Init and the
			// OK/Cancel handlers are then never set up.
			if(Benutzerverwaltung.User.Current == null)
				return;
			// Read permission on role "56" is required; otherwise the dialog is marked Abort and
			// closed.
			if(!Benutzerverwaltung.User.Current.RolePermission(
				   "56",
				   CallaTia.RoleAccess.Read))
			{
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}

			// nur aktuelle Fertigungsaufträge auswählen können
			int[] statusList = new int[3];
			// The picker offers only orders in these three states, which are the same states
			// StatusGültig accepts.
			statusList[0] = FertigungsauftragStatus.Abgeschlossen.ID;
			statusList[1] = FertigungsauftragStatus.Ausgesteuert.ID;
			statusList[2] = FertigungsauftragStatus.Eingesteuert.ID;
			ucAuftrag.SuchStatus = statusList;

			if(Benutzerverwaltung.User.Current == null)
				return;
			// Must be true before Init, because MaskenLaden sets the picker's Protected flag from
			// it.
			faAuswahlMöglich = true;
			Init();

			// These handlers only set DialogResult and close. Saving is done in OnClosing.
			this.OkButton.Click += new EventHandler(OkButton_Click);
			this.AbbrechenButton.Click += new EventHandler(AbbrechenButton_Click);
		}


		/// <summary>
		/// Konstruktor mit Fertigungsauftrag
		/// </summary>
		/// <param name="fa"></param>
		/// <param name="checkEditMode">
		/// <c>true</c> wenn der Editiermodus noch nicht von der aufrufenden Ausgangsmaske aktiviert wurde.
		/// </param>
		public BDEKorrekturDialog(Fertigungsauftrag fa, bool checkEditMode)
			: base()
		{
			// Reads the decimals before anything can round with them.
			setzeRundungsSummand();
			this.DialogResult = DialogResult.None;
			this.checkEditMode = checkEditMode;
			auftrag = fa;
			// Fails fast on a missing user, a missing read permission, a null order or an invalid
			// status. StatusGültig also requests edit mode when checkEditMode is true, and may
			// show a message box.
			if(Benutzerverwaltung.User.Current == null
			   || !Benutzerverwaltung.User.Current.RolePermission("56",
						   CallaTia.RoleAccess.Read)
			   || auftrag == null
			   || !StatusGültig())
			{
				// Aborts before InitializeComponent, so no control of this dialog exists when
				// Close runs here.
				this.DialogResult = DialogResult.Abort;
				Close();
				return;
			}
			
			// Called before the picker and MaskenLaden use the order. MaskenLaden iterates
			// GetAllePositionen again.
			auftrag.GetAllePositionen();
			InitializeComponent();
			// The order is fixed in this mode, so the picker is read-only and faAuswahlMöglich
			// stays false.
			ucAuftrag.Protected = true;
			ucAuftrag.Fertigungsauftrag = auftrag;
			faAuswahlMöglich = false;
			// Must come before Init: Init calls MaskenLaden, which reads kopieDerHistorie.History
			// whenever auftrag is not null.
			FaHistoryLaden();
			Init();
			// Warns that an order in state Eingesteuert is locked for other users while the dialog
			// is open.
			laEingesteuert.Visible = (auftrag.Status == FertigungsauftragStatus.Eingesteuert);
		}
		#endregion

		#region private Methoden
		/// <summary>
		/// Shared setup for both constructors: list columns and context menu, button layout, first
		/// fill of combos and list, empty field values with their units, decimals and lower bounds.
		/// </summary>
		private void Init()
		{
			// The type array is indexed by each header's Index, so it stays correct if columns are
			// reordered in the designer. Only Menge is a number column open to edits; BDE is
			// read-only text.
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvMeldungen.Columns.Count];
			columnTypes[chPosition.Index] = FenvitoColumnTypes.Number;
			columnTypes[chArbeitsgang.Index] = FenvitoColumnTypes.Text;
			columnTypes[chMitarbeiter.Index] = FenvitoColumnTypes.Text;
			columnTypes[chMaschine.Index] = FenvitoColumnTypes.Text;
			columnTypes[chArt.Index] = FenvitoColumnTypes.Text;
			columnTypes[chMenge.Index] = FenvitoColumnTypes.NumberROText;
			columnTypes[chDatum.Index] = FenvitoColumnTypes.Text;
			columnTypes[chBDE.Index] = FenvitoColumnTypes.TextRO;
			lvMeldungen.SetColumnTypes(columnTypes);
			// Replaces the list's default context menu with a single delete item that runs the
			// same handler as the delete button.
			lvMeldungen.ContextMenu.MenuItems.Clear();
			lvMeldungen.ContextMenu.MenuItems.Add("Eintrag löschen  Entf",  new EventHandler(buLöschen_Click));
			EinlagernControlAnzeigen(false);

			// Widens OK and Cancel to 160 pixels and moves them left so the longer translated
			// captions fit. OK moves 170 pixels and Cancel 85, so the two stay side by side.
			OkButton.Width = 160;
			OkButton.Location = new System.Drawing.Point(OkButton.Location.X - 170, OkButton.Location.Y);
			OkButton.Text = Sprachtools.Translate("Änderungen übernehmen");
			AbbrechenButton.Width = 160;
			AbbrechenButton.Location = new System.Drawing.Point(AbbrechenButton.Location.X - 85, AbbrechenButton.Location.Y);
			AbbrechenButton.Text = Sprachtools.Translate("Änderungen verwerfen");

			// MaskenLaden(true) already fills the list. isLoading keeps the four SelectedIndex
			// assignments from rebuilding it again through the combo handlers.
			isLoading = true;
			MaskenLaden(true);
			cobArbeitsgang.SelectedIndex = 0;
			cobBearbeiter.SelectedIndex = 0;
			cobMaschine.SelectedIndex = 0;
			cobArt.SelectedIndex = 0;
			isLoading = false;
			// aktHistory is still null here, so this clears all value fields and, through
			// FapEintragInMaske, the position summary.
			FahEintragInMaske();
			labelBeschreibung.Text = Sprachtools.Translate("Über die BDE-Korrektur können bei ausgesteuerten und abgeschlossenen Fertigungsaufträgen die zurückgemeldeten " +
							  "Werte der einzelnen Ressourcen nachträglich verändert werden. " +
							  "Die Menge des entnommenen Materials bleibt hiervon unberührt.\n\n" +
							  "Die Summe von Ist- und Mehrmenge des letzten Arbeitsganges sollte bei "+
							  "abgeschlossenen Fertigungsaufträgen die eingelagerte Menge nicht überschreiten, da der Lagerbestand nicht " +
							  "automatisch angepasst wird.");
			
			// Seeds every field with zero in a fixed unit: the Rüst, Arbeiter and Maschine time
			// fields use unit 12 and every quantity field uses unit 32. FahEintragInMaske later
			// replaces these with the values of the selected entry.
			ucAktArbeiter.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucAktAusbring.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucAktAusschuss.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucAktGutmenge.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucAktMaschine.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucAktNacharbeit.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucAktRüst.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));

			ucIstArbeiter.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucIstAusbring.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucIstAusschuss.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucIstGutmenge.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucIstMaschine.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucIstNacharbeit.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucIstRüst.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));

			ucSollArbeiter.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucSollAusbring.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucSollAusschuss.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucSollGutmenge.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucSollMaschine.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));
			ucSollNacharbeit.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucSollRüst.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(12));

			ucGutmengeFAP.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucAusschuss.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucIstmenge.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucMehrmenge.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ucNacharbeit.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(32));


			// Limits every value field, including the stock fields, to the configured quantity
			// decimals. This matches the rounding done by runde in the Leave handlers.
			ucAktArbeiter.MaxNachkommaStellen = nks_int;
			ucAktAusbring.MaxNachkommaStellen = nks_int;
			ucAktAusschuss.MaxNachkommaStellen = nks_int;
			ucAktGutmenge.MaxNachkommaStellen = nks_int;
			ucAktMaschine.MaxNachkommaStellen = nks_int;
			ucAktNacharbeit.MaxNachkommaStellen = nks_int;
			ucAktRüst.MaxNachkommaStellen = nks_int;
			ucIstArbeiter.MaxNachkommaStellen = nks_int;
			ucIstAusbring.MaxNachkommaStellen = nks_int;
			ucIstAusschuss.MaxNachkommaStellen = nks_int;
			ucIstGutmenge.MaxNachkommaStellen = nks_int;
			ucIstMaschine.MaxNachkommaStellen = nks_int;
			ucIstNacharbeit.MaxNachkommaStellen = nks_int;
			ucIstRüst.MaxNachkommaStellen = nks_int;
			ucSollArbeiter.MaxNachkommaStellen = nks_int;
			ucSollAusbring.MaxNachkommaStellen = nks_int;
			ucSollAusschuss.MaxNachkommaStellen = nks_int;
			ucSollGutmenge.MaxNachkommaStellen = nks_int;
			ucSollMaschine.MaxNachkommaStellen = nks_int;
			ucSollNacharbeit.MaxNachkommaStellen = nks_int;
			ucSollRüst.MaxNachkommaStellen = nks_int;
			ucGutmengeFAP.MaxNachkommaStellen = nks_int;
			ucAusschuss.MaxNachkommaStellen = nks_int;
			ucIstmenge.MaxNachkommaStellen = nks_int;
			ucMehrmenge.MaxNachkommaStellen = nks_int;
			ucNacharbeit.MaxNachkommaStellen = nks_int;
			ucEingelagert.MaxNachkommaStellen = nks_int;
			ucEinzulagern.MaxNachkommaStellen = nks_int;

			// new Decimal(0,0,0,false,1) is 0.0, a zero with one decimal place. It sets a lower
			// bound of zero on the editable time fields and on Mehrmenge, Ausschuss and
			// Nacharbeit.
			ucAktArbeiter.MinValue = new Decimal(0, 0, 0, false, 1);
			ucAktMaschine.MinValue = new Decimal(0, 0, 0, false, 1);
			ucAktRüst.MinValue = new Decimal(0, 0, 0, false, 1);
			ucMehrmenge.MinValue = new Decimal(0, 0, 0, false, 1);
			ucAusschuss.MinValue = new Decimal(0, 0, 0, false, 1);
			ucNacharbeit.MinValue = new Decimal(0, 0, 0, false, 1);

			// Starts keyboard input on the Arbeitsgang filter.
			cobArbeitsgang.Focus();
		}

		/// <summary>
		/// Accepts an order in state Ausgesteuert, Eingesteuert or Abgeschlossen, and gets edit
		/// mode for it when needed. On false the caller discards the order.
		/// </summary>
		private bool StatusGültig()
		{
			if(auftrag == null)
				return false;
			// Any other status shows a warning and clears auftrag, so callers see no order.
			if(auftrag != null && auftrag.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert 
				&& auftrag.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert
				&& auftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag muss eingesteuert, ausgesteuert oder abgeschlossen sein."),
					Sprachtools.Translate("Korrektur der BDE-Daten"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				auftrag = null;
				return false;
			}
			else if(faAuswahlMöglich || checkEditMode)
			{
				//Editiermodus
				try
				{
					if (!auftrag.Editiermodus)
					{
						// QueryEditmode is expected to throw when another user holds the order.
						// The catch shows that message together with the hint that exclusive
						// access is needed.
						auftrag.QueryEditmode();
						// Set only when this dialog opened edit mode, so OnClosed does not end a
						// mode that was already active.
						leaveEditMode = true;
					}
				}
				catch (Exception e)
				{
					MessageBox.Show(Sprachtools.Translate(e.Message) + "\n" + Sprachtools.Translate("Die BDE-Korrektur erfordert exklusiven Zugriff auf den Fertigungsauftrag."),
						Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					// The order keeps its value here; the constructor aborts, and the picker
					// handler resets both picker and auftrag.
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Speichert alle Änderungen der internen History-Struktur.
		/// </summary>
		/// <returns>
		/// <c>true</c> falls gespeichert wurde und kein Fehler aufgetreten ist.
		/// </returns>
		private bool FaHistorySpeichern()
		{
			// Returns false when nothing changed. OnClosing then switches an OK result to Cancel,
			// so a caller sees OK only after an actual save.
			if(kopieDerHistorie == null || ! kopieDerHistorie.IsModified)
				return false;

			// Each modified cached position is saved in its own transaction. When a later position
			// fails, the positions already committed stay saved.
			foreach(CachedFAP chap in kopieDerHistorie.Positionen)
			{
				if(chap.Modified)
				{
					FertigungsauftragPosition fap = chap.FertigungsauftragPosition;
					// Marks the real position dirty before its values are overwritten from the
					// cached copy.
					fap.SetModified();
					try
					{
						// A log entry per corrected position; a failure to write it is swallowed
						// so the save continues.
						History.SaveLogInfo(auftrag.VolleNummer + "   " + Sprachtools.Translate("BDE-Korrektur, Arbeitsgang {0}", new object[] { fap.ToString() }),
							auftrag, HistoryTables.Fertigungsauftrag);
					}
					catch
					{}
					// Copies the summary values from the cache into the real position. IstMenge is
					// skipped for Fremdfertigung, where quantities are carried as Mehrarbeit.
					fap.Mehrarbeit = chap.Mehrarbeit;
					if (!chap.IstFremdfertigung)
						fap.IstMenge = chap.IstMenge;
					fap.Nacharbeit = chap.Nacharbeit;
					fap.Ausschuss = chap.Ausschuss;
					fap.IstZeit = chap.IstZeit;
					fap.IstZeitMaschine = chap.IstZeitMaschine;
					fap.RüstzeitIst = chap.RüstzeitIst;

					#region Aktuelle History-Liste für den Arbeitsgang erstellen
					// Rebuilds the position's history: kept and newly split entries go to
					// tempHistoryList, entries to remove go to entfernteEinträge.
					ArrayList tempHistoryList = new ArrayList();	// Einträge, die nicht verändert wurden
					ArrayList entfernteEinträge = new ArrayList();	// Einträge, die geändert wurden --> Löschen
					// Running good quantity of the position. Reported quantities raise it, and
					// Ausschuss entries lower it, including scrap that cancels a report on the
					// same day. It decides when reports exceed SollMenge.
					WertEinheit aktuelleMenge = new WertEinheit(0, fap.IstMenge.AktEinheit);
					// Running sums in the position's unit. Every kept entry passes through
					// UpdateFertigungsauftragHistory in list order.
					LaufendeSummen ls = new LaufendeSummen(fap.IstMenge.AktEinheit);
					for(int i = 0; i < chap.History.Count; i++)
					{
						FertigungsauftragHistory fah = (FertigungsauftragHistory)chap.History[i];
						// Zero-valued entries are dropped. This includes entries emptied by the
						// merge below when the outer loop reaches them.
						if(fah.Wert.Wert == 0)
						{ // löschen. Wird vor der Transaktion wirklich gelöscht.
							fah.MarkedAsDeleted = true;
						}
						// Virtual entries are neither kept nor deleted, so they are absent from
						// fap.History after the save.
						if(!fah.IstVirtuell)
						{
							if(fah.MarkedAsDeleted)
								entfernteEinträge.Add(fah);
							else
							{
								// Zeiten addieren, die am gleichen Tag und für den gleichen Mitarbeiter/Maschine eingetragen wurden
								for(int j = i+1; j < chap.History.Count; j++)
								{
									FertigungsauftragHistory fah2 = (FertigungsauftragHistory)chap.History[j];
									if(fah2.EingetragenAm == null || fah.EingetragenAm == null ||
									   fah2.EingetragenAm.Date != fah.EingetragenAm.Date)
										break;
									if(!fah2.MarkedAsDeleted &&
									   fah2.Status == fah.Status &&
									   fah2.ArbeitskraftID == fah.ArbeitskraftID &&
									   fah2.MaschinenID == fah.MaschinenID &&
									   fah2.Wert.AktEinheit.Kategorie == fah.Wert.AktEinheit.Kategorie)
									{ // aggregieren
										// The merged entry is zeroed rather than removed, because
										// the outer loop still has to pass over it and will mark
										// it as deleted.
										fah.Wert = fah.Wert + fah2.Wert;
										fah2.Wert.Wert = 0;
									}
								}
								// Rest
								if(fah.Status == ArbeitsgangStatus.Zurückgemeldet)
								{
									// For Fremdfertigung every reported quantity is stored as
									// Mehrarbeit, with no comparison against SollMenge.
									if(chap.IstFremdfertigung)
									{
										fah.Status = ArbeitsgangStatus.Mehrarbeit;
										ls.UpdateFertigungsauftragHistory(fah);
										tempHistoryList.Add(fah);
									}
									else
									{
										#region Stornierte Ausschusseinträge beachten
										// die dem Eintrag zeitlich folgen, und am gleichen Tag erfolgt sind
										for(int j = i+1; j < chap.History.Count; j++)
										{
											FertigungsauftragHistory fah2 = (FertigungsauftragHistory)chap.History[j];
											if(fah.EingetragenAm == null || fah2.EingetragenAm == null ||
												fah2.EingetragenAm.Date != fah.EingetragenAm.Date)
												break;
											if(fah2.Status == ArbeitsgangStatus.Ausschuss && !fah2.MarkedAsDeleted)
											{
												// A flagged entry was already taken by an earlier
												// report; the scan stops so it cannot be counted
												// twice.
												if(fah2.BeiBerechnungIgnorieren)
													// wurde von einem vorherigen Eintrag schon übernommen.
													break; 
												fah2.BeiBerechnungIgnorieren = true;
												aktuelleMenge = aktuelleMenge - fah2.Wert;
											}
										}
										#endregion
										#region Meldung Mehrarbeit (darf nicht stornierten Ausschuss enthalten)
										FertigungsauftragHistory fahMehrarbeit = null;
										// Splits a report at SollMenge. Example with SollMenge 100
										// and running total 60: a report of 50 gives 110, so 10
										// becomes a new Mehrarbeit entry and the report keeps 40.
										// If the running total is already 100 or more before the
										// report, the whole report becomes Mehrarbeit.
										WertEinheit mengeOhneThisWert = aktuelleMenge;
										aktuelleMenge = aktuelleMenge + fah.Wert;
										if(mengeOhneThisWert >= fap.SollMenge)
											fah.Status = ArbeitsgangStatus.Mehrarbeit;
										else if(aktuelleMenge > fap.SollMenge)
										{
											WertEinheit mehrarbeit = aktuelleMenge - fap.SollMenge;
											fah.Wert = fah.Wert - mehrarbeit;
											// The split-off entry copies worker, machine, pool
											// size, BDE flag, name, machine text, date and
											// Sollmenge, so it is listed and summed like the
											// original.
											fahMehrarbeit = new FertigungsauftragHistory(fah.FapID, fah.ArbeitskraftID, 
												fah.MaschinenID, ArbeitsgangStatus.Mehrarbeit, mehrarbeit, fah.PoolGröße,
												fah.BDEEingabe);
											fahMehrarbeit.ArbeitskraftName = fah.ArbeitskraftName;
											fahMehrarbeit.Maschinenbezeichung = fah.Maschinenbezeichung;
											fahMehrarbeit.EingetragenAm = fah.EingetragenAm;
											fahMehrarbeit.Sollmenge = fah.Sollmenge;
										}
										#endregion
										ls.UpdateFertigungsauftragHistory(fah);
										tempHistoryList.Add(fah);
										if(fahMehrarbeit != null)
										{
											ls.UpdateFertigungsauftragHistory(fahMehrarbeit);
											tempHistoryList.Add(fahMehrarbeit);
										}
									}
								}
								else if(fah.Status == ArbeitsgangStatus.Ausschuss)
								{
									// Subtracted only when not already counted as cancelled scrap
									// by the report scan above.
									if(!fah.BeiBerechnungIgnorieren)
									{	
										aktuelleMenge -= fah.Wert;
									}
									ls.UpdateFertigungsauftragHistory(fah);
									tempHistoryList.Add(fah);
								}
								else
								{
									ls.UpdateFertigungsauftragHistory(fah);
									tempHistoryList.Add(fah);
								}
								// die Eigenschaft ist für die Methoden im voherigen IF-Block
								fah.BeiBerechnungIgnorieren = false;
							}
						} // end if(!fah.IstVirtuell)
					}
					#endregion
					#region History aktualisieren
					// Order inside the transaction: replace the position's history list, delete
					// removed rows, update or insert kept rows, then save the quantities. A
					// rollback on ApplicationException discards this position's changes and stops
					// the whole save.
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					try
					{
						fap.History = tempHistoryList;
						foreach(FertigungsauftragHistory fah in entfernteEinträge)
							fah.Delete();
						
						foreach(FertigungsauftragHistory fah in tempHistoryList)
							fah.Update();
						fap.SaveMengen();
						Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					}
					catch(ApplicationException appEx)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
						System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten.\r\n{0}", new object[] { appEx.Message }), Sprachtools.Translate("BDE-Korrektur"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return false;
					}
					#endregion
				} // end if(chap.Modified)
			}
			return true;
		}

		/// <summary>
		/// Loads a new working copy of auftrag and clears the current selection. Positions whose
		/// history does not match their summary (BDEHistoryStimmt false) are offered to the
		/// auto-correction dialog, and the positions the user keeps there are auto-corrected.
		/// isLoading stays true meanwhile.
		/// </summary>
		private void FaHistoryLaden()
		{
			isLoading = true;
			ArrayList inkonsistenteFAP = new ArrayList();
			kopieDerHistorie = null;
			aktCachedFap = null;
			aktHistory = null;
			if(auftrag != null)
			{
				kopieDerHistorie = new CachedFA(auftrag);
				foreach(CachedFAP chap in kopieDerHistorie.Positionen)
				{
					if(!chap.BDEHistoryStimmt)
					{
						inkonsistenteFAP.Add(chap);
					}
				}
			}
			if(inkonsistenteFAP.Count > 0)
			{
				// The dialog is owned by this.Owner because the form may not be shown yet when the
				// constructor calls this.
				BDEKorrekturArbeitsgangAutoKorrekturDialog dlgAgAutoKorrektur = new BDEKorrekturArbeitsgangAutoKorrekturDialog(inkonsistenteFAP);
				dlgAgAutoKorrektur.ShowDialog(this.Owner);
				foreach(CachedFAP chap in dlgAgAutoKorrektur.ZuKorrigierendeFAP)
					chap.HistoryAutoKorrektur();
				dlgAgAutoKorrektur.Dispose();
			}
			isLoading = false;
		}

		/// <summary>
		/// Gibt die Positionsnummer des angegebenen Arbeitsgangs zurück.
		/// </summary>
		/// <param name="fapID"></param>
		/// <returns></returns>
		string GetArbeitsgangPosition(int fapID)
		{
			// Looks up the position by ID among the Arbeitsgang combo items, so it only works
			// after MaskenLaden has filled the combo. Positions not listed there, and any
			// exception, give an empty string.
			try
			{
				foreach(object ob in cobArbeitsgang.Items)
				{
					if(ob is FertigungsauftragPosition &&
						((FertigungsauftragPosition)ob).ID == fapID)
					{
						return ((FertigungsauftragPosition)ob).PositionsNummerText;
					}
				}
			}
			catch
			{}
			return "";
		}

		/// <summary>
		/// Gibt den Namen des Arbeitsgangs zurück.
		/// </summary>
		/// <param name="fapID"></param>
		/// <returns></returns>
		string GetArbeitsgangName(int fapID)
		{
			// Same lookup as GetArbeitsgangPosition, returning the description instead. It gives
			// an empty string for positions not in the combo.
			try
			{
				foreach(object ob in cobArbeitsgang.Items)
				{
					if(ob is FertigungsauftragPosition &&
						((FertigungsauftragPosition)ob).ID == fapID)
					{
						return ((FertigungsauftragPosition)ob).Bezeichnung;
					}
				}
			}
			catch
			{}
			return "";
		}

		/// <summary>
		/// Lässt die Kombobox der gewünschten Spalte aus den History-Einträgen entstehen
		/// und lädt die Einträge in die Tabelle.
		/// </summary>
		/// <param name="listViewAktualisieren"></param>
		private void MaskenLaden(bool listViewAktualisieren)
		{
			// Rebuilds the four filter combos from the current order. The Tag of the Arbeitsgang,
			// Bearbeiter and Maschine combos holds an ArrayList of IDs parallel to Items, with 0
			// for the leading "Alle" row. Clearing Items fires the change handlers, which is why
			// callers set isLoading first.
			ucAuftrag.Protected = !faAuswahlMöglich;
			// Arbeitsgangspositionen und Maschinen in Comboboxen entstehen lassen:

			if(listViewAktualisieren)
				lvMeldungen.Items.Clear();

			cobArbeitsgang.Items.Clear();
			cobArbeitsgang.Items.Add("Alle");
			cobArbeitsgang.Tag = new ArrayList();
			((ArrayList)cobArbeitsgang.Tag).Add(0);
			cobBearbeiter.Items.Clear();
			cobBearbeiter.Items.Add("Alle");
			cobBearbeiter.Tag = new ArrayList();
			((ArrayList)cobBearbeiter.Tag).Add(0);
			cobMaschine.Items.Clear();
			cobMaschine.Items.Add("Alle");
			cobMaschine.Tag = new ArrayList();
			((ArrayList)cobMaschine.Tag).Add(0);
			cobArt.Items.Clear();
			cobArt.Items.Add("Alle");
			if(auftrag != null)
			{
				#region Comboboxen füllen, Listview füllen

				bool rüstungIstErfasst = false, zeitIstErfasst = false, zurückIstErfasst = false, 
					nachIstErfasst = false, ausschussIstErfasst = false;
				// Arbeitsgangspositionen für sortierte Einfügung 

				foreach(FertigungsauftragPosition fap in auftrag.GetAllePositionen())
				{	// FAP einsortiert in Combobox Arbeitsgang
					// Only Arbeitsgang positions with an Eigenleistung are listed. History entries
					// of other positions show an empty position and name in the list.
					if(fap.Typ == PositionsTyp.Arbeitsgang
						&& fap.TechPosition.Arbeitsgang.Eigenleistung != null)
					{
						FertigungsauftragPositionComparer comp = new FertigungsauftragPositionComparer();
						int i;
						// Insertion sort with FertigungsauftragPositionComparer, starting after
						// "Alle". Example: with items Alle, 10, 30, position 20 stops at index 2
						// and is inserted before 30. The ID goes into Tag at the same index.
						for(i=1; i<this.cobArbeitsgang.Items.Count; i++)
						{	// hier ist die Alle-Zeile schon drin, daher ab 1
							if(comp.Compare(fap, (FertigungsauftragPosition)cobArbeitsgang.Items[i])<0)
							{	// vorher nächsten FAP gefunden, neuer einzugliedern
								break;
							}
						}
						this.cobArbeitsgang.Items.Insert(i,fap);
						((ArrayList)this.cobArbeitsgang.Tag).Insert(i, fap.ID);
					}
				}
				#endregion
				// Einträge
				foreach(FertigungsauftragHistory fah in kopieDerHistorie.History)
				{
					if(!fah.MarkedAsDeleted)
					{
						#region Personen- und Maschinen-Comboboxen befüllen
						if(fah.IstPersonaleintrag)
						{
							// Workers are de-duplicated by ID through Tag, then inserted in name
							// order with String.Compare. Two workers with the same name give two
							// equal rows, while the list filter compares by name.
							bool notInList = true;
							foreach(int arbId in ((ArrayList)cobBearbeiter.Tag))
								if(arbId == fah.ArbeitskraftID)
								{
									notInList = false;
									break;
								}
							if(notInList)
							{
								
								int i;
								for(i=1; i<((ArrayList)cobBearbeiter.Tag).Count; i++)
								{	
									if(String.Compare((string)cobBearbeiter.Items[i],fah.ArbeitskraftName)>0)
									{	
										break;
									}
								}
								cobBearbeiter.Items.Insert(i,fah.ArbeitskraftName);
								((ArrayList)cobBearbeiter.Tag).Insert(i, fah.ArbeitskraftID);
							}
						}
						if(fah.IstMaschineneintrag)
						{
							bool notInList = true;
							foreach(int maId in ((ArrayList)cobMaschine.Tag))
								if(maId == fah.MaschinenID)
								{
									notInList = false;
									break;
								}
							if(notInList)
							{
								int i;
								for(i=1; i<((ArrayList)cobMaschine.Tag).Count; i++)
								{	
									if(String.Compare((string)cobMaschine.Items[i],fah.Maschinenbezeichung)>0)
									{	
										break;
									}
								}
								cobMaschine.Items.Insert(i,fah.Maschinenbezeichung);
								((ArrayList)cobMaschine.Tag).Insert(i, fah.MaschinenID);
							}
						}
						#endregion
						#region Rückmeldungsarten ermitteln
						// Records which report types occur, so cobArt offers only types that have
						// entries.
						if(fah.Status == ArbeitsgangStatus.Zurückgemeldet)
						{
							zurückIstErfasst = true;
						}
						else if(fah.Status == ArbeitsgangStatus.Nacharbeit)
						{
							nachIstErfasst = true;
						}
						else if(fah.Status == ArbeitsgangStatus.Ausschuss)
						{
							ausschussIstErfasst = true;
						}
						else if(fah.Status == ArbeitsgangStatus.Zeiterfassung)
						{
							zeitIstErfasst = true;
						}
						else if(fah.Status == ArbeitsgangStatus.Rüstzeit)
						{
							rüstungIstErfasst = true;
						}
						#endregion
					}
				}
				// Fixed order: single types first, then nurPositionen when any quantity type
				// exists, and nurZeiten when any time type exists.
				if(rüstungIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.Rüstzeit);
				if(zeitIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.Zeiterfassung);
				if(zurückIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.Zurückgemeldet);
				if(ausschussIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.Ausschuss);
				if(nachIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.Nacharbeit);
				if(zurückIstErfasst || ausschussIstErfasst || nachIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.nurPositionen);
				if(rüstungIstErfasst || zeitIstErfasst)
					cobArt.Items.Add(ArbeitsgangStatus.nurZeiten);

				if(listViewAktualisieren)
					ListViewFüllen();
			}
		}
		
		/// <summary>
		/// Lädt die vorhandenen History-Einträge mit allen Filtereinstellungen
		/// in die Listview.
		/// </summary>
		private void ListViewFüllen()
		{
			// Fills the list from the working copy using the current combo selections. It leaves
			// aktHistory and the fields alone.
			if(kopieDerHistorie == null)
				return;
			lvMeldungen.SuspendLayout();
			ArrayList filteredHistory;
			// Einträge zum Arbeitsgang holen
			int fapId = cobArbeitsgang.SelectedIndex > 0 ? ((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID : 0;

			ArrayList hist;			// Request der Einträge
			if(fapId == 0)			// Alle
				hist = kopieDerHistorie.History;
			else
				hist = kopieDerHistorie.GetLwFap(fapId).History;
			// Filter der Comboboxen
			if(cobArt.SelectedIndex > 0 || 
				cobBearbeiter.SelectedIndex > 0 ||
				cobMaschine.SelectedIndex > 0)
			{
				string bearbeiter = cobBearbeiter.SelectedIndex > 0 ? 
					(string)cobBearbeiter.SelectedItem : "";
				string maschine = cobMaschine.SelectedIndex > 0 ? 
					(string)cobMaschine.SelectedItem : "";
				ArbeitsgangStatus art = cobArt.SelectedIndex > 0 ? 
					(ArbeitsgangStatus)cobArt.SelectedItem : null;
				ArbeitsgangStatus art2 = art == ArbeitsgangStatus.BearbeitungBeendet ? 
					ArbeitsgangStatus.Zeiterfassung : null;
				art2 = art == ArbeitsgangStatus.Rüstende ? 
					ArbeitsgangStatus.Rüstzeit : null;
				filteredHistory = new ArrayList();
				foreach(FertigungsauftragHistory fah in hist)
				{
					if((bearbeiter == "" || bearbeiter == fah.ArbeitskraftName) 
						&& (maschine == "" || maschine == fah.Maschinenbezeichung) 
						&& (art == null || art == fah.Status || (art2 != null && art2 == fah.Status)
						  || (art == ArbeitsgangStatus.nurZeiten && (fah.Status == ArbeitsgangStatus.Rüstzeit || fah.Status == ArbeitsgangStatus.Zeiterfassung))
						  || (art == ArbeitsgangStatus.nurPositionen && (fah.Status == ArbeitsgangStatus.Zurückgemeldet || fah.Status == ArbeitsgangStatus.Ausschuss || fah.Status == ArbeitsgangStatus.Nacharbeit))
						)
					   )
					{
						filteredHistory.Add(fah);
					}
				}
			}
			else
				filteredHistory = hist;
			// AddListViewItem skips entries marked as deleted, so the list never shows them even
			// when the unfiltered history still holds them.
			lvMeldungen.Items.Clear();
			foreach(FertigungsauftragHistory fah in filteredHistory)
				AddListViewItem(fah);
			// Re-applies the list's current sort after the rows are added.
			lvMeldungen.SortBy();
			lvMeldungen.ResumeLayout();
		}
	
		/// <summary>
		/// Fügt einen Eintrag in die Liste im GUI ein.
		/// Es wird nicht ngeprüft, ob der Eintrag auch in der GUI-Liste dargestellt werden soll.
		/// Ebenso wird keine zukünftige PosNr (Mehrarbeit) beachtet.
		/// </summary>
		/// <param name="fah"></param>
		private void AddListViewItem(FertigungsauftragHistory fah)
		{
			if(fah.MarkedAsDeleted)
				return;
			// Pre-creates one subitem per column, so the column Index values below can be written
			// directly.
			ListViewItem item = new ListViewItem(new string[lvMeldungen.Columns.Count]);
			item.Tag = fah;
			item.SubItems[chPosition.Index].Text = GetArbeitsgangPosition(fah.FapID);
			item.SubItems[chArbeitsgang.Index].Text = GetArbeitsgangName(fah.FapID);
			item.SubItems[chMitarbeiter.Index].Text = fah.ArbeitskraftName;
			item.SubItems[chMaschine.Index].Text = fah.Maschinenbezeichung;
			item.SubItems[chArt.Index].Text = fah.Status.ToString();
			item.SubItems[chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fah.Wert);
			item.SubItems[chBDE.Index].Text = fah.BDEEingabe ? "manuell" : "autom.";
			// Virtual entries have no date and are labelled as coming from an order.
			// FahEintragInMaske does not unlock them and the delete button stays disabled for
			// them.
			if(fah.IstVirtuell)
			{
				item.SubItems[chDatum.Index].Text = "";
				item.SubItems[chBDE.Index].Text = "Bestellung";
			}
			else if(fah.EingetragenAm != null)
				item.SubItems[chDatum.Index].Text = fah.EingetragenAm.Date.ToString();
			lvMeldungen.Items.Add(item);
			// New, unsaved entries are blue, or gray when virtual. Stored entries use the normal
			// text colour.
			if(fah.IsNew)
			{
				if(fah.IstVirtuell)
					item.ForeColor = System.Drawing.Color.Gray;
				else
					item.ForeColor = System.Drawing.Color.Blue;
			}
			else
				item.ForeColor = System.Drawing.SystemColors.ControlText;
		}

		/// <summary>
		/// Refreshes only the Menge column of the rows now in the list, after a Leave handler
		/// changed values. Rows for entries newly created by UpdateHistory must be added with
		/// AddListViewItem.
		/// </summary>
		private void WertInListViewAktualisieren()
		{
			foreach(ListViewItem item in lvMeldungen.Items)
			{
				item.SubItems[chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(((FertigungsauftragHistory)item.Tag).Wert);
			}
		}

		/// <summary>
		/// Lädt die Masken-Felder für Fertigungsauftragsposition und 
		/// FertigungsauftragsHistoryPosition anhand des kopieDerHistory und aktCachedFap.
		/// </summary>
		private void FahEintragInMaske()
		{
			// Shows the selected entry: Soll and Ist of its position, plus the entry's value in
			// the one Akt field its status allows. skipEventHandlers stays set until the end, so
			// the Leave events caused by the assignments do not change the copy.
			skipEventHandlers = true;
			this.SuspendLayout();

			// Both buttons stay disabled unless FapEintragInMaske finds a cached position.
			buSollIst.Enabled = false;
			buVergleich.Enabled = false;

			if(auftrag == null)
			{
				aktHistory = null;
				aktCachedFap = null;
			}
			// A selected entry that has just been deleted is dropped, along with its position.
			if(aktHistory != null && aktHistory.MarkedAsDeleted)
			{
				aktHistory = null;
				aktCachedFap = null;
			}
			for(int i = 0; i < 2; i++)
			{
				ucAktArbeiter.WertEinheit = null;
				ucAktAusbring.WertEinheit = null;
				ucAktAusschuss.WertEinheit = null;
				ucAktGutmenge.WertEinheit = null;
				ucAktMaschine.WertEinheit = null;
				ucAktNacharbeit.WertEinheit = null;
				ucAktRüst.WertEinheit = null;
			}

			// Locks every editable field first; the status branch below reopens only the one that
			// fits.
			ucAktArbeiter.Protected = true; 
			ucAktAusbring.Protected  = true;  
			ucAktAusschuss.Protected  = true;  
			ucAktMaschine.Protected  = true;
			ucAktNacharbeit.Protected  = true;  
			ucAktRüst.Protected  = true;   
			ucIstmenge.Protected  = true;    
			ucMehrmenge.Protected   = true; 
			ucAusschuss.Protected = true;   
			ucNacharbeit.Protected  = true;  
			ucAktAusbring.TabStop = false;
			ucAktAusschuss.TabStop = false;
			ucAktNacharbeit.TabStop = false;
			ucAktRüst.TabStop = false;
			ucAktArbeiter.TabStop = false;
			ucAktMaschine.TabStop = false;
			ucIstmenge.TabStop = false;    
			ucMehrmenge.TabStop = false; 
			ucAusschuss.TabStop = false;   
			ucNacharbeit.TabStop = false;  

			// No entry is selected: all Soll and Ist fields are cleared. FapEintragInMaske still
			// shows the position summary when aktCachedFap was set from the Arbeitsgang combo.
			if(aktHistory == null)
			{
				ucIstArbeiter.WertEinheit = null;
				ucIstAusbring.WertEinheit = null;
				ucIstAusschuss.WertEinheit = null;
				ucIstGutmenge.WertEinheit = null;
				ucIstMaschine.WertEinheit = null;
				ucIstNacharbeit.WertEinheit = null;
				ucIstRüst.WertEinheit = null;
				ucSollArbeiter.WertEinheit = null;
				ucSollAusbring.WertEinheit = null;
				ucSollAusschuss.WertEinheit = null;
				ucSollGutmenge.WertEinheit = null;
				ucSollMaschine.WertEinheit = null;
				ucSollNacharbeit.WertEinheit = null;
				ucSollRüst.WertEinheit = null;
				ucIstmenge.WertEinheit = null;
				ucMehrmenge.WertEinheit = null;
				ucAusschuss.WertEinheit = null;
				ucNacharbeit.WertEinheit = null;
				FapEintragInMaske();
				this.ResumeLayout();
				skipEventHandlers = false;
				return;
			}

			// The selected entry defines the current position for FapEintragInMaske and for the
			// position-level Leave handlers.
			aktCachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

			// aktCachedFap wird hier nicht im FapEintragInMaske zugewiesen, da er in anderem Zusammenhang 
			// auch von dort gebraucht wird.
			CachedFAP c = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			if(c!=null)
			{
				// Soll times show zero in the time unit when the position does not plan that
				// resource (bRüstZeit, bZeit, bZeitMaschine false).
				ucSollArbeiter.WertEinheit = c.SollZeit;
				ucSollAusbring.WertEinheit = c.SollMenge;
				if(c.bRüstZeit)
					ucSollRüst.WertEinheit = c.RüstzeitSoll;
				else
					ucSollRüst.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(12));
				if(c.bZeit)
					ucSollArbeiter.WertEinheit = c.SollZeit;
				else
					ucSollArbeiter.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(12));
				if(c.bZeitMaschine)
					ucSollMaschine.WertEinheit = c.SollZeitMaschine;
				else
					ucSollMaschine.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(12));
				// Ist output is good quantity plus scrap according to the history. Example: 80
				// good and 5 scrap show 85 output, 80 good and 5 scrap.
				ucIstAusbring.WertEinheit = c.IstUndMehrMengeLtHistorie + c.AusschussLtHistorie;
				ucIstAusschuss.WertEinheit = c.AusschussLtHistorie;
				ucIstGutmenge.WertEinheit = c.IstUndMehrMengeLtHistorie;
				ucIstMaschine.WertEinheit = c.IstZeitMaschine;
				ucIstArbeiter.WertEinheit = c.IstZeit;
				ucIstNacharbeit.WertEinheit = c.NacharbeitLtHistorie;
				// The actual set-up time is recomputed from the history each time an entry is
				// shown. ucAktRüst_Leave relies on this, since it does not adjust the cached total
				// itself.
				c.RüstzeitIst = c.RüstzeitIstNeuErmitteln();
				ucIstRüst.WertEinheit = c.RüstzeitIst;
			}

			// Unlocks the Akt field that matches the entry's status. Reports and finished reports
			// edit output, Rüstzeit and Rüstende edit set-up time, and time entries edit worker or
			// machine time. A time entry that is both personal and machine fills both fields.
			if((aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet
				|| aktHistory.Status == ArbeitsgangStatus.Fertiggestellt)
				&& ! aktHistory.IstVirtuell)
			{	
				ucAktAusbring.Protected = false;
				ucAktAusbring.TabStop = true;
				ucAktAusbring.WertEinheit = aktHistory.Wert;
			}
			else if(aktHistory.Status == ArbeitsgangStatus.Nacharbeit)
			{
				ucAktNacharbeit.Protected = false;
				ucAktNacharbeit.TabStop = true;
				ucAktNacharbeit.WertEinheit = aktHistory.Wert;
			}
			else if(aktHistory.Status == ArbeitsgangStatus.Ausschuss)
			{
				ucAktAusschuss.Protected = false;
				ucAktAusschuss.TabStop = true;
				ucAktAusschuss.WertEinheit = aktHistory.Wert;
			}
			else if(aktHistory.Status == ArbeitsgangStatus.Nacharbeit)
			{
				ucAktNacharbeit.Protected = false;
				ucAktNacharbeit.TabStop = true;
				ucAktNacharbeit.WertEinheit = aktHistory.Wert;
			}
			else if(aktHistory.Status == ArbeitsgangStatus.Rüstzeit
				|| aktHistory.Status == ArbeitsgangStatus.Rüstende)
			{
				ucAktRüst.Protected = false;
				ucAktRüst.TabStop = true;
				ucAktRüst.WertEinheit = aktHistory.Wert;
			}
			else if(aktHistory.Status == ArbeitsgangStatus.BearbeitungBeendet
				|| aktHistory.Status == ArbeitsgangStatus.Zeiterfassung)
			{
				if(aktHistory.IstPersonaleintrag)
				{
					ucAktArbeiter.Protected = false;
					ucAktArbeiter.TabStop = true;
					ucAktArbeiter.WertEinheit = aktHistory.Wert;
				}
				if(aktHistory.IstMaschineneintrag)
				{
					ucAktMaschine.Protected = false;
					ucAktMaschine.TabStop = true;
					ucAktMaschine.WertEinheit = aktHistory.Wert;
				}
			}
			FapEintragInMaske();
			this.ResumeLayout();
			skipEventHandlers = false;
		}

		/// <summary>
		/// Lädt die Masken-Felder der  FertigungsauftragsPosition anhand von aktCachedFap.
		/// </summary>
		private void FapEintragInMaske()
		{
			// Clears the position-level display fields first, so a null aktCachedFap leaves them
			// empty.
			ucGutmengeFAP.WertEinheit = null;
			ucEingelagert.WertEinheit = null;
			ucEinzulagern.WertEinheit = null;

			if(aktCachedFap==null)
				return;

			// Mehrmenge, Ausschuss and Nacharbeit are editable whenever a position is current.
			ucMehrmenge.Protected = false;
			ucAusschuss.Protected = false;
			ucNacharbeit.Protected = false;
			ucMehrmenge.TabStop = true;
			ucAusschuss.TabStop = true;
			ucNacharbeit.TabStop = true;

			EinzulagerndeMengenAnzeigen();
			// For Fremdfertigung the good quantity is IstMenge plus Mehrarbeit; otherwise it is
			// the combined IstUndMehrMenge.
			if(aktCachedFap.IstFremdfertigung)
				ucGutmengeFAP.WertEinheit = aktCachedFap.IstMenge + aktCachedFap.Mehrarbeit;
			else
				ucGutmengeFAP.WertEinheit = aktCachedFap.IstUndMehrMenge;

			// Fremdfertigung: the Ist quantity is read-only and Soll = Ist is off. new
			// decimal(-1,-1,-1,true,0) is the most negative decimal, so the field has no lower
			// bound.
			if(aktCachedFap.IstFremdfertigung)
			{
				buSollIst.Enabled = false;
				buVergleich.Enabled = true;
				ucIstmenge.WertEinheit = aktCachedFap.IstMenge;
				ucMehrmenge.WertEinheit = aktCachedFap.Mehrarbeit;
				ucIstmenge.Protected = true;
				ucIstmenge.TabStop = false;
				ucIstmenge.MinValue = new decimal(-1, -1, -1, true, 0);
			}
			else
			{
				buSollIst.Enabled = true;
				buVergleich.Enabled = true;
				ucIstmenge.Protected = false;
				ucIstmenge.TabStop = true;
				ucIstmenge.MinValue = new Decimal(0, 0, 0, false, 1);
				// Splits the combined quantity at SollMenge for display. Example with Soll 100:
				// 120 shows Ist 100 and Mehr 20, and 80 shows Ist 80 and Mehr 0.
				if(aktCachedFap.IstUndMehrMenge > aktCachedFap.SollMenge)
				{
					ucIstmenge.WertEinheit = new WertEinheit(aktCachedFap.SollMenge);
					ucMehrmenge.WertEinheit = aktCachedFap.IstUndMehrMenge - aktCachedFap.SollMenge;
				}
				else
				{
					ucIstmenge.WertEinheit = aktCachedFap.IstUndMehrMenge;
					ucMehrmenge.WertEinheit = new WertEinheit(0, aktCachedFap.SollMenge.AktEinheit);
				}
			}
			// Shows the inconsistency warning and Korrektur button when the summary and history
			// disagree.
			WiderspruchAnzeigen(! aktCachedFap.BDEHistoryStimmt);

			ucAusschuss.WertEinheit = aktCachedFap.Ausschuss;
			ucNacharbeit.WertEinheit = aktCachedFap.Nacharbeit;
		}

		/// <summary>
		/// Gibt die Bedienelemente für die Korrektur eines inkonsistenten Arbeitsganges bzw.
		/// für Erklärtexte frei oder sperrt sie.
		/// </summary>
		/// <param name="widerspruch">Angabe ob die Bedienelemente angezeigt werden.</param>
		private void WiderspruchAnzeigen(bool widerspruch)
		{
			// The warning label and the first comment label share one location, so only one of
			// them is visible at a time.
			laWiderspruch.Visible = widerspruch;
			buKorrektur.Visible = widerspruch;
			buKorrektur.Enabled = widerspruch;

			laKommentar1.Visible = !widerspruch;
			laKommentar2.Visible = !widerspruch;

		}
	
		/// <summary>
		/// Bei jeder Filteränderung werden die Comboboxen
		/// neu aufgebaut.
		/// Die Listview wird gefüllt.
		/// </summary>
		private void ListViewUndKomboboxAktualisieren(int index)
		{
			// temp_settings speichern
			ArbeitsgangStatus temp_art = cobArt.SelectedIndex > 0 ? 
				(ArbeitsgangStatus)cobArt.SelectedItem : null;
			string temp_maschine = cobMaschine.SelectedIndex > 0 ? 
				(string)cobMaschine.SelectedItem : "";
			string temp_bearbeiter = cobBearbeiter.SelectedIndex > 0 ? 
				(string)cobBearbeiter.SelectedItem : "";
			int temp_fapId = cobArbeitsgang.SelectedIndex > 0 ? 
				((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID : 0;

			// Keeps the restoring SelectedIndex assignments from each calling ListViewFüllen
			// through the change handlers.
			isLoading = true;
			// Comboboxen und Listview neu
			MaskenLaden(true);

			// Einstellungen wieder übernehmen
			if(temp_art == null)
				cobArt.SelectedIndex = 0;
			else
			{
				bool itemNotFound = true;
				for(int i = 1; i < cobArt.Items.Count; i++)
				{
					if(((ArbeitsgangStatus)cobArt.Items[i]).ID == temp_art.ID)
					{
						cobArt.SelectedIndex = i;
						itemNotFound = false;
						break;
					}
				}
				if(itemNotFound)
					cobArt.SelectedIndex = 0;
			}

			if(temp_fapId == 0)
				cobArbeitsgang.SelectedIndex = 0;
			else
			{
				bool itemNotFound = true;
				for(int i = 1; i < cobArbeitsgang.Items.Count; i++)
				{
					if(((FertigungsauftragPosition)cobArbeitsgang.Items[i]).ID == temp_fapId)
					{
						cobArbeitsgang.SelectedIndex = i;
						itemNotFound = false;
						break;
					}
				}
				if(itemNotFound)
					cobArbeitsgang.SelectedIndex = 0;
			}

			if(temp_maschine == "")
				cobMaschine.SelectedIndex = 0;
			else
			{
				bool itemNotFound = true;
				for(int i = 1; i < cobMaschine.Items.Count; i++)
				{
					if((string)cobMaschine.Items[i] == temp_maschine)
					{
						cobMaschine.SelectedIndex = i;
						itemNotFound = false;
						break;
					}
				}
				if(itemNotFound)
					cobMaschine.SelectedIndex = 0;
			}

			if(temp_bearbeiter == "")
				cobBearbeiter.SelectedIndex = 0;
			else
			{
				bool itemNotFound = true;
				for(int i = 1; i < cobBearbeiter.Items.Count; i++)
				{
					if((string)cobBearbeiter.Items[i] == temp_bearbeiter)
					{
						cobBearbeiter.SelectedIndex = i;
						itemNotFound = false;
						break;
					}
				}
				if(itemNotFound)
					cobBearbeiter.SelectedIndex = 0;
			}

			isLoading = false;

			// ListViewIndex wieder auf der vorherigen Ebene einstellen
			if(index >= lvMeldungen.Items.Count)
				index = lvMeldungen.Items.Count - 1;
			// Clamps the row to keep to the new list. Example: index 5 with 3 rows selects row 2,
			// and -1 or an empty list selects nothing. Selecting fires
			// lvMeldungen_SelectedIndexChanged, which is not gated by isLoading and sets
			// aktHistory.
			if(index > -1)
			{
				lvMeldungen.Items[index].Selected = true;
				lvMeldungen.Items[index].Focused = true;
			}

			// Refreshes the fields even when no row was selected, so they never show a deleted
			// entry.
			FahEintragInMaske();// aktualisieren
		}

		/// <summary>
		/// Zeigt die Einlagerungsinformationen des FA als Summen an.
		/// </summary>
		private void EinzulagerndeMengenAnzeigen()
		{
			// Shows stock figures only for the order's last position. Still to store =
			// IstUndMehrMenge of the last position minus the amount already stored. Example: 120
			// reported and 130 stored show -10 in red.
			if(kopieDerHistorie == null || aktCachedFap == null)
				return;
			if(kopieDerHistorie.LetztePosition.ID == aktCachedFap.ID)
			{
				ucEingelagert.WertEinheit = kopieDerHistorie.Eingelagert;
				ucEinzulagern.WertEinheit = new WertEinheit(kopieDerHistorie.LetztePosition.IstUndMehrMenge 
					- kopieDerHistorie.Eingelagert);
				if(ucEinzulagern.WertEinheit.Wert < 0)
					ucEinzulagern.TbWertForeColor = System.Drawing.Color.Red;
				else
					ucEinzulagern.TbWertForeColor = System.Drawing.SystemColors.ControlText;
				EinlagernControlAnzeigen(true);
			}
			else
			{
				ucEingelagert.WertEinheit = null;
				ucEinzulagern.WertEinheit = null;
				EinlagernControlAnzeigen(false);
			}
		}

		/// <summary>
		/// Zeigt die Informationen über die bereits eingelagerten Mengen an oder blendet sie aus.
		/// </summary>
		/// <param name="anzeigen"></param>
		private void EinlagernControlAnzeigen(bool anzeigen)
		{
			ucEingelagert.Visible = anzeigen;
			ucEinzulagern.Visible = anzeigen;
			laEingelagert.Visible = anzeigen;
			laEinzulagern.Visible = anzeigen;
		}
		#endregion

		#region From VS generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer component container before the base dispose.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Behandlung von Tastaturereignissen
		/// <summary>
		/// Returning true marks a key as handled. ESC and Enter close the dialog without changing
		/// DialogResult; New, F6, F5 and F12 press their buttons only when enabled. Delete is
		/// handled only while the list has focus, and F8 falls through to the base after moving
		/// focus.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ESC))
			{
				this.Close();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.EnterKey))
			{
				this.Close();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.New))
			{
				if (buNeu.Enabled)
					buNeu.PerformClick();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Delete))
			{
				if (buLöschen.Enabled && lvMeldungen.Focused)
				{
					buLöschen.PerformClick();
					return true;
				}
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.F6))
			{
				if (buVergleich.Enabled)
					buVergleich.PerformClick();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.saveByF5))
			{
				if (buKorrektur.Enabled)
					buKorrektur.PerformClick();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.F12))
			{
				if (buSollIst.Enabled)
					buSollIst.PerformClick();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.F8))
			{
				if (lvMeldungen.Focused)
				{
					// F8 in the list jumps to the first unlocked field in this order, or to the
					// Arbeitsgang combo; F8 elsewhere returns to the list.
					if (!ucAktAusbring.Protected) ucAktAusbring.Focus();
					else if (!ucAktAusschuss.Protected) ucAktAusschuss.Focus();
					else if (!ucAktNacharbeit.Protected) ucAktNacharbeit.Focus();
					else if (!ucAktRüst.Protected) ucAktRüst.Focus();
					else if (!ucAktArbeiter.Protected) ucAktArbeiter.Focus();
					else if (!ucAktMaschine.Protected) ucAktMaschine.Focus();
					else if (!ucIstmenge.Protected) ucIstmenge.Focus();
					else if (!ucMehrmenge.Protected) ucMehrmenge.Focus();
					else cobArbeitsgang.Focus();
				}
				else
				{
					lvMeldungen.Focus();
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion   
		#region Komponenten-desiger generierter Code
		/// <summary>
		/// Designer layout. It also wires the SelectedIndexChanged, Leave, Click and
		/// AuswahlGeändert handlers used by the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobArbeitsgang = new WindowsControlLibrary.FenvitoComboBox();
			this.labelArbeitsgang = new WindowsControlLibrary.FenvitoLabel();
			this.cobBearbeiter = new WindowsControlLibrary.FenvitoComboBox();
			this.labelBearbeiter = new WindowsControlLibrary.FenvitoLabel();
			this.labelMaschine = new WindowsControlLibrary.FenvitoLabel();
			this.cobMaschine = new WindowsControlLibrary.FenvitoComboBox();
			this.cobArt = new WindowsControlLibrary.FenvitoComboBox();
			this.labelArt = new WindowsControlLibrary.FenvitoLabel();
			this.labelFA = new WindowsControlLibrary.FenvitoLabel();
			this.lvMeldungen = new WindowsControlLibrary.FenvitoListView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chMitarbeiter = new System.Windows.Forms.ColumnHeader();
			this.chMaschine = new System.Windows.Forms.ColumnHeader();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chBDE = new System.Windows.Forms.ColumnHeader();
			this.laAusbring = new WindowsControlLibrary.FenvitoLabel();
			this.ucAktMaschine = new WindowsControlLibrary.EinheitenControl();
			this.ucAktArbeiter = new WindowsControlLibrary.EinheitenControl();
			this.laNacharbeit = new WindowsControlLibrary.FenvitoLabel();
			this.laAusschuss = new WindowsControlLibrary.FenvitoLabel();
			this.ucAktRüst = new WindowsControlLibrary.EinheitenControl();
			this.gpEdit = new System.Windows.Forms.GroupBox();
			this.buNeu = new WindowsControlLibrary.FenvitoButton();
			this.buLöschen = new WindowsControlLibrary.FenvitoButton();
			this.laKommentar2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucAktGutmenge = new WindowsControlLibrary.EinheitenControl();
			this.buKorrektur = new WindowsControlLibrary.FenvitoButton();
			this.ucSollNacharbeit = new WindowsControlLibrary.EinheitenControl();
			this.laWiderspruch = new WindowsControlLibrary.FenvitoLabel();
			this.ucSollAusschuss = new WindowsControlLibrary.EinheitenControl();
			this.ucSollAusbring = new WindowsControlLibrary.EinheitenControl();
			this.laKommentar1 = new WindowsControlLibrary.FenvitoLabel();
			this.laAkt = new WindowsControlLibrary.FenvitoLabel();
			this.laIst = new WindowsControlLibrary.FenvitoLabel();
			this.laSoll = new WindowsControlLibrary.FenvitoLabel();
			this.ucIstAusbring = new WindowsControlLibrary.EinheitenControl();
			this.ucAktAusbring = new WindowsControlLibrary.EinheitenControl();
			this.ucIstNacharbeit = new WindowsControlLibrary.EinheitenControl();
			this.ucIstAusschuss = new WindowsControlLibrary.EinheitenControl();
			this.ucIstGutmenge = new WindowsControlLibrary.EinheitenControl();
			this.ucSollGutmenge = new WindowsControlLibrary.EinheitenControl();
			this.ucAktNacharbeit = new WindowsControlLibrary.EinheitenControl();
			this.ucAktAusschuss = new WindowsControlLibrary.EinheitenControl();
			this.laGutmenge = new WindowsControlLibrary.FenvitoLabel();
			this.laMaschine = new WindowsControlLibrary.FenvitoLabel();
			this.laArbeiter = new WindowsControlLibrary.FenvitoLabel();
			this.laRüst = new WindowsControlLibrary.FenvitoLabel();
			this.ucIstMaschine = new WindowsControlLibrary.EinheitenControl();
			this.ucSollMaschine = new WindowsControlLibrary.EinheitenControl();
			this.ucIstArbeiter = new WindowsControlLibrary.EinheitenControl();
			this.ucIstRüst = new WindowsControlLibrary.EinheitenControl();
			this.ucSollArbeiter = new WindowsControlLibrary.EinheitenControl();
			this.ucSollRüst = new WindowsControlLibrary.EinheitenControl();
			this.ucEinzulagern = new WindowsControlLibrary.EinheitenControl();
			this.laEingelagert = new WindowsControlLibrary.FenvitoLabel();
			this.laEinzulagern = new WindowsControlLibrary.FenvitoLabel();
			this.ucEingelagert = new WindowsControlLibrary.EinheitenControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelBeschreibung = new System.Windows.Forms.Label();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buVergleich = new WindowsControlLibrary.FenvitoButton();
			this.buSollIst = new WindowsControlLibrary.FenvitoButton();
			this.laGutmengeFAP = new WindowsControlLibrary.FenvitoLabel();
			this.ucGutmengeFAP = new WindowsControlLibrary.EinheitenControl();
			this.laIstmenge = new WindowsControlLibrary.FenvitoLabel();
			this.ucIstmenge = new WindowsControlLibrary.EinheitenControl();
			this.ucMehrmenge = new WindowsControlLibrary.EinheitenControl();
			this.laMehrmenge = new WindowsControlLibrary.FenvitoLabel();
			this.ucAusschuss = new WindowsControlLibrary.EinheitenControl();
			this.laNacharbeitFAP = new WindowsControlLibrary.FenvitoLabel();
			this.laAusschussFAP = new WindowsControlLibrary.FenvitoLabel();
			this.ucNacharbeit = new WindowsControlLibrary.EinheitenControl();
			this.laEingesteuert = new WindowsControlLibrary.FenvitoLabel();
			this.gpEdit.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobArbeitsgang
			// 
			this.cobArbeitsgang.FormattingEnabled = true;
			this.cobArbeitsgang.Location = new System.Drawing.Point(120, 40);
			this.cobArbeitsgang.Name = "cobArbeitsgang";
			this.cobArbeitsgang.Size = new System.Drawing.Size(176, 23);
			this.cobArbeitsgang.TabIndex = 2;
			this.cobArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.cobArbeitsgang_SelectedIndexChanged);
			// 
			// labelArbeitsgang
			// 
			this.labelArbeitsgang.AutoSize = true;
			this.labelArbeitsgang.Location = new System.Drawing.Point(8, 44);
			this.labelArbeitsgang.Name = "labelArbeitsgang";
			this.labelArbeitsgang.Size = new System.Drawing.Size(73, 15);
			this.labelArbeitsgang.TabIndex = 1002;
			this.labelArbeitsgang.Text = "Arbeitsgang";
			this.labelArbeitsgang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBearbeiter
			// 
			this.cobBearbeiter.FormattingEnabled = true;
			this.cobBearbeiter.Location = new System.Drawing.Point(120, 64);
			this.cobBearbeiter.Name = "cobBearbeiter";
			this.cobBearbeiter.Size = new System.Drawing.Size(176, 23);
			this.cobBearbeiter.TabIndex = 3;
			this.cobBearbeiter.SelectedIndexChanged += new System.EventHandler(this.cobBearbeiter_SelectedIndexChanged);
			// 
			// labelBearbeiter
			// 
			this.labelBearbeiter.AutoSize = true;
			this.labelBearbeiter.Location = new System.Drawing.Point(8, 68);
			this.labelBearbeiter.Name = "labelBearbeiter";
			this.labelBearbeiter.Size = new System.Drawing.Size(64, 15);
			this.labelBearbeiter.TabIndex = 1004;
			this.labelBearbeiter.Text = "Bearbeiter";
			this.labelBearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMaschine
			// 
			this.labelMaschine.AutoSize = true;
			this.labelMaschine.Location = new System.Drawing.Point(8, 92);
			this.labelMaschine.Name = "labelMaschine";
			this.labelMaschine.Size = new System.Drawing.Size(60, 15);
			this.labelMaschine.TabIndex = 1005;
			this.labelMaschine.Text = "Maschine";
			this.labelMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobMaschine
			// 
			this.cobMaschine.FormattingEnabled = true;
			this.cobMaschine.Location = new System.Drawing.Point(120, 88);
			this.cobMaschine.Name = "cobMaschine";
			this.cobMaschine.Size = new System.Drawing.Size(176, 23);
			this.cobMaschine.TabIndex = 4;
			this.cobMaschine.SelectedIndexChanged += new System.EventHandler(this.cobMaschine_SelectedIndexChanged);
			// 
			// cobArt
			// 
			this.cobArt.FormattingEnabled = true;
			this.cobArt.Location = new System.Drawing.Point(120, 112);
			this.cobArt.Name = "cobArt";
			this.cobArt.Size = new System.Drawing.Size(176, 23);
			this.cobArt.TabIndex = 5;
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged);
			// 
			// labelArt
			// 
			this.labelArt.AutoSize = true;
			this.labelArt.Location = new System.Drawing.Point(8, 116);
			this.labelArt.Name = "labelArt";
			this.labelArt.Size = new System.Drawing.Size(105, 15);
			this.labelArt.TabIndex = 1008;
			this.labelArt.Text = "Rückmeldungsart";
			this.labelArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFA
			// 
			this.labelFA.AutoSize = true;
			this.labelFA.Location = new System.Drawing.Point(8, 20);
			this.labelFA.Name = "labelFA";
			this.labelFA.Size = new System.Drawing.Size(21, 15);
			this.labelFA.TabIndex = 1011;
			this.labelFA.Text = "FA";
			this.labelFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvMeldungen
			// 
			this.lvMeldungen.AllowColumnReorder = true;
			this.lvMeldungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chArbeitsgang,
            this.chMitarbeiter,
            this.chMaschine,
            this.chArt,
            this.chMenge,
            this.chDatum,
            this.chBDE});
			this.lvMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMeldungen.FullRowSelect = true;
			this.lvMeldungen.GridLines = true;
			this.lvMeldungen.HideSelection = false;
			this.lvMeldungen.Location = new System.Drawing.Point(6, 140);
			this.lvMeldungen.Name = "lvMeldungen";
			this.lvMeldungen.Protected = false;
			this.lvMeldungen.Size = new System.Drawing.Size(960, 214);
			this.lvMeldungen.TabIndex = 10;
			this.lvMeldungen.UseCompatibleStateImageBehavior = false;
			this.lvMeldungen.View = System.Windows.Forms.View.Details;
			this.lvMeldungen.SelectedIndexChanged += new System.EventHandler(this.lvMeldungen_SelectedIndexChanged);
			// 
			// chPosition
			// 
			this.chPosition.Text = "Position";
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 100;
			// 
			// chMitarbeiter
			// 
			this.chMitarbeiter.Text = "Mitarbeiter";
			this.chMitarbeiter.Width = 78;
			// 
			// chMaschine
			// 
			this.chMaschine.Text = "Maschine";
			this.chMaschine.Width = 89;
			// 
			// chArt
			// 
			this.chArt.Text = "Rückmeldungsart";
			this.chArt.Width = 117;
			// 
			// chMenge
			// 
			this.chMenge.Text = "gemeldete Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 160;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Meldezeitpunkt";
			this.chDatum.Width = 95;
			// 
			// chBDE
			// 
			this.chBDE.Text = "BDE";
			// 
			// laAusbring
			// 
			this.laAusbring.AutoSize = true;
			this.laAusbring.Location = new System.Drawing.Point(8, 36);
			this.laAusbring.Name = "laAusbring";
			this.laAusbring.Size = new System.Drawing.Size(95, 15);
			this.laAusbring.TabIndex = 1018;
			this.laAusbring.Text = "Ausbringmenge";
			this.laAusbring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAktMaschine
			// 
			this.ucAktMaschine.ComboboxProtected = false;
			this.ucAktMaschine.EinheitenListe = null;
			this.ucAktMaschine.Location = new System.Drawing.Point(512, 176);
			this.ucAktMaschine.Name = "ucAktMaschine";
			this.ucAktMaschine.Protected = false;
			this.ucAktMaschine.Size = new System.Drawing.Size(184, 23);
			this.ucAktMaschine.TabIndex = 27;
			this.ucAktMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktMaschine.TextboxProtected = false;
			this.ucAktMaschine.Leave += new System.EventHandler(this.ucAktMaschine_Leave);
			// 
			// ucAktArbeiter
			// 
			this.ucAktArbeiter.ComboboxProtected = false;
			this.ucAktArbeiter.EinheitenListe = null;
			this.ucAktArbeiter.Location = new System.Drawing.Point(512, 152);
			this.ucAktArbeiter.Name = "ucAktArbeiter";
			this.ucAktArbeiter.Protected = false;
			this.ucAktArbeiter.Size = new System.Drawing.Size(184, 23);
			this.ucAktArbeiter.TabIndex = 26;
			this.ucAktArbeiter.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktArbeiter.TextboxProtected = false;
			this.ucAktArbeiter.Leave += new System.EventHandler(this.ucAktArbeiter_Leave);
			// 
			// laNacharbeit
			// 
			this.laNacharbeit.AutoSize = true;
			this.laNacharbeit.Location = new System.Drawing.Point(8, 108);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(67, 15);
			this.laNacharbeit.TabIndex = 1031;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAusschuss
			// 
			this.laAusschuss.AutoSize = true;
			this.laAusschuss.Location = new System.Drawing.Point(8, 84);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(105, 15);
			this.laAusschuss.TabIndex = 1030;
			this.laAusschuss.Text = "davon Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAktRüst
			// 
			this.ucAktRüst.ComboboxProtected = false;
			this.ucAktRüst.EinheitenListe = null;
			this.ucAktRüst.Location = new System.Drawing.Point(512, 128);
			this.ucAktRüst.Name = "ucAktRüst";
			this.ucAktRüst.Protected = false;
			this.ucAktRüst.Size = new System.Drawing.Size(184, 23);
			this.ucAktRüst.TabIndex = 24;
			this.ucAktRüst.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktRüst.TextboxProtected = false;
			this.ucAktRüst.Leave += new System.EventHandler(this.ucAktRüst_Leave);
			// 
			// gpEdit
			// 
			this.gpEdit.Controls.Add(this.buNeu);
			this.gpEdit.Controls.Add(this.buLöschen);
			this.gpEdit.Controls.Add(this.laKommentar2);
			this.gpEdit.Controls.Add(this.ucAktGutmenge);
			this.gpEdit.Controls.Add(this.buKorrektur);
			this.gpEdit.Controls.Add(this.ucSollNacharbeit);
			this.gpEdit.Controls.Add(this.laWiderspruch);
			this.gpEdit.Controls.Add(this.ucSollAusschuss);
			this.gpEdit.Controls.Add(this.ucSollAusbring);
			this.gpEdit.Controls.Add(this.laKommentar1);
			this.gpEdit.Controls.Add(this.laAkt);
			this.gpEdit.Controls.Add(this.laIst);
			this.gpEdit.Controls.Add(this.laSoll);
			this.gpEdit.Controls.Add(this.ucIstAusbring);
			this.gpEdit.Controls.Add(this.ucAktAusbring);
			this.gpEdit.Controls.Add(this.ucIstNacharbeit);
			this.gpEdit.Controls.Add(this.ucIstAusschuss);
			this.gpEdit.Controls.Add(this.ucIstGutmenge);
			this.gpEdit.Controls.Add(this.ucSollGutmenge);
			this.gpEdit.Controls.Add(this.ucAktNacharbeit);
			this.gpEdit.Controls.Add(this.ucAktAusschuss);
			this.gpEdit.Controls.Add(this.laGutmenge);
			this.gpEdit.Controls.Add(this.laMaschine);
			this.gpEdit.Controls.Add(this.laArbeiter);
			this.gpEdit.Controls.Add(this.laRüst);
			this.gpEdit.Controls.Add(this.ucIstMaschine);
			this.gpEdit.Controls.Add(this.ucSollMaschine);
			this.gpEdit.Controls.Add(this.ucIstArbeiter);
			this.gpEdit.Controls.Add(this.ucIstRüst);
			this.gpEdit.Controls.Add(this.ucSollArbeiter);
			this.gpEdit.Controls.Add(this.ucSollRüst);
			this.gpEdit.Controls.Add(this.laAusbring);
			this.gpEdit.Controls.Add(this.ucAktMaschine);
			this.gpEdit.Controls.Add(this.ucAktArbeiter);
			this.gpEdit.Controls.Add(this.laNacharbeit);
			this.gpEdit.Controls.Add(this.laAusschuss);
			this.gpEdit.Controls.Add(this.ucAktRüst);
			this.gpEdit.Location = new System.Drawing.Point(0, 359);
			this.gpEdit.Name = "gpEdit";
			this.gpEdit.Size = new System.Drawing.Size(704, 249);
			this.gpEdit.TabIndex = 11;
			this.gpEdit.TabStop = false;
			this.gpEdit.Text = "Aktuelle Position";
			// 
			// buNeu
			// 
			this.buNeu.Enabled = false;
			this.buNeu.Location = new System.Drawing.Point(512, 216);
			this.buNeu.Name = "buNeu";
			this.buNeu.Size = new System.Drawing.Size(64, 24);
			this.buNeu.TabIndex = 30;
			this.buNeu.Text = "Neu";
			this.toolTip.SetToolTip(this.buNeu, "(F7) öffnet Dialog für eine neue Betriebsdatenerfassung");
			this.buNeu.UseVisualStyleBackColor = true;
			this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
			// 
			// buLöschen
			// 
			this.buLöschen.Enabled = false;
			this.buLöschen.Location = new System.Drawing.Point(584, 216);
			this.buLöschen.Name = "buLöschen";
			this.buLöschen.Size = new System.Drawing.Size(112, 24);
			this.buLöschen.TabIndex = 31;
			this.buLöschen.Text = "Eintrag löschen";
			this.toolTip.SetToolTip(this.buLöschen, "(Entf.) löscht ausgewählten BDE-Eintrag");
			this.buLöschen.UseVisualStyleBackColor = true;
			this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
			// 
			// laKommentar2
			// 
			this.laKommentar2.Location = new System.Drawing.Point(8, 225);
			this.laKommentar2.Name = "laKommentar2";
			this.laKommentar2.Size = new System.Drawing.Size(440, 18);
			this.laKommentar2.TabIndex = 1083;
			this.laKommentar2.Text = "Einträge zu Mehrmengen werden als \"Position zurückgemeldet\" angezeigt.";
			this.laKommentar2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAktGutmenge
			// 
			this.ucAktGutmenge.ComboboxProtected = true;
			this.ucAktGutmenge.EinheitenListe = null;
			this.ucAktGutmenge.Location = new System.Drawing.Point(512, 56);
			this.ucAktGutmenge.Name = "ucAktGutmenge";
			this.ucAktGutmenge.Protected = true;
			this.ucAktGutmenge.Size = new System.Drawing.Size(184, 24);
			this.ucAktGutmenge.TabIndex = 1082;
			this.ucAktGutmenge.TabStop = false;
			this.ucAktGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktGutmenge.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucAktGutmenge, "Sollmenge");
			// 
			// buKorrektur
			// 
			this.buKorrektur.Enabled = false;
			this.buKorrektur.Location = new System.Drawing.Point(320, 216);
			this.buKorrektur.Name = "buKorrektur";
			this.buKorrektur.Size = new System.Drawing.Size(184, 24);
			this.buKorrektur.TabIndex = 29;
			this.buKorrektur.Text = "Korrektur";
			this.toolTip.SetToolTip(this.buKorrektur, "(Einf.) erstellt BDE-Einträge, um die Summe der Positionen anzupassen");
			this.buKorrektur.UseVisualStyleBackColor = true;
			this.buKorrektur.Visible = false;
			this.buKorrektur.Click += new System.EventHandler(this.buKorrektur_Click);
			// 
			// ucSollNacharbeit
			// 
			this.ucSollNacharbeit.ComboboxProtected = true;
			this.ucSollNacharbeit.EinheitenListe = null;
			this.ucSollNacharbeit.Location = new System.Drawing.Point(128, 104);
			this.ucSollNacharbeit.Name = "ucSollNacharbeit";
			this.ucSollNacharbeit.Protected = true;
			this.ucSollNacharbeit.Size = new System.Drawing.Size(184, 24);
			this.ucSollNacharbeit.TabIndex = 1081;
			this.ucSollNacharbeit.TabStop = false;
			this.ucSollNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollNacharbeit.TextboxProtected = true;
			// 
			// laWiderspruch
			// 
			this.laWiderspruch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWiderspruch.ForeColor = System.Drawing.Color.Red;
			this.laWiderspruch.Location = new System.Drawing.Point(8, 208);
			this.laWiderspruch.Name = "laWiderspruch";
			this.laWiderspruch.Size = new System.Drawing.Size(248, 32);
			this.laWiderspruch.TabIndex = 1070;
			this.laWiderspruch.Text = "Die Positionen des Arbeitsgangs widersprechen den BDE-Meldungen!";
			this.laWiderspruch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laWiderspruch.Visible = false;
			// 
			// ucSollAusschuss
			// 
			this.ucSollAusschuss.ComboboxProtected = true;
			this.ucSollAusschuss.EinheitenListe = null;
			this.ucSollAusschuss.Location = new System.Drawing.Point(128, 80);
			this.ucSollAusschuss.Name = "ucSollAusschuss";
			this.ucSollAusschuss.Protected = true;
			this.ucSollAusschuss.Size = new System.Drawing.Size(184, 24);
			this.ucSollAusschuss.TabIndex = 1080;
			this.ucSollAusschuss.TabStop = false;
			this.ucSollAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollAusschuss.TextboxProtected = true;
			// 
			// ucSollAusbring
			// 
			this.ucSollAusbring.ComboboxProtected = true;
			this.ucSollAusbring.EinheitenListe = null;
			this.ucSollAusbring.Location = new System.Drawing.Point(128, 32);
			this.ucSollAusbring.Name = "ucSollAusbring";
			this.ucSollAusbring.Protected = true;
			this.ucSollAusbring.Size = new System.Drawing.Size(184, 24);
			this.ucSollAusbring.TabIndex = 1079;
			this.ucSollAusbring.TabStop = false;
			this.ucSollAusbring.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollAusbring.TextboxProtected = true;
			// 
			// laKommentar1
			// 
			this.laKommentar1.Location = new System.Drawing.Point(8, 208);
			this.laKommentar1.Name = "laKommentar1";
			this.laKommentar1.Size = new System.Drawing.Size(440, 18);
			this.laKommentar1.TabIndex = 1078;
			this.laKommentar1.Text = "Gutmenge bezeichnet die Summe der Gutteile aus Ist- und Mehrmenge.";
			this.laKommentar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAkt
			// 
			this.laAkt.AutoSize = true;
			this.laAkt.Location = new System.Drawing.Point(512, 15);
			this.laAkt.Name = "laAkt";
			this.laAkt.Size = new System.Drawing.Size(96, 15);
			this.laAkt.TabIndex = 1075;
			this.laAkt.Text = "aktueller Eintrag";
			this.laAkt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laIst
			// 
			this.laIst.AutoSize = true;
			this.laIst.Location = new System.Drawing.Point(320, 15);
			this.laIst.Name = "laIst";
			this.laIst.Size = new System.Drawing.Size(190, 15);
			this.laIst.TabIndex = 1074;
			this.laIst.Text = "Ist (Summe über alle Meldungen)";
			this.laIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSoll
			// 
			this.laSoll.AutoSize = true;
			this.laSoll.Location = new System.Drawing.Point(128, 15);
			this.laSoll.Name = "laSoll";
			this.laSoll.Size = new System.Drawing.Size(28, 15);
			this.laSoll.TabIndex = 1073;
			this.laSoll.Text = "Soll";
			this.laSoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucIstAusbring
			// 
			this.ucIstAusbring.ComboboxProtected = true;
			this.ucIstAusbring.EinheitenListe = null;
			this.ucIstAusbring.Location = new System.Drawing.Point(320, 32);
			this.ucIstAusbring.Name = "ucIstAusbring";
			this.ucIstAusbring.Protected = true;
			this.ucIstAusbring.Size = new System.Drawing.Size(184, 24);
			this.ucIstAusbring.TabIndex = 1072;
			this.ucIstAusbring.TabStop = false;
			this.ucIstAusbring.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstAusbring.TextboxProtected = true;
			// 
			// ucAktAusbring
			// 
			this.ucAktAusbring.ComboboxProtected = false;
			this.ucAktAusbring.EinheitenListe = null;
			this.ucAktAusbring.Location = new System.Drawing.Point(512, 32);
			this.ucAktAusbring.Name = "ucAktAusbring";
			this.ucAktAusbring.Protected = false;
			this.ucAktAusbring.Size = new System.Drawing.Size(184, 24);
			this.ucAktAusbring.TabIndex = 20;
			this.ucAktAusbring.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktAusbring.TextboxProtected = false;
			this.ucAktAusbring.Leave += new System.EventHandler(this.ucAktAusbring_Leave);
			// 
			// ucIstNacharbeit
			// 
			this.ucIstNacharbeit.ComboboxProtected = true;
			this.ucIstNacharbeit.EinheitenListe = null;
			this.ucIstNacharbeit.Location = new System.Drawing.Point(320, 104);
			this.ucIstNacharbeit.Name = "ucIstNacharbeit";
			this.ucIstNacharbeit.Protected = true;
			this.ucIstNacharbeit.Size = new System.Drawing.Size(184, 24);
			this.ucIstNacharbeit.TabIndex = 1069;
			this.ucIstNacharbeit.TabStop = false;
			this.ucIstNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstNacharbeit.TextboxProtected = true;
			// 
			// ucIstAusschuss
			// 
			this.ucIstAusschuss.ComboboxProtected = true;
			this.ucIstAusschuss.EinheitenListe = null;
			this.ucIstAusschuss.Location = new System.Drawing.Point(320, 80);
			this.ucIstAusschuss.Name = "ucIstAusschuss";
			this.ucIstAusschuss.Protected = true;
			this.ucIstAusschuss.Size = new System.Drawing.Size(184, 24);
			this.ucIstAusschuss.TabIndex = 1067;
			this.ucIstAusschuss.TabStop = false;
			this.ucIstAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstAusschuss.TextboxProtected = true;
			// 
			// ucIstGutmenge
			// 
			this.ucIstGutmenge.ComboboxProtected = true;
			this.ucIstGutmenge.EinheitenListe = null;
			this.ucIstGutmenge.Location = new System.Drawing.Point(320, 56);
			this.ucIstGutmenge.Name = "ucIstGutmenge";
			this.ucIstGutmenge.Protected = true;
			this.ucIstGutmenge.Size = new System.Drawing.Size(184, 24);
			this.ucIstGutmenge.TabIndex = 1066;
			this.ucIstGutmenge.TabStop = false;
			this.ucIstGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstGutmenge.TextboxProtected = true;
			// 
			// ucSollGutmenge
			// 
			this.ucSollGutmenge.ComboboxProtected = true;
			this.ucSollGutmenge.EinheitenListe = null;
			this.ucSollGutmenge.Location = new System.Drawing.Point(128, 56);
			this.ucSollGutmenge.Name = "ucSollGutmenge";
			this.ucSollGutmenge.Protected = true;
			this.ucSollGutmenge.Size = new System.Drawing.Size(184, 24);
			this.ucSollGutmenge.TabIndex = 1064;
			this.ucSollGutmenge.TabStop = false;
			this.ucSollGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollGutmenge.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucSollGutmenge, "Sollmenge");
			// 
			// ucAktNacharbeit
			// 
			this.ucAktNacharbeit.ComboboxProtected = false;
			this.ucAktNacharbeit.EinheitenListe = null;
			this.ucAktNacharbeit.Location = new System.Drawing.Point(512, 104);
			this.ucAktNacharbeit.Name = "ucAktNacharbeit";
			this.ucAktNacharbeit.Protected = false;
			this.ucAktNacharbeit.Size = new System.Drawing.Size(184, 23);
			this.ucAktNacharbeit.TabIndex = 23;
			this.ucAktNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktNacharbeit.TextboxProtected = false;
			this.ucAktNacharbeit.Leave += new System.EventHandler(this.ucAktNacharbeit_Leave);
			// 
			// ucAktAusschuss
			// 
			this.ucAktAusschuss.ComboboxProtected = false;
			this.ucAktAusschuss.EinheitenListe = null;
			this.ucAktAusschuss.Location = new System.Drawing.Point(512, 80);
			this.ucAktAusschuss.Name = "ucAktAusschuss";
			this.ucAktAusschuss.Protected = false;
			this.ucAktAusschuss.Size = new System.Drawing.Size(184, 23);
			this.ucAktAusschuss.TabIndex = 22;
			this.ucAktAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAktAusschuss.TextboxProtected = false;
			this.ucAktAusschuss.Leave += new System.EventHandler(this.ucAktAusschuss_Leave);
			// 
			// laGutmenge
			// 
			this.laGutmenge.AutoSize = true;
			this.laGutmenge.Location = new System.Drawing.Point(8, 60);
			this.laGutmenge.Name = "laGutmenge";
			this.laGutmenge.Size = new System.Drawing.Size(101, 15);
			this.laGutmenge.TabIndex = 1060;
			this.laGutmenge.Text = "davon Gutmenge";
			this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMaschine
			// 
			this.laMaschine.AutoSize = true;
			this.laMaschine.Location = new System.Drawing.Point(8, 180);
			this.laMaschine.Name = "laMaschine";
			this.laMaschine.Size = new System.Drawing.Size(91, 15);
			this.laMaschine.TabIndex = 1048;
			this.laMaschine.Text = "Zeit (Maschine)";
			this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laArbeiter
			// 
			this.laArbeiter.AutoSize = true;
			this.laArbeiter.Location = new System.Drawing.Point(8, 156);
			this.laArbeiter.Name = "laArbeiter";
			this.laArbeiter.Size = new System.Drawing.Size(80, 15);
			this.laArbeiter.TabIndex = 1047;
			this.laArbeiter.Text = "Zeit (Arbeiter)";
			this.laArbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laRüst
			// 
			this.laRüst.AutoSize = true;
			this.laRüst.Location = new System.Drawing.Point(8, 132);
			this.laRüst.Name = "laRüst";
			this.laRüst.Size = new System.Drawing.Size(51, 15);
			this.laRüst.TabIndex = 1046;
			this.laRüst.Text = "Rüstzeit";
			this.laRüst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucIstMaschine
			// 
			this.ucIstMaschine.ComboboxProtected = true;
			this.ucIstMaschine.EinheitenListe = null;
			this.ucIstMaschine.Location = new System.Drawing.Point(320, 176);
			this.ucIstMaschine.Name = "ucIstMaschine";
			this.ucIstMaschine.Protected = true;
			this.ucIstMaschine.Size = new System.Drawing.Size(184, 24);
			this.ucIstMaschine.TabIndex = 1045;
			this.ucIstMaschine.TabStop = false;
			this.ucIstMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstMaschine.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucIstMaschine, "gemeldete Arbeitszeit (Summe über alle Maschinen)");
			// 
			// ucSollMaschine
			// 
			this.ucSollMaschine.ComboboxProtected = true;
			this.ucSollMaschine.EinheitenListe = null;
			this.ucSollMaschine.Location = new System.Drawing.Point(128, 176);
			this.ucSollMaschine.Name = "ucSollMaschine";
			this.ucSollMaschine.Protected = true;
			this.ucSollMaschine.Size = new System.Drawing.Size(184, 24);
			this.ucSollMaschine.TabIndex = 1044;
			this.ucSollMaschine.TabStop = false;
			this.ucSollMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollMaschine.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucSollMaschine, "Sollarbeitszeit für eine Maschine");
			// 
			// ucIstArbeiter
			// 
			this.ucIstArbeiter.ComboboxProtected = true;
			this.ucIstArbeiter.EinheitenListe = null;
			this.ucIstArbeiter.Location = new System.Drawing.Point(320, 152);
			this.ucIstArbeiter.Name = "ucIstArbeiter";
			this.ucIstArbeiter.Protected = true;
			this.ucIstArbeiter.Size = new System.Drawing.Size(184, 24);
			this.ucIstArbeiter.TabIndex = 1043;
			this.ucIstArbeiter.TabStop = false;
			this.ucIstArbeiter.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstArbeiter.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucIstArbeiter, "gemeldete Arbeitszeit (Summe über alle Mitarbeiter)");
			// 
			// ucIstRüst
			// 
			this.ucIstRüst.ComboboxProtected = true;
			this.ucIstRüst.EinheitenListe = null;
			this.ucIstRüst.Location = new System.Drawing.Point(320, 128);
			this.ucIstRüst.Name = "ucIstRüst";
			this.ucIstRüst.Protected = true;
			this.ucIstRüst.Size = new System.Drawing.Size(184, 24);
			this.ucIstRüst.TabIndex = 1042;
			this.ucIstRüst.TabStop = false;
			this.ucIstRüst.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstRüst.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucIstRüst, "gemeldete Rüstzeit (Summe über alle Maschinen)");
			// 
			// ucSollArbeiter
			// 
			this.ucSollArbeiter.ComboboxProtected = true;
			this.ucSollArbeiter.EinheitenListe = null;
			this.ucSollArbeiter.Location = new System.Drawing.Point(128, 152);
			this.ucSollArbeiter.Name = "ucSollArbeiter";
			this.ucSollArbeiter.Protected = true;
			this.ucSollArbeiter.Size = new System.Drawing.Size(184, 24);
			this.ucSollArbeiter.TabIndex = 1041;
			this.ucSollArbeiter.TabStop = false;
			this.ucSollArbeiter.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollArbeiter.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucSollArbeiter, "Sollarbeitszeit für eine Arbeitskraft");
			// 
			// ucSollRüst
			// 
			this.ucSollRüst.ComboboxProtected = true;
			this.ucSollRüst.EinheitenListe = null;
			this.ucSollRüst.Location = new System.Drawing.Point(128, 128);
			this.ucSollRüst.Name = "ucSollRüst";
			this.ucSollRüst.Protected = true;
			this.ucSollRüst.Size = new System.Drawing.Size(184, 24);
			this.ucSollRüst.TabIndex = 1040;
			this.ucSollRüst.TabStop = false;
			this.ucSollRüst.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollRüst.TextboxProtected = true;
			this.toolTip.SetToolTip(this.ucSollRüst, "Sollrüstzeit für eine Maschine");
			// 
			// ucEinzulagern
			// 
			this.ucEinzulagern.ComboboxProtected = true;
			this.ucEinzulagern.EinheitenListe = null;
			this.ucEinzulagern.Location = new System.Drawing.Point(88, 176);
			this.ucEinzulagern.Name = "ucEinzulagern";
			this.ucEinzulagern.Protected = true;
			this.ucEinzulagern.Size = new System.Drawing.Size(168, 24);
			this.ucEinzulagern.TabIndex = 1059;
			this.ucEinzulagern.TabStop = false;
			this.ucEinzulagern.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucEinzulagern.TextboxProtected = true;
			// 
			// laEingelagert
			// 
			this.laEingelagert.AutoSize = true;
			this.laEingelagert.Location = new System.Drawing.Point(8, 156);
			this.laEingelagert.Name = "laEingelagert";
			this.laEingelagert.Size = new System.Drawing.Size(69, 15);
			this.laEingelagert.TabIndex = 1058;
			this.laEingelagert.Text = "eingelagert";
			this.laEingelagert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinzulagern
			// 
			this.laEinzulagern.AutoSize = true;
			this.laEinzulagern.Location = new System.Drawing.Point(8, 180);
			this.laEinzulagern.Name = "laEinzulagern";
			this.laEinzulagern.Size = new System.Drawing.Size(72, 15);
			this.laEinzulagern.TabIndex = 1057;
			this.laEinzulagern.Text = "noch einzul.";
			this.laEinzulagern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucEingelagert
			// 
			this.ucEingelagert.ComboboxProtected = true;
			this.ucEingelagert.EinheitenListe = null;
			this.ucEingelagert.Location = new System.Drawing.Point(88, 152);
			this.ucEingelagert.Name = "ucEingelagert";
			this.ucEingelagert.Protected = true;
			this.ucEingelagert.Size = new System.Drawing.Size(168, 24);
			this.ucEingelagert.TabIndex = 1056;
			this.ucEingelagert.TabStop = false;
			this.ucEingelagert.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucEingelagert.TextboxProtected = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laEingesteuert);
			this.groupBox1.Controls.Add(this.labelBeschreibung);
			this.groupBox1.Controls.Add(this.ucAuftrag);
			this.groupBox1.Controls.Add(this.cobArbeitsgang);
			this.groupBox1.Controls.Add(this.lvMeldungen);
			this.groupBox1.Controls.Add(this.labelArbeitsgang);
			this.groupBox1.Controls.Add(this.labelFA);
			this.groupBox1.Controls.Add(this.cobBearbeiter);
			this.groupBox1.Controls.Add(this.labelBearbeiter);
			this.groupBox1.Controls.Add(this.labelMaschine);
			this.groupBox1.Controls.Add(this.labelArt);
			this.groupBox1.Controls.Add(this.cobMaschine);
			this.groupBox1.Controls.Add(this.cobArt);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(972, 360);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "BDE-Einträge des Fertigungsauftrags";
			// 
			// labelBeschreibung
			// 
			this.labelBeschreibung.Location = new System.Drawing.Point(304, 20);
			this.labelBeschreibung.Name = "labelBeschreibung";
			this.labelBeschreibung.Size = new System.Drawing.Size(656, 92);
			this.labelBeschreibung.TabIndex = 1012;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(53, 16);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Size = new System.Drawing.Size(243, 21);
			this.ucAuftrag.TabIndex = 1;
			this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buVergleich);
			this.groupBox2.Controls.Add(this.buSollIst);
			this.groupBox2.Controls.Add(this.laGutmengeFAP);
			this.groupBox2.Controls.Add(this.ucGutmengeFAP);
			this.groupBox2.Controls.Add(this.laIstmenge);
			this.groupBox2.Controls.Add(this.ucIstmenge);
			this.groupBox2.Controls.Add(this.ucMehrmenge);
			this.groupBox2.Controls.Add(this.ucEinzulagern);
			this.groupBox2.Controls.Add(this.laEingelagert);
			this.groupBox2.Controls.Add(this.laMehrmenge);
			this.groupBox2.Controls.Add(this.ucEingelagert);
			this.groupBox2.Controls.Add(this.laEinzulagern);
			this.groupBox2.Controls.Add(this.ucAusschuss);
			this.groupBox2.Controls.Add(this.laNacharbeitFAP);
			this.groupBox2.Controls.Add(this.laAusschussFAP);
			this.groupBox2.Controls.Add(this.ucNacharbeit);
			this.groupBox2.Location = new System.Drawing.Point(704, 359);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 249);
			this.groupBox2.TabIndex = 50;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zusammenfassung zum Arbeitsgang";
			// 
			// buVergleich
			// 
			this.buVergleich.Enabled = false;
			this.buVergleich.Location = new System.Drawing.Point(136, 216);
			this.buVergleich.Name = "buVergleich";
			this.buVergleich.Size = new System.Drawing.Size(120, 24);
			this.buVergleich.TabIndex = 72;
			this.buVergleich.Text = "Vgl. vorher";
			this.toolTip.SetToolTip(this.buVergleich, "(F6) zeigt die Positionsübersicht des Arbeitsgangs vor den Änderungen an");
			this.buVergleich.UseVisualStyleBackColor = true;
			this.buVergleich.Click += new System.EventHandler(this.buVergleich_Click);
			// 
			// buSollIst
			// 
			this.buSollIst.Enabled = false;
			this.buSollIst.Location = new System.Drawing.Point(8, 216);
			this.buSollIst.Name = "buSollIst";
			this.buSollIst.Size = new System.Drawing.Size(120, 24);
			this.buSollIst.TabIndex = 71;
			this.buSollIst.Text = "Soll = Ist";
			this.toolTip.SetToolTip(this.buSollIst, "(F12) erstellt BDE-Einträge anhand der geplanten Ressourcen des Arbeitsgangs");
			this.buSollIst.UseVisualStyleBackColor = true;
			this.buSollIst.Click += new System.EventHandler(this.buSollIst_Click);
			// 
			// laGutmengeFAP
			// 
			this.laGutmengeFAP.AutoSize = true;
			this.laGutmengeFAP.Location = new System.Drawing.Point(8, 36);
			this.laGutmengeFAP.Name = "laGutmengeFAP";
			this.laGutmengeFAP.Size = new System.Drawing.Size(65, 15);
			this.laGutmengeFAP.TabIndex = 1072;
			this.laGutmengeFAP.Text = "Gutmenge";
			this.laGutmengeFAP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucGutmengeFAP
			// 
			this.ucGutmengeFAP.ComboboxProtected = true;
			this.ucGutmengeFAP.EinheitenListe = null;
			this.ucGutmengeFAP.Location = new System.Drawing.Point(88, 32);
			this.ucGutmengeFAP.Name = "ucGutmengeFAP";
			this.ucGutmengeFAP.Protected = true;
			this.ucGutmengeFAP.Size = new System.Drawing.Size(168, 24);
			this.ucGutmengeFAP.TabIndex = 1073;
			this.ucGutmengeFAP.TabStop = false;
			this.ucGutmengeFAP.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutmengeFAP.TextboxProtected = true;
			// 
			// laIstmenge
			// 
			this.laIstmenge.AutoSize = true;
			this.laIstmenge.Location = new System.Drawing.Point(8, 60);
			this.laIstmenge.Name = "laIstmenge";
			this.laIstmenge.Size = new System.Drawing.Size(67, 15);
			this.laIstmenge.TabIndex = 1065;
			this.laIstmenge.Text = "(Istmenge)";
			this.laIstmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucIstmenge
			// 
			this.ucIstmenge.ComboboxProtected = true;
			this.ucIstmenge.EinheitenListe = null;
			this.ucIstmenge.Location = new System.Drawing.Point(88, 56);
			this.ucIstmenge.Name = "ucIstmenge";
			this.ucIstmenge.Protected = true;
			this.ucIstmenge.Size = new System.Drawing.Size(168, 24);
			this.ucIstmenge.TabIndex = 60;
			this.ucIstmenge.TabStop = false;
			this.ucIstmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstmenge.TextboxProtected = true;
			this.ucIstmenge.Leave += new System.EventHandler(this.ucIstmenge_Leave);
			// 
			// ucMehrmenge
			// 
			this.ucMehrmenge.ComboboxProtected = true;
			this.ucMehrmenge.EinheitenListe = null;
			this.ucMehrmenge.Location = new System.Drawing.Point(88, 80);
			this.ucMehrmenge.Name = "ucMehrmenge";
			this.ucMehrmenge.Protected = true;
			this.ucMehrmenge.Size = new System.Drawing.Size(168, 24);
			this.ucMehrmenge.TabIndex = 62;
			this.ucMehrmenge.TabStop = false;
			this.ucMehrmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrmenge.TextboxProtected = true;
			this.ucMehrmenge.Leave += new System.EventHandler(this.ucMehrmenge_Leave);
			// 
			// laMehrmenge
			// 
			this.laMehrmenge.AutoSize = true;
			this.laMehrmenge.Location = new System.Drawing.Point(8, 84);
			this.laMehrmenge.Name = "laMehrmenge";
			this.laMehrmenge.Size = new System.Drawing.Size(81, 15);
			this.laMehrmenge.TabIndex = 1066;
			this.laMehrmenge.Text = "(Mehrmenge)";
			this.laMehrmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAusschuss
			// 
			this.ucAusschuss.ComboboxProtected = true;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(88, 104);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = true;
			this.ucAusschuss.Size = new System.Drawing.Size(168, 24);
			this.ucAusschuss.TabIndex = 64;
			this.ucAusschuss.TabStop = false;
			this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschuss.TextboxProtected = true;
			this.ucAusschuss.Leave += new System.EventHandler(this.ucAusschuss_Leave);
			// 
			// laNacharbeitFAP
			// 
			this.laNacharbeitFAP.AutoSize = true;
			this.laNacharbeitFAP.Location = new System.Drawing.Point(8, 132);
			this.laNacharbeitFAP.Name = "laNacharbeitFAP";
			this.laNacharbeitFAP.Size = new System.Drawing.Size(67, 15);
			this.laNacharbeitFAP.TabIndex = 1062;
			this.laNacharbeitFAP.Text = "Nacharbeit";
			this.laNacharbeitFAP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAusschussFAP
			// 
			this.laAusschussFAP.AutoSize = true;
			this.laAusschussFAP.Location = new System.Drawing.Point(8, 108);
			this.laAusschussFAP.Name = "laAusschussFAP";
			this.laAusschussFAP.Size = new System.Drawing.Size(69, 15);
			this.laAusschussFAP.TabIndex = 1061;
			this.laAusschussFAP.Text = "Ausschuss";
			this.laAusschussFAP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucNacharbeit
			// 
			this.ucNacharbeit.ComboboxProtected = true;
			this.ucNacharbeit.EinheitenListe = null;
			this.ucNacharbeit.Location = new System.Drawing.Point(88, 128);
			this.ucNacharbeit.Name = "ucNacharbeit";
			this.ucNacharbeit.Protected = true;
			this.ucNacharbeit.Size = new System.Drawing.Size(168, 24);
			this.ucNacharbeit.TabIndex = 66;
			this.ucNacharbeit.TabStop = false;
			this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeit.TextboxProtected = true;
			this.ucNacharbeit.Leave += new System.EventHandler(this.ucNacharbeit_Leave);
			// 
			// laEingesteuert
			// 
			this.laEingesteuert.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laEingesteuert.Location = new System.Drawing.Point(304, 116);
			this.laEingesteuert.Name = "laEingesteuert";
			this.laEingesteuert.Size = new System.Drawing.Size(648, 20);
			this.laEingesteuert.TabIndex = 1071;
			this.laEingesteuert.Text = "Der Fertigungsauftrag ist eingesteuert. Durch die BDE-Korrektur wird der Zugriff f" +
    "ür andere Nutzer gesperrt.";
			this.laEingesteuert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laEingesteuert.Visible = false;
			// 
			// BDEKorrekturDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(973, 647);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gpEdit);
			this.Name = "BDEKorrekturDialog";
			this.Text = "BDE-Korrektur";
			this.Controls.SetChildIndex(this.gpEdit, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.gpEdit.ResumeLayout(false);
			this.gpEdit.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// Übernimmt alle am Auftrag und Historyliste getätigten Änderungen.
		/// </summary>
		private void OkButton_Click(object sender, EventArgs e)
		{
			// Only marks OK; OnClosing performs the save and may turn the result into Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// Verwirft alle am Auftrag getätigten Änderungen an Positionen und History.
		/// </summary>
		private void AbbrechenButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Speichert beim Schließen mit OK die Änderungen bzw. fragt beim Abbrechen nach,
		/// ob vorhandene Änderungen gespeichert werden sollen.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// OK saves, and a failed or empty save becomes Cancel. Cancel with unsaved changes
			// asks Yes/No/Cancel: Yes saves and becomes OK on success, No discards, and Cancel
			// keeps the dialog open.
			if(this.DialogResult == DialogResult.OK)
			{
				if(!FaHistorySpeichern())
					this.DialogResult = DialogResult.Cancel;
			}
			else if(this.DialogResult == DialogResult.Cancel && kopieDerHistorie != null && kopieDerHistorie.IsModified)
			{
				DialogResult dlgRes = MessageBox.Show(Sprachtools.Translate("Sollen die Änderungen gespeichert werden?"),
					Sprachtools.Translate("Auftrag {0} schließen", new object[]{kopieDerHistorie.Fertigungsauftrag.VolleNummer}),
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(dlgRes == DialogResult.Yes && FaHistorySpeichern())
					this.DialogResult = DialogResult.OK;
				else if(dlgRes == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Verlässt den Editiermodus des FA.
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			// Leaves edit mode only when this dialog entered it.
			if (auftrag != null && auftrag.Editiermodus && leaveEditMode)
				auftrag.LeaveEditmode();
			base.OnClosed(e);
		}

		/// <summary>
		/// Anzeigen des Inhalts zum gerade ausgewählten FA.
		/// </summary>
		private void ucAuftrag_AuswahlGeändert(object sender, EventArgs e)
		{
			// Switches the order in picker mode. It offers to save unsaved changes, leaves the old
			// order's edit mode, checks and loads the new order, then resets all filters.
			if(isLoading || ! faAuswahlMöglich)
				return;
			isLoading = true;
			
			// Änderungen des noch offenen FA speichern
			if(kopieDerHistorie != null && kopieDerHistorie.IsModified)
			{
				DialogResult dlgRes = MessageBox.Show(Sprachtools.Translate("Sollen die Änderungen gespeichert werden?"),
					Sprachtools.Translate("Auftrag {0} schließen", new object[]{kopieDerHistorie.Fertigungsauftrag.VolleNummer}),
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(dlgRes == DialogResult.Cancel)
				{
					// Fertigungsauftragswechsel abbrechen
					ucAuftrag.Fertigungsauftrag = auftrag;	
					isLoading = false;
					return;
				}
				else if(dlgRes == DialogResult.Yes && auftrag != null)
					FaHistorySpeichern();
			}

			// Editiermodus
			if (auftrag != null 
				&& auftrag.Editiermodus 
				&& leaveEditMode 
				&& auftrag != ucAuftrag.Fertigungsauftrag)
				auftrag.LeaveEditmode();
			
			// Neuen FA holen
			auftrag = ucAuftrag.Fertigungsauftrag;
			// A rejected order clears both picker and field, and FaHistoryLaden then leaves the
			// working copy null.
			if (!StatusGültig())
			{
				ucAuftrag.Fertigungsauftrag = null;
				auftrag = null;
			}
			FaHistoryLaden();
			
			// Masken und Felder aktualisieren
			MaskenLaden(true);
			// aktHistory was cleared by FaHistoryLaden, so this empties the fields before the
			// filters are reset to "Alle".
			FahEintragInMaske();
			isLoading = true;
			cobArbeitsgang.SelectedIndex = 0;
			cobBearbeiter.SelectedIndex = 0;
			cobMaschine.SelectedIndex = 0;
			cobArt.SelectedIndex = 0;
			isLoading = false;
			if (auftrag == null)
				laEingesteuert.Visible = false;
			else
				laEingesteuert.Visible = (auftrag.Status == FertigungsauftragStatus.Eingesteuert);
		}

		/// <summary>
		/// Fertigt eine neuen History-Eintrag in die Liste ein.
		/// Wirkt auch auf die Listview ein.
		/// </summary>
		private void buKorrektur_Click(object sender, EventArgs e)
		{
			// Auto-corrects the position of the selected entry, or else the position chosen in the
			// Arbeitsgang combo, then rebuilds the list. It reselects the same entry object if it
			// is still listed.
			if(kopieDerHistorie != null)
			{
				CachedFAP tmpFap = null;
				FertigungsauftragHistory selFah = null;
				if(aktHistory != null)
				{
					tmpFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
					selFah = aktHistory;
				}
				else if(cobArbeitsgang.SelectedIndex > 0)
					tmpFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);
				if(tmpFap != null)
				{
					tmpFap.HistoryAutoKorrektur();
					ListViewFüllen();
					if(selFah != null)
					{
						for(int i = 0; i < lvMeldungen.Items.Count; i++)
						{
							if((FertigungsauftragHistory)lvMeldungen.Items[i].Tag == selFah)
							{
								lvMeldungen.Items[i].Selected = true;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Entnimmt das ausgewählte Element von der Liste im GUI und der History.
		/// </summary>
		private void buLöschen_Click(object sender, EventArgs e)
		{
			// The Enabled check blocks a second run, because the handler is reachable from the
			// button, the context menu and the Delete key.
			if(buLöschen.Enabled) //darf sich nicht doppelt auslösen.
			{
				if(kopieDerHistorie != null && aktHistory != null && !aktHistory.IstVirtuell)
				{
					CachedFAP cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
					// Refuses a delete that would make a total negative. Example: removing a 40
					// report from a position with 30 good parts gives -10 and is refused. For
					// Fremdfertigung the check uses Mehrarbeit instead; scrap, rework, time and
					// set-up time are each checked against their own total.
					if((aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet 
						&& new WertEinheit(cachedFap.IstUndMehrMenge - aktHistory.Wert).Wert < 0
						&& ! cachedFap.IstFremdfertigung)
						|| (aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet 
						&& new WertEinheit(cachedFap.Mehrarbeit - aktHistory.Wert).Wert < 0
						&& cachedFap.IstFremdfertigung)
						)
					{
						MessageBox.Show(Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, "
							+ "da die Gutmenge sonst negativ würde."),
							Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if(aktHistory.Status == ArbeitsgangStatus.Ausschuss
						&& cachedFap.Ausschuss < aktHistory.Wert)
					{
						MessageBox.Show(Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, "
							+ "weil der Gesamt-Ausschuss nicht negativ sein darf."),
							Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if(aktHistory.Status == ArbeitsgangStatus.Nacharbeit
						&& cachedFap.Nacharbeit < aktHistory.Wert)
					{
						MessageBox.Show(Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, "
							+ "weil die Summe der nachbearbeiteten Produktionsgüter nicht negativ sein darf."),
							Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if(aktHistory.Status == ArbeitsgangStatus.Zeiterfassung)
					{
						if((cachedFap.IstZeit < aktHistory.Wert && aktHistory.IstPersonaleintrag)
							|| (cachedFap.IstZeitMaschine < aktHistory.Wert && aktHistory.IstMaschineneintrag))
						{
							MessageBox.Show(Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, "
								+ "weil die Gesamt-Arbeitszeit nicht negativ sein darf."),
								Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if(aktHistory.Status == ArbeitsgangStatus.Rüstzeit
						&& cachedFap.RüstzeitIst < aktHistory.Wert)
					{
						MessageBox.Show(Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, "
							+ "weil die Gesamt-Rüstzeit nicht negativ sein darf."),
							Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					// The row index is taken before the delete, so the rebuilt list can select the
					// row at the same place.
					int index = -1;
					if(lvMeldungen.SelectedIndices.Count > 0)
						index = lvMeldungen.SelectedIndices[0];
					cachedFap.HistoryEintragLöschen(aktHistory);
					if(index > -1)
						lvMeldungen.Items.RemoveAt(index);
					ListViewUndKomboboxAktualisieren(index);
					cachedFap.SetModified();

					// With no rows left there is nothing to select, so the position is taken from
					// the Arbeitsgang combo, or null.
					if(lvMeldungen.Items.Count == 0)
					{	// letzten Eintrag gelöscht: hier muss das FAP noch einmal eingestellt werden
						if(cobArbeitsgang.SelectedIndex > 0)
							aktCachedFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);
						else
							aktCachedFap = null;
					}
					if(!buSollIst.Enabled && aktCachedFap != null && !aktCachedFap.IstFremdfertigung) 
						buSollIst.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Öffnet einen Vergleichsdialog, der die bisherigen Erfassungen mit den Planwerten vergleicht, so dass
		/// nachgesehen werden kann, welche Betriebsdaten noch nachzuerfassen sind.
		/// </summary>
		private void buVergleich_Click(object sender, EventArgs e)
		{
			// Opens the comparison view for the current cached position with the same decimals.
			if(buVergleich.Protected || aktCachedFap == null)
				return;
			// Vergleichsdialog aufmachen
			BDEKorrekturArbeitsgangDialog dlg = new BDEKorrekturArbeitsgangDialog(aktCachedFap, nks_int);
			dlg.ShowDialog(this.Owner);
			dlg.Dispose();
		}
		
		/// <summary>
		/// Hängt ausgehend vom jeweils ausgewählten Eintrags des Arbeitsgangs einen neuen Eintrag an:
		/// * Fremdfertigung --> Dialog für FL-Betriebsdatenerfassung
		/// * sonst --> BDE-Dialog
		/// Nach der Rücnkehr wird die Auswahl im Vorgangsgrid der noch gültigen Position nachgeführt.
		/// </summary>
		private void buNeu_Click(object sender, EventArgs e)
		{
			// Opens the matching entry dialog for the current position: FLBDEDialog for
			// Fremdfertigung, BDEDialog otherwise. Afterwards the list is rebuilt with the last
			// row selected.
			if(! buNeu.Enabled || aktCachedFap == null)
				return;
			FenvitoDialog dlg;
			if(aktCachedFap.IstFremdfertigung)
				dlg = new FLBDEDialog(aktCachedFap);
			else
				dlg = new BDEDialog(aktCachedFap);
			dlg.ShowDialog(this.Owner);
			dlg.Dispose();
			ListViewUndKomboboxAktualisieren(lvMeldungen.Items.Count - 1);
		}

		/// <summary>
		/// Startet einen Soll-Ist-Abgleich, so dass zu den erfassten Betriebsdaten die Planwerte
		/// hinzugeschrieben werden, um die Ist- und Mehr-Menge zu füllen.
		/// </summary>
		private void buSollIst_Click(object sender, EventArgs e)
		{
			// With no live entries the match runs at once without overwriting. Above Soll, only a
			// full overwrite is offered (Yes/No). Otherwise Yes overwrites, No fills only the
			// difference Soll minus Ist, and Cancel does nothing.
			if(! buSollIst.Enabled || aktCachedFap == null)
				return;
			// wenn keine History-Zeile vorhanden ist, wird ohne Rückfrage abgeglichen
			bool existHistory = false;
			foreach(FertigungsauftragHistory fah in aktCachedFap.History)
			{
				if(! fah.MarkedAsDeleted)
				{
					existHistory = true;
					break;
				}
			}
			if(!existHistory)
			{
				aktCachedFap.BDEIstSollAbgleich(false);
				ListViewUndKomboboxAktualisieren(0);
			}
			else 
			{
				if(aktCachedFap.IstUndMehrMenge > aktCachedFap.SollMenge)
				{
					DialogResult dr = MessageBox.Show(Sprachtools.Translate("Die gemeldete Gutmenge des Arbeitsgangs überschreitet "
						+ "die Sollmenge.\r\nSoll ein Soll-Ist-Abgleich mit Überschreiben der bestehenden "
						+ "Werte durchgeführt werden?"),
						Sprachtools.Translate("Arbeitsgang {0} fertigstellen ", new object[]{aktCachedFap.Bezeichnung}),
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if(dr == DialogResult.Yes)
					{
						aktCachedFap.BDEIstSollAbgleich(true);
						ListViewUndKomboboxAktualisieren(0);
					}
				}
				else
				{
					DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie für den Arbeitsgang einen kompletten Soll-Ist-Abgleich durchführen "
						+ "(bestehende BDE-Meldungen werden überschrieben)?\r\n"
						+ "Wählen Sie 'Nein', um die Planwerte der Ressourcen nur für die Differenz Soll - Ist zu verwenden."),
						Sprachtools.Translate("Arbeitsgang {0} fertigstellen ", new object[]{aktCachedFap.Bezeichnung}),
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
					if(dr != DialogResult.Cancel)
					{
						aktCachedFap.BDEIstSollAbgleich(dr == DialogResult.Yes);
						ListViewUndKomboboxAktualisieren(0);
					}
				}
			}
		}

		/// <summary>
		/// Grid filtern.
		/// </summary>
		private void cobArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Filter changes only refill the list; ListViewUndKomboboxAktualisieren suppresses
			// them through isLoading.
			if(! isLoading)
				ListViewFüllen();
		}

		/// <summary>
		/// Grid filtern.
		/// </summary>
		private void cobMaschine_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(! isLoading)
				ListViewFüllen();
		}

		/// <summary>
		/// Grid filtern.
		/// </summary>
		private void cobBearbeiter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(! isLoading)
				ListViewFüllen();
		}

		/// <summary>
		/// Grid filtern und Ressourcen für Änderungen freischalten.
		/// </summary>
		private void cobArbeitsgang_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Besides filtering, this sets the current position and enables Neu, and enables Soll
			// = Ist except for Fremdfertigung.
			if(isLoading)
				return;
			ListViewFüllen();
			if(cobArbeitsgang.SelectedIndex > 0 || lvMeldungen.SelectedItems.Count > 0)
				aktCachedFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);
			else
				aktCachedFap = null;
			buNeu.Enabled = aktCachedFap == null ? false : true;
			buSollIst.Enabled = aktCachedFap == null ? false : ! aktCachedFap.IstFremdfertigung;
		}
		
		/// <summary>
		/// maskenanzeige aktualisieren und Buttons sperren/freigeben.
		/// </summary>
		private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Not gated by isLoading, so selections made in code also update aktHistory and the
			// fields. Delete stays disabled for virtual entries.
			if(lvMeldungen.SelectedItems.Count > 0)
			{
				aktHistory = (FertigungsauftragHistory)lvMeldungen.SelectedItems[0].Tag;
				FahEintragInMaske();
				if(aktHistory != null)
				{
					buLöschen.Enabled = !aktHistory.IstVirtuell;
					buNeu.Enabled = true;
				}
				else
				{
					buLöschen.Enabled = false;
					buNeu.Enabled = cobArbeitsgang.SelectedIndex > 0;
				}
			}
			else
			{
				buLöschen.Enabled = false;
				buNeu.Enabled = cobArbeitsgang.SelectedIndex > 0;
			}
		}
		/// <summary>
		/// Setzt den Wert im kopieDerHistorie.
		/// </summary>
		private void ucAktRüst_Leave(object sender, System.EventArgs e)
		{
			// Common pattern of the Akt Leave handlers: ignore code-driven changes or an unchanged
			// value, take the rounded delta, store the new value, and let UpdateHistory adjust the
			// copy. Here the cached set-up time is not changed, because FahEintragInMaske
			// recomputes it from the history.
			if(isLoading || skipEventHandlers || aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Rüstzeit
				|| aktHistory.Wert == ucAktRüst.WertEinheit)
				return; 
			WertEinheit changedValue = ucAktRüst.WertEinheit - aktHistory.Wert; 
			changedValue.Wert = runde(changedValue.Wert);
			aktHistory.Wert = ucAktRüst.WertEinheit;
 			kopieDerHistorie.UpdateHistory(aktHistory, changedValue); 
			CachedFAP cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID); 
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}

		private void ucAktAusschuss_Leave(object sender, EventArgs e)
		{
			if(isLoading || skipEventHandlers || aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Ausschuss
				|| aktHistory.Wert == ucAktAusschuss.WertEinheit)
				return;
			WertEinheit changedValue = ucAktAusschuss.WertEinheit - aktHistory.Wert;
			changedValue.Wert = runde(changedValue.Wert);
			CachedFAP cachedFap;
			// Scrap moves good parts to scrap, so the increase may not exceed the good quantity.
			// Example: good 50 and old scrap 5 entered as 60 gives delta 55 and is refused.
			if(changedValue > ucIstGutmenge.WertEinheit)
			{
				MessageBox.Show(Sprachtools.Translate("Der Wert ist zu hoch. Der Ausschuss darf "
					+ "maximal {0} betragen,\r\nwenn nicht mehr Gesamtpositionen gemeldet werden.",
					new object[]{new WertEinheit(ucIstGutmenge.WertEinheit).ToString(nks)}),
					Sprachtools.Translate("Ausschuss melden"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				ucAktAusschuss.WertEinheit = aktHistory.Wert;
				return;
			}
			// The total scrap may not go below zero. Example: total 5 and this entry lowered by 8
			// gives -3 and is refused.
			if(new WertEinheit(ucIstAusschuss.WertEinheit + changedValue).Wert < 0)
			{
				MessageBox.Show(Sprachtools.Translate("Der Gesamt-Ausschuss darf "
					+ "nicht negativ werden. Minimaler Wert: {0}",
					new object[]{new WertEinheit(aktHistory.Wert - ucIstAusschuss.WertEinheit).ToString(nks) }),
					Sprachtools.Translate("Ausschuss melden"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				ucAktAusschuss.WertEinheit = aktHistory.Wert;
				return;
			}

			// Wert ändern
			aktHistory.Wert = ucAktAusschuss.WertEinheit;
			kopieDerHistorie.UpdateHistory(aktHistory, changedValue);
			// AG-Zusammenfassung anpassen
			cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			// Mirrors the move in the summary: scrap goes up by the delta, and good quantity in
			// both the summary and the history totals goes down by the same delta.
			cachedFap.Ausschuss += changedValue;
			cachedFap.AusschussLtHistorie += changedValue;
			if(cachedFap.IstFremdfertigung)
				cachedFap.IstMenge -= changedValue;
			cachedFap.IstUndMehrMenge -= changedValue;
			cachedFap.IstUndMehrMengeLtHistorie -= changedValue;
			ucIstGutmenge.WertEinheit -= changedValue;
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}

		private void ucAktNacharbeit_Leave(object sender, EventArgs e)
		{
			if(isLoading || skipEventHandlers || aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Nacharbeit
				|| aktHistory.Wert == ucAktNacharbeit.WertEinheit)
				return;
			WertEinheit changedValue = ucAktNacharbeit.WertEinheit - aktHistory.Wert;
			changedValue.Wert = runde(changedValue.Wert);
			CachedFAP cachedFap;
			// Total rework may not go below zero. Summary and history totals then change by the
			// same delta.
			if(new WertEinheit(ucIstNacharbeit.WertEinheit + changedValue).Wert < 0)
			{
				MessageBox.Show(Sprachtools.Translate("Der Wert ist zu niedrig. Minimale Menge: {0}\r\n",
					new object[]{new WertEinheit(aktHistory.Wert - ucIstNacharbeit.WertEinheit).ToString(nks)}),
					Sprachtools.Translate("Nacharbeit melden"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				ucAktNacharbeit.WertEinheit = aktHistory.Wert;
				return;
			}

			// Wert ändern
			aktHistory.Wert = ucAktNacharbeit.WertEinheit;
			kopieDerHistorie.UpdateHistory(aktHistory, changedValue);
			// AG-Zusammenfassung anpassen
			cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			cachedFap.Nacharbeit += changedValue;
			cachedFap.NacharbeitLtHistorie += changedValue;
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}

		private void ucAktAusbring_Leave(object sender, EventArgs e)
		{
			if(isLoading || skipEventHandlers || aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Zurückgemeldet
				|| aktHistory.Wert == ucAktAusbring.WertEinheit)
				return;
			WertEinheit changedValue = ucAktAusbring.WertEinheit - aktHistory.Wert;
			// rundungsfehler sind schwierig! wenn der Wert mit 3 Stellen vorliegt,
			  // z.b. 0.001, und die Nachkommastellen auf 2 eingestellt sind, kommt hier 0 raus,
			  // bei Eingabe von 0.0015 kommt 0.002
			  // hier muss also extra gerundet werden
			changedValue.Wert = runde(changedValue.Wert);
			// The new good total must not be negative. Example: good 10 with this report lowered
			// by 15 is refused, and the message gives the lowest allowed value.
			WertEinheit tempAusbringung = ucIstGutmenge.WertEinheit + changedValue;
			if(tempAusbringung.Wert < 0)
			{
				MessageBox.Show(Sprachtools.Translate("Der Wert ist zu niedrig. "
					+ "Es müssen minimal {0} gemeldet werden,\r\n"
					+ "wenn der Ausschuss nicht reduziert wird.",
					new object[]{new WertEinheit(aktHistory.Wert - ucIstGutmenge.WertEinheit).ToString(nks)}),
					Sprachtools.Translate("Gesamtpositionen melden"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				ucAktAusbring.WertEinheit = aktHistory.Wert;
				return;
			}

			// Wert ändern
			aktHistory.Wert = ucAktAusbring.WertEinheit;
			// hier kommt eine kopie der anderen betroffenen History-Einträge raus oder NULL
			ArrayList updatedFah = kopieDerHistorie.UpdateHistory(aktHistory, changedValue);
			// neue (bezogen auf die Gui) Einträge einfügen, evtl 2 stk.
			if(updatedFah != null)
			{
				foreach(FertigungsauftragHistory fah in updatedFah)
					AddListViewItem(fah);
			}
			
			// AG-Zusammenfassung anpassen
			CachedFAP cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			// A report raises Mehrarbeit for Fremdfertigung and always raises the combined and
			// history good quantities.
			if(cachedFap.IstFremdfertigung)
				cachedFap.Mehrarbeit += changedValue;
			cachedFap.IstUndMehrMenge += changedValue;
			cachedFap.IstUndMehrMengeLtHistorie += changedValue;
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}
		
		private void ucAktMaschine_Leave(object sender, System.EventArgs e)
		{
			// Only Zeiterfassung machine entries write back here; the delta goes to the cached
			// machine time.
			if(isLoading || skipEventHandlers || aktHistory == null 
				|| aktHistory.Status != ArbeitsgangStatus.Zeiterfassung
				|| ! aktHistory.IstMaschineneintrag
				|| aktHistory.Wert == ucAktMaschine.WertEinheit)
				return;
			WertEinheit changedValue = ucAktMaschine.WertEinheit - aktHistory.Wert;
			changedValue.Wert = runde(changedValue.Wert);
			aktHistory.Wert = ucAktMaschine.WertEinheit;
			kopieDerHistorie.UpdateHistory(aktHistory, changedValue);
			CachedFAP cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			// Machine time changes are added to IstZeitMaschine.
			cachedFap.IstZeitMaschine += changedValue;
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}

		private void ucAktArbeiter_Leave(object sender, System.EventArgs e)
		{
			// Same as the machine handler, for personal Zeiterfassung entries and the cached
			// worker time.
			if(isLoading || skipEventHandlers || aktHistory == null 
				|| aktHistory.Status != ArbeitsgangStatus.Zeiterfassung
				|| ! aktHistory.IstPersonaleintrag
				|| aktHistory.Wert == ucAktArbeiter.WertEinheit)
				return;
			WertEinheit changedValue = ucAktArbeiter.WertEinheit - aktHistory.Wert;
			changedValue.Wert = runde(changedValue.Wert);
			aktHistory.Wert = ucAktArbeiter.WertEinheit;
			kopieDerHistorie.UpdateHistory(aktHistory, changedValue);
			CachedFAP cachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
			cachedFap.IstZeit += changedValue;
			EinzulagerndeMengenAnzeigen();
			WertInListViewAktualisieren();
			FahEintragInMaske();
			cachedFap.SetModified();
		}

		/// <summary>
		/// Sets the combined quantity to Ist plus Mehr; FapEintragInMaske then splits it again at
		/// SollMenge. It changes only the cached summary, not any history entry.
		/// </summary>
		private void ucIstmenge_Leave(object sender, System.EventArgs e)
		{
			if(ucIstmenge.Protected)
				return;
			if(aktCachedFap == null)
				return;
			aktCachedFap.IstUndMehrMenge = ucMehrmenge.WertEinheit + ucIstmenge.WertEinheit;
			FapEintragInMaske();
		}

		private void ucMehrmenge_Leave(object sender, System.EventArgs e)
		{
			if(ucMehrmenge.Protected)
				return;

			if(aktCachedFap == null)
				return;
			// For Fremdfertigung only Mehrarbeit changes; otherwise Ist and Mehr are combined as
			// in ucIstmenge_Leave.
			if(aktCachedFap.IstFremdfertigung)
				aktCachedFap.Mehrarbeit = ucMehrmenge.WertEinheit;
			else
				aktCachedFap.IstUndMehrMenge = ucMehrmenge.WertEinheit + ucIstmenge.WertEinheit;
			FapEintragInMaske();
		}

		/// <summary>
		/// Changes only the cached scrap total, not the history. A difference from the history can
		/// then show the inconsistency warning.
		/// </summary>
		private void ucAusschuss_Leave(object sender, System.EventArgs e)
		{
			if(ucAusschuss.Protected)
				return;
			if(aktCachedFap == null)
				return;
			// Wert hat sich nicht geändert
			if(aktCachedFap.Ausschuss == ucAusschuss.WertEinheit)
				return;
			aktCachedFap.Ausschuss = ucAusschuss.WertEinheit;
			FapEintragInMaske();
		}

		/// <summary>
		/// Same as ucAusschuss_Leave, for the cached rework total.
		/// </summary>
		private void ucNacharbeit_Leave(object sender, System.EventArgs e)
		{
			if(ucNacharbeit.Protected)
				return;
			if(aktCachedFap == null)
				return;
			// Wert hat sich nicht geändert
			if(aktCachedFap.Nacharbeit == ucNacharbeit.WertEinheit)
				return;
			aktCachedFap.Nacharbeit = ucNacharbeit.WertEinheit;
			FapEintragInMaske();
		}
		
		/// <summary>
		/// Standard numeric format string for the messages. Example: nks_int 2 gives "n2".
		/// </summary>
		string nks { get { return @"n"+nks_int; } }
		
		/// <summary>
		/// Reads the configured number of decimals for PPS quantities. runde depends on nks_int,
		/// so it must be set before any Leave handler runs.
		/// </summary>
		private void setzeRundungsSummand()
		{
			nks_int = FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// Rounds a quantity delta to the configured number of decimals with Math.Round's default
		/// banker's rounding. It rounds a negative value by its absolute value in the same way,
		/// so with two decimals -0.016 becomes -0.02.
		/// </summary>
		private decimal runde(decimal number)
		{
			// Math.Round throws for a decimals argument outside 0 to 28, so nks_int must be set to
			// a valid value before any Leave handler calls this.
			return Math.Round(number, nks_int);
		}
	}
}
