/*
 * Keeps one BerichtPanel per list entry in the item's Tag and swaps the chosen one into pnBericht,
 * with the field bericht pointing at the page shown. Every page uses the same
 * SpezialBerichtKnöpfe, whose click handlers are wired once and forward to the current page. So a
 * page gets knöpfe and InitForm before its buttons are used. The pages are created in the
 * constructor and disposed with the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Fenvito.SpezialBerichte
{
	/// <summary>
	/// The special reports: the list names the kinds of report, the chosen one's page (a
	/// BerichtPanel) shows its options and result. The window hands its buttons to the page
	/// (SpezialBerichtKnöpfe), which enables and names them; "Bericht erstellen" computes the
	/// report.
	/// </summary>
	public class SpezialBerichteFormular : FenvitoBaseForm
	{
		private FenvitoListView lvBerichte;
		private Panel pnBericht;
		private FlowLayoutPanel pnKnöpfe;
		private Button buErstellen;
		private readonly SpezialBerichtKnöpfe knöpfe = new SpezialBerichtKnöpfe();
		private BerichtPanel bericht;

		/// <param name="lizenzTyp">The licence the window opens.</param>
		/// <param name="text">The rights code of the window.</param>
		public SpezialBerichteFormular(CallaTia.LizenzTyp lizenzTyp, string text) : base(lizenzTyp, text)
		{
			InitializeComponent();
			// Hides the base form's record buttons; work goes through the buttons in pnKnöpfe
			// instead.
			foreach (ToolBarButton b in new ToolBarButton[] { buNeu, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buDrucken, buSchnelldrucken, buÄnderungen })
				b.Visible = false;
			BerichtAufnehmen(Sprachtools.Translate("Arbeitsgänge ohne Kosten"), new PPS.Berichte.BerichtNullFixkostenAGPanel());
			BerichtAufnehmen(Sprachtools.Translate("Fremdleistungsbestellungen"), new PPS.Berichte.BerichtFLBestellungenPanel());
			lvBerichte.SelectedIndexChanged += delegate
			{
				// The Tag check skips reloading when the shown page is selected again; a selection
				// change with no item selected does nothing.
				if (lvBerichte.SelectedItems.Count == 1 && lvBerichte.SelectedItems[0].Tag != bericht)
					BerichtZeigen((BerichtPanel)lvBerichte.SelectedItems[0].Tag);
			};
			buErstellen.Click += delegate { if (bericht != null) bericht.BerichtErstellen(); };
			// bericht is set before these buttons can be clicked, because the constructor shows
			// the first page further down.
			knöpfe.BuNeu.Click += delegate { bericht.Neu(); };
			knöpfe.BuSpeichern.Click += delegate { bericht.Speichern(); };
			knöpfe.BuDrucken.Click += delegate { bericht.Drucken(); };
			knöpfe.BuLöschen.Click += delegate { bericht.Löschen(); };
			// Shows the first page directly, then selects its item; the selection handler then
			// finds the same Tag and does nothing more.
			BerichtZeigen((BerichtPanel)lvBerichte.Items[0].Tag);
			lvBerichte.Items[0].Selected = true;
		}

		private void BerichtAufnehmen(string name, BerichtPanel panel)
		{
			ListViewItem item = new ListViewItem(name);
			item.Tag = panel;
			lvBerichte.Items.Add(item);
		}

		/// <summary>Shows the report's page, with the window's buttons as the page sets them up.</summary>
		private void BerichtZeigen(BerichtPanel panel)
		{
			// Removing the old page only detaches it; it stays alive in its item's Tag and keeps
			// its options for a later return.
			pnBericht.Controls.Clear();
			bericht = panel;
			bericht.form = knöpfe;
			bericht.Dock = DockStyle.Fill;
			pnBericht.Controls.Add(bericht);
			// The save caption is reset before InitForm because the button is shared and a page
			// may rename it.
			knöpfe.BuSpeichern.Text = Sprachtools.Translate("Speichern");
			bericht.InitForm();
		}

		protected override void Dispose(bool disposing)
		{
			// Pages not on screen are outside the control tree, so they are disposed here through
			// the list items.
			if (disposing)
				foreach (ListViewItem item in lvBerichte.Items)
					((Control)item.Tag).Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lvBerichte = new FenvitoListView();
			pnBericht = new Panel();
			pnKnöpfe = new FlowLayoutPanel();
			buErstellen = new Button();
			SuspendLayout();
			lvBerichte.View = View.Details;
			lvBerichte.FullRowSelect = true;
			lvBerichte.HideSelection = false;
			lvBerichte.MultiSelect = false;
			lvBerichte.Columns.Add(Sprachtools.Translate("Bericht"), 200);
			lvBerichte.SetBounds(0, 56, 210, 400);
			lvBerichte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			pnBericht.SetBounds(214, 56, 570, 400);
			pnBericht.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnKnöpfe.SetBounds(214, 460, 570, 34);
			pnKnöpfe.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			buErstellen.Text = Sprachtools.Translate("Bericht erstellen");
			knöpfe.BuNeu.Text = Sprachtools.Translate("Neu");
			knöpfe.BuDrucken.Text = Sprachtools.Translate("Drucken");
			knöpfe.BuLöschen.Text = Sprachtools.Translate("Löschen");
			foreach (Button b in new Button[] { buErstellen, knöpfe.BuNeu, knöpfe.BuSpeichern, knöpfe.BuDrucken, knöpfe.BuLöschen })
			{
				b.Width = 110;
				pnKnöpfe.Controls.Add(b);
			}
			ClientSize = new System.Drawing.Size(784, 500);
			Controls.Add(lvBerichte);
			Controls.Add(pnBericht);
			Controls.Add(pnKnöpfe);
			Name = "SpezialBerichteFormular";
			Text = Sprachtools.Translate("Spezialberichte");
			ResumeLayout(false);
		}
	}
}
