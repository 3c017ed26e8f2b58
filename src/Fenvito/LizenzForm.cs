/*
 * Writes a license request file for the first license type that can currently be opened. The click
 * handler hides the close button and shows a wait notice, then tries every license type except
 * Null in enum order. For the first one that opens, it takes its C2V text, asks for a target file
 * named after the owner of the license passed to the constructor, and writes the text there. If no
 * type opens, a message reports that no free license is available. The finally block restores the
 * buttons and cursor in every case.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CallaTia;

namespace Fenvito
{
    // Dialog zum Speichern einer Lizenzanforderung

    public partial class LizenzForm : System.Windows.Forms.Form
    {
        Lizenz liz;

        public LizenzForm()
        {
            InitializeComponent();
        }


        public LizenzForm(Lizenz MainLizenz)
        {
            InitializeComponent();

            liz = MainLizenz;
            // Replaces the designer's wait notice with a translated text.
            lbHinweis.Text = Fenvito.Globalization.Sprachtools.Translate("Bitte 3 Sekunden warten, die Daten werden geladen.");
        }

        // Lizenzanforderung schreiben
        private void button1_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            button1.Enabled = false;
            btOK.Visible = false;
            lbHinweis.Visible = true;
            try
            {
                Lizenz Lic2 = null;
                foreach (LizenzTyp typ in Enum.GetValues(typeof(LizenzTyp)))
                {
                    if (typ == LizenzTyp.Null)
                        continue;

                    // Reset on each pass so that after the loop a null value means no license type
                    // could be opened, which selects the message below.
                    Lic2 = null;
                    try
                    {
                        Lic2 = Lizenzen.OpenLicense(typ);
                    }
                    catch
                    {
                        // A type that throws on opening is treated like an unavailable one, and
                        // the next type is tried.
                        continue;
                    }
                    if (Lic2 != null)
                    {
                        // Lets the form repaint so the wait notice is visible before the C2V text
                        // is read.
                        System.Windows.Forms.Application.DoEvents();
                        string Liz = Lizenzen.Get_C2V(Lic2);
                        Lizenzen.CloseLicense(Lic2);

                        // Trailing NUL characters are cut from the owner, and spaces and slashes
                        // become underscores. Example: "A B/C" gives "A_B_C.c2v", while an empty
                        // owner gives "Lizenzanforderung.c2v".
                        string fileName = liz.Owner.TrimEnd(new char[] { '\x0000' });
                        if (fileName == "") fileName = "Lizenzanforderung";
                        else
                        {
                            fileName = fileName.Replace(' ', '_');
                            fileName = fileName.Replace('/', '_');
                        }
                        saveFileDialog1.FileName = fileName + ".c2v";
                        // Wenn der Benutzer das Zielverzeichnis für die Datei auswählt
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                using (StreamWriter outfile = new StreamWriter(saveFileDialog1.FileName))
                                {
                                    outfile.WriteLine(Liz);
                                }
                            }
                            catch { }
                        }
                        // The loop stops after the first opened license whether or not the user
                        // saved the file.
                        break;
                    }
                }
                if (Lic2 == null)
                {
                    System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es ist zur Zeit keine freie Lizenz verfügbar bitte versuchen Sie es später noch einmal."),
                       Fenvito.Globalization.Sprachtools.Translate("Sicherung der Lizenzdatei"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                    Lizenzen.CloseLicense(Lic2);
            }
            finally
            {
                button1.Enabled = true;
                lbHinweis.Visible = false;
                btOK.Visible = true;
                Cursor = Cursors.Default;
            }
        }

        private void btOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
