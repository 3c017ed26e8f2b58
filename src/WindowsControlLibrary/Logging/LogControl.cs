/*
 * Shows history entries in a list view with three columns: date, change reason and user. Init and
 * Filtern load the entries of one record through History.GetHistoryObjekteByID, ListviewFüllen
 * takes a list that is already loaded, and AddEntry appends a single entry. Each entry becomes one
 * row, with its cells placed by the column headers' indexes. The loaded list is kept in results,
 * and every load replaces the previous one.
 */
namespace WindowsControlLibrary.Logging {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Tabellenorientierte Ansicht der History-einträge
	/// </summary>
	public class LogControl : System.Windows.Forms.UserControl {
		#region Designervariablen
			private FenvitoListView lvLogView;
			private System.Windows.Forms.ColumnHeader chDate;
			private System.Windows.Forms.ColumnHeader chGrund;
			private System.Windows.Forms.ColumnHeader chUser;
			/// <summary> 
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;
		#endregion

		#region Members
			ArrayList results;
		#endregion

		#region Konstruktoren
			public LogControl() {
				InitializeComponent();

				// These are set after InitializeComponent, which sets Protected to false. The
				// three column types go to the date, reason and user columns in that order.
				lvLogView.Protected = true;
				lvLogView.SetColumnTypes(new FenvitoColumnTypes[] {FenvitoColumnTypes.Intelligent, FenvitoColumnTypes.Readonly, FenvitoColumnTypes.Readonly});
			}

		#endregion

		#region Methoden
			public void Init(int datensatzID, HistoryTables tb, string volleNummer) {
				// UpdateListview reads results.Count and casts every element to HistoryObjekt, so
				// the returned list must not be null and must hold only such objects.
				results = History.GetHistoryObjekteByID(tb, datensatzID, volleNummer);
				UpdateListview();
			}
		#endregion

		#region Dispose
			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing ) {
				if ( disposing ) {
					if(components != null) {
						components.Dispose();
					}
				}

				base.Dispose( disposing );
			}
		#endregion

		#region Designercode
			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent() {
				this.lvLogView = new WindowsControlLibrary.FenvitoListView();
				this.chDate = new System.Windows.Forms.ColumnHeader();
				this.chGrund = new System.Windows.Forms.ColumnHeader();
				this.chUser = new System.Windows.Forms.ColumnHeader();
				this.SuspendLayout();
				// 
				// lvLogView
				// 
				this.lvLogView.AllowColumnReorder = true;
				this.lvLogView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chDate,
																							this.chGrund,
																							this.chUser});
				this.lvLogView.Dock = System.Windows.Forms.DockStyle.Fill;
				this.lvLogView.FullRowSelect = true;
				this.lvLogView.GridLines = true;
				this.lvLogView.HideSelection = false;
				this.lvLogView.Location = new System.Drawing.Point(0, 0);
				this.lvLogView.MultiSelect = false;
				this.lvLogView.Name = "lvLogView";
				this.lvLogView.Protected = false;
				this.lvLogView.Scrolled = false;
				this.lvLogView.Size = new System.Drawing.Size(440, 312);
				this.lvLogView.TabIndex = 0;
				this.lvLogView.View = System.Windows.Forms.View.Details;
				// 
				// chDate
				// 
				this.chDate.Text = "Datum";
				// 
				// chGrund
				// 
				this.chGrund.Text = "Änderungsgrund";
				this.chGrund.Width = 250;
				// 
				// chUser
				// 
				this.chUser.Text = "Bearbeiter";
				this.chUser.Width = 80;
				// 
				// LogControl
				// 
				this.Controls.Add(this.lvLogView);
				this.Name = "LogControl";
				this.Size = new System.Drawing.Size(440, 312);
				this.ResumeLayout(false);

			}
		#endregion

		#region Eventhandler

			#region Methoden
				/// <summary>
				/// Listendruck
				/// </summary>
				public void Listendruck() {
					this.lvLogView.ListenDruck();
				}
				/// <summary>
				/// Einfügen eines Eintrages
				/// </summary>
				/// <param name="ho">Das HistoryObjekt mit den nötigen Metainformationen</param>
				public void AddEntry(HistoryObjekt ho) {
					// A null entry is ignored.
					if (ho != null) {
						// The string array sized to the column count gives the item one subitem
						// per column, so each cell can be set through its header's Index.
						ListViewItem tmpItem = new ListViewItem(new string[this.lvLogView.Columns.Count]);
						tmpItem.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
						tmpItem.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
						tmpItem.SubItems[chUser.Index].Text = ho.UserName.ToString();
						lvLogView.Items.Add(tmpItem);
					}
				}
				/// <summary>
				/// Filtern
				/// </summary>
				/// <param name="datensatzID">Id des gesuchten Datensatzes</param>
				/// <param name="tb">Tabelle aus der die Information sucht</param>
				public void Filtern(int datensatzID, HistoryTables tb, string Filter, string volleNummer) {
					// Filtern reloads the entries instead of filtering what is shown. Afterwards
					// results holds all loaded entries, not only the matching ones.
					results = History.GetHistoryObjekteByID(tb, datensatzID, volleNummer);

					lvLogView.Items.Clear();

					if (results.Count > 0) {
						ListViewItem[] tmpItems = new ListViewItem[results.Count];
						ArrayList tmpSortedItems = new ArrayList();
						ListViewItem tmpItem;
						// Filter must not be null, since Contains throws on null; an empty Filter
						// matches every entry.
						foreach (HistoryObjekt ho in results) {
							// Filter is plain text that may stand anywhere in Bezeichnung.
							if (ho.Bezeichnung.Contains(Filter)) {
								tmpItem = new ListViewItem(new string[this.lvLogView.Columns.Count]);
								tmpItem.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
								tmpItem.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
								tmpItem.SubItems[chUser.Index].Text = ho.UserName.ToString();

								tmpSortedItems.Add(tmpItem);
							}
						}
						// tmpItems has one slot per loaded entry, but only the matches are copied
						// to its front. With 5 entries and 2 matches, slots 2 to 4 stay null and
						// the check below skips them.
						tmpSortedItems.CopyTo(0, tmpItems, 0, tmpSortedItems.Count);
						for (int i = 0; i < tmpItems.Length; i++)
							if (tmpItems[i] != null)
								lvLogView.Items.Add(tmpItems[i]);
					}
				}
				/// <summary>
				/// Shows the given list instead of loading one. The list becomes results, so a null
				/// list throws at Count.
				/// </summary>
				public void ListviewFüllen(ArrayList result) {
					this.results = result;
					lvLogView.Items.Clear();

					if (results.Count > 0) {
						ListViewItem[] tmpItems = new ListViewItem[results.Count];
						ArrayList tmpSortedItems = new ArrayList();
						ListViewItem tmpItem;
						foreach (HistoryObjekt ho in results) {
							tmpItem = new ListViewItem(new string[this.lvLogView.Columns.Count]);
							tmpItem.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
							tmpItem.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
							tmpItem.SubItems[chUser.Index].Text = ho.UserName.ToString();
							tmpSortedItems.Add(tmpItem);
						}
						// Every entry yields an item here, so all slots are filled and the null
						// check skips none.
						tmpSortedItems.CopyTo(0, tmpItems, 0, tmpSortedItems.Count);
						for(int i=0; i<tmpItems.Length;i++)
							if(tmpItems[i] != null)
								lvLogView.Items.Add(tmpItems[i]);
					}
				}
				/// <summary>
				/// Aufbau der Listview 
				/// </summary>
				private void UpdateListview() {
					this.lvLogView.Items.Clear();
					if (this.results.Count > 0) {
						ListViewItem[] tmpItems = new ListViewItem[this.results.Count];
						ArrayList tmpSortedItems = new ArrayList();
						ListViewItem tmpItem;
						foreach (HistoryObjekt ho in this.results) {
							tmpItem = new ListViewItem(new string[this.lvLogView.Columns.Count]);
							tmpItem.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
							tmpItem.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
							tmpItem.SubItems[chUser.Index].Text = ho.UserName.ToString();
							tmpSortedItems.Add(tmpItem);
						}
						// Each result adds exactly one item, so the array is completely filled and
						// can go to AddRange in one call, keeping the order of results.
						tmpSortedItems.CopyTo(tmpItems);
						this.lvLogView.Items.AddRange(tmpItems);
					}
				}
			#endregion

		#endregion

	}
}
