/*
 * Adds a "Suchfilter speichern" check box to the inherited advanced-settings dialog, below its two
 * search options. FilterSpeichern reads and writes that box, so the setting exists only in the
 * control's checked state. The inherited group box and client area are enlarged so the new box at
 * y = 68 fits.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragErwEinstDlg : Fenvito.Base.FormErweiterteEinstellungenDialog
	{
		/// <summary>
		/// Backs FilterSpeichern. It is created in InitializeComponent, so it is null until the
		/// constructor has run.
		/// </summary>
		private System.Windows.Forms.CheckBox	cbJoins;
        private IContainer components = null;

		public FertigungsauftragErwEinstDlg()
		{
            InitializeComponent();
        }

		/// <summary>
		/// Reads and writes the check box directly. Nothing in this dialog stores the value
		/// anywhere else.
		/// </summary>
		public bool FilterSpeichern
		{
			get
			{
				return cbJoins.Checked;
			}
			set
			{
				this.cbJoins.Checked = value;
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbJoins = new System.Windows.Forms.CheckBox();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.cbJoins);
            this.groupBox.Size = new System.Drawing.Size(221, 100);
            this.groupBox.Controls.SetChildIndex(this.cbAutomatischeSuche, 0);
            this.groupBox.Controls.SetChildIndex(this.cbSucheBeimStart, 0);
            this.groupBox.Controls.SetChildIndex(this.cbJoins, 0);
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.cbSucheBeimStart, "sucht beim Öffnen des Fensters nach Datensätzen");
            this.toolTip.SetToolTip(this.cbAutomatischeSuche, "automatische Suche bei Eingabe eines Suchbegriffs");
            // 
            // cbJoins
            // 
            this.cbJoins.AutoSize = true;
            this.cbJoins.Location = new System.Drawing.Point(12, 68);
            this.cbJoins.Name = "cbJoins";
            this.cbJoins.Size = new System.Drawing.Size(135, 19);
            this.cbJoins.TabIndex = 14;
            this.cbJoins.Text = "Suchfilter speichern";
            this.cbJoins.UseVisualStyleBackColor = true;
            // 
            // FertigungsauftragErwEinstDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 140);
            this.Name = "FertigungsauftragErwEinstDlg";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
