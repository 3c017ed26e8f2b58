/*
 * Menu handlers of the main window that open service, administration and report forms. The file
 * also holds the Idle handler that reports network dongle failures and three interface members
 * that forward to other MainWindow methods. Most handlers follow one protocol: ask
 * MdiHelper.BeginAddChild with the form type and return on false, construct the form, then pass it
 * to MdiHelper.EndAddChild. If anything in that sequence throws, EndAddChild(null) is called and
 * only a CallaTia.LicenseException is swallowed. Some handlers first require
 * PasswortabfrageIntern() to return true or the user name 'boss' or 'admin', and a few show modal
 * dialogs instead of MDI children.
 */
namespace Fenvito
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;


    using Fenvito;
    using Fenvito.Berichtsgenerator;
    using Fenvito.Customizing;
    using Fenvito.Globalization;
    using Fenvito.Änderungsverfolgung;


    using AnlagenBuchhaltung.Berichte;


    using Benutzerverwaltung;

    using Betriebskalender;



    using DublettenModul;

    using EDIFACT;
    using EDIFACT.Tools;

    using FiBuModul;

    using FormularModul;

    using Import;

    using LagerModul;

    using LicenseLibrary;

    using Logistik;

    using Mehrsprachigkeit;

    using JallaNix.Clipboard;

    using PeriodenAbschluss;

    using PIMModul;

    using PPS;
    using PPS.Fertigungsaufträge.Lagerverwaltung;
    using PPS.Planung.Technologien;

    using ProjektModul;
    using ProjektModul.Aufgaben;

    using Stammdaten;
    using Stammdaten.Kontaktadressen;

    using WaWi;
    using WaWi.Bestellobligoliste;
    using WaWi.Pakete;

    using WindowsControlLibrary;
    using WindowsControlLibrary.Interface;



    using CallaTia;
    using LicenseException = CallaTia.LicenseException;
 

	public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
	{
        /// <summary>
        /// Opens the clipboard form as an MDI child using the common pattern. BeginAddChild is
        /// asked with the type before any instance exists. A false answer returns without
        /// constructing anything and without calling EndAddChild. The constructed form is then
        /// handed to EndAddChild.
        /// </summary>
        private void miClipBoard_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ClipboardFormular)))
                    return;
                FenvitoBaseForm fClipboard = new ClipboardFormular();
                MdiHelper.EndAddChild(fClipboard);
            }
            catch (System.Exception ex)
            {
                // Completes the Begin/End pair without a form when BeginAddChild, the constructor
                // or EndAddChild threw. A CallaTia.LicenseException ends here with no window and
                // no message, while any other exception is rethrown to the caller of the click
                // handler.
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }	

		/// <summary>
		/// Only runs when PasswortabfrageIntern() returns true; on false the handler does nothing
		/// further here. The form is built with the window's user field.
		/// </summary>
		private void miSynapsenVerwalten_Click(object sender, System.EventArgs e)
		{
			if (PasswortabfrageIntern())
			{
                try
                {
				    if (!MdiHelper.BeginAddChild(typeof(SynapseForm)))
					    return;
				    FenvitoBaseForm fSynapseForm = new SynapseForm(user);
				    MdiHelper.EndAddChild(fSynapseForm);
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
			}
		}		

        // Dynamische Synapsen

        private void miDynSynapsenVerwalten_Click(object sender, System.EventArgs e)
        {
            // Same password gate and user field as the static synapse handler, but opens
            // DynSynapseForm.
            if (PasswortabfrageIntern())
            {
                try
                {
                    if (!MdiHelper.BeginAddChild(typeof(DynSynapseForm)))
                        return;
                    FenvitoBaseForm fSynapseForm = new DynSynapseForm(user);
                    MdiHelper.EndAddChild(fSynapseForm);
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
        }


		/// <summary>
		/// Passes true as the second argument to BeginAddChild and nests the add inside the if
		/// instead of returning early. The form is built from the window's main_liz field.
		/// </summary>
		private void miLizenzManagement_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (MdiHelper.BeginAddChild(typeof(LizenzManagement), true))
			    {
				    FenvitoBaseForm fLizenzManagement = new LizenzManagement(this.main_liz);
				    MdiHelper.EndAddChild(fLizenzManagement);
			    }
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
			
		}

		
		/// <summary>
		/// Plain pattern with no password gate and no constructor arguments.
		/// </summary>
		private void miDuplikatsprüfung_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(DublettenFormular)))
				    return;
			    FenvitoBaseForm fDubletten = new DublettenFormular();
			    MdiHelper.EndAddChild(fDubletten);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}		


		#region IdleMethoden
		/// <summary>
		/// Die Methode Applikation_Idle wird durch PRogrammcode aufgerufen:
		///		- nachzusehen ob ein Nettz Dongle abhanden gekommen ist?
		/// </summary>
		private void Application_Idle(object sender, System.EventArgs e)
		{
			// The counter is read and reset to 0 in one atomic step, so increments made elsewhere
			// between two Idle events are consumed together. For example, a value of 3 yields one
			// message box, not three.
			int nVal = 0;
			nVal = Interlocked.Exchange(ref ilockCounter, nVal);
			if(nVal > 0 )
			{
				// The trace line records how many increments were collected before the single
				// message box is shown.
				Trace.WriteLine("==> MsgBox NetDongle "+ nVal);
				MessageBox.Show(this, Sprachtools.Translate("Der Netzwerk-Dongle ist zur Zeit nicht erreichbar.\n\nFalls dieses Problem vermehrt auftritt\nwenden Sie sich bitte an Ihren Administrator."),
					Sprachtools.Translate("Lizenzfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Writes 0 again after the modal box closes, which discards any increments that
				// arrived while the box was open. Repeated failures during one box therefore do
				// not produce a second box on the next Idle.
				nVal = 0;
				Interlocked.Exchange(ref ilockCounter, nVal);
			}

		}
		#endregion


        /// <summary>
        /// Like the licence management handler, it passes true to BeginAddChild. The form receives
        /// User.Current rather than the user field and is kept in its concrete type.
        /// </summary>
        private void miFakturaTransfer_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (MdiHelper.BeginAddChild(typeof(FakturaTransferFormular), true))
			    {
				    FakturaTransferFormular fFakturaTransfer = new FakturaTransferFormular(User.Current);
				    MdiHelper.EndAddChild(fFakturaTransfer);
			    }
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

		/// <summary>
		/// Password-gated; builds DynMenuForm with the user field and otherwise follows the common
		/// pattern.
		/// </summary>
		private void miDynamischesMenüVerwalten_Click(object sender, System.EventArgs e)
		{
            if (PasswortabfrageIntern())
            {
                try
                {
				    if (!MdiHelper.BeginAddChild(typeof(DynMenuForm)))
					    return;
				    FenvitoBaseForm fSynapseForm = new DynMenuForm(user);
				    MdiHelper.EndAddChild(fSynapseForm);
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
		}
		#region ZHolen

        /// <summary>
        /// Passes true to BeginAddChild as the licence management handler does, then builds the
        /// form with the user field.
        /// </summary>
        private void miZMeldung_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (MdiHelper.BeginAddChild(typeof(ZMeldungFormular), true))
			    {
				    FenvitoBaseForm fZMeld = new ZMeldungFormular(user);
				    MdiHelper.EndAddChild(fZMeld);
			    }
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}
		#endregion

        /// <summary>
        /// Plain pattern: parameterless constructor, no password gate.
        /// </summary>
        private void miAufgaben_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(AufgabenFormular)))
				    return;
			    FenvitoBaseForm fAufgabenFormular = new AufgabenFormular();
			    MdiHelper.EndAddChild(fAufgabenFormular);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

        /// <summary>
        /// Plain pattern: parameterless constructor, no password gate.
        /// </summary>
        private void miMyAdress_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(KontaktadressenFormular)))
				    return;
			    FenvitoBaseForm fKontaktadressenFormular = new KontaktadressenFormular();
			    MdiHelper.EndAddChild(fKontaktadressenFormular);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		#region ExtensIONtec
        /// <summary>
        /// Password-gated. The form is held as a plain System.Windows.Forms.Form instead of
        /// FenvitoBaseForm, which EndAddChild accepts as well.
        /// </summary>
        private void miTechnologieimport_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
				    if (!MdiHelper.BeginAddChild(typeof(Import.FenvitoProjektTechnologieImport.TechnologieImportFormular)))
					    return;
				    System.Windows.Forms.Form fTechImport = new Import.FenvitoProjektTechnologieImport.TechnologieImportFormular();
				    MdiHelper.EndAddChild(fTechImport);
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
		}
		#endregion

        #region EDIFACT
        /// <summary>
        /// Password-gated export dialog, added as an MDI child with the user field.
        /// </summary>
        private void miEdifactTA_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
				    if (!MdiHelper.BeginAddChild(typeof(EDIFACT.EdifactExportDialog)))
					    return;
				    FenvitoBaseForm f = new EDIFACT.EdifactExportDialog(user);
				    MdiHelper.EndAddChild(f);
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
		}


        /// <summary>
        /// Password-gated. The dialog is modal and disposed by the using block rather than being
        /// registered with MdiHelper.
        /// </summary>
        private void miEdifactVerzeichnis_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
                    using (VerzeichnisseEintragenDialog d = new VerzeichnisseEintragenDialog(user))
				        d.ShowDialog();
			    }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
		}


        /// <summary>
        /// One OK/Cancel box chooses the editor. OK opens EdifactSchnittstellenDialog; Cancel,
        /// which also covers closing the box, opens SchnittstellenEditor with the user field. Both
        /// are modal and disposed when they return.
        /// </summary>
        private void miEdifactSchnittstelle_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
				    if (MessageBox.Show(Sprachtools.Translate("Edifactschnittelle (OK)\nAllgemeine Schnittstelle (Abbrechen)"), Sprachtools.Translate("")
                         ,  MessageBoxButtons.OKCancel) == DialogResult.OK)
				    {
					    using (EdifactSchnittstellenDialog d = new EdifactSchnittstellenDialog()) //muss hier liegen, der User muss ewig lang gucken: transaction conflict!
					        d.ShowDialog();
				    }
				    else
				    {
					    using (EDIFACT.SchnittstellenEditor d = new SchnittstellenEditor(user))
					        d.ShowDialog();
				    }
                }
                catch (System.Exception ex)
                {
                    MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
		}
        #endregion		

		/// <summary>
		/// Plain pattern; the early return is simply written with braces.
		/// </summary>
		private void miSprachen_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(SprachModul)))
			    {
				    return;
			    }
			    FenvitoBaseForm fSprachmodul = new SprachModul();
			    MdiHelper.EndAddChild(fSprachmodul);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		#region Änderungsverfolgung
		/// <summary>
		/// The cast fixes the static type of the null argument as HistoryModul, which selects the
		/// constructor taking that type. No module is actually passed.
		/// </summary>
		private void miÄnderungsübersicht_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(ÄnderungsübersichtFormular)))
				    return;
			    FenvitoBaseForm f = new ÄnderungsübersichtFormular((HistoryModul)null);
			    MdiHelper.EndAddChild(f);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		#endregion

		#region Berichtsgenerator
		/// <summary>
		/// Each report generator handler opens the same BerichtsgeneratorForm type with a Modul
		/// value, a licence type and a code string, all passed through unchanged. BeginAddChild
		/// receives only the type, not the Modul, so its answer is the same for every one of these
		/// handlers.
		/// </summary>
		private void miBerichtsgeneratorKunden_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Kunden, CallaTia.LizenzTyp.Stammdaten, "2E");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

        /// <summary>
        /// Purchase documents report with code "2D", the same code the supplier report uses.
        /// </summary>
        private void miEinkauf_Berichtsgenerator_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Einkaufsbelege, CallaTia.LizenzTyp.Stammdaten, "2D");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

        /// <summary>
        /// Uses exactly the same arguments as the customer report handler: Modul.Kunden, Stammdaten
        /// and "2E".
        /// </summary>
        private void miMarketing_Berichtsgenerator_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Kunden, CallaTia.LizenzTyp.Stammdaten, "2E");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		/// <summary>
		/// Article report with code "2F".
		/// </summary>
		private void miLager_Berichtsgenerator_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Artikel, CallaTia.LizenzTyp.Stammdaten, "2F");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}
		#endregion

		#region Warenwirtschaft

		/// <summary>
		/// Plain pattern for the purchase order commitment list.
		/// </summary>
		private void miBestellobligoliste_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BestellobligoForm)))
				    return;
			    FenvitoBaseForm fBestellobligoForm = new BestellobligoForm();
			    MdiHelper.EndAddChild(fBestellobligoForm);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}
        /// <summary>
        /// Methode für Button-Befehl 'Kreditlimit'
        /// </summary>
		private void miKreditlimit_Click(object sender, System.EventArgs e)
		{
            // Every exception, not just licence errors, is passed to FenvitoEvents.Notification
            // and is not rethrown.
            try
            {
                // Modal dialog, disposed by the using block; no MdiHelper calls are made.
                using (KreditlimitDlg dlg = new KreditlimitDlg())
                    dlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
		}

		/// <summary>
		/// Supplier report with Modul.Lieferanten and code "2D".
		/// </summary>
		private void miEinkauf_BerichteLieferanten_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Lieferanten, CallaTia.LizenzTyp.Stammdaten, "2D");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		/// <summary>
		/// Sales documents report with Modul.Verkaufsbelege and code "2E".
		/// </summary>
		private void miVerkauf_BerichteVerkaufsbelege_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Verkaufsbelege, CallaTia.LizenzTyp.Stammdaten, "2E");
			    MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

        #endregion

        #region Spezialberichte

        /// <summary>
        /// Unlike the report generator handlers, this one passes LizenzTyp.PPS with code "55".
        /// </summary>
        private void miProduktion_Spezialberichte_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.SpezialBerichte.SpezialBerichteFormular)))
                    return;
                Fenvito.SpezialBerichte.SpezialBerichteFormular frm = new Fenvito.SpezialBerichte.SpezialBerichteFormular(CallaTia.LizenzTyp.PPS, "55");
                MdiHelper.EndAddChild(frm);
                // Bugfix Anzeige des PreviewControls
                if (frm.WindowState == FormWindowState.Maximized)
                {
                    // Switches a maximized form to Normal and back after EndAddChild, so the
                    // maximized state is applied once more and the layout is recomputed. Layout is
                    // suspended across both state changes and resumed once afterwards.
                    frm.SuspendLayout();
                    frm.WindowState = FormWindowState.Normal;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.ResumeLayout();
                }                
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }            
        }
        /// <summary>
        /// Report generator for Modul.Produktion. It uses the same code "55" as the special reports
        /// but with licence type Stammdaten.
        /// </summary>
        private void miProduktion_Berichtemodul_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.Berichtsgenerator.BerichtsgeneratorForm)))
                    return;
                FenvitoBaseForm fBerichtsgenerator = new BerichtsgeneratorForm(Modul.Produktion, CallaTia.LizenzTyp.Stammdaten, "55");
                MdiHelper.EndAddChild(fBerichtsgenerator);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        #endregion

		#region VistaModule
		/// <summary>
		/// The form may close itself inside its constructor, which is why isClosed is checked
		/// before registering it.
		/// </summary>
		private void miPakete_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(PaketeFormular)))
				    return;
			    PaketeFormular fPakete = new PaketeFormular();
			    // The form can close itself inside its constructor. In that case EndAddChild(null)
			    // only closes the pending add, so no closed form is registered as a child.
			    if (!fPakete.isClosed) 
			    {
				    MdiHelper.EndAddChild(fPakete);
			    }
			    else
			    {
				    MdiHelper.EndAddChild(null);
			    }
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		private void miVerladung_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(VerladungFormular)))
				    return;
				// Built with an empty string and false; the packing plan form below takes the same
				// two arguments.
				VerladungFormular fVerladung = new VerladungFormular("", false);
			    MdiHelper.EndAddChild(fVerladung);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		private void miPackpläne_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(PackplanFormular)))
				    return;
			    PackplanFormular fPackplanFormular = new PackplanFormular("", false);
			    MdiHelper.EndAddChild(fPackplanFormular);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}

		#endregion

		#region PPS

		/// <summary>
		/// Only the user names boss and admin may continue. The != comparison is ordinal and
		/// case-sensitive, and it uses User.Current rather than the user field.
		/// </summary>
		private void miPPS_Migration_Click(object sender, System.EventArgs e)
		{
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
			{
				MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
			}

			// Modal and not registered with MdiHelper. There is no catch here, so any exception
			// from the constructor or dialog propagates.
			PPS_MigrationForm frm = new PPS_MigrationForm();
			frm.ShowDialog();
		}

        private void miPPSKorrektur_Click(object sender, System.EventArgs e)
        {
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
			{
				MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
			}
            // The wait cursor covers only the constructor, which may take time. The finally block
            // restores the default cursor even when construction throws; in that case the
            // exception leaves the method before ShowDialog.
            Cursor = Cursors.WaitCursor;
            PPS.PPSKorrektur formular;
            try
            {
                formular = new PPSKorrektur();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // The using block disposes the form once the modal dialog has closed.
            using (formular)
                formular.ShowDialog();
        }

		/// <summary>
		/// Plain pattern for the multiple calculation form.
		/// </summary>
		private void miMehrfachkalk_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(Mehrfachkalk)))
				    return;
			    Mehrfachkalk fMehrfachkalk = new Mehrfachkalk();
			    MdiHelper.EndAddChild(fMehrfachkalk);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}


        /// <summary>
        /// Plain pattern for the Stamm2Katalog form.
        /// </summary>
        private void miKalkulationsumstellung_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(Stamm2Katalog)))
				    return;
			    Stamm2Katalog fStamm2Katalog = new Stamm2Katalog();
			    MdiHelper.EndAddChild(fStamm2Katalog);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Same boss/admin name check as the migration handler.
        /// </summary>
        private void miRegExport_Click(object sender, System.EventArgs e)
        {
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
                {
                MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // No MdiHelper add is started here, so the catch calls no EndAddChild. It only
            // swallows a licence exception and rethrows everything else.
            try
            {
                Fenvito.RegistryHelper.RegistryHelper x = new Fenvito.RegistryHelper.RegistryHelper();
                x.Regkopieren();
            }
            catch (System.Exception ex)
            {
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }

        }

        /// <summary>
        /// Plain pattern for the material withdrawal correction form.
        /// </summary>
        private void miMaterialKorrektur_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(MaterialentnahmeKorrekturFormular)))
                    return;
                MaterialentnahmeKorrekturFormular f = new MaterialentnahmeKorrekturFormular();
                MdiHelper.EndAddChild(f);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        #endregion

        #region Logistik

        /// <summary>
        /// Plain pattern for the logistics setup form.
        /// </summary>
        private void miLogistikEinrichtung_Click(object sender, System.EventArgs e)
		{
            try
            {
			    if (!MdiHelper.BeginAddChild(typeof(LogistikEinrichtungFromular)))
				    return;
				LogistikEinrichtungFromular f = new LogistikEinrichtungFromular();
			    MdiHelper.EndAddChild(f);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
		}
        #endregion

		/// <summary>
		/// Forwards only when there is an active child. When activation ends with no active child,
		/// for example after the last child closes, fensterliste is not notified.
		/// </summary>
		private void MainWindow_MdiChildActivate(object sender, System.EventArgs e)
		{
			if (this.ActiveMdiChild != null)
			{
				this.fensterliste.MdiChildActivate(this.ActiveMdiChild, e);
			}
		}

		/// <summary>
		/// Returns true when RolePermissionEx returns without throwing. A SecurityException is
		/// shown through Rechte.SecurityMsgBox and yields false; other exception types are not
		/// caught here.
		/// </summary>
		private bool CheckRolePersonal()
		{
			try
			{
				Benutzerverwaltung.User.Current.RolePermissionEx("30", RoleAccess.Read);
			}
			catch (System.Security.SecurityException secEx)
			{
				CallaTia.Rechte.SecurityMsgBox(secEx.Message);
				return false;
			}
			return true;
		}

		#region ISerienSuche Members

		/// <summary>
		/// Implements ISerienSuche by casting the object to LagerEinzelobjekt. The cast makes the
		/// call bind to the typed overload rather than recurse into this one, and an object of
		/// another type throws InvalidCastException.
		/// </summary>
		public void SerialSuche(object leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler)
		{
			SerialSuche((LagerEinzelobjekt)leo, CloseNotificationID, CloseNotificationHandler);
		}

		#endregion

        #region IDetailLagerkonsistenz Members

        /// <summary>
        /// Implements IDetailLagerkonsistenz by passing the list unchanged to
        /// DetailLagerkonsistenz.
        /// </summary>
        public void LagerDetails(List<object> al)
        {
            this.DetailLagerkonsistenz(al);
        }

        #endregion

        #region IInventurStarter Members
        /// <summary>
        /// Implements IInventurStarter by delegating to InventurStarter.
        /// </summary>
        public void InventurFormularStarten()
        {
            this.InventurStarter();
        }
        #endregion

        /// <summary>
        /// Plain pattern for the assembly reference correction form.
        /// </summary>
        private void miBaugruppenreferenzkorrektur_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BaugruppenReferenzKorrekturForm)))
                    return;
                BaugruppenReferenzKorrekturForm f = new BaugruppenReferenzKorrekturForm();
                MdiHelper.EndAddChild(f);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }        
        }

        /// <summary>
        /// Plain pattern for the external services correction dialog.
        /// </summary>
        private void miFLKorrektur_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FremdleistungenkorrekturDialog)))
                    return;
                FremdleistungenkorrekturDialog f = new FremdleistungenkorrekturDialog();
                MdiHelper.EndAddChild(f);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Shown modeless with Show, outside MdiHelper and without exception handling, so the
        /// handler returns at once.
        /// </summary>
        private void miVerschrottungsliste_Click(object sender, EventArgs e)
        {
            VerschrottungslisteDruckDialog dlg = new VerschrottungslisteDruckDialog();
            dlg.Show();        
        }

        /// <summary>
        /// Same modeless Show as the scrapping list dialog.
        /// </summary>
        private void miVerschrottungsprotokoll_Click(object sender, EventArgs e)
        {
            VerschrottungsprotokollDruckDialog dlg = new VerschrottungsprotokollDruckDialog();
            dlg.Show();        
        }
	}
}
