/*
 * Opens the main window's MDI child forms for warehouse, master data, user management, staff
 * planning and accounting. There is one handler per menu item, plus three public methods that
 * other modules can call. Every method follows the same two-phase protocol. First,
 * MdiHelper.BeginAddChild is asked with the child's type whether a new window may be added. Then
 * the form is constructed and configured, and MdiHelper.EndAddChild receives it. If anything in
 * between throws, EndAddChild(null) completes the pair without a form; a CallaTia LicenseException
 * is swallowed there, so an unlicensed module simply does not open, while any other exception is
 * rethrown. A few handlers first run a role check and show a message instead of the form when
 * access is denied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LagerModul;
using WindowsControlLibrary;
using Stammdaten;
using Benutzerverwaltung;
using LagerModul.Konsistenzcheck;
using WindowsControlLibrary.Interface;
using CallaTia;
using LicenseException = CallaTia.LicenseException;

namespace Fenvito
{
    /// <summary>
    /// Main Window
    /// </summary>
    public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
    {
        #region Mandantenverwaltung

        /// <summary>
        /// Handler for the Mandanten administration menu item. It is the only handler here that
        /// disables the timer first and subscribes form_Closed to the new form's Closed event, so
        /// code in form_Closed runs when this window closes.
        /// </summary>
        private void miMandanten_Click(object sender, EventArgs e)
        {
            // This call sits outside the try block, so it runs before BeginAddChild and has
            // already taken effect when BeginAddChild declines or the form fails to open; this
            // method itself does not enable the timer again.
            WindowsControlLibrary.TimerThreadManager.DisableTimer();
            try
            {
                // On false the handler returns without constructing the form, and because the try
                // block is left normally, no EndAddChild call follows. The second argument true is
                // also passed by the Benutzer, Gruppen, Vortragsbuchung, Jahresabschluss,
                // Periodenabschluss and both Zahlungsverkehr handlers; every other call in this
                // file uses the one-argument form.
                if (!MdiHelper.BeginAddChild(typeof(Mandanten.Mandantenverwaltung), true))
                {
                    return;
                }
                Mandanten.Mandantenverwaltung mandantenver = new Mandanten.Mandantenverwaltung(user);
                // Subscribed before EndAddChild, so the Closed handler is already attached when
                // the form is passed to the MDI helper.
                mandantenver.Closed += new EventHandler(form_Closed);
                MdiHelper.EndAddChild(mandantenver);
            }
            catch (Exception ex)
            {
                // Reached when BeginAddChild, the constructor or EndAddChild throws. Passing null
                // completes the Begin/End pair without a form, and the same call appears in the
                // general catch block of every method in this file.
                MdiHelper.EndAddChild(null);
                // A LicenseException ends here silently, so the menu click has no visible effect.
                // Any other exception is rethrown with `throw;`, which keeps its original stack
                // trace.
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Mandantenverwaltung

        #region Artikelstammdaten

        /// <summary>
        /// Opens LagereinrichtungFormular for the `user` field. It uses the same Begin/End protocol
        /// as miMandanten_Click, but without the timer call or a Closed subscription.
        /// </summary>
        private void miLagerstammdaten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagereinrichtungFormular)))
                {
                    return;
                }
                LagereinrichtungFormular lf = new LagereinrichtungFormular(user);
                MdiHelper.EndAddChild(lf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }


        #endregion Artikelstammdaten

        #region Aufträge

        /// <summary>
        /// Opens VerkaufsModul.VerkaufsBelegeFormular for `user`; nothing is set on the form
        /// between construction and EndAddChild.
        /// </summary>
        private void miVerkaufsAufträge_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(VerkaufsModul.VerkaufsBelegeFormular)))
                {
                    return;
                }
                VerkaufsModul.VerkaufsBelegeFormular vbf = new VerkaufsModul.VerkaufsBelegeFormular(user);
                MdiHelper.EndAddChild(vbf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        #endregion Aufträge

        #region Bankstammdaten

        /// <summary>
        /// BankenFormular is one of the few forms here constructed without a user argument; the
        /// others are ProjektFormular, LagerMonitorFormular and VortragsbuchungFormular.
        /// </summary>
        private void miBanken_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BankenModul.BankenFormular)))
                {
                    return;
                }
                BankenModul.BankenFormular bf = new BankenModul.BankenFormular();
                MdiHelper.EndAddChild(bf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten       
                    throw;
                }
            }
        }
        #endregion

        #region Lagerstammdaten

        /// <summary>
        /// Opens LagerModul.LagerFormular for `user`. The fully qualified type keeps this one
        /// distinct from the LagereinrichtungFormular opened by miLagerstammdaten_Click.
        /// </summary>
        private void miLagerdaten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerFormular)))
                {
                    return;
                }
                LagerModul.LagerFormular lf = new LagerModul.LagerFormular(user);
                MdiHelper.EndAddChild(lf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Artikeloptionen

        /// <summary>
        /// Opens OptionswahlModul.OptionenFormular2 for `user`, using the one-argument
        /// BeginAddChild.
        /// </summary>
        private void miArtikelOptionen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(OptionswahlModul.OptionenFormular2)))
                {
                    return;
                }
                OptionswahlModul.OptionenFormular2 of = new OptionswahlModul.OptionenFormular2(user);
                MdiHelper.EndAddChild(of);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        #endregion

        #region Textmodule

        /// <summary>
        /// Opens Textmodul.TextModulFormular for `user`; the form is passed to EndAddChild
        /// unchanged.
        /// </summary>
        private void miTextModule_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Textmodul.TextModulFormular)))
                {
                    return;
                }

                Textmodul.TextModulFormular tmf = new Textmodul.TextModulFormular(user);
                MdiHelper.EndAddChild(tmf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        #endregion

        #region Benutzerverwaltung

        /// <summary>
        /// Opens the Benutzerverwaltung form. Like miGruppenverwaltung_Click below, it calls
        /// BeginAddChild with true as the second argument.
        /// </summary>
        private void miBenutzerverwaltung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Benutzerverwaltung.BenutzerverwaltungsFormular), true))
                {
                    return;
                }
                Benutzerverwaltung.BenutzerverwaltungsFormular benutzerverwaltung = new Benutzerverwaltung.BenutzerverwaltungsFormular(user);
                MdiHelper.EndAddChild(benutzerverwaltung);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the Gruppenverwaltung form, with the same two-argument BeginAddChild call as the
        /// Benutzerverwaltung handler.
        /// </summary>
        private void miGruppenverwaltung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Benutzerverwaltung.GruppenverwaltungsFormular), true))
                {
                    return;
                }
                Benutzerverwaltung.GruppenverwaltungsFormular gruppenverwaltung = new Benutzerverwaltung.GruppenverwaltungsFormular(user);
                MdiHelper.EndAddChild(gruppenverwaltung);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Mitarbeiterstammdaten

        /// <summary>
        /// Two checks guard this form. CheckRolePersonal runs outside the try block, and a false
        /// result ends the handler before anything else. RolePermissionEx with id "31" and Read
        /// access follows inside the try block. Betriebskalender, Schichtmodell and EinsatzPlanung
        /// use the same structure with their own ids.
        /// </summary>
        private void miMitarbeiter_Click(object sender, EventArgs e)
        {
            if (!CheckRolePersonal()) { return; }

            try
            {
                // This check runs before BeginAddChild. The SecurityException catch below shows
                // ex.Message through Rechte.SecurityMsgBox and, unlike the general catch, does not
                // call EndAddChild(null).
                Benutzerverwaltung.User.Current.RolePermissionEx("31", CallaTia.RoleAccess.Read);

                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.PersonalFormular)))
                {
                    return;
                }
                PersonalModul.PersonalFormular pf = new PersonalModul.PersonalFormular(user);
                MdiHelper.EndAddChild(pf);
            }
            catch (System.Security.SecurityException ex)
            {
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                // Only exceptions other than SecurityException reach this block, because the more
                // specific catch above takes those first.
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Transportdienste

        /// <summary>
        /// Opens Transportdienste.TransportdienstFormular for `user`, using the standard protocol
        /// with no role check.
        /// </summary>
        private void miTransportdienst_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Transportdienste.TransportdienstFormular)))
                {
                    return;
                }
                Transportdienste.TransportdienstFormular tdf = new Transportdienste.TransportdienstFormular(user);
                MdiHelper.EndAddChild(tdf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion
               
        #region Stücklisten

        /// <summary>
        /// Opens StücklistenModul.StücklistenFormular for `user`.
        /// </summary>
        private void miStücklisten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(StücklistenModul.StücklistenFormular)))
                {
                    return;
                }
                StücklistenModul.StücklistenFormular sf = new StücklistenModul.StücklistenFormular(user);
                MdiHelper.EndAddChild(sf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Stücklisten

        #region Inventur

        /// <summary>
        /// Opens InventurFormular from the menu with its default settings. InventurStarter opens
        /// the same type, but sets LbwKorrigieren first.
        /// </summary>
        private void miInventur_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(InventurModul.InventurFormular)))
                {
                    return;
                }
                InventurModul.InventurFormular inv = new InventurModul.InventurFormular(user);
                MdiHelper.EndAddChild(inv);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Provisionsgruppen

        /// <summary>
        /// Opens ProvisionsgruppenModul.ProvisionsgruppenFormular for `user`.
        /// </summary>
        private void miProvisionsgruppen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ProvisionsgruppenModul.ProvisionsgruppenFormular)))
                {
                    return;
                }
                ProvisionsgruppenModul.ProvisionsgruppenFormular pf = new ProvisionsgruppenModul.ProvisionsgruppenFormular(user);
                MdiHelper.EndAddChild(pf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Provisionsgruppen

        #region Hersteller

        /// <summary>
        /// This handler and miLieferanten_Click pass the same LieferantenFormular type to
        /// BeginAddChild. They differ only in the LieferantenTyp value given to the constructor:
        /// Hersteller here, Lieferant there. The form receives no user.
        /// </summary>
        private void miHersteller_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LieferantenModul.LieferantenFormular)))
                {
                    return;
                }
                LieferantenModul.LieferantenFormular lf = new LieferantenModul.LieferantenFormular(LieferantenTyp.Hersteller);
                MdiHelper.EndAddChild(lf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Lieferanten

        /// <summary>
        /// Same form type as miHersteller_Click, but constructed with LieferantenTyp.Lieferant.
        /// </summary>
        private void miLieferanten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LieferantenModul.LieferantenFormular)))
                {
                    return;
                }
                LieferantenModul.LieferantenFormular lf = new LieferantenModul.LieferantenFormular(LieferantenTyp.Lieferant);
                MdiHelper.EndAddChild(lf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Projekte

        /// <summary>
        /// ProjektFormular is constructed without arguments; the error handling matches the other
        /// handlers.
        /// </summary>
        private void miProjekte_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ProjektModul.ProjektFormular)))
                {
                    return;
                }
                ProjektModul.ProjektFormular pf = new ProjektModul.ProjektFormular();
                MdiHelper.EndAddChild(pf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Warenwirtschaftseinrichtung

        /// <summary>
        /// Opens StammEinrichtungFormular for `user`. The region is closed under a different label
        /// than it was opened with, which has no effect on compilation.
        /// </summary>
        private void miNummern_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(StammEinrichtungFormular)))
                {
                    return;
                }
                 
                StammEinrichtungFormular sef = new StammEinrichtungFormular(user);
                MdiHelper.EndAddChild(sef);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Warenwirtschaftsstammdaten

        #region Lagerbereich

        /// <summary>
        /// LagerMonitorFormular takes no constructor arguments.
        /// </summary>
        private void miLagermonitor_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerMonitorFormular)))
                {
                    return;
                }
                LagerModul.LagerMonitorFormular apf_ = new LagerModul.LagerMonitorFormular();
                MdiHelper.EndAddChild(apf_);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Menu entry for the serial search. It opens an empty SerialSuchFormular for `user`,
        /// whereas the public SerialSuche method below also starts a search.
        /// </summary>
        private void miSerialSuche_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.SerialSuchFormular)))
                {
                    return;
                }

                LagerModul.SerialSuchFormular ssf = new LagerModul.SerialSuchFormular(user);
                MdiHelper.EndAddChild(ssf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Public entry point through which other code opens the serial search for a given
        /// LagerEinzelobjekt. The caller supplies a notification id and a handler to receive the
        /// form's CloseNotification. It uses User.Current rather than the `user` field.
        /// </summary>
        public void SerialSuche(LagerEinzelobjekt leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.SerialSuchFormular)))
                {
                    return;
                }
                LagerModul.SerialSuchFormular sf = new LagerModul.SerialSuchFormular(User.Current);
                // The id and the handler are assigned before LagerSuche and EndAddChild, so the
                // form already carries both when it starts its search and when it is added.
                sf.CloseNotificationID = CloseNotificationID;
                sf.CloseNotification += CloseNotificationHandler;
                // The search for `leo` is started on the form before it is passed to EndAddChild.
                sf.LagerSuche(leo);
                MdiHelper.EndAddChild(sf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Public entry point that opens DetailsLagerkonsistenzForm for the list `al`, passed to
        /// the constructor unchanged together with User.Current.
        /// </summary>
        public void DetailLagerkonsistenz(List<object> al)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.Konsistenzcheck.DetailsLagerkonsistenzForm)))
                {
                    return;
                }

                DetailsLagerkonsistenzForm dlkf = new DetailsLagerkonsistenzForm(al, User.Current);
                MdiHelper.EndAddChild(dlkf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Public entry point that opens InventurFormular for User.Current with LbwKorrigieren
        /// switched on. The flag is set before EndAddChild, in contrast to the plain menu handler
        /// miInventur_Click.
        /// </summary>
        public void InventurStarter()
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(InventurModul.InventurFormular)))
                {
                    return;
                }

                InventurModul.InventurFormular inv = new InventurModul.InventurFormular(User.Current);
                inv.LbwKorrigieren = true;
                MdiHelper.EndAddChild(inv);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Buchhaltung

        #region Buchen

        /// <summary>
        /// Opens VortragsbuchungFormular, which takes no constructor argument, after BeginAddChild
        /// is called with true.
        /// </summary>
        private void miVortragsbuchung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BuchungModul.VortragsbuchungFormular),true))
                {
                    return;
                }
                BuchungModul.VortragsbuchungFormular vf = new BuchungModul.VortragsbuchungFormular();
                // The main window is maximized after the child is constructed but before it is
                // added.
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                MdiHelper.EndAddChild(vf);
                // FocusSetzen is called only after EndAddChild, so it acts on the form once the
                // helper has received it.
                vf.FocusSetzen();
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens PeriodenAbschluss.JahresabschlussFormular for `user`, using the two-argument
        /// BeginAddChild with true.
        /// </summary>
        private void miJahresabschluss_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.JahresabschlussFormular), true))
                {
                    return;
                }
                PeriodenAbschluss.JahresabschlussFormular jf = new PeriodenAbschluss.JahresabschlussFormular(user);
                MdiHelper.EndAddChild(jf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Allgemeine Module

        #region Auswertungen

        /// <summary>
        /// Opens AuswertungModul.BuchungsjournalFormular for `user`.
        /// </summary>
        private void miBuchungsjournal_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BuchungsjournalFormular)))
                {
                    return;
                }
                AuswertungModul.BuchungsjournalFormular bf = new AuswertungModul.BuchungsjournalFormular(user);
                MdiHelper.EndAddChild(bf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens AuswertungModul.SummenSaldenFormular for `user`.
        /// </summary>
        private void miSummenSaldenListen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.SummenSaldenFormular)))
                {
                    return;
                }
                AuswertungModul.SummenSaldenFormular ssf = new AuswertungModul.SummenSaldenFormular(user);
                MdiHelper.EndAddChild(ssf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens PeriodenabschlussFormular for `user`, using the two-argument BeginAddChild like
        /// the Jahresabschluss handler.
        /// </summary>
        private void miPeriodenabschluss_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.PeriodenabschlussFormular), true))
                {
                    return;
                }
                PeriodenAbschluss.PeriodenabschlussFormular pf = new PeriodenAbschluss.PeriodenabschlussFormular(user);
                MdiHelper.EndAddChild(pf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #region BetriebsKalendar
        /// <summary>
        /// Guarded like miMitarbeiter_Click: CheckRolePersonal first, then RolePermissionEx with id
        /// "B8". A SecurityException is shown through Rechte.SecurityMsgBox without calling
        /// EndAddChild(null).
        /// </summary>
        private void mIBetriebskalendar_Click(object sender, EventArgs e)
        {
            if (!CheckRolePersonal()) { return; }

            try
            {
                // Runs before BeginAddChild, so a failed permission check is caught before the
                // Begin/End pair starts.
                Benutzerverwaltung.User.Current.RolePermissionEx("B8", CallaTia.RoleAccess.Read);

                if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.Betriebskalender.Betriebskalendarformular)))
                {
                    return;
                }
                Betriebskalender.Betriebskalender.Betriebskalendarformular bkf = new Betriebskalender.Betriebskalender.Betriebskalendarformular(user);
                MdiHelper.EndAddChild(bkf);
            }
            catch (System.Security.SecurityException ex)
            {
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Same guard pattern as the Betriebskalender handler, with permission id "B9", before
        /// opening SchichtModellFormular for `user`.
        /// </summary>
        private void mISchichtmodell_Click(object sender, EventArgs e)
        {
            if (!CheckRolePersonal()) { return; }

            try
            {
                Benutzerverwaltung.User.Current.RolePermissionEx("B9", CallaTia.RoleAccess.Read);

                if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.SchichtModell.SchichtModellFormular)))
                {
                    return;
                }
                Betriebskalender.SchichtModell.SchichtModellFormular smf = new Betriebskalender.SchichtModell.SchichtModellFormular(user);
                MdiHelper.EndAddChild(smf);
            }
            catch (System.Security.SecurityException ex)
            {
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion BetriebsKalendar

        /// <summary>
        /// Opens AuswertungModul.KontenblätterFormular for `user`.
        /// </summary>
        private void miKontenblätter_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KontenblätterFormular)))
                {
                    return;
                }
                AuswertungModul.KontenblätterFormular kbf = new AuswertungModul.KontenblätterFormular(user);
                MdiHelper.EndAddChild(kbf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten     
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens AuswertungModul.OffenePostenListenFormularA for `user`.
        /// </summary>
        private void miOffenePostenListen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.OffenePostenListenFormularA)))
                {
                    return;
                }
                AuswertungModul.OffenePostenListenFormularA collective_ = new AuswertungModul.OffenePostenListenFormularA(user);
                MdiHelper.EndAddChild(collective_);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens AuswertungModul.KstKontenblätterFormular for `user`; the type differs from the
        /// KontenblätterFormular opened above.
        /// </summary>
        private void miKostenstellenträger_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KstKontenblätterFormular)))
                {
                    return;
                }
                AuswertungModul.KstKontenblätterFormular kstkb = new AuswertungModul.KstKontenblätterFormular(user);
                MdiHelper.EndAddChild(kstkb);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Abschluss

        /// <summary>
        /// Opens AuswertungModul.BWAFormular for `user`.
        /// </summary>
        private void miBWA_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BWAFormular)))
                {
                    return;
                }
                AuswertungModul.BWAFormular bwaf = new AuswertungModul.BWAFormular(user);
                MdiHelper.EndAddChild(bwaf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens AuswertungModul.GuVFormular for `user`.
        /// </summary>
        private void miGuV_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.GuVFormular)))
                {
                    return;
                }
                AuswertungModul.GuVFormular gf = new AuswertungModul.GuVFormular(user);
                MdiHelper.EndAddChild(gf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion

        #region Zahlungsverkehr

        /// <summary>
        /// Opens ZahlungsverkehrFormular, using the two-argument BeginAddChild with true.
        /// </summary>
        private void miZVBearbeitung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Zahlungsverkehr.ZahlungsverkehrFormular), true))
                {
                    return;
                }
                // Here the main window is maximized before the child is constructed;
                // Vortragsbuchung does it after construction.
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                Zahlungsverkehr.ZahlungsverkehrFormular ZVF = new Zahlungsverkehr.ZahlungsverkehrFormular(user);
                MdiHelper.EndAddChild(ZVF);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens ZahlungVerbuchenFormular, with the same two-argument BeginAddChild call and the
        /// same maximizing step as miZVBearbeitung_Click.
        /// </summary>
        private void miZVVerbuchung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Zahlungsverkehr.ZahlungVerbuchenFormular), true))
                {
                    return;
                }
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                Zahlungsverkehr.ZahlungVerbuchenFormular ZVVF = new Zahlungsverkehr.ZahlungVerbuchenFormular(user);
                MdiHelper.EndAddChild(ZVVF);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Zahlungsverkehr

        /// <summary>
        /// BilanzStartFormular is the only form in this file whose constructor receives a second
        /// argument, true, besides `user`.
        /// </summary>
        private void miBilanz_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BilanzStartFormular)))
                {
                    return;
                }
                AuswertungModul.BilanzStartFormular bsf = new AuswertungModul.BilanzStartFormular(user, true);
                MdiHelper.EndAddChild(bsf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Same guard pattern as the other staff-planning handlers, with permission id "BA", before
        /// opening EinsatzPlanungFormular for `user`.
        /// </summary>
        private void miEinsatzPlanung_Click(object sender, EventArgs e)
        {
            if (!CheckRolePersonal()) { return; }

            try
            {
                Benutzerverwaltung.User.Current.RolePermissionEx("BA", CallaTia.RoleAccess.Read);

                if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular)))
                {
                    return;
                }
                Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular epf = new Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular(user);
                MdiHelper.EndAddChild(epf);
            }
            catch (System.Security.SecurityException ex)
            {
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens AuswertungModul.KennzahlenFormular for `user`.
        /// </summary>
        private void miKennzahlen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KennzahlenFormular)))
                {
                    return;
                }
                AuswertungModul.KennzahlenFormular kf = new AuswertungModul.KennzahlenFormular(user);
                MdiHelper.EndAddChild(kf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }
        #endregion Auswertungen

        /// <summary>
        /// StaffeldefinitionenFormular is constructed with Benutzerverwaltung.User.Current instead
        /// of the `user` field that most menu handlers pass.
        /// </summary>
        private void miStaffeldefinitionen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ArtikelModul.Staffeldefinitionen.StaffeldefinitionenFormular)))
                {
                    return;
                }
                ArtikelModul.Staffeldefinitionen.StaffeldefinitionenFormular sf = new ArtikelModul.Staffeldefinitionen.StaffeldefinitionenFormular(Benutzerverwaltung.User.Current);
                MdiHelper.EndAddChild(sf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens MarketingModul.KontaktForm for `user`.
        /// </summary>
        private void miKontakte_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(MarketingModul.KontaktForm)))
                {
                    return;
                }
                MarketingModul.KontaktForm kf = new MarketingModul.KontaktForm(user);
                MdiHelper.EndAddChild(kf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens UStErklärungFormular for `user`. It uses the one-argument BeginAddChild, yet it
        /// also maximizes the main window.
        /// </summary>
        private void miUStErklärung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.UStErklärungFormular)))
                {
                    return;
                }
                // As in the Zahlungsverkehr handlers, the window is maximized only after
                // BeginAddChild has allowed the addition and before the form is constructed.
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                PeriodenAbschluss.UStErklärungFormular USE = new PeriodenAbschluss.UStErklärungFormular(user);
                MdiHelper.EndAddChild(USE);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                {
                    // ein nicht erwarteter Fehler ist aufgetreten        
                    throw;
                }
            }
        }

    }
}
