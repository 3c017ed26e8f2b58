/*
 * Dialog for closing a cash receipt. The amount due is passed in and shown read-only, and the
 * cashier types the amount given. Each change to that text recomputes the change field from the
 * two values. Closing with OK is blocked while the amount given does not cover the amount due,
 * with the direction reversed for negative amounts.
 */
namespace BelegeModul.Kasse
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using BuchungModul;

	public class BonAbschließenDialog : FenvitoDialog
	{
		private Kassenblatt sitzung;
		private FenvitoLabel label2;
		private FenvitoLabel label1;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoLabel label6;
		private WindowsControlLibrary.DecimalTextBox tbZuZahlen;
		private WindowsControlLibrary.DecimalTextBox tbGegeben;
		private WindowsControlLibrary.DecimalTextBox tbZurück;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BonAbschließenDialog(Kassenblatt sitzung, decimal zuZahlenderBetrag)
		{
			InitializeComponent();

			this.sitzung = sitzung;

			// This is set after InitializeComponent so it replaces the designer default of zero;
			// the change calculation subtracts this value.
			tbZuZahlen.Value = zuZahlenderBetrag;

			// Enter closes the dialog through the OK button, so it also passes the OnClosing
			// check.
			this.AcceptButton = this.OkButton;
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



		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbZuZahlen = new WindowsControlLibrary.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbGegeben = new WindowsControlLibrary.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbZurück = new WindowsControlLibrary.DecimalTextBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(123, 25);
			this.label2.TabIndex = 0;
			this.label2.Text = "Zu zahlender Betrag";
			// 
			// tbZuZahlen
			// 
			this.tbZuZahlen.BackColor = System.Drawing.Color.Beige;
			this.tbZuZahlen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZuZahlen.Format = "n2";
			this.tbZuZahlen.Location = new System.Drawing.Point(136, 16);
			this.tbZuZahlen.MaxLength = 19;
			this.tbZuZahlen.MaxValue = new Decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbZuZahlen.MinValue = new Decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbZuZahlen.Name = "tbZuZahlen";
			this.tbZuZahlen.Protected = true;
			this.tbZuZahlen.ReadOnly = true;
			this.tbZuZahlen.TabForwardHandling = false;
			this.tbZuZahlen.TabIndex = 1;
			this.tbZuZahlen.TabStop = false;
			this.tbZuZahlen.Text = "0,00";
			this.tbZuZahlen.Value = new Decimal(new int[] {
															  0,
															  0,
															  0,
															  0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(240, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 25);
			this.label1.TabIndex = 2;
			this.label1.Text = "€";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(123, 25);
			this.label3.TabIndex = 3;
			this.label3.Text = "Gegeben";
			// 
			// tbGegeben
			// 
			this.tbGegeben.Format = "n2";
			this.tbGegeben.Location = new System.Drawing.Point(136, 48);
			this.tbGegeben.MaxLength = 19;
			this.tbGegeben.MaxValue = new Decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbGegeben.MinValue = new Decimal(new int[] {
																1316134902,
																2328,
																0,
																-2147418112});
			this.tbGegeben.Name = "tbGegeben";
			this.tbGegeben.TabForwardHandling = false;
			this.tbGegeben.TabIndex = 4;
			this.tbGegeben.Text = "0,00";
			this.tbGegeben.Value = new Decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.tbGegeben.TextChanged += new System.EventHandler(this.tbGegeben_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(240, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(16, 25);
			this.label4.TabIndex = 5;
			this.label4.Text = "€";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(123, 24);
			this.label5.TabIndex = 6;
			this.label5.Text = "Rückgeld";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(240, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 25);
			this.label6.TabIndex = 8;
			this.label6.Text = "€";
			// 
			// tbZurück
			// 
			this.tbZurück.BackColor = System.Drawing.Color.Beige;
			this.tbZurück.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZurück.Format = "n2";
			this.tbZurück.Location = new System.Drawing.Point(136, 80);
			this.tbZurück.MaxLength = 19;
			this.tbZurück.MaxValue = new Decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   65536});
			this.tbZurück.MinValue = new Decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   -2147418112});
			this.tbZurück.Name = "tbZurück";
			this.tbZurück.Protected = true;
			this.tbZurück.ReadOnly = true;
			this.tbZurück.TabForwardHandling = false;
			this.tbZurück.TabIndex = 7;
			this.tbZurück.TabStop = false;
			this.tbZurück.Text = "0,00";
			this.tbZurück.Value = new Decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// BonAbschließenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(274, 175);
			this.Controls.Add(this.tbZuZahlen);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbGegeben);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.tbZurück);
			this.Name = "BonAbschließenDialog";
			this.Text = "Kassenbon abschließen";
			this.Controls.SetChildIndex(this.tbZurück, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.tbGegeben, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.tbZuZahlen, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void tbGegeben_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The raw text is parsed on each keystroke. Half-typed input such as "-" throws
				// FormatException, and the change field keeps its last value; for example due
				// 12.50 and given 20 gives change 7.50.
				decimal gegeben	 = decimal.Parse(tbGegeben.Text);
				tbZurück.Value = gegeben - tbZuZahlen.Value;
			}
			catch (System.FormatException)
			{

			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// Only an OK close is checked; any other result closes without validation.
			if (this.DialogResult == DialogResult.OK)
			{
				if (tbZuZahlen.Value >= 0)
				{
					if (tbGegeben.Value < tbZuZahlen.Value)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// For a negative amount due, such as -5, a given amount of -3 is greater and
					// cancels the close; -5 or lower is accepted.
					if (tbGegeben.Value > tbZuZahlen.Value)
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}
	}
}
