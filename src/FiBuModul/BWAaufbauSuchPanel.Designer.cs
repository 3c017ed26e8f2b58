using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Resources;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace FiBuModul
{
    /// <summary>
    /// BWA-Suchpanel
    /// </summary>
    public class BWAaufbauSuchPanel : WindowsControlLibrary.SuchPanel
    {
        private WindowsControlLibrary.Data.FenvitoDataTable zdtBWA; //aktuelle Dataset
        private WindowsControlLibrary.FocusableGroupBox gbAktivaPos;
        private BWATreeView tvBWA;
        private System.Windows.Forms.TabPage tabBWA;
        private WindowsControlLibrary.FenvitoTabControl tabControl;


        public BWAaufbauSuchPanel()
        {
            InitializeComponent();
        }

        public override Benutzerverwaltung.User User
        {
            set
            {
                this.user = value;
                this.tvBWA.User = value;
                if (value != null)
                {
                    this.dbConn = this.user.Datenbankverbindung;
                }
            }
        }

        public BWATreeView AktiveTreeView
        {
            get { return tvBWA; }

        }

        public BWATreeView TreeViewBWA
        {
            get { return tvBWA; }
        }

        private void Suchen()
        {
            if (this.AktiveTreeView.Nodes != null)
            {
                this.AktiveTreeView.SelectedNode = this.AktiveTreeView.TopNode;
                this.AktiveTreeView.Select();
            }
            this.AktiveTreeView.Focus();
        }

        public override void SuchfeldFokussieren()
        {
            if (this.DesignMode) //wird für Designattribute aufgerufen
                return;
        }

        public override void SucheBeginnen()
        {
            Init(this.TreeViewBWA);
        }


        private void Init(WindowsControlLibrary.FenvitoTreeView treeView)
        {
            try
            {

                this.zdtBWA = BWAposition.BWA();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                zdtBWA.First();

                int gruppeID1 = 0, gruppeID2 = 0, gruppeID3 = 0, gruppeID4 = 0;
                TreeNode f1 = new TreeNode(), f2 = new TreeNode(), f3 = new TreeNode(), f4 = new TreeNode(), f5 = new TreeNode();

                while (!zdtBWA.EOF)
                {
                    if (gruppeID1 != this.zdtBWA.GetInt32("GruppeID1"))
                    {
                        f1 = new TreeNode(this.zdtBWA.GetString("aBezeichnung"));
                        f1.Tag = this.zdtBWA.GetInt32("BWApositionID");

                        treeView.Nodes.Add(f1);
                    }
                    else if (gruppeID2 != this.zdtBWA.GetInt32("GruppeID2"))
                    {
                        f2 = new TreeNode(this.zdtBWA.GetString("aBezeichnung"));
                        f2.Tag = this.zdtBWA.GetInt32("BWApositionID");

                        f1.Nodes.Add(f2);
                    }
                    else if (gruppeID3 != this.zdtBWA.GetInt32("GruppeID3"))
                    {
                        f3 = new TreeNode(this.zdtBWA.GetString("aBezeichnung"));
                        f3.Tag = this.zdtBWA.GetInt32("BWApositionID");

                        f2.Nodes.Add(f3);
                    }
                    else if (gruppeID4 != this.zdtBWA.GetInt32("GruppeID4"))
                    {
                        f4 = new TreeNode(this.zdtBWA.GetString("aBezeichnung"));
                        f4.Tag = this.zdtBWA.GetInt32("BWApositionID");

                        f3.Nodes.Add(f4);
                    }
                    else
                    {
                        f5 = new TreeNode(this.zdtBWA.GetString("aBezeichnung"));
                        f5.Tag = this.zdtBWA.GetInt32("BWApositionID");

                        f4.Nodes.Add(f5);
                    }

                    gruppeID1 = this.zdtBWA.GetInt32("GruppeID1");
                    gruppeID2 = this.zdtBWA.GetInt32("GruppeID2");
                    gruppeID3 = this.zdtBWA.GetInt32("GruppeID3");
                    gruppeID4 = this.zdtBWA.GetInt32("GruppeID4");

                    zdtBWA.Next();
                }

                Suchen();

                treeView.ExpandAll();
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.FenvitoEvents.Notification(ex);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Methode zur Initialisierung des Design-Controls
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.tabBWA = new System.Windows.Forms.TabPage();
            this.gbAktivaPos = new WindowsControlLibrary.FocusableGroupBox();
            this.tvBWA = new FiBuModul.BWATreeView();
            this.tabControl.SuspendLayout();
            this.tabBWA.SuspendLayout();
            this.gbAktivaPos.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabBWA);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(432, 400);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            //
            // tabBWA
            //
            this.tabBWA.Controls.Add(this.gbAktivaPos);
            this.tabBWA.Location = new System.Drawing.Point(4, 24);
            this.tabBWA.Name = "tabBWA";
            this.tabBWA.Size = new System.Drawing.Size(424, 372);
            this.tabBWA.TabIndex = 0;
            this.tabBWA.Text = "Betriebswirtschaftliche Auswertung";

            //
            // gbAktivaPos
            //
            this.gbAktivaPos.Activated = false;
            this.gbAktivaPos.Controls.Add(this.tvBWA);
            this.gbAktivaPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAktivaPos.ForeColor = System.Drawing.Color.Black;
            this.gbAktivaPos.Location = new System.Drawing.Point(0, 0);
            this.gbAktivaPos.Name = "gbAktivaPos";
            this.gbAktivaPos.Size = new System.Drawing.Size(424, 372);
            this.gbAktivaPos.TabIndex = 0;
            this.gbAktivaPos.TabStop = false;
            this.gbAktivaPos.Text = "Positionen";

            //
            // tvBWA
            //
            this.tvBWA.BackColor = System.Drawing.SystemColors.Window;
            this.tvBWA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBWA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tvBWA.HideSelection = false;
            this.tvBWA.ImageIndex = -1;
            this.tvBWA.LabelEdit = true;
            this.tvBWA.Location = new System.Drawing.Point(3, 17);
            this.tvBWA.Name = "tvBWA";
            this.tvBWA.Protected = false;
            this.tvBWA.SelectedImageIndex = -1;
            this.tvBWA.Size = new System.Drawing.Size(418, 352);
            this.tvBWA.TabIndex = 1;
            this.tvBWA.User = null;
            ////
            ////BWaufbau
            ////
            this.Controls.Add(tabControl);
            this.Extended = true;
            this.Name = "BWAaufbauSuchPanel";
            this.Size = new System.Drawing.Size(432, 400);

            tabControl.ResumeLayout(false);
            tabBWA.ResumeLayout(false);
            gbAktivaPos.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SucheBeginnen();
        }
    }

}
