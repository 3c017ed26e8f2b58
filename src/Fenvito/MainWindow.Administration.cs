/*
 * Menu click handlers of the main MDI window that open module forms, switch session settings and
 * start modal or external tools. Most handlers use the same steps:
 * WindowsControlLibrary.MdiHelper.BeginAddChild is called with the child's type, and the handler
 * returns early when it answers false; otherwise the form is built and passed to EndAddChild. If
 * anything in those steps throws, EndAddChild(null) is called, a CallaTia.LicenseException is
 * swallowed and any other exception is rethrown to the caller. Many children get the window's user
 * field in their constructor. A few handlers are gated instead by a role check, a cached internal
 * password prompt or a modal dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;

using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

using CallaTia;
using LicenseException = CallaTia.LicenseException;

using Fenvito.Globalization;

namespace Fenvito
{
    /// <summary>
    /// Das Hauptformular der Windows-Version.
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
    {
        #region Öffentliche und private Methoden        
        /// <summary>
        /// Opens the planning board as an MDI child. EndAddChild is reached on both paths, with the
        /// new form on success and with null in the catch, so a BeginAddChild call is followed by
        /// an EndAddChild call even when construction throws.
        /// </summary>
        private void miPlantafel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A false answer ends the handler before any form is built, and the catch block is
                // not entered.
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel)))
                    return;

                PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel pl = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel();

                WindowsControlLibrary.MdiHelper.EndAddChild(pl);
            }
            catch (Exception ex)
            {
                // Runs before the exception type is tested, so the null end call happens both for
                // a swallowed license failure and for an error that is rethrown.
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                // Only license failures end quietly here; any other exception leaves the handler
                // after cleanup.
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the single-order production control form through the same begin/construct/end
        /// protocol, with no constructor arguments.
        /// </summary>
        private void miLEF_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular))) return;

                PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular _LEFFormular = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(_LEFFormular);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException)) throw;
            }
        }

        /// <summary>
        /// Opens the item ABC analysis form from ArtikelModul.Auswertung. This is a different type
        /// from the ArtikelAbcAnalyseForm opened by miUmsatzAnalyseArtikel_Click.
        /// </summary>
        private void miABCArtikel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(ArtikelModul.Auswertung.ABCAnalyseFormular))) return;

                ArtikelModul.Auswertung.ABCAnalyseFormular f = new ArtikelModul.Auswertung.ABCAnalyseFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }


        /// <summary>
        /// Opens the cash sheet form for the current user.
        /// </summary>
        private void miKassenblatt_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(BuchungModul.KassenblattFormular)))
                    return;

                BuchungModul.KassenblattFormular f = new BuchungModul.KassenblattFormular(this.user);
                // This sets the main window's own WindowState, not the child's. It runs after
                // construction, so a constructor exception leaves the window state unchanged.
                WindowState = FormWindowState.Maximized;

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the terminal options form, built with true as its only argument.
        /// </summary>
        private void miTerminalAktivieren_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Terminal.TerminalOptionenForm)))
                    return;

                Terminal.TerminalOptionenForm f = new Terminal.TerminalOptionenForm(true);
                // Unlike miKassenblatt_Click, the maximized state is set on the child form before
                // it is handed to EndAddChild.
                f.WindowState = FormWindowState.Maximized;

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the location master data form without a user argument.
        /// </summary>
        private void miOrt_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Stammdaten.Orte.OrteFormular))) return;

                Stammdaten.Orte.OrteFormular f = new Stammdaten.Orte.OrteFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
        /// <summary>
        /// Opens the consumption-driven disposition form for the current user.
        /// </summary>
        private void miDisposition_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular))) return;

                Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular f = new Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
        /// <summary>
        /// Shows the license lock dialog modally, outside the MDI protocol and without a try block,
        /// so any exception from Init or ShowDialog reaches the caller. Init is called before the
        /// dialog is shown.
        /// </summary>
        private void miLicenseLock_Click(object sender, System.EventArgs e)
        {
            LicenseLocker f = new LicenseLocker();
            f.Init();
            f.ShowDialog();
        }

        /// <summary>
        /// Opens the BWA layout form of the finance module for the current user.
        /// </summary>
        private void miBWAAufbau_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(FiBuModul.BWAaufbauFormular))) return;

                FiBuModul.BWAaufbauFormular f = new FiBuModul.BWAaufbauFormular(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the setup form of the Mandanten namespace.
        /// </summary>
        private void miFenvitoEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Mandanten.FenvitoEinrichtungFormular))) return;

                Mandanten.FenvitoEinrichtungFormular f = new Mandanten.FenvitoEinrichtungFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the control-code setup from CRXI_PrintLib. The condition is written the other way
        /// round, with the body inside the if, but the effect matches the early-return form.
        /// BeginAddChild gets true as an extra second argument here.
        /// </summary>
        private void miNadeldrucker_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(CRXI_PrintLib.SteuercodesSetup), true))
                {
                    CRXI_PrintLib.SteuercodesSetup f = new CRXI_PrintLib.SteuercodesSetup(user);
                    WindowsControlLibrary.MdiHelper.EndAddChild(f);
                }
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the fixed-asset form, again with true as the second BeginAddChild argument.
        /// </summary>
        private void miAnlagenbuchhaltung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.AnlagenGutForm), true))
                    return;

                // The main window is maximized before the child is built, so here the window stays
                // maximized even if the AnlagenGutForm constructor throws.
                WindowState = FormWindowState.Maximized;
                AnlagenBuchhaltung.AnlagenGutForm f = new AnlagenBuchhaltung.AnlagenGutForm(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the asset category form of AnlagenBuchhaltung.Kategorien for the current user. It
        /// is a different type from FiBuModul.KategorienFormular.
        /// </summary>
        private void miAKategorien_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.Kategorien.KategorienForm))) return;

                AnlagenBuchhaltung.Kategorien.KategorienForm f = new AnlagenBuchhaltung.Kategorien.KategorienForm(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Customer ABC analysis. It uses the same form type as miLieferantenABCAnalyse_Click and
        /// differs only in the GeschäftspartnerTyp given to the constructor.
        /// </summary>
        private void miKundenABCAnalyse_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
                    return;


                GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm f = new GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Kunde);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Supplier ABC analysis, the same form type as the customer variant but built with
        /// GeschäftspartnerTyp.Lieferant.
        /// </summary>
        private void miLieferantenABCAnalyse_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
                    return;


                GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm f = new GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Lieferant);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Starts the remote-maintenance program whose path FenvitoEinrichtung.GetEinrichtung()
        /// returns in FernsteuerungsExecutable. No MDI child is involved.
        /// </summary>
        private void miFernwartung_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(FenvitoEinrichtung.GetEinrichtung().FernsteuerungsExecutable);
            }
            catch (Exception ex)
            {
                // Any failure from reading the setting or starting the process ends up here. The
                // exception message is put into the {0} slot of the translated text, so the user
                // sees the cause next to the hint to check the configured program path.
                MessageBox.Show(Sprachtools.Translate("Das Programm für die Fernsteuerung konnte nicht ausgeführt werden. Der Grund war: \"{0}\"\r\nStellen Sie sicher dass Sie in der Zephireinrichtung einen korrekten Programmpfad für die Fernsteuerungssoftware eingetragen haben.", new object[] { ex.Message }),
                    Sprachtools.Translate("Fehler beim Starten der Fernwartung"));
            }
        }




        /// <summary>
        /// Opens modally, not through the MDI helper. Every exception is reported via
        /// FenvitoEvents.Notification and none is rethrown.
        /// </summary>
        private void miRessourcenKarten_Click(object sender, System.EventArgs e)
        {
            try
            {
                PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog ressLaufkartenDialog = new PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog();
                ressLaufkartenDialog.ShowDialog();

            }
            catch (Exception ex)
            {
                // The exception goes to FenvitoEvents.Notification and stops there.
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Opens the unit edit dialog through the MDI protocol, with no user argument.
        /// </summary>
        private void miEinheiten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(EinheitenEditDialog)))
                    return;

                EinheitenEditDialog f = new EinheitenEditDialog();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the account category form of the finance module for the current user.
        /// </summary>
        private void miKontenkategorien_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(FiBuModul.KategorienFormular))) return;

                FiBuModul.KategorienFormular f = new FiBuModul.KategorienFormular(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the item ABC analysis restricted to WaWiBereich.Verkauf.
        /// </summary>
        private void miUmsatzAnalyseArtikel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm))) return;

                ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm f = new ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm(WaWiBereich.Verkauf);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the cost area form of the finance module for the current user.
        /// </summary>
        private void miKostenbereiche_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(FiBuModul.KostenbereichFormular))) return;

                FiBuModul.KostenbereichFormular f = new FiBuModul.KostenbereichFormular(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the fixed-asset setup dialog, passing true as the second BeginAddChild argument,
        /// like the other asset entry.
        /// </summary>
        private void miAnlagenbuchhaltungEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog), true))
                    return;

                AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog f = new AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the cash book form. Like miKassenblatt_Click, it maximizes the main window after
        /// the child's constructor has returned.
        /// </summary>
        private void miKassenbuch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(BuchungModul.KassenbuchFormular)))
                    return;

                BuchungModul.KassenbuchFormular f = new BuchungModul.KassenbuchFormular(this.user);
                WindowState = FormWindowState.Maximized;

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
        /// <summary>
        /// Opens the quick-print setup. Like miNadeldrucker_Click, it builds the form inside the if
        /// and passes true as the second argument.
        /// </summary>
        private void miSchnelldruck_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(FormularModul.SchnelldruckEinrichtung), true))
                {
                    FormularModul.SchnelldruckEinrichtung sDruck = new FormularModul.SchnelldruckEinrichtung(user);
                    WindowsControlLibrary.MdiHelper.EndAddChild(sDruck);
                }
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the raw material price form without a user argument.
        /// </summary>
        private void miRohstoffpreise_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Stammdaten.Rohstoffpreise.RohstoffpreiseForm))) return;

                Stammdaten.Rohstoffpreise.RohstoffpreiseForm f = new Stammdaten.Rohstoffpreise.RohstoffpreiseForm();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Applicant management has two gates: CheckRolePersonal, which returns without further
        /// action when it is false, and then the role check with key "E0" for read access.
        /// </summary>
        private void miBewerber_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal()) return;

            try
            {
                // Runs before BeginAddChild. If it throws a SecurityException, no begin call has
                // happened yet, and the first catch only shows the message.
                Benutzerverwaltung.User.Current.RolePermissionEx("E0", RoleAccess.Read);
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PersonalModul.BewerberFormular)))
                    return;

                PersonalModul.BewerberFormular f = new PersonalModul.BewerberFormular(Benutzerverwaltung.User.Current);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (System.Security.SecurityException pex)
            {
                // The SecurityException catch comes before the general one, so this path shows the
                // message through CallaTia.Rechte.SecurityMsgBox and does not call
                // EndAddChild(null).
                CallaTia.Rechte.SecurityMsgBox(pex.Message);
            }
            catch (Exception ex)
            {
                // Every exception other than SecurityException ends here: EndAddChild(null) is
                // called, and only a license exception is swallowed.
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Does not open anything; it only reports through FenvitoEvents.Notification, with a
        /// translated text, that a license is required.
        /// </summary>
        private void miXml_Click(object sender, System.EventArgs e)
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Sie benötigen eine Lizenz um das Modul XML-Export verwenden zu können. Bitte fragen Sie Ihren Händler zu Details."));
        }

        /// <summary>
        /// Hands straight on to Fix_Mehrsprachentext with no exception handling of its own.
        /// </summary>
        private void miMSprTextAnalyse_Click(object sender, System.EventArgs e)
        {
            Fix_Mehrsprachentext();
        }

        /// <summary>
        /// Opens the e-mail dialog of the mail module for the current user.
        /// </summary>
        private void miEmails_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PostbuchModul.EmailDialog)))
                    return;

                PostbuchModul.EmailDialog f = new PostbuchModul.EmailDialog(user);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Triggers the customer ABC menu item, so both entries go through miKundenABCAnalyse_Click
        /// and its handling.
        /// </summary>
        private void miKundenABCAnalyse2_Click(object sender, System.EventArgs e)
        {
            miKundenABCAnalyse.PerformClick();
        }

        /// <summary>
        /// Purchase contracts. This uses the same form type as miVerträgeVK_Click. The two differ
        /// in the text passed as the third BeginAddChild argument and in the WaWiBereich given to
        /// the form.
        /// </summary>
        private void miVerträgeEK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The second argument is false here, and the third argument, "Verträge Einkauf",
                // is the part that differs from the sales variant.
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(BelegeModul.Verträge.VerträgeFormular), false, "Verträge Einkauf"))
                    return;

                BelegeModul.Verträge.VerträgeFormular f = new BelegeModul.Verträge.VerträgeFormular(WaWiBereich.Einkauf);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Sales contracts. The form is built with WaWiBereich.Verkauf, and BeginAddChild gets
        /// "Verträge Verkauf" as its text.
        /// </summary>
        private void miVerträgeVK_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(BelegeModul.Verträge.VerträgeFormular), false,"Verträge Verkauf"))
                    return;

                BelegeModul.Verträge.VerträgeFormular f = new BelegeModul.Verträge.VerträgeFormular(WaWiBereich.Verkauf);

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Workplace form, gated like miBewerber_Click: first CheckRolePersonal, then a read check
        /// with key "3A" inside the try.
        /// </summary>
        private void miArbeitsplätze_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal()) return;

            try
            {
                Benutzerverwaltung.User.Current.RolePermissionEx("3A", RoleAccess.Read);
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Unternehmensstruktur.ArbeitsplatzFormular)))
                    return;
                Unternehmensstruktur.ArbeitsplatzFormular frm = new Unternehmensstruktur.ArbeitsplatzFormular(user);
                WindowsControlLibrary.MdiHelper.EndAddChild(frm);
            }
            catch (System.Security.SecurityException pex)
            {
                // A refused role check is only shown to the user. BeginAddChild was not reached,
                // so no end call is needed on this path.
                CallaTia.Rechte.SecurityMsgBox(pex.Message);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the multiple calculation form without constructor arguments.
        /// </summary>
        private void miMehrfachkalkulation_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(ArtikelModul.Kalkulation.MehrfachKalkulationsForm))) return;

                ArtikelModul.Kalkulation.MehrfachKalkulationsForm f = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Client switch. The flag is set before Close, so it is already true while the form's
        /// closing events run.
        /// </summary>
        private void miMandantenwechsel_Click(object sender, System.EventArgs e)
        {
            mandantenwechsel = true;
            this.Close();
        }

        /// <summary>
        /// Toggles the appointment timer held by TimerThreadManager. The menu text always names the
        /// action that the next click will perform.
        /// </summary>
        private void miTermineDeaktivieren_Click(object sender, System.EventArgs e)
        {
            if (WindowsControlLibrary.TimerThreadManager.TimerIsEnabled)
            {
                // When the timer was running, it is disabled and the item then offers "Termine
                // aktivieren".
                WindowsControlLibrary.TimerThreadManager.DisableTimer();
                miTermineDeaktivieren.Text = Sprachtools.Translate("Termine aktivieren");
            }
            else
            {
                // When it was off, it is enabled and the item then offers "Termine deaktivieren".
                WindowsControlLibrary.TimerThreadManager.EnableTimer();
                miTermineDeaktivieren.Text = Sprachtools.Translate("Termine deaktivieren");
            }
        }

        /// <summary>
        /// Toggles whether the database connection of the current user uses server time. Only the
        /// switch to local time asks for a permission check and a confirmation.
        /// </summary>
        private void miSystemzeit_Click(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current.Datenbankverbindung.ServerZeitVerwenden)
            {
                // Requires read and edit access for key "F1". This call is outside any try block,
                // so an exception from it leaves the handler before the question is shown and
                // before any change is made.
                Benutzerverwaltung.User.Current.RolePermissionEx("F1", RoleAccess.Read | RoleAccess.Edit);
                // The Yes/No question has No as its default button. Answering No returns with
                // ServerZeitVerwenden still true and the menu text unchanged.
                if (MessageBox.Show(this, "Möchten sie wirklich die lokale Zeit anstatt der Server-Zeit verwenden?\r" +
                     "Diese Funktion sollte nur auf Test-Systemen verwendet werden, da durch Zeitdifferenzen\r" +
                     "zwischen Server und Arbeitsstation unvorhersehbare Probleme auftreten können!", "Zeitfrage",
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;

                Benutzerverwaltung.User.Current.Datenbankverbindung.ServerZeitVerwenden = false;
                miSystemzeit.Text = Sprachtools.Translate("Serverzeit verwenden");
            }
            else
            {
                // Switching back to server time needs no check and no confirmation.
                Benutzerverwaltung.User.Current.Datenbankverbindung.ServerZeitVerwenden = true;
                miSystemzeit.Text = Sprachtools.Translate("lokale Systemzeit verwenden");
            }
        }

        /// <summary>
        /// Forces server time on, even if it is already on, and resets the toggle item's text to
        /// offer local time again. ServerZeitAbrufen is called after the flag has been set to true.
        /// </summary>
        private void miServerzeit_Click(object sender, System.EventArgs e)
        {
            Benutzerverwaltung.User.Current.Datenbankverbindung.ServerZeitVerwenden = true;
            miSystemzeit.Text = Sprachtools.Translate("lokale Systemzeit verwenden");
            Benutzerverwaltung.User.Current.Datenbankverbindung.ServerZeitAbrufen();
        }

        /// <summary>
        /// The EDIFACT export is gated by the internal password. If the password dialog is not
        /// confirmed, nothing happens and the MDI helper is not called.
        /// </summary>
        private void miEdifact_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
                    if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(EDIFACT.EdifactExportDialog)))
                        return;

                    // The active MDI child is read after BeginAddChild has returned true. This
                    // decides whether the dialog gets a document handed over.
                    if (this.ActiveMdiChild != null)
                    {
                        // The exact runtime type is compared, so a subclass of either edit form
                        // falls through to the dialog without a document.
                        if (this.ActiveMdiChild.GetType() == typeof(EinkaufsModul.EinkaufsBelegEditFormular) ||
                            this.ActiveMdiChild.GetType() == typeof(VerkaufsModul.VerkaufsBelegEditFormular))
                        {
                            // The cast to BelegEditFormularBase relies on both of these edit form
                            // types deriving from it. Its Beleg becomes the dialog's starting
                            // document.
                            EDIFACT.EdifactExportDialog f = new EDIFACT.EdifactExportDialog(user, ((BelegeModul.BelegEditFormularBase)this.ActiveMdiChild).Beleg);
                            WindowsControlLibrary.MdiHelper.EndAddChild(f);
                        }
                        else
                        {
                            // Any other active child, for example a list form, gives the dialog
                            // built only with the user.
                            EDIFACT.EdifactExportDialog f = new EDIFACT.EdifactExportDialog(user);
                            WindowsControlLibrary.MdiHelper.EndAddChild(f);
                        }
                    }
                    else
                    {
                        EDIFACT.EdifactExportDialog f = new EDIFACT.EdifactExportDialog(user);
                        WindowsControlLibrary.MdiHelper.EndAddChild(f);
                    }
                }
                catch (Exception ex)
                {
                    WindowsControlLibrary.MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
        }

        /// <summary>
        /// Opens the fleet form without constructor arguments.
        /// </summary>
        private void miFuhrpark_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Logistik.Fuhrpark.FuhrparkFormular)))
                    return;

                Logistik.Fuhrpark.FuhrparkFormular f = new Logistik.Fuhrpark.FuhrparkFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the logbook form of Logistik.Fahrtenbücher.
        /// </summary>
        private void miFahrtenbuch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Logistik.Fahrtenbücher.FahrtenbuchFormular)))
                    return;

                Logistik.Fahrtenbücher.FahrtenbuchFormular f = new Logistik.Fahrtenbücher.FahrtenbuchFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Opens the travel form of Logistik.Reisen.
        /// </summary>
        private void miReisen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(Logistik.Reisen.ReiseFormular)))
                    return;

                Logistik.Reisen.ReiseFormular f = new Logistik.Reisen.ReiseFormular();

                WindowsControlLibrary.MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Internal password gate used by the EDIFACT export and the XML import. A confirmed entry
        /// is kept in passwortEingegeben, so later calls return true without showing a dialog.
        /// </summary>
        private bool PasswortabfrageIntern()
        {
            if (passwortEingegeben) return true;
            // The dialog is only reached while no entry has been confirmed yet.
            PasswortDialog dlg = new PasswortDialog("INTERNES_PASSWORT_PLATZHALTER");
            // Only DialogResult.OK counts. Cancelling stores false, so the next call shows the
            // dialog again.
            passwortEingegeben = dlg.ShowDialog() == DialogResult.OK;
            return passwortEingegeben;
        }

        /// <summary>
        /// XML import, gated by the same cached password as the EDIFACT export, then opened through
        /// the MDI protocol with the current user.
        /// </summary>
        private void miXMLImport_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern())
            {
                try
                {
                    if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(XMLExport.Dialoge.XMLImportDialog)))
                        return;

                    XMLExport.Dialoge.XMLImportDialog dlg = new XMLExport.Dialoge.XMLImportDialog(user);

                    WindowsControlLibrary.MdiHelper.EndAddChild(dlg);
                }
                catch (Exception ex)
                {
                    WindowsControlLibrary.MdiHelper.EndAddChild(null);
                    if (!(ex is CallaTia.LicenseException))
                        throw;
                }
            }
        }


        private void miVerkauf_Popup(object sender, System.EventArgs e)
        {
        }

        private void miKassensitzungen_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Opens a cash session dialog modally, without the MDI helper and without exception
        /// handling. The document creation is started only when the dialog returns OK.
        /// </summary>
        private void miKasse_Click(object sender, System.EventArgs e)
        {
            
            BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The Kassensitzung of the confirmed dialog is passed to the document creation,
                // whose Start call then runs the process. Cancelling the dialog leaves nothing
                // created.
                BelegeModul.Kasse.KassenbelegErstellung kBelegErstellung = new BelegeModul.Kasse.KassenbelegErstellung(dlg.Kassensitzung);
                kBelegErstellung.Start();
            }
        }
        #endregion
    }
}
