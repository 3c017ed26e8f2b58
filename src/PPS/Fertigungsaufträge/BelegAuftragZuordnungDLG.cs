/*
 * Dialog that lists the manufacturing orders already created for the technology of a given
 * production proposal and, on OK, merges the proposal into the entry the user picks. The
 * constructor stores the proposal and fills the list through MaskenLaden. OnClosing checks the
 * selection and asks for confirmation. It then either folds quantities, delivery date and document
 * assignments into a selected proposal, or turns the passed proposal into an order change against
 * a selected order. The caller reads the outcome through BerichtigteProduktionsvorschlag, which
 * stays null when no merge happened.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Ausgehend von einem Übergebenen WaWiBeleg/ DispoVorschlag wird der Benutzer durch ein
	/// Formular gelotst, der es ihm ermöglicht in der Datenbank ein Zuordnung des Beleges an den Produktionsvorschlag zu definieren.
	/// </summary>
	public class BelegAuftragZuordnungDLG : FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbAufträge;
		private WindowsControlLibrary.FenvitoListView lvAufträge;
		private System.ComponentModel.Container components = null;
		private Produktionsvorschlag pv                    = null;
		/// <summary>
		/// Result of the dialog; assigned only in the two merge branches of OnClosing, otherwise
		/// null.
		/// </summary>
		private Produktionsvorschlag sourcePv              = null;

    		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chAuftragNummer;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chZusatzMenge;
		private System.Windows.Forms.ColumnHeader chWunschende;
		private WindowsControlLibrary.FenvitoEinrichtung aktEinrichtung;
        private System.Windows.Forms.ColumnHeader chWawiBeleg;

		public Produktionsvorschlag BerichtigteProduktionsvorschlag
		{
			get{return sourcePv;}
		}

		public BelegAuftragZuordnungDLG(Produktionsvorschlag pv)
		{
			InitializeComponent();
			
			// Without a current user the proposal is not stored and the list is left empty.
			if(User.Current == null)
				return;
			this.pv = pv;

			//Einrichtungsobjekt laden
			aktEinrichtung = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung();

			MaskenLaden();

		}

   
        private void MaskenLaden() 
        {
            if (pv != null)
            {
                string[] columns;
                // Only orders for the technology this proposal produces are listed; each row's Tag
                // keeps the display object that OnClosing reads back.
                foreach (FeAuftragAnzeige feA in Fertigungsauftrag.GetErstellteFertigungsaufträge(pv.ProduzierteTechnologie.ID))
                {
                    if (feA != null)
                    {
                        ListViewItem newLviAuftrag;
                        // One empty string per column makes every SubItems index below valid; the
                        // indices come from the column headers, so designer column order decides
                        // where values land.
                        columns = new string[lvAufträge.Columns.Count];
                        newLviAuftrag = new ListViewItem(columns);
                        newLviAuftrag.SubItems[chAuftragNummer.Index].Text = feA.AuftragNr;
                        newLviAuftrag.SubItems[chTyp.Index].Text						= feA.Art.Bezeichnung;
                        if (feA.Sollmenge != null) 
                        {
                            // The format is "N" plus the decimal places from the setup, e.g. 3
                            // gives "N3" and 1234.5 is shown as 1,234.500 in an English culture.
                            newLviAuftrag.SubItems[chMenge.Index].Text = feA.Sollmenge.ToString("N" + aktEinrichtung.MengenAngabenNKS_PPS);
                        }
                        if (feA.ZusatzMenge != null) 
                            newLviAuftrag.SubItems[chZusatzMenge.Index].Text = feA.ZusatzMenge.ToString("N" + aktEinrichtung.MengenAngabenNKS_PPS);

                        newLviAuftrag.Tag = feA;
                        lvAufträge.Items.Add(newLviAuftrag);
                    }
                }
            }
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			// Any close other than OK skips validation and merging entirely.
			if(DialogResult != DialogResult.OK)
			{
				base.OnClosing(e);
				return;
			}

			if(lvAufträge.SelectedItems.Count == 0
				&& DialogResult == DialogResult.OK)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen mindestens einen Vorschlag auswählen\nzu welchem der aktuelle Vorschlag hinzugefügt werden soll!"));
				e.Cancel = true;
				return;
			}
			
			// Answering No cancels the close so the user can choose again.
			DialogResult ergebnis = MessageBox.Show(Sprachtools.Translate("Die gewählte Menge von {0} wird dem gewählten Auftrag angefügt. Wollen Sie fortfahren?",pv.ProduzierendeMenge.ToString()),Sprachtools.Translate("Frage"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(ergebnis == DialogResult.Yes)
			{
				// Only the first selected row is used, although the list allows multi-select.
				if(lvAufträge.SelectedItems[0] != null)
				{
					if(lvAufträge.SelectedItems[0].Tag is Produktionsvorschlag)
					{
						sourcePv = (Produktionsvorschlag)lvAufträge.SelectedItems[0].Tag;
						sourcePv.ExtendsVorschlag = true;
						sourcePv.ZusatzMenge += pv.ZusatzMenge;
						sourcePv.ProduzierendeMenge += pv.ProduzierendeMenge;
						// The earlier delivery date wins: with the 10th on the target and the 5th
						// on pv, the target gets the 5th; a missing target date simply takes pv's.
						if(sourcePv.Lieferfrist == null)
							sourcePv.Lieferfrist = pv.Lieferfrist;
						else if(pv.Lieferfrist != null && sourcePv.Lieferfrist.Date > pv.Lieferfrist.Date)
							sourcePv.Lieferfrist = pv.Lieferfrist;
						foreach(BelegZuordnung bzNew in pv.BelegZuordnungCollection)
							sourcePv.BelegZuordnungCollection.Add(bzNew);
					}
					else if(lvAufträge.SelectedItems[0].Tag is FeAuftragAnzeige)
					{
						FeAuftragAnzeige feaA = (FeAuftragAnzeige)lvAufträge.SelectedItems[0].Tag;
						Fertigungsauftrag fe = new Fertigungsauftrag(feaA.AuftragID);
						foreach(BelegZuordnung bzNew in pv.BelegZuordnungCollection)
						{
							// Each assignment is flagged new before it is added to the order
							// loaded by its ID.
							bzNew.IsNew = true;
							fe.BelegZuordnungCollection.Add(bzNew);
						}
						// The planned quantity grows by the proposal's quantity, e.g. 100 + 40 =
						// 140, and the main position receives the same value before
						// MengenVerrechnen runs on it.
						fe.Sollmenge += pv.ProduzierendeMenge;
						fe.HauptPosition.SollMenge = fe.Sollmenge;
						fe.MengenVerrechnen(fe.HauptPosition, true);
						// Here pv itself becomes the result, linked to the loaded order and typed
						// as an order change.
						pv.ÄnderungsAuftrag = fe;
						pv.PVArt = ProduktionvorschlagArt.Auftragsänderung;
						sourcePv = pv;
					}
				}
			}
			else
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BelegAuftragZuordnungDLG));
            this.gbAufträge = new System.Windows.Forms.GroupBox();
            this.lvAufträge = new WindowsControlLibrary.FenvitoListView();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chAuftragNummer = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chZusatzMenge = new System.Windows.Forms.ColumnHeader();
            this.chWunschende = new System.Windows.Forms.ColumnHeader();
            this.chWawiBeleg = new System.Windows.Forms.ColumnHeader();
            this.gbAufträge.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAufträge
            // 
            this.gbAufträge.Controls.Add(this.lvAufträge);
            this.gbAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAufträge.Location = new System.Drawing.Point(0, 0);
            this.gbAufträge.Name = "gbAufträge";
            this.gbAufträge.Size = new System.Drawing.Size(714, 327);
            this.gbAufträge.TabIndex = 1;
            this.gbAufträge.TabStop = false;
            this.gbAufträge.Text = "Aufträge";
            // 
            // lvAufträge
            // 
            this.lvAufträge.AllowColumnReorder = true;
            this.lvAufträge.AllowSorting = true;
            this.lvAufträge.BackColor = System.Drawing.SystemColors.Window;
            this.lvAufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chAuftragNummer,
            this.chWawiBeleg,
            this.chKunde,
            this.chMenge,
            this.chZusatzMenge,
            this.chWunschende});
            this.lvAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAufträge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAufträge.FullRowSelect = true;
            this.lvAufträge.GridLines = true;
            this.lvAufträge.HideSelection = false;
            this.lvAufträge.Location = new System.Drawing.Point(3, 17);
            this.lvAufträge.MultiSelect = true;
            this.lvAufträge.Name = "lvAufträge";
            this.lvAufträge.Protected = false;
            this.lvAufträge.Scrolled = false;
            this.lvAufträge.Size = new System.Drawing.Size(708, 307);
            this.lvAufträge.TabIndex = 0;
            this.lvAufträge.View = System.Windows.Forms.View.Details;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 100;
            // 
            // chAuftragNummer
            // 
            this.chAuftragNummer.Text = "Fert.-Auftragnr.";
            this.chAuftragNummer.Width = 120;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 80;
            // 
            // chZusatzMenge
            // 
            this.chZusatzMenge.Text = "Zusatzmenge";
            this.chZusatzMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZusatzMenge.Width = 90;
            // 
            // chWunschende
            // 
            this.chWunschende.Text = "Ende";
            this.chWunschende.Width = 100;
            // 
            // chWawiBeleg
            // 
            this.chWawiBeleg.Text = "Belegnummer";
            this.chWawiBeleg.Width = 100;
            // 
            // BelegAuftragZuordnungDLG
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(714, 367);
            this.Controls.Add(this.gbAufträge);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BelegAuftragZuordnungDLG";
            this.Text = "Auftragzuordnung";
            this.Controls.SetChildIndex(this.gbAufträge, 0);
            this.gbAufträge.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
