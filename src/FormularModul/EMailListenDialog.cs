/*
 * Shows a searchable list of e-mail addresses drawn from four database tables and hands the chosen
 * addresses back through the EMail property. EMailsLaden builds one SQL query from the three
 * source checkboxes, the search text and the search-field combo box, then fills the list view with
 * one row per result and a MailInformationen object in each row's Tag. Every filter control's
 * change handler calls EMailsLaden again, so the list is rebuilt from scratch on each change. OK,
 * a double click (ItemActivate) and Return/F2 all go through buOK_Click, which turns the Tags of
 * the selected rows into the result string and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary;

using Fenvito.Mailing;
using Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace FormularModul
{
    public partial class EMailListenDialog : Form
    {
        /// <summary>
        /// Set to the last row built during loading, then overwritten with the selected rows' Tags
        /// in buOK_Click.
        /// </summary>
        private MailInformationen Mailinfo;
        /// <summary>
        /// Result string. Stays null until OK succeeds with at least one selected row.
        /// </summary>
        private string eMail;
        /// <summary>
        /// True only while the constructor runs. Events raised while controls are initialised then
        /// return early instead of each starting another query.
        /// </summary>
        private bool isloading;
        /// <summary>
        /// Makes sure the list auto-selects its first row only once per focus visit.
        /// lvEmail_LostFocus resets it.
        /// </summary>
        private bool gotfocus;
        /// <summary>
        /// Row index the arrow-key handling in ProcessCmdKey moves from.
        /// </summary>
        private int index;

        public EMailListenDialog()
        {
            // Must be set before InitializeComponent and the SelectedIndex change, so that any
            // CheckedChanged, TextChanged or ContentChanged events they raise do not trigger extra
            // loads.
            isloading = true;
            InitializeComponent();
            this.cbSuchTyp.SelectedIndex = 0;
            // Initial load runs with every checkbox checked and the search text "*", as the
            // designer sets them, so the list starts unfiltered.
            EMailsLaden();
            tbSuche.Select();
            isloading = false;
        }

        public string EMail
        {
            get
            {
                return eMail;
            }
        }

        /// <summary>
        /// Also wired to lvEmail.ItemActivate and called from ProcessCmdKey for Return and F2. With
        /// nothing selected it only shows a hint and the dialog stays open.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            if (lvEmail.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Bitte Wählen Sie eine EMailadresse aus!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (lvEmail.SelectedIndices.Count == 1)
            {
                Mailinfo = (MailInformationen)lvEmail.Items[lvEmail.SelectedIndices[0]].Tag;
                // The display name comes from MailInformationen.name, which for business partners
                // (typ 2) holds the company name rather than a person's name.
                Fenvito.Mailing.EMailAdresse EmailAdresse = new Fenvito.Mailing.EMailAdresse(Mailinfo.name, Mailinfo.eMail);
                this.eMail = EmailAdresse.ToString();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // For several selected rows the addresses are joined with "; ". With two rows A
                // and B the result is A + "; " + B, where each part is EMailAdresse.ToString().
                foreach (ListViewItem item in lvEmail.SelectedItems)
                {
                    // Decides whether a separator is needed by checking eMail for null, not by
                    // counting items. Before the first append it is null, so no separator goes in
                    // front.
                    if (eMail != null)
                    {
                        eMail += "; ";
                    }
                    Mailinfo = (MailInformationen)item.Tag;
                    Fenvito.Mailing.EMailAdresse Emailadresse = new Fenvito.Mailing.EMailAdresse(Mailinfo.name, Mailinfo.eMail);
                    this.eMail += Emailadresse.ToString();
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void lvEmail_GotFocus(object sender, EventArgs e)
        {
            // Auto-selects the first row on entering the list when nothing is selected, so arrow
            // keys and OK have a row to work with right away.
            if (this.lvEmail.SelectedItems.Count == 0 && lvEmail.Items.Count > 0 && gotfocus == false)
            {
                lvEmail.Items[0].Selected = true;
                gotfocus = true;
            }
        }

        private void lvEmail_LostFocus(object sender, EventArgs e)
        {
            gotfocus = false;
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void EMailsLaden()
        {
            // The old rows are removed first. On an early return the list is therefore left empty.
            lvEmail.Items.Clear();

            string Suchstring = "";
            // With no source checkbox checked there is nothing to query, so the list stays empty
            // and no database call is made.
            if (!cbAnsprechpartner.Checked && !cbGeschäftspartner.Checked && !cbMitarbeiter.Checked)
            {
                return;
            }
            // An empty search box and "*" both mean "no filter". Only the non-empty e-mail
            // condition and, for staff, the active flag apply.
            if (tbSuche.Text == "*" || tbSuche.Text == "")
            {
                if (cbAnsprechpartner.Checked && cbGeschäftspartner.Checked && cbMitarbeiter.Checked)
                {
                    // The constant first column tags each row's source: 1 ansprechpartner, 2
                    // kunden, 3 personal, 4 leiharbeiter. The reading loop branches on it. In a
                    // UNION the column names come from the first SELECT, so later parts may alias
                    // their columns differently.
                    Suchstring = "SELECT 1 as typ, a.aEMail as EMail, aFirmBez1,CONCAT(aVName,' ',aName) AS aName FROM ansprechpartner a  where a.aEMail != ''  UNION ALL ";
                    Suchstring += "SELECT 2 as typ, k.aEMail as EMail, aFirm1 as Bez,'' AS aName FROM kunden k where k.aEMail != '' UNION ALL ";
                    Suchstring += "SELECT 3 AS typ, p.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM personal p WHERE p.aEmail !='' AND bMitarbeiternochaktiv UNION ALL ";
                    Suchstring += "SELECT 4 AS typ, l.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM leiharbeiter l WHERE l.aEmail !='' AND bNochaktiv ";
                }
                else
                {
                    // Each checked source adds its SELECT. A " UNION ALL " is inserted only when
                    // the string already holds a part, so the query never starts with UNION ALL.
                    // The Mitarbeiter checkbox covers both personal (3) and leiharbeiter (4).
                    if (cbAnsprechpartner.Checked)
                    {
                        Suchstring = "SELECT 1 as typ, a.aEMail as EMail, aFirmBez1 as aFirmBez1,CONCAT(aVName,' ',aName) AS aName FROM ansprechpartner a  where a.aEMail != ''";
                    }
                    if (cbGeschäftspartner.Checked)
                    {
                        if (Suchstring != "")
                        {
                            Suchstring += " UNION ALL ";
                        }
                        Suchstring += "SELECT 2 as typ, k.aEMail as EMail, aFirm1 as aFirmBez1,'' AS aName FROM kunden k where k.aEMail != ''";
                    }
                    if (cbMitarbeiter.Checked)
                    {
                        if (Suchstring != "")
                        {
                            Suchstring += " UNION ALL ";
                        }
                        Suchstring += "SELECT 3 AS typ, p.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM personal p WHERE p.aEmail !='' AND bMitarbeiternochaktiv UNION ALL ";
                        Suchstring += "SELECT 4 AS typ, l.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM leiharbeiter l WHERE l.aEmail !='' AND bNochaktiv ";
                    }
                }
            }
            else
            {
                string Suchfeld = tbSuche.Text;
                bool onlyAnsprechpartner = false;
                // Each filter starts as " and " and gets the condition from
                // SucheToolkit.GetSuchString appended, so it can be added straight after a WHERE
                // clause. Setting a filter to "" drops the extra condition for that table.
                string ansprechpartner = " and ";
                string kunde = " and ";
                string persAnsprechpartner = " and ";
                string lhAnsprechpartner = " and ";

                if (cbSuchTyp.Text == "Alle Felder")
                {
                    // "Alle Felder" searches e-mail, first name, last name and company for
                    // contacts, but only e-mail and company for kunden and only e-mail and names
                    // for staff.
                    ansprechpartner += SucheToolkit.GetSuchString(new string[] { "a.aEMail", "aVName", "aName", "aFirmBez1" }, Suchfeld);
                    kunde += SucheToolkit.GetSuchString(new string[] { "aEMail", "aFirm1" }, Suchfeld);
                    persAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "p.aEmail", "p.aVName", "p.aName" }, Suchfeld);
                    lhAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "l.aEmail", "l.aVName", "l.aName" }, Suchfeld);
                }
                else if (cbSuchTyp.Text == "Name")
                {
                    ansprechpartner += SucheToolkit.GetSuchString(new string[] { "aVName", "aName" }, Suchfeld);
                    // In "Name" mode kunde is emptied and onlyAnsprechpartner is set. In the
                    // all-checked branch this leaves kunden out of the query. In the partial
                    // branch a kunden SELECT that is still appended has only its non-empty e-mail
                    // condition.
                    kunde = "";
                    persAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "p.aVName", "p.aName" }, Suchfeld);
                    lhAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "l.aVName", "l.aName" }, Suchfeld);
                    onlyAnsprechpartner = true;
                }
                else if (cbSuchTyp.Text == "Firma")
                {
                    ansprechpartner += SucheToolkit.GetSuchString(new string[] { "aFirmBez1" }, Suchfeld);
                    kunde += SucheToolkit.GetSuchString(new string[] { "aFirm1" }, Suchfeld);
                    // In "Firma" mode staff rows have no company column to match, so their filters
                    // are emptied and they are limited only by e-mail and the active flag.
                    persAnsprechpartner = "";
                    lhAnsprechpartner = "";
                }
                else if (cbSuchTyp.Text == "E-Mail")
                {
                    ansprechpartner += SucheToolkit.GetSuchString(new string[] { "a.aEMail" }, Suchfeld);
                    kunde += SucheToolkit.GetSuchString(new string[] { "aEMail" }, Suchfeld);
                    persAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "p.aEMail" }, Suchfeld);
                    lhAnsprechpartner += SucheToolkit.GetSuchString(new string[] { "l.aEMail" }, Suchfeld);
                }
                if (cbAnsprechpartner.Checked && cbGeschäftspartner.Checked && cbMitarbeiter.Checked)
                {
                    Suchstring = "SELECT 1 as typ, a.aEMail as EMail, aFirmBez1,CONCAT(aVName,' ',aName) AS aName FROM ansprechpartner a  where a.aEMail != ''  " + ansprechpartner;
                    if (!onlyAnsprechpartner)
                    {
                        Suchstring += " UNION ALL ";
                        Suchstring += "SELECT 2 as typ, k.aEMail as EMail, aFirm1 as Bez,'' AS aName FROM kunden k where k.aEMail != ''" + kunde;
                    }
                    if (Suchstring != "")
                    {
                        Suchstring += " UNION ALL ";
                    }
                    Suchstring += "SELECT 3 AS typ, p.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM personal p WHERE p.aEmail !='' AND bMitarbeiternochaktiv " + persAnsprechpartner + " UNION ALL ";
                    Suchstring += "SELECT 4 AS typ, l.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM leiharbeiter l WHERE l.aEmail !='' AND bNochaktiv " + lhAnsprechpartner;
                }
                else
                {
                    if (cbAnsprechpartner.Checked)
                    {
                        Suchstring = "SELECT 1 as typ, a.aEMail as EMail, aFirmBez1 as aFirmBez1,CONCAT(aVName,' ',aName) AS aName FROM ansprechpartner a  where a.aEMail != ''" + ansprechpartner;
                    }
                    if (cbGeschäftspartner.Checked)
                    {
                        if (Suchstring != "")
                        {
                            Suchstring += " UNION ALL ";
                        }
                        Suchstring += "SELECT 2 as typ, k.aEMail as EMail, aFirm1 as aFirmBez1,'' AS aName FROM kunden k where k.aEMail != ''" + kunde;
                    }
                    if (cbMitarbeiter.Checked)
                    {
                        if (Suchstring != "")
                        {
                            Suchstring += " UNION ALL ";
                        }
                        Suchstring += "SELECT 3 AS typ, p.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM personal p WHERE p.aEmail !='' AND bMitarbeiternochaktiv " + persAnsprechpartner + " UNION ALL ";
                        Suchstring += "SELECT 4 AS typ, l.aEmail AS Email, '', CONCAT(aVName,' ',aName) AS aName FROM leiharbeiter l WHERE l.aEmail !='' AND bNochaktiv " + lhAnsprechpartner;
                    }
                }
            }
            // The reader's Rows count sizes the item array up front, so all items are added with
            // one AddRange call instead of one at a time.
            using (IDataReaderEx dataReader = User.Current.Datenbankverbindung.getResultReaderEx(Suchstring))
            {
                ListViewItem[] liArr = new ListViewItem[dataReader.Rows];
                int i = 0;
                while (dataReader.Read())
                {
                    Mailinfo = new MailInformationen();
                    // One string slot per column means SubItems[column.Index] exists for every
                    // column. Index is the position in the Columns collection, so
                    // AllowColumnReorder, which changes only the display order, does not move the
                    // values.
                    liArr[i] = new ListViewItem(new string[this.lvEmail.Columns.Count]);
                    // Rows of types 3 and 4 never read aFirmBez1, so the unnamed '' column in
                    // their SELECTs is never read by name.
                    if (dataReader.GetInt16("typ") == 1)
                    {
                        liArr[i].SubItems[this.chBezeichnung.Index].Text = dataReader.GetString("aName");
                        liArr[i].SubItems[this.chFirma.Index].Text = dataReader.GetString("aFirmBez1");
                        liArr[i].SubItems[this.chEmail.Index].Text = dataReader.GetString("EMail");
                        liArr[i].SubItems[this.chTyp.Index].Text = "Ansprechpartner";
                        Mailinfo.name = dataReader.GetString("aName");
                        Mailinfo.eMail = dataReader.GetString("EMail");
                        liArr[i].Tag = Mailinfo;
                    }
                    else if (dataReader.GetInt16("typ") == 2)
                    {
                        // Business partners have no person name, so "-" is shown, while the
                        // company name is stored as the address name in the Tag.
                        liArr[i].SubItems[this.chBezeichnung.Index].Text = "-";
                        liArr[i].SubItems[this.chFirma.Index].Text = dataReader.GetString("aFirmBez1");
                        liArr[i].SubItems[this.chEmail.Index].Text = dataReader.GetString("EMail");
                        liArr[i].SubItems[this.chTyp.Index].Text = "Geschäftspartner";
                        Mailinfo.name = dataReader.GetString("aFirmBez1");
                        Mailinfo.eMail = dataReader.GetString("EMail");
                        liArr[i].Tag = Mailinfo;
                    }
                    else if (dataReader.GetInt16("typ") == 3)
                    {
                        liArr[i].SubItems[this.chBezeichnung.Index].Text = dataReader.GetString("aName");
                        // Staff rows show the current client's company name from
                        // User.Current.Mandant instead of a database column.
                        liArr[i].SubItems[this.chFirma.Index].Text = User.Current.Mandant.Firma1;
                        liArr[i].SubItems[this.chEmail.Index].Text = dataReader.GetString("EMail");
                        liArr[i].SubItems[this.chTyp.Index].Text = "Personal";
                        Mailinfo.name = dataReader.GetString("aName");
                        Mailinfo.eMail = dataReader.GetString("EMail");
                        liArr[i].Tag = Mailinfo;
                    }
                    else if (dataReader.GetInt16("typ") == 4)
                    {
                        liArr[i].SubItems[this.chBezeichnung.Index].Text = dataReader.GetString("aName");
                        liArr[i].SubItems[this.chFirma.Index].Text = User.Current.Mandant.Firma1;
                        liArr[i].SubItems[this.chEmail.Index].Text = dataReader.GetString("EMail");
                        liArr[i].SubItems[this.chTyp.Index].Text = "Fremdpersonal";
                        Mailinfo.name = dataReader.GetString("aName");
                        Mailinfo.eMail = dataReader.GetString("EMail");
                        liArr[i].Tag = Mailinfo;
                    }
                    i++;
                }
                lvEmail.Items.AddRange(liArr);
            }
        }

        /// <summary>
        /// Command keys are processed here before the focused control sees them, so Return opens OK
        /// even while the search box, which accepts Return, has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F8)
            {
                // F8 toggles focus between the list and the search box. On entering the list it
                // selects the first row if none is selected.
                if (!this.lvEmail.Focused)
                {
                    if (this.lvEmail.SelectedItems.Count == 0 && lvEmail.Items.Count > 0)
                    {
                        lvEmail.Items[0].Selected = true;
                    }
                    this.lvEmail.Focus();
                    index = 0;
                }
                else if (lvEmail.Focused)
                {
                    tbSuche.Select();
                }
            }
            else if (keyData == Keys.F3)
            {
                tbSuche.Select();
            }
            else if (keyData == Keys.Up && lvEmail.SelectedIndices.Count > 0)
            {
                // Starts from the lowest selected index. At the first row the key is consumed with
                // true, so focus and selection stay where they are.
                index = lvEmail.SelectedIndices[0];
                if (index <= 0)
                {
                    return true;
                }
                index--;
                lvEmail.Items[index].Selected = true;
            }
            else if (keyData == Keys.Down && lvEmail.SelectedIndices.Count > 0)
            {
                index = lvEmail.SelectedIndices[0];
                // At the last row Down is consumed the same way. Otherwise the next row is
                // selected before the base handling runs.
                if (index >= lvEmail.Items.Count - 1)
                {
                    return true;
                }
                index++;
                lvEmail.Items[index].Selected = true;
            }
            else if (keyData == Keys.Return || keyData == Keys.F2)
            {
                buOK_Click(this, new EventArgs());
            }
            else if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            // Every key not returned early above, including those handled here, is still passed to
            // the base implementation.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region WindowsDesgin

        /// <summary>
        /// This and the other filter handlers reload the whole list on each change, so each
        /// keystroke in the search box runs a new query.
        /// </summary>
        private void cbAnsprechpartner_CheckedChanged(object sender, EventArgs e)
        {
            if (isloading)
                return;
            EMailsLaden();
        }

        private void cbGeschäftspartner_CheckedChanged(object sender, EventArgs e)
        {
            if (isloading)
                return;
            EMailsLaden();
        }

        private void cbMitarbeiter_CheckedChanged(object sender, EventArgs e)
        {
            if (isloading)
                return;
            EMailsLaden();
        }

        private void EMailListenDialog_Load(object sender, EventArgs e)
        {
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            if (isloading)
                return;
            EMailsLaden();
        }

        private void cbSuchTyp_ContentChanged(object sender, EventArgs e)
        {
            if (isloading)
                return;
            EMailsLaden();
        }
        #endregion WindowsDesgin
    }
}
