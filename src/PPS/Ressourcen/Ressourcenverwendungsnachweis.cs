/*
 * A user control that shows the type, number and name of one resource header and lists the work
 * steps that use it. The constructor takes the database connection from the current user. Init
 * then runs two queries on that connection for the given header ID: the first fills the three
 * value labels, the second adds one list row per work step. An exception while reading either
 * result ends that loop quietly, and whatever was already shown stays in place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Zusammenfassung für Ressourcenverwendungsnachweis.
	/// </summary>
	public class Ressourcenverwendungsnachweis : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gbRessource;
		private System.Windows.Forms.GroupBox gbRessourcenverwendung;
		private WindowsControlLibrary.FenvitoLabel lbRessTyp;
		private WindowsControlLibrary.FenvitoLabel lbAktResstyp;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel lbAktRessID;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel lbAktRessBezeichung;
		private WindowsControlLibrary.FenvitoListView fenvitoListView1;
		private WindowsControlLibrary.FenvitoListView lvRessVerwendung;
		
		private System.ComponentModel.Container components;
		/// <summary>
		/// Holds the header ID from the latest Init call; both query texts are built from it.
		/// </summary>
		private int aktressheaderID;
		private User user;
		private System.Windows.Forms.ColumnHeader chID;
		private System.Windows.Forms.ColumnHeader chBelegungsTyp;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chNummer;
		/// <summary>
		/// Set only in the constructor from the current user; Init needs it to be non-null for both
		/// readers.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbconn;
		
		/// <summary>
		/// Shows one resource header's type, number and name and lists the work steps that use it;
		/// fill it by calling Init after construction.
		/// </summary>
		public Ressourcenverwendungsnachweis()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Without a current user, dbconn stays null and Init fails when it opens its first
			// reader.
			if (User.Current != null)
			{
				user = User.Current;
				dbconn = User.Current.Datenbankverbindung;
			}
		}

		/// <summary>
		/// Call after construction, once per control; header ID 0 or an unknown ID yields empty
		/// labels and no rows.
		/// </summary>
		public void Init(int ressheaderID)
		{
			aktressheaderID = ressheaderID;
			
			// Laden der Daten dieser Ressource:
			string q_RessourcenHeader = @"Select Distinct rh.RessourcenID, rh.TypID, rh.aBezeichnung
				From RessourcenHeader rh
				Where rh.RessourcenHeaderID = "+aktressheaderID;
			
			// The header select is built from the integer ID, so the text cannot carry other SQL;
			// an ID with no row leaves the three labels empty.
			using(IDataReaderEx reader = dbconn.getResultReaderEx(q_RessourcenHeader))
			{
				// An exception thrown inside the loop is swallowed here, so labels already set
				// keep their text, and the using block still disposes the reader.
				try
				{
					// If several rows come back, the last row's values stay in the labels.
					while(reader.Read())
					{
						lbAktRessBezeichung.Text = reader.GetString("aBezeichnung");
						lbAktRessID.Text = reader.GetInt32("RessourcenID").ToString();
						// TypID is cast to StrukturTyp unchecked; a number with no matching member
						// prints as the number itself.
						lbAktResstyp.Text = Strukturen.GetStrukturTypName((StrukturTyp)reader.GetInt32("TypID"));
					}
				}
				catch {}
			}

			// Arbeitsgänge ermitteln, denen diese Ressource zugeordnet ist:
			string t_Ressourcenprofile = @"Select Distinct ag.ArbeitsgangID, ag.aArbeitsgangnummer, ag.aBezeichnung
				From RessourcenHeader rh, EigenLeistungRessZuO elzo,
					Eigenleistung el, Arbeitsgang ag
				Where rh.RessourcenHeaderID = "+aktressheaderID+@"
					And rh.RessourcenHeaderID = elzo.RessourcenHeaderID
					And elzo.EigenleistungID = el.EigenleistungID
					And el.ArbeitsgangID = ag.ArbeitsgangID
					And ag.KopieNummer = 0";
			
			// Only work steps with KopieNummer 0 are listed; Distinct keeps a step that is linked
			// through several own-work rows to a single row.
			using(IDataReaderEx reader = dbconn.getResultReaderEx(t_Ressourcenprofile))
			{
				// Rows added before an exception stay in the list; the remaining rows of the
				// result are not read.
				try
				{
					while(reader.Read())
					{
                        // One empty string per column, so each subitem can be set by its column's
                        // Index whatever order the designer added the columns in.
                        ListViewItem lvi = new ListViewItem(new string[lvRessVerwendung.Columns.Count]);
						// This query only returns work steps, so the type column always holds the
						// translated word for a work step.
						lvi.SubItems[chBelegungsTyp.Index].Text = Sprachtools.Translate("Arbeitsgang");
						lvi.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
						// IDs are shown as plain decimal text, so sorting on this column compares
						// strings, not numbers.
						lvi.SubItems[chID.Index].Text = reader.GetInt32("ArbeitsgangID").ToString();
						lvi.SubItems[chNummer.Index].Text = reader.GetString("aArbeitsgangnummer");
						// Init adds without clearing, so calling it twice for the same control
						// lists the steps twice.
						lvRessVerwendung.Items.Add(lvi);
					}
				}
				catch {}
			}
		}
		
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call (disposing true) frees the designer container; when
			// called from a finalizer only the base class runs.
			if( disposing )
			{
				// The container is null unless it was assigned, so the check avoids a null
				// dereference.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class disposes the child controls, including the group boxes and the list
			// view.
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbRessource = new System.Windows.Forms.GroupBox();
            this.lbAktRessBezeichung = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.lbAktRessID = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.lbAktResstyp = new WindowsControlLibrary.FenvitoLabel();
            this.lbRessTyp = new WindowsControlLibrary.FenvitoLabel();
            this.gbRessourcenverwendung = new System.Windows.Forms.GroupBox();
            this.lvRessVerwendung = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chBelegungsTyp = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.fenvitoListView1 = new WindowsControlLibrary.FenvitoListView();
            this.gbRessource.SuspendLayout();
            this.gbRessourcenverwendung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRessource
            // 
            this.gbRessource.Controls.Add(this.lbAktRessBezeichung);
            this.gbRessource.Controls.Add(this.label2);
            this.gbRessource.Controls.Add(this.lbAktRessID);
            this.gbRessource.Controls.Add(this.label1);
            this.gbRessource.Controls.Add(this.lbAktResstyp);
            this.gbRessource.Controls.Add(this.lbRessTyp);
            this.gbRessource.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbRessource.Location = new System.Drawing.Point(0, 0);
            this.gbRessource.Name = "gbRessource";
            this.gbRessource.Size = new System.Drawing.Size(432, 88);
            this.gbRessource.TabIndex = 0;
            this.gbRessource.TabStop = false;
            this.gbRessource.Text = "Ressource";
            // 
            // lbAktRessBezeichung
            // 
            this.lbAktRessBezeichung.Location = new System.Drawing.Point(160, 64);
            this.lbAktRessBezeichung.Name = "lbAktRessBezeichung";
            this.lbAktRessBezeichung.Size = new System.Drawing.Size(264, 16);
            this.lbAktRessBezeichung.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Ressourcenbezeichnung:";
            // 
            // lbAktRessID
            // 
            this.lbAktRessID.Location = new System.Drawing.Point(160, 40);
            this.lbAktRessID.Name = "lbAktRessID";
            this.lbAktRessID.Size = new System.Drawing.Size(128, 16);
            this.lbAktRessID.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "RessourcenID:";
            // 
            // lbAktResstyp
            // 
            this.lbAktResstyp.Location = new System.Drawing.Point(160, 16);
            this.lbAktResstyp.Name = "lbAktResstyp";
            this.lbAktResstyp.Size = new System.Drawing.Size(264, 16);
            this.lbAktResstyp.TabIndex = 1;
            // 
            // lbRessTyp
            // 
            this.lbRessTyp.Location = new System.Drawing.Point(8, 16);
            this.lbRessTyp.Name = "lbRessTyp";
            this.lbRessTyp.Size = new System.Drawing.Size(96, 16);
            this.lbRessTyp.TabIndex = 0;
            this.lbRessTyp.Text = "Ressourcentyp:";
            // 
            // gbRessourcenverwendung
            // 
            this.gbRessourcenverwendung.Controls.Add(this.lvRessVerwendung);
            this.gbRessourcenverwendung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRessourcenverwendung.Location = new System.Drawing.Point(0, 88);
            this.gbRessourcenverwendung.Name = "gbRessourcenverwendung";
            this.gbRessourcenverwendung.Size = new System.Drawing.Size(432, 192);
            this.gbRessourcenverwendung.TabIndex = 1;
            this.gbRessourcenverwendung.TabStop = false;
            this.gbRessourcenverwendung.Text = "Ressourcenverwendung";
            // 
            // lvRessVerwendung
            // 
            this.lvRessVerwendung.AllowColumnReorder = true;
            this.lvRessVerwendung.AllowSorting = true;
            this.lvRessVerwendung.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessVerwendung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chID,
            this.chBelegungsTyp,
            this.chBezeichnung});
            this.lvRessVerwendung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessVerwendung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessVerwendung.FullRowSelect = true;
            this.lvRessVerwendung.GridLines = true;
            this.lvRessVerwendung.HideSelection = false;
            this.lvRessVerwendung.Location = new System.Drawing.Point(3, 16);
            this.lvRessVerwendung.MultiSelect = true;
            this.lvRessVerwendung.Name = "lvRessVerwendung";
            this.lvRessVerwendung.Protected = false;
            this.lvRessVerwendung.Scrolled = false;
            this.lvRessVerwendung.Size = new System.Drawing.Size(426, 173);
            this.lvRessVerwendung.TabIndex = 0;
            this.lvRessVerwendung.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "BelegungsNr";
            this.chNummer.Width = 80;
            // 
            // chID
            // 
            this.chID.Text = "BelegungsID";
            this.chID.Width = 80;
            // 
            // chBelegungsTyp
            // 
            this.chBelegungsTyp.Text = "Belegungstyp";
            this.chBelegungsTyp.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichung";
            this.chBezeichnung.Width = 140;
            // 
            // fenvitoListView1
            // 
            this.fenvitoListView1.AllowColumnReorder = true;
            this.fenvitoListView1.AllowSorting = true;
            this.fenvitoListView1.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoListView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoListView1.FullRowSelect = true;
            this.fenvitoListView1.GridLines = true;
            this.fenvitoListView1.HideSelection = false;
            this.fenvitoListView1.Location = new System.Drawing.Point(0, 0);
            this.fenvitoListView1.MultiSelect = true;
            this.fenvitoListView1.Name = "fenvitoListView1";
            this.fenvitoListView1.Protected = false;
            this.fenvitoListView1.Scrolled = false;
            this.fenvitoListView1.TabIndex = 0;
            this.fenvitoListView1.View = System.Windows.Forms.View.Details;
            // 
            // Ressourcenverwendungsnachweis
            // 
            this.Controls.Add(this.gbRessourcenverwendung);
            this.Controls.Add(this.gbRessource);
            this.Name = "Ressourcenverwendungsnachweis";
            this.Size = new System.Drawing.Size(432, 280);
            this.gbRessource.ResumeLayout(false);
            this.gbRessourcenverwendung.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
