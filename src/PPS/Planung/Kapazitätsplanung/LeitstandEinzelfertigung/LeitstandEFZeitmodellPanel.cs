/*
 * A WinForms user control that shows and edits one day's list of ArbeitskraftVerfügbarkeit entries
 * (from time, to time and number of workers), held in LefZeitmodellTag. The caller sets
 * LefZeitmodellTag, and optionally Dlg, then calls SetAnzeigeZeitmodellTag to fill the list.
 * Adding, editing and deleting can be started from list view events, buttons, hotkeys or the
 * public methods. All of these end in three handlers that change LefZeitmodellTag and then rebuild
 * the whole list. Each rebuild and selection change calls UpdateButtons, which also asks Dlg to
 * refresh its own buttons.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class LeitstandEFZeitmodellPanel : UserControl, IProtectableControl
    {
        private GroupBox groupBox;
        private EditableListView lvEinzeltag;
        private ColumnHeader chEinzeltagVon;
        private ColumnHeader chEinzeltagBis;
        private ColumnHeader chEinzeltagAnzahl;
        private FenvitoButton buLöschen;
        private FenvitoButton buBearbeiten;

        /// <summary>
        /// Must be set before SetAnzeigeZeitmodellTag or any add, edit or delete, because those use
        /// it without a null check.
        /// </summary>
        public LEFzeitmodellTag LefZeitmodellTag;

        /// <summary>
        /// Optional owner; while it is null, focus and button-state changes are simply not passed
        /// on.
        /// </summary>
        public ILeitstandEFZeitmodellDialog Dlg;


        #region Konstruktor

        public LeitstandEFZeitmodellPanel()
        {
            InitializeComponent();
            // Focusing the list tells the owning dialog that this panel is the active one.
            lvEinzeltag.GotFocus += lvEinzeltag_GotFocus;
            // Runs before Dlg can be assigned, so only the local buttons are updated; with an
            // empty list both are disabled.
            UpdateButtons();
	}

        private void lvEinzeltag_GotFocus(object sender, EventArgs e)
        {
            if (Dlg != null)
                Dlg.Select(this);
        }

	#endregion

        #region Implementation IProtectedControl
        
        /// <summary>
        /// The setter passes the flag to the list and both buttons and then refreshes button
        /// states; the getter reads only the list's flag.
        /// </summary>
        public bool Protected
	{
		set
		{
			lvEinzeltag.Protected=value;
			buLöschen.Protected=value;
			buBearbeiten.Protected=value;
			UpdateButtons();
		}
		get
		{
			return lvEinzeltag.Protected;
		}
	}

        public bool NeuEnabled
        {
            get
            {
                return !Protected;
            }
        }

        public bool LöschenEnabled
        {
            get
            {
                // True only for a selected data row: the NeuItem placeholder row and rows without
                // a Tag do not count.
                return (!Protected && lvEinzeltag.SelectedItems.Count > 0 && lvEinzeltag.SelectedItems[0].Tag != null && !lvEinzeltag.NeuItem.Selected);
            }
        }

        public bool BearbeitenEnabled
        {
            get
            {
                // Same condition as LöschenEnabled but without the Protected check, so this can be
                // true on a protected panel.
                return (lvEinzeltag.SelectedItems.Count > 0 && lvEinzeltag.SelectedItems[0].Tag != null && !lvEinzeltag.NeuItem.Selected);
            }
        }

	#endregion

        #region Methoden
        void UpdateButtons()
        {
            // Uses the BearbeitenEnabled condition, so Protected does not affect these two
            // buttons' Enabled state here.
            bool enabled = (lvEinzeltag.SelectedItems.Count > 0 && lvEinzeltag.SelectedItems[0].Tag != null && !lvEinzeltag.NeuItem.Selected);
            buLöschen.Enabled = enabled;
            buBearbeiten.Enabled = enabled;

            if (Dlg != null)
                Dlg.UpdateButtons();
        }

        #endregion

        #region Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lvEinzeltag = new WindowsControlLibrary.EditableListView();
            this.chEinzeltagVon = new System.Windows.Forms.ColumnHeader();
            this.chEinzeltagBis = new System.Windows.Forms.ColumnHeader();
            this.chEinzeltagAnzahl = new System.Windows.Forms.ColumnHeader();
            this.buBearbeiten = new WindowsControlLibrary.FenvitoButton();
            this.buLöschen = new WindowsControlLibrary.FenvitoButton();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.lvEinzeltag);
            this.groupBox.Controls.Add(this.buBearbeiten);
            this.groupBox.Controls.Add(this.buLöschen);
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(372, 248);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            // 
            // lvEinzeltag
            // 
            this.lvEinzeltag.AllowColumnReorder = true;
            this.lvEinzeltag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEinzeltag.BackColor = System.Drawing.SystemColors.Window;
            this.lvEinzeltag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEinzeltagVon,
            this.chEinzeltagBis,
            this.chEinzeltagAnzahl});
            this.lvEinzeltag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEinzeltag.FullRowSelect = true;
            this.lvEinzeltag.GridLines = true;
            this.lvEinzeltag.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvEinzeltag.HideSelection = false;
            this.lvEinzeltag.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Editieren;
            this.lvEinzeltag.Location = new System.Drawing.Point(8, 20);
            this.lvEinzeltag.Name = "lvEinzeltag";
            this.lvEinzeltag.Protected = false;
            this.lvEinzeltag.Size = new System.Drawing.Size(356, 220);
            this.lvEinzeltag.TabIndex = 24;
            this.lvEinzeltag.UseCompatibleStateImageBehavior = false;
            this.lvEinzeltag.View = System.Windows.Forms.View.Details;
            this.lvEinzeltag.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEinzeltag_ItemHinzufügen);
            this.lvEinzeltag.SelectedIndexChanged += new System.EventHandler(this.lvEinzeltag_SelectedIndexChanged);
            this.lvEinzeltag.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEinzeltag_ItemLöschen);
            this.lvEinzeltag.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvEinzeltag_ItemBearbeiten);
            // 
            // chEinzeltagVon
            // 
            this.chEinzeltagVon.Text = "von";
            this.chEinzeltagVon.Width = 101;
            // 
            // chEinzeltagBis
            // 
            this.chEinzeltagBis.Text = "bis";
            this.chEinzeltagBis.Width = 112;
            // 
            // chEinzeltagAnzahl
            // 
            this.chEinzeltagAnzahl.Text = "Anz. Arbeitskräfte";
            this.chEinzeltagAnzahl.Width = 110;
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buBearbeiten.Location = new System.Drawing.Point(8, 212);
            this.buBearbeiten.Margin = new System.Windows.Forms.Padding(1);
            this.buBearbeiten.Name = "buBearbeiten";
            this.buBearbeiten.Size = new System.Drawing.Size(103, 25);
            this.buBearbeiten.TabIndex = 1014;
            this.buBearbeiten.Text = "Bearbeiten";
            this.buBearbeiten.UseVisualStyleBackColor = true;
            this.buBearbeiten.Visible = false;
            this.buBearbeiten.Click += new System.EventHandler(this.buBearbeiten_Click);
            // 
            // buLöschen
            // 
            this.buLöschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buLöschen.Location = new System.Drawing.Point(261, 212);
            this.buLöschen.Margin = new System.Windows.Forms.Padding(1);
            this.buLöschen.Name = "buLöschen";
            this.buLöschen.Size = new System.Drawing.Size(103, 25);
            this.buLöschen.TabIndex = 1015;
            this.buLöschen.Text = "Löschen";
            this.buLöschen.UseVisualStyleBackColor = true;
            this.buLöschen.Visible = false;
            this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
            // 
            // LeitstandEFZeitmodellPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "LeitstandEFZeitmodellPanel";
            this.Size = new System.Drawing.Size(372, 248);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	#endregion

	#endregion

        void lvEinzeltag_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The handler repeats these checks because buttons, hotkeys and the public methods
            // call it directly with null arguments.
            if (lvEinzeltag.SelectedItems.Count == 0 || lvEinzeltag.NeuItem.Selected || lvEinzeltag.SelectedItems[0].Tag == null)
                return;
            LefZeitmodellTag.Remove((ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag);
            SetAnzeigeZeitmodellTag();
        }

        private void lvEinzeltag_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                // On cancel the collection and the display stay unchanged.
                if (dlg.ShowDialog(Parent) == DialogResult.OK)
                {
                    LefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);
                    SetAnzeigeZeitmodellTag();
                }
            }
        }

        private void buLöschen_Click(object sender, EventArgs e)
        {
            lvEinzeltag_ItemLöschen(null, null);
        }

        private void buBearbeiten_Click(object sender, EventArgs e)
        {
            lvEinzeltag_ItemBearbeiten(null, null);
        }

        #region Methoden
        public void Löschen()
        {
            // Only Löschen checks Protected itself; Neu and Bearbeiten call their handlers
            // regardless.
            if (!Protected)
                lvEinzeltag_ItemLöschen(null, null);
        }

        public void Neu()
        {
            lvEinzeltag_ItemHinzufügen(null, null);
        }

        public void Bearbeiten()
        {
            lvEinzeltag_ItemBearbeiten(null, null);
        }

        public void SetAnzeigeZeitmodellTag()
        {
            // A full rebuild loses the selection, so the UpdateButtons call at the end disables
            // both buttons.
            lvEinzeltag.Items.Clear();
            // The NeuItem placeholder always stays as the first row, ahead of the data rows.
            lvEinzeltag.Items.Add(lvEinzeltag.NeuItem);
            ListViewItem row;
            foreach (ArbeitskraftVerfügbarkeit av in LefZeitmodellTag)
            {
                // Creates one subitem per column, so each can be addressed by its column's Index,
                // which does not change when the user reorders columns.
                row = new ListViewItem(new string[lvEinzeltag.Columns.Count]);
                // Shown as 24-hour hours and minutes, for example 07:30.
                row.SubItems[chEinzeltagVon.Index].Text = av.von.ToString("HH:mm");
                row.SubItems[chEinzeltagBis.Index].Text = av.bis.ToString("HH:mm");          
                row.SubItems[chEinzeltagAnzahl.Index].Text = av.Anzahl.ToString();
                row.Tag = av;
                lvEinzeltag.Items.Add(row);
            }
            UpdateButtons();
        }

        private void lvEinzeltag_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Hotkeys are handled only while the panel is not protected; all other keys go to the
            // base class.
            if (!Protected)
            {
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen))
                {
                    // Checks only that some row is selected, so on the placeholder row the handler
                    // does nothing but the key is still consumed.
                    if (lvEinzeltag.SelectedItems.Count > 0)
                    {
                        lvEinzeltag_ItemLöschen(null, null);
                        return true;
                    }
                }
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Editieren))
                {
                    if (lvEinzeltag.SelectedItems.Count > 0)
                    {
                        lvEinzeltag_ItemBearbeiten(null, null);
                        return true;
                    }
                }
                // Needs no selection, because a new entry does not depend on any row.
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NeuerEintrag))
                {
                    lvEinzeltag_ItemHinzufügen(null, null);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        void lvEinzeltag_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvEinzeltag.SelectedItems.Count == 0 || lvEinzeltag.NeuItem.Selected || lvEinzeltag.SelectedItems[0].Tag == null)
                return;
            ArbeitskraftVerfügbarkeit av = (ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag;
            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                // Converts the time to minutes since midnight: 07:30 gives 7 * 60 + 30 = 450.
                dlg.Von = av.von.Hour * 60 + av.von.Minute;
                dlg.Bis = av.bis.Hour * 60 + av.bis.Minute;
                dlg.Anzahl = av.Anzahl;
                dlg.Aktualisiere();
                if (dlg.ShowDialog(Parent) == DialogResult.OK)
                {                  
                    // Only on OK is the old entry replaced by a new one built from the dialog
                    // values; it is not changed in place.
                    LefZeitmodellTag.Remove(av);
                    LefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);
                    SetAnzeigeZeitmodellTag();
                }
            }
        }

        /// <summary>
        /// Reads and sets the title of the group box that frames the list.
        /// </summary>
        public string Caption
        {
            get
            {
                return groupBox.Text;
            }
            set
            {
                groupBox.Text = value;
            }
        }
    }
}
