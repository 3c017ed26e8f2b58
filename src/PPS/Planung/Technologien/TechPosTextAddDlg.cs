/*
 * Dialog for editing the RTF long text of a technology position. Init shows the position's
 * existing text. Closing with OK writes the editor's RTF back onto the position. SetReadOnly locks
 * the editor and disables OK for view-only use.
 */
using System;
using System.Drawing;
using System.ComponentModel;//CancelEventArgs
using System.Windows.Forms;
using System.Resources;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien {
	/// <summary>
	/// WindowsAnwendung, die das verwaltungsfenster für den Langtext der Technologie angibt
	/// Langtext = Rich Text Format String
	/// </summary>
	public class TechPosTextAddDlg : FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbBemerkung;
		private System.ComponentModel.Container components = null;
        private Textmodul.FenvitoRichTextControl ucRTControl;

		private TechnologiePosition techPos;
		public TechnologiePosition TechPos
		{
			get{return techPos;}
		}

		/// <summary>
		/// Leaves techPos null, so closing with OK is cancelled and the dialog stays open.
		/// </summary>
		public TechPosTextAddDlg()
		{
			InitializeComponent();
		}

        public TechPosTextAddDlg(TechnologiePosition techPos)
        {
	        InitializeComponent();
	        this.techPos=techPos;
	        this.Init();
        }

        /// <summary>
        /// Call after construction; it overrides the editor's Protected = false set in
        /// InitializeComponent.
        /// </summary>
        public void SetReadOnly()
        {
            ucRTControl.Protected = true;
            this.OkButton.Enabled = false;
        }

		private void Init()
		{
            // A null, empty or whitespace-only Langtext is not loaded, so the editor keeps its
            // initial content.
            this.Text = Sprachtools.Translate("Technologieposition: Langtext");
// --- vorhandenen Text anzeigen
			if( techPos.Langtext != null && techPos.Langtext.Trim() !="")
                ucRTControl.Rtf = techPos.Langtext;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TechPosTextAddDlg));
            this.gbBemerkung = new System.Windows.Forms.GroupBox();
            this.ucRTControl = new Textmodul.FenvitoRichTextControl();
            this.gbBemerkung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBemerkung
            // 
            this.gbBemerkung.Controls.Add(this.ucRTControl);
            this.gbBemerkung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBemerkung.Location = new System.Drawing.Point(0, 0);
            this.gbBemerkung.Name = "gbBemerkung";
            this.gbBemerkung.Size = new System.Drawing.Size(777, 335);
            this.gbBemerkung.TabIndex = 1;
            this.gbBemerkung.TabStop = false;
            // 
            // ucRTControl
            // 
            this.ucRTControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRTControl.Location = new System.Drawing.Point(3, 17);
            this.ucRTControl.Name = "ucRTControl";
            this.ucRTControl.Protected = false;
            this.ucRTControl.Size = new System.Drawing.Size(771, 315);
            this.ucRTControl.TabIndex = 0;
            // 
            // TechPosTextAddDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(777, 375);
            this.Controls.Add(this.gbBemerkung);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(783, 400);
            this.Name = "TechPosTextAddDlg";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TechPosTextAddDlg_Closing);
            this.Controls.SetChildIndex(this.gbBemerkung, 0);
            this.gbBemerkung.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Runs only for OK. The position receives the editor's RTF, and with no position the close
		/// is cancelled instead.
		/// </summary>
		private void TechPosTextAddDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( this.DialogResult == DialogResult.OK)
			{
				if( techPos != null) techPos.Langtext = ucRTControl.Rtf;
				else e.Cancel = true;
			}
		}
	}
}
