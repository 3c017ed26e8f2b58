/*
 * Searches places and lists the matches. The combo box picks which columns to match and the text
 * box holds the search term; a change to either reruns the search. Suche builds a SELECT that
 * left-joins ort with land and appends a WHERE clause from SucheToolkit for the chosen columns. It
 * then hands the statement to the virtual list view, which fills each item through
 * lvErgebnis_QueryItem. Cells are always addressed by each header's Index, not by fixed positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Data;
using Fenvito.Dal;

namespace Stammdaten.Orte
{
	/// <summary>
	/// Summary description for OrteSuchPanel.
	/// </summary>
	public class OrteSuchPanel : SuchPanel
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel lbResult;
		private System.Windows.Forms.ComboBox cbAuswahl;
		private System.Windows.Forms.TextBox tbSuchbegriff;
		private WindowsControlLibrary.FenvitoVirtualListView lvErgebnis;
		private System.Windows.Forms.ColumnHeader chOrt;
		private System.Windows.Forms.ColumnHeader chPLZ;
		private System.Windows.Forms.ColumnHeader chVorwahl;
		private System.Windows.Forms.ColumnHeader chStaat;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The switch in Suche matches on these same strings, so the combo item texts and the case
		/// labels must stay identical.
		/// </summary>
		private const string alle="Alle Felder";
		private const string ort="Ort";
		private const string plz="PLZ";
		private const string vorwahl="Vorwahl";
		private const string staat="Staat";
		public OrteSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			cbAuswahl.Items.Add(alle);
			cbAuswahl.Items.Add(ort);
			cbAuswahl.Items.Add(plz);
			cbAuswahl.Items.Add(vorwahl);
			cbAuswahl.Items.Add(staat);
			// Setting SelectedIndex raises cbAuswahl_SelectedIndexChanged, which starts a search
			// at once. Suche returns early while no user or connection is set.
			cbAuswahl.SelectedIndex=0;
            // The array has one type entry per column, indexed by each header's Index, so its
            // length must equal Columns.Count.
            FenvitoColumnTypes[] zpct = new FenvitoColumnTypes[this.lvErgebnis.Columns.Count];
            zpct[chOrt.Index]=FenvitoColumnTypes.String;
            zpct[chPLZ.Index]=FenvitoColumnTypes.String;
            zpct[chVorwahl.Index]=FenvitoColumnTypes.String;
            zpct[chStaat.Index]=FenvitoColumnTypes.String;
            this.lvErgebnis.SetColumnTypes(zpct);
            this.lvErgebnis.QueryItem+=new QueryItemHandler(lvErgebnis_QueryItem);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSuchbegriff = new System.Windows.Forms.TextBox();
			this.cbAuswahl = new System.Windows.Forms.ComboBox();
			this.lbResult = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvErgebnis = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chPLZ = new System.Windows.Forms.ColumnHeader();
			this.chVorwahl = new System.Windows.Forms.ColumnHeader();
			this.chStaat = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSuchbegriff);
			this.groupBox1.Controls.Add(this.cbAuswahl);
			this.groupBox1.Controls.Add(this.lbResult);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 100);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.Location = new System.Drawing.Point(80, 32);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(152, 21);
			this.tbSuchbegriff.TabIndex = 1;
			this.tbSuchbegriff.Text = "*";
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// cbAuswahl
			// 
			this.cbAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAuswahl.Location = new System.Drawing.Point(240, 32);
			this.cbAuswahl.Name = "cbAuswahl";
			this.cbAuswahl.Size = new System.Drawing.Size(121, 23);
			this.cbAuswahl.TabIndex = 2;
			this.cbAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbAuswahl_SelectedIndexChanged);
			// 
			// lbResult
			// 
			this.lbResult.Location = new System.Drawing.Point(8, 72);
			this.lbResult.Name = "lbResult";
			this.lbResult.Size = new System.Drawing.Size(120, 21);
			this.lbResult.TabIndex = 3;
			this.lbResult.Text = "Keine Orte gefunden";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriff";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvErgebnis);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 100);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(368, 228);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Orte";
			// 
			// lvErgebnis
			// 
			this.lvErgebnis.AllowColumnReorder = true;
			this.lvErgebnis.BackColor = System.Drawing.SystemColors.Window;
			this.lvErgebnis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chOrt,
																						 this.chPLZ,
																						 this.chVorwahl,
																						 this.chStaat});
			this.lvErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErgebnis.FullRowSelect = true;
			this.lvErgebnis.GridLines = true;
			this.lvErgebnis.HideSelection = false;
			this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
			this.lvErgebnis.Name = "lvErgebnis";
			this.lvErgebnis.Protected = false;
			this.lvErgebnis.Size = new System.Drawing.Size(362, 208);
			this.lvErgebnis.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvErgebnis.TabIndex = 0;
			this.lvErgebnis.View = System.Windows.Forms.View.Details;
			// 
			// chOrt
			// 
			this.chOrt.Text = "Ort";
			this.chOrt.Width = 102;
			// 
			// chPLZ
			// 
			this.chPLZ.Text = "PLZ";
			this.chPLZ.Width = 65;
			// 
			// chVorwahl
			// 
			this.chVorwahl.Text = "Vorwahl";
			this.chVorwahl.Width = 108;
			// 
			// chStaat
			// 
			this.chStaat.Text = "Staat";
			this.chStaat.Width = 70;
			// 
			// OrteSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "OrteSuchPanel";
			this.Size = new System.Drawing.Size(368, 328);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Writes an Ort's values into an existing item by header index. The item must already hold
        /// a subitem for every column.
        /// </summary>
        public void UpdateListView(System.Windows.Forms.ListViewItem lvi, Ort ort)
        {
            lvi.SubItems[this.chOrt.Index].Text=ort.Ortsname;
            lvi.SubItems[this.chPLZ.Index].Text=ort.PLZ;
            lvi.SubItems[this.chStaat.Index].Text=ort.Staat;
            lvi.SubItems[this.chVorwahl.Index].Text=ort.Vorwahl;
        }
		public override void SucheBeginnen()
		{
			Suche(tbSuchbegriff.Text,cbAuswahl.SelectedItem.ToString());
		}
		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}
		private void Suche(string begriff, string auswahl)
		{
            if (user == null || user.Datenbankverbindung == null)
                return; //Damit der DesginMode nachvollziehbar bleibt.
			lvErgebnis.Items.Clear();
			// An empty term becomes the wildcard "*", which is also the text box's initial value,
			// so clearing the field searches with the wildcard.
			if (begriff=="")
				begriff="*";
            string selekt = "SELECT o.aOrt,o.aPLZ,o.aVorwahl,l.aLandname,o.OrtID ";
			string query="FROM ort o left join "+
						 " land l on o.LandID=l.LandiD "+
						 "WHERE ";
			switch(auswahl)
			{
				case staat:query+=SucheToolkit.GetSuchString(new string[] {"l.alandname"},begriff);break;
				case vorwahl:query+=SucheToolkit.GetSuchString(new string[] {"o.aVorwahl"},begriff);break;
				// "Alle Felder" passes all four columns to SucheToolkit, so the term is checked
				// against place, postcode, country name and dialling code.
				case alle:query+=SucheToolkit.GetSuchString(new string[] {"o.aOrt","o.aPLZ","l.alandname","o.aVorwahl"},begriff);break;
				case plz:query+=SucheToolkit.GetSuchString(new string[] {"o.aPLZ"},begriff);break;
				case ort:query+=SucheToolkit.GetSuchString(new string[] {"o.aOrt"},begriff);break;
			}

			try
			{
				// Init gets the connection, the full statement and OrtID as the key column. Row
				// data then reaches the items through the QueryItem handler.
				this.lvErgebnis.Init(user.Datenbankverbindung,selekt+query,"OrtID",500);
				// Any failure in Init or in the status update goes to FenvitoEvents.Notification
				// instead of propagating, and the list stays cleared.
				base.DisplayResultStatus(lbResult,lvErgebnis.ItemCount);
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
		{
			Suche(tbSuchbegriff.Text,cbAuswahl.SelectedItem.ToString());
		}
        private void lvErgebnis_QueryItem(ListViewItem lvi,WindowsControlLibrary.Data.DataRecordEx dr)
        {
              lvi.SubItems[chOrt.Index].Text=dr.GetString("aOrt");
              lvi.SubItems[chPLZ.Index].Text=dr.GetString("aPLZ");
              lvi.SubItems[chVorwahl.Index].Text=dr.GetString("aVorwahl");
              lvi.SubItems[chStaat.Index].Text=dr.GetString("aLandname");
              // Tag keeps the OrtID, so code that works on a selected row can find the record
              // without relying on the shown text.
              lvi.Tag=dr.GetInt32("OrtID");

        }

		/// <summary>
		/// Changing the field selection reruns the search with the current term.
		/// </summary>
		private void cbAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		public override FenvitoListView ActiveListView
		{
			get{return lvErgebnis;}
		}
	}
}
