/*
 * Modal information dialog with a fixed border, centred on its parent, whose single OK button
 * serves as both accept and cancel button; it shows module, mask, submask, variant, number and
 * date values through public labels and a read-only text box that code outside the class fills.
 * The parameterless constructor shrinks the form, while the string overload shows the option row
 * instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// FormInformation 
	/// </summary>
	public class Info : System.Windows.Forms.Form
	{
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		public FenvitoLabel lbModul;
		public FenvitoLabel lbMaske;
		public FenvitoLabel lbSubmaske;
		public FenvitoLabel lbVariante;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private FenvitoLabel label5;
		private FenvitoLabel label6;
		public FenvitoLabel lbDatum;
		public FenvitoLabel lbParameter;
		public FenvitoLabel lbParam;
		public FenvitoLabel lbOption;
		public System.Windows.Forms.TextBox tbNummer;
		private System.ComponentModel.Container components = null;

		public Info()
		{
			//
			// Erforderlich für Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			// The outer size includes border and caption, so the visible area ends up smaller than
			// the designer's client size of 480 by 186.
			this.Size = new Size(486,185);
			// Aligns the number box with the Nummer caption, three pixels below its top (48 + 3 =
			// 51 instead of 49).
			tbNummer.Location = new Point(tbNummer.Location.X, label5.Location.Y+3);
		}
		public Info(string Option)
		{
			//
			// Erforderlich für Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			// Codes arrive separated by '|', e.g. 'A|B' becomes 'FormCodes: A | B'; Option must
			// not be null.
			this.lbOption.Text = "FormCodes: " + Option.Replace("|",  " | ");
			this.lbOption.Visible = true;
			tbNummer.Location = new Point(tbNummer.Location.X, label5.Location.Y+3);
		}


		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Info));
            this.label1 = new FenvitoLabel();
            this.label2 = new FenvitoLabel();
            this.label3 = new FenvitoLabel();
            this.label4 = new FenvitoLabel();
            this.lbModul = new FenvitoLabel();
            this.lbMaske = new FenvitoLabel();
            this.lbSubmaske = new FenvitoLabel();
            this.lbVariante = new FenvitoLabel();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbNummer = new System.Windows.Forms.TextBox();
            this.lbOption = new FenvitoLabel();
            this.lbParameter = new FenvitoLabel();
            this.lbParam = new FenvitoLabel();
            this.lbDatum = new FenvitoLabel();
            this.label6 = new FenvitoLabel();
            this.label5 = new FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Modul:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Maske:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(96, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Submaske:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(208, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 3;
            this.label4.Text = "Variante:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbModul
            // 
            this.lbModul.Location = new System.Drawing.Point(56, 20);
            this.lbModul.Name = "lbModul";
            this.lbModul.Size = new System.Drawing.Size(400, 17);
            this.lbModul.TabIndex = 4;
            this.lbModul.Text = "-";
            this.lbModul.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMaske
            // 
            this.lbMaske.Location = new System.Drawing.Point(56, 48);
            this.lbMaske.Name = "lbMaske";
            this.lbMaske.Size = new System.Drawing.Size(32, 16);
            this.lbMaske.TabIndex = 5;
            this.lbMaske.Text = "0";
            this.lbMaske.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSubmaske
            // 
            this.lbSubmaske.Location = new System.Drawing.Point(168, 48);
            this.lbSubmaske.Name = "lbSubmaske";
            this.lbSubmaske.Size = new System.Drawing.Size(32, 16);
            this.lbSubmaske.TabIndex = 6;
            this.lbSubmaske.Text = "0";
            this.lbSubmaske.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbVariante
            // 
            this.lbVariante.Location = new System.Drawing.Point(266, 48);
            this.lbVariante.Name = "lbVariante";
            this.lbVariante.Size = new System.Drawing.Size(40, 16);
            this.lbVariante.TabIndex = 7;
            this.lbVariante.Text = "0";
            this.lbVariante.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(203, 150);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 24);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.lbOption);
            this.groupBox1.Controls.Add(this.lbParameter);
            this.groupBox1.Controls.Add(this.lbParam);
            this.groupBox1.Controls.Add(this.lbDatum);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lbMaske);
            this.groupBox1.Controls.Add(this.lbSubmaske);
            this.groupBox1.Controls.Add(this.lbVariante);
            this.groupBox1.Controls.Add(this.lbModul);
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 138);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Control;
            this.tbNummer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbNummer.Location = new System.Drawing.Point(376, 49);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.ReadOnly = true;
            this.tbNummer.Size = new System.Drawing.Size(82, 14);
            this.tbNummer.TabIndex = 15;
            this.tbNummer.Text = "0";
            this.tbNummer.WordWrap = false;
            // 
            // lbOption
            // 
            this.lbOption.Location = new System.Drawing.Point(8, 104);
            this.lbOption.Name = "lbOption";
            this.lbOption.Size = new System.Drawing.Size(448, 17);
            this.lbOption.TabIndex = 14;
            this.lbOption.Text = "<Formcode>";
            this.lbOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbOption.Visible = false;
            // 
            // lbParameter
            // 
            this.lbParameter.Location = new System.Drawing.Point(280, 76);
            this.lbParameter.Name = "lbParameter";
            this.lbParameter.Size = new System.Drawing.Size(176, 16);
            this.lbParameter.TabIndex = 13;
            this.lbParameter.Text = "0";
            this.lbParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbParameter.Visible = false;
            // 
            // lbParam
            // 
            this.lbParam.Location = new System.Drawing.Point(208, 76);
            this.lbParam.Name = "lbParam";
            this.lbParam.Size = new System.Drawing.Size(72, 16);
            this.lbParam.TabIndex = 12;
            this.lbParam.Text = "Parameter:";
            this.lbParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbParam.Visible = false;
            // 
            // lbDatum
            // 
            this.lbDatum.Location = new System.Drawing.Point(56, 76);
            this.lbDatum.Name = "lbDatum";
            this.lbDatum.Size = new System.Drawing.Size(152, 16);
            this.lbDatum.TabIndex = 11;
            this.lbDatum.Text = "0";
            this.lbDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 10;
            this.label6.Text = "Datum:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(312, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "Nummer:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Info
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(480, 186);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Info";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Formularinformation";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
