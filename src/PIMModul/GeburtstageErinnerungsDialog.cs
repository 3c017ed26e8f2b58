/*
 * Modal dialog that shows the birthday search panel above a close button. The button and the
 * Escape key both set DialogResult to Cancel, which closes a dialog shown with ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PIMModul
{
    public class GeburtstageErinnerungsDialog : WindowsControlLibrary.FenvitoBaseDialog
    {
        private GeburtstageSuchPanel geburtstageSuchPanel1;
        private System.Windows.Forms.Button buSchließen;

        private void InitializeComponent()
        {
            this.buSchließen = new System.Windows.Forms.Button();
            this.geburtstageSuchPanel1 = new GeburtstageSuchPanel();
            this.SuspendLayout();
            this.buSchließen.Location = new System.Drawing.Point(464, 600);
            this.buSchließen.Name = "buSchließen";
            this.buSchließen.TabIndex = 0;
            this.buSchließen.Text = "Schließen";
            this.buSchließen.Click += new EventHandler(buSchließen_Click);
            this.geburtstageSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.geburtstageSuchPanel1.Location = new System.Drawing.Point(0, 0);
            this.geburtstageSuchPanel1.Name = "geburtstageSuchPanel1";
            this.geburtstageSuchPanel1.Size = new System.Drawing.Size(568, 600);
            this.geburtstageSuchPanel1.TabIndex = 1;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(570, 631);
            this.Controls.Add(this.geburtstageSuchPanel1);
            this.Controls.Add(this.buSchließen);
            this.KeyPreview = true;
            this.Name = "GeburtstageErinnerungsDialog";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Geburtstage Erinnerung";
            this.KeyDown += new KeyEventHandler(GeburtstageErinnerungsDialog_KeyDown);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Constructor
        /// </summary>
        public GeburtstageErinnerungsDialog()
        {
            InitializeComponent();            
        }


        private void buSchließen_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void GeburtstageErinnerungsDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so Escape reaches this handler even while a control on the panel
            // has focus.
            if (e.KeyData == Keys.Escape)
                this.DialogResult = DialogResult.Cancel;
        }
    }
}
