/*
 * Shows a start screen whose buttons open operating-data entry, a manual control station or an
 * automatic planning board as maximised MDI children, or exit. Each constructor first checks for a
 * current user, then reads licence counts to enable or disable the two planning buttons together.
 * The choice of constructor sets Hauptmenüaufruf, which decides whether Exit only closes this form
 * or asks and then ends the application. Each opening handler wraps creation of its child between
 * MdiHelper.BeginAddChild and EndAddChild, and on any exception calls EndAddChild(null) before
 * reporting.
 */
using CallaTia;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Terminal
{
    public class TerminalOptionenForm : Form
    {
        /// <summary>
        /// Opens TerminalForm; neither constructor changes its Enabled state, so the licence check
        /// never affects it.
        /// </summary>
        private WindowsControlLibrary.FenvitoButton buBDE;

        /// <summary>
        /// Opens the single-production control station; the constructors enable or disable it in
        /// step with buAutLeit.
        /// </summary>
        private WindowsControlLibrary.FenvitoButton buManLeit;

        
        /// <summary>
        /// Its click handler branches on Hauptmenüaufruf at click time.
        /// </summary>
        private WindowsControlLibrary.FenvitoButton buBeenden;

        /// <summary>
        /// Holds all four buttons, so moving it in the parameterless constructor moves them
        /// together.
        /// </summary>
        private GroupBox groupBox1;

        /// <summary>
        /// Opens the planning board; always shares buManLeit's enabled state.
        /// </summary>
        private WindowsControlLibrary.FenvitoButton buAutLeit;

        private IContainer components;

        /// <summary>
        /// Read on every Exit click, so changing it after construction changes what Exit does. It
        /// stays false when no user is logged in, whichever constructor ran.
        /// </summary>
        public bool Hauptmenüaufruf;

        /// <summary>
        /// With a current user, marks the form as opened from the main menu and keeps the group box
        /// at its designer position (156, 156).
        /// </summary>
        public TerminalOptionenForm(bool AufrufausHauptmenü)
        {
            InitializeComponent();
            // With no logged-in user, the button states and the caller flag stay as the designer
            // set them.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }
            // Opened from the main menu, so Exit only closes this screen.
            Hauptmenüaufruf = true;



            // Both planning buttons need all three licences; a count of zero for any one disables
            // both.
            if (Lizenzen.GetLicenseCount(LizenzTyp.Terminal) == 0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung)
                == 0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung) == 0)
            {
                buManLeit.Enabled = false;
                buAutLeit.Enabled = false;
            }
            else
            {
                buManLeit.Enabled = true;
                buAutLeit.Enabled = true;
            }
        }

        /// <summary>
        /// Standalone variant: with a current user, repositions the group box from the form size
        /// and leaves Exit set to confirm before ending the application.
        /// </summary>
        public TerminalOptionenForm()
        {
            InitializeComponent();
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }


            // Without the main-menu flag, Exit asks before quitting the whole application.
            Hauptmenüaufruf = false;
            // Places the group relative to the form's current size: at 987 by 672 it sits near
            // (164, 168).
            groupBox1.Location = new System.Drawing.Point(Size.Width / 6, Size.Height / 4);

            if (Lizenzen.GetLicenseCount(LizenzTyp.Terminal) == 0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung) ==
                0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung) == 0)
            {
                buManLeit.Enabled = false;
                buAutLeit.Enabled = false;
            }
            else
            {
                buManLeit.Enabled = true;
                buAutLeit.Enabled = true;
            }
        }





        /// <summary>
        /// Builds the controls between SuspendLayout and ResumeLayout so sizes and positions apply
        /// in one layout pass. AnchorStyles.None keeps each control at a proportional position as
        /// the form resizes, and MinimumSize stops the form shrinking below 867 by 588.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalOptionenForm));
            buBDE = new WindowsControlLibrary.FenvitoButton();
            buManLeit = new WindowsControlLibrary.FenvitoButton();
            buBeenden = new WindowsControlLibrary.FenvitoButton();
            groupBox1 = new System.Windows.Forms.GroupBox();
            buAutLeit = new WindowsControlLibrary.FenvitoButton();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // buBDE
            // 
            buBDE.Anchor = AnchorStyles.None;
            buBDE.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buBDE.Location = new System.Drawing.Point(64, 80);
            buBDE.Name = "buBDE";
            buBDE.Size = new System.Drawing.Size(144, 64);
            buBDE.TabIndex = 0;
            buBDE.Text = "Betriebsdaten-\r\nerfassung";
            buBDE.UseVisualStyleBackColor = true;
            buBDE.Click += new System.EventHandler(buBDE_Click);
            // 
            // buManLeit
            // 
            buManLeit.Anchor = AnchorStyles.None;
            buManLeit.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buManLeit.Location = new System.Drawing.Point(348, 80);
            buManLeit.Name = "buManLeit";
            buManLeit.Size = new System.Drawing.Size(144, 64);
            buManLeit.TabIndex = 1;
            buManLeit.Text = "Leitstand Manuell";
            buManLeit.UseVisualStyleBackColor = true;
            buManLeit.Click += new System.EventHandler(buManLeit_Click);
            // 
            // buBeenden
            // 
            buBeenden.Anchor = AnchorStyles.None;
            buBeenden.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buBeenden.Location = new System.Drawing.Point(348, 200);
            buBeenden.Name = "buBeenden";
            buBeenden.Size = new System.Drawing.Size(144, 60);
            buBeenden.TabIndex = 3;
            buBeenden.Text = "Beenden";
            buBeenden.UseVisualStyleBackColor = true;
            buBeenden.Click += new System.EventHandler(buBeenden_Click);
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.None;
            groupBox1.Controls.Add(buAutLeit);
            groupBox1.Controls.Add(buManLeit);
            groupBox1.Controls.Add(buBDE);
            groupBox1.Controls.Add(buBeenden);
            groupBox1.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            groupBox1.Location = new System.Drawing.Point(156, 156);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(556, 320);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Terminal";
            // 
            // buAutLeit
            // 
            buAutLeit.Anchor = AnchorStyles.None;
            buAutLeit.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buAutLeit.Location = new System.Drawing.Point(60, 200);
            buAutLeit.Name = "buAutLeit";
            buAutLeit.Size = new System.Drawing.Size(148, 60);
            buAutLeit.TabIndex = 2;
            buAutLeit.Text = "Leitstand Automatisch";
            buAutLeit.UseVisualStyleBackColor = true;
            buAutLeit.Click += new System.EventHandler(buAutLeit_Click);
            // 
            // TerminalOptionenForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(987, 672);
            Controls.Add(groupBox1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MinimizeBox = false;
            MinimumSize = new Size(867, 588);
            Name = "TerminalOptionenForm";
            Text = "Terminaloptionen";
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// Releases the component container only on an explicit dispose, then lets the Form base
        /// release its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the new form to maximised before handing it to EndAddChild, so it is already
        /// full-size when added.
        /// </summary>
        private void buBDE_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A false result means no new child is wanted, so nothing is created.
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(TerminalForm)))
                {
                    return;
                }
                TerminalForm TermForm = new TerminalForm();
                TermForm.WindowState = FormWindowState.Maximized;
                WindowsControlLibrary.MdiHelper.EndAddChild(TermForm);
            }
            catch (System.Exception ex)
            {
                // Ends the add started above even on failure; a missing role is reported, other
                // exceptions are shown with their message (a refused licence has shown its own).
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (ex is System.Security.SecurityException)
                    MessageBox.Show(ex.Message, "Fehlende Rolle", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else if (!(ex is CallaTia.LicenseException))
                    MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Same flow as buBDE_Click for the single-production control station, which is constructed
        /// with true.
        /// </summary>
        private void buManLeit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular)))
                {
                    return;
                }

                PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular LeitstandForm = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular(true);
                LeitstandForm.WindowState = FormWindowState.Maximized;
                WindowsControlLibrary.MdiHelper.EndAddChild(LeitstandForm);
            }
            catch (System.Exception ex)
            {
                // Ends the pending add on failure; a missing role is reported, other exceptions are
                // shown with their message (a refused licence has shown its own).
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (ex is System.Security.SecurityException)
                    MessageBox.Show(ex.Message, "Fehlende Rolle", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else if (!(ex is CallaTia.LicenseException))
                    MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Same flow for the planning board, also constructed with true.
        /// </summary>
        private void buAutLeit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel)))
                {
                    return;
                }

                PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel Plantafelform = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel(true);
                // Here the window is maximised after the form is handed to EndAddChild.
                WindowsControlLibrary.MdiHelper.EndAddChild(Plantafelform);
				Plantafelform.WindowState = FormWindowState.Maximized;
            }
            catch (System.Exception ex)
            {
                // Ends the pending add on failure; a missing role is reported, other exceptions are
                // shown with their message (a refused licence has shown its own).
                WindowsControlLibrary.MdiHelper.EndAddChild(null);
                if (ex is System.Security.SecurityException)
                    MessageBox.Show(ex.Message, "Fehlende Rolle", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else if (!(ex is CallaTia.LicenseException))
                    MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// When Hauptmenüaufruf is set, only this form closes; otherwise a translated yes/no
        /// question is asked, and the application ends only on Yes.
        /// </summary>
        private void buBeenden_Click(object sender, System.EventArgs e)
        {
            if (Hauptmenüaufruf)
            {
                Close();
            }
            else
            {
                // Defaults to "No", so pressing Enter keeps the application running.
                if (MessageBox.Show(Sprachtools.Translate("Möchten Sie das Fenvito Avenue wirklich beenden?"), Sprachtools.Translate(" Programm beenden"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                else
                {
                    // Closes this form before requesting application exit.
                    Close();
                    // Application.Exit closes any remaining open forms and ends the message loop.
                    System.Windows.Forms.Application.Exit();
                }
            }
        }
    }
}
