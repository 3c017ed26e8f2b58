/*
 * Lists type-0 production orders linked to order positions whose delivery deadline is earlier than
 * the connection's current time, for customers of type 1. For each order it shows whether it has
 * withdrawal proposals and resource allocations, using the two static count queries. When the user
 * selects rows and clicks the button, disposition and scheduling are removed where present, and
 * the list is rebuilt. The order ID travels from the query into each row's Tag and back into the
 * delete handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Beschreibung für AbgelaufeneFertigungsangeboteÜbersicht.
	/// </summary>
	public class AbgelaufeneFertigungsangeboteÜbersicht : WindowsControlLibrary.FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader chAuftrag;
		private System.Windows.Forms.ColumnHeader chTerm;
		private System.Windows.Forms.ColumnHeader chDispo;
		private System.Windows.Forms.ColumnHeader chKunde;
		private FenvitoListView lvFertigungsangebote;
		private FenvitoButton buPlanungDel;
		private System.Windows.Forms.GroupBox groupBox1;

		public AbgelaufeneFertigungsangeboteÜbersicht()
		{
			InitializeComponent();

			// The button stays off until the selection handler sees at least one selected row.
			buPlanungDel.Enabled = false;
			ToolTip tooltip = new ToolTip();
			tooltip.SetToolTip(buPlanungDel, Sprachtools.Translate("Löscht die Terminierung und die Disposition bei den ausgewählten Fertigungsangeboten!"));

			// MaskenLaden reads the database connection from User.Current, so loading is skipped
			// when there is no current user.
			if(User.Current != null)
				MaskenLaden();
		}

		private void MaskenLaden()
		{
			lvFertigungsangebote.Items.Clear();
			buPlanungDel.Enabled = false;

			
			// DISTINCT returns each order only once, even when several assignment rows or order
			// positions match it.
			string query = "";
			query += "SELECT DISTINCT feau.auftragID, feau.eart, feau.aauftragnummer, k.afirm1 ";
			query += "FROM fertigungsauftrag feau ";
			query += "JOIN feauftragbelegzuordnung fabz ON feau.auftragID=fabz.feauftragID ";
			query += "AND feau.bfertigungsauftragtyp=0 ";
			query += "JOIN bestellungartikelpositionen bap ON fabz.bestellungartikelpositionenID=bap.bestellungartikelpositionenID ";
			query += "AND bap.dateLieferfrist< " + DbTools.ValueToDBValue(User.Current.Datenbankverbindung.GetDateTime(), System.Data.Odbc.OdbcType.DateTime);
			query += "JOIN kunden k ON k.kundenid = fabz.kundenid AND k.etyp=1";

            FenvitoDataTable fenvitoDataview = new FenvitoDataTable(User.Current.Datenbankverbindung, query);
			while(! fenvitoDataview.EOF)
			{
				// One empty cell per column is created up front, so SubItems can be indexed by
				// each header's Index even after columns are reordered.
				ListViewItem item = new ListViewItem(new string[lvFertigungsangebote.Columns.Count]);
				string s = "";

				// Customer orders get the prefix FE and every other kind gets LA; for example,
				// customer order number 123 is shown as FE123.
				if(PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(fenvitoDataview.GetInt32("eart")) == PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Kundenauftrag)
				{
					s = "FE";
				}
				else
				{
					s = "LA";
				}

				item.SubItems[this.chAuftrag.Index].Text = Sprachtools.Translate("{0}{1}", s, fenvitoDataview.GetInt32("aauftragnummer").ToString());

				// Each row triggers two extra count queries, one per status column.
				if(IsDiponiert(fenvitoDataview.GetInt32("auftragID")))
				{
					item.SubItems[this.chDispo.Index].Text = Sprachtools.Translate("ja");
				}
				else
				{
					item.SubItems[this.chDispo.Index].Text = Sprachtools.Translate("nein");
				}

				if( IsTerminiert(fenvitoDataview.GetInt32("auftragID")) )
				{
					item.SubItems[this.chTerm.Index].Text = Sprachtools.Translate("ja");
				}
				else
				{
					item.SubItems[this.chTerm.Index].Text = Sprachtools.Translate("nein");
				}


				item.SubItems[this.chKunde.Index].Text = fenvitoDataview.GetString("afirm1");
				// Stores the order ID as a boxed int; buPlanungDel_Click casts it back with (int).
				item.Tag = fenvitoDataview.GetInt32("auftragID");

				lvFertigungsangebote.Items.Add(item);

				fenvitoDataview.Next();
			}

		}

		/// <summary>
		/// True when at least one resourcenbelegung row references the order.
		/// </summary>
		public static bool IsTerminiert(int auftragID)
		{
			string query = "";
			query += "SELECT COUNT(*) ";
			query += "FROM ressourcenbelegung rb ";
			query += "WHERE rb.feauID = " + auftragID + " ";
			if(Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null)) > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Counts withdrawal proposals across all positions of the order; any count above zero
		/// means disponiert.
		/// </summary>
		public static bool IsDiponiert(int auftragID)
		{
			string query = "";
			query += "SELECT COUNT(ev.entnahmevorschlagID) ";
			query += "FROM fertigungsauftrag feau, fertigungsauftragsposition fap, entnahmevorschlag ev ";
			query += "WHERE feau.auftragID = " + auftragID + " ";
			query += "AND feau.auftragID = fap.auftragID ";
			query += "AND fap.PositionID = ev.fapID ";
			if(Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null)) > 0)
			{
				return true;
			}

			return false;
		}

		private void lvFertigungsangebote_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvFertigungsangebote.SelectedItems.Count != 0)
			{
				buPlanungDel.Enabled = true;
			}
			else
			{
				buPlanungDel.Enabled = false;
			}
		}

		/// <summary>
		/// Status is checked again per order, so each removal runs only when there is something to
		/// remove. Disposition is deleted before scheduling is removed.
		/// </summary>
		private void buPlanungDel_Click(object sender, System.EventArgs e)
		{
			if(lvFertigungsangebote.SelectedItems.Count == 0)
			{
				return;
			}

			foreach(ListViewItem item in lvFertigungsangebote.SelectedItems)
			{
				int auftragID = (int) item.Tag;

				if(IsDiponiert(auftragID))
				{
					PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(new Fertigungsauftrag(auftragID), false, true);
				}

				if(IsTerminiert(auftragID))
				{
					PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, new Fertigungsauftrag(auftragID));
				}
			}

			// Rebuilds the list from the database and disables the button again. The query does
			// not filter on planning state, so processed orders stay in the list with both columns
			// showing nein.
			MaskenLaden();
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buPlanungDel = new WindowsControlLibrary.FenvitoButton();
			this.lvFertigungsangebote = new WindowsControlLibrary.FenvitoListView();
			this.chAuftrag = new System.Windows.Forms.ColumnHeader();
			this.chTerm = new System.Windows.Forms.ColumnHeader();
			this.chDispo = new System.Windows.Forms.ColumnHeader();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lvFertigungsangebote);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(466, 224);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buPlanungDel
			// 
			this.buPlanungDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buPlanungDel.Enabled = false;
			this.buPlanungDel.Location = new System.Drawing.Point(8, 232);
			this.buPlanungDel.Name = "buPlanungDel";
			this.buPlanungDel.Size = new System.Drawing.Size(160, 24);
			this.buPlanungDel.TabIndex = 2;
			this.buPlanungDel.Text = "Planung(en) löschen";
			this.buPlanungDel.Click += new System.EventHandler(this.buPlanungDel_Click);
			// 
			// lvFertigungsangebote
			// 
			this.lvFertigungsangebote.AllowColumnReorder = true;
			this.lvFertigungsangebote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvFertigungsangebote.BackColor = System.Drawing.SystemColors.Window;
			this.lvFertigungsangebote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.chAuftrag,
																								   this.chTerm,
																								   this.chDispo,
																								   this.chKunde});
			this.lvFertigungsangebote.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvFertigungsangebote.FullRowSelect = true;
			this.lvFertigungsangebote.GridLines = true;
			this.lvFertigungsangebote.HideSelection = false;
			this.lvFertigungsangebote.Location = new System.Drawing.Point(8, 16);
			this.lvFertigungsangebote.MultiSelect = true;
			this.lvFertigungsangebote.Name = "lvFertigungsangebote";
			this.lvFertigungsangebote.Protected = false;
			this.lvFertigungsangebote.Size = new System.Drawing.Size(450, 200);
			this.lvFertigungsangebote.TabIndex = 0;
			this.lvFertigungsangebote.UseCompatibleStateImageBehavior = false;
			this.lvFertigungsangebote.View = System.Windows.Forms.View.Details;
			this.lvFertigungsangebote.SelectedIndexChanged += new System.EventHandler(this.lvFertigungsangebote_SelectedIndexChanged);
			// 
			// chAuftrag
			// 
			this.chAuftrag.Text = "Fertigungsangebot";
			this.chAuftrag.Width = 124;
			// 
			// chTerm
			// 
			this.chTerm.Text = "Terminiert";
			this.chTerm.Width = 105;
			// 
			// chDispo
			// 
			this.chDispo.Text = "Disponiert";
			this.chDispo.Width = 104;
			// 
			// chKunde
			// 
			this.chKunde.Text = "Kunde";
			this.chKunde.Width = 112;
			// 
			// AbgelaufeneFertigungsangeboteÜbersicht
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 265);
			this.ControlBox = false;
			this.Controls.Add(this.buPlanungDel);
			this.Controls.Add(this.groupBox1);
			this.Name = "AbgelaufeneFertigungsangeboteÜbersicht";
			this.Text = "Abgelaufene Fertigungsangebote";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buPlanungDel, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
