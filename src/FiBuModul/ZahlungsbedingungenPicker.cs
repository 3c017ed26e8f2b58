/*
 * Lets the user pick a payment term, either from a search dialog or by typing its code into the
 * number box, which is resolved when the control validates. The selected Zahlungsbedingung is the
 * only state. ZahlungsbedingungID maps it to and from an ID, with 0 meaning no selection. Every
 * assignment raises the selection event and refreshes both text boxes.
 */
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using Benutzerverwaltung;

using Fenvito.Globalization;

namespace FiBuModul
{
	public class ZahlungsbedingungenPicker : BasePicker
	{

		public ZahlungsbedingungenPicker()
			: base(true)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		#region property ZahlungsbedingungID
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ZahlungsbedingungID
		{
			get
			{
				if (zahlungsbedingung == null)
				{
					return 0;
				}
				else
				{
					return zahlungsbedingung.ID;
				}
			}
			set
			{
				// Zero clears the selection; any other value is loaded at once through the
				// picker's User.
				if (value == 0)
				{
					Zahlungsbedingung = null;
				}
				else
				{
					Zahlungsbedingung = new Zahlungsbedingung(User,value);
				}
			}
		}

		#endregion

		#region property Zahlungsbedingung

		private Zahlungsbedingung zahlungsbedingung;
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Zahlungsbedingung Zahlungsbedingung
		{
			get
			{
				return zahlungsbedingung;
			}
			set
			{
				zahlungsbedingung = value;
				// Fires before the text boxes change, so handlers see the new object but still the
				// old text.
				OnAuswahlGeändert();

				if (value != null)
				{
					#region textboxen fuellen
					tbNummer.Text = value.Matchcode;
					tbBezeichnung.Text	= value.Bezeichnung;
					#endregion
				}
				else
				{
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ZahlungsbedingungenPicker
			// 
			this.Name = "ZahlungsbedingungenPicker";

		}
		#endregion

		#region Local Methods

		#region Search

		protected override bool Suchen()
		{
			// The typed text is handed to the dialog; cancelling leaves the current selection
			// untouched.
			using (ZahlungsbedingungFormular dlg = new ZahlungsbedingungFormular(User, true, tbNummer.Text))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.Zahlungsbedingung = dlg.Zahlungsbedingung;
					return true;
				}
			}

			return false;
		}

		#endregion Search

		#region PickerValidating

		/// <summary>
		/// validates the textbox and sets Zahlungsbedingung, which fires
		/// the event OnAuswahlGeändert(). 
		/// </summary>
		protected override void PickerValidating()
		{
			if (tbNummer.Text == "")
			{
				Zahlungsbedingung = null;
				return;
			}
			
			// The text is resolved by the Zahlungsbedingung constructor. A hidden term is refused
			// with an exception, and the previous selection stays in place.
			Zahlungsbedingung zb = new Zahlungsbedingung(User, tbNummer.Text);
			if(zb.Hidden)
			{
				throw new FenvitoRecordNotFoundException(
					Sprachtools.Translate("Geben Sie eine gültige Zahlungsbedingungsnummer ein."));
			}
			Zahlungsbedingung = zb;
		}

		#endregion PickerValidating

		#endregion

	}
}
