/*
 * Edits delivery terms through the base form's command hooks. Picking a list row runs the save
 * prompt and then loads that term. Neu and Bearbeiten mark the term modified and unlock the tab.
 * Speichern copies the text boxes back into the term, saves it and searches again. Verwerfen
 * rejects the changes: a new term is dropped and a stored one is reloaded by its key. The text
 * boxes can be edited only while edit mode is on.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LieferbedingungsModul
{
	/// <summary>
	/// Mask of the delivery terms: the search panel lists them, the tab shows the selected one
	/// (code and description). A new term has its row at once; discarding it removes the row.
	/// Opened as a search (suche), it shows the given term first.
	/// </summary>
	public class LieferbedingungsFormular : FenvitoBaseForm
	{
		private LieferbedingungSuchPanel ucSuchPanel;
		private FenvitoTabControl tcLieferbedingung;
		private TabPage tabLieferbedingung;
		private FenvitoTextBox tbCode;
		private FenvitoTextBox tbBeschreibung;
		private Lieferbedingung lieferbedingung;

		public LieferbedingungsFormular(User user, bool suche, Lieferbedingung lieferbedingung)
			: base(user, CallaTia.LizenzTyp.WaWi, "00")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcLieferbedingung, suche);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			// The tab starts read-only; only Editiermodus(true) unlocks it.
			SetEditable(tcLieferbedingung, false);
			if (lieferbedingung != null)
			{
				// The given term's code goes to the search panel as its preselection, and the term
				// is shown at once without waiting for a selection event.
				ucSuchPanel.VorauswahlSetzen(lieferbedingung.Code);
				this.lieferbedingung = lieferbedingung;
				MaskenLaden();
			}
		}

		protected override IDatensatz Datensatz { get { return lieferbedingung; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Ignores a multiple or cleared selection and rows whose Tag is not an int key, so
			// only a single picked record is loaded.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// When Speicherabfrage returns false, the current term stays and the pick is ignored.
			if (!Speicherabfrage())
				return;
			lieferbedingung = new Lieferbedingung(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			tbCode.Text = lieferbedingung == null ? "" : lieferbedingung.Code;
			tbBeschreibung.Text = lieferbedingung == null ? "" : lieferbedingung.Beschreibung;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			lieferbedingung = new Lieferbedingung(user);
			lieferbedingung.SetModified();
			MaskenLaden();
			Editiermodus(true);
			tbCode.Focus();
		}

		protected override void Bearbeiten()
		{
			if (lieferbedingung == null)
				return;
			lieferbedingung.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (lieferbedingung == null)
				return true;
			// The text boxes are copied into the term only here, so edits reach it only through
			// Speichern.
			lieferbedingung.Code = tbCode.Text;
			lieferbedingung.Beschreibung = tbBeschreibung.Text;
			try
			{
				lieferbedingung.Save();
			}
			catch (ApplicationException ex)
			{
				// A failed save is reported and returns false without leaving edit mode, so the
				// input can be corrected.
				FenvitoEvents.Notification(ex);
				return false;
			}
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (lieferbedingung != null)
			{
				// IsNew is read before Reject, because a rejected new term is set to null instead
				// of being reloaded by its ID.
				bool neu = lieferbedingung.IsNew;
				lieferbedingung.Reject();
				lieferbedingung = neu ? null : new Lieferbedingung(user, lieferbedingung.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (lieferbedingung == null)
				return;
			try
			{
				lieferbedingung.Delete();
				lieferbedingung = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			// Edit mode is left whether the delete succeeded or not.
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcLieferbedingung, an);
		}

		/// <summary>
		/// The search panel goes on the left and the tab on the right; each label and box pair sits
		/// 32 pixels below the one before, so Beschreibung is at y 48.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new LieferbedingungSuchPanel();
			tcLieferbedingung = new FenvitoTabControl();
			tabLieferbedingung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Lieferbedingung"));
			tbCode = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcLieferbedingung.SetBounds(400, 56, 392, 360);
			tcLieferbedingung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcLieferbedingung.Controls.Add(tabLieferbedingung);
			string[] beschriftungen = { "Code", "Beschreibung" };
			Control[] felder = { tbCode, tbBeschreibung };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 250, 21);
				tabLieferbedingung.Controls.Add(label);
				tabLieferbedingung.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcLieferbedingung);
			Controls.Add(ucSuchPanel);
			Name = "LieferbedingungsFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Lieferbedingungen");
			ResumeLayout(false);
		}
	}
}
