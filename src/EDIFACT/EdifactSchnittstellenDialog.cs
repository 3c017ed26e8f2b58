/*
 * Shows the interface definitions and the EDIFACT message types side by side, each filled from its
 * own database table when the form is created. When the form closes with DialogResult OK, a row is
 * inserted into the EDIFACT interface table for every pair of a selected interface and a selected
 * message type. The database connection is taken from the current user as the form is constructed.
 */
using Schema = Fenvito.Dal.Schema;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Benutzerverwaltung;
using Fenvito.Dal.Schema;

namespace EDIFACT
{
    public class EdifactSchnittstellenDialog : FenvitoDialog
    {
        private FenvitoListView lvSchnittstelle;
        private System.Windows.Forms.ColumnHeader colBezeichner;
        private System.Windows.Forms.ColumnHeader colInterneBezeichnung;
        private System.Windows.Forms.ColumnHeader colSchnittstellenBeschreibung;
        private FenvitoListView lvNachrichtenTypen;
        private System.Windows.Forms.ColumnHeader colNachrichtenTyp;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Read from User.Current when the form is constructed, so a current user must exist before
        /// the dialog is created.
        /// </summary>
        DB_Connection dbConn = User.Current.Datenbankverbindung;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colNachrichtID;
        private System.Windows.Forms.ColumnHeader colNachrichtenVersion;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        public EdifactSchnittstellenDialog()
        {
            InitializeComponent();
            initSchnittstelle();
            initNachrichtenTypen();
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvSchnittstelle = new WindowsControlLibrary.FenvitoListView();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colBezeichner = new System.Windows.Forms.ColumnHeader();
            this.colInterneBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.colSchnittstellenBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.lvNachrichtenTypen = new WindowsControlLibrary.FenvitoListView();
            this.colNachrichtID = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // lvSchnittstelle
            // 
            this.lvSchnittstelle.AllowColumnReorder = true;
            this.lvSchnittstelle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.lvSchnittstelle.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchnittstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.colID,
																							   this.colBezeichner,
																							   this.colInterneBezeichnung,
																							   this.colSchnittstellenBeschreibung});
            this.lvSchnittstelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchnittstelle.FullRowSelect = true;
            this.lvSchnittstelle.GridLines = true;
            this.lvSchnittstelle.HideSelection = false;
            this.lvSchnittstelle.Location = new System.Drawing.Point(0, 32);
            this.lvSchnittstelle.MultiSelect = true;
            this.lvSchnittstelle.Name = "lvSchnittstelle";
            this.lvSchnittstelle.Protected = false;
            this.lvSchnittstelle.Size = new System.Drawing.Size(552, 512);
            this.lvSchnittstelle.TabIndex = 1001;
            this.lvSchnittstelle.View = System.Windows.Forms.View.Details;
            // 
            // colID
            // 
            this.colID.Text = "ID";
            this.colID.Width = 29;
            // 
            // colBezeichner
            // 
            this.colBezeichner.Text = "Bezeichner";
            this.colBezeichner.Width = 138;
            // 
            // colInterneBezeichnung
            // 
            this.colInterneBezeichnung.Text = "Interne Bezeichnung";
            this.colInterneBezeichnung.Width = 131;
            // 
            // colSchnittstellenBeschreibung
            // 
            this.colSchnittstellenBeschreibung.Text = "Beschreibung";
            this.colSchnittstellenBeschreibung.Width = 410;
            // 
            // lvNachrichtenTypen
            // 
            this.lvNachrichtenTypen.AllowColumnReorder = true;
            this.lvNachrichtenTypen.BackColor = System.Drawing.SystemColors.Window;
            this.lvNachrichtenTypen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.colNachrichtID,
																								  this.colNachrichtenTyp,
																								  this.colNachrichtenVersion});
            this.lvNachrichtenTypen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvNachrichtenTypen.FullRowSelect = true;
            this.lvNachrichtenTypen.GridLines = true;
            this.lvNachrichtenTypen.HideSelection = false;
            this.lvNachrichtenTypen.Location = new System.Drawing.Point(560, 32);
            this.lvNachrichtenTypen.MultiSelect = true;
            this.lvNachrichtenTypen.Name = "lvNachrichtenTypen";
            this.lvNachrichtenTypen.Protected = false;
            this.lvNachrichtenTypen.Size = new System.Drawing.Size(184, 512);
            this.lvNachrichtenTypen.TabIndex = 1002;
            this.lvNachrichtenTypen.View = System.Windows.Forms.View.Details;
            // 
            // colNachrichtID
            // 
            this.colNachrichtID.Text = "ID";
            this.colNachrichtID.Width = 36;
            // 
            // colNachrichtenTyp
            // 
            this.colNachrichtenTyp.Text = "Nachricht";
            this.colNachrichtenTyp.Width = 82;
            // 
            // colNachrichtenVersion
            // 
            this.colNachrichtenVersion.Text = "Version";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 23);
            this.label1.TabIndex = 1003;
            this.label1.Text = "Allgemeine Schnittstelle";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(560, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 23);
            this.label2.TabIndex = 1004;
            this.label2.Text = "EDIFACT";
            // 
            // EdifactSchnittstellenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(746, 591);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvSchnittstelle);
            this.Controls.Add(this.lvNachrichtenTypen);
            this.Name = "EdifactSchnittstellenDialog";
            this.Text = "EDIFACT Schnittstellenzuordnung";
            this.Closed += new System.EventHandler(this.EdifactSchnittstellenDialog_Closed);
            this.Controls.SetChildIndex(this.lvNachrichtenTypen, 0);
            this.Controls.SetChildIndex(this.lvSchnittstelle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);

        }
        #endregion
        private void initSchnittstelle()
        {
            DataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM " + Schema.Tables.Schnittstellendefinition.TableName);
            while(reader.Read())
            {
                // The item starts with one empty subitem per column so each field can be written
                // by its column's Index, whatever the column order.
                ListViewItem lvi = new ListViewItem(new String[lvSchnittstelle.Columns.Count]);
                lvi.SubItems[colBezeichner.Index].Text = reader.GetString(Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
                lvi.SubItems[colInterneBezeichnung.Index].Text = reader.GetString(Schema.Tables.Schnittstellendefinition.aInternebezeichnung.ColumnName);
                lvi.SubItems[colSchnittstellenBeschreibung.Index].Text = reader.GetString(Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName);
                lvi.SubItems[colID.Index].Text = reader.GetString(Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName);
                this.lvSchnittstelle.Items.Add(lvi);
            }
            reader.Close();
        }
        private void initNachrichtenTypen()
        {
            // DISTINCT applies to type, ID and version together, so a type appears once per
            // distinct ID and version.
            string sql   = @"select distinct " + Schema.Tables.Edifactmessage.aTyp.ColumnName + ", " + Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName + ", " + Schema.Tables.Edifactmessage.aVersion.ColumnName + 
                " from " + Schema.Tables.Edifactmessage.TableName;
            DataReaderEx reader = dbConn.getResultReaderEx(sql);
            while(reader.Read())
            {
                ListViewItem lvi = new ListViewItem(new String[lvNachrichtenTypen.Columns.Count]);            
                lvi.SubItems[colNachrichtID.Index].Text = reader.GetString(Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName);
                lvi.SubItems[colNachrichtenTyp.Index].Text = reader.GetString(Schema.Tables.Edifactmessage.aTyp.ColumnName);
                lvi.SubItems[colNachrichtenVersion.Index].Text = reader.GetString(Schema.Tables.Edifactmessage.aVersion.ColumnName);
                this.lvNachrichtenTypen.Items.Add(lvi);
            }
            reader.Close();
        }

        /// <summary>
        /// Inserts the cross product of both selections: 2 selected interfaces and 3 selected
        /// message types give 6 rows. The same array is passed to each insert, with the interface
        /// slot set per interface and the two message slots rewritten per message type.
        /// </summary>
        private void EdifactSchnittstellenZuordnung()
        {
            Parameter []_para;
            foreach(ListViewItem lvi in lvSchnittstelle.SelectedItems)
            {
                _para = new Parameter[3];
                _para[0] = new Parameter(Schema.Tables.Edifactschnittstelle.SchnittstellenID.ColumnName,lvi.SubItems[colID.Index].Text);
                foreach(ListViewItem eLvi in lvNachrichtenTypen.SelectedItems)
                {
                    _para[1] = new Parameter(Schema.Tables.Edifactschnittstelle.aNachrichtentyp.ColumnName,eLvi.SubItems[colNachrichtenTyp.Index].Text);
                    _para[2] = new Parameter(Schema.Tables.Edifactschnittstelle.aNachrichtenversion.ColumnName,eLvi.SubItems[colNachrichtenVersion.Index].Text);
                    dbConn.InsertValues(Schema.Tables.Edifactschnittstelle.TableName,_para);
                }
            }
        }

        /// <summary>
        /// Runs after the form has closed; with any result other than OK nothing is stored.
        /// </summary>
        private void EdifactSchnittstellenDialog_Closed(object sender, System.EventArgs e)
        {
            if(this.DialogResult == DialogResult.OK)
                EdifactSchnittstellenZuordnung();
        }
    }
}
