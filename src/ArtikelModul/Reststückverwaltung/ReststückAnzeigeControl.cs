using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using LagerModul;
using WindowsControlLibrary;

namespace ArtikelModul.Reststückverwaltung
{
	/// <summary>
	/// Check list of the single stock objects and remnants to withdraw (the article's objects in
	/// stock) or to return (the ones the position took); each row's Tag is the object.
	/// </summary>
	public class ReststückAnzeigeControl : UserControl
	{
		private ListView lvReststücke;
		private Label laMenge;

		public event EventHandler<ItemCheckedEventArgs> ItemChecked;

		public ReststückAnzeigeControl()
		{
			lvReststücke = new ListView();
			lvReststücke.View = View.Details;
			lvReststücke.CheckBoxes = true;
			lvReststücke.FullRowSelect = true;
			lvReststücke.Dock = DockStyle.Fill;
			lvReststücke.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Nummer"), 120);
			lvReststücke.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Charge"), 120);
			lvReststücke.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Menge"), 100);
			lvReststücke.ItemChecked += delegate(object s, ItemCheckedEventArgs e) { if (ItemChecked != null) ItemChecked(this, e); };
			laMenge = new Label();
			laMenge.Dock = DockStyle.Bottom;
			Controls.Add(lvReststücke);
			Controls.Add(laMenge);
		}

		public ListView LVReststücke { get { return lvReststücke; } }

		/// <summary>Lists the article's single objects in stock for a withdrawal of the quantity needed.</summary>
		public void InitFürME(Artikel artikel, WertEinheit benötigt)
		{
			lvReststücke.Items.Clear();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT LagereinzelobjekteID FROM lagereinzelobjekte WHERE VariantenID=@v AND fpMenge>0", new Parameter("v", artikel.VariantenID)))
			{
				ArrayList ids = new ArrayList();
				while (rd.Read())
					ids.Add(rd.GetNullsafeInt("LagereinzelobjekteID"));
				rd.Close();
				foreach (int id in ids)
					Add(new LagerEinzelobjekt(User.Current, id));
			}
			SetEntnahmeMenge(new WertEinheit(0m, benötigt.AktEinheit), benötigt);
		}

		/// <summary>Lists the remnants and single objects the position took, for a return.</summary>
		public void InitFürMR(ArrayList reststücke, ArrayList lagerEinzelobjekte, Artikel artikel)
		{
			lvReststücke.Items.Clear();
			foreach (Reststück r in reststücke)
			{
				ListViewItem lvi = new ListViewItem(new string[] { r.Reststücknummer, "", r.MengePPS == null ? "" : r.MengePPS.ToString() });
				lvi.Tag = r;
				lvReststücke.Items.Add(lvi);
			}
			foreach (LagerEinzelobjekt leo in lagerEinzelobjekte)
				Add(leo);
		}

		private void Add(LagerEinzelobjekt leo)
		{
			ListViewItem lvi = new ListViewItem(new string[] { leo.Serial, leo.Charge, leo.Menge.ToString() });
			lvi.Tag = leo;
			lvReststücke.Items.Add(lvi);
		}

		/// <summary>Shows the quantity chosen from the list against the quantity to withdraw.</summary>
		public void SetEntnahmeMenge(WertEinheit gewählt, WertEinheit entnahme)
		{
			laMenge.Text = Fenvito.Globalization.Sprachtools.Translate("Ausgewählt: {0} von {1}", gewählt, entnahme);
		}
	}
}
