/*
 * Shows a one-line information strip for a TechnologiePosition: machine and labour costs from the
 * position's Arbeitsgang.Kostenobjekt, followed by its remark as read-only rich text. DisplayData
 * first wipes all displayed text through the recursive ClearContent and then fills the labels for
 * a non-null position. A null position leaves the strip empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PPS.Data;
using WindowsControlLibrary;
using System.ComponentModel;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	public class TechPosDetailInfoPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoLabel lb1;
		private WindowsControlLibrary.FenvitoRichTextBox riBemerkung;
		private WindowsControlLibrary.FenvitoLabel laBemerkung;
		private TechnologiePosition pos;
		private string format="";

		public TechPosDetailInfoPanel()
		{
			InitializeComponent();
			// The number of decimals comes from the installation settings; a setting of 2 gives
			// "n2", so 1234.5 is shown as 1,234.50 with the current culture's separators.
			format="n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
		}

		public TechPosDetailInfoPanel(TechnologiePosition pos) : this()
		{
			this.pos=pos;
			// Only clears the fields; values appear once DisplayData is called.
			this.ClearContent(groupBox1);
		}


		public void ClearContent(Control container)
		{
			foreach (Control ctrl in container.Controls)
			{
				// RichTextBox derives from TextBoxBase rather than TextBox, hence its own check.
				// The label named laBemerkung keeps its caption, lb1 is cleared, and every other
				// control is searched recursively for nested text controls.
				if(ctrl is ComboBox || ctrl is TextBox || ctrl is RichTextBox || (ctrl is Label && ctrl.Name != "laBemerkung"))
					ctrl.Text="";
				else
					ClearContent(ctrl);
			}
		}
		

		
		
		public void DisplayData(TechnologiePosition pos)
		{
			ClearContent(groupBox1);

			if(pos!=null)
				InitArbeitsgang(pos);
			else
				this.ClearContent(groupBox1);
		}



		//Die folgenden Methoden sind für Anzeige Arbeitsgang
		private void InitArbeitsgang(TechnologiePosition pos)
		{
			if(pos != null)
			{
				// Reads through pos.Arbeitsgang.Kostenobjekt, so a missing Arbeitsgang or
				// Kostenobjekt throws NullReferenceException; both amounts use the same format
				// with a euro sign appended.
				lb1.Text="Maschinenkosten: "+pos.Arbeitsgang.Kostenobjekt.KostenTSMasch.ToString(format)+
					"€       Lohnkosten: "+pos.Arbeitsgang.Kostenobjekt.KostenTSLohn.ToString(format)+"€";
				// The Rtf setter requires valid RTF markup, so plain-text remarks go through
				// Converter.ConvertToRtfIfNot before being assigned.
				riBemerkung.Rtf=Converter.ConvertToRtfIfNot(pos.Bemerkung);
			}
			else
			{
				lb1.Text="";
				riBemerkung.Text="";
			}
		}
		





		#region Vom Komponenten Designer generierter Code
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laBemerkung = new WindowsControlLibrary.FenvitoLabel();
			this.riBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.lb1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.riBemerkung);
			this.groupBox1.Controls.Add(this.laBemerkung);
			this.groupBox1.Controls.Add(this.lb1);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(928, 41);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Information";
			// 
			// laBemerkung
			// 
			this.laBemerkung.Location = new System.Drawing.Point(320, 14);
			this.laBemerkung.Name = "laBemerkung";
			this.laBemerkung.Size = new System.Drawing.Size(84, 19);
			this.laBemerkung.TabIndex = 6;
			this.laBemerkung.Text = "Bemerkung:";
			this.laBemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// riBemerkung
			// 
			this.riBemerkung.AcceptsTab = true;
			this.riBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.riBemerkung.BackColor = System.Drawing.Color.Beige;
			this.riBemerkung.HideSelection = false;
			this.riBemerkung.Location = new System.Drawing.Point(393, 16);
			this.riBemerkung.Name = "riBemerkung";
			this.riBemerkung.Protected = true;
			this.riBemerkung.ProtectedSperre = true;
			this.riBemerkung.ReadOnly = true;
			this.riBemerkung.Size = new System.Drawing.Size(529, 19);
			this.riBemerkung.TabIndex = 5;
			this.riBemerkung.TabStop = false;
			this.riBemerkung.Text = "";
			// 
			// lb1
			// 
			this.lb1.Location = new System.Drawing.Point(6, 14);
			this.lb1.Name = "lb1";
			this.lb1.Size = new System.Drawing.Size(308, 19);
			this.lb1.TabIndex = 3;
			this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TechPosDetailInfoPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "TechPosDetailInfoPanel";
			this.Size = new System.Drawing.Size(928, 45);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


	}
}
