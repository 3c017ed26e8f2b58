/*
 * Menu click handlers on the main window open module forms, help pages and external programs. Most
 * handlers follow one sequence: MdiHelper.BeginAddChild is asked with the form's type, the handler
 * stops if it returns false, and otherwise the form is constructed and passed to EndAddChild. In
 * these handlers any exception other than a SecurityException calls EndAddChild(null) to close the
 * pending add, and is then rethrown unless it is a LicenseException, which ends the click quietly.
 * Some handlers add a gate before that sequence, either a role check through
 * User.Current.RolePermissionEx, whose SecurityException is shown in a message box, or the
 * internal password prompt. The help, news and calculator handlers report errors through
 * FenvitoEvents.Notification instead, and a few dialogs are shown outside MdiHelper.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using CallaTia;
using LicenseException = CallaTia.LicenseException;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.Base;
using Benutzerverwaltung;
using ArtikelModul;
using LagerModul;
using AuswertungModul;

using System.IO;
using System.Diagnostics;

namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IInventurStarter, IDetailLagerkonsistenz
    {
        /// <summary>
        /// Opens ArtikelHistorieFormular through the MdiHelper begin/end sequence; the form is
        /// built without the user argument that many other forms here receive.
        /// </summary>
        void miArtikelHistorie_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A false result from BeginAddChild ends the click before any form is constructed,
                // so EndAddChild is not called on this path.
                if (!MdiHelper.BeginAddChild(typeof(ArtikelModul.ArtikelHistorieFormular))) return;

                ArtikelHistorieFormular Artikelhistorie = new ArtikelHistorieFormular();
                MdiHelper.EndAddChild(Artikelhistorie);
            }
            catch (Exception exc)
            {
                // Runs whether BeginAddChild, the constructor or EndAddChild threw, closing the
                // pending add with null. The bare throw rethrows with the original stack trace,
                // while a LicenseException stops here and the click simply ends.
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PersonalModul.LeiharbeiterFormular only after two gates: CheckRolePersonal, which
        /// ends the click when it returns false, and then a full-access role check.
        /// </summary>
        void miLeiharbeiter_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal()) return;
            try
            {
                // The role check runs before BeginAddChild, so when it throws a SecurityException
                // nothing has been begun yet and only the message is shown.
                User.Current.RolePermissionEx("32", RoleAccess.Full);

                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.LeiharbeiterFormular)))
                    return;

                PersonalModul.LeiharbeiterFormular leiharbeiterFormular = new PersonalModul.LeiharbeiterFormular();
                MdiHelper.EndAddChild(leiharbeiterFormular);
            }
            catch (System.Security.SecurityException exc)
            {
                // This catch comes before the general one, so a SecurityException from anywhere in
                // the try is shown in a message box, is not rethrown, and does not lead to
                // EndAddChild(null).
                Rechte.SecurityMsgBox(exc.Message);
            }
            catch (Exception ex)
            {
                // Any other exception closes the pending add with null; only LicenseException is
                // swallowed.
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the Intrastat form, passing this window's user field to its constructor.
        /// </summary>
        void miIntrastat_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Logistik.Intrastat.IntrastatFormular))) return;
                Logistik.Intrastat.IntrastatFormular IntrastatFormular = new Logistik.Intrastat.IntrastatFormular(user);
                MdiHelper.EndAddChild(IntrastatFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens MarketingModul.AdressenFormular with the user field, using the same begin/end
        /// sequence.
        /// </summary>
        void miAdressen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(MarketingModul.AdressenFormular))) return;
                MarketingModul.AdressenFormular adressenFormular = new MarketingModul.AdressenFormular(user);
                MdiHelper.EndAddChild(adressenFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the import form, guarded by the internal password prompt and with timer threads
        /// disabled first.
        /// </summary>
        void miImport_Click(object sender, System.EventArgs e)
        {
            // When PasswortabfrageIntern returns false the handler returns before the timer is
            // touched or any form is requested.
            if (!PasswortabfrageIntern()) return;

            // DisableTimer sits outside the try, after the password check and before
            // BeginAddChild. This handler does not re-enable the timer itself; the form's Closed
            // event is wired to form_Closed below.
            TimerThreadManager.DisableTimer();
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Import.ImportFormular))) return;
                Import.ImportFormular import = new Import.ImportFormular(user);
                import.Closed += new System.EventHandler(this.form_Closed);
                // The Closed handler is attached before EndAddChild, so it is already in place
                // when the form is handed over.
                MdiHelper.EndAddChild(import);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the document path form from the control library's Dokumentenverwaltung namespace,
        /// passing the user field.
        /// </summary>
        void miDokumente_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPathFormular))) return;

                WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPathFormular docPathFormular = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPathFormular(user);
                MdiHelper.EndAddChild(docPathFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PIMModul.TermineFormular; miKalender_Click below opens the same form type with the
        /// same argument.
        /// </summary>
        void miTermine_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PIMModul.TermineFormular))) return;
                PIMModul.TermineFormular terminFormular = new PIMModul.TermineFormular(user);
                MdiHelper.EndAddChild(terminFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PersonalModul.ArbeitszeitFormular behind a role check only; unlike
        /// miLeiharbeiter_Click there is no CheckRolePersonal call first.
        /// </summary>
        void miArbeitszeit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Checked before BeginAddChild with role code "33" and full access, so a denial
                // ends the click before anything is begun.
                User.Current.RolePermissionEx("33", RoleAccess.Full);

                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.ArbeitszeitFormular)))
                    return;

                PersonalModul.ArbeitszeitFormular arbeitszeitFormular = new PersonalModul.ArbeitszeitFormular();
                MdiHelper.EndAddChild(arbeitszeitFormular);
            }
            catch (System.Security.SecurityException exc)
            {
                // A SecurityException is shown to the user and not rethrown, and EndAddChild(null)
                // is skipped for it.
                Rechte.SecurityMsgBox(exc.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Same form type and arguments as miTermine_Click, so both menu entries lead to the same
        /// TermineFormular.
        /// </summary>
        void miKalender_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PIMModul.TermineFormular))) return;

                PIMModul.TermineFormular terminFormular = new PIMModul.TermineFormular(user);
                MdiHelper.EndAddChild(terminFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Launches an external program rather than an MDI child, so none of the MdiHelper
        /// bookkeeping applies here.
        /// </summary>
        void miTaschenrechner_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The name is resolved the way the shell resolves a command. If the process cannot
                // be started, the error goes to FenvitoEvents.Notification and does not escape the
                // click handler.
                Process.Start("calc");
            }
            catch (System.Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Shows the current user's details in a modal dialog; the using block disposes it once
        /// ShowDialog returns.
        /// </summary>
        private void miInfoBenutzer_Click(object sender, System.EventArgs e)
        {
            using (UserDialog ud = new UserDialog(User.Current))
            {
                // Aktualisieren runs before ShowDialog, while the dialog is not yet visible.
                ud.Aktualisieren();
                ud.ShowDialog();
            }
        }
       
        /// <summary>
        /// Opens AuswertungEinrichtungFormular with the user field through the begin/end sequence.
        /// </summary>
        private void miAuswertungEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungEinrichtungFormular))) return;

                AuswertungEinrichtungFormular auswertungEinrichtungFormular = new AuswertungEinrichtungFormular(user);
                MdiHelper.EndAddChild(auswertungEinrichtungFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens Unternehmensstruktur.UnternehmensstrukturFormular with the user field.
        /// </summary>
        private void menuItem52_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Unternehmensstruktur.UnternehmensstrukturFormular))) return;

                Unternehmensstruktur.UnternehmensstrukturFormular unternehmensstrukturFormular = new Unternehmensstruktur.UnternehmensstrukturFormular(user);
                MdiHelper.EndAddChild(unternehmensstrukturFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the Intrastat goods number form, a separate type from the Intrastat form opened by
        /// miIntrastat_Click.
        /// </summary>
        private void miWarennummern_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Logistik.Intrastat.IntrastatWarenNrFormular))) return;
            
                Logistik.Intrastat.IntrastatWarenNrFormular intrastatWarenNrFormular=new Logistik.Intrastat.IntrastatWarenNrFormular(user);
                MdiHelper.EndAddChild(intrastatWarenNrFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// A dialog type from the control library is still added as an MDI child here, through the
        /// same begin/end calls as the forms.
        /// </summary>
        private void miMandantenDokumente_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WindowsControlLibrary.SpecialControls.DocControlDialog))) return;

                WindowsControlLibrary.SpecialControls.DocControlDialog frm = new WindowsControlLibrary.SpecialControls.DocControlDialog(user);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Shows the document consistency check modally, outside MdiHelper, with this window passed
        /// to its constructor.
        /// </summary>
        private void miBelegkonsistenzprüfung_Click(object sender, System.EventArgs e)
        {
            // The wait cursor covers the constructor and is reset before ShowDialog, so the modal
            // dialog runs with the normal cursor.
            this.Cursor = Cursors.WaitCursor;
            using (BelegeModul.Belegkonsistenzprüfung frm = new BelegeModul.Belegkonsistenzprüfung(this))
            {
                this.Cursor = Cursors.Default;
                // ShowDialog blocks until the dialog closes, and the using block then disposes it.
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the parts list history form; like the article history form, it takes no user
        /// argument.
        /// </summary>
        private void miSLHistory_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ArtikelModul.StücklistenHistorieFormular))) return;

                StücklistenHistorieFormular frm = new StücklistenHistorieFormular();
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the purchase document posting form and then moves focus into it.
        /// </summary>
        private void miEingangsbelegBuchung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BelegVerbuchen.EinkaufbelegverbuchenForm))) return;
                BelegVerbuchen.EinkaufbelegverbuchenForm frm = new BelegVerbuchen.EinkaufbelegverbuchenForm();
                MdiHelper.EndAddChild(frm);
                // FocusSetzen is called after EndAddChild, on the form that has already been
                // handed over; it is inside the try, so an exception from it also reaches the
                // catch below.
                frm.FocusSetzen();
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Same sequence as miEingangsbelegBuchung_Click, with the sales posting form type.
        /// </summary>
        private void miAusgangsbelegBuchung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BelegVerbuchen.VerkaufbelegverbuchenForm))) return;

                BelegVerbuchen.VerkaufbelegverbuchenForm frm = new BelegVerbuchen.VerkaufbelegverbuchenForm();
                MdiHelper.EndAddChild(frm); 
                frm.FocusSetzen();
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the PPS material master form through the begin/end sequence.
        /// </summary>
        private void miMaterial_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Stammdaten.MaterialFormular))) return;

                // Fixed arguments: the ArticlesOnly search mode, an empty string and false.
                PPS.Stammdaten.MaterialFormular frm =
                        new PPS.Stammdaten.MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi.ArticlesOnly, "", false);

                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the user import dialog behind the internal password prompt; unlike miImport_Click,
        /// it does not disable timer threads or wire a Closed handler.
        /// </summary>
        private void miBenutzerimport_Click(object sender, EventArgs e)
        {
            if (!PasswortabfrageIntern()) return;

            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Benutzerimport.Dialoge.ImportDialog))) return;

                // The dialog receives the user field and ImportModus.Optional.
                Benutzerimport.Dialoge.ImportDialog dialog = 
                    new Benutzerimport.Dialoge.ImportDialog(user, Benutzerimport.Base.ImportModus.Optional);
                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the calculation schema form from the PPS planning namespace, constructed without
        /// arguments.
        /// </summary>
        private void Kalkulationsvorgabe_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Technologien.Kalkulation.KalkSchemaForm))) return;

                PPS.Planung.Technologien.Kalkulation.KalkSchemaForm frm = new PPS.Planung.Technologien.Kalkulation.KalkSchemaForm();
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens FiBuModul.BilanzaufbauFormular with the user field.
        /// </summary>
        private void miBilanzaufbau_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FiBuModul.BilanzaufbauFormular))) return;

                FiBuModul.BilanzaufbauFormular bilanzaufbauFormular = new FiBuModul.BilanzaufbauFormular(user);
                MdiHelper.EndAddChild(bilanzaufbauFormular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PostbuchModul.PostbuchFormular; the next three handlers open other PostbuchModul
        /// forms in the same way, each with the user field.
        /// </summary>
        private void miPostbücher_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.PostbuchFormular))) return;
                PostbuchModul.PostbuchFormular formular = new PostbuchModul.PostbuchFormular(user);
                MdiHelper.EndAddChild(formular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PostbuchModul.BriefeFormular.
        /// </summary>
        private void miBriefdokumente_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.BriefeFormular))) return;

                PostbuchModul.BriefeFormular formular = new PostbuchModul.BriefeFormular(user);
                MdiHelper.EndAddChild(formular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PostbuchModul.PostEinrichtungFormular.
        /// </summary>
        private void miPostbuchEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.PostEinrichtungFormular))) return;
                PostbuchModul.PostEinrichtungFormular formular = new PostbuchModul.PostEinrichtungFormular(user);
                MdiHelper.EndAddChild(formular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens PostbuchModul.BriefeEinrichtungFormular.
        /// </summary>
        private void miBriefeEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.BriefeEinrichtungFormular))) return;
                PostbuchModul.BriefeEinrichtungFormular formular = new PostbuchModul.BriefeEinrichtungFormular(user);
                MdiHelper.EndAddChild(formular);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens KundenModul.Lizenzverwaltung with the user field.
        /// </summary>
        private void miLizenzverwaltung_Click(object sender, EventArgs e)
        {
            #region Formular aufrufen
            try
            {
                // Passes true as a second argument to BeginAddChild, as miLagerbewegung_Click
                // does; every other MdiHelper handler here uses the single-argument call.
                if (!MdiHelper.BeginAddChild(typeof(KundenModul.Lizenzverwaltung), true)) return;
                KundenModul.Lizenzverwaltung frm = new KundenModul.Lizenzverwaltung(user);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
            #endregion
        }

        /// <summary>
        /// Opens LagerModul.LagerBewegungForm with the user field, also using the two-argument
        /// BeginAddChild.
        /// </summary>
        private void miLagerbewegung_Click(object sender, EventArgs e)
        {
            #region Formular aufrufen
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerBewegungForm), true)) return;
                LagerModul.LagerBewegungForm frm = new LagerModul.LagerBewegungForm(user);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
            #endregion
        }

        /// <summary>
        /// Opens help for HandBuchTyp.WaWi with an empty second argument.
        /// </summary>
        private void miHilfeWaWi_Click(object sender, EventArgs e)
        {
            #region Hilfe aufrufen
            try
            {
                // The wait cursor is set inside the try, and the finally restores the default
                // cursor whether HilfeForm returns or throws.
                this.Cursor = Cursors.WaitCursor;
                HilfeToolkit.HilfeForm(this, HandBuchTyp.WaWi,
                    "");
            }
            catch (Exception exc)
            {
                // Help errors are reported through Notification and not rethrown, so a failing
                // help call does not escape the click.
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Same sequence as miHilfeWaWi_Click, but with HandBuchTyp.FiBu.
        /// </summary>
        private void miHilfeFibu_Click(object sender, EventArgs e)
        {
            #region Hilfe aufrufen
            try
            {
                this.Cursor = Cursors.WaitCursor;
                HilfeToolkit.HilfeForm(this, HandBuchTyp.FiBu, "");
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Uses HandBuchTyp.Mehrfachmodule, although the menu item is named for PPS.
        /// </summary>
        private void miHilfePPS_Click(object sender, EventArgs e)
        {
            #region Hilfe aufrufen
            try
            {
                this.Cursor = Cursors.WaitCursor;
                HilfeToolkit.HilfeForm(this, HandBuchTyp.Mehrfachmodule, "");
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Same help sequence, with HandBuchTyp.Administratoren.
        /// </summary>
        private void miHilfeAdministration_Click(object sender, EventArgs e)
        {
            #region Hilfe aufrufen
            try
            {
                this.Cursor = Cursors.WaitCursor;
                HilfeToolkit.HilfeForm(this, HandBuchTyp.Administratoren, "");
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Opens the WaWi help, as miHilfeWaWi_Click does, but passes "funktionen" instead of an
        /// empty string as the second argument.
        /// </summary>
        private void miHilfeTastenkürzel_Click(object sender, EventArgs e)
        {
            #region Hilfe aufrufen
            try
            {
                this.Cursor = Cursors.WaitCursor;
                HilfeToolkit.HilfeForm(this, HandBuchTyp.WaWi,
                    "funktionen");
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Opens News.pdf from the program directory.
        /// </summary>
        private void miNewsIndex_Click(object sender, EventArgs e)
        {
            try
            {
                // Example: with the executable at C:\App\App.exe, root is C:\App and fileName
                // becomes C:\App\News.pdf.
                string root = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                string fileName = root + "\\News.pdf";

                // Process.Start is given a document path, not a program, so failures such as a
                // missing file go to the catch and are reported through Notification.
                System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
            }
            finally
            {
                // The cursor is reset here although this handler never sets the wait cursor.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the invoice book with VerbuchungsTyp.REEingang.
        /// </summary>
        private void miRechnungseingangsbuch_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.RechnungsbuchFormular))) return;

                WaWiVerbuchen.RechnungsbuchFormular frm =
                    new WaWiVerbuchen.RechnungsbuchFormular(user,
                    WaWiVerbuchen.VerbuchungsTyp.REEingang);

                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Asks BeginAddChild about the same RechnungsbuchFormular type as
        /// miRechnungseingangsbuch_Click and differs from it only in passing REAusgang.
        /// </summary>
        private void miRechnungsausgangsbuch_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.RechnungsbuchFormular))) return;

                WaWiVerbuchen.RechnungsbuchFormular frm =
                    new WaWiVerbuchen.RechnungsbuchFormular(user,
                    WaWiVerbuchen.VerbuchungsTyp.REAusgang);

                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        private void miDrucken_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the stock consistency check as an MDI child, unlike the document consistency check
        /// above, which is shown modally.
        /// </summary>
        private void miLagerkonsistenzprüf_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.Konsistenzcheck.LagerKonsistenzForm))) return;

                LagerModul.Konsistenzcheck.LagerKonsistenzForm frm =
                    new LagerModul.Konsistenzcheck.LagerKonsistenzForm(user);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens FiBuModul.UStAufbauFormular with the user field and UStVoranmeldungArt.Jährliche.
        /// </summary>
        private void miUStEAufbau_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FiBuModul.UStAufbauFormular))) return;

                FiBuModul.UStAufbauFormular frm = new FiBuModul.UStAufbauFormular(user, UStVoranmeldungArt.Jährliche);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens WaWiVerbuchen.AuftragslistenFormular with the user field and false.
        /// </summary>
        private void miAuftragslisten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.AuftragslistenFormular))) return;

                WaWiVerbuchen.AuftragslistenFormular frm = new WaWiVerbuchen.AuftragslistenFormular(user, false);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Shows LizenzForm, built from main_liz, with the modeless Show call, outside MdiHelper
        /// and without a try block.
        /// </summary>
        private void miLizenzen_Click(object sender, EventArgs e)
        {
            LizenzForm frm = new LizenzForm(main_liz);
            frm.Show();
        }

        /// <summary>
        /// Opens DatevModul.DatevFormular, passing this main window to its constructor rather than
        /// the user field.
        /// </summary>
        private void miDatev_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(DatevModul.DatevFormular))) return;

                DatevModul.DatevFormular frm = new DatevModul.DatevFormular(this);
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens BerichtsgeneratorForm for Modul.GDPdUBelege with LizenzTyp.Constant and the string
        /// "01".
        /// </summary>
        private void miGDPdU_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.Berichtsgenerator.BerichtsgeneratorForm))) return;
          
                Fenvito.Berichtsgenerator.BerichtsgeneratorForm frm =
                    new Fenvito.Berichtsgenerator.BerichtsgeneratorForm(
                    Berichtsgenerator.Modul.GDPdUBelege,  LizenzTyp.Constant, "01");

                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Asks BeginAddChild about the same BerichtsgeneratorForm type as miGDPdU_Click, and
        /// builds it with Modul.GDPdUBuchungen and "20" instead.
        /// </summary>
        private void miGDPdUBuchungen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.Berichtsgenerator.BerichtsgeneratorForm))) return;

                Fenvito.Berichtsgenerator.BerichtsgeneratorForm frm =
                    new Fenvito.Berichtsgenerator.BerichtsgeneratorForm(
                    Berichtsgenerator.Modul.GDPdUBuchungen,LizenzTyp.Constant, "20");

                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens AktionenModul.AktionenFormular, constructed without arguments.
        /// </summary>
        private void miAktionen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AktionenModul.AktionenFormular))) return;

                AktionenModul.AktionenFormular frm = new AktionenModul.AktionenFormular();
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the PPS production lists form, constructed without arguments.
        /// </summary>
        private void miProdListen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.ProduktionsListenForm))) return;

                PPS.Fertigungsaufträge.ProduktionsListenForm frm = new PPS.Fertigungsaufträge.ProduktionsListenForm();
                MdiHelper.EndAddChild(frm);
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the PPS labour group form, constructed without arguments, through the same
        /// begin/end sequence.
        /// </summary>
        private void miArbeitskraftgruppe_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.ArbeitskraftGruppeFormular))) return;

                PPS.Ressourcen.ArbeitskraftGruppeFormular frm = new PPS.Ressourcen.ArbeitskraftGruppeFormular();

                MdiHelper.EndAddChild(frm); 
            }
            catch (Exception exc)
            {
                MdiHelper.EndAddChild(null);
                if (!(exc is LicenseException)) throw;
            }
        }

    }
}
