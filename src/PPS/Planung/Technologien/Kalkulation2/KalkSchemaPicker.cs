/*
 * Shows a selected calculation scheme in a picker control, with its number in the code box and its
 * description in the description box. The KalkulationSchema setter is the one place that updates
 * both boxes and notifies the base class. Users set it either by confirming the search dialog or
 * by typing a number and leaving the control. An invalid number clears the selection and flags the
 * control with an error.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using PPS.Planung.Technologien.Kalkulation;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2
{
	public class KalkSchemaPicker : WindowsControlLibrary.BasePicker
	{

		private System.ComponentModel.Container components = null;

		private PPS.Planung.Technologien.Kalkulation.Kalkulation aktKalkulation;

		public KalkSchemaPicker():base(false)
		{
			InitializeComponent();
		}

		public PPS.Planung.Technologien.Kalkulation.Kalkulation KalkulationSchema
		{
			get
			{
				return this.aktKalkulation;
			}
			set
			{
				aktKalkulation = value;

				if (aktKalkulation != null)
				{
					this.tbCode.Text        = this.aktKalkulation.Nummer.ToString();
					this.tbBezeichnung.Text = this.aktKalkulation.Bezeichnung;
				}
				else
				{
					this.tbCode.Text        = Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}

				// Runs on every assignment, including null, so the base class hears about both
				// clearing and choosing a scheme.
				base.OnAuswahlGeändert();
			}
		}

		protected override bool Suchen()
		{
			// The dialog starts from whatever is currently typed in the code box.
			KalkSchemaForm suchform = new KalkSchemaForm(true, tbCode.Text);
			if (suchform.ShowDialog() == DialogResult.OK)
			{
				this.KalkulationSchema = suchform.GewaehlteKalkulation;
				return true;
			}
			return false;
		}

		protected override void PickerValidating() 
		{
			try
			{
				// An empty code box leaves the current selection as it is.
				if (tbCode.Text != "")
				{
					this.KalkulationSchema = new PPS.Planung.Technologien.Kalkulation.Kalkulation(tbCode.Text);
				}		
			}
			catch (Exception)
			{
				// Any exception thrown while building the scheme from the typed number counts as
				// an invalid number.
				KalkulationSchema = null;
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
			}
			
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating (e);
		}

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

		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
			// 
			// KalkSchemaPicker
			// 
			this.Name = "KalkSchemaPicker";
		}
		#endregion
	}
}
