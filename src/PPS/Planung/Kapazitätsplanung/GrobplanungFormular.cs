using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)

	/// <summary>
	/// Rough-cut planning's window, opened from the main menu and, for one order, from the order
	/// list. No part of the first commit holds it: the search panel of an order's rough plans on
	/// the left, the chart (ScrollablePictureBox) on the right, and buttons to schedule the order
	/// forward or backward from a date, zoom, save and delete the plan shown.
	/// </summary>
	public class GrobplanungFormular : FenvitoBaseForm
	{
		private GrobplanungSuchPanel suchPanel;
		private ScrollablePictureBox chart;
		private Panel panelOben;
		private FenvitoDateTimePicker dtDatum;
		private Button buVorwärts;
		private Button buRückwärts;
		private Button buZoomIn;
		private Button buZoomOut;
		private Button buSpeichern;
		private Button buLöschen;
		private Grobplanung planung;

		public GrobplanungFormular() : base(LizenzTyp.PPS, "")
		{
			InitializeComponent();
		}

		/// <summary>The window for one order, its rough plans listed.</summary>
		public GrobplanungFormular(Fertigungsauftrag auftrag) : this()
		{
			this.suchPanel.ucAufträge.Fertigungsauftrag = auftrag;
		}

		private void Planen(bool vorwärts)
		{
			Fertigungsauftrag fa = this.suchPanel.Auftrag;
			if (fa == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Fertigungsauftrag aus."));
				return;
			}
			PlanungVerwerfen();
			this.planung = new Grobplanung(fa.ID, vorwärts ? Planungstyp.vorwärts : Planungstyp.rückwärts);
			this.planung = this.chart.Visualisieren(fa, vorwärts, this.dtDatum.Value, this.planung);
			this.suchPanel.SucheBeginnen();
		}

		/// <summary>The plan shown is let go: one not saved is rejected (Grobplanung stores its row when it is made), and its row leaves the list.</summary>
		private void PlanungVerwerfen()
		{
			Grobplanung alt = this.planung;
			this.planung = null;
			if (alt != null && alt.IsNew)
			{
				alt.Reject();
				this.suchPanel.GrobplanungListView.DeleteItem(alt.ID);
			}
		}

		private void suchPanel_Auswahl(object sender, EventArgs e)
		{
			if (this.suchPanel.GrobplanungListView.SelectedItems.Count != 1)
				return;
			int id = (int)this.suchPanel.GrobplanungListView.SelectedItems[0].Tag;
			if (this.planung != null && this.planung.ID == id)
				return;
			PlanungVerwerfen();
			this.planung = new Grobplanung(id);
			this.chart.GeplantenAuftragAnzeigen(this.planung);
		}

		protected override void OnClosed(EventArgs e)
		{
			PlanungVerwerfen();
			base.OnClosed(e);
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			if (this.planung != null)
				this.planung.Save();
			this.suchPanel.SucheBeginnen();
		}

		private void buLöschen_Click(object sender, EventArgs e)
		{
			if (this.planung == null)
				return;
			this.planung.Delete();
			this.planung = null;
			this.chart.Clear();
			this.suchPanel.SucheBeginnen();
		}

		private void InitializeComponent()
		{
			this.suchPanel = new GrobplanungSuchPanel();
			this.chart = new ScrollablePictureBox();
			this.panelOben = new Panel();
			this.dtDatum = new FenvitoDateTimePicker();
			this.buVorwärts = new Button();
			this.buRückwärts = new Button();
			this.buZoomIn = new Button();
			this.buZoomOut = new Button();
			this.buSpeichern = new Button();
			this.buLöschen = new Button();
			this.SuspendLayout();

			this.suchPanel.Dock = DockStyle.Left;
			this.suchPanel.Width = 320;
			this.suchPanel.GrobplanungListView.SelectedIndexChanged += new EventHandler(suchPanel_Auswahl);

			this.panelOben.Dock = DockStyle.Top;
			this.panelOben.Height = 32;
			this.dtDatum.Location = new System.Drawing.Point(4, 4);
			this.dtDatum.Size = new System.Drawing.Size(160, 21);
			this.dtDatum.Value = DateTime.Now;
			Button[] knöpfe = { this.buVorwärts, this.buRückwärts, this.buZoomIn, this.buZoomOut, this.buSpeichern, this.buLöschen };
			string[] texte = { "Vorwärts", "Rückwärts", "+", "-", "Speichern", "Löschen" };
			for (int i = 0; i < knöpfe.Length; i++)
			{
				knöpfe[i].Text = Sprachtools.Translate(texte[i]);
				knöpfe[i].Location = new System.Drawing.Point(170 + i * 80, 4);
				knöpfe[i].Size = new System.Drawing.Size(76, 23);
				this.panelOben.Controls.Add(knöpfe[i]);
			}
			this.panelOben.Controls.Add(this.dtDatum);
			this.buVorwärts.Click += delegate { Planen(true); };
			this.buRückwärts.Click += delegate { Planen(false); };
			this.buZoomIn.Click += delegate { this.chart.ZoomIn(); };
			this.buZoomOut.Click += delegate { this.chart.ZoomOut(); };
			this.buSpeichern.Click += new EventHandler(buSpeichern_Click);
			this.buLöschen.Click += new EventHandler(buLöschen_Click);

			this.chart.Dock = DockStyle.Fill;

			this.Controls.Add(this.chart);
			this.Controls.Add(this.panelOben);
			this.Controls.Add(this.suchPanel);
			this.ClientSize = new System.Drawing.Size(1000, 600);
			this.Name = "GrobplanungFormular";
			this.Text = Sprachtools.Translate("Grobplanung");
			this.ResumeLayout(false);
		}
	}
}
