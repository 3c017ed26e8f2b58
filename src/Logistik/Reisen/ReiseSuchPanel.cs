/*
 * Search panel for trips: the user types a term and picks which fields to search, and every change
 * to either reruns Suche. Suche builds a SELECT on the Fahrtenbuchreise table and hands it, with
 * the ReiseID column, to the virtual list view. The list view then raises QueryItem for each row
 * it shows, and lvErgebnis_QueryItem fills the number and name cells and stores the trip ID in the
 * item's Tag. The base SuchPanel reaches the panel through SucheBeginnen, SuchfeldFokussieren and
 * ActiveListView.
 */
namespace Logistik.Reisen
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Dal;
	using Fenvito.Dal.Schema;

	public class ReiseSuchPanel : SuchPanel
	{
		#region Konstanten

		/// <summary>
		/// These texts serve as combo entries, as the switch labels in Suche and as column header
		/// texts, so renaming one changes all three.
		/// </summary>
		private const string alle = "Alle Felder";
		private const string name = "Name";
		private const string nummer = "Nummer";

		#endregion Konstanten

		#region private 
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbSuchbegriff;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chName;
		private FenvitoLabel laResult;
		private WindowsControlLibrary.FenvitoVirtualListView lvErgebnis;
		private System.ComponentModel.Container components = null;

		#endregion

		private Fenvito.Dal.Schema.FahrtenbuchreiseTable reitab = Tables.Fahrtenbuchreise;
		private WindowsControlLibrary.FenvitoComboBox cobAuswahl;
	
		public ReiseSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Without a current user, the list view gets no column types or QueryItem handler, and
			// the field choice stays empty.
			if(User.Current == null)return;

			lvErgebnis.SetColumnTypes(FenvitoColumnTypes.String,FenvitoColumnTypes.String);
			lvErgebnis.QueryItem += new QueryItemHandler(lvErgebnis_QueryItem);

			cobAuswahl.Items.Add(alle);
			cobAuswahl.Items.Add(name);
			cobAuswahl.Items.Add(nummer);
			// Selecting an entry raises SelectedIndexChanged, so this line already runs the first
			// search.
			cobAuswahl.SelectedIndex = 0;  //(alle)
		}

		/// <summary>
		/// Writes the same cells as lvErgebnis_QueryItem, but from a loaded Reise instead of a data
		/// record; Index is the column's place in Columns, which user reordering does not change.
		/// </summary>
		public void UpdateListView(ListViewItem lvi, Reise reise)
		{
			lvi.SubItems[chNummer.Index].Text = reise.Nummer;
			lvi.SubItems[chName.Index].Text = reise.ReiseName;
		}

		public override void SucheBeginnen()
		{
			Suche(this.tbSuchbegriff.Text, cobAuswahl.SelectedItem.ToString());
		}

		public override void SuchfeldFokussieren()
		{
			this.tbSuchbegriff.Focus();
		}
	
		private void Suche(string begriff,string auswahl)
		{
			if((user == null) ||(user.Datenbankverbindung == null))return;
			lvErgebnis.Items.Clear();

			// An empty box is searched as "*", the text the box starts with.
			if(begriff == "") begriff = "*";

			string SQL1 = "SELECT r." + reitab.aNummer.ColumnName + ", r." + reitab.aReiseName.ColumnName + ", r." + reitab.ReiseID.ColumnName;
			string SQL2 = " FROM " + reitab.TableName + " r WHERE ";

			switch(auswahl)
			{
				case alle:
					SQL2 += SucheToolkit.GetSuchString(new string[] {"r."+ reitab.aNummer.ColumnName,"r."+ reitab.aReiseName.ColumnName}, begriff);
					break;
				case name:
					SQL2 += SucheToolkit.GetSuchString(new string[] {"r."+ reitab.aReiseName.ColumnName}, begriff);
					break;
				case nummer:
					SQL2 += SucheToolkit.GetSuchString(new string[] {"r."+ reitab.aNummer.ColumnName}, begriff);
					break;
			}

			// Query failures are shown as a notification and leave the list empty, since it was
			// cleared above.
			try
			{
				lvErgebnis.Init(User.Current.Datenbankverbindung, SQL1 + SQL2, reitab.ReiseID.ColumnName, 500);
				DisplayResultStatus(laResult, lvErgebnis.ItemCount);
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Runs on every keystroke, so the results follow the typed text without a search button.
		/// </summary>
		private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
		{
			Suche(tbSuchbegriff.Text, cobAuswahl.SelectedItem.ToString()); //für Mischsuche
		}		

		private void cbAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
// ------------------------------------------------------------------------------------------------------------------------------

		public override FenvitoListView ActiveListView
		{
			get
			{
				return this.lvErgebnis;
			}
		}
	
		#region Datenanzeige fuer das QueryItem Ereignis

		private void lvErgebnis_QueryItem(System.Windows.Forms.ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chNummer.Index].Text = dr.GetString(reitab.aNummer.ColumnName);
			lvi.SubItems[chName.Index].Text = dr.GetString(reitab.aReiseName.ColumnName);

			// Tag holds the ReiseID as an int for code that reads the selected item.
			lvi.Tag = dr.GetInt32(reitab.ReiseID.ColumnName);
		}

		#endregion Datenanzeige fuer das QueryItem Ereignis

		#region windowsdingse
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSuchbegriff = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvErgebnis = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.cobAuswahl = new WindowsControlLibrary.FenvitoComboBox();
			this.laResult = new FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laResult);
			this.groupBox1.Controls.Add(this.cobAuswahl);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbSuchbegriff);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "Suchtext";
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.Location = new System.Drawing.Point(72, 24);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(224, 21);
			this.tbSuchbegriff.TabIndex = 0;
			this.tbSuchbegriff.Text = "*";
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lvErgebnis);
			this.groupBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.groupBox2.Location = new System.Drawing.Point(0, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(416, 336);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Reisen";
			// 
			// lvErgebnis
			// 
			this.lvErgebnis.AllowColumnReorder = true;
			this.lvErgebnis.BackColor = System.Drawing.SystemColors.Window;
			this.lvErgebnis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chNummer,
																						 this.chName});
			this.lvErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErgebnis.FullRowSelect = true;
			this.lvErgebnis.GridLines = true;
			this.lvErgebnis.HideSelection = false;
			this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
			this.lvErgebnis.Name = "lvErgebnis";
			this.lvErgebnis.Protected = false;
			this.lvErgebnis.Size = new System.Drawing.Size(410, 316);
			this.lvErgebnis.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvErgebnis.TabIndex = 0;
			this.lvErgebnis.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = nummer;
			this.chNummer.Width = 63;
			// 
			// chName
			// 
			this.chName.Text = name;
			this.chName.Width = 343;
			// 
			// cobAuswahl
			// 
			this.cobAuswahl.Location = new System.Drawing.Point(296, 24);
			this.cobAuswahl.Name = "cobAuswahl";
			this.cobAuswahl.Size = new System.Drawing.Size(112, 23);
			this.cobAuswahl.TabIndex = 2;
			this.cobAuswahl.Text = alle;
			this.cobAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbAuswahl_SelectedIndexChanged);
			// 
			// laResult
			// 
			this.laResult.Location = new System.Drawing.Point(16, 64);
			this.laResult.Name = "laResult";
			this.laResult.Size = new System.Drawing.Size(256, 23);
			this.laResult.TabIndex = 3;
			this.laResult.Text = "label2";
			// 
			// ReiseSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "ReiseSuchPanel";
			this.Size = new System.Drawing.Size(416, 432);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
