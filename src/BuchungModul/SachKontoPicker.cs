/*
 * Picks a general-ledger account. The number box, the search dialog and validation all end in the
 * Konto setter, which checks the account, stores it, raises the selection change and then fills
 * the number and description boxes. KontoID and DatensatzID translate between that account and a
 * plain ID, with -1 meaning no account.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using FiBuModul;
using Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for SachKontoPicker.
	/// </summary>
	public class SachKontoPicker : WindowsControlLibrary.BasePicker
	{
		private IKontoInterface konto;
		private bool isProtected;
		private bool textBoxVisible = false; 
		private KontoFunktion kontoFunktion = KontoFunktion.Normal;

		public SachKontoPicker() : base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		

		/// <summary>
		/// A collective account is refused before it is stored or reported as a change, so the
		/// picker keeps its previous account.
		/// </summary>
		public new IKontoInterface Konto
		{
			get
			{
				return konto;	
			}
			set
			{
				// A picker whose own Funktion is Sammelkonto accepts collective accounts. Any
				// other picker throws here, before konto or the text boxes change.
				if (value != null && Funktion != KontoFunktion.Sammelkonto && value.Funktion == KontoFunktion.Sammelkonto)
					throw new WindowsControlLibrary.FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
				konto = value;
				// Listeners run before the boxes below are refilled, so during OnAuswahlGeändert
				// the boxes still show the previous account.
				this.OnAuswahlGeändert();
				if (value != null)
				{
					tbNummer.Text = value.KontoNr.ToString();
					tbBezeichnung.Text = value.Bezeichnung; 
				}
				else
				{
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		/// <summary>
		/// -1 is the no-account marker in both directions. Any other value builds a new SachKonto
		/// from User and the ID, so the Sammelkonto check in Konto still applies.
		/// </summary>
		public int KontoID { 
			get 
			{ 
				if (this.Konto != null)
					return this.Konto.ID; 
				else 
					return -1; 
			} 
			set 
			{
				if (value == -1)
					this.Konto = null;
				else 
					this.Konto = new SachKonto(User, value);
			} 
		}

		/// <summary>The account's ID as the windows read and set it (KontoID; 0 or less sets no account).</summary>
		public override int DatensatzID
		{
			get { return KontoID; }
			set { KontoID = DatensatzToolkit.IsValidID(value) ? value : -1; }
		}

		public KontoFunktion Funktion
		{
			get { return kontoFunktion; }
			set { kontoFunktion = value; }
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
				buSuchen.Enabled = !isProtected;
				tbNummer.Protected = isProtected;
				base.TabStop = !isProtected;
			}
		}

		private void InitializeComponent()
		{
			this.Name = "SachKontoPicker";
			this.Size = new System.Drawing.Size(86, 20);
			this.tbNummer.Size = new System.Drawing.Size(69, 21);
			this.buSuchen.Size = new System.Drawing.Size(17, 20);
		}

		protected override bool Suchen()
		{
			// The search form opens prefilled with the typed number. On OK the chosen account is
			// rebuilt through KontoFactory by its number, and OK with no selection clears the
			// picker but still returns true.
			using (SachKontoFormular ucFrm = new SachKontoFormular(User, true, tbNummer.Text))
			{
				if (ucFrm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (ucFrm.AusgewähltesSachKonto != null)
						Konto = FiBuModul.KontoFactory.CreateKonto(User, ucFrm.AusgewähltesSachKonto.KontoNr, WindowsControlLibrary.KontoArt.Sachkonto);
					else
						Konto = null;

					return true;
				}
				else
					return false;
			}
		}

		private void tbCode_GotFocus(object sender, System.EventArgs e)
		{
			tbNummer.Focus();
		}

		public bool TextBoxVisible
		{
			get
			{
				// The getter only ever hides the description box, and only when the flag is false.
				// The setter stores the flag without touching the box.
				if (!textBoxVisible)
				{
					tbBezeichnung.Visible = textBoxVisible;
				}

				return textBoxVisible;
			}
			set
			{
				textBoxVisible = value;
			}

		}

		protected override void PickerValidating()
		{
			// Empty text clears the account. Otherwise int.Parse throws on non-numeric text, and a
			// collective account is refused by the Konto setter.
			if (tbNummer.Text != "")
				Konto = KontoFactory.CreateKonto(User, int.Parse(tbNummer.Text), KontoArt.Sachkonto);
			else
				Konto = null;
		}

		protected override bool ProcessCmdKey(ref Message msg,	Keys keyData)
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
