/*
 * Lets the user pick one account category, held as a KontenKategorie object and shown by its full
 * name in the number box. The selection is set through the properties or through the search
 * dialog, and each change raises the base class's selection event. Typed text is never resolved,
 * because the validation hook does nothing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using Benutzerverwaltung;

using Fenvito.Globalization;

namespace FiBuModul
{
	public class KategorienPicker : BasePicker
	{
		public KategorienPicker()
			: base(true)
		{			
			InitializeComponent();
			// Only the number box shows text, so the name box is hidden and the number box is
			// widened to 250 pixels to hold the full name.
			BezeichnungVisible = false;
			tbNummer.Size = new System.Drawing.Size(250,21);
		}

		private void InitializeComponent()
		{
			// 
			// tbNummer
			// 
			this.tbNummer.Name = "tbNummer";
			// 
			// buSuchen
			// 
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.TabStop = true;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Name = "tbBezeichnung";
			// 
			// KategorienPicker
			// 
			this.Name = "KategorienPicker";
		}

		#region property Kategorien

		private KontenKategorie kontenkategorie;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KontenKategorie Kontenkategorie
		{
			get
			{
				return kontenkategorie;
			}
			set
			{
				kontenkategorie = value;
				// The event fires before the box text is updated, so handlers see the new object
				// but still the old text.
				OnAuswahlGeändert();

				if (value != null)
				{
					#region textboxen fuellen
					tbNummer.Text = value.VollBezeichnung;
					#endregion
				}
				else
				{
					tbNummer.Text = Sprachtools.Translate("");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KategorieID
		{
			get
			{
				if (Kontenkategorie != null) 
				{
					return Kontenkategorie.ID; 
				}
				else 
				{
					return -1;
				}
			}
			set
			{
				try
				{
					// An ID that IsValidID rejects clears the selection without a lookup.
					WindowsControlLibrary.KontenKategorie ret = DatensatzToolkit.IsValidID(value) ? WindowsControlLibrary.KontenKategorie.GetByID(value) : null;
					Kontenkategorie = ret;
				}
				catch (Exception e)
				{
					// After a failed lookup the selection is cleared here, so the event fires
					// twice: once from the property and once below. Outside protected mode the
					// error goes back to the caller.
					Kontenkategorie = null;
					tbNummer.Text = Sprachtools.Translate("");
					OnAuswahlGeändert();
					if (!Protected)
					{
						throw e;
					}
				}
			}
		}

		#endregion

		#region property Protected

		private bool isProtected;

		public override bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				TabStop = !isProtected;
				buSuchen.Enabled	= !isProtected;
				// The number box is set protected for either value; only the tab stop and the
				// search button follow the flag.
				tbNummer.Protected = true;
			}
		}

		#endregion



		protected override void PickerValidating()
		{
		}


		protected override bool Suchen()
		{
			using (KategorienFormular dlg = new KategorienFormular(User, true))
			{

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// A failed assignment is reported as a notification, yet the method still
					// returns true because the dialog was confirmed.
					Kontenkategorie = dlg.AusgewähltePosition;
				}
				catch(InvalidOperationException ioe)
				{
					FenvitoEvents.Notification(ioe);
				}
				return true;
			}

			return false;
			}
		}
	}
}
