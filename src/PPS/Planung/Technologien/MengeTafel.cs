/*
 * User control holding one grid for a table of six columns mapped as MgAb, ZMg, SKosten, KVK, Kond
 * and VK. The designer code only builds the table style and column styles. Init must run
 * afterwards: it attaches the event handlers, locks SKosten and VK, and builds the data table that
 * the styles bind to by name.
 */
namespace PPS.Planung.Technologien {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using System.Data.OleDb;
	using System.Data;

	public class MengeTafel : System.Windows.Forms.UserControl{
		private WindowsControlLibrary.FenvitoDataGrid dgMengeTafel;
		private System.Windows.Forms.DataGridTableStyle dgtsMengeTafel;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcMengeAb;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcZusatzMenge;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcSelbstKosten;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcKVK;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcKond;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcVK;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MengeTafel() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.dgMengeTafel = new WindowsControlLibrary.FenvitoDataGrid();
			this.dgtsMengeTafel = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbcMengeAb = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcZusatzMenge = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcSelbstKosten = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcKVK = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcKond = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcVK = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgMengeTafel)).BeginInit();
			this.SuspendLayout();
			// 
			// dgMengeTafel
			// 
			this.dgMengeTafel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dgMengeTafel.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgMengeTafel.CaptionVisible = false;
			this.dgMengeTafel.DataMember = "";
			this.dgMengeTafel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgMengeTafel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgMengeTafel.Location = new System.Drawing.Point(0, 0);
			this.dgMengeTafel.Name = "dgMengeTafel";
			this.dgMengeTafel.ParentRowsVisible = false;
			this.dgMengeTafel.Protected = false;
			this.dgMengeTafel.RowHeadersVisible = false;
			this.dgMengeTafel.Size = new System.Drawing.Size(450, 160);
			this.dgMengeTafel.TabIndex = 4;
			this.dgMengeTafel.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									  this.dgtsMengeTafel});
			// 
			// dgtsMengeTafel
			// 
			this.dgtsMengeTafel.DataGrid = this.dgMengeTafel;
			this.dgtsMengeTafel.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											 this.dgtbcMengeAb,
																											 this.dgtbcZusatzMenge,
																											 this.dgtbcSelbstKosten,
																											 this.dgtbcKVK,
																											 this.dgtbcKond,
																											 this.dgtbcVK});
			this.dgtsMengeTafel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsMengeTafel.MappingName = "MengeTafel";
			// 
			// dgtbcMengeAb
			// 
			this.dgtbcMengeAb.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcMengeAb.Format = "";
			this.dgtbcMengeAb.FormatInfo = null;
			this.dgtbcMengeAb.HeaderText = "Menge ab";
			this.dgtbcMengeAb.MappingName = "MgAb";
			this.dgtbcMengeAb.Width = 75;
			// 
			// dgtbcZusatzMenge
			// 
			this.dgtbcZusatzMenge.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcZusatzMenge.Format = "";
			this.dgtbcZusatzMenge.FormatInfo = null;
			this.dgtbcZusatzMenge.HeaderText = "Zusatzmenge";
			this.dgtbcZusatzMenge.MappingName = "ZMg";
			this.dgtbcZusatzMenge.Width = 75;
			// 
			// dgtbcSelbstKosten
			// 
			this.dgtbcSelbstKosten.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcSelbstKosten.Format = "";
			this.dgtbcSelbstKosten.FormatInfo = null;
			this.dgtbcSelbstKosten.HeaderText = "Selbstkosten";
			this.dgtbcSelbstKosten.MappingName = "SKosten";
			this.dgtbcSelbstKosten.Width = 75;
			// 
			// dgtbcKVK
			// 
			this.dgtbcKVK.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcKVK.Format = "";
			this.dgtbcKVK.FormatInfo = null;
			this.dgtbcKVK.HeaderText = "Kalk. VK";
			this.dgtbcKVK.MappingName = "KVK";
			this.dgtbcKVK.Width = 75;
			// 
			// dgtbcKond
			// 
			this.dgtbcKond.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcKond.Format = "";
			this.dgtbcKond.FormatInfo = null;
			this.dgtbcKond.HeaderText = "Kondit.";
			this.dgtbcKond.MappingName = "Kond";
			this.dgtbcKond.Width = 75;
			// 
			// dgtbcVK
			// 
			this.dgtbcVK.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcVK.Format = "";
			this.dgtbcVK.FormatInfo = null;
			this.dgtbcVK.HeaderText = "VK";
			this.dgtbcVK.MappingName = "VK";
			this.dgtbcVK.Width = 75;
			// 
			// MengeTafel
			// 
			this.Controls.Add(this.dgMengeTafel);
			this.Name = "MengeTafel";
			this.Size = new System.Drawing.Size(450, 168);
			((System.ComponentModel.ISupportInitialize)(this.dgMengeTafel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Init() {
			// Only the four editable columns get the key handler; SelbstKosten and VK are made
			// read-only below.
			this.dgtbcMengeAb.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
			this.dgtbcZusatzMenge.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
			this.dgtbcKVK.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
			this.dgtbcKond.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);

			// The read-only handlers are attached before ReadOnly is set, so the next two lines
			// already trigger the recolouring of the SelbstKosten and VK editors.
			this.dgtbcMengeAb.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcZusatzMenge.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcSelbstKosten.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcKVK.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcKond.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcVK.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);

			dgtbcSelbstKosten.ReadOnly = true;
			dgtbcVK.ReadOnly = true;

			#region handling datasource
				// Empties a table left over from an earlier call before the data source is reset.
				if (dgMengeTafel.Table != null)
					dgMengeTafel.Table.Clear();

				dgMengeTafel.DataSource = null;
				// The columns are added to the table the grid holds after FillGrid. Their names
				// equal the column styles' MappingNames, for example MgAb for "Menge ab", and Kond
				// is the only integer column.
				dgMengeTafel.FillGrid("MengeTafel");
				System.Data.DataTable dt = dgMengeTafel.Table;

				dt.Columns.Add("MgAb", typeof(decimal));
				dt.Columns.Add("ZMg", typeof(decimal));
				dt.Columns.Add("SKosten", typeof(decimal));
				dt.Columns.Add("KVK", typeof(decimal));
				dt.Columns.Add("Kond", typeof(int));
				dt.Columns.Add("VK", typeof(decimal));
			#endregion

			dgMengeTafel.FillWidth();

			CurrencyManager cm = (CurrencyManager)dgMengeTafel.BindingContext[dgMengeTafel.DataSource, dgMengeTafel.DataMember];
		}

		private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
		}

		/// <summary>
		/// Shared by all six column styles. It reads the new ReadOnly state and gives the cell
		/// editor the protected or the default back colour to match.
		/// </summary>
		private void dgtbc_ReadOnlyChanged(object sender, EventArgs e) {
			DataGridTextBoxColumn dgtbc = sender as DataGridTextBoxColumn;
			if (dgtbc.ReadOnly)
				dgtbc.TextBox.BackColor = FenvitoColors.ProtectedBackColor;
			else
				dgtbc.TextBox.BackColor = FenvitoColors.DefaultBackColor;
		}
	}
}
