/*
 * Picks an account of any kind. A combo box for the account kind sits in front of the number box,
 * and its selection decides which search dialog opens and which kind KontoFactory builds during
 * validation. Every path ends in the Konto setter, which checks the account, stores it, raises the
 * selection change and then syncs the number box and the combo box. SetKontoArt fills the combo
 * box and needs a User, and NurPersonKonto only affects items already present. F11 opens the
 * postings of the typed number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;

using Fenvito.Globalization;

using Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for KontoPicker.
	/// </summary>
	public class KontoPicker : WindowsControlLibrary.BasePicker
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public WindowsControlLibrary.FenvitoComboBox cobKontoKennz;

		private IKontoInterface konto;
		private bool nurPersonKonto;
		private bool showComboBox = false;
		private bool isProtected = false;
		private bool isvisible = true;

		public KontoPicker( ) : base(true)
		{
			InitializeComponent();
			// Together with the TextChanged subscription in InitializeComponent, a combo change
			// can raise OnContentChanged twice.
			cobKontoKennz.SelectedIndexChanged +=new EventHandler(OnContentChanged_);
		}

		private void InitializeComponent()
		{
			this.cobKontoKennz = new FenvitoComboBox();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Dock = System.Windows.Forms.DockStyle.None;
			this.tbNummer.Location = new System.Drawing.Point(32, 0);
			this.tbNummer.Size = new System.Drawing.Size(70, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// buSuchen
			// 
			this.buSuchen.Dock = System.Windows.Forms.DockStyle.None;
			this.buSuchen.Location = new System.Drawing.Point(103, 0);
			this.buSuchen.Size = new System.Drawing.Size(17, 20);
			this.buSuchen.TabIndex = 89;

			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Location = new System.Drawing.Point(0, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(232, 21);
			// 
			// cobKontoKennz
			// 
			this.cobKontoKennz.BackColor = System.Drawing.SystemColors.Window;
			this.cobKontoKennz.CausesValidation = false;
			this.cobKontoKennz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKontoKennz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobKontoKennz.Location = new System.Drawing.Point(0, 0);
			this.cobKontoKennz.Name = "cobKontoKennz";
			this.cobKontoKennz.Size = new System.Drawing.Size(32, 23);
			this.cobKontoKennz.TabIndex = 0;
			this.cobKontoKennz.TextChanged += new System.EventHandler(this.OnContentChanged_);
			// 
			// KontoPicker
			// 
			this.BezeichnungVisible = false;
			this.Controls.Add(this.cobKontoKennz);
			this.Name = "KontoPicker";
			this.Size = new System.Drawing.Size(120, 23);
			this.Controls.SetChildIndex(this.cobKontoKennz, 0);
			this.Controls.SetChildIndex(this.tbNummer, 0);
			this.Controls.SetChildIndex(this.buSuchen, 0);
			this.Controls.SetChildIndex(this.tbBezeichnung, 0);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected void OnContentChanged_(object sender, System.EventArgs e)
		{
			base.OnContentChanged(sender, e);
		}
		/// <summary>
		/// Lower-case alias that reads and writes the base User.
		/// </summary>
		public new Benutzerverwaltung.User user
		{
			get { return base.User; }
			set { base.User = value; }
		}
		
		public override int DatensatzID
		{
			get
			{
				return DatensatzToolkit.GetNullSafeID(Konto);
			}
			set
			{
				// Valid IDs are turned into an account with the ID-based factory overload, always
				// as Sachkonto. Invalid ones clear the picker.
				Konto = DatensatzToolkit.IsValidID(value) ? KontoFactory.CreateKonto(value, KontoArt.Sachkonto) : null;
			}
		}
		
		public new IKontoInterface Konto
		{
			get
			{
				return konto;	
			}

			set
			{
				// Rejects general-ledger account number 0 and accounts that belong to the
				// default business partner before the account is stored or reported as a change.
				if (value != null && ((value.KontoArt == KontoArt.Sachkonto && value.KontoNr == 0) || GeschäftspartnerModul.Geschäftspartner.IsDefaultGeschäftspartner(value.KundenID)))
					throw new InvalidOperationException(Fenvito.Globalization.Sprachtools.Translate("Das Null-Konto darf nicht verwendet werden"));
				konto = value;
				// Listeners are notified before the number box and combo box are updated, so at
				// that point they still show the previous account.
				this.OnAuswahlGeändert();
				if (konto != null)
				{
					tbNummer.Text = konto.KontoNr.ToString();
					cobKontoKennz.SelectedItem = konto.KontoArt;
				}
				else
				{
					tbNummer.Text = Fenvito.Globalization.Sprachtools.Translate("");
					cobKontoKennz.SelectedIndex = -1;
				}
			}

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		public override bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				tbNummer.Protected = isProtected;
				cobKontoKennz.Protected = isProtected;
				base.buSuchen.Enabled = !isProtected;
				base.TabStop = !isProtected;
			}
		}
		
		public bool Sichtbar
		{
			get
			{
				return isvisible;
			}
			// Only Enabled follows the flag; visibility is not changed.
			set
			{
				isvisible = value;
				this.Enabled = value;
			}
		}
		public bool ShowComboBox
		{
			get{return showComboBox;}
			set 
			{
				// Hiding the combo box shifts the number box to 0 and the button to 70. Showing it
				// again does not move them back to 32 and 103.
				showComboBox = value;
				cobKontoKennz.Visible = showComboBox;
				if (!showComboBox)
				{
					this.tbNummer.Location = new Point(0,0);
					this.buSuchen.Location = new Point(70,0);
				}
			}
		}
		
		protected override bool Suchen()
		{
			try
			{
				// Customer, supplier and general-ledger kinds each open their own search form and
				// rebuild the chosen account through KontoFactory by its number. With no kind or
				// another kind selected, the general search dialog is used and its account is
				// taken as is.
				if (cobKontoKennz.SelectedItem == WindowsControlLibrary.KontoArt.Kunde)
				{
					using(KundenModul.KundenFormular kundenSuch = new KundenModul.KundenFormular(true, this.tbNummer.Text))
					{
						if (kundenSuch.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							if (kundenSuch.AusgewählterKunde != null)
							{
								Konto = FiBuModul.KontoFactory.CreateKonto( User, kundenSuch.AusgewählterKunde.Nummer, WindowsControlLibrary.KontoArt.Kunde);
							}
							else
							{
								Konto = null;
							}
							return true;
						}
					}
				}		
				else if (cobKontoKennz.SelectedItem == WindowsControlLibrary.KontoArt.Lieferant)
				{
					using(LieferantenModul.LieferantenFormular liefSuch = new LieferantenModul.LieferantenFormular(WindowsControlLibrary.LieferantenTyp.Lieferant, true, this.tbNummer.Text))
					{
						if (liefSuch.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							if (liefSuch.AusgewählterLieferant != null)
							{
								Konto = FiBuModul.KontoFactory.CreateKonto( User, liefSuch.AusgewählterLieferant.Nummer, WindowsControlLibrary.KontoArt.Lieferant);
							}
							else
							{
								Konto = null;
							}
							return true;
						}
					}
				}
				else if (cobKontoKennz.SelectedItem == WindowsControlLibrary.KontoArt.Sachkonto)
				{
					using(SachKontoFormular sachSuch = new SachKontoFormular(User, true, this.tbNummer.Text))
					{
						if (sachSuch.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							if (sachSuch.AusgewähltesSachKonto != null)
							{
								Konto = FiBuModul.KontoFactory.CreateKonto( User, sachSuch.AusgewähltesSachKonto.KontoNr, WindowsControlLibrary.KontoArt.Sachkonto);
							}
							else
							{
								Konto = null;
							}
							
							return true;
						}
					}
				}
				else
				{
					using(KontoSuchDialog kontoSuchDialog = new KontoSuchDialog(User, KontoArt.Kein, tbNummer.Text,NurPersonKonto,false))
					{
						if (kontoSuchDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							Konto = kontoSuchDialog.Konto;
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including an account refused by the Konto setter, is shown on the
				// error provider, and the method returns false, as it does on Cancel.
				error.SetError(this, ex.Message);
			}
			
			return false;
							
		}

		protected override void PickerValidating()
		{
			// With no kind selected, typed text moves focus to the combo and clears the account,
			// while empty text leaves the account untouched. With a kind selected but empty text,
			// the account is cleared.
			if (cobKontoKennz.SelectedIndex == -1)
			{
				if (tbNummer.Text != "")
				{
					cobKontoKennz.Focus();
					Konto = null;
				}
			}
			else if (tbNummer.Text != "")
			{
				try
				{
					// The combo index is passed to KontoArt.GetByID as the kind's ID. An
					// out-of-range index is rethrown with a prompt to choose the kind.
					Konto = KontoFactory.CreateKonto(User, int.Parse(tbNummer.Text), WindowsControlLibrary.KontoArt.GetByID(cobKontoKennz.SelectedIndex));
				}
				catch(IndexOutOfRangeException)
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Wählen Sie bitte das Kontokennzeichen aus"));
				}
			}
			else
			{
				Konto = null;
			}
		}
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)] 
		public bool NurPersonKonto
		{
			get{return this.nurPersonKonto;}
			set
			{
				nurPersonKonto = value;
				// The first item is replaced with an empty string, so this must run after
				// SetKontoArt has filled the list.
				if (nurPersonKonto && cobKontoKennz.Items.Count > 0)
					cobKontoKennz.Items[0] = "";
			}
		}
		public void SetKontoArt()
		{
			// AddRange appends, so each further call adds the kinds again.
			if (User != null)
				cobKontoKennz.Items.AddRange(KontoArt.GetValues());
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if ( keyData == Keys.F11 )
			{
				KontenblattAnzeigen();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void KontenblattAnzeigen()
		{
			using (FiBuModul.KontenBuchungenDialog dialog = new FiBuModul.KontenBuchungenDialog(User, this.tbNummer.Text))
			{
				dialog.ShowDialog();
			}
		}
	}
}
