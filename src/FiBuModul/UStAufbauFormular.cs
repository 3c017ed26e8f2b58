/*
 * Edits the lines of the VAT return layout in a list-over-detail window. The constructor maps the
 * return kind to a line type, a UStESuchPanel lists that kind's lines, and picking a line row
 * loads it by ID into position for MaskenLaden. Neu, Bearbeiten, Speichern, Verwerfen and Löschen
 * act on that one line and end in Editiermodus. The kind list's index and the line's Options are
 * always stored as each other's negative.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The layout of the VAT return (licence RW): the search panel lists the lines of the return
	/// kind (annual: the return and its annexes; else the advance return) under their positions,
	/// the tab shows the selected line (position, its text, line, column, code and kind). A new
	/// line has its row at once; discarding it removes the row.
	/// </summary>
	public class UStAufbauFormular : FenvitoBaseForm
	{
		private UStESuchPanel ucSuchPanel;
		private FenvitoTabControl tcPosition;
		private TabPage tabPosition;
		private IntegerTextBox tbPosition;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbDetailliert;
		private IntegerTextBox tbZeile;
		private IntegerTextBox tbSpalte;
		private IntegerTextBox tbKennzahl;
		// the kinds UStVa reads from Options, in the order 0, -1, -2, -3
		private FenvitoComboBox cobArt;
		/// <summary>
		/// The type given to new lines: Erklärung for the annual kind, Voranmeldung for every other
		/// kind.
		/// </summary>
		private readonly UStPosition.PositionsTyp typ;
		private UStPosition position;

		public UStAufbauFormular(User user, UStVoranmeldungArt art) : base(user, LizenzTyp.RW)
		{
			typ = art == UStVoranmeldungArt.Jährliche ? UStPosition.PositionsTyp.Erklärung : UStPosition.PositionsTyp.Voranmeldung;
			InitializeComponent();
			ucSuchPanel.Typ = art;
			InitFenvitoBaseClass(ucSuchPanel, tcPosition, true);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			// The tab starts read-only until Neu or Bearbeiten unlocks it.
			SetEditable(tcPosition, false);
		}

		protected override IDatensatz Datensatz { get { return position; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// a position's header row carries no line
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			position = new UStPosition(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			if (position == null)
				LeereMaskeLaden(tcPosition);
			else
			{
				tbPosition.Value = position.UstPosition;
				tbBezeichnung.Text = position.Bezeichnung;
				tbDetailliert.Text = position.Detailliert;
				tbZeile.Value = position.Zeile;
				tbSpalte.Value = position.Spalte;
				tbKennzahl.Value = position.Kennzahl;
				// Options 0 to -3 map to indexes 0 to 3; for example, Options -2 selects the third
				// kind.
				cobArt.SelectedIndex = -position.Options;
			}
			isLoading = false;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			// The new line gets this window's type and is marked modified before the mask shows
			// it.
			position = new UStPosition(user, typ);
			position.SetModified();
			MaskenLaden();
			Editiermodus(true);
			tbPosition.Focus();
		}

		protected override void Bearbeiten()
		{
			if (position == null)
				return;
			try
			{
				// A refusal comes as ApplicationException; its message is shown and the line stays
				// read-only.
				position.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			position.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (position == null)
				return true;
			if (!ValidateAllControls(tcPosition))
				return false;
			position.UstPosition = tbPosition.Value;
			position.Bezeichnung = tbBezeichnung.Text;
			position.Detailliert = tbDetailliert.Text;
			position.Zeile = tbZeile.Value;
			position.Spalte = tbSpalte.Value;
			position.Kennzahl = tbKennzahl.Value;
			// The index is negated back; for example, index 3 is stored as Options -3.
			position.Options = -cobArt.SelectedIndex;
			try
			{
				position.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Edit mode is left only after a successful save; if Save throws, the line stays
			// editable.
			position.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (position != null)
			{
				bool neu = position.IsNew;
				// a new line's row is deleted
				position.Reject();
				// Only an existing line leaves edit mode and is reloaded by ID, so the mask shows
				// its stored values; a new one is dropped.
				if (!neu)
					position.LeaveEditmode();
				position = neu ? null : new UStPosition(user, position.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (position == null)
				return;
			try
			{
				// If Delete throws, the line stays shown and its message appears; edit mode is
				// left either way.
				position.Delete();
				position = null;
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
			SetEditable(tcPosition, an);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new UStESuchPanel();
			tcPosition = new FenvitoTabControl();
			tabPosition = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Position"));
			tbPosition = new IntegerTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbDetailliert = new FenvitoTextBox();
			tbZeile = new IntegerTextBox();
			tbSpalte = new IntegerTextBox();
			tbKennzahl = new IntegerTextBox();
			cobArt = new FenvitoComboBox();
			cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string art in new[] { "Betrag", "Betrag mit umgekehrtem Vorzeichen", "Summe plus Zeilen seit letzter Summe", "Summe minus Zeilen seit letzter Summe" })
				cobArt.Items.Add(Fenvito.Globalization.Sprachtools.Translate(art));
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 640, 216);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcPosition.SetBounds(0, 276, 640, 272);
			tcPosition.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcPosition.Controls.Add(tabPosition);
			string[] beschriftungen = { "Position", "Bezeichnung", "Detailliert", "Zeile", "Spalte", "Kennzahl", "Art" };
			Control[] felder = { tbPosition, tbBezeichnung, tbDetailliert, tbZeile, tbSpalte, tbKennzahl, cobArt };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 12 + i * 32, 110, 21);
				felder[i].SetBounds(120, 12 + i * 32, felder[i] is IntegerTextBox ? 80 : 480, 21);
				tabPosition.Controls.Add(label);
				tabPosition.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(640, 552);
			Controls.Add(tcPosition);
			Controls.Add(ucSuchPanel);
			Name = "UStAufbauFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("USt-Aufbau");
			ResumeLayout(false);
		}
	}
}
