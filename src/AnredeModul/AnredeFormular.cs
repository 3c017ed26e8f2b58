/*
 * Runs a two-pane window for salutations through the base form's hooks. Selecting a row loads an
 * Anrede by its key, MaskenLaden copies it into the four fields, and Speichern copies the fields
 * back, saves, searches again and ends edit mode. The field anrede is shared by all hooks: null
 * stands for an empty mask, and the editing hooks return early on it.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace AnredeModul
{
	/// <summary>
	/// Mask of the salutations: the search panel lists them, the tab shows the selected one. A new
	/// salutation has its row at once; discarding it removes the row again (Anrede.Reject).
	/// </summary>
	public class AnredeFormular : FenvitoBaseForm
	{
		private AnredeSuchPanel ucSuchPanel;
		private FenvitoTabControl tcAnrede;
		private TabPage tabAnrede;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbBriefanrede;
		private FenvitoTextBox tbTextanrede;
		private FenvitoComboBox cbGeschlecht;
		private Anrede anrede;

		public AnredeFormular(User user)
			: base(user, CallaTia.LizenzTyp.WaWi, "00")
		{
			InitializeComponent();
			// The combo lists the enum's names in order, and its selected index is read and
			// written directly as IntGeschlecht in MaskenLaden and Speichern.
			cbGeschlecht.Items.AddRange(Enum.GetNames(typeof(Anrede.Geschlechter)));
			InitFenvitoBaseClass(ucSuchPanel, tcAnrede, true);
			ucSuchPanel.AnredeListView.SelectedIndexChanged += new EventHandler(AnredeListView_SelectedIndexChanged);
			// Activating a row opens for editing the record that the selection handler has already
			// loaded.
			ucSuchPanel.AnredeListView.ItemActivate += delegate { Bearbeiten(); };
			// The fields stay read-only until Neu or Bearbeiten switches edit mode on.
			SetEditable(tcAnrede, false);
		}

		protected override IDatensatz Datensatz { get { return anrede; } }

		private void AnredeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing is loaded while no row or several rows are selected.
			if (ucSuchPanel.AnredeListView.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)ucSuchPanel.AnredeListView.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			anrede = new Anrede(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// With no record every field is cleared and the combo shows no choice (-1).
			tbBezeichnung.Text = anrede == null ? "" : anrede.Bezeichnung;
			tbBriefanrede.Text = anrede == null ? "" : anrede.Briefanrede;
			tbTextanrede.Text = anrede == null ? "" : anrede.Textanrede;
			cbGeschlecht.SelectedIndex = anrede == null ? -1 : anrede.IntGeschlecht;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			anrede = new Anrede(user);
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (anrede == null)
				return;
			if (anrede.QueryEditmode())
				MaskenLaden();
			anrede.SetModified();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override bool Speichern()
		{
			if (anrede == null)
				return true;
			anrede.Bezeichnung = tbBezeichnung.Text;
			anrede.Briefanrede = tbBriefanrede.Text;
			anrede.Textanrede = tbTextanrede.Text;
			// With no choice in the combo, the gender already held by the record is left
			// unchanged.
			if (cbGeschlecht.SelectedIndex >= 0)
				anrede.IntGeschlecht = cbGeschlecht.SelectedIndex;
			anrede.Save();
			anrede.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (anrede != null)
			{
				// IsNew is read before Reject. A new record is dropped, so the mask empties; a
				// stored one is read again by its ID, so the fields show the stored values.
				bool neu = anrede.IsNew;
				anrede.Reject();
				anrede.LeaveEditmode();
				anrede = neu ? null : new Anrede(user, anrede.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (anrede == null)
				return;
			try
			{
				anrede.Delete();
				anrede.LeaveEditmode();
				anrede = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				// A refused delete is only reported and the record stays loaded; edit mode ends in
				// both cases.
				FenvitoEvents.Notification(ex);
			}
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcAnrede, an);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new AnredeSuchPanel();
			tcAnrede = new FenvitoTabControl();
			tabAnrede = new TabPage("Anrede");
			tbBezeichnung = new FenvitoTextBox();
			tbBriefanrede = new FenvitoTextBox();
			tbTextanrede = new FenvitoTextBox();
			cbGeschlecht = new FenvitoComboBox();
			SuspendLayout();
			ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			ucSuchPanel.Size = new System.Drawing.Size(400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcAnrede.Location = new System.Drawing.Point(400, 56);
			tcAnrede.Size = new System.Drawing.Size(392, 360);
			tcAnrede.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcAnrede.Controls.Add(tabAnrede);
			cbGeschlecht.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] beschriftungen = { "Anrede", "Briefanrede", "Textanrede", "Geschlecht" };
			Control[] felder = { tbBezeichnung, tbBriefanrede, tbTextanrede, cbGeschlecht };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = beschriftungen[i];
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 240, 21);
				tabAnrede.Controls.Add(label);
				tabAnrede.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcAnrede);
			Controls.Add(ucSuchPanel);
			Name = "AnredeFormular";
			Text = "Anreden";
			ResumeLayout(false);
		}
	}
}
