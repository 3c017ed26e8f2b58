/*
 * Keeps the current commodity number in warenNr and moves it through load, new, edit, save,
 * discard and delete by way of the base-form overrides. MaskenLaden and Speichern copy its four
 * fields between the object and the controls. Selecting a search row loads that number by ID once
 * Speicherabfrage agrees, and activating the row starts editing. A successful save or delete
 * reruns the search.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Mask of the Intrastat commodity numbers: the search panel lists them, the tab shows the
	/// selected one (number, description, special unit, whether the weight is to be given).
	/// </summary>
	public class IntrastatWarenNrFormular : FenvitoBaseForm
	{
		private IntraWarenNrSuchPanel ucSuchPanel;
		private FenvitoTabControl tcWarenNr;
		private TabPage tabWarenNr;
		private FenvitoTextBox tbWarenNummer;
		private FenvitoTextBox tbBeschreibung;
		private FenvitoTextBox tbMasseinheit;
		private FenvitoCheckBox chGewicht;
		private IntraWarenNr warenNr;

		public IntrastatWarenNrFormular(User user)
			: base(user, CallaTia.LizenzTyp.WaWi_Intrastat, "00")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcWarenNr, true);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			SetEditable(tcWarenNr, false);
		}

		protected override IDatensatz Datensatz { get { return warenNr; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Multiple selections and rows without an int ID are ignored.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			warenNr = new IntraWarenNr(id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			tbWarenNummer.Text = warenNr == null ? "" : warenNr.IntraWarenNummer;
			tbBeschreibung.Text = warenNr == null ? "" : warenNr.IntraWarenNrBeschreibung;
			tbMasseinheit.Text = warenNr == null ? "" : warenNr.BesondereMaßeinheit;
			// With no record, the text fields are emptied and the box is unchecked.
			chGewicht.Checked = warenNr != null && warenNr.GewichtAngeben;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			warenNr = new IntraWarenNr();
			MaskenLaden();
			Editiermodus(true);
			tbWarenNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (warenNr == null)
				return;
			// When QueryEditmode returns true, the mask is reloaded from the record before editing
			// starts.
			if (warenNr.QueryEditmode())
				MaskenLaden();
			warenNr.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (warenNr == null)
				return true;
			warenNr.IntraWarenNummer = tbWarenNummer.Text;
			warenNr.IntraWarenNrBeschreibung = tbBeschreibung.Text;
			warenNr.BesondereMaßeinheit = tbMasseinheit.Text;
			warenNr.GewichtAngeben = chGewicht.Checked;
			try
			{
				warenNr.Save();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			warenNr.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (warenNr != null)
			{
				// IsNew is read before Reject; the record leaves edit mode even when it was new.
				bool neu = warenNr.IsNew;
				warenNr.Reject();
				warenNr.LeaveEditmode();
				// A new record is dropped; a stored one is read again by ID.
				warenNr = neu ? null : new IntraWarenNr(warenNr.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (warenNr == null)
				return;
			try
			{
				warenNr.Delete();
				warenNr = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcWarenNr, an);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new IntraWarenNrSuchPanel();
			tcWarenNr = new FenvitoTabControl();
			tabWarenNr = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Warennummer"));
			tbWarenNummer = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			tbMasseinheit = new FenvitoTextBox();
			chGewicht = new FenvitoCheckBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcWarenNr.SetBounds(400, 56, 392, 360);
			tcWarenNr.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcWarenNr.Controls.Add(tabWarenNr);
			string[] beschriftungen = { "Warennummer", "Beschreibung", "Besondere Maßeinheit", "Gewicht angeben" };
			Control[] felder = { tbWarenNummer, tbBeschreibung, tbMasseinheit, chGewicht };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 130, 21);
				felder[i].SetBounds(140, 16 + i * 32, 230, 21);
				tabWarenNr.Controls.Add(label);
				tabWarenNr.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcWarenNr);
			Controls.Add(ucSuchPanel);
			Name = "IntrastatWarenNrFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Intrastat-Warennummern");
			ResumeLayout(false);
		}
	}
}
