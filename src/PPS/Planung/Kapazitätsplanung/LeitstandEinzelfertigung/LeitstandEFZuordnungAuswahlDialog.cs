/*
 * Shows a caller-supplied list of LEFzuordnung objects in a list view, one row each, and hands the
 * row the user picks back through LefZuordnung. The constructor loads every storage place and
 * every machine once, then fills each row's Zuordnung cell by searching those in-memory
 * collections: the machine ID is tried first, then the storage ID. Start and end times are
 * converted from UTC to local time. Each row keeps its source object in Tag, and changing the
 * selection switches the OK button on or off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Dialog zur Auswahl einer LefZuordnung, welche angezeigt werden soll
	/// </summary>
	public class LeitstandEFZuordnungAuswahlDialog : FenvitoDialog
	{
		private GroupBox groupBox;
		private FenvitoLabel fenvitoLabel;
		private FenvitoListView lvLefZuordnungen;
		private ColumnHeader chLEFarbeitsgang;
		private ColumnHeader chLEFzuordnung;
        private ColumnHeader chLEFstart;
        private ColumnHeader chLEFende;
        private System.ComponentModel.IContainer components;


		/// <summary>
		/// uhrzeitLokal is appended to the window title, and list is walked with foreach, so it
		/// must not be null.
		/// </summary>
		public LeitstandEFZuordnungAuswahlDialog(IList<LEFzuordnung> list, DateTime uhrzeitLokal)
		{
			InitializeComponent();

            // Without a current user the constructor stops here, leaving the list empty and the
            // title unchanged.
            if (User.Current == null) return;

			this.Text += ", " + uhrzeitLokal.ToString(); 
			
			// Lade Ablageplätze und Maschinen
			LEFablageCollection ablageplaetze = new LEFablageCollection();
			ablageplaetze.LadeEinträge();

			LEFmaschineCollection maschinen = new LEFmaschineCollection();
			maschinen.LadeEinträge();

            // Werte im ListView eintragen: die Liste mit den LefZuordnungen durchgehen
			foreach (LEFzuordnung lefZuordnung in list)
			{
				// One empty string per column means the item has four sub-items, so each cell can
				// be addressed by its header's Index even if the header order changes.
				ListViewItem item = new ListViewItem(new string[this.lvLefZuordnungen.Columns.Count]);

				// Einträge unter Spalte Zuordnung finden
				if (lefZuordnung.LefMaschineID > 0)
				{
					// Maschine (Maschinenbezeichnung)
					foreach (LEFmaschine maschine in maschinen)
					{
						if (maschine.ID == lefZuordnung.LefMaschineID)
						{
							item.SubItems[this.chLEFzuordnung.Index].Text = maschine.MaschBez;
							break;
						}
					}
				}
				else if (lefZuordnung.LefAblageID > 0)
				{
					// Ablageplatz (Ablagebezeichnung)
					foreach (LEFablage ablage in ablageplaetze)
					{
						if (ablage.ID == lefZuordnung.LefAblageID)
						{
							item.SubItems[this.chLEFzuordnung.Index].Text = ablage.Bezeichnung;
							break;
						}
					}
				} 

                item.SubItems[this.chLEFarbeitsgang.Index].Text = lefZuordnung.Bezeichnung;
                // For example, a stored 06:00 UTC appears as 08:00 on a machine at UTC+2,
                // formatted in the current culture's default date and time pattern.
                item.SubItems[this.chLEFstart.Index].Text = lefZuordnung.StartZeitUTC.ToLocalTime().ToString();
                item.SubItems[this.chLEFende.Index].Text = lefZuordnung.EndeZeitUTC.ToLocalTime().ToString();
				// The LefZuordnung property reads the object back from Tag.
				item.Tag = lefZuordnung;
				this.lvLefZuordnungen.Items.AddOptimiert(item);
			}

			// The type array is indexed like the item cells, by header Index, so Beginn and Ende
			// are typed DateTime and the other two columns String.
			FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[this.lvLefZuordnungen.Columns.Count];
			spaltenTypen[this.chLEFarbeitsgang.Index] = FenvitoColumnTypes.String;
			spaltenTypen[this.chLEFzuordnung.Index] = FenvitoColumnTypes.String;
			spaltenTypen[this.chLEFstart.Index] = FenvitoColumnTypes.DateTime;
			spaltenTypen[this.chLEFende.Index] = FenvitoColumnTypes.DateTime;
			this.lvLefZuordnungen.SetColumnTypes(spaltenTypen);
			
			// Rows collected with AddOptimiert are shown here, after the column types have been
			// set.
			this.lvLefZuordnungen.Items.ShowAddedListViewItems();

			if (HandBuchTyp != HandBuchTyp.Uebersicht)
			{
				//Handbuch aktivieren
				HandBuchTyp = HandBuchTyp.Uebersicht;
			}
		}

		/// <summary>
		/// Markierte LefZuordnung 
		/// </summary>
		public LEFzuordnung LefZuordnung
		{
			get
			{
				// Only the first selected row counts, and null means nothing is selected.
				if (this.lvLefZuordnungen.SelectedItems.Count > 0)
					return (LEFzuordnung)lvLefZuordnungen.SelectedItems[0].Tag;
				else
					return null;
			}
		}

		private void lvLefZuordnungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The OK button is enabled while at least one row is selected and disabled as soon as
			// the selection is empty.
			this.OkButton.Enabled = (this.lvLefZuordnungen.SelectedItems.Count > 0);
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lvLefZuordnungen = new WindowsControlLibrary.FenvitoListView();
            this.chLEFarbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chLEFzuordnung = new System.Windows.Forms.ColumnHeader();
            this.chLEFstart = new System.Windows.Forms.ColumnHeader();
            this.chLEFende = new System.Windows.Forms.ColumnHeader();
            this.fenvitoLabel = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvLefZuordnungen,
            this.fenvitoLabel});
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(444, 192);
            this.groupBox.TabIndex = 1003;
            this.groupBox.TabStop = false;
            // 
            // lvLefZuordnungen
            // 
            this.lvLefZuordnungen.AllowColumnReorder = true;
            this.lvLefZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLefZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvLefZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLEFarbeitsgang,
            this.chLEFzuordnung,
            this.chLEFstart,
            this.chLEFende});
            this.lvLefZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLefZuordnungen.FullRowSelect = true;
            this.lvLefZuordnungen.GridLines = true;
            this.lvLefZuordnungen.HideSelection = false;
            this.lvLefZuordnungen.Location = new System.Drawing.Point(4, 52);
            this.lvLefZuordnungen.Margin = new System.Windows.Forms.Padding(0);
            this.lvLefZuordnungen.Name = "lvLefZuordnungen";
            this.lvLefZuordnungen.Protected = false;
            this.lvLefZuordnungen.Size = new System.Drawing.Size(435, 135);
            this.lvLefZuordnungen.TabIndex = 55;
            this.lvLefZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvLefZuordnungen.View = System.Windows.Forms.View.Details;
            this.lvLefZuordnungen.SelectedIndexChanged += new System.EventHandler(this.lvLefZuordnungen_SelectedIndexChanged);
            // 
            // chLEFarbeitsgang
            // 
            this.chLEFarbeitsgang.Text = "Bezeichnung";
            this.chLEFarbeitsgang.Width = 120;
            // 
            // chLEFzuordnung
            // 
            this.chLEFzuordnung.Text = "Zuordnung";
            this.chLEFzuordnung.Width = 105;
            // 
            // chLEFstart
            // 
            this.chLEFstart.Text = "Beginn";
            this.chLEFstart.Width = 102;
            // 
            // chLEFende
            // 
            this.chLEFende.Text = "Ende";
            this.chLEFende.Width = 103;
            // 
            // fenvitoLabel
            // 
            this.fenvitoLabel.Location = new System.Drawing.Point(4, 12);
            this.fenvitoLabel.Name = "fenvitoLabel";
            this.fenvitoLabel.Size = new System.Drawing.Size(424, 36);
            this.fenvitoLabel.TabIndex = 0;
            this.fenvitoLabel.Text = "Es wurden mehrere Zuordnungen gefunden. Wählen Sie diejenige aus, die angezeigt w" +
                "erden soll.";
            this.fenvitoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LeitstandEFZuordnungAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 235);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox});
            this.Name = "LeitstandEFZuordnungAuswahlDialog";
            this.Text = "Mehrere Zuordnungen gefunden";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
