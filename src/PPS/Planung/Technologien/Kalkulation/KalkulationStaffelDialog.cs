using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Asked before a new calculation runs: shows the calculation's quantity breaks, which the user
	/// adds (MengenStaffelZuoDlg) and deletes in the list as in the costing-scheme window, and lets
	/// the user choose the purchase-price strategy (KalkulationsSchema) the run uses, preset with
	/// the calculation's own.
	/// </summary>
	public class KalkulationStaffelDialog : FenvitoDialog
	{
		private readonly EditableListView lvStaffeln = new EditableListView();
		private readonly ComboBox cobSchema = new ComboBox();
		private readonly Kalkulation kalkulation;
		private readonly WertEinheit zeigemenge;

		public KalkulationStaffelDialog(Kalkulation kalkulation, WertEinheit zeigemenge)
		{
			this.kalkulation = kalkulation;
			this.zeigemenge = zeigemenge;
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
			lvStaffeln.ItemHinzufügen += new ListViewEditEventHandler(lvStaffeln_ItemHinzufügen);
			lvStaffeln.ItemLöschen += new ListViewEditEventHandler(lvStaffeln_ItemLöschen);
			StaffelnLaden();
			Controls.AddRange(new Control[] { laSchema, cobSchema, lvStaffeln });
		}

		private void StaffelnLaden()
		{
			lvStaffeln.Items.Clear();
			foreach (KalkMengenStaffel kms in kalkulation.KalkulationCollection)
			{
				ListViewItem lvi = new ListViewItem(kms.MengeAb.ToString());
				lvi.Tag = kms;
				lvStaffeln.Items.Add(lvi);
				if (zeigemenge != null && kms.MengeAb.Wert == zeigemenge.Wert)
					lvi.Selected = true;
			}
		}

		private void lvStaffeln_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// As in the costing-scheme window: the dialog again after each Weiter, until Abbrechen.
			MengenStaffelZuoDlg s = new MengenStaffelZuoDlg(null, kalkulation);
			while (s.ShowDialog(this) == DialogResult.OK)
			{
				StaffelnLaden();
				s = new MengenStaffelZuoDlg(null, kalkulation);
			}
		}

		private void lvStaffeln_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			kalkulation.RemoveStaffel((KalkMengenStaffel)e.Item.Tag);
			StaffelnLaden();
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
