/*
 * Shows a bar docked at the bottom in which each MDI child form gets a tab, plus labels for the
 * current user, pending appointments, bug reports and an optional handle diagnosis. The
 * constructor fills the user label and tooltip and drops the diagnosis label unless a registry
 * flag is set. Init must then be called to hook the MDI-adding event and the appointment window
 * before the appointment label can be used. Forms enter through MdiChildAdding, are kept
 * most-recent-first in mdiZOrderList by MdiChildActivate, and leave through MdiChildFormClosed.
 * Selecting a tab activates its form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using Microsoft.Win32;
using PIMModul.Nachrichten;
using WindowsControlLibrary;
using Fenvito.BugReports;
using Fenvito.Globalization;

namespace Fenvito
{
    // Leiste am unteren Fensterrand mit den offenen Fenstern, dem Benutzer und den Terminen
    public partial class FensterlistePanel : FenvitoUserControl
    {
        private static string zp_regkey = "Software\\Valnefen\\FENVITO DEMO";
        /// <summary>
        /// Handle counts from the previous diagnosis click, shared by all instances, so later
        /// clicks can show the change since then instead of absolute numbers.
        /// </summary>
        private static SortedDictionary<string, HC_Support.THandleCollector> sdHC_alt = null;

        /// <summary>
        /// Keeps the designer image of the appointment label so it can be restored after a count of
        /// zero has cleared it.
        /// </summary>
        private Image terminIcon;
        private NachrichtenWindow nw;
        private System.Windows.Forms.Label buDiagnose;
        private System.Windows.Forms.Label buTermine;
        private System.Windows.Forms.Label buBenutzer;
        private System.Windows.Forms.Label buReportSenden;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabControl;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Open MDI children ordered by last activation, with index 0 the most recently active
        /// form; closing a form uses it to pick the tab to select next.
        /// </summary>
        private List<Form> mdiZOrderList = new List<Form>();

        public FensterlistePanel()
        {
            InitializeComponent();
            Dock = DockStyle.Bottom;

            User user = User.Current;
            if ((object)user == null)
                return;

            // Namen kürzen, damit er in den Button passt
            string name = user.VollName.Trim();
            // Suppliers keep their full name. For others, a name over 13 characters becomes
            // initial plus last name, or the last name alone if that is still too long. Example: a
            // first name starting with K and a 10-letter last name give "K." plus 10 letters, 12
            // characters, which fits; a 12-letter last name gives 14 and falls back to the last
            // name. With an empty first name the last name is appended to the full name, the
            // result exceeds 13, and the last name alone is used.
            if (name.Length > 13 && user.Benutzertyp != Benutzertyp.Lieferant)
            {
                if (user.Vorname.Trim().Length > 0)
                    name = user.Vorname.Trim().Substring(0, 1) + ".";
                name += user.Nachname.Trim();
                if (name.Length > 13)
                    name = user.Nachname.Trim();
            }
            // The leading spaces keep the text clear of the icon aligned at the left edge.
            buBenutzer.Text = "      " + name;
            toolTip.SetToolTip(buBenutzer, Sprachtools.Translate("Name: {0}\r\nMandant: {1}\r\nDatenbank: {2}\r\nServer: {3}:{4}\r\nInterface: {5}",
                user.VollName.Trim(),
                user.Mandant.Firma1,
                user.Datenbankverbindung.Database,
                user.Datenbankverbindung.Server,
                user.Datenbankverbindung.Port,
                user.Datenbankverbindung.getIFace));

            terminIcon = buTermine.Image;

            // CreateSubKey opens the key under the current user or creates it if absent, so a
            // missing value reads as the default "0" and hides the diagnosis label.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(zp_regkey))
            {
                if (key.GetValue("Diagnosefenster", "0").ToString() != "1")
                    Controls.Remove(buDiagnose);
            }
        }

        public void Init(Form mainWindow, NachrichtenWindow nw)
        {
            // Must run only once per panel; each further call would subscribe both handlers again.
            MdiHelper.MdiChildAdding += new EventHandler(MdiChildAdding);
            this.nw = nw;
            this.nw.Änderung += new EventHandler(nw_Änderung);
            // Runs the handler once by hand so the appointment label shows the current count
            // before the first change event arrives.
            nw_Änderung(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FensterlistePanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buBenutzer = new System.Windows.Forms.Label();
            this.buReportSenden = new System.Windows.Forms.Label();
            this.buTermine = new System.Windows.Forms.Label();
            this.buDiagnose = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buBenutzer
            // 
            this.buBenutzer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buBenutzer.Dock = System.Windows.Forms.DockStyle.Left;
            this.buBenutzer.Image = ((System.Drawing.Image)(resources.GetObject("buBenutzer.Image")));
            this.buBenutzer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buBenutzer.Location = new System.Drawing.Point(0, 0);
            this.buBenutzer.Margin = new System.Windows.Forms.Padding(0);
            this.buBenutzer.Name = "buBenutzer";
            this.buBenutzer.Size = new System.Drawing.Size(120, 18);
            this.buBenutzer.TabIndex = 5;
            this.buBenutzer.Text = "<Benutzer>";
            this.buBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buBenutzer.Click += new System.EventHandler(this.buBenutzer_Click);
            // 
            // buReportSenden
            // 
            this.buReportSenden.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buReportSenden.Dock = System.Windows.Forms.DockStyle.Right;
            this.buReportSenden.Image = ((System.Drawing.Image)(resources.GetObject("buReportSenden.Image")));
            this.buReportSenden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buReportSenden.Location = new System.Drawing.Point(768, 0);
            this.buReportSenden.Name = "buReportSenden";
            this.buReportSenden.Size = new System.Drawing.Size(88, 18);
            this.buReportSenden.TabIndex = 7;
            this.buReportSenden.Text = "Report";
            this.buReportSenden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buReportSenden.Click += new System.EventHandler(this.buReportSenden_Click);
            // 
            // buTermine
            // 
            this.buTermine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buTermine.Dock = System.Windows.Forms.DockStyle.Right;
            this.buTermine.Image = ((System.Drawing.Image)(resources.GetObject("buTermine.Image")));
            this.buTermine.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buTermine.Location = new System.Drawing.Point(664, 0);
            this.buTermine.Name = "buTermine";
            this.buTermine.Size = new System.Drawing.Size(104, 18);
            this.buTermine.TabIndex = 8;
            this.buTermine.Text = "<Termine>";
            this.buTermine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buTermine.Click += new System.EventHandler(this.buTermine_Click);
            // 
            // buDiagnose
            // 
            this.buDiagnose.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buDiagnose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buDiagnose.Image = ((System.Drawing.Image)(resources.GetObject("buDiagnose.Image")));
            this.buDiagnose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buDiagnose.Location = new System.Drawing.Point(641, 0);
            this.buDiagnose.Name = "buDiagnose";
            this.buDiagnose.Size = new System.Drawing.Size(23, 18);
            this.buDiagnose.TabIndex = 8;
            this.buDiagnose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.buDiagnose, "Diagnosefenster öffnen");
            this.buDiagnose.Click += new System.EventHandler(this.buDiagnose_Click);
            // 
            // tabControl
            // 
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.ImageList = this.imageList1;
            this.tabControl.ItemSize = new System.Drawing.Size(140, 18);
            this.tabControl.Location = new System.Drawing.Point(120, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(521, 18);
            this.tabControl.TabIndex = 11;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // FensterlistePanel
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buDiagnose);
            this.Controls.Add(this.buTermine);
            this.Controls.Add(this.buReportSenden);
            this.Controls.Add(this.buBenutzer);
            this.Name = "FensterlistePanel";
            this.Size = new System.Drawing.Size(856, 18);
            this.toolTip.SetToolTip(this, "Liste der offenen Fenster. Klicken Sie auf einen der Buttons um zum angezeigten Fenster zu wechseln oder verwenden Sie Strg+Tab um durch alle Fenster durchzuschalten.");
            this.ResumeLayout(false);
        }

        // Neues MDI-Fenster als Tab aufnehmen
        private void MdiChildAdding(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread; Invoke re-enters this method on the
            // thread that owns the tab control, and the original call then returns.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(MdiChildAdding), sender, e);
                return;
            }
            Form form = sender as Form;
            // The Contains check keeps a form from getting a second tab and a second FormClosed
            // subscription if the event fires twice for it.
            if (!mdiZOrderList.Contains(form))
            {
                mdiZOrderList.Add(form);
                TabPage page = new TabPage(form.Text);
                // Each form's icon is appended to the image list, so the new tab's image index is
                // the last position.
                imageList1.Images.Add(form.Icon);
                page.ImageIndex = imageList1.Images.Count - 1;
                page.ToolTipText = form.Text;
                // The tab's Tag holds the form; the other handlers find a form's tab by comparing
                // Tag against it.
                page.Tag = form;
                tabControl.TabPages.Add(page);
                tabControl.Refresh();
                form.FormClosed += new FormClosedEventHandler(MdiChildFormClosed);
            }
        }

        public void MdiChildActivate(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            Form form = (Form)sender;
            int index = mdiZOrderList.IndexOf(form);
            // Returns when the form is unknown (-1) or already first (0). Example: with [A, B, C],
            // activating C moves it to the front, giving [C, A, B].
            if (index <= 0)
                return;
            mdiZOrderList.RemoveAt(index);
            mdiZOrderList.Insert(0, form);
            foreach (TabPage page in tabControl.TabPages)
            {
                if ((Form)page.Tag == form)
                {
                    // The focused control is saved before switching tabs and focused again
                    // afterwards, so the selection change, which activates the form, leaves the
                    // user's input position in place.
                    Control activeControl = form.ActiveControl;
                    tabControl.SelectedTab = page;
                    if (activeControl != null)
                        activeControl.Focus();
                    break;
                }
            }
        }

        private void MdiChildFormClosed(object sender, FormClosedEventArgs e)
        {
            Form form = (Form)sender;
            int index = mdiZOrderList.IndexOf(form);
            if (index != -1)
                mdiZOrderList.RemoveAt(index);

            // zuletzt aktives Fenster wieder auswählen
            if (mdiZOrderList.Count > 0)
            {
                foreach (TabPage page in tabControl.TabPages)
                {
                    if ((Form)page.Tag == mdiZOrderList[0])
                    {
                        tabControl.SelectedTab = page;
                        break;
                    }
                }
            }
            foreach (TabPage page in tabControl.TabPages)
            {
                if ((Form)page.Tag == form)
                {
                    tabControl.TabPages.Remove(page);
                    break;
                }
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage page = tabControl.SelectedTab;
            // No tab is selected when the list is empty, for example after the last tab was
            // removed.
            if (page == null)
                return;
            (page.Tag as Form).Activate();
        }

        private void buReportSenden_Click(object sender, EventArgs e)
        {
            // Only one report dialog is opened at a time; a click while one exists does nothing.
            if (!SendBugOrSuggestionDialog.InstanzExistiert)
            {
                try
                {
                    SendBugOrSuggestionDialog dialog = new SendBugOrSuggestionDialog();
                    MdiHelper.AddChild(dialog);
                }
                catch (Exception ex)
                {
                    // Errors while creating or adding the dialog are reported through the
                    // notification call instead of escaping the click handler.
                    FenvitoEvents.Notification(ex);
                }
            }
        }

        private void buTermine_Click(object sender, EventArgs e)
        {
            nw.Anzeigen();
            // Updates the label directly after showing the window rather than waiting for a change
            // event.
            nw_Änderung(this, EventArgs.Empty);
        }

        private void buBenutzer_Click(object sender, EventArgs e)
        {
            toolTip.Active = true;
            // ShowAlways lets the tooltip with user, client and database details appear even when
            // the form is not the active window.
            toolTip.ShowAlways = true;
        }

        private void nw_Änderung(object sender, EventArgs e)
        {
            // Zero appointments clear both image and text; one uses the singular text; otherwise
            // the count fills the placeholder, so 3 yields the translated form of "3 Termine".
            if (nw.AnzahlTermine == 0)
            {
                buTermine.Image = null;
                buTermine.Text = "";
                return;
            }
            buTermine.Image = terminIcon;
            if (nw.AnzahlTermine == 1)
            {
                buTermine.Text = Sprachtools.Translate("1 Termin");
                return;
            }
            buTermine.Text = Sprachtools.Translate("{0} Termine", nw.AnzahlTermine);
        }

        private void buDiagnose_Click(object sender, EventArgs e)
        {
            SortedDictionary<string, HC_Support.THandleCollector> handleCounter = HC_Support.GetUserHandleCounter(FenvitoBaseForm.MainWindow);
            string text = "";
            // The first click lists absolute handle counts; later clicks compare against the
            // snapshot from the previous click, which is then replaced by the current one.
            if (sdHC_alt == null)
                text = HC_Support.Format(handleCounter);
            else
                text = HC_Support.Format2(handleCounter, sdHC_alt);
            sdHC_alt = handleCounter;
            text += "\r\nSoll nach dem Schließen des Fensters eine Speicherbereinigung durchgeführt werden? ";
            // The second button, No, is the default, so pressing Enter skips the forced garbage
            // collection.
            DialogResult result = MessageBox.Show(ParentForm, text, "Diagnosefenster", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
                GC_Support.ForceGC();
        }
    }
}
