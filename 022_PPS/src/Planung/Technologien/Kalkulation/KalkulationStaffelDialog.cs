using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Asked before a new calculation runs: shows the calculation's quantity breaks and lets the
	/// user choose the purchase-price strategy (KalkulationsSchema) the run uses, preset with the
	/// calculation's own.
	/// </summary>
	public class KalkulationStaffelDialog : FenvitoDialog
	{
		private readonly FenvitoListView lvStaffeln = new FenvitoListView();
		private readonly ComboBox cobSchema = new ComboBox();

		public KalkulationStaffelDialog(Kalkulation kalkulation, WertEinheit zeigemenge)
		{
			Text = Sprachtools.Translate("Kalkulation - Mengenstaffeln");
			ClientSize = new System.Drawing.Size(380, 300);

			Label laSchema = new Label();
			laSchema.Text = Sprachtools.Translate("Einkaufspreis");
			laSchema.SetBounds(8, 10, 100, 20);
			cobSchema.DropDownStyle = ComboBoxStyle.DropDownList;
			cobSchema.SetBounds(110, 8, 260, 21);
			foreach (PPSEinrichtungKalkSchemaWrapper w in PPSEinrichtungKalkSchemaWrapper.GetValues())
			{
				cobSchema.Items.Add(w);
				if (w.Schema == kalkulation.GetPPSKalkulationsSchema())
					cobSchema.SelectedItem = w;
			}

			lvStaffeln.View = View.Details;
			lvStaffeln.FullRowSelect = true;
			lvStaffeln.SetBounds(8, 38, 362, 220);
			lvStaffeln.Columns.Add(Sprachtools.Translate("Menge ab"), 200);
			foreach (KalkMengenStaffel kms in kalkulation.KalkulationCollection)
			{
				ListViewItem lvi = new ListViewItem(kms.MengeAb.ToString());
				lvi.Tag = kms;
				lvStaffeln.Items.Add(lvi);
				if (zeigemenge != null && kms.MengeAb.Wert == zeigemenge.Wert)
					lvi.Selected = true;
			}
			Controls.AddRange(new Control[] { laSchema, cobSchema, lvStaffeln });
		}

		/// <summary>The chosen purchase-price strategy.</summary>
		public PPSEinrichtungKalkSchema KalkulationsSchema
		{
			get
			{
				PPSEinrichtungKalkSchemaWrapper w = cobSchema.SelectedItem as PPSEinrichtungKalkSchemaWrapper;
				return w == null ? PPSEinrichtungKalkSchema.Unbekannt : w.Schema;
			}
		}
	}
}
