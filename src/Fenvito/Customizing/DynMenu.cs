/*
 * Provides a search panel over table DynMenu and a dialog for picking a main-menu item as a path.
 * DynMenuSuchPanel turns the search text and the chosen field into a query and shows a status line
 * with the total count. It lists at most DisplayMax rows, each carrying its DynMenuID in Tag.
 * DynMenuPicker mirrors a MainMenu as a tree of FenvitoTreeNode objects and, on OK, returns the
 * selected item's path as labels joined by "/". Single '&' mnemonic markers are removed from
 * labels wherever they are shown or joined.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fenvito.Customizing.MenuConfig;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;

namespace Fenvito.Customizing
{
    /// <summary>
    /// Search panel whose result list the host reads through ActiveListView; DataBase must be set
    /// before a search can return rows.
    /// </summary>
    public class DynMenuSuchPanel : SuchPanel
    {
        /// <summary>
        /// The six field labels below serve both as combo box entries and as switch cases in
        /// SucheBeginnen, so an entry and its case must stay identical strings; four of them are
        /// also used as column titles.
        /// </summary>
        private const string AlleFelder="Alle Felder";
        private const string MenuPath="Menüpfad";
        private const string Txt="Beschriftung";
        private const string Underneath="Ausrichtung";
        private const string Dll="Datei";
        private const string Class="Klasse";
        public MainMenu MainWindowMenu;
        private SuchergebnisLabel tbSearchResult;
        private ColumnHeader chMenuPath;
        private ColumnHeader chUnderneath;
        private ColumnHeader chText;
        private ColumnHeader chDll;
        private ColumnHeader chClass;
        private Panel panel1;
        private Button buErweitern;
        public FenvitoListView SynapseListView;
        public GroupBox SynapseGroupBox;
        public GroupBox groupBox1;
        private IContainer components;
        public FenvitoTextBox tbSuchText;
        private FenvitoLabel label1;
        private FenvitoComboBox cobSuchFelder;
        private Timer suchVerzögerungsTimer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
            this.SynapseListView = new WindowsControlLibrary.FenvitoListView();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.chMenuPath = new System.Windows.Forms.ColumnHeader();
            this.chUnderneath = new System.Windows.Forms.ColumnHeader();
            this.chDll = new System.Windows.Forms.ColumnHeader();
            this.chClass = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SynapseGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SynapseGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 504);
            this.panel1.TabIndex = 18;
            // 
            // SynapseGroupBox
            // 
            this.SynapseGroupBox.Controls.Add(this.SynapseListView);
            this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
            this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
            this.SynapseGroupBox.Name = "SynapseGroupBox";
            this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
            this.SynapseGroupBox.TabIndex = 1;
            this.SynapseGroupBox.TabStop = false;
            this.SynapseGroupBox.Text = "Synapse";
            // 
            // SynapseListView
            // 
            this.SynapseListView.AllowColumnReorder = true;
            this.SynapseListView.BackColor = System.Drawing.SystemColors.Window;
            this.SynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chText,
            this.chMenuPath,
            this.chUnderneath,
            this.chClass,
            this.chDll});
            this.SynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SynapseListView.FullRowSelect = true;
            this.SynapseListView.GridLines = true;
            this.SynapseListView.HideSelection = false;
            this.SynapseListView.Location = new System.Drawing.Point(3, 17);
            this.SynapseListView.Name = "SynapseListView";
            this.SynapseListView.Protected = false;
            this.SynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SynapseListView.Size = new System.Drawing.Size(386, 396);
            this.SynapseListView.TabIndex = 0;
            this.SynapseListView.View = System.Windows.Forms.View.Details;
            // 
            // chText
            // 
            this.chText.Text = "Bezeichnung";
            this.chText.Width = 91;
            // 
            // chMenuPath
            // 
            this.chMenuPath.Text = MenuPath;
            this.chMenuPath.Width = 80;
            // 
            // chUnderneath
            // 
            this.chUnderneath.Text = Underneath;
            this.chUnderneath.Width = 80;
            // 
            // chDll
            // 
            this.chDll.Text = Dll;
            this.chDll.Width = 80;
            // 
            // chClass
            // 
            this.chClass.Text = Class;
            this.chClass.Width = 80;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 19;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.Text = "";
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // DynMenuSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "DynMenuSuchPanel";
            this.Size = new System.Drawing.Size(392, 504);
            this.panel1.ResumeLayout(false);
            this.SynapseGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Upper bound on listed rows; the count shown in the status line is not capped by it.
        /// </summary>
        private int displayMax = 5000;

        public DynMenuSuchPanel()
        {
            InitializeComponent();
            // Replaces the designer's single empty entry; setting Text afterwards selects "Alle
            // Felder", and any search this triggers stops at the null connection check.
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Txt);
            cobSuchFelder.Items.Add(MenuPath);
            cobSuchFelder.Items.Add(Underneath);
            cobSuchFelder.Items.Add(Class);
            cobSuchFelder.Items.Add(Dll);
            cobSuchFelder.Text = AlleFelder;

            // The array is indexed by each column's position in the list view, which follows the
            // AddRange order (chText 0, chMenuPath 1, chUnderneath 2, chClass 3, chDll 4) rather
            // than the field order; every column is typed as string.
            FenvitoColumnTypes[] typeArray = new FenvitoColumnTypes[SynapseListView.Columns.Count];
            typeArray[chMenuPath.Index] = FenvitoColumnTypes.String;
            typeArray[chUnderneath.Index] = FenvitoColumnTypes.String;
            typeArray[chText.Index] = FenvitoColumnTypes.String;
            typeArray[chDll.Index] = FenvitoColumnTypes.String;
            typeArray[chClass.Index] = FenvitoColumnTypes.String;
            PersonalListView.SetColumnTypes(typeArray);

        }

        #region Members

        /// <summary>
        /// Gibt an, wie viele Datensätze maximal gezeigt werden.
        /// </summary>
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        /// <summary>
        /// Setzt die Datenbankverbindung für die Suchmaske.
        /// </summary>
        public WindowsControlLibrary.DB_Connection DataBase
        {
            set { dbConn = value; }
        }

        public FenvitoListView PersonalListView
        {
            get { return SynapseListView; }
        }

        /// <summary>
        /// Liefert das für das Suchergebnis verwendete View-Control.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get { return SynapseListView; }
        }

        #endregion Members

        /// <summary>
        /// Zeigt in einem Textfeld an, ob die Suche erfolgreich
        /// war oder ob zu viele Datensätze vorhanden sind.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            // For example, 6200 matches with DisplayMax 5000 produce the "too many" message naming
            // both numbers, while exactly 5000 still counts as a normal result.
            if (count > DisplayMax)
                tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
            else if (count == 0)
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }

        /// <summary>
        /// Methode für die Tastatursteuerung.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        /// <summary>
        /// Methode für die Tastatursteuerung.
        /// </summary>
        public override void SucheBeginnen()
        {
            // Searches with the current text and the field label shown in the combo box.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

		/// <summary>
		/// Sucht Datensätze aus der Datenbank
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection nothing happens, and the list and status line keep their
			// previous contents.
			if (dbConn == null) return;

			const string fieldString = " SELECT DynMenuID, aMenuPath, bUnderneath, aText, aDll, aClass ";
			string whereCommand = " FROM DynMenu WHERE ";
        
			// The chosen label decides which columns SucheToolkit.GetSuchString matches the search
			// text against; "Alle Felder" passes all five.
			switch (searchLocation)
			{
				case AlleFelder:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aText","aMenuPath","bUnderneath","aDll","aClass"},search);
					break;
				case MenuPath:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aMenuPath"},search);
					break;
				case Underneath:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"bUnderneath"},search);
					break;
				case Txt:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aText"},search);
					break;
				case Dll:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aDll"},search);
					break;
				case Class:
					whereCommand = whereCommand + WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aClass"},search);
					break;
			}

			// Counts over the same WHERE clause as the row query, so the status reflects all
			// matches even when the list is cut at DisplayMax.
			int result=int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT DynMenuID) " + whereCommand));

			DisplayResultStatus(result);

			ArrayList itemList = new ArrayList(100);

			using (IDataReaderEx reader = dbConn.getResultReaderEx(fieldString + whereCommand + " ORDER BY DynMenuID"))
			{
				// Checking the limit before Read means the reader is not advanced past the last
				// row kept.
				while (itemList.Count < DisplayMax && reader.Read())
				{
					// Each item starts with one empty cell per column, so the cells can be filled
					// by column index in any order.
					ListViewItem item = new ListViewItem(new string[SynapseListView.Columns.Count]);

					item.SubItems[chText.Index].Text = reader.GetString("aText");
					item.SubItems[chMenuPath.Index].Text = reader.GetString("aMenuPath");
                    // The stored flag is shown as a word: "1" becomes "darunter", any other value
                    // "darüber".
                    item.SubItems[chUnderneath.Index].Text = reader.GetString("bUnderneath") == "1" ? "darunter" : "darüber";
					item.SubItems[chDll.Index].Text = reader.GetString("aDll");
					item.SubItems[chClass.Index].Text = reader.GetString("aClass");

					// The row's DynMenuID is kept on the item, since no column displays it.
					item.Tag = reader.GetInt32("DynMenuID");
				
					itemList.Add(item);

				}
			}

			// The old items are removed first, and the new batch is added in one AddRange inside a
			// BeginUpdate/EndUpdate pair.
			SynapseListView.Items.Clear();
            SynapseListView.BeginUpdate();
			SynapseListView.Items.AddRange((ListViewItem[])itemList.ToArray(typeof(ListViewItem)));
            SynapseListView.EndUpdate();
		}

        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A field change searches at once, so a search still pending from typing is dropped.
            if (suchVerzögerungsTimer.Enabled)
                suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // Only the first change of a burst starts the timer; later keystrokes do not restart
            // it, so the search runs 500 ms after typing began and uses whatever text is present
            // then.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each timer start lead to a single search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        public override void Erweitern()
        {
            OnErweitern(this.buErweitern);
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
                
            }
            base.Dispose( disposing );
        }

    }

    /// <summary>
    /// Dialog zur Auswahl eines Menüpunkts aus dem Hauptmenü
    /// </summary>
    public class DynMenuPicker : FenvitoBaseDialog
    {
        private TreeView treeView;
        private ImageList imageListTreeView;
        private IContainer components;
        private Panel panel1;
        private FenvitoButton bCancel;
        private FenvitoButton bOK;
        private string menuSeparator = "/";
        /// <summary>
        /// Holds, for each DynMenu row whose path contains '/', the path's parent part joined to
        /// the row's text; e.g. path "Datei/Öffnen" with text "Export" gives "Datei/Export".
        /// </summary>
        private ArrayList menuItemList = new ArrayList();

        public DynMenuPicker(MainMenu mainMenu)
        {
            InitializeComponent();

            int lastIndexOf;
            string addString;

            // Reads through the current user's connection, not one passed in.
            using (DataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT aMenuPath, aText FROM DynMenu"))
            {
                while (reader.Read())
                {
                    // Rows whose path has no '/' are left out of menuItemList.
                    lastIndexOf=reader.GetString("aMenuPath").LastIndexOf(menuSeparator);
                    if(lastIndexOf!=-1)
                    {
                        addString = reader.GetString("aMenuPath").Substring(0,lastIndexOf)+menuSeparator+reader.GetString("aText");
                        menuItemList.Add(addString);
                    }
                }
            }

            FenvitoTreeNode childNode;

            foreach (MenuItem menuItem in mainMenu.MenuItems)
            {
                // The regex drops each '&' not followed by another '&', so "&Datei" shows as
                // "Datei"; for top-level nodes the path and the label are the same string.
                childNode = new FenvitoTreeNode(Regex.Replace(menuItem.Text, "&(?!&)", ""),Regex.Replace(menuItem.Text, "&(?!&)", ""));
                // A top-level separator ("-") is not added to the tree.
                if(menuItem.Text!="-")
                    treeView.Nodes.Add(childNode);

                if (menuItem.IsParent)
                {
                    childNode.ImageIndex=(int)imageListImage.folder;
                    childNode.SelectedImageIndex=(int)imageListImage.folder;
                    SubNodes(childNode, menuItem, Regex.Replace(menuItem.Text, "&(?!&)", ""));
                }
                else
                {
                    childNode.ImageIndex=(int)imageListImage.file;
                    childNode.SelectedImageIndex=(int)imageListImage.file;
                }
            }
        }

        private enum imageListImage
        {
            folder =0,
            file=1,
        }

        private void SubNodes(TreeNode node, MenuItem menuItem, string menuPath)
        {
            FenvitoTreeNode childNode;
            foreach (MenuItem subMenuItem in menuItem.MenuItems)
            {
                // DynamicMenuItem entries, the kind DynamicMenu.LoadMenu inserts from DynMenu, and
                // separators get no node, so only built-in items can be picked.
                if (!(subMenuItem is DynamicMenuItem) && subMenuItem.Text!="-")
                {
                    // The node's MenuPath is the parent path plus "/" plus the cleaned label, e.g.
                    // "Datei/Drucken"; the same string is passed on as the prefix for its
                    // children.
                    childNode = new FenvitoTreeNode(menuPath+menuSeparator+Regex.Replace(subMenuItem.Text, "&(?!&)", ""),Regex.Replace(subMenuItem.Text, "&(?!&)", ""));
                    node.Nodes.Add(childNode);

                    if (subMenuItem.IsParent)
                    {
                        childNode.ImageIndex=(int)imageListImage.folder;
                        childNode.SelectedImageIndex=(int)imageListImage.folder;
                        SubNodes(childNode, subMenuItem, menuPath+menuSeparator+Regex.Replace(subMenuItem.Text, "&(?!&)", ""));
                    }
                    else
                    {
                        childNode.ImageIndex=(int)imageListImage.file;
                        childNode.SelectedImageIndex=(int)imageListImage.file;
                    }
                }
            }
        }

        public TreeView getTreeView()
        {
            return treeView;
        }

        protected override void Dispose(bool disposing)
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ResourceManager resources = new ResourceManager(typeof(DynMenuPicker));
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.bOK = new WindowsControlLibrary.FenvitoButton();
            this.bCancel = new WindowsControlLibrary.FenvitoButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageListTreeView;
            this.treeView.Location = new System.Drawing.Point(8, 8);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(332, 372);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageListTreeView
            // 
            this.imageListTreeView.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
            this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 383);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 40);
            this.panel1.TabIndex = 1002;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Image = ((System.Drawing.Image)(resources.GetObject("bOK.Image")));
            this.bOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bOK.Location = new System.Drawing.Point(176, 8);
            this.bOK.Name = "bOK";
            this.bOK.Protected = true;
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(264, 8);
            this.bCancel.Name = "bCancel";
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Abbrechen";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // DynMenuPicker
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 423);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(200, 136);
            this.Name = "DynMenuPicker";
            this.Text = "Menüpunkt wählen";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynMenuPicker_KeyPress);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
		}

      	#region "Member"
        /// <summary>
        /// Path of the item chosen with OK; it stays null after Cancel or when OK never succeeded.
        /// </summary>
        private string _string;

        public string String
        {
            get { return _string; }
        }

		#endregion

        #region "Events"

        #region "Click"

        private void bOK_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView.SelectedNode;
            string pathString = "";
            
            // Top-level nodes and an empty selection leave pathString empty, so OK then neither
            // sets the result nor closes; treeView_AfterSelect uses the same test for
            // bOK.Protected.
            if(node!=null && node.Parent!=null)
            {
                while (node!=null)
                {
                    // Labels are prepended while walking up to the root, so "Öffnen" under "Datei"
                    // yields "Datei/Öffnen/", and the trailing separator is cut off below.
                    pathString = Regex.Replace(node.Text,"&(?!&)","")+menuSeparator+pathString;
                    node = node.Parent;
                }
            }
            
            if(pathString.Length > 0)
            {
                _string = pathString.Substring(0,pathString.Length-1);
                
                Close();
            }
        }

        private void bCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion
        #region "KeyPress"
        private void DynMenuPicker_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; with KeyPreview the form sees it before the focused control,
            // and it acts like the Cancel button.
            if (e.KeyChar==27)
                bCancel.PerformClick();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = treeView.SelectedNode;

            // Protected is cleared only for nodes below the top level, matching the test in
            // bOK_Click.
            if(node!=null && node.Parent!=null)
                bOK.Protected = false;
            else
                bOK.Protected = true;
        }

        #endregion

        #endregion

    }


    /// <summary>
    /// Tree node that carries its full "/"-joined menu path beside the displayed label.
    /// </summary>
    public class FenvitoTreeNode : TreeNode
    {
        public string MenuPath;

        public FenvitoTreeNode(string menuPath, string text):base(text)
        {
            MenuPath = menuPath;
        }
     }
}
