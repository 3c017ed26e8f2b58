/*
 * Edits one supplied-article object in a small form: the constructor lays out labelled fields and
 * fills them from the object, and buOK_Click checks the entries and writes them back. Nothing
 * reaches the object unless OK passes validation and an article is chosen.
 */
using System.Windows.Forms;
using ArtikelModul;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// Edits a supplied article: the article, its text, quantity and surcharge (amount or percent).
	/// OK writes the entries into the object; one without a storage place to take it from gets the
	/// article's default place, else the standard one.
	/// </summary>
	public class BeistellDialog : FenvitoDialog
	{
		/// <summary>
		/// The object is edited in place. Its fields change only in buOK_Click, so cancelling
		/// leaves it as it was.
		/// </summary>
		private readonly BeistellartikelObjekt beistellartikel;
		private readonly ArtikelPicker ucArtikel = new ArtikelPicker();
		private readonly FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		private readonly DecimalTextBox tbMenge = new DecimalTextBox();
		private readonly DecimalTextBox tbZuschlag = new DecimalTextBox();
		private readonly CheckBox cbProzent = new CheckBox();

		/// <param name="neu">A new supplied article is added (the article can be chosen).</param>
		public BeistellDialog(BeistellartikelObjekt beistellartikel, bool neu)
		{
			this.beistellartikel = beistellartikel;
			Text = Sprachtools.Translate("Beistellung");
			ClientSize = new System.Drawing.Size(320, 170);
			ucArtikel.User = User.Current;
			ucArtikel.ArtikelValidieren = true;
			// Except for a new entry, the picker is protected, so the article of an existing entry
			// stays fixed.
			ucArtikel.Protected = !neu;
			ucArtikel.SetBounds(100, 12, 200, 20);
			tbBezeichnung.SetBounds(100, 38, 200, 20);
			tbMenge.SetBounds(100, 64, 100, 20);
			tbZuschlag.SetBounds(100, 90, 100, 20);
			cbProzent.Text = "%";
			cbProzent.SetBounds(210, 90, 60, 20);
			// With None the button does not close the form by itself. buOK_Click sets OK only
			// after its checks pass, so a failed check keeps the dialog open.
			buOK.DialogResult = DialogResult.None;
			buOK.Click += buOK_Click;
			Controls.AddRange(new Control[] { Beschriftung("Artikel", 12), ucArtikel, Beschriftung("Bezeichnung", 38), tbBezeichnung,
				Beschriftung("Menge", 64), tbMenge, Beschriftung("Zuschlag", 90), tbZuschlag, cbProzent });
			// The picker is set only when the object has an article, so a new entry starts with an
			// empty picker.
			if (beistellartikel.Artikel != null)
				ucArtikel.Artikel = beistellartikel.Artikel;
			tbBezeichnung.Text = beistellartikel.Bezeichnung;
			tbMenge.Value = beistellartikel.Menge;
			tbZuschlag.Value = beistellartikel.Zuschlag;
			// Any nonzero unit shows as percent. OK writes it back as exactly 1 or 0.
			cbProzent.Checked = beistellartikel.ZuschlagEinheit != 0;
		}

		/// <summary>
		/// The label sits at x 12, three pixels below the field's y, so it lines up with the
		/// 20-high input. For example, y 38 puts the label at 41.
		/// </summary>
		private static Label Beschriftung(string text, int y)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.SetBounds(12, y + 3, 85, 16);
			return l;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (!ValidateAllControls(this))
				return;
			if (ucArtikel.Artikel == null)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Artikel."), Text);
				return;
			}
			beistellartikel.Artikel = ucArtikel.Artikel;
			// A storage place already set is kept. An empty one gets the article's default place,
			// or the storage setup's standard store if the article has none.
			if (beistellartikel.Ausgangslagerplatz == null)
				beistellartikel.Ausgangslagerplatz = ucArtikel.Artikel.DefaultLager ?? LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager;
			beistellartikel.Bezeichnung = tbBezeichnung.Text;
			beistellartikel.Menge = tbMenge.Value;
			beistellartikel.Zuschlag = tbZuschlag.Value;
			beistellartikel.ZuschlagEinheit = cbProzent.Checked ? 1 : 0;
			DialogResult = DialogResult.OK;
		}
	}
}
