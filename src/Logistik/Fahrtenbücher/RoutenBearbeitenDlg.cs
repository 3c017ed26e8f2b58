/*
 * Shows vehicle routes from the route table and lets the user edit, add and delete them. Two lists
 * show the distinct start and destination places. Once exactly one entry is selected in each list,
 * the lower list loads the routes between those two postcodes, with their distances. Each button
 * handler runs its change inside a transaction on the current user's connection and then re-runs
 * the selection handler to reload the route list. Adding and deleting also refill both place lists
 * and the route count. Without a current user the constructor stops right after building the
 * controls.
 */
namespace Logistik.Fahrtenbücher {
	using System;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;

	public partial class RoutenBearbeitenDlg : FenvitoDialog {
		#region Fields ..........................................................
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoListView lvVon;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.FenvitoButton btnNeu;
		private WindowsControlLibrary.FenvitoButton btnEdit;
		private System.Windows.Forms.ColumnHeader chVonOrt;
		private System.Windows.Forms.ColumnHeader chVonPLZ;
		private System.Windows.Forms.ColumnHeader chNachOrt;
		private System.Windows.Forms.ColumnHeader chNachPLZ;
        private FenvitoButton btnlöschen;
        private ColumnHeader chEntfernung;
		private WindowsControlLibrary.FenvitoListView lvNach;
		private WindowsControlLibrary.FenvitoListView lvRoute;
		private System.Windows.Forms.ColumnHeader chRoute;
		private WindowsControlLibrary.FenvitoLabel lbAnzahl;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Schema descriptor that supplies the table name and every column name used in the SQL
		/// strings below.
		/// </summary>
		private Fenvito.Dal.Schema.FahrzeugrouteTable rtab = Fenvito.Dal.Schema.Tables.Fahrzeugroute;

		/// <summary>
		/// Set only in the constructor, and only when a current user exists; every query in the
		/// dialog goes through it.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn;
		#endregion

		#region Constructor .....................................................
		public RoutenBearbeitenDlg() {
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            // With no current user nothing is loaded, the lists stay empty and dbConn stays null.
            if (User.Current == null)
			    return;
			dbConn = User.Current.Datenbankverbindung;
			ListViewsFüllen();
			// Leaves a single closing button: Cancel is hidden, and OK gets the translated text
			// "Beenden" and moves 85 pixels to the right.
			base.AbbrechenButton.Visible = false;
			base.OkButton.Text = Sprachtools.Translate("Beenden");
			base.OkButton.Left += 85;
			DisplayAnzahl();
        }
		#endregion

		#region private Functions ...............................................
		/// <summary>
		/// Clears and reloads both place lists. Each query groups by postcode, so a list gets one
		/// row per distinct postcode, and that row's Tag holds a route id taken from its group.
		/// </summary>
		private void ListViewsFüllen() {
			lvVon.Items.Clear();
			lvNach.Items.Clear();

			ListViewItem lvi;
			FenvitoDataTable dt = new FenvitoDataTable(dbConn, 
				  "SELECT " 
				+ rtab.FahrzeugRouteID.ColumnName + ", " 
				+ rtab.aVonOrt.ColumnName + ", " 
				+ rtab.aVonPLZ.ColumnName + " FROM " 
				+ rtab.TableName + " group by " + rtab.aVonPLZ.ColumnName);
			for (int i = 0; i < dt.RowCount; i++) {
				// Each item is created with one empty string per column, so its SubItems can be
				// indexed by each header's Index.
				lvi = new ListViewItem(new string[lvVon.Columns.Count]);
				lvi.SubItems[chVonOrt.Index].Text = dt[i,1].ToString();
				lvi.SubItems[chVonPLZ.Index].Text = dt[i,2].ToString();
				lvi.Tag = (int)dt[i,0];
				lvVon.Items.Add(lvi);
			}
			lvVon.SelectNextItem();
			
			dt = new FenvitoDataTable(dbConn, 
				  "SELECT " 
				+ rtab.FahrzeugRouteID.ColumnName + ", " 
				+ rtab.aNachOrt.ColumnName + ", " 
				+ rtab.aNachPLZ.ColumnName + " FROM " 
				+ rtab.TableName + " group by " + rtab.aNachPLZ.ColumnName);
			for (int i = 0; i < dt.RowCount; i++) {
				lvi = new ListViewItem(new string[lvNach.Columns.Count]);
				lvi.SubItems[chNachOrt.Index].Text = dt[i,1].ToString();
				lvi.SubItems[chNachPLZ.Index].Text = dt[i,2].ToString();
				lvi.Tag = (int)dt[i,0];
				lvNach.Items.Add(lvi);
			}
			lvNach.SelectNextItem();		

		}

		/// <summary>
		/// Counts every row in the route table, not just the routes for the current selection, and
		/// appends the text " Routen gefunden.".
		/// </summary>
		private void DisplayAnzahl() {
			lbAnzahl.Text = dbConn.gettext("select count(*) from " + rtab.TableName) + " Routen gefunden.";
		}
		#endregion

		#region Events ..........................................................
		/// <summary>
		/// The designer wires both place lists to this handler, and the button handlers call it
		/// after each change. If either list lacks exactly one selection, the route list keeps its
		/// old content. For example, postcodes 10115 and 80331 give "where aVonPLZ = '10115' and
		/// aNachPLZ = '80331'".
		/// </summary>
		private void lvVon_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (lvVon.SelectedItems.Count != 1 || lvNach.SelectedItems.Count != 1)
				return;

			lvRoute.Items.Clear();

			ListViewItem lvi;
			FenvitoDataTable dt = new FenvitoDataTable(dbConn, 
				  "select " 
				+ rtab.FahrzeugRouteID.ColumnName + ", " 
				+ rtab.aRoute.ColumnName + ", "
				+ rtab.fpEntfernung.ColumnName + " from " 
				+ rtab.TableName + " where "
				+ rtab.aVonPLZ.ColumnName + " = '" + DbTools.Escape(lvVon.SelectedItems[0].SubItems[chVonPLZ.Index].Text) + "' and "
				+ rtab.aNachPLZ.ColumnName + " = '" + DbTools.Escape(lvNach.SelectedItems[0].SubItems[chNachPLZ.Index].Text) + "'");
			for (int i = 0; i < dt.RowCount; i++) {
				lvi = new ListViewItem(new string[lvRoute.Columns.Count]);
				lvi.SubItems[chRoute.Index].Text = dt[i,1].ToString();
                lvi.SubItems[chEntfernung.Index].Text = dt[i, 2].ToString();
				// The route id is stored in Tag; the edit and delete handlers use it to find the
				// row.
				lvi.Tag = (int)dt[i,0];
				lvRoute.Items.Add(lvi);
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e) {
			if (lvRoute.SelectedItems.Count != 1) {
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Route wählen."));
				return;
			}
			// The displayed distance was written with the current culture by ToString, and
			// Convert.ToDecimal parses it back with that same culture.
			decimal entfernung = Convert.ToDecimal(lvRoute.SelectedItems[0].SubItems[chEntfernung.Index].Text);

            EingabeDlg dlg = new EingabeDlg(lvRoute.SelectedItems[0].SubItems[chRoute.Index].Text,entfernung);
			if (dlg.ShowDialog() == DialogResult.OK) {
				dbConn.BeginTransaction();
				dbConn.nonquery("update " + rtab.TableName 
					+ " set "
                    + rtab.aRoute.ColumnName + " = '" + DbTools.Escape(dlg.Route) + "', "
					+ rtab.fpEntfernung.ColumnName + " = '" + dlg.Entfernung.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'"
					+ " where " + rtab.FahrzeugRouteID.ColumnName + " = " + lvRoute.SelectedItems[0].Tag);
				dbConn.Commit();
			}
			// Runs on both the OK and the cancel path.
			dlg.Dispose();

			lvVon_SelectedIndexChanged(this, new EventArgs());
		}

		private void btnNeu_Click(object sender, System.EventArgs e) {
			// Prefills the input dialog from the current selections. A list without exactly one
			// selected item contributes empty strings.
			string vonort = lvVon.SelectedItems.Count == 1 ? lvVon.SelectedItems[0].SubItems[chVonOrt.Index].Text : "";
			string vonplz = lvVon.SelectedItems.Count == 1 ? lvVon.SelectedItems[0].SubItems[chVonPLZ.Index].Text : "";
			string nachort = lvNach.SelectedItems.Count == 1 ? lvNach.SelectedItems[0].SubItems[chNachOrt.Index].Text : "";
			string nachplz = lvNach.SelectedItems.Count == 1 ? lvNach.SelectedItems[0].SubItems[chNachPLZ.Index].Text : "";

			EingabeDlg dlg = new EingabeDlg(vonort,vonplz,nachort,nachplz);
			if (dlg.ShowDialog() != DialogResult.OK) {
				dlg.Dispose();
				return;
			}

			dbConn.BeginTransaction();
			
			// A row is inserted only if no route has the same start postcode, destination postcode
			// and route text. If one exists, nothing is inserted, but the transaction is still
			// committed and the lists are still refreshed.
			if (dbConn.gettext("select count(*) from " + rtab.TableName 
							+ " where " + rtab.aNachPLZ.ColumnName + " = '" + DbTools.Escape(dlg.NachPLZ) + "'"
							+ " and " + rtab.aVonPLZ.ColumnName + " = '" + DbTools.Escape(dlg.VonPLZ) + "'"
                            + " and " + rtab.aRoute.ColumnName + " = '" + DbTools.Escape(dlg.Route) + "'") == "0") {
                dbConn.InsertValues(rtab.TableName, 
                    new Parameter(rtab.aNachOrt.ColumnName, dlg.NachOrt),
                    new Parameter(rtab.aNachPLZ.ColumnName, dlg.NachPLZ),
                    new Parameter(rtab.aRoute.ColumnName, dlg.Route),
                    new Parameter(rtab.aVonOrt.ColumnName, dlg.VonOrt),
                    new Parameter(rtab.aVonPLZ.ColumnName, dlg.VonPLZ),
                    new Parameter(rtab.fpEntfernung.ColumnName, dlg.Entfernung));
				
			}
			dbConn.Commit();
			dlg.Dispose();
			// Reloads the routes for the places still selected, then refills the place lists so
			// new postcodes appear, then updates the count.
			lvVon_SelectedIndexChanged(this, new EventArgs());
			ListViewsFüllen();
			DisplayAnzahl();
		}

        private void btnlöschen_Click(object sender, EventArgs e) {
            if (lvRoute.SelectedItems.Count != 1) {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Route auswählen."));
                return;
            }
			dbConn.BeginTransaction();
            // The row is removed by the route id held in the selected item's Tag.
            dbConn.nonquery("delete from " + rtab.TableName + " where " + rtab.FahrzeugRouteID.ColumnName 
                + " = " + (int)lvRoute.SelectedItems[0].Tag);
			dbConn.Commit();
            lvVon_SelectedIndexChanged(this, new EventArgs());
			DisplayAnzahl();
			ListViewsFüllen();
        }
		#endregion
	}
}
