/*
 * Worker teams are kept in a Windows Forms mask built on FenvitoBaseForm, whose New, Edit, Save,
 * Discard and Delete steps are filled in by the overrides here. The team field holds the one
 * record that all of these read and replace, and MaskenLaden copies it into the controls. A row
 * picked in the search list, or a start number, loads a team by its ID. Edit first runs
 * QueryEditmode, and Speichern writes the fields back, saves and searches again. Worker
 * assignments skip this cycle and are stored by the two buttons directly.
 */
using System;
using System.Windows.Forms;
using CallaTia;
using Fenvito.Globalization;
using PPS.Enumerations;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Mask of the worker teams, opened by the main menu and, to pick one, by the resource pickers.
	/// The team search panel lists the teams; the tabs show the selected one (number, name, match
	/// code, specification, status, note) and its workers, who are put into the team or taken out
	/// of it at once. A new team has its rows at once; discarding it removes them.
	/// </summary>
	public class ArbeitskraftGruppeFormular : FenvitoBaseForm
	{
		private readonly bool auswahl;
		private readonly string startNummer;
		private TeamSuchPanel ucSuchPanel;
		private FenvitoTabControl tcTeam;
		private TabPage tabTeam;
		private TabPage tabArbeitskräfte;
		private FenvitoTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbMatchCode;
		private FenvitoComboBox cobSpezifikation;
		private FenvitoComboBox cobStatus;
		private FenvitoTextBox tbBemerkung;
		private FenvitoListView lvArbeitskräfte;
		private RessourcenPicker ucArbeitskraft;
		private Button buZuordnen;
		private Button buEntfernen;
		/// <summary>
		/// The loaded team. It is null when none is selected, after a delete, or after a new team
		/// is discarded, so every handler checks it first.
		/// </summary>
		private ArbeitskraftGruppe team;

		/// <summary>The window opened from the menu, not for picking.</summary>
		public ArbeitskraftGruppeFormular() : this(false, "")
		{
		}

		/// <param name="auswahl">Opened to pick one (OK hands it back).</param>
		/// <param name="startNummer">The number the search starts from.</param>
		public ArbeitskraftGruppeFormular(bool auswahl, string startNummer) : base(LizenzTyp.PPS, "51")
		{
			this.auswahl = auswahl;
			this.startNummer = startNummer;
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcTeam, auswahl);
			PrepareButtons(auswahl);
			UpdateButtonLocation();
			cobSpezifikation.Items.AddRange(SpezifikationStatus.GetValues());
			cobStatus.Items.AddRange(RessourcenStatus.GetValues());
			// Repair and maintenance are removed from the choices, so a team cannot be set to them
			// here.
			cobStatus.Items.Remove(RessourcenStatus.Reparatur);
			cobStatus.Items.Remove(RessourcenStatus.Wartung);
			ucArbeitskraft.User = user;
			ucArbeitskraft.Typ = StrukturTyp.Arbeitskraft;
			// The team's fields mark it changed in edit mode (its workers are stored at once).
			ChangedHandlerInstallieren(tabTeam);
			// OK hands back whatever team is loaded at that moment, which can be null.
			buOK.Click += delegate { GewaehlteArbeitskraftGruppe = team; };
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate
			{
				if (auswahl)
					buOK.PerformClick();
				else
					Bearbeiten();
			};
			buZuordnen.Click += new EventHandler(buZuordnen_Click);
			buEntfernen.Click += new EventHandler(buEntfernen_Click);
			// With a start number the search runs through the text box, which the panel watches;
			// otherwise it is started directly.
			if (startNummer != "")
				ucSuchPanel.tbSuche.Text = startNummer;
			else
				ListeFüllen();
			foreach (ListViewItem item in ucSuchPanel.ActiveListView.Items)
				if (item.Text == startNummer)
				{
					team = new ArbeitskraftGruppe((int)item.Tag);
					item.Selected = true;
				}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>The one the user picked; null until one is confirmed.</summary>
		public ArbeitskraftGruppe GewaehlteArbeitskraftGruppe { get; set; }

		protected override IDatensatz Datensatz { get { return team; } }

		/// <summary>Runs the panel's search again (it searches as its text or kind changes).</summary>
		private void ListeFüllen()
		{
			ucSuchPanel.AbfrageBeginnen(ucSuchPanel.tbSuche.Text, ucSuchPanel.cobSuchArt.Text);
		}

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Reacts only to a single selected row that differs from the loaded team.
			if (lv.SelectedItems.Count != 1 || (team != null && team.ID == (int)lv.SelectedItems[0].Tag))
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// If the user cancels the save prompt, the previous team stays loaded.
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(false);
			team = new ArbeitskraftGruppe(id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// A null team clears every field and, through ArbeitskräfteLaden, the worker list.
			tbNummer.Text = team == null ? "" : team.Nummer;
			tbBezeichnung.Text = team == null ? "" : team.Bezeichnung;
			tbMatchCode.Text = team == null ? "" : team.MatchCode;
			cobSpezifikation.SelectedItem = team == null ? null : team.SpStatus;
			cobStatus.SelectedItem = team == null ? null : team.StatusRessource;
			tbBemerkung.Text = team == null ? "" : team.Bemerkung;
			ArbeitskräfteLaden();
		}

		/// <summary>The team's workers.</summary>
		private void ArbeitskräfteLaden()
		{
			lvArbeitskräfte.Items.Clear();
			if (team == null)
				return;
			foreach (Arbeitskraft ak in team.ArbeitskraftListe)
			{
				ListViewItem item = new ListViewItem(new string[] { ak.Nummer, ak.Bezeichnung });
				// buEntfernen_Click casts this Tag back to the worker it removes.
				item.Tag = ak;
				lvArbeitskräfte.Items.Add(item);
			}
		}

		private void buZuordnen_Click(object sender, EventArgs e)
		{
			Arbeitskraft ak = ucArbeitskraft.Ressource as Arbeitskraft;
			if (team == null || ak == null)
				return;
			try
			{
				// The check runs before the save, so a refused assignment throws without storing
				// anything; the picker then keeps its choice.
				team.CheckZuordnung(ak);
				team.SaveArbeitskraftZuordnung(ak);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// The picker is cleared and the list reloaded only after a successful save.
			ucArbeitskraft.Ressource = null;
			ArbeitskräfteLaden();
		}

		private void buEntfernen_Click(object sender, EventArgs e)
		{
			if (team == null || lvArbeitskräfte.SelectedItems.Count != 1)
				return;
			try
			{
				team.LöscheArbeitskraftZuordnung((Arbeitskraft)lvArbeitskräfte.SelectedItems[0].Tag);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			// The list is reloaded even after a failed removal, so it shows what is stored.
			ArbeitskräfteLaden();
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(true);
			try
			{
				// If creating the team fails, the previous team stays and edit mode is not
				// entered.
				team = new ArbeitskraftGruppe();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (team == null)
				return;
			try
			{
				// Reads the team again once it is locked.
				team.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			// With no team there is nothing to save, which counts as success.
			if (team == null)
				return true;
			try
			{
				team.Nummer = tbNummer.Text;
				team.Bezeichnung = tbBezeichnung.Text;
				team.MatchCode = tbMatchCode.Text;
				team.SpStatus = (SpezifikationStatus)cobSpezifikation.SelectedItem;
				team.StatusRessource = (RessourcenStatus)cobStatus.SelectedItem;
				team.Bemerkung = tbBemerkung.Text;
				team.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				// Returning false leaves edit mode on, so the entries can be corrected.
				return false;
			}
			team.LeaveEditmode();
			ListeFüllen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (team != null)
			{
				// IsNew is read before Reject. A new team is dropped, and an existing one is
				// reloaded by its ID so unsaved field values are thrown away.
				bool neu = team.IsNew;
				team.Reject();
				team = neu ? null : new ArbeitskraftGruppe(team.ID);
			}
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Löschen()
		{
			if (team == null)
				return;
			try
			{
				// The team is cleared only when Delete succeeds; edit mode is switched off in
				// either case.
				team.Delete();
				team = null;
				MaskenLaden();
				ListeFüllen();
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
			// Both tabs follow edit mode, and assigning or removing workers is possible only while
			// editing.
			SetEditable(tcTeam, an);
			buZuordnen.Enabled = an;
			buEntfernen.Enabled = an;
		}

		/// <summary>
		/// The team tab puts each label and field on one row, 32 pixels apart; the fourth row
		/// (index 3) sits at y = 16 + 3 × 32 = 112.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new TeamSuchPanel();
			tcTeam = new FenvitoTabControl();
			tabTeam = new TabPage(Sprachtools.Translate("Team"));
			tabArbeitskräfte = new TabPage(Sprachtools.Translate("Arbeitskräfte"));
			tbNummer = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbMatchCode = new FenvitoTextBox();
			cobSpezifikation = new FenvitoComboBox();
			cobStatus = new FenvitoComboBox();
			tbBemerkung = new FenvitoTextBox();
			lvArbeitskräfte = new FenvitoListView();
			ucArbeitskraft = new RessourcenPicker();
			buZuordnen = new Button();
			buEntfernen = new Button();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 416, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcTeam.SetBounds(420, 56, 428, 360);
			tcTeam.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcTeam.Controls.Add(tabTeam);
			tcTeam.Controls.Add(tabArbeitskräfte);
			cobSpezifikation.DropDownStyle = ComboBoxStyle.DropDownList;
			cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Matchcode", "Spezifikation", "Status", "Bemerkung" };
			Control[] felder = { tbNummer, tbBezeichnung, tbMatchCode, cobSpezifikation, cobStatus, tbBemerkung };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 140, 21);
				felder[i].SetBounds(150, 16 + i * 32, 250, 21);
				tabTeam.Controls.Add(label);
				tabTeam.Controls.Add(felder[i]);
			}
			tbBemerkung.Multiline = true;
			tbBemerkung.Height = 120;
			lvArbeitskräfte.View = View.Details;
			lvArbeitskräfte.FullRowSelect = true;
			lvArbeitskräfte.HideSelection = false;
			lvArbeitskräfte.MultiSelect = false;
			lvArbeitskräfte.Columns.Add(Sprachtools.Translate("Nummer"), 100);
			lvArbeitskräfte.Columns.Add(Sprachtools.Translate("Bezeichnung"), 240);
			lvArbeitskräfte.SetBounds(8, 8, 404, 240);
			lvArbeitskräfte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ucArbeitskraft.SetBounds(8, 256, 404, 24);
			ucArbeitskraft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			buZuordnen.Text = Sprachtools.Translate("Zuordnen");
			buZuordnen.SetBounds(8, 288, 120, 25);
			buEntfernen.Text = Sprachtools.Translate("Entfernen");
			buEntfernen.SetBounds(136, 288, 120, 25);
			foreach (Button b in new Button[] { buZuordnen, buEntfernen })
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			// The page's size in the tab control, from which the anchors take their distances (not its first 200 x 100).
			tabArbeitskräfte.Size = new System.Drawing.Size(421, 335);
			tabArbeitskräfte.Controls.Add(lvArbeitskräfte);
			tabArbeitskräfte.Controls.Add(ucArbeitskraft);
			tabArbeitskräfte.Controls.Add(buZuordnen);
			tabArbeitskräfte.Controls.Add(buEntfernen);
			ClientSize = new System.Drawing.Size(848, 460);
			Controls.Add(tcTeam);
			Controls.Add(ucSuchPanel);
			Name = "ArbeitskraftGruppeFormular";
			Text = Sprachtools.Translate("Teams");
			ResumeLayout(false);
		}
	}
}
