/*
 * For one production order, the dialog lists its work steps on the left and, for the step selected
 * there, the stored withdrawal proposals (article, storage place, reserved quantity) on the right.
 * The constructor rejects orders in status Erstellt or Terminiert and then fills the step list.
 * Selecting a row raises SelectedIndexChanged, which stores that step in aktTechPos and reloads
 * the right list through FillListViewEntnahme. Simulated orders take their steps from loaded
 * resource bookings, with planned start and end times. Other orders take them from the technology
 * positions and show "-" for the times.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Fenvito.Globalization;
using ArtikelModul;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using LagerModul;
using Benutzerverwaltung;


namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Zusammenfassung für Entnahmeübersicht.
	/// </summary>
	public class EntnahmeübersichtDialog : FenvitoDialog
	{
		#region Member Variables
		private ColumnHeader chZeitraumanfang;
		private System.Windows.Forms.GroupBox gbEntnahme;
		private WindowsControlLibrary.FenvitoListView lvEntnahme;
		private ColumnHeader chArtNrEntnahme;
		private ColumnHeader chLagerBereichEntnahme;
		private ColumnHeader chBezEntnahme;
		private ColumnHeader chMengeEntnahme;
		private ColumnHeader chArbeitsgang;
		private ColumnHeader chZeitraumende;
		private System.Windows.Forms.GroupBox gbArbeitsgang;
		private WindowsControlLibrary.FenvitoListView lvArbeitsgang;
		private System.ComponentModel.IContainer components;
		private ColumnHeader chArtBezeichnungEntnahme;
		private ColumnHeader chArbeitsgangNummer;
		/// <summary>
		/// Step whose proposals are shown on the right; null when no row is selected, which leaves
		/// the right list empty.
		/// </summary>
		private PPS.Planung.Technologien.TechnologiePosition aktTechPos;
		private Fertigungsauftrag auftrag;
		/// <summary>
		/// Proposals last loaded for aktTechPos; replaced on every selection change.
		/// </summary>
		private EntnahmevorschlagCollection aktEvc;
		/// <summary>
		/// Quantity format, set only by the order-taking constructor.
		/// </summary>
		private string einheitenFormat = "";
		#endregion Member Variables

		/// <summary>
		/// Default-Konstruktor
		/// </summary>
		public EntnahmeübersichtDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public EntnahmeübersichtDialog(Fertigungsauftrag fa)
		{
			InitializeComponent();

			// Only these two statuses are rejected; every other status is accepted.
			if(fa.Status == FertigungsauftragStatus.Erstellt || fa.Status == FertigungsauftragStatus.Terminiert)
				throw new ApplicationException(Sprachtools.Translate("Es existieren keine Dispositionsdaten!"));

			// If the configured decimal count is 2, this gives "n2", so quantities show with group
			// separators and two decimals.
			einheitenFormat = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

			this.auftrag = fa;
			// Must come after assigning auftrag, because filling reads it.
			FillListViewArbeitsgang();
		}

		private void FillListViewArbeitsgang()
		{
			// Dialog füllen
			if(auftrag.Simuliert)
			{
				// Each booking becomes its own row, so a step with several bookings appears
				// several times.
				ArrayList ressBelegungen = auftrag.RessourcenbelegungenLaden();
				
				foreach(PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung rb in ressBelegungen)
				{
					// Throws if a booking refers to a position that is not in the order's
					// technology.
					PPS.Planung.Technologien.TechnologiePosition techPos = this.FindTechPosByID(rb.TechPosID);
					PPS.Planung.Arbeitsgänge.Arbeitsgang arbeitsgang = techPos.Arbeitsgang;
					// The array is sized to the column count so every SubItems index exists before
					// it is set by column Index.
					ListViewItem li = new ListViewItem(new string[lvArbeitsgang.Columns.Count]);
					li.SubItems[chArbeitsgang.Index].Text = arbeitsgang.Bezeichnung;
					li.SubItems[chArbeitsgangNummer.Index].Text = arbeitsgang.Nummer;
					li.SubItems[chZeitraumanfang.Index].Text = rb.DateVon.ToString("dd:MM:yy HH:mm");
					li.SubItems[chZeitraumende.Index].Text = rb.DateBis.ToString("dd:MM:yy HH:mm");
					// Read back by the selection handler to know which step's proposals to load.
					li.Tag = techPos;
					lvArbeitsgang.Items.Add(li);
				}
			}
			else //einfache Füllung (z.B. falls der Auftrag nicht simuliert wurde)
			{
				foreach(PPS.Planung.Technologien.TechnologiePosition techPos in auftrag.Technologie.Positioncollection)
				{
					PPS.Planung.Arbeitsgänge.Arbeitsgang arbeitsgang = techPos.Arbeitsgang;
					ListViewItem li = new ListViewItem(new string[lvArbeitsgang.Columns.Count]);
					li.SubItems[chArbeitsgang.Index].Text = arbeitsgang.Bezeichnung;
					li.SubItems[chArbeitsgangNummer.Index].Text = arbeitsgang.Nummer;
					li.SubItems[chZeitraumanfang.Index].Text = Sprachtools.Translate("-");
					li.SubItems[chZeitraumende.Index].Text = Sprachtools.Translate("-");
					li.Tag = techPos;
					lvArbeitsgang.Items.Add(li);
				}
			}

			// Dialog fertig gefüllt
			if(lvArbeitsgang.Items.Count>0)
			{
				// Selecting the first row fires SelectedIndexChanged, which fills the right list;
				// with no rows it stays empty.
				lvArbeitsgang.Items[0].Focused = true;
				lvArbeitsgang.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Linear search by PosID that returns the first match and throws if there is none.
		/// </summary>
		private PPS.Planung.Technologien.TechnologiePosition FindTechPosByID(int techPosID)
		{
			foreach(PPS.Planung.Technologien.TechnologiePosition techPos in this.auftrag.Technologie.Positioncollection)
			{
				if(techPos.PosID == techPosID) return techPos;
			}
			throw new ApplicationException(Sprachtools.Translate("Es herrscht ein ID - Missmatch!"));
		}

		private void FillListViewEntnahme()
		{
			// Cleared first, so a deselection or a step without proposals leaves an empty list.
			lvEntnahme.Items.Clear();

			if(this.aktTechPos==null)
				return;

			this.aktEvc = EntnahmevorschlagCollection.Load(this.aktTechPos);

			foreach(Entnahmevorschlag evs in this.aktEvc)
			{
				ListViewItem li = new ListViewItem(new string[lvEntnahme.Columns.Count]);
				// Article and storage place are loaded separately for every proposal row.
				Artikel art = Artikel.Load(evs.VarID);
				li.SubItems[this.chArtNrEntnahme.Index].Text = art.Artikelnummer;
				li.SubItems[this.chArtBezeichnungEntnahme.Index].Text = art.Bezeichnung;
				LagerPlatz lp = LagerManager.GetLagerPlatz(User.Current, evs.LagerPlatzID);
				li.SubItems[this.chLagerBereichEntnahme.Index].Text = lp.Nummer.ToString();
				// Shows warehouse / area / place, passed through translation as a format template.
				li.SubItems[this.chBezEntnahme.Index].Text = Sprachtools.Translate("{0} / {1} / {2}", lp.LagerBereich.Lager.Bezeichnung, lp.LagerBereich.Bezeichnung, lp.Bezeichnung);
				li.SubItems[this.chMengeEntnahme.Index].Text = evs.Menge.ToString(einheitenFormat);
 
				
				li.Tag = evs;

				lvEntnahme.Items.Add(li);
			}
		}

		#region Event-Handler
		private void lvArbeitsgang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is on, but only the first selected row drives the right list.
			if(this.lvArbeitsgang.SelectedIndices.Count > 0)
				this.aktTechPos = (PPS.Planung.Technologien.TechnologiePosition)this.lvArbeitsgang.SelectedItems[0].Tag;
			else this.aktTechPos = null;
			this.FillListViewEntnahme();
		}
		#endregion Event-Handler

		#region Dispose
		/// <summary>
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EntnahmeübersichtDialog));
			this.chZeitraumanfang = new System.Windows.Forms.ColumnHeader();
			this.gbEntnahme = new System.Windows.Forms.GroupBox();
			this.lvEntnahme = new WindowsControlLibrary.FenvitoListView();
			this.chArtBezeichnungEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chArtNrEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chBezEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chLagerBereichEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chMengeEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chZeitraumende = new System.Windows.Forms.ColumnHeader();
			this.gbArbeitsgang = new System.Windows.Forms.GroupBox();
			this.lvArbeitsgang = new WindowsControlLibrary.FenvitoListView();
			this.chArbeitsgangNummer = new System.Windows.Forms.ColumnHeader();
			this.gbEntnahme.SuspendLayout();
			this.gbArbeitsgang.SuspendLayout();
			this.SuspendLayout();
			// 
			// chZeitraumanfang
			// 
			this.chZeitraumanfang.Text = "geplanter Start";
			this.chZeitraumanfang.Width = 105;
			// 
			// gbEntnahme
			// 
			this.gbEntnahme.Controls.Add(this.lvEntnahme);
			this.gbEntnahme.Location = new System.Drawing.Point(408, 0);
			this.gbEntnahme.Name = "gbEntnahme";
			this.gbEntnahme.Size = new System.Drawing.Size(552, 400);
			this.gbEntnahme.TabIndex = 11;
			this.gbEntnahme.TabStop = false;
			this.gbEntnahme.Text = "reservierte Materialien und Baugruppen";
			// 
			// lvEntnahme
			// 
			this.lvEntnahme.AllowColumnReorder = true;
			this.lvEntnahme.BackColor = System.Drawing.SystemColors.Window;
			this.lvEntnahme.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chArtBezeichnungEntnahme,
																						 this.chArtNrEntnahme,
																						 this.chBezEntnahme,
																						 this.chLagerBereichEntnahme,
																						 this.chMengeEntnahme});
			this.lvEntnahme.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEntnahme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEntnahme.FullRowSelect = true;
			this.lvEntnahme.GridLines = true;
			this.lvEntnahme.HideSelection = false;
			this.lvEntnahme.Location = new System.Drawing.Point(3, 17);
			this.lvEntnahme.MultiSelect = true;
			this.lvEntnahme.Name = "lvEntnahme";
			this.lvEntnahme.Protected = false;
			this.lvEntnahme.Size = new System.Drawing.Size(546, 380);
			this.lvEntnahme.TabIndex = 4;
			this.lvEntnahme.View = System.Windows.Forms.View.Details;
			// 
			// chArtBezeichnungEntnahme
			// 
			this.chArtBezeichnungEntnahme.Text = "Bezeichnung";
			this.chArtBezeichnungEntnahme.Width = 87;
			// 
			// chArtNrEntnahme
			// 
			this.chArtNrEntnahme.Text = "Nummer";
			this.chArtNrEntnahme.Width = 71;
			// 
			// chBezEntnahme
			// 
			this.chBezEntnahme.Text = "Lagerplatzbezeichnung";
			this.chBezEntnahme.Width = 145;
			// 
			// chLagerBereichEntnahme
			// 
			this.chLagerBereichEntnahme.Text = "Lagerplatznummer";
			this.chLagerBereichEntnahme.Width = 118;
			// 
			// chMengeEntnahme
			// 
			this.chMengeEntnahme.Text = "reservierte Menge";
			this.chMengeEntnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeEntnahme.Width = 120;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Bezeichnung";
			this.chArbeitsgang.Width = 100;
			// 
			// chZeitraumende
			// 
			this.chZeitraumende.Text = "geplantes Ende";
			this.chZeitraumende.Width = 105;
			// 
			// gbArbeitsgang
			// 
			this.gbArbeitsgang.Controls.Add(this.lvArbeitsgang);
			this.gbArbeitsgang.Location = new System.Drawing.Point(0, 0);
			this.gbArbeitsgang.Name = "gbArbeitsgang";
			this.gbArbeitsgang.Size = new System.Drawing.Size(408, 400);
			this.gbArbeitsgang.TabIndex = 8;
			this.gbArbeitsgang.TabStop = false;
			this.gbArbeitsgang.Text = "disponierte Arbeitsgänge";
			// 
			// lvArbeitsgang
			// 
			this.lvArbeitsgang.AllowColumnReorder = true;
			this.lvArbeitsgang.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitsgang.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chArbeitsgang,
																							this.chArbeitsgangNummer,
																							this.chZeitraumanfang,
																							this.chZeitraumende});
			this.lvArbeitsgang.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitsgang.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitsgang.FullRowSelect = true;
			this.lvArbeitsgang.GridLines = true;
			this.lvArbeitsgang.HideSelection = false;
			this.lvArbeitsgang.Location = new System.Drawing.Point(3, 17);
			this.lvArbeitsgang.MultiSelect = true;
			this.lvArbeitsgang.Name = "lvArbeitsgang";
			this.lvArbeitsgang.Protected = false;
			this.lvArbeitsgang.Size = new System.Drawing.Size(402, 380);
			this.lvArbeitsgang.TabIndex = 0;
			this.lvArbeitsgang.View = System.Windows.Forms.View.Details;
			this.lvArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgang_SelectedIndexChanged);
			// 
			// chArbeitsgangNummer
			// 
			this.chArbeitsgangNummer.Text = "Nummer";
			this.chArbeitsgangNummer.Width = 80;
			// 
			// EntnahmeübersichtDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(960, 439);
			this.Controls.Add(this.gbEntnahme);
			this.Controls.Add(this.gbArbeitsgang);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EntnahmeübersichtDialog";
			this.Text = "Dispositionsübersicht";
			this.Controls.SetChildIndex(this.gbArbeitsgang, 0);
			this.Controls.SetChildIndex(this.gbEntnahme, 0);
			this.gbEntnahme.ResumeLayout(false);
			this.gbArbeitsgang.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Vom Windows Form-Designer generierter Code
	}
}
