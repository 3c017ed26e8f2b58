/*
 * Provides a picker control for choosing a cash book, either by typing its number or through a
 * search dialog, and shows the book's number, name, opening balance and closing balance. Every
 * route ends in the Kassenbuch setter: direct assignment, KassenbuchID, validation of the typed
 * number and the search dialog. That setter fills the child fields and then raises
 * OnAuswahlGeändert. On validation the book for the typed number is loaded; if that fails, the
 * selection is cleared and, depending on KassenbuchValidieren, the error is rethrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace BuchungModul
{
	/// <summary>
	/// Auswahl eines Kassenbuchs
	/// </summary>
	public class KassenbuchPicker : BasePicker
	{
		/// <summary>
		/// Currently selected cash book; null means nothing is selected, and KassenbuchID then
		/// reports -1.
		/// </summary>
		private Kassenbuch					kassenbuch;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.DecimalTextBox tbEndbestand;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.DecimalTextBox tbAnfangsbestand;
		private bool						isProtected;
		/// <summary>
		/// When true, a failed lookup in PickerValidating is rethrown after the selection has been
		/// cleared; when false, the failure only clears the selection.
		/// </summary>
		private bool						kassenbuchValidieren = true;

		public KassenbuchPicker() : base(true)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEndbestand = new WindowsControlLibrary.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnfangsbestand = new WindowsControlLibrary.DecimalTextBox();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Name = "tbNummer";
			// 
			// buSuchen
			// 
			this.buSuchen.Dock = System.Windows.Forms.DockStyle.None;
			this.buSuchen.Location = new System.Drawing.Point(48, 0);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(17, 20);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
			this.tbBezeichnung.Location = new System.Drawing.Point(64, 0);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(384, 21);
			// 
			// label12
			// 
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(248, 30);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 21);
			this.label12.TabIndex = 14;
			this.label12.Text = "Endbestand";
			// 
			// tbEndbestand
			// 
			this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndbestand.Format = "n2";
			this.tbEndbestand.Location = new System.Drawing.Point(328, 30);
			this.tbEndbestand.MaxLength = 19;
			this.tbEndbestand.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbEndbestand.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbEndbestand.Name = "tbEndbestand";
			this.tbEndbestand.Protected = false;
			this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
			this.tbEndbestand.TabForwardHandling = true;
			this.tbEndbestand.TabIndex = 15;
			this.tbEndbestand.Text = "0,00";
			this.tbEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbEndbestand.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 30);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 21);
			this.label9.TabIndex = 12;
			this.label9.Text = "Anfangsbestand";
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Format = "n2";
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 30);
			this.tbAnfangsbestand.MaxLength = 19;
			this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbAnfangsbestand.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Protected = false;
			this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
			this.tbAnfangsbestand.TabForwardHandling = true;
			this.tbAnfangsbestand.TabIndex = 13;
			this.tbAnfangsbestand.Text = "0,00";
			this.tbAnfangsbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAnfangsbestand.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// KassenbuchPicker
			// 
			this.Controls.Add(this.label12);
			this.Controls.Add(this.tbEndbestand);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.tbAnfangsbestand);
			this.Name = "KassenbuchPicker";
			this.Size = new System.Drawing.Size(448, 64);
			this.Controls.SetChildIndex(this.tbAnfangsbestand, 0);
			this.Controls.SetChildIndex(this.label9, 0);
			this.Controls.SetChildIndex(this.tbEndbestand, 0);
			this.Controls.SetChildIndex(this.label12, 0);
			this.Controls.SetChildIndex(this.tbNummer, 0);
			this.Controls.SetChildIndex(this.buSuchen, 0);
			this.Controls.SetChildIndex(this.tbBezeichnung, 0);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Das aktuell angezeigte Kassenbuch
		/// </summary>

		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kassenbuch Kassenbuch
		{
			get { return kassenbuch; }
			set
			{
				// The field is assigned before the controls are filled, so handlers of
				// OnAuswahlGeändert already read the new book through the getter.
				kassenbuch = value;
				if(value						!= null)
				{
					this.tbNummer.Text			= value.Nummer.ToString();
					this.tbBezeichnung.Text		= value.Bezeichnung;
					this.tbAnfangsbestand.Value  = value.Anfangsbestand;
					this.tbEndbestand.Value      = value.Endbestand;
				}
				else
				{
					this.tbNummer.Text = Fenvito.Globalization.Sprachtools.Translate("");
					this.tbBezeichnung.Text = Fenvito.Globalization.Sprachtools.Translate("");
					this.tbAnfangsbestand.Value = 0;
					this.tbEndbestand.Value = 0;
				}
				// Raised on every assignment, including null and reassigning the same book.
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Die ID des aktuell angezeigten Kassenbuchs
		/// </summary>
		/// <remarks>Für die Datenbindung
		/// Wert -1 wenn kein Kassenbuch gewählt ist</remarks>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KassenbuchID
		{
			get			
			{
				if(kassenbuch					!= null)
					return kassenbuch.ID;
				else
					return -1;
			}
			set			
			{
				// Any value other than -1 builds the book from User and the ID. Both paths go
				// through the Kassenbuch setter, so the same refresh and change notification
				// apply.
				Kassenbuch k					= null;
				if(value						!= -1)
					k							= new Kassenbuch(User, value);
				this.Kassenbuch					= k;
			}
		}

		public override bool Protected
		{
			get { return isProtected; }
			set 
			{
				isProtected = value;

				// Only the number field and the search button follow isProtected. The balance
				// fields and the name field below are always read-only, so a book can only be
				// chosen here, never edited.
				this.TabStop = !isProtected;
				this.buSuchen.Enabled = !isProtected;
				
				this.tbAnfangsbestand.Protected = true;
				this.tbEndbestand.Protected = true;
				this.tbBezeichnung.Protected = true;
				this.tbNummer.Protected = isProtected;
			}
		}

		protected override void PickerValidating()
		{
			try
			{
				// An empty number clears the selection. Other text goes to int.Parse, so
				// non-numeric input such as "abc" throws and ends up in the catch below.
				if(tbNummer.Text				== "")
					Kassenbuch					= null;
				else
				{
					int nummer					= int.Parse(tbNummer.Text);
					Kassenbuch					= Kassenbuch.KassenbuchLaden(User, nummer);
				}
			}
			catch (System.Exception)
			{
				Kassenbuch = null;

				if (kassenbuchValidieren == true)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gibt an ob ein ungültiger Wert eine exception wirft
		/// </summary>
		public bool KassenbuchValidieren { get { return kassenbuchValidieren; } set { kassenbuchValidieren = value; } }

		protected override bool Suchen()
		{
			using (KassenbuchFormular	kbFormular = new KassenbuchFormular(User, true))
			{

			// Returns true whenever the dialog is confirmed, even when taking over the chosen book
			// raised InvalidOperationException, which is only passed on as a notification.
			if (kbFormular.ShowDialog() 	== DialogResult.OK)
			{
				try
				{
					Kassenbuch				= kbFormular.GewählteKassenbuch;
				}
				catch(System.InvalidOperationException exc)
				{
					FenvitoEvents.Notification(exc);
				}
				return true;
			}
			return false;
			}
		}

		public void KassenbuchSuchen()
		{
			// The boolean result of the search is discarded.
			Suchen();
		}
	}
}
