/*
 * Shows a calculation's quantity-tier results in an upper list and the detailed result of the
 * selected tier in a lower view, with a splitter between them. The constructor loads the list,
 * hides OK and relabels Cancel as close. Selecting a list row drives the lower control through
 * ActiveListView_SelectedIndexChanged.
 */
using System;
using System.Linq;
using Fenvito.Globalization;
using System.Drawing;
using System.Windows.Forms;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2
{
    public class KalkulationGrossAnsichtDialog : FenvitoDialog
    {
        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private FenvitoSplitter fenvitoSplitter1;
        private System.Windows.Forms.GroupBox groupBox5;
        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl ucKalkulationErgebnis;
        private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
        private PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel kms;

        public KalkulationGrossAnsichtDialog(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            this.kalkulation = kalkulation;
            this.InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.OkButton.Visible = false;
            this.AbbrechenButton.Text = Sprachtools.Translate("Schliessen");
            // The handler is attached before the first row is selected below, so that first
            // selection already loads the lower view.
            this.ucKalkStaffelErgebnis.ActiveListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            this.ucKalkStaffelErgebnis.ActiveListView.MultiSelect = true;
            // A null calculation skips initialising the list; if the list then has no rows, both
            // views are cleared.
            if (this.kalkulation != null)
            {
                ucKalkStaffelErgebnis.Init(kalkulation);
            }
            if (ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0)
            {
                this.ucKalkStaffelErgebnis.Select();
                this.ucKalkStaffelErgebnis.Focus();
                this.ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
            }
            else
            {
                ucKalkStaffelErgebnis.Clear();
                ucKalkulationErgebnis.Clear();
            }
        }

        private void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, the lower view is emptied and the current tier is forgotten, so
            // the next pick reloads it.
            if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0)
            {
                kms = null;
                ucKalkulationErgebnis.TreeListView.Empty();
            }
            else
            {
                PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel newKms = (PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel)ucKalkStaffelErgebnis.ActiveListView.SelectedItems[0].Tag;
                if (newKms != null)
                {
                    // With several rows selected, only the first one counts. The detail is
                    // reloaded only when its ID differs from the tier already shown, and a row
                    // whose Tag is null leaves the current view as it is.
                    if (kms == null || kms.ID != newKms.ID)
                    {
                        kms = newKms;
                        ucKalkulationErgebnis.Init(kms,kalkulation);
                    }
                }
            }
        }

        #region Vom Designer erstellter Code

        private void InitializeComponent()
        {
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
            this.ucKalkulationErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 159);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(944, 16);
            this.fenvitoSplitter1.TabIndex = 1002;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ucKalkulationErgebnis);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox5.Location = new System.Drawing.Point(0, 175);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(944, 500);
            this.groupBox5.TabIndex = 1001;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Kalkulation";
            // 
            // ucKalkStaffelErgebnis
            // 
            this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 0);
            this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
            this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(944, 159);
            this.ucKalkStaffelErgebnis.TabIndex = 1003;
            // 
            // ucKalkulationErgebnis
            // 
            this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
            this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
            this.ucKalkulationErgebnis.Size = new System.Drawing.Size(938, 480);
            this.ucKalkulationErgebnis.TabIndex = 105;
            // 
            // KalkulationGrossAnsichtDialog
            // 
            this.ClientSize = new System.Drawing.Size(944, 715);
            this.Controls.Add(this.ucKalkStaffelErgebnis);
            this.Controls.Add(this.fenvitoSplitter1);
            this.Controls.Add(this.groupBox5);
            this.Name = "KalkulationGrossAnsichtDialog";
            this.Text = "Kalkulation - Großansicht";
            this.Controls.SetChildIndex(this.groupBox5, 0);
            this.Controls.SetChildIndex(this.fenvitoSplitter1, 0);
            this.Controls.SetChildIndex(this.ucKalkStaffelErgebnis, 0);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
