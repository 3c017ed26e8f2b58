/*
 * Shows one rich-text editor in a resizable dialog and passes its RTF content, font presets and
 * protection flag through to that control. When the dialog closes without OK and the text was
 * changed and the dialog is not protected, the user is asked whether to save. The answer either
 * cancels the close or turns into the dialog result. Setting Geschützt keeps the base flag and the
 * editor's Protected flag in step.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using System.Drawing;

namespace Textmodul
{
	/// <summary>
	/// Dialog for editing formatted text.
	/// </summary>
	public class RichTextDialog : FenvitoDialog
	{
		public FenvitoRichTextControl ucRtf;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Reads and writes the editor's Rtf directly; the dialog keeps no text of its own.
		/// </summary>
		public string Rtf
		{
			get{return ucRtf.Rtf;}
			set{ucRtf.Rtf = value;}
		}

		public void FontVorgabe(SchriftartVoreinstellungen voreinstellungen)
		{
			this.ucRtf.FontVorgabe(voreinstellungen);
		}

		public RichTextDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Gives the editor the input focus when the dialog opens.
			this.ActiveControl = ucRtf;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{			
			this.ucRtf = new FenvitoRichTextControl();
			this.SuspendLayout();
			// 
			// ucRtf
			// 
			this.ucRtf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucRtf.Location = new System.Drawing.Point(0, 0);
			this.ucRtf.Name = "ucRtf";
			this.ucRtf.Protected = false;
			this.ucRtf.Size = new System.Drawing.Size(500, 248);
			this.ucRtf.TabIndex = 1;
			// 
			// RichTextDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(500, 287);
			this.Controls.Add(this.ucRtf);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(506, 100);
			this.Name = "RichTextDialog";
			this.Text = "Text";
			this.Controls.SetChildIndex(this.ucRtf, 0);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// The prompt is skipped when closing with OK, when nothing was modified, or when the
			// dialog is protected; those cases close without a question.
			if (this.DialogResult != DialogResult.OK && this.ucRtf.Modified && (!this.Geschützt))
			{
				DialogResult res = MessageBox.Show("Wollen Sie die vorgenommenen Änderungen speichern?".Translate()
												  ,"Speichern".Translate()
												  ,MessageBoxButtons.YesNoCancel
												  ,MessageBoxIcon.Question
												  ,MessageBoxDefaultButton.Button1);
				// Cancel stops the close, so the dialog stays open with its edits.
				if (res == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
				else
				{
					// Yes becomes OK so the caller takes the text as accepted; No becomes Cancel
					// so the changes are dropped.
					if (res == DialogResult.Yes)
						this.DialogResult = DialogResult.OK;
					else
						this.DialogResult = DialogResult.Cancel;
				}
			}
		}

		public override bool Geschützt
		{
			get
			{
				return base.Geschützt;
			}
			set
			{
				base.Geschützt = value;
				// Both flags are set together, so the editor's protection always matches the
				// dialog's.
				this.ucRtf.Protected = value;
			}
		}
	}
}
