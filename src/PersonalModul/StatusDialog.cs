/*
 * Shows a topmost wait dialog with a caption label and a progress bar; callers set the total with
 * MaximalWert, then call UpdateTextBox and Schritt as work proceeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PersonalModul
{
    public class StatusDialog : System.Windows.Forms.Form
    {
        private WindowsControlLibrary.FenvitoLabel laName;
        private System.Windows.Forms.ProgressBar ucprogressBar;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Holds the total from MaximalWert; it stays 0 until then, so Schritt advances nothing.
        /// </summary>
        int inc;

        public StatusDialog()
        {
            InitializeComponent();
            ucprogressBar.Minimum=0;
        }
        public void MaximalWert(int Anzahl)
        {
            ucprogressBar.Maximum=Anzahl;
            inc=Anzahl;
        }
        public void UpdateTextBox(string name)
        {
            laName.Text=name;
            // Repaints the label immediately instead of waiting for the message loop.
            laName.Update();
        }
        public void Schritt(int schritt)
        {    
            // Each step adds inc / schritt by integer division (total 100, schritt 3 adds 33);
            // zero or negative schritt adds the whole total.
            if (schritt>0)
            {
                ucprogressBar.Increment(inc/schritt);
            }
            else
            ucprogressBar.Increment(inc/1);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.laName = new WindowsControlLibrary.FenvitoLabel();
            this.ucprogressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // laName
            // 
            this.laName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.laName.Location = new System.Drawing.Point(16, 8);
            this.laName.Name = "laName";
            this.laName.Size = new System.Drawing.Size(280, 23);
            this.laName.TabIndex = 0;
            this.laName.Text = "Name";
            this.laName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucprogressBar
            // 
            this.ucprogressBar.Location = new System.Drawing.Point(16, 48);
            this.ucprogressBar.Name = "ucprogressBar";
            this.ucprogressBar.Size = new System.Drawing.Size(280, 23);
            this.ucprogressBar.TabIndex = 1;
            // 
            // StatusDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(314, 87);
            this.ControlBox = false;
            this.Controls.Add(this.ucprogressBar);
            this.Controls.Add(this.laName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bitte warten...";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
