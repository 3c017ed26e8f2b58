/*
 * Shows trips from the logbook table in a multi-select list so the caller can pick some and read
 * their IDs back. The constructor builds the controls, takes the current user's database
 * connection and runs Suchen at once. Suchen fills lvFahrten and then the count label through
 * DisplayResultStatus. Each row keeps its FahrtenbuchID in Tag, and GewählteFahrten turns the
 * selected rows back into those IDs, so it only yields values once Suchen has added rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Dal;

namespace Logistik.Reisen
{
	/// <summary>
	/// Zusammenfassung für FahrtenBearbeitenDlg.
	/// </summary>
	public class FahrtenBearbeitenDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader chVonOrt;
		private System.Windows.Forms.ColumnHeader chVonPLZ;
		private System.Windows.Forms.ColumnHeader chVonStrasse;
		private System.Windows.Forms.ColumnHeader chRoute;
		private System.Windows.Forms.ColumnHeader chNachOrt;
		private System.Windows.Forms.ColumnHeader chNachStrasse;
		private System.Windows.Forms.ColumnHeader chNachPLZ;
		/// <summary>
		/// Multi-select details list; every item's Tag holds an int FahrtenbuchID, which
		/// GewählteFahrten casts back.
		/// </summary>
		private WindowsControlLibrary.FenvitoListView lvFahrten;
		private System.Windows.Forms.ColumnHeader chFahrtzeit;
		/// <summary>
		/// Shows the result count written by DisplayResultStatus; its designer text is replaced
		/// when Suchen finishes.
		/// </summary>
		private WindowsControlLibrary.FenvitoLabel laAnzahl;
		private System.Windows.Forms.ColumnHeader chNutzung;

		private int				reiseID;
        /// <summary>
        /// Connection of the current user, assigned in the constructor before Suchen reads through
        /// it.
        /// </summary>
        private WindowsControlLibrary.DB_Connection			dbConn;

		#region Initialisierung
		//-------------------------------------------------------------------------------------//
		//																					   //
		//						Initialisierung der Komponenten								   //
		//																					   //
		//-------------------------------------------------------------------------------------//
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvFahrten = new WindowsControlLibrary.FenvitoListView();
            this.chVonOrt = new System.Windows.Forms.ColumnHeader();
            this.chVonPLZ = new System.Windows.Forms.ColumnHeader();
            this.chVonStrasse = new System.Windows.Forms.ColumnHeader();
            this.chRoute = new System.Windows.Forms.ColumnHeader();
            this.chFahrtzeit = new System.Windows.Forms.ColumnHeader();
            this.chNachOrt = new System.Windows.Forms.ColumnHeader();
            this.chNachPLZ = new System.Windows.Forms.ColumnHeader();
            this.chNachStrasse = new System.Windows.Forms.ColumnHeader();
            this.chNutzung = new System.Windows.Forms.ColumnHeader();
            this.laAnzahl = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvFahrten);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(938, 464);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Bisher eingetragene Fahrten";
            // 
            // lvFahrten
            // 
            this.lvFahrten.AllowColumnReorder = true;
            this.lvFahrten.BackColor = System.Drawing.SystemColors.Window;
            this.lvFahrten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVonOrt,
            this.chVonPLZ,
            this.chVonStrasse,
            this.chRoute,
            this.chFahrtzeit,
            this.chNachOrt,
            this.chNachPLZ,
            this.chNachStrasse,
            this.chNutzung});
            this.lvFahrten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFahrten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFahrten.FullRowSelect = true;
            this.lvFahrten.GridLines = true;
            this.lvFahrten.HideSelection = false;
            this.lvFahrten.Location = new System.Drawing.Point(3, 17);
            this.lvFahrten.MultiSelect = true;
            this.lvFahrten.Name = "lvFahrten";
            this.lvFahrten.Protected = false;
            this.lvFahrten.Size = new System.Drawing.Size(932, 444);
            this.lvFahrten.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFahrten.TabIndex = 0;
            this.lvFahrten.View = System.Windows.Forms.View.Details;
            // 
            // chVonOrt
            // 
            this.chVonOrt.Text = "Startort";
            this.chVonOrt.Width = 116;
            // 
            // chVonPLZ
            // 
            this.chVonPLZ.Text = "Start PLZ";
            this.chVonPLZ.Width = 72;
            // 
            // chVonStrasse
            // 
            this.chVonStrasse.Text = "Startstrasse";
            this.chVonStrasse.Width = 127;
            // 
            // chRoute
            // 
            this.chRoute.Text = "Route";
            this.chRoute.Width = 159;
            // 
            // chFahrtzeit
            // 
            this.chFahrtzeit.Text = "Fahrtzeit";
            this.chFahrtzeit.Width = 88;
            // 
            // chNachOrt
            // 
            this.chNachOrt.Text = "Zielort";
            this.chNachOrt.Width = 96;
            // 
            // chNachPLZ
            // 
            this.chNachPLZ.Text = "Ziel PLZ";
            this.chNachPLZ.Width = 67;
            // 
            // chNachStrasse
            // 
            this.chNachStrasse.Text = "Zielstrasse";
            this.chNachStrasse.Width = 121;
            // 
            // chNutzung
            // 
            this.chNutzung.Text = "Nutzung";
            this.chNutzung.Width = 82;
            // 
            // laAnzahl
            // 
            this.laAnzahl.Location = new System.Drawing.Point(0, 472);
            this.laAnzahl.Name = "laAnzahl";
            this.laAnzahl.Size = new System.Drawing.Size(312, 23);
            this.laAnzahl.TabIndex = 1;
            this.laAnzahl.Text = "label1";
            // 
            // FahrtenBearbeitenDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(938, 535);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.laAnzahl);
            this.Name = "FahrtenBearbeitenDlg";
            this.Text = "Fahrten zur Reise Hinzufügen";
            this.Controls.SetChildIndex(this.laAnzahl, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Schema of the logbook table; its column names build both the query and the reader
		/// lookups in Suchen.
		/// </summary>
		Fenvito.Dal.Schema.FahrtenbuchTable			ftab = Fenvito.Dal.Schema.Tables.Fahrtenbuch;
		#region Konstruktor
		//-------------------------------------------------------------------------------------//
		//																					   //
		//					Wenn der Dialog über einen Konstruktor aufgerufen wird			   //
		//																					   //
		//-------------------------------------------------------------------------------------//
		public FahrtenBearbeitenDlg(int ReiseID):base()
		{
			// The controls must exist before Suchen adds items and sets the label text.
			InitializeComponent();
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			reiseID = ReiseID;
			Suchen();
		}
		#endregion
		#region Eigenschaft
		//-------------------------------------------------------------------------------------//
		//																					   //
		//						//siehe oben												   //
		//																					   //
		//-------------------------------------------------------------------------------------//
		/// <summary>
		/// Gibt die gewählten Fahrten zurück
		/// </summary>
		public int[] GewählteFahrten
		{
			get{
				// Sized to the selection count, so an empty selection yields an empty array; IDs
				// follow the order of SelectedItems.
				int[]		ack = new int[this.lvFahrten.SelectedItems.Count];
				int			c = 0;
				// Laufe durch alle Zeilen
				foreach(ListViewItem lvi in this.lvFahrten.SelectedItems) {
					ack[c++] = (int)lvi.Tag;
				}
				return ack;
			}
		}
		#endregion
		#region Suchen
		//-------------------------------------------------------------------------------------//
		//																					   //
		//						//siehe oben												   //
		//																					   //
		//-------------------------------------------------------------------------------------//
		public void Suchen()
		{
            string sql;
            int count = 0;

			// Groups by start place, destination, route and the difference of arrival minus
			// departure, so each such combination comes back as one row rather than one row per
			// logged trip.
			sql = "Select * from " + ftab.TableName + " group by " + ftab.aVonOrt.ColumnName + ", " + ftab.aNachOrt.ColumnName + ", " + ftab.aRoute.ColumnName + ", (" + ftab.DatetimeAnkunft.ColumnName + " - " + ftab.DatetimeAbfahrt.ColumnName + ")";

            using (WindowsControlLibrary.IDataReaderEx rd = dbConn.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    // An array of empty strings as long as the column list creates one subitem per
                    // column, so the subitems below can be addressed by each header's Index.
                    ListViewItem lvi = new ListViewItem(new string[this.lvFahrten.Columns.Count]);
                    lvi.SubItems[chVonOrt.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftVonID.ColumnName)).Ort;
                    lvi.SubItems[chVonPLZ.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftVonID.ColumnName)).Plz;
                    lvi.SubItems[chVonStrasse.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftVonID.ColumnName)).Straße;
                    // The difference of two DateTime values is a TimeSpan, so arrival 10:30 and
                    // departure 09:00 show as 01:30:00.
                    lvi.SubItems[chFahrtzeit.Index].Text = Convert.ToString(rd.GetDateTime(ftab.DatetimeAnkunft.ColumnName) - rd.GetDateTime(ftab.DatetimeAbfahrt.ColumnName));
                    lvi.SubItems[chRoute.Index].Text = rd.GetString(ftab.aRoute.ColumnName);
                    lvi.SubItems[chNachOrt.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftNachID.ColumnName)).Ort;
                    lvi.SubItems[chNachPLZ.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftNachID.ColumnName)).Plz;
                    lvi.SubItems[chNachStrasse.Index].Text = new WindowsControlLibrary.Anschrift(rd.GetInt32(ftab.AnschriftNachID.ColumnName)).Straße;
                    // The stored usage ID is shown as the label of the matching NutzungsArt
                    // instance.
                    lvi.SubItems[chNutzung.Index].Text = Logistik.Tools.NutzungsArt.GetByID(rd.GetInt32(ftab.NutzungsID.ColumnName)).Bezeichnung;
                    // This ID is what GewählteFahrten returns for a selected row.
                    lvi.Tag = rd.GetInt32(ftab.FahrtenbuchID.ColumnName);

                    this.lvFahrten.Items.Add(lvi);

                    ++count;
                }
            }
			// Sorts ascending by the start place column once all rows are in.
			this.lvFahrten.SortBy(this.chVonOrt,true);
			DisplayResultStatus(count);
		}
		/// <summary>
		/// Rückmeldung der Sucherbnisse
		/// </summary>
		/// <param name="count">Anzahl der Ergebnisse</param>
		private void DisplayResultStatus(int count)
		{
			// Zero results get their own message; otherwise count fills the {0} placeholder, so 5
			// gives Fahrten: 5, and both texts pass through Translate.
			if(count == 0) this.laAnzahl.Text = Fenvito.Globalization.Sprachtools.Translate("Keine Fahrten gefunden.");
			else this.laAnzahl.Text = Fenvito.Globalization.Sprachtools.Translate("Fahrten: {0}",count);
		}
		#endregion
	}
}
