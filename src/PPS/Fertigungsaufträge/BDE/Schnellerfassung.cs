using System;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// The quick entry of operating data (menu "Betriebsdatenerfassung", MainWindow.Produktion.cs). No part
	/// of the first commit holds it: the order is found by its number, an operation of it chosen,
	/// and the reported quantities and the worker's or machine's time are booked on the operation
	/// through the position's own BDE methods (MengenMelden, ZeitErfassen, SaveMengen), in one
	/// transaction, as the BDE dialog books them.
	/// </summary>
	public class Schnellerfassung : FenvitoBaseForm
	{
		private TextBox tbAuftrag;
		private Button buLaden;
		private ComboBox cbArbeitsgang;
		private RessourcenPicker ucMitarbeiter;
		private RessourcenPicker ucMaschine;
		private EinheitenControl ucZurückgemeldet;
		private EinheitenControl ucAusschuss;
		private EinheitenControl ucZeit;
		private EinheitenControl ucZeitMaschine;
		private Button buBuchen;

		public Schnellerfassung() : base(LizenzTyp.PPS, "")
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.tbAuftrag = new TextBox();
			this.buLaden = new Button();
			this.cbArbeitsgang = new ComboBox();
			this.ucMitarbeiter = new RessourcenPicker();
			this.ucMaschine = new RessourcenPicker();
			this.ucZurückgemeldet = new EinheitenControl();
			this.ucAusschuss = new EinheitenControl();
			this.ucZeit = new EinheitenControl();
			this.ucZeitMaschine = new EinheitenControl();
			this.buBuchen = new Button();
			this.SuspendLayout();
			this.buLaden.Text = Sprachtools.Translate("Auftrag laden");
			this.buLaden.Click += new EventHandler(this.buLaden_Click);
			this.cbArbeitsgang.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbArbeitsgang.SelectedIndexChanged += new EventHandler(this.cbArbeitsgang_SelectedIndexChanged);
			this.ucMitarbeiter.Typ = StrukturTyp.Arbeitskraft;
			this.ucMaschine.Typ = StrukturTyp.Maschine;
			this.buBuchen.Text = Sprachtools.Translate("Buchen");
			this.buBuchen.Click += new EventHandler(this.buBuchen_Click);
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Dock = DockStyle.Fill;
			tlp.ColumnCount = 2;
			Zeile(tlp, "Auftragsnummer", tbAuftrag);
			Zeile(tlp, "", buLaden);
			Zeile(tlp, "Arbeitsgang", cbArbeitsgang);
			Zeile(tlp, "Mitarbeiter", ucMitarbeiter);
			Zeile(tlp, "Maschine", ucMaschine);
			Zeile(tlp, "Zurückgemeldet", ucZurückgemeldet);
			Zeile(tlp, "Ausschuss", ucAusschuss);
			Zeile(tlp, "Zeit Mitarbeiter", ucZeit);
			Zeile(tlp, "Zeit Maschine", ucZeitMaschine);
			Zeile(tlp, "", buBuchen);
			this.Controls.Add(tlp);
			this.Text = Sprachtools.Translate("Betriebsdatenerfassung");
			this.ResumeLayout(false);
		}

		private static void Zeile(TableLayoutPanel tlp, string text, Control control)
		{
			Label label = new Label();
			label.Text = Sprachtools.Translate(text);
			label.AutoSize = true;
			tlp.Controls.Add(label);
			control.Dock = DockStyle.Fill;
			tlp.Controls.Add(control);
		}

		/// <summary>Loads the order with the entered number and lists its operations.</summary>
		private void buLaden_Click(object sender, EventArgs e)
		{
			try
			{
				Fertigungsauftrag auftrag = new Fertigungsauftrag(int.Parse(tbAuftrag.Text), false);
				cbArbeitsgang.Items.Clear();
				foreach (FertigungsauftragPosition fap in auftrag.GetAllePositionen())
				{
					if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
						cbArbeitsgang.Items.Add(new ArbeitsgangEintrag(fap));
				}
				if (cbArbeitsgang.Items.Count > 0)
					cbArbeitsgang.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>Empties the inputs, in the chosen operation's units.</summary>
		private void cbArbeitsgang_SelectedIndexChanged(object sender, EventArgs e)
		{
			FertigungsauftragPosition fap = GewählterArbeitsgang;
			if (fap == null)
				return;
			ucZurückgemeldet.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
			ucAusschuss.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
			ucZeit.WertEinheit = new WertEinheit(0.0M, fap.IstZeit.AktEinheit);
			ucZeitMaschine.WertEinheit = new WertEinheit(0.0M, fap.IstZeitMaschine.AktEinheit);
		}

		private FertigungsauftragPosition GewählterArbeitsgang
		{
			get { return (cbArbeitsgang.SelectedItem == null) ? null : ((ArbeitsgangEintrag)cbArbeitsgang.SelectedItem).Position; }
		}

		/// <summary>
		/// Books the entries on the chosen operation: the quantities (the reported quantity is
		/// gross, scrap included), then each non-zero time, then saves the quantities.
		/// </summary>
		private void buBuchen_Click(object sender, EventArgs e)
		{
			FertigungsauftragPosition fap = GewählterArbeitsgang;
			if (fap == null)
				return;
			PPS.Ressourcen.Arbeitskraft arbeitskraft = (PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource;
			PPS.Ressourcen.Maschine maschine = (PPS.Ressourcen.Maschine)ucMaschine.Ressource;
			Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				fap.MengenMelden(ucZurückgemeldet.WertEinheit, ucAusschuss.WertEinheit, new WertEinheit(0, ucAusschuss.WertEinheit.AktEinheit), new WertEinheit(0, ucAusschuss.WertEinheit.AktEinheit), arbeitskraft, maschine, false);
				if (ucZeit.Wert != 0M)
					fap.ZeitErfassen(ucZeit.WertEinheit, arbeitskraft, null, false);
				if (ucZeitMaschine.Wert != 0M)
					fap.ZeitErfassen(ucZeitMaschine.WertEinheit, null, maschine, false);
				fap.SaveMengen();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				cbArbeitsgang_SelectedIndexChanged(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(ex.Message, Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>An operation in the list: its position number and name.</summary>
		private class ArbeitsgangEintrag
		{
			public readonly FertigungsauftragPosition Position;

			public ArbeitsgangEintrag(FertigungsauftragPosition position)
			{
				Position = position;
			}

			public override string ToString()
			{
				return Position.PositionsNummerText + " " + Position.Bezeichnung;
			}
		}
	}
}
