/*
 * Searches text modules and lists number, code, designation and a preview of the text in the
 * client's language, with the module ID in each row's Tag. A search runs on every keystroke in the
 * search box, on every change of the field selection, and through the SucheBeginnen override. Each
 * run clears the list and fills it again. The chosen field decides which columns the filter covers
 * and which column the list is sorted by. Nothing happens while dbConn is null.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Fenvito.Globalization;

namespace Textmodul
{
	public class TextModulSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These strings are both the combo box items and the switch labels in SucheBeginnen, which
		/// compares the combo text against them, so changing one changes both.
		/// </summary>
		private const string AlleFelder   = "Alle Felder";
		private const string Code         = "Code";
		private const string Nummer       = "Nummer";
		private const string Bezeichnung  = "Bezeichnung";		

		private Button buErweitern;
		private GroupBox gbSuche;
		private WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		private GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoListView lvTextModule;

		public WindowsControlLibrary.FenvitoTextBox tbSuche;
		private ColumnHeader chNr;
		private ColumnHeader chCode;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chText;
		private WindowsControlLibrary.FenvitoLabel laSuche;

		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TextModulSuchPanel()
		{
			InitializeComponent();
			// Column types are given in header order: Nummer gets the enum default and the other
			// three get String.
			this.lvTextModule.SetColumnTypes(new WindowsControlLibrary.FenvitoColumnTypes[]{	default(WindowsControlLibrary.FenvitoColumnTypes),
																								WindowsControlLibrary.FenvitoColumnTypes.String,
																								WindowsControlLibrary.FenvitoColumnTypes.String,
																								WindowsControlLibrary.FenvitoColumnTypes.String});
			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(Nummer);
			this.cobSuchArt.Items.Add(Code);
			this.cobSuchArt.Items.Add(Bezeichnung);
			// Starts with "Alle Felder" selected, so the first search filters on code, designation
			// and number together.
			this.cobSuchArt.Text = AlleFelder;


			this.ActiveControl = tbSuche; 
		}
		
		public override void SucheBeginnen()
		{
			this.SucheBeginnen(tbSuche.Text, cobSuchArt.Text);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection, the list and the result label keep their previous contents.
			if (dbConn == null)	return;

			string sql = " Select m.aTextNr, m.aCode, m.aBezeichnung, t.aText, m.glTextModulID "
					   + "from Textmodul m "
					   + "left join SprachText t "
					   + "on m.TexteID = t.TexteID "
					   + "and t.SprachID=" + this.user.Mandant.SprachID + " "
					   + "where ";

			// An empty search box is passed to GetSuchString as "*" instead of an empty term.
			if (search == "")	search = "*";

			switch(searchLocation)
			{
				case AlleFelder:
					sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"m.aCode","m.aBezeichnung","m.aTextNr"},search);														
					// The sort column is chosen before the rows are added; for example, the Code
					// field sorts by chCode.
					lvTextModule.SortBy(chNr.Index, true);
					break;
				case Nummer:
					sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"m.aTextNr"},search);														
					lvTextModule.SortBy(chNr.Index, true);
					break;
				case Code:
					sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"m.aCode"},search);														
					lvTextModule.SortBy(chCode.Index, true);
					break;
				case Bezeichnung:
					sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"m.aBezeichnung"},search);														
					lvTextModule.SortBy(chBezeichnung.Index, true);
					break;
			}

			lvTextModule.Items.Clear();

			int count = 0;
			using (WindowsControlLibrary.IDataReaderEx reader = this.dbConn.getResultReaderEx(sql))
			{
				while(reader.Read())
				{
					// The item starts with one empty string per column so that each sub-item can
					// be addressed by its header's Index. That collection index stays the same
					// when the user reorders columns.
					ListViewItem newItem = new ListViewItem(new string[lvTextModule.Columns.Count]);						
					newItem.SubItems[chNr.Index].Text		= reader.GetString("aTextNr");
					newItem.SubItems[chCode.Index].Text		= reader.GetString("aCode");
					newItem.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					newItem.SubItems[chText.Index].Text		= WindowsControlLibrary.Converter.VorschauText(reader.GetString("aText")); 
					// The ID is stored as a boxed int; code using TextModuleListView or
					// ActiveListView reads the chosen module from it.
					newItem.Tag								= reader.GetInt32("glTextModulID");
					lvTextModule.Items.Add(newItem);
					count++;
				}
			}
			// A count of 0 shows the "no records" text, and for example 5 shows "Datensätze: {0}"
			// filled with 5.
			DisplayResultStatus(count);

		}

		public WindowsControlLibrary.FenvitoListView TextModuleListView { get { return this.lvTextModule; } }
			
		private void DisplayResultStatus(int count)
		{
			if (count == 0)
			{
				this.tbSearchResult.Text = "Keine Datensätze gefunden.".Translate();
			}
			else
			{
				this.tbSearchResult.Text = "Datensätze: {0}".Translate(count);

			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvTextModule = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(368, 88);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErweitern.Location = new System.Drawing.Point(256, 59);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 24);
			this.buErweitern.TabIndex = 4;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,  ((byte)(0)));
			this.tbSearchResult.Location = new System.Drawing.Point(8, 59);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(240, 14);
			this.tbSearchResult.TabIndex = 3;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(256, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(104, 23);
			this.cobSuchArt.TabIndex = 2;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(160, 21);
			this.tbSuche.TabIndex = 1;
			this.tbSuche.Text = "";
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(88, 23);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvTextModule);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 248);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Textbausteine";
			// 
			// lvTextModule
			// 
			this.lvTextModule.AllowColumnReorder = true;
			this.lvTextModule.BackColor = System.Drawing.SystemColors.Window;
			this.lvTextModule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chNr,
																							this.chCode,
																							this.chBezeichnung,
																							this.chText});
			this.lvTextModule.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTextModule.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTextModule.FullRowSelect = true;
			this.lvTextModule.GridLines = true;
			this.lvTextModule.HideSelection = false;
			this.lvTextModule.Location = new System.Drawing.Point(3, 17);
			this.lvTextModule.Name = "lvTextModule";
			this.lvTextModule.Protected = false;
			this.lvTextModule.Size = new System.Drawing.Size(362, 228);
			this.lvTextModule.TabIndex = 0;
			this.lvTextModule.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nummer";
			this.chNr.Width = 63;
			// 
			// chCode
			// 
			this.chCode.Text = "Code";
			this.chCode.Width = 51;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 243;
			// 
			// chText
			// 
			this.chText.Text = "Text";
			this.chText.Width = 260;
			// 
			// TextModulSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Extended = true;
			this.Name = "TextModulSuchPanel";
			this.Size = new System.Drawing.Size(368, 336);
			this.gbSuche.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every edit of the search text starts a new database query.
		/// </summary>
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		public override WindowsControlLibrary.FenvitoListView ActiveListView{get{return this.lvTextModule;}}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			this.Erweitern();
		}

		/// <summary>
		/// Both the button click and outside callers go through this method, which passes the
		/// button to the base class's OnErweitern.
		/// </summary>
		public override void Erweitern()
		{
			this.OnErweitern(buErweitern);
		}
	}
}
