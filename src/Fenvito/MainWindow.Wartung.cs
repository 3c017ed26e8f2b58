/*
 * Menu handlers of the main window for maintenance and reporting. Some open report and editor
 * windows as MDI children; others run destructive resets or a data correction after checking the
 * logged-in username. Opening a child starts with MdiHelper.BeginAddChild, and the handler stops
 * when it returns false. If constructing the form throws, EndAddChild(null) runs in the catch
 * block. The reset handlers confirm through LagerResetDialog and report the boolean result of the
 * InventurModul.FIXIt call. DatensätzeAuslagern exports the bank table as batched SQL INSERT
 * statements, and KorrigiereDB applies a one-time number-range correction guarded by a marker row
 * in dbwartung.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.IO;
using System.Runtime;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using CallaTia;
using LicenseException = CallaTia.LicenseException;
using Fenvito.Berichtsgenerator;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, WindowsControlLibrary.Interface.ISerienSuche, WindowsControlLibrary.Interface.IDetailLagerkonsistenz, WindowsControlLibrary.Interface.IInventurStarter
    {
        /// <summary>
        /// AddDays(-1) makes DemoEnde the day before the constructed date. DemoEnde_Str formats it
        /// with the current culture as day, full month name and four-digit year.
        /// </summary>
        public static readonly DateTime DemoEnde = new DateTime(2012, 11, 1).AddDays(-1);
        public static readonly string DemoEnde_Str = DemoEnde.ToString("d. MMMM yyyy");

        private static string zp_regkey = @"Software\Valnefen\FENVITO DEMO";

        public static int ClientVersion = 0;
        public static string ClientVersionString = "";

        private void miAlteFAlöschen_Click(object sender, EventArgs e)
        {
            // The check compares Username, lowercased and trimmed, against "boss", so only the
            // user logged in as "boss" passes, as in the services below.
            if (User.Current.Username.ToLower().Trim() != "boss")
            {
                MessageBox.Show(Sprachtools.Translate("Nur der Benutzer \"boss\" darf diese Funktion ausführen!"), Sprachtools.Translate("Fehlendes Benutzerecht"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Reached only after the username check above, so the dialog opens modally for that
            // single user.
            var dlg = new PPS.Fertigungsaufträge.FertigungsaufträgeLöschenDlg();
            dlg.ShowDialog();

        }

        private void miLager_LieferantenkatalogBerichte_Click(object sender, EventArgs e)
        {
            try
            {
                // BeginAddChild returning false ends the handler before any form is built.
                // Otherwise the begun add is finished with EndAddChild, either with the new form
                // or with null in the catch block.
                if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm))) return;

                // The module and licence type tell the report generator which data and licence it
                // works with.
                var dlg = new BerichtsgeneratorForm(Modul.Lieferantenkatalog, LizenzTyp.BerichtsgeneratorLieferant, "2F");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                // A LicenseException ends the handler quietly once EndAddChild(null) has run;
                // every other exception is rethrown.
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miBuchhaltungBerichte_Click(object sender, EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm))) return;

                // The two licence flags are combined with a bitwise OR and passed as one LizenzTyp
                // value.
                var dlg = new BerichtsgeneratorForm(Modul.Buchungen, LizenzTyp.BuchungsAPIBuchhaltung | LizenzTyp.BerichtsgeneratorBuchhaltung, "2C");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miKategorien_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(KategorienEditDialog))) return;

                KategorienEditDialog dlg = new KategorienEditDialog(this.user);
                MdiHelper.AddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miPrüfmittel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(QMModul.OBRAVO.PrüfmittelFormular))) return;

                QMModul.OBRAVO.PrüfmittelFormular dlg = new QMModul.OBRAVO.PrüfmittelFormular(false);
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        #region misc


        private void miLagerReset_Click(object sender, EventArgs e)
        {
            // Unlike the check in miAlteFAlöschen_Click, this comparison is exact, so "Boss" or "
            // boss" is refused.
            if (User.Current.Username == "boss" || User.Current.Username == "admin")
            {



                LagerResetDialog dlg = new LagerResetDialog();
                DialogResult res = dlg.ShowDialog();
                // Only a Yes result starts the reset; any other result closes the dialog without
                // touching the database. The boolean from ResetLagerbestände chooses between the
                // success and the error message.
                if (res == DialogResult.Yes)
                {
                    bool ret = InventurModul.FIXIt.ResetLagerbestände(User.Current.Datenbankverbindung);
                    if (ret)
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void miWaWiBelegeReset_Click(object sender, EventArgs e)
        {
            if (User.Current.Username == "boss" || User.Current.Username == "admin")
            {
                LagerResetDialog dlg = new LagerResetDialog();
                // The dialog is reused with label2 replaced by an untranslated warning, because
                // this service deletes purchase and sales documents rather than only stock levels.
                dlg.label2.Text = "Dieser Dienst löscht alle Ein-/Verkaufsbelege\r\nund bereinigt die gesammelten Lagerbewegungen!";
                DialogResult res = dlg.ShowDialog();
                if (res == DialogResult.Yes)
                {
                    bool ret = InventurModul.FIXIt.ResetWaWiBelege(User.Current.Datenbankverbindung);
                    if (ret)
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes every bank row as multi-row INSERT statements to a fixed file, overwriting it
        /// each time. BankID is written unquoted; the other four columns are escaped with
        /// DbTools.Escape and quoted. If the table is empty, the loop never runs and the file stays
        /// empty. Any exception is only traced under the category AUSLAGERUNG.
        /// </summary>
        internal void DatensätzeAuslagern()
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(@"z:\bank.sql", false, Encoding.Default);
                StringBuilder sb = new StringBuilder();

                FenvitoDataTable list = new FenvitoDataTable(User.Current.Datenbankverbindung, "SELECT BankID,aSwift,aBankname,aBLZ,aWeb FROM bank ORDER BY BankID");
                int z = 0;
                list.First();
                while (!list.EOF)
                {
                    // An empty builder marks the start of a new statement. After a mid-statement
                    // flush the builder holds a single space, so the INSERT prefix is not
                    // repeated.
                    if (sb.Length == 0)
                    {
                        sb.Append(@"INSERT INTO bank (BankID,aSwift,aBankname,aBLZ,aWeb) VALUES ");
                    }
                    sb.AppendFormat("({0},", list.GetString(0));
                    sb.AppendFormat("'{0}',", DbTools.Escape(list.GetString(1)));
                    sb.AppendFormat("'{0}',", DbTools.Escape(list.GetString(2)));
                    sb.AppendFormat("'{0}',", DbTools.Escape(list.GetString(3)));
                    sb.AppendFormat("'{0}'),", DbTools.Escape(list.GetString(4)));
                    z++;
                    list.Next();


                    if (sb.Length > 0)
                    {
                        // Batching example with 25 rows: after row 10 the INSERT line is written
                        // without a terminator, and after row 20 a continuation line follows. At
                        // row 25, EOF turns the trailing comma into ';'. With 100 rows, the z ==
                        // 100 branch closes the statement, and the next row starts a new INSERT.
                        if (z == 100)
                        {
                            sb[sb.Length - 1] = ';';
                            sw.WriteLine(sb.ToString());
                            sb.Length = 0;
                            z = 0;
                        }
                        else
                            if (z % 10 == 0 && !list.EOF)
                            {
                                sw.WriteLine(sb.ToString());
                                sb.Length = 0;
                                sb.Append(' ');
                            }
                            else if (list.EOF)
                            {
                                sb[sb.Length - 1] = ';';
                                sw.WriteLine(sb.ToString());
                                break;
                            }
                    }
                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "AUSLAGERUNG");
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }

        /// <summary>
        /// Runs the correction only when dbwartung has no entry with version 2.2.12 and type 2. The
        /// marker row is inserted before the four statements, so later calls skip the whole block.
        /// </summary>
        public static void KorrigiereDB()
        {
            using (IDataReaderEx rs = User.Current.Datenbankverbindung.getResultReaderEx("SELECT wartungid, aBemerkung FROM dbwartung WHERE aVersion ='2.2.12' AND etyp = 2"))
                if (!rs.Read())
                {
                    Parameter[] parameter = new Parameter[]{new Parameter("eTyp", 2),
                                    new Parameter("Zeitpunkt", User.Current.Datenbankverbindung.GetDateTime()),
                                    new Parameter("aVersion", "2.2.12"),
                                    new Parameter("aBemerkung", "Korrektur Belegtypen-Bezeichner")
                    };
                    User.Current.Datenbankverbindung.InsertValues_ID("dbwartung", parameter);
                    // The UPDATEs rename existing number-range entries with Nummernindex 14 in
                    // categories 0 and 6. The INSERT IGNORE statements add an entry with start
                    // value '1' and are skipped when a row would violate a unique key.
                    User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aBez='RüstscheinLBS',aBeschreibung='Rüstschein LBS' WHERE eKategorie=0 AND Nummernindex=14");
                    User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aBez='EinlagerungKBS',aBeschreibung='Einlagerung KBS' WHERE eKategorie=6 AND Nummernindex=14");
                    User.Current.Datenbankverbindung.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='RüstscheinLBS',aBeschreibung='Rüstschein LBS',aWert='1',eKategorie=0,Nummernindex=14");
                    User.Current.Datenbankverbindung.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='EinlagerungKBS',aBeschreibung='Einlagerung KBS',aWert='1',eKategorie=6,Nummernindex=14");
                }
        }

        /// <summary>
        /// Only shows a fixed, untranslated licence message; no window or module is opened.
        /// </summary>
        private void miCAD_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Sie haben keine Lizenz für das Modul STEP-Import erworben.\r\n\r\nBitte wenden sie sich an ihren Fachhändler.", "Lizenzfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region PDF-Batch
        private static System.Windows.Forms.Timer alive = new System.Windows.Forms.Timer();

        private static System.Windows.Forms.Timer termine = new System.Windows.Forms.Timer();

        private void miPDFExport_StüLi_Click(object sender, System.EventArgs e)
        {
            // The print form opens modally with the main window as owner and receives the
            // BelegDesignerWaWi licence type.
            WaWi.Belege.SpezialDruckForm dlg = new WaWi.Belege.SpezialDruckForm(LizenzTyp.BelegDesignerWaWi, "18");
            dlg.ShowDialog(this);
        }
        #endregion PDF-Batch
    }
}
