/*
 * Maintains cost areas. Picking a row in the search list offers to save pending edits and then
 * loads that area into the tab. The Neu, Bearbeiten, Speichern, Verwerfen and Löschen overrides
 * drive the kostenbereich field and the edit mode. Saving and deleting rerun the search so that
 * the list matches the table.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The cost areas (licence RW): the search panel lists them, the tab shows the selected one
	/// (number, name, overhead factor); a new area is stored when it is saved.
	/// </summary>
	public class KostenbereichFormular : FenvitoBaseForm
	{
		private TabellenSuchPanel ucSuchPanel;
		private FenvitoTabControl tcKostenbereich;
		private TabPage tabKostenbereich;
		private IntegerTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private DecimalTextBox tbGKF;
		private Kostenbereich kostenbereich;

		public KostenbereichFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcKostenbereich, true);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			Editiermodus(false);
		}

		protected override IDatensatz Datensatz { get { return kostenbereich; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			if (lv.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// If the user cancels the save prompt, the current area stays and the selection change
			// is ignored.
			if (!Speicherabfrage())
				return;
			kostenbereich = new Kostenbereich(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// A new area shows an empty number box rather than its default of 0.
			tbNummer.Text = kostenbereich == null || kostenbereich.IsNew ? "" : kostenbereich.Nummer.ToString();
			tbBezeichnung.Text = kostenbereich == null ? "" : kostenbereich.Bezeichnung;
			tbGKF.Text = kostenbereich == null ? "" : kostenbereich.GKF.ToString("n2");
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			kostenbereich = new Kostenbereich(user);
			MaskenLaden();
			Editiermodus(true);
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (kostenbereich == null)
				return;
			kostenbereich.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			// With no area loaded there is nothing to store, and this counts as success.
			if (kostenbereich == null)
				return true;
			// Invalid input returns false and leaves both the area and the edit mode unchanged.
			if (!ValidateAllControls(tcKostenbereich))
				return false;
			kostenbereich.Nummer = tbNummer.Value;
			kostenbereich.Bezeichnung = tbBezeichnung.Text;
			kostenbereich.GKF = tbGKF.Value;
			kostenbereich.Save();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (kostenbereich != null)
				kostenbereich = kostenbereich.IsNew ? null : new Kostenbereich(user, kostenbereich.ID);
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (kostenbereich == null)
				return;
			// A new area has no row yet, so it is only dropped.
			if (!kostenbereich.IsNew)
				kostenbereich.Delete();
			kostenbereich = null;
			MaskenLaden();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcKostenbereich, an);
		}

		/// <summary>
		/// Lays out the three labelled fields in rows 32 pixels apart, at y = 16, 48 and 80.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new TabellenSuchPanel("kostenbereich", "KostenbereichID", "Nummer", "Nummer", "aBezeichnung", "Bezeichnung", "fpGKF", "GKF");
			tcKostenbereich = new FenvitoTabControl();
			tabKostenbereich = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Kostenbereich"));
			tbNummer = new IntegerTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbGKF = new DecimalTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcKostenbereich.SetBounds(400, 56, 392, 360);
			tcKostenbereich.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcKostenbereich.Controls.Add(tabKostenbereich);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Gemeinkostenfaktor" };
			Control[] felder = { tbNummer, tbBezeichnung, tbGKF };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 130, 21);
				felder[i].SetBounds(140, 16 + i * 32, 230, 21);
				tabKostenbereich.Controls.Add(label);
				tabKostenbereich.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcKostenbereich);
			Controls.Add(ucSuchPanel);
			Name = "KostenbereichFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Kostenbereiche");
			ResumeLayout(false);
		}
	}
}
