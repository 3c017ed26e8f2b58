namespace Logistik.Fahrtenbücher {
	partial class RoutenBearbeitenDlg {

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoutenBearbeitenDlg));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvVon = new WindowsControlLibrary.FenvitoListView();
			this.chVonOrt = new System.Windows.Forms.ColumnHeader();
			this.chVonPLZ = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvNach = new WindowsControlLibrary.FenvitoListView();
			this.chNachOrt = new System.Windows.Forms.ColumnHeader();
			this.chNachPLZ = new System.Windows.Forms.ColumnHeader();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbAnzahl = new WindowsControlLibrary.FenvitoLabel();
			this.btnlöschen = new WindowsControlLibrary.FenvitoButton();
			this.btnNeu = new WindowsControlLibrary.FenvitoButton();
			this.btnEdit = new WindowsControlLibrary.FenvitoButton();
			this.lvRoute = new WindowsControlLibrary.FenvitoListView();
			this.chRoute = new System.Windows.Forms.ColumnHeader();
			this.chEntfernung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvVon);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 248);
			this.groupBox1.TabIndex = 1001;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ausgangsort";
			// 
			// lvVon
			// 
			this.lvVon.AllowColumnReorder = true;
			this.lvVon.BackColor = System.Drawing.SystemColors.Window;
			this.lvVon.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVonOrt,
            this.chVonPLZ});
			this.lvVon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVon.FullRowSelect = true;
			this.lvVon.GridLines = true;
			this.lvVon.HideSelection = false;
			this.lvVon.Location = new System.Drawing.Point(3, 17);
			this.lvVon.Name = "lvVon";
			this.lvVon.Protected = false;
			this.lvVon.Size = new System.Drawing.Size(242, 228);
			this.lvVon.TabIndex = 0;
			this.lvVon.View = System.Windows.Forms.View.Details;
			this.lvVon.SelectedIndexChanged += new System.EventHandler(this.lvVon_SelectedIndexChanged);
			// 
			// chVonOrt
			// 
			this.chVonOrt.Text = "Ort";
			this.chVonOrt.Width = 144;
			// 
			// chVonPLZ
			// 
			this.chVonPLZ.Text = "PLZ";
			this.chVonPLZ.Width = 77;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvNach);
			this.groupBox2.Location = new System.Drawing.Point(256, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(248, 248);
			this.groupBox2.TabIndex = 1002;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zielort";
			// 
			// lvNach
			// 
			this.lvNach.AllowColumnReorder = true;
			this.lvNach.BackColor = System.Drawing.SystemColors.Window;
			this.lvNach.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNachOrt,
            this.chNachPLZ});
			this.lvNach.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvNach.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNach.FullRowSelect = true;
			this.lvNach.GridLines = true;
			this.lvNach.HideSelection = false;
			this.lvNach.Location = new System.Drawing.Point(3, 17);
			this.lvNach.Name = "lvNach";
			this.lvNach.Protected = false;
			this.lvNach.Size = new System.Drawing.Size(242, 228);
			this.lvNach.TabIndex = 0;
			this.lvNach.View = System.Windows.Forms.View.Details;
			this.lvNach.SelectedIndexChanged += new System.EventHandler(this.lvVon_SelectedIndexChanged);
			// 
			// chNachOrt
			// 
			this.chNachOrt.Text = "Ort";
			this.chNachOrt.Width = 139;
			// 
			// chNachPLZ
			// 
			this.chNachPLZ.Text = "PLZ";
			this.chNachPLZ.Width = 81;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lbAnzahl);
			this.groupBox3.Controls.Add(this.btnlöschen);
			this.groupBox3.Controls.Add(this.btnNeu);
			this.groupBox3.Controls.Add(this.btnEdit);
			this.groupBox3.Controls.Add(this.lvRoute);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox3.Location = new System.Drawing.Point(0, 255);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(506, 168);
			this.groupBox3.TabIndex = 1003;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Mögliche Routen vom Ausgangsort zum Zielort";
			// 
			// lbAnzahl
			// 
			this.lbAnzahl.Location = new System.Drawing.Point(296, 136);
			this.lbAnzahl.Name = "lbAnzahl";
			this.lbAnzahl.Size = new System.Drawing.Size(160, 16);
			this.lbAnzahl.TabIndex = 5;
			this.lbAnzahl.Text = "label1";
			// 
			// btnlöschen
			// 
			this.btnlöschen.Location = new System.Drawing.Point(192, 136);
			this.btnlöschen.Name = "btnlöschen";
			this.btnlöschen.Size = new System.Drawing.Size(80, 23);
			this.btnlöschen.TabIndex = 4;
			this.btnlöschen.Text = "Löschen";
			this.btnlöschen.Click += new System.EventHandler(this.btnlöschen_Click);
			// 
			// btnNeu
			// 
			this.btnNeu.Location = new System.Drawing.Point(104, 136);
			this.btnNeu.Name = "btnNeu";
			this.btnNeu.Size = new System.Drawing.Size(80, 24);
			this.btnNeu.TabIndex = 3;
			this.btnNeu.Text = "Neu";
			this.btnNeu.Click += new System.EventHandler(this.btnNeu_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(8, 136);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(88, 24);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = "Bearbeiten";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// lvRoute
			// 
			this.lvRoute.AllowColumnReorder = true;
			this.lvRoute.BackColor = System.Drawing.SystemColors.Window;
			this.lvRoute.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chRoute,
            this.chEntfernung});
			this.lvRoute.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvRoute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRoute.FullRowSelect = true;
			this.lvRoute.GridLines = true;
			this.lvRoute.HideSelection = false;
			this.lvRoute.Location = new System.Drawing.Point(3, 17);
			this.lvRoute.Name = "lvRoute";
			this.lvRoute.Protected = false;
			this.lvRoute.Size = new System.Drawing.Size(500, 111);
			this.lvRoute.TabIndex = 0;
			this.lvRoute.View = System.Windows.Forms.View.Details;
			// 
			// chRoute
			// 
			this.chRoute.Text = "Route";
			this.chRoute.Width = 424;
			// 
			// chEntfernung
			// 
			this.chEntfernung.Text = "Entfernung";
			this.chEntfernung.Width = 72;
			// 
			// RoutenBearbeitenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(506, 463);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RoutenBearbeitenDlg";
			this.Text = "Routen Bearbeiten";
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
