/*
 * Records production data for one order position, meaning the reported quantity, scrap, rework,
 * extra quantity, labour time, machine time and setup time, against a picked worker, a picked
 * machine or both. The constructor fills the "report for" lists from the position's sub-positions,
 * sets every entry to zero and calls UpdateControls. Each picker change calls UpdateControls
 * again, which refreshes the totals, locks or unlocks the entries and calls ErfassenFür to match
 * the lists to the pickers. OK runs buCommit_Click inside one database transaction: it validates,
 * saves one BDE_Meldung per picked resource, books the values onto the position and commits. A
 * failure sets DialogResult to Abort, which Dialog_Closing uses to keep the dialog open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Holds the position in fap and the settings cache in einrichtung. Entry fields start at zero
	/// for each report, while the Gesamt fields show the position's running totals and are locked
	/// by InitializeComponent.
	/// </summary>
	public class BDKDialog : FenvitoDialog
	{
		private GroupBox gbStatus;
		/// <summary>
		/// Each entry control has a Gesamt partner. The entry takes this report's amount, and the
		/// partner is reassigned from fap on every UpdateControls call.
		/// </summary>
		private EinheitenControl ucZurückgemeldetGesamt;
		private EinheitenControl ucZurückgemeldet;
		private FenvitoLabel laZurückgemeldet;
		private EinheitenControl ucAusschussGesamt;
		private EinheitenControl ucAusschuss;
		private FenvitoLabel laAusschuss;
		private EinheitenControl ucNacharbeitGesamt;
		private EinheitenControl ucNacharbeit;
		private FenvitoLabel laNacharbeit;
		private EinheitenControl ucSollmenge;
		private FenvitoLabel laSollmenge;
		private FenvitoLabel laZeit;		
		private EinheitenControl ucZeitGesamt;
		private EinheitenControl ucZeit;		
		private FenvitoLabel laMitarbeiter;
		private FenvitoLabel laMaschine;
		/// <summary>
		/// The picked machine is cast to Maschine in ErfassenFür and buCommit_Click. Null means no
		/// machine is picked.
		/// </summary>
		private PPS.RessourcenPicker ucMaschine;
		private EinheitenControl ucZeitMaschineGesamt;
		private EinheitenControl ucZeitMaschine;
		private FenvitoLabel laZeitMaschine;
		/// <summary>
		/// Shows fap.MengeFF read-only and takes no part in the save.
		/// </summary>
		private EinheitenControl ucFremdvergabe;
		private FenvitoLabel laFremdvergabe;
		private EinheitenControl ucRüstzeitGesamt;
		private EinheitenControl ucRüstzeit;
		private FenvitoLabel laRüstzeit;
		private FenvitoLabel lbMeldenfürMaschnine;
		private FenvitoLabel label1;
		/// <summary>
		/// Holds Maschine items added by the constructor. The selected item's RessourcenHeaderID is
		/// saved as RessourcenHeaderIDSoll on the machine record.
		/// </summary>
		private FenvitoComboBox cbMeldenfürMaschine;
		/// <summary>
		/// Holds Arbeitskraft items added by the constructor. The selected item's
		/// RessourcenHeaderID is saved as RessourcenHeaderIDSoll on the worker record.
		/// </summary>
		private FenvitoComboBox cbMeldenfürMitarbeiter;
		private System.Windows.Forms.GroupBox gbRessMaschine;
		private System.Windows.Forms.GroupBox gbRessMitarbeiter;
		/// <summary>
		/// The picked worker is cast to Arbeitskraft in ErfassenFür and buCommit_Click. Saving
		/// refuses to run while it is null.
		/// </summary>
		private PPS.RessourcenPicker ucMitarbeiter;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private EinheitenControl ucMehrarbeit;
		private FenvitoLabel label2;
		private EinheitenControl ucMehrarbeitGesamt;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Konstruktor/Destruktor
		/// <summary>
		/// Builds the dialog for one order position. The "report for" lists are filled from its
		/// sub-positions: single workers and machines are added directly, while pools and worker
		/// groups are expanded into their members. The same resource can therefore appear more than
		/// once.
		/// </summary>
		public BDKDialog(FertigungsauftragPosition fap)
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Needs only the controls created by InitializeComponent, not fap, so it can run
			// before fap is assigned.
			Einrichten();

			this.Text = Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);
			// Must be assigned before UpdateControls, which reads fap for the totals and the
			// quantity lock.
			this.fap = fap;
			ucSollmenge.WertEinheit = fap.SollMenge;
			ucFremdvergabe.WertEinheit = fap.MengeFF;
			// These override the picker types set in InitializeComponent, so they must run after
			// it.
			ucMaschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.RessourcenMaschine;
			ucMitarbeiter.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.RessourcenMaschinenArbeitskraft;

			// Mitarbeiter und Maschine-Arbeitsplätze zum Zurückmelden hinzufügen
			foreach(FertigungsauftragPosition posUnter in fap.UnterPositionen)
			{				
				// Sub-positions of any type not tested here add nothing to either list.
				if(posUnter.Typ == PPS.Planung.Technologien.PositionsTyp.Mitarbeiter)
				{					
					// Each worker is built from the sub-position's component ID, and the picker is
					// later compared with it by ID.
					PPS.Ressourcen.Arbeitskraft a = new PPS.Ressourcen.Arbeitskraft(posUnter.KomponentenID);
					cbMeldenfürMitarbeiter.Items.Add(a);
				}
				else if(posUnter.Typ == PPS.Planung.Technologien.PositionsTyp.Maschine)
				{
					PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine(posUnter.KomponentenID);
					cbMeldenfürMaschine.Items.Add(m);					
				}
				else if(posUnter.Typ == PPS.Planung.Technologien.PositionsTyp.LohnPool)
				{
					// Every member of the wage pool is added, so an empty pool adds no entries.
					PPS.Ressourcen.Pool.Lohnpool lp = new PPS.Ressourcen.Pool.Lohnpool(posUnter.KomponentenID);
					foreach(PPS.Ressourcen.Arbeitskraft a in lp.MemberList)
						cbMeldenfürMitarbeiter.Items.Add(a);
				}
				else if(posUnter.Typ == PPS.Planung.Technologien.PositionsTyp.MaschPool)
				{
					PPS.Ressourcen.Pool.Maschinenpool mp = new PPS.Ressourcen.Pool.Maschinenpool(posUnter.KomponentenID);
					foreach(PPS.Ressourcen.Maschine m in mp.MemberList)
						cbMeldenfürMaschine.Items.Add(m);
				}
				else if(posUnter.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitskraftgruppe)
				{
					PPS.Ressourcen.ArbeitskraftGruppe arbGruppe = new PPS.Ressourcen.ArbeitskraftGruppe(posUnter.KomponentenID);
					foreach(PPS.Ressourcen.Arbeitskraft ak in arbGruppe.ArbeitskraftListe)								
						cbMeldenfürMitarbeiter.Items.Add(ak);
				}
			}

			// OkButton is not declared in this class and comes from FenvitoDialog. Its click runs
			// the save, and Closing decides whether the dialog may close.
			this.Closing += new System.ComponentModel.CancelEventHandler(Dialog_Closing);
			OkButton.Click += new System.EventHandler(buCommit_Click);

			// Each entry starts at zero in the unit the position already uses for that value, so
			// reported amounts match the totals.
			ucZurückgemeldet.WertEinheit	= new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
			// Gives each entry a lower bound of zero, and the save checks below compare the values
			// against zero.
			ucZurückgemeldet.MinValue		= 0.0M;
			// The entry is capped at the quantity still open. For example, target 100 and actual
			// 80 allows at most 20.
			ucZurückgemeldet.MaxWertEinheit	= new WertEinheit(fap.SollMenge - fap.IstMenge);			
			ucAusschuss.WertEinheit	= new WertEinheit(0.0M, fap.Ausschuss.AktEinheit);
			ucAusschuss.MinValue = 0.0M;
			ucNacharbeit.WertEinheit= new WertEinheit(0.0M, fap.Nacharbeit.AktEinheit);
			ucNacharbeit.MinValue = 0.0M;
			ucMehrarbeit.WertEinheit= new WertEinheit(0.0M, fap.Mehrarbeit.AktEinheit);
			ucMehrarbeit.MinValue = 0.0M;
			ucZeit.WertEinheit		= new WertEinheit(0.0M, fap.IstZeit.AktEinheit);
			ucZeit.MinValue = 0.0M;
			ucZeitMaschine.WertEinheit	= new WertEinheit(0.0M, fap.IstZeitMaschine.AktEinheit);
			ucZeitMaschine.MinValue = 0.0M;
			ucRüstzeit.WertEinheit = new WertEinheit(0.0M, fap.RüstzeitIst.AktEinheit);
			ucRüstzeit.MinValue = 0.0M;


			// Runs once before any picker selection, which leaves the entries locked and OK
			// disabled.
			UpdateControls();		
			// Puts initial focus on the worker picker, which every save needs.
			ucMitarbeiter.Select();
			ucMitarbeiter.Focus();
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Loaded on first access and then reused. Einrichten reaches it before the constructor
		/// assigns anything else.
		/// </summary>
		private FenvitoEinrichtung aktEinrichtung
		{
			// The first access loads the settings and later accesses return the same instance.
			get
			{
				if(einrichtung == null)
					einrichtung = FenvitoEinrichtung.GetEinrichtung();

				return einrichtung;
			}
		}
		#endregion

		/// <summary>
		/// All quantity and time fields, entries and totals alike, use the same number of decimal
		/// places from the settings.
		/// </summary>
		private void Einrichten()
		{
			ucZurückgemeldet.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucAusschuss.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;			
			ucNacharbeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrarbeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucRüstzeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;			
			ucZeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeitMaschine.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucFremdvergabe.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

			// The totals get the same precision as the entries, so both columns show the same
			// number of decimals.
			ucZurückgemeldetGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucAusschussGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucNacharbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrarbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucRüstzeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;			
			ucZeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeitMaschineGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// Syncs each "report for" list with its picker. If the picked resource is in the list,
		/// that entry is selected and the list is locked. If it is not found and the list has
		/// entries, the selection is cleared and the list unlocked so the user must choose. An
		/// empty list, or no picked resource, leaves the list locked and cleared. When an ID
		/// appears more than once, the last match wins.
		/// </summary>
		private void ErfassenFür()
		{
			if(ucMaschine.Ressource != null)
			{
				cbMeldenfürMaschine.Protected = true;
				bool doIt = false;
				for(int i = 0; i < cbMeldenfürMaschine.Items.Count; i++)
				{
					// Compares by ID and not by reference, because the list items are separate
					// objects built in the constructor. The loop keeps running after a match.
					if(((PPS.Ressourcen.Maschine)ucMaschine.Ressource).ID == ((PPS.Ressourcen.Maschine)cbMeldenfürMaschine.Items[i]).ID)
					{
						cbMeldenfürMaschine.SelectedItem = cbMeldenfürMaschine.Items[i];
						doIt = true;
					}
				}
				if(!doIt && cbMeldenfürMaschine.Items.Count > 0)
				{
					// Leaves the list unlocked with no selection, so buCommit_Click rejects the
					// save until the user picks an entry.
					cbMeldenfürMaschine.SelectedIndex = -1;
					cbMeldenfürMaschine.Protected = false;
				}
			}
			else
			{
				cbMeldenfürMaschine.Protected = true;
				cbMeldenfürMaschine.SelectedIndex = -1;
			}

			if(ucMitarbeiter.Ressource != null)
			{
				cbMeldenfürMitarbeiter.Protected = true;
				bool doIt = false;
				for(int i = 0; i < cbMeldenfürMitarbeiter.Items.Count; i++)
				{					
					if(((PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource).ID == ((PPS.Ressourcen.Arbeitskraft)cbMeldenfürMitarbeiter.Items[i]).ID)
					{						
						cbMeldenfürMitarbeiter.SelectedItem = cbMeldenfürMitarbeiter.Items[i];
						doIt = true;
					}
				}
				if(!doIt && cbMeldenfürMitarbeiter.Items.Count > 0)
				{
					cbMeldenfürMitarbeiter.SelectedIndex = -1;
					cbMeldenfürMitarbeiter.Protected = false;
					// This block is the last one in the method, so returning here skips nothing
					// that follows.
					return;
				}				
			}
			else
			{
				cbMeldenfürMitarbeiter.Protected = true;
				cbMeldenfürMitarbeiter.SelectedIndex = -1;
			}		
		}

		private void FAPositionenLeeren()
		{
			// Clears error markers left by a previous failed attempt before validating again.
			ucZurückgemeldet.SetErrorprovider(Sprachtools.Translate(""));
			ucAusschuss.SetErrorprovider(Sprachtools.Translate(""));
			ucNacharbeit.SetErrorprovider(Sprachtools.Translate(""));
			ucMehrarbeit.SetErrorprovider(Sprachtools.Translate(""));
			ucZeit.SetErrorprovider(Sprachtools.Translate(""));
			ucZeitMaschine.SetErrorprovider(Sprachtools.Translate(""));			
		}

		private void UpdateControls()
		{			
			int memberIdx = cbMeldenfürMitarbeiter.SelectedIndex;
			int pMIdx = cbMeldenfürMaschine.SelectedIndex;	
		
			// The totals are reassigned on every call, so after a save they show the values just
			// booked.
			ucZurückgemeldetGesamt.WertEinheit	= fap.IstMenge;		
			ucAusschussGesamt.WertEinheit		= fap.Ausschuss;
			ucNacharbeitGesamt.WertEinheit		= fap.Nacharbeit;
			ucMehrarbeitGesamt.WertEinheit		= fap.Mehrarbeit;
			ucZeitGesamt.WertEinheit			= fap.IstZeit;
			ucZeitMaschineGesamt.WertEinheit	= fap.IstZeitMaschine;			
			ucRüstzeitGesamt.WertEinheit = fap.RüstzeitIst;
						
			// Quantity entry is locked once the target is reached, and all entries stay locked
			// until at least one resource is picked. Labour time needs a worker and machine time
			// needs a machine.
			ucZurückgemeldet.	Protected = fap.SollMenge <= fap.IstMenge || (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null);			
			ucAusschuss.		Protected = (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null);
			ucNacharbeit.		Protected = (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null);
			ucMehrarbeit.		Protected = (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null);
			ucRüstzeit.			Protected = (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null);
			// Labour time stays locked until a worker is picked, even if a machine is already
			// picked.
			ucZeit.				Protected = ucMitarbeiter.Ressource == null;
			ucZeitMaschine.		Protected = ucMaschine.Ressource == null;

			// Saving needs at least a worker or a machine.
			OkButton.Enabled = (ucMitarbeiter.Ressource != null || ucMaschine.Ressource != null);

			ErfassenFür();
		
			// ErfassenFür may clear an unlocked list. Restoring the index captured before it keeps
			// a choice the user already made in a list that stays editable.
			if(!cbMeldenfürMitarbeiter.Protected)
				cbMeldenfürMitarbeiter.SelectedIndex = memberIdx;
			if(!cbMeldenfürMaschine.Protected)
				cbMeldenfürMaschine.SelectedIndex = pMIdx;
		}

		/// <summary>
		/// Validates the entries, writes the reports, books them on fap and commits, all as one
		/// transaction. Any exception rolls everything back and leaves the dialog open through
		/// Dialog_Closing.
		/// </summary>
		private void buCommit_Click(object sender, System.EventArgs e)
		{
			FAPositionenLeeren();

			try
			{			
				// The transaction starts before the checks, so every validation failure below runs
				// through the same catch, which rolls back, shows the message and sets
				// DialogResult to Abort.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

				// A worker is required on every save. A machine is required only when its list has
				// entries (next check). For example, with an empty machine list and no machine
				// picked, the report goes ahead for the worker alone.
				if(ucMitarbeiter.Ressource == null)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));
				if(ucMitarbeiter.Ressource != null && cbMeldenfürMitarbeiter.Items.Count > 0 && cbMeldenfürMitarbeiter.SelectedIndex == -1)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll!"));
				if(ucMaschine.Ressource == null && cbMeldenfürMaschine.Items.Count > 0)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte eine Maschine für die BDE - Meldung auswählen!"));
				if(ucMaschine.Ressource != null && cbMeldenfürMaschine.Items.Count > 0 && cbMeldenfürMaschine.SelectedIndex == -1)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte eine Maschine wählen für die zurückgemeldet werden soll!"));
				// A time is demanded only when some quantity is reported and the step is still
				// below its target. Setup time alone does not trigger this check.
				if((ucZurückgemeldet.WertEinheit.Wert > 0 || ucNacharbeit.WertEinheit.Wert > 0 ||
					ucAusschuss.Wert > 0 || ucMehrarbeit.Wert > 0) && fap.SollMenge > fap.IstMenge)
				{
					// Reads the plain Wert here, while the quantity test above uses
					// WertEinheit.Wert for some fields.
					if(ucZeit.Wert == 0M && ucMitarbeiter.Ressource != null)
					{
						ucZeit.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
						throw new System.ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
					}
					if(ucZeitMaschine.Wert == 0M && ucMaschine.Ressource != null)
					{
						ucZeitMaschine.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
						throw new System.ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
					}					
				}
				// At least one of quantity, rework, scrap, extra quantity or setup time must be
				// nonzero. Labour or machine time entered on its own is rejected.
				if(ucZurückgemeldet.WertEinheit.Wert == 0 && ucNacharbeit.WertEinheit.Wert == 0 &&
					ucAusschuss.Wert == 0 && ucMehrarbeit.Wert == 0 && ucRüstzeit.Wert == 0)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte wählen Sie aus, was Sie über die BDE zurückmelden möchten!"));

				// Each stays null unless its resource is picked, so zero, one or two records are
				// written.
				BDE_Meldung bdakMelderMa = null;
				BDE_Meldung bdakMelderMas = null;

				DateTime startZeit = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
						
				if(ucMitarbeiter.Ressource != null)
				{
					// The worker record and the machine record get the same quantities. The worker
					// record carries the labour time, and the machine record carries the machine
					// time.
					bdakMelderMa = new BDE_Meldung(fap);
					bdakMelderMa.RessourcenHeaderID = ucMitarbeiter.Ressource.RessourcenHeaderID;
					// Stores 0 when no "report for" worker is selected, which the checks above
					// allow only when that list is empty.
					bdakMelderMa.RessourcenHeaderIDSoll = cbMeldenfürMitarbeiter.SelectedItem == null ? 0 : ((PPS.Ressourcen.Arbeitskraft)cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID;
					bdakMelderMa.Menge = ucZurückgemeldet.WertEinheit;
					bdakMelderMa.Nacharbeit = ucNacharbeit.WertEinheit;
					bdakMelderMa.Ausschuss = ucAusschuss.WertEinheit;
					bdakMelderMa.Mehrarbeit = ucMehrarbeit.WertEinheit;
					bdakMelderMa.IstZeit = ucZeit.WertEinheit;
					bdakMelderMa.Save();
				}

				if(ucMaschine.Ressource != null)
				{
					bdakMelderMas = new BDE_Meldung(fap);
					bdakMelderMas.RessourcenHeaderID = ucMaschine.Ressource.RessourcenHeaderID;
					bdakMelderMas.RessourcenHeaderIDSoll = cbMeldenfürMaschine.SelectedItem == null ? 0 : ((PPS.Ressourcen.Maschine)cbMeldenfürMaschine.SelectedItem).RessourcenHeaderID;
					// The quantity is written to the machine record as well, so with both
					// resources picked the same amount appears on two records.
					bdakMelderMas.Menge = ucZurückgemeldet.WertEinheit;
					bdakMelderMas.Nacharbeit = ucNacharbeit.WertEinheit;
					bdakMelderMas.Ausschuss = ucAusschuss.WertEinheit;
					bdakMelderMas.Mehrarbeit = ucMehrarbeit.WertEinheit;					
					bdakMelderMas.IstZeitMaschine = ucZeitMaschine.WertEinheit;	
					bdakMelderMas.Save();
				}

				// Quantities are booked first, then labour time, machine time and setup time.
				// Setup time is booked against both resources with the extra flag set to true. A
				// zero time is skipped.
				fap.MengenMelden(ucZurückgemeldet.WertEinheit, ucAusschuss.WertEinheit, ucMehrarbeit.WertEinheit, ucNacharbeit.WertEinheit, 
						(PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, (PPS.Ressourcen.Maschine)ucMaschine.Ressource, false);
				if(ucZeit.Wert != 0M)
					fap.ZeitErfassen(ucZeit.WertEinheit, (PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, null, false);
				if(ucZeitMaschine.Wert != 0M)
					fap.ZeitErfassen(ucZeitMaschine.WertEinheit, null, (PPS.Ressourcen.Maschine)ucMaschine.Ressource, false);
				if(ucRüstzeit.Wert != 0M)
						fap.ZeitErfassen(ucRüstzeit.WertEinheit, (PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, (PPS.Ressourcen.Maschine)ucMaschine.Ressource, true);

				// Only once the target quantity is reached does scrap reduce the actual quantity
				// and set the step status to Ausschuss. For example, target 100 and actual 100
				// with scrap 5 gives actual 95. Below the target, scrap is passed only to
				// MengenMelden.
				if(fap.SollMenge <= fap.IstMenge)
					if(ucAusschuss.Wert != 0M)
					{
						fap.IstMenge -= ucAusschuss.WertEinheit;
						fap.Status = (int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss;
					}
				// Marks the position changed before saving its quantities inside the same
				// transaction.
				fap.SetModified();
				fap.SaveMengen();
				// Set before Commit. If Commit throws, the catch overwrites it with Abort.
				base.DialogResult = DialogResult.OK;
				// Refreshes the totals from the updated position. This runs before Commit, so a
				// failure here still rolls back.
				UpdateControls();	
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch(System.Exception ex)
			{
				// Undoes the records and position changes made in this attempt, including any Save
				// calls that already ran.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"));
				// Dialog_Closing reads Abort and cancels the close.
				base.DialogResult = DialogResult.Abort;
				return;
			}
		}

		private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel always closes without any of the checks below.
			if(base.DialogResult == DialogResult.Cancel)
				return;

			// Abort comes from a failed save in buCommit_Click. Cancelling the close keeps the
			// dialog open with the entered values, so the user can correct them and press OK
			// again.
			if(base.DialogResult == DialogResult.Abort)
			{
				e.Cancel = true;
				return;
			}

			// With neither a worker nor a machine picked, OK is disabled, and any other close that
			// is not Cancel is refused as well.
			if(!OkButton.Enabled)
				e.Cancel = true;
		}
		#region Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not during finalization.
			if( disposing )
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ucMehrarbeitGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucZurückgemeldetGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucRüstzeitGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucNacharbeitGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucZeitMaschineGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucZeitGesamt = new WindowsControlLibrary.EinheitenControl();
			this.ucAusschussGesamt = new WindowsControlLibrary.EinheitenControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucMehrarbeit = new WindowsControlLibrary.EinheitenControl();
			this.laZeit = new WindowsControlLibrary.FenvitoLabel();
			this.ucNacharbeit = new WindowsControlLibrary.EinheitenControl();
			this.laAusschuss = new WindowsControlLibrary.FenvitoLabel();
			this.ucZeitMaschine = new WindowsControlLibrary.EinheitenControl();
			this.laZeitMaschine = new WindowsControlLibrary.FenvitoLabel();
			this.ucRüstzeit = new WindowsControlLibrary.EinheitenControl();
			this.laRüstzeit = new WindowsControlLibrary.FenvitoLabel();
			this.laZurückgemeldet = new WindowsControlLibrary.FenvitoLabel();
			this.ucFremdvergabe = new WindowsControlLibrary.EinheitenControl();
			this.ucZurückgemeldet = new WindowsControlLibrary.EinheitenControl();
			this.laFremdvergabe = new WindowsControlLibrary.FenvitoLabel();
			this.laNacharbeit = new WindowsControlLibrary.FenvitoLabel();
			this.ucZeit = new WindowsControlLibrary.EinheitenControl();
			this.laSollmenge = new WindowsControlLibrary.FenvitoLabel();
			this.ucSollmenge = new WindowsControlLibrary.EinheitenControl();
			this.ucAusschuss = new WindowsControlLibrary.EinheitenControl();
			this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
			this.ucMitarbeiter = new PPS.RessourcenPicker();
			this.laMitarbeiter = new WindowsControlLibrary.FenvitoLabel();
			this.lbMeldenfürMaschnine = new WindowsControlLibrary.FenvitoLabel();
			this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.FenvitoComboBox();
			this.gbRessMaschine = new System.Windows.Forms.GroupBox();
			this.laMaschine = new WindowsControlLibrary.FenvitoLabel();
			this.ucMaschine = new PPS.RessourcenPicker();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbMeldenfürMaschine = new WindowsControlLibrary.FenvitoComboBox();
			this.gbStatus.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbRessMitarbeiter.SuspendLayout();
			this.gbRessMaschine.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbStatus
			// 
			this.gbStatus.Controls.Add(this.groupBox2);
			this.gbStatus.Controls.Add(this.groupBox1);
			this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
			this.gbStatus.Controls.Add(this.gbRessMaschine);
			this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStatus.Location = new System.Drawing.Point(0, 0);
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.Size = new System.Drawing.Size(434, 487);
			this.gbStatus.TabIndex = 0;
			this.gbStatus.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ucMehrarbeitGesamt);
			this.groupBox2.Controls.Add(this.ucZurückgemeldetGesamt);
			this.groupBox2.Controls.Add(this.ucRüstzeitGesamt);
			this.groupBox2.Controls.Add(this.ucNacharbeitGesamt);
			this.groupBox2.Controls.Add(this.ucZeitMaschineGesamt);
			this.groupBox2.Controls.Add(this.ucZeitGesamt);
			this.groupBox2.Controls.Add(this.ucAusschussGesamt);
			this.groupBox2.Location = new System.Drawing.Point(272, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(152, 312);
			this.groupBox2.TabIndex = 46;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Ist";
			// 
			// ucMehrarbeitGesamt
			// 
			this.ucMehrarbeitGesamt.ComboboxProtected = true;
			this.ucMehrarbeitGesamt.EinheitenListe = null;
			this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(8, 112);
			this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
			this.ucMehrarbeitGesamt.Protected = true;
			this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucMehrarbeitGesamt.TabIndex = 3;
			this.ucMehrarbeitGesamt.TabStop = false;
			this.ucMehrarbeitGesamt.TextboxProtected = true;
			// 
			// ucZurückgemeldetGesamt
			// 
			this.ucZurückgemeldetGesamt.ComboboxProtected = true;
			this.ucZurückgemeldetGesamt.EinheitenListe = null;
			this.ucZurückgemeldetGesamt.Location = new System.Drawing.Point(8, 16);
			this.ucZurückgemeldetGesamt.Name = "ucZurückgemeldetGesamt";
			this.ucZurückgemeldetGesamt.Protected = true;
			this.ucZurückgemeldetGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZurückgemeldetGesamt.TabIndex = 0;
			this.ucZurückgemeldetGesamt.TabStop = false;
			this.ucZurückgemeldetGesamt.TextboxProtected = true;
			// 
			// ucRüstzeitGesamt
			// 
			this.ucRüstzeitGesamt.ComboboxProtected = true;
			this.ucRüstzeitGesamt.EinheitenListe = null;
			this.ucRüstzeitGesamt.Location = new System.Drawing.Point(8, 144);
			this.ucRüstzeitGesamt.Name = "ucRüstzeitGesamt";
			this.ucRüstzeitGesamt.Protected = true;
			this.ucRüstzeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucRüstzeitGesamt.TabIndex = 4;
			this.ucRüstzeitGesamt.TabStop = false;
			this.ucRüstzeitGesamt.TextboxProtected = true;
			// 
			// ucNacharbeitGesamt
			// 
			this.ucNacharbeitGesamt.ComboboxProtected = true;
			this.ucNacharbeitGesamt.EinheitenListe = null;
			this.ucNacharbeitGesamt.Location = new System.Drawing.Point(8, 80);
			this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
			this.ucNacharbeitGesamt.Protected = true;
			this.ucNacharbeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucNacharbeitGesamt.TabIndex = 2;
			this.ucNacharbeitGesamt.TabStop = false;
			this.ucNacharbeitGesamt.TextboxProtected = true;
			// 
			// ucZeitMaschineGesamt
			// 
			this.ucZeitMaschineGesamt.ComboboxProtected = true;
			this.ucZeitMaschineGesamt.EinheitenListe = null;
			this.ucZeitMaschineGesamt.Location = new System.Drawing.Point(8, 208);
			this.ucZeitMaschineGesamt.Name = "ucZeitMaschineGesamt";
			this.ucZeitMaschineGesamt.Protected = true;
			this.ucZeitMaschineGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZeitMaschineGesamt.TabIndex = 6;
			this.ucZeitMaschineGesamt.TabStop = false;
			this.ucZeitMaschineGesamt.TextboxProtected = true;
			// 
			// ucZeitGesamt
			// 
			this.ucZeitGesamt.ComboboxProtected = true;
			this.ucZeitGesamt.EinheitenListe = null;
			this.ucZeitGesamt.Location = new System.Drawing.Point(8, 176);
			this.ucZeitGesamt.Name = "ucZeitGesamt";
			this.ucZeitGesamt.Protected = true;
			this.ucZeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZeitGesamt.TabIndex = 5;
			this.ucZeitGesamt.TabStop = false;
			this.ucZeitGesamt.TextboxProtected = true;
			// 
			// ucAusschussGesamt
			// 
			this.ucAusschussGesamt.ComboboxProtected = true;
			this.ucAusschussGesamt.EinheitenListe = null;
			this.ucAusschussGesamt.Location = new System.Drawing.Point(8, 48);
			this.ucAusschussGesamt.Name = "ucAusschussGesamt";
			this.ucAusschussGesamt.Protected = true;
			this.ucAusschussGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucAusschussGesamt.TabIndex = 1;
			this.ucAusschussGesamt.TabStop = false;
			this.ucAusschussGesamt.TextboxProtected = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ucMehrarbeit);
			this.groupBox1.Controls.Add(this.laZeit);
			this.groupBox1.Controls.Add(this.ucNacharbeit);
			this.groupBox1.Controls.Add(this.laAusschuss);
			this.groupBox1.Controls.Add(this.ucZeitMaschine);
			this.groupBox1.Controls.Add(this.laZeitMaschine);
			this.groupBox1.Controls.Add(this.ucRüstzeit);
			this.groupBox1.Controls.Add(this.laRüstzeit);
			this.groupBox1.Controls.Add(this.laZurückgemeldet);
			this.groupBox1.Controls.Add(this.ucFremdvergabe);
			this.groupBox1.Controls.Add(this.ucZurückgemeldet);
			this.groupBox1.Controls.Add(this.laFremdvergabe);
			this.groupBox1.Controls.Add(this.laNacharbeit);
			this.groupBox1.Controls.Add(this.ucZeit);
			this.groupBox1.Controls.Add(this.laSollmenge);
			this.groupBox1.Controls.Add(this.ucSollmenge);
			this.groupBox1.Controls.Add(this.ucAusschuss);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 312);
			this.groupBox1.TabIndex = 45;
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 40;
			this.label2.Text = "Mehrmenge";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMehrarbeit
			// 
			this.ucMehrarbeit.ComboboxProtected = false;
			this.ucMehrarbeit.EinheitenListe = null;
			this.ucMehrarbeit.Location = new System.Drawing.Point(108, 112);
			this.ucMehrarbeit.Name = "ucMehrarbeit";
			this.ucMehrarbeit.Protected = false;
			this.ucMehrarbeit.Size = new System.Drawing.Size(140, 24);
			this.ucMehrarbeit.TabIndex = 3;
			this.ucMehrarbeit.TextboxProtected = false;
			// 
			// laZeit
			// 
			this.laZeit.Location = new System.Drawing.Point(8, 176);
			this.laZeit.Name = "laZeit";
			this.laZeit.Size = new System.Drawing.Size(112, 23);
			this.laZeit.TabIndex = 13;
			this.laZeit.Text = "Zeit (Lohn)";
			this.laZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucNacharbeit
			// 
			this.ucNacharbeit.ComboboxProtected = false;
			this.ucNacharbeit.EinheitenListe = null;
			this.ucNacharbeit.Location = new System.Drawing.Point(108, 80);
			this.ucNacharbeit.Name = "ucNacharbeit";
			this.ucNacharbeit.Protected = false;
			this.ucNacharbeit.Size = new System.Drawing.Size(140, 24);
			this.ucNacharbeit.TabIndex = 2;
			this.ucNacharbeit.TextboxProtected = false;
			// 
			// laAusschuss
			// 
			this.laAusschuss.Location = new System.Drawing.Point(8, 48);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(112, 23);
			this.laAusschuss.TabIndex = 7;
			this.laAusschuss.Text = "Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucZeitMaschine
			// 
			this.ucZeitMaschine.ComboboxProtected = false;
			this.ucZeitMaschine.EinheitenListe = null;
			this.ucZeitMaschine.Location = new System.Drawing.Point(108, 208);
			this.ucZeitMaschine.Name = "ucZeitMaschine";
			this.ucZeitMaschine.Protected = false;
			this.ucZeitMaschine.Size = new System.Drawing.Size(140, 24);
			this.ucZeitMaschine.TabIndex = 6;
			this.ucZeitMaschine.TextboxProtected = false;
			// 
			// laZeitMaschine
			// 
			this.laZeitMaschine.Location = new System.Drawing.Point(8, 208);
			this.laZeitMaschine.Name = "laZeitMaschine";
			this.laZeitMaschine.Size = new System.Drawing.Size(112, 23);
			this.laZeitMaschine.TabIndex = 33;
			this.laZeitMaschine.Text = "Zeit (Maschine)";
			this.laZeitMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucRüstzeit
			// 
			this.ucRüstzeit.ComboboxProtected = false;
			this.ucRüstzeit.EinheitenListe = null;
			this.ucRüstzeit.Location = new System.Drawing.Point(108, 144);
			this.ucRüstzeit.Name = "ucRüstzeit";
			this.ucRüstzeit.Protected = false;
			this.ucRüstzeit.Size = new System.Drawing.Size(140, 24);
			this.ucRüstzeit.TabIndex = 4;
			this.ucRüstzeit.TextboxProtected = false;
			// 
			// laRüstzeit
			// 
			this.laRüstzeit.Location = new System.Drawing.Point(8, 144);
			this.laRüstzeit.Name = "laRüstzeit";
			this.laRüstzeit.Size = new System.Drawing.Size(112, 23);
			this.laRüstzeit.TabIndex = 38;
			this.laRüstzeit.Text = "Rüstzeit";
			this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laZurückgemeldet
			// 
			this.laZurückgemeldet.Location = new System.Drawing.Point(8, 16);
			this.laZurückgemeldet.Name = "laZurückgemeldet";
			this.laZurückgemeldet.Size = new System.Drawing.Size(112, 23);
			this.laZurückgemeldet.TabIndex = 4;
			this.laZurückgemeldet.Text = "Zurückmelden";
			this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucFremdvergabe
			// 
			this.ucFremdvergabe.ComboboxProtected = true;
			this.ucFremdvergabe.EinheitenListe = null;
			this.ucFremdvergabe.Location = new System.Drawing.Point(108, 280);
			this.ucFremdvergabe.Name = "ucFremdvergabe";
			this.ucFremdvergabe.Protected = true;
			this.ucFremdvergabe.Size = new System.Drawing.Size(140, 24);
			this.ucFremdvergabe.TabIndex = 8;
			this.ucFremdvergabe.TabStop = false;
			this.ucFremdvergabe.TextboxProtected = true;
			// 
			// ucZurückgemeldet
			// 
			this.ucZurückgemeldet.ComboboxProtected = false;
			this.ucZurückgemeldet.EinheitenListe = null;
			this.ucZurückgemeldet.Location = new System.Drawing.Point(108, 18);
			this.ucZurückgemeldet.Name = "ucZurückgemeldet";
			this.ucZurückgemeldet.Protected = false;
			this.ucZurückgemeldet.Size = new System.Drawing.Size(140, 24);
			this.ucZurückgemeldet.TabIndex = 0;
			this.ucZurückgemeldet.TextboxProtected = false;
			// 
			// laFremdvergabe
			// 
			this.laFremdvergabe.Location = new System.Drawing.Point(8, 280);
			this.laFremdvergabe.Name = "laFremdvergabe";
			this.laFremdvergabe.Size = new System.Drawing.Size(112, 23);
			this.laFremdvergabe.TabIndex = 35;
			this.laFremdvergabe.Text = "Fremdvergabe";
			this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laNacharbeit
			// 
			this.laNacharbeit.Location = new System.Drawing.Point(8, 80);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(112, 23);
			this.laNacharbeit.TabIndex = 10;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucZeit
			// 
			this.ucZeit.ComboboxProtected = false;
			this.ucZeit.EinheitenListe = null;
			this.ucZeit.Location = new System.Drawing.Point(108, 176);
			this.ucZeit.Name = "ucZeit";
			this.ucZeit.Protected = false;
			this.ucZeit.Size = new System.Drawing.Size(140, 24);
			this.ucZeit.TabIndex = 5;
			this.ucZeit.TextboxProtected = false;
			// 
			// laSollmenge
			// 
			this.laSollmenge.Location = new System.Drawing.Point(8, 248);
			this.laSollmenge.Name = "laSollmenge";
			this.laSollmenge.Size = new System.Drawing.Size(112, 23);
			this.laSollmenge.TabIndex = 19;
			this.laSollmenge.Text = "Sollmenge";
			this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSollmenge
			// 
			this.ucSollmenge.ComboboxProtected = true;
			this.ucSollmenge.EinheitenListe = null;
			this.ucSollmenge.Location = new System.Drawing.Point(108, 248);
			this.ucSollmenge.Name = "ucSollmenge";
			this.ucSollmenge.Protected = true;
			this.ucSollmenge.Size = new System.Drawing.Size(140, 24);
			this.ucSollmenge.TabIndex = 7;
			this.ucSollmenge.TabStop = false;
			this.ucSollmenge.TextboxProtected = true;
			// 
			// ucAusschuss
			// 
			this.ucAusschuss.ComboboxProtected = false;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(108, 48);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = false;
			this.ucAusschuss.Size = new System.Drawing.Size(140, 24);
			this.ucAusschuss.TabIndex = 1;
			this.ucAusschuss.TextboxProtected = false;
			// 
			// gbRessMitarbeiter
			// 
			this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
			this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
			this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 320);
			this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
			this.gbRessMitarbeiter.Size = new System.Drawing.Size(416, 80);
			this.gbRessMitarbeiter.TabIndex = 44;
			this.gbRessMitarbeiter.TabStop = false;
			this.gbRessMitarbeiter.Text = "Arbeitskraft";
			// 
			// ucMitarbeiter
			// 
			this.ucMitarbeiter.Location = new System.Drawing.Point(108, 16);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(300, 22);
			this.ucMitarbeiter.TabIndex = 0;
			this.ucMitarbeiter.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.RessourcenArbeitskraft;
			this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
			// 
			// laMitarbeiter
			// 
			this.laMitarbeiter.Location = new System.Drawing.Point(8, 16);
			this.laMitarbeiter.Name = "laMitarbeiter";
			this.laMitarbeiter.Size = new System.Drawing.Size(80, 23);
			this.laMitarbeiter.TabIndex = 21;
			this.laMitarbeiter.Text = "Arbeitskraft";
			this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMeldenfürMaschnine
			// 
			this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 48);
			this.lbMeldenfürMaschnine.Name = "lbMeldenfürMaschnine";
			this.lbMeldenfürMaschnine.Size = new System.Drawing.Size(80, 24);
			this.lbMeldenfürMaschnine.TabIndex = 39;
			this.lbMeldenfürMaschnine.Text = "Melden für";
			this.lbMeldenfürMaschnine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMeldenfürMitarbeiter
			// 
			this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(108, 48);
			this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
			this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(300, 23);
			this.cbMeldenfürMitarbeiter.TabIndex = 1;
			// 
			// gbRessMaschine
			// 
			this.gbRessMaschine.Controls.Add(this.laMaschine);
			this.gbRessMaschine.Controls.Add(this.ucMaschine);
			this.gbRessMaschine.Controls.Add(this.label1);
			this.gbRessMaschine.Controls.Add(this.cbMeldenfürMaschine);
			this.gbRessMaschine.Location = new System.Drawing.Point(8, 400);
			this.gbRessMaschine.Name = "gbRessMaschine";
			this.gbRessMaschine.Size = new System.Drawing.Size(416, 80);
			this.gbRessMaschine.TabIndex = 43;
			this.gbRessMaschine.TabStop = false;
			this.gbRessMaschine.Text = "Maschine";
			// 
			// laMaschine
			// 
			this.laMaschine.Location = new System.Drawing.Point(8, 16);
			this.laMaschine.Name = "laMaschine";
			this.laMaschine.Size = new System.Drawing.Size(64, 23);
			this.laMaschine.TabIndex = 29;
			this.laMaschine.Text = "Maschine";
			this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMaschine
			// 
			this.ucMaschine.Location = new System.Drawing.Point(108, 16);
			this.ucMaschine.Name = "ucMaschine";
			this.ucMaschine.Ressource = null;
			this.ucMaschine.RessourcenNummer = "";
			this.ucMaschine.Size = new System.Drawing.Size(300, 22);
			this.ucMaschine.TabIndex = 0;
			this.ucMaschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.RessourcenArbeitskraft;
			this.ucMaschine.AuswahlGeändert += new System.EventHandler(this.ucMaschine_AuswahlGeändert);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 40;
			this.label1.Text = "Melden für";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMeldenfürMaschine
			// 
			this.cbMeldenfürMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMaschine.Location = new System.Drawing.Point(108, 48);
			this.cbMeldenfürMaschine.Name = "cbMeldenfürMaschine";
			this.cbMeldenfürMaschine.Size = new System.Drawing.Size(300, 23);
			this.cbMeldenfürMaschine.TabIndex = 1;
			// 
			// BDKDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 527);
			this.Controls.Add(this.gbStatus);
			this.Name = "BDKDialog";
			this.Controls.SetChildIndex(this.gbStatus, 0);
			this.gbStatus.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbRessMitarbeiter.ResumeLayout(false);
			this.gbRessMaschine.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// The position being reported, set once in the constructor and read by UpdateControls and
		/// buCommit_Click.
		/// </summary>
		private FertigungsauftragPosition fap;
		/// <summary>
		/// Backing field for aktEinrichtung, which stays null until the first access.
		/// </summary>
		private FenvitoEinrichtung einrichtung;

		/// <summary>
		/// Every picker change recomputes locking, the OK state and the "report for" selection.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		private void ucMaschine_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// The machine picker uses the same handler as the worker picker, so a change in either
			// one re-evaluates both lists.
			UpdateControls();
		}
	}
}
