/*
 * A user control that shows a red notification label and two buttons inside a group box, and
 * passes each button's click on to a public handler field. Derived dialogs reach the buttons
 * through protected properties, and callers set the message through Notification.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Terminal.BaseForm
{
	public class TerminalDialog : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These are plain delegate fields, not events, so any caller can replace or invoke them;
		/// both are invoked with this control as sender and null EventArgs.
		/// </summary>
		public EventHandler OnAbbrechenClick;
		public EventHandler OnOKClick;

		private WindowsControlLibrary.FenvitoLabel laNotification;
		protected System.Windows.Forms.Button OkButton
		{
			get{ return buOK; }
		}
		protected System.Windows.Forms.Button AbbrechenButton
		{
			get{ return buAbbrechen; }
		}

		public string Notification
		{
			get{ return laNotification.Text; }
			set{ laNotification.Text = value; }
		}

		public TerminalDialog()
		{
			InitializeComponent();
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The null check skips the call when no handler is assigned; handlers must not read e,
			// since it is always null.
			if (OnAbbrechenClick != null)
				OnAbbrechenClick(this, null);
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (OnOKClick != null)
				OnOKClick(this, null);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laNotification = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buOK.Location = new System.Drawing.Point(8, 110);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(128, 50);
			this.buOK.TabIndex = 200;
			this.buOK.Text = "Melden";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAbbrechen.Location = new System.Drawing.Point(152, 110);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(128, 50);
			this.buAbbrechen.TabIndex = 201;
			this.buAbbrechen.Text = "Nächster";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laNotification);
			this.groupBox1.Controls.Add(this.buOK);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Location = new System.Drawing.Point(576, 512);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 168);
			this.groupBox1.TabIndex = 202;
			this.groupBox1.TabStop = false;
			// 
			// laNotification
			// 
			this.laNotification.ForeColor = System.Drawing.Color.Red;
			this.laNotification.Location = new System.Drawing.Point(8, 18);
			this.laNotification.Name = "laNotification";
			this.laNotification.Size = new System.Drawing.Size(272, 90);
			this.laNotification.TabIndex = 202;
			this.laNotification.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TerminalDialog
			// 
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "TerminalDialog";
			this.Size = new System.Drawing.Size(872, 680);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
