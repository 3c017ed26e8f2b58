/*
 * Lets the user pick one table from the current user's database connection. The constructor fills
 * a one-column list from a SHOW TABLES query. Selecting a row clears the OK button's Protected
 * flag. OK copies the selected row's text into Table, then closes.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	public class DynControlContentTableDialog : FenvitoBaseDialog
	{
		/// <summary>
		/// Stays null when the dialog is closed with Cancel or the window close box.
		/// </summary>
		public string Table;
		private ColumnHeader columnHeaderTable;
		private FenvitoListView fenvitoListView;
		private FenvitoButton fenvitoButtonOK;
		private FenvitoButton fenvitoButtonCancel;
		private System.ComponentModel.Container components;

		public DynControlContentTableDialog()
		{
			// Must run before the query so that fenvitoListView exists when rows are added.
			InitializeComponent();
			// The using block disposes the reader even if reading a row throws.
			using (var dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW TABLES"))
			{
				while (dr.Read())
				{
					// SHOW TABLES names its result column "Tables_in_" plus the database name, so
					// the column is rebuilt from the connection's current database.
					ListViewItem lvi = new ListViewItem(dr.GetString("Tables_in_" + Benutzerverwaltung.User.Current.Datenbankverbindung.Database));
					fenvitoListView.Items.Add(lvi);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynControlContentTableDialog));
			this.columnHeaderTable = new System.Windows.Forms.ColumnHeader();
			this.fenvitoListView = new WindowsControlLibrary.FenvitoListView();
			this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
			this.SuspendLayout();

			#region columnHeaderTable
			// 
			// columnHeaderTable
			// 
			this.columnHeaderTable.Text = "Tabelle";
			this.columnHeaderTable.Width = 340;
			#endregion

			#region fenvitoListView
			// 
			// fenvitoListView
			// 
			this.fenvitoListView.AllowColumnReorder = true;
			this.fenvitoListView.BackColor = System.Drawing.SystemColors.Window;
			this.fenvitoListView.Columns.AddRange(new ColumnHeader[] { this.columnHeaderTable });
			this.fenvitoListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fenvitoListView.FullRowSelect = true;
			this.fenvitoListView.GridLines = true;
			this.fenvitoListView.HideSelection = false;
			this.fenvitoListView.Location = new System.Drawing.Point(8, 8);
			this.fenvitoListView.Name = "fenvitoListView";
			this.fenvitoListView.Protected = false;
			this.fenvitoListView.Size = new System.Drawing.Size(344, 184);
			this.fenvitoListView.TabIndex = 0;
			this.fenvitoListView.View = System.Windows.Forms.View.Details;
			this.fenvitoListView.SelectedIndexChanged += new System.EventHandler(this.fenvitoListView_SelectedIndexChanged);
			#endregion

			#region fenvitoButtonOK
			// 
			// fenvitoButtonOK
			// 
			this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("fenvitoButtonOK.Image")));
			this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fenvitoButtonOK.Location = new System.Drawing.Point(80, 200);
			this.fenvitoButtonOK.Name = "fenvitoButtonOK";
			this.fenvitoButtonOK.Protected = true;
			this.fenvitoButtonOK.Size = new System.Drawing.Size(72, 23);
			this.fenvitoButtonOK.TabIndex = 1;
			this.fenvitoButtonOK.Text = "Weiter";
			this.fenvitoButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.fenvitoButtonOK.Click += new System.EventHandler(this.fenvitoButtonOK_Click);
			#endregion

			#region fenvitoButtonCancel
			// 
			// fenvitoButtonCancel
			// 
			this.fenvitoButtonCancel.Location = new System.Drawing.Point(208, 200);
			this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
			this.fenvitoButtonCancel.Size = new System.Drawing.Size(72, 23);
			this.fenvitoButtonCancel.TabIndex = 2;
			this.fenvitoButtonCancel.Text = "Abbrechen";
			this.fenvitoButtonCancel.Click += new System.EventHandler(this.fenvitoButtonCancel_Click);
			#endregion

			#region Form
			// 
			// DynControlContentTableDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 231);
			this.Controls.Add(this.fenvitoButtonCancel);
			this.Controls.Add(this.fenvitoButtonOK);
			this.Controls.Add(this.fenvitoListView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DynControlContentTableDialog";
			this.Text = "Tabelle wählen";
			this.ResumeLayout(false);
			#endregion
		}

		private void fenvitoListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The OK handler relies on this toggle, since it reads SelectedItems[0].
			if (this.fenvitoListView.SelectedItems.Count > 0)
				this.fenvitoButtonOK.Protected = false;
			else
				this.fenvitoButtonOK.Protected = true;
		}

		private void fenvitoButtonOK_Click(object sender, EventArgs e)
		{
			// Assumes a row is selected; the OK button is only unprotected when SelectedItems is
			// non-empty.
			this.Table = this.fenvitoListView.SelectedItems[0].Text;
			// Table is set before closing, so the caller can read it after the dialog ends.
			this.Close();
		}

		private void fenvitoButtonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
