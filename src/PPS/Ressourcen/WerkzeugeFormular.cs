using System;
using System.Windows.Forms;
using CallaTia;
using Fenvito.Globalization;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Mask of the tools, opened by the main menu and, to pick one, by the tool and resource
	/// pickers. The search panel lists the tools; the tab shows the selected one (number, name, work
	/// area, costs, note). A new tool gets its header row when it is saved; a stored one is edited
	/// under its lock.
	/// </summary>
	public class WerkzeugeFormular : FenvitoBaseForm
	{
		private readonly bool auswahl;
		private readonly string startNummer;
		private WerkzeugSuchPanel ucSuchPanel;
		private FenvitoTabControl tcWerkzeug;
		private TabPage tabWerkzeug;
		private FenvitoTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private OrganisationseinheitPicker ucWerkbereich;
		private DecimalTextBox tbKostenTA;
		private DecimalTextBox tbKostenTS;
		private FenvitoTextBox tbBemerkung;
		private Werkzeug werkzeug;

		/// <summary>The window opened from the menu, not for picking.</summary>
		public WerkzeugeFormular() : this(false, "")
		{
		}

		/// <param name="auswahl">Opened to pick one (OK hands it back).</param>
		/// <param name="startNummer">The number of the tool shown first.</param>
		public WerkzeugeFormular(bool auswahl, string startNummer) : base(LizenzTyp.PPS, "51")
		{
			this.auswahl = auswahl;
			this.startNummer = startNummer;
			InitializeComponent();
			ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
			// The tool's fields mark it changed in edit mode.
			ChangedHandlerInstallieren(tabWerkzeug);
			ucSuchPanel.VorauswahlSetzen(startNummer);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate
			{
				if (auswahl)
					buOK.PerformClick();
				else
					Bearbeiten();
			};
			InitFenvitoBaseClass(ucSuchPanel, tcWerkzeug, auswahl);
			if (!auswahl)
				ucSuchPanel.SucheBeginnen();
			PrepareButtons(auswahl);
			UpdateButtonLocation();
			buOK.Click += delegate { GewaehltesWerkzeug = werkzeug; };
			foreach (ListViewItem item in ucSuchPanel.ActiveListView.Items)
				if (item.Text == startNummer)
					werkzeug = new Werkzeug((int)item.Tag);
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>The one the user picked; null until one is confirmed.</summary>
		public Werkzeug GewaehltesWerkzeug { get; set; }

		protected override IDatensatz Datensatz { get { return werkzeug; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			if (lv.SelectedItems.Count != 1 || (werkzeug != null && werkzeug.ID == (int)lv.SelectedItems[0].Tag))
				return;
			// Saving searches again and selects the saved tool's row: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(false);
			werkzeug = new Werkzeug(id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			LeereMaskeLaden(tabWerkzeug);
			if (werkzeug == null)
				return;
			tbNummer.Text = werkzeug.Nummer;
			tbBezeichnung.Text = werkzeug.Bezeichnung;
			ucWerkbereich.Organisationseinheit = werkzeug.Werkbereich;
			tbKostenTA.Value = werkzeug.Kostenobjekt.KostenTA;
			tbKostenTS.Value = werkzeug.Kostenobjekt.KostenTSMasch;
			tbBemerkung.Text = werkzeug.Bemerkung;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(true);
			werkzeug = new Werkzeug();
			werkzeug.SetModified();
			MaskenLaden();
			Editiermodus(true);
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (werkzeug == null)
				return;
			try
			{
				werkzeug.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// Read again under the lock: another user may have saved it meanwhile.
			werkzeug = new Werkzeug(werkzeug.ID);
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (werkzeug == null)
				return true;
			if (!ValidateAllControls(tcWerkzeug))
				return false;
			try
			{
				werkzeug.Nummer = tbNummer.Text;
				werkzeug.Bezeichnung = tbBezeichnung.Text;
				werkzeug.Werkbereich = (Werkbereich)ucWerkbereich.Organisationseinheit;
				werkzeug.Kostenobjekt.KostenTA = tbKostenTA.Value;
				werkzeug.Kostenobjekt.KostenTSMasch = tbKostenTS.Value;
				werkzeug.Bemerkung = tbBemerkung.Text;
				werkzeug.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			werkzeug.LeaveEditmode();
			ucSuchPanel.VorauswahlSetzen(werkzeug.Nummer);
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (werkzeug != null)
			{
				werkzeug.LeaveEditmode();
				werkzeug = werkzeug.IsNew ? null : new Werkzeug(werkzeug.ID);
			}
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Löschen()
		{
			if (werkzeug == null)
				return;
			try
			{
				if (!werkzeug.IsNew)
					werkzeug.Delete();
				werkzeug = null;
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
			SetEditable(tcWerkzeug, an);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new WerkzeugSuchPanel();
			tcWerkzeug = new FenvitoTabControl();
			tabWerkzeug = new TabPage(Sprachtools.Translate("Werkzeug"));
			tbNummer = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			ucWerkbereich = new OrganisationseinheitPicker();
			tbKostenTA = new DecimalTextBox();
			tbKostenTS = new DecimalTextBox();
			tbBemerkung = new FenvitoTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 360, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcWerkzeug.SetBounds(364, 56, 428, 360);
			tcWerkzeug.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcWerkzeug.Controls.Add(tabWerkzeug);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Werkbereich", "Rüstkosten", "Stückkosten Maschine", "Bemerkung" };
			Control[] felder = { tbNummer, tbBezeichnung, ucWerkbereich, tbKostenTA, tbKostenTS, tbBemerkung };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 140, 21);
				felder[i].SetBounds(150, 16 + i * 32, 250, 24);
				tabWerkzeug.Controls.Add(label);
				tabWerkzeug.Controls.Add(felder[i]);
			}
			tbBemerkung.Multiline = true;
			tbBemerkung.Height = 120;
			ClientSize = new System.Drawing.Size(792, 460);
			Controls.Add(tcWerkzeug);
			Controls.Add(ucSuchPanel);
			Name = "WerkzeugeFormular";
			Text = Sprachtools.Translate("Werkzeuge");
			ResumeLayout(false);
		}
	}
}
