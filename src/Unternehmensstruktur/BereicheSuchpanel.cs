/*
 * A search panel that fills itself with a company-structure tree view inside a group box. Setting
 * User stores the user and, when it is not null, takes over its database connection. Focusing
 * selects the tree's top node and gives the tree the focus. Starting a search does nothing here.
 */
namespace Unternehmensstruktur
{
    using Benutzerverwaltung;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;

    public class BereicheSuchPanel : SuchPanel
    {
        #region Windows Form Designer generated code

        private System.Windows.Forms.GroupBox groupBox2;
        private Unternehmensstruktur.BereicheTreeView treeView;

        #endregion

        #region Konstruktor

        public BereicheSuchPanel()
            : base()
        {
            InitializeComponent();
            try
            {
                // Failures while enabling drop are logged and do not stop construction.
                treeView.AllowDrop = true;
            }
            catch (Exception ex)
            {
                Fenvito.Logger.Log(ex);
            }
        }

        #endregion
        #region Eigenschaften

        /// <summary>
        /// Gibt den Benutzer der Anwendung wieder
        /// </summary>
        public override User User
        {
            set
            {
                // A null user is stored, but dbConn then keeps its previous value.
                user = value;
                if (value != null)
                {
                    dbConn = user.Datenbankverbindung;
                }
            }
        }

        public BereicheTreeView treeBereiche
        {
            get
            {
                return this.treeView;
            }
        }

        #endregion

        #region Methoden

        public override void SuchfeldFokussieren()
        {
            if (treeBereiche.Nodes != null)
            {
                // TopNode is the first visible node, or null when the tree is empty.
                treeBereiche.SelectedNode = treeBereiche.TopNode;
                treeBereiche.Select();
            }
            // The tree gets the focus even when no node was selected.
            treeView.Focus();
        }

        /// <summary>
        /// Empty: the tree itself is the search surface, so there is nothing to start.
        /// </summary>
        public override void SucheBeginnen()
        {
        }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeView = new Unternehmensstruktur.BereicheTreeView();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.treeView);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 264);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Unternehmensstruktur";
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(3, 17);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(274, 244);
            this.treeView.TabIndex = 0;
            // 
            // BereicheSuchPanel
            // 
            this.Controls.Add(this.groupBox2);
            this.Extended = true;
            this.Name = "BereicheSuchPanel";
            this.Size = new System.Drawing.Size(280, 264);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
