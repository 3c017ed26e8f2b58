namespace BelegeModul.Kasse
{
	partial class KassensitzungEröffnenDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoTextBox tbKassierer;
        private WindowsControlLibrary.FenvitoTextBox tbStart;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoCheckBox cbBonDruckerVerwenden;
        private System.Windows.Forms.GroupBox groupBox1;

		private WindowsControlLibrary.FenvitoButton buVorlagebeleg;
		private WindowsControlLibrary.FenvitoTextBox tbSitzung;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoLabel label4;
		private BuchungModul.KassenbuchPicker ucKassenbuch;
		private WindowsControlLibrary.DecimalTextBox tbAnfangsbestand;
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKassierer = new WindowsControlLibrary.FenvitoTextBox();
			this.tbStart = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.cbBonDruckerVerwenden = new WindowsControlLibrary.FenvitoCheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSitzung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbAnfangsbestand = new WindowsControlLibrary.DecimalTextBox();
			this.ucKassenbuch = new BuchungModul.KassenbuchPicker();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.buVorlagebeleg = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 1001;
			this.label1.Text = "Kassierer";
			// 
			// tbKassierer
			// 
			this.tbKassierer.BackColor = System.Drawing.Color.Beige;
			this.tbKassierer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassierer.Location = new System.Drawing.Point(104, 96);
			this.tbKassierer.Name = "tbKassierer";
			this.tbKassierer.Protected = true;
			this.tbKassierer.ReadOnly = true;
			this.tbKassierer.Size = new System.Drawing.Size(224, 21);
			this.tbKassierer.TabIndex = 1002;
			this.tbKassierer.TabStop = false;
			this.tbKassierer.Text = "Erika Beispiel";
			// 
			// tbStart
			// 
			this.tbStart.BackColor = System.Drawing.Color.Beige;
			this.tbStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStart.Location = new System.Drawing.Point(104, 128);
			this.tbStart.Name = "tbStart";
			this.tbStart.Protected = true;
			this.tbStart.ReadOnly = true;
			this.tbStart.Size = new System.Drawing.Size(112, 21);
			this.tbStart.TabIndex = 1002;
			this.tbStart.TabStop = false;
			this.tbStart.Text = "1.1.2006, 09:00";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 1001;
			this.label2.Text = "Sitzungsstart";
			// 
			// cbBonDruckerVerwenden
			// 
			this.cbBonDruckerVerwenden.Location = new System.Drawing.Point(232, 128);
			this.cbBonDruckerVerwenden.Name = "cbBonDruckerVerwenden";
			this.cbBonDruckerVerwenden.Size = new System.Drawing.Size(192, 24);
			this.cbBonDruckerVerwenden.TabIndex = 1003;
			this.cbBonDruckerVerwenden.Text = "BON-Drucker verwenden";
			this.cbBonDruckerVerwenden.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSitzung);
			this.groupBox1.Controls.Add(this.tbAnfangsbestand);
			this.groupBox1.Controls.Add(this.ucKassenbuch);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbKassierer);
			this.groupBox1.Controls.Add(this.cbBonDruckerVerwenden);
			this.groupBox1.Controls.Add(this.tbStart);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.buVorlagebeleg);
			this.groupBox1.Controls.Add(this.fenvitoLabel1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(482, 317);
			this.groupBox1.TabIndex = 1006;
			this.groupBox1.TabStop = false;
			// 
			// tbSitzung
			// 
			this.tbSitzung.BackColor = System.Drawing.Color.Beige;
			this.tbSitzung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzung.Location = new System.Drawing.Point(104, 64);
			this.tbSitzung.Name = "tbSitzung";
			this.tbSitzung.Protected = true;
			this.tbSitzung.ReadOnly = true;
			this.tbSitzung.Size = new System.Drawing.Size(224, 21);
			this.tbSitzung.TabIndex = 1017;
			this.tbSitzung.TabStop = false;
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.Color.Beige;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 192);
			this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
																		   1316134902,
																		   2328,
																		   0,
																		   65536});
			this.tbAnfangsbestand.MinValue = new decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Protected = true;
			this.tbAnfangsbestand.ReadOnly = true;
			this.tbAnfangsbestand.Size = new System.Drawing.Size(112, 21);
			this.tbAnfangsbestand.TabIndex = 1016;
			this.tbAnfangsbestand.TabStop = false;
			this.tbAnfangsbestand.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// ucKassenbuch
			// 
			this.ucKassenbuch.AllowEmpty = false;
			this.ucKassenbuch.KassenbuchValidieren = true;
			this.ucKassenbuch.Location = new System.Drawing.Point(104, 32);
			this.ucKassenbuch.Name = "ucKassenbuch";
			this.ucKassenbuch.Size = new System.Drawing.Size(224, 24);
			this.ucKassenbuch.TabIndex = 1015;
			this.ucKassenbuch.AuswahlGeändert += new System.EventHandler(this.ucKassenbuch_AuswahlGeändert);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(216, 192);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(16, 25);
			this.label10.TabIndex = 1014;
			this.label10.Text = "€";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 192);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 23);
			this.label9.TabIndex = 1012;
			this.label9.Text = "Kasseninhalt";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 232);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(344, 56);
			this.label3.TabIndex = 1004;
			this.label3.Text = "Klicken Sie auf OK, um eine neue Kassensitzung zu eröffnen bzw. eine vorhandene " +
				"Kassensitzung weiterzuführen oder auf Abbrechen, um den Vorgang abzubrechen.";
			// 
			// buVorlagebeleg
			// 
			this.buVorlagebeleg.Location = new System.Drawing.Point(104, 160);
			this.buVorlagebeleg.Name = "buVorlagebeleg";
			this.buVorlagebeleg.ProtectedSperre = true;
			this.buVorlagebeleg.Size = new System.Drawing.Size(160, 23);
			this.buVorlagebeleg.TabIndex = 1007;
			this.buVorlagebeleg.Text = "Vorlagebeleg bearbeiten..";
			this.toolTip.SetToolTip(this.buVorlagebeleg, "Leertaste drücken, um den Button zu aktivieren");
			this.buVorlagebeleg.Click += new System.EventHandler(this.buVorlagebeleg_Click);
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Location = new System.Drawing.Point(16, 64);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(80, 23);
			this.fenvitoLabel1.TabIndex = 1001;
			this.fenvitoLabel1.Text = "Sitzung";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 1001;
			this.label4.Text = "Kasse";
			// 
			// KassensitzungEröffnenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(482, 357);
			this.Controls.Add(this.groupBox1);
			this.Name = "KassensitzungEröffnenDlg";
			this.Text = "Kassensitzung eröffnen";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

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
	}
}
