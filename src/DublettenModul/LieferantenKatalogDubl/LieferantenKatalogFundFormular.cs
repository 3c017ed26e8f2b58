/*
 * Shows groups of duplicate supplier catalog entries in one list view and lets the user merge a
 * group, merge checked entries, or delete checked entries. ListViewFüllen must be called after
 * construction: it writes each group as data rows whose Tag is the catalog ID, framed by gray
 * separator rows whose Tag is null. AddControls then gives each data row either an in-use marker
 * panel or a check box. The merge handlers pick a master from the group's rows, and in-use entries
 * are the preferred candidates. Showdialogs then saves the master and, if asked, deletes the other
 * entries from both the list and the database.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Fenvito.Data;
using Fenvito.Dal.Schema;
using CallaTia;
using WindowsControlLibrary.Base;
using DublettenModul.Base;

namespace DublettenModul.LieferantenKatalogDubl
{
	public class LieferantenKatalogFundFormular : FenvitoFormular
	{
		/// <summary>
		/// Schema objects for the supplier article master and order position tables, used to build
		/// the in-use count queries.
		/// </summary>
		private Fenvito.Dal.Schema.LieferantenartikelstammTable las = Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm;
		private Fenvito.Dal.Schema.BestellungartikelpositionenTable bap = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen;
		private ListviewControl lvDubletten;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chSpace;
		private System.Windows.Forms.ColumnHeader chPanel;
		private System.Windows.Forms.ToolBarButton buMergeSelected;
		private System.Windows.Forms.ToolBarButton buMergeGroup;
		private System.Windows.Forms.ToolBarButton buDel;
		private System.ComponentModel.IContainer components;
		
		ContextMenu contmenu;
		MenuItem gruppezusammen;
		MenuItem löschen;
		MenuItem checkedzusammen;
		/// <summary>
		/// Holds Basis.dublette entries, each giving a main id and its Dubletten ids. One entry
		/// becomes one group in the list.
		/// </summary>
		ArrayList dubletten;
		/// <summary>
		/// Holds the properties shown as the extra columns. lviFüllen reads them in this same
		/// order, starting at sub-item 2.
		/// </summary>
		ArrayList props;

		public LieferantenKatalogFundFormular(ArrayList dubletten, string lieferantenname)
			: base(LizenzTyp.WaWi, "00")
		{

			InitializeComponent();

			//in den Designermode blättern
			if (Benutzerverwaltung.User.Current == null) return;

			//Im Moment diese Buttons deaktiviert
			buOK.Visible = false;
			buAbbrechen.Visible = false;
			buErweitern.Visible = false;
			// Everything from here on needs a logged-in user. In designer mode the early return
			// above skips it.
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.dubletten = dubletten;

			if (lieferantenname != "") this.Text = Sprachtools.Translate("Gefundene Duplikate zum Lieferant : {0}", lieferantenname);
			else this.Text = Sprachtools.Translate("Gefundene Lieferantenartikelduplikate");
			
			
			contmenu = new ContextMenu();
			contmenu.MenuItems.Add(this.checkedzusammen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge zusammenführen"), new EventHandler(CheckedZusammenFühren)));
			contmenu.MenuItems.Add(this.gruppezusammen = new MenuItem(Sprachtools.Translate("Gruppe zusammenführen"), new EventHandler(GruppeZusammenFühren)));
			contmenu.MenuItems.Add(löschen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge löschen"), new EventHandler(LöscheEintrag)));
			this.ContextMenu = contmenu;
			lvDubletten.ContextMenu = contmenu;


            // Asks Basis.getProperties for Lieferantenkatalog properties, passing string and
            // decimal as the types.
            props = DublettenModul.Base.Basis.getProperties(typeof(LieferantenkatalogModul.Lieferantenkatalog), new Type[] { typeof(string), typeof(decimal) });

           
			//Spaltennamen anpassen
			foreach (PropertyInfo p in props)
			{
                // These columns come after chSpace and chPanel, which is why lviFüllen writes
                // property i into sub-item i + 2.
                this.lvDubletten.Columns.Add(p.Name, 100, System.Windows.Forms.HorizontalAlignment.Left);
			}


			// The three merge and delete buttons are removed and inserted again at positions 0 to
			// 2, so they appear first on the toolbar.
			toolBar.Buttons.Remove(buMergeGroup);
			toolBar.Buttons.Remove(buMergeSelected);
			toolBar.Buttons.Remove(buDel);

			toolBar.Buttons.Insert(0, buMergeGroup);
			toolBar.Buttons.Insert(1, buMergeSelected);
			toolBar.Buttons.Insert(2, buDel);


		}
	

		/// <summary>
		/// The clean up.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows-Formular-Designcode
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert
		/// werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LieferantenKatalogFundFormular));
            this.lvDubletten = new DublettenModul.Base.ListviewControl();
            this.chSpace = new System.Windows.Forms.ColumnHeader();
            this.chPanel = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buMergeSelected = new System.Windows.Forms.ToolBarButton();
            this.buMergeGroup = new System.Windows.Forms.ToolBarButton();
            this.buDel = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // buNeu
            // 
            this.buNeu.Visible = false;
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.Visible = false;
            // 
            // buSpeichern
            // 
            this.buSpeichern.Visible = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Visible = false;
            // 
            // buLöschen
            // 
            this.buLöschen.Visible = false;
            // 
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buMergeSelected,
            this.buMergeGroup,
            this.buDel});
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(984, 42);
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Name = "buErweitern";
            // 
            // lvDubletten
            // 
            this.lvDubletten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lvDubletten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSpace,
            this.chPanel});
            this.lvDubletten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvDubletten.FullRowSelect = true;
            this.lvDubletten.GridLines = true;
            this.lvDubletten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDubletten.HideSelection = false;
            this.lvDubletten.Location = new System.Drawing.Point(0, 45);
            this.lvDubletten.MultiSelect = false;
            this.lvDubletten.Name = "lvDubletten";
            this.lvDubletten.Size = new System.Drawing.Size(984, 504);
            this.lvDubletten.TabIndex = 1005;
            this.lvDubletten.View = System.Windows.Forms.View.Details;
            // 
            // chSpace
            // 
            this.chSpace.Text = "";
            this.chSpace.Width = 10;
            // 
            // chPanel
            // 
            this.chPanel.Text = "";
            this.chPanel.Width = 16;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buMergeSelected
            // 
            this.buMergeSelected.ImageIndex = 14;
            this.buMergeSelected.Text = "Merge Sel.";
            this.buMergeSelected.ToolTipText = "Ausgewählte Einträge zusammenführen";
            // 
            // buMergeGroup
            // 
            this.buMergeGroup.ImageIndex = 14;
            this.buMergeGroup.Text = "Merge Group";
            this.buMergeGroup.ToolTipText = "Gruppe zusammenführen";
            // 
            // buDel
            // 
            this.buDel.ImageIndex = 6;
            this.buDel.Text = "Löschen";
            this.buDel.ToolTipText = "Ausgewählte Einträge löschen";
            // 
            // LieferantenKatalogFundFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(984, 549);
            this.Controls.Add(this.lvDubletten);
            this.Name = "LieferantenKatalogFundFormular";
            this.Text = "Gefundene Lieferantenkatalogduplikate";
            this.Controls.SetChildIndex(this.lvDubletten, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.ResumeLayout(false);

        }

        #endregion

		/// <summary>
		/// Die Listview mit Daten füllen
		/// </summary>
		public void ListViewFüllen()
		{
			// Example with two groups, {10: 11, 12} and {20: 21}: the rows are separator, 10, 11,
			// 12, separator, 20, 21, separator. Every group is therefore framed by null-Tag rows,
			// and the group scans depend on that.
			for(int i = 0;i < dubletten.Count;i++)
			{
				// Reports progress once per group, as a 1-based group number and the total number
				// of groups.
				if (objErstelltHandler != null) objErstelltHandler(i + 1,dubletten.Count);
				this.lvDubletten.Items.Add(lviFüllen(null));
				this.lvDubletten.Items.Add(lviFüllen(((DublettenModul.Base.Basis.dublette)dubletten[i]).id));
				
				foreach(int id in ((DublettenModul.Base.Basis.dublette)dubletten[i]).Dubletten)
				{
					this.lvDubletten.Items.Add(lviFüllen(id));
				}
			}
			this.lvDubletten.Items.Add(lviFüllen(null));

			// The progress bar is closed in the finally block even if AddControls throws.
			ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird erstellt..."));
			try
			{
				AddControls();
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}

		}

		/// <summary>
		/// Die einzelnen Items der ListView werden generiert
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private ListViewItem lviFüllen(object id)
		{
			// The item gets one string per column, which is 2 plus props.Count after the
			// constructor.
			ListViewItem item = new ListViewItem(new string[this.lvDubletten.Columns.Count]);

			if (id != null)
			{
                LieferantenkatalogModul.Lieferantenkatalog artikelvar = new LieferantenkatalogModul.Lieferantenkatalog((int)id);
				
				// Items füllen
				for(int i = 0;i < this.props.Count;i++)
				{
                    // Each property value is read by reflection and turned into text.
                    // Convert.ToString turns a null value into an empty string.
                    item.SubItems[i + 2].Text = Convert.ToString(((PropertyInfo)props[i]).GetValue(artikelvar, null));
				}
                item.Tag = artikelvar.ID;
			}
			else
			{
                //verwendet für Farbtrennung der Dubletten
				item.BackColor = Color.Gray;
				// A null Tag is how every group scan and handler tells a separator row from a data
				// row.
				item.Tag = null;
			}

			return item;
		}

		private void Showdialogs(ArrayList erg, int master)
		{
			LieferantenKatalogzusammenführungDlg dlg = new LieferantenKatalogzusammenführungDlg(erg, master);

			if (dlg.ShowDialog() == DialogResult.OK)
			{

                // The master is saved between QueryEditmode and LeaveEditmode.
                dlg.MasterKatalog.QueryEditmode();
                dlg.MasterKatalog.Save();
                dlg.MasterKatalog.LeaveEditmode();


				//Listcontrol updaten

				//zusammengeführte Einträge aus der Liste entfernen und löschen
				if (dlg.DublettenLöschen)
				{
					// Embedded controls are tied to row indices, so they are all removed before
					// rows are deleted, and AddControls rebuilds them afterwards for the new
					// indices.
					this.lvDubletten.RemoveAllControls();
					foreach (LieferantenkatalogModul.Lieferantenkatalog ak in dlg.KatalogDubletten)
					{
						if (ak.ID != master)
						{
							// Runs backwards so that removing a row does not shift the rows still
							// to be checked. Every row carrying this ID is removed.
							for (int i = this.lvDubletten.Items.Count - 1; i >= 0; i--)
							{
								if (this.lvDubletten.Items[i].Tag != null && (int)this.lvDubletten.Items[i].Tag == ak.ID)
								{
									this.lvDubletten.Items[i].Remove();
								}
							}
							ak.Delete();
						}
					}
					AddControls();
				}

				// After the merge, every remaining check box is cleared.
				for (int i = 0; i < this.lvDubletten.Items.Count; i++)
				{
					if (this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) is CheckBox)
					{
						CheckBox cb = this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) as CheckBox;
						cb.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Returns the row indices of the group that contains index, bounded by the nearest
		/// separator above and below. Example: with rows sep, 10, 11, 12, sep, index 2 finds the
		/// separator at 0, so masterStart is 1. It finds the next separator at 4, so masterEnd is
		/// 3, and the result is [1, 2, 3].
		/// </summary>
		private ArrayList getIndexeInGroup(int index)
		{
			ArrayList erg = new ArrayList();
			int masterStart = 0;
			int masterEnd = 0;

			for (int i = index; i >= 0; i--)
			{
				if (this.lvDubletten.Items[i].Tag == null)
				{
					masterStart = i + 1;
					break;
				}
			}

			for (int i = masterStart; i < this.lvDubletten.Items.Count; i++)
			{
				if (this.lvDubletten.Items[i].Tag == null)
				{
					masterEnd = i - 1;
					break;
				}
			}

			for (int i = masterStart; i <= masterEnd; i++)
			{
				erg.Add(i);
			}

			return erg;
		}

		/// <summary>
		/// Uses the same boundary scan as getIndexeInGroup but returns the Tag IDs. For the example
		/// there, the result is [10, 11, 12].
		/// </summary>
		private ArrayList getIDsInGroup(int index)
		{
			ArrayList erg = new ArrayList();
			int masterStart = 0;
			int masterEnd = 0;

			for (int i = index; i >= 0; i--)
			{
				if (this.lvDubletten.Items[i].Tag == null)
				{
					masterStart = i + 1;
					break;
				}
			}

			for (int i = masterStart; i < this.lvDubletten.Items.Count; i++)
			{
				if (this.lvDubletten.Items[i].Tag == null)
				{
					masterEnd = i - 1;
					break;
				}
			}

			for (int i = masterStart; i <= masterEnd; i++)
			{
				erg.Add((int)this.lvDubletten.Items[i].Tag);
			}

			return erg;
		}

		//Checkbox einfügen in der jeweiligen Zeile
		private void AddControls()
		{
			for (int i = 0; i < this.lvDubletten.Items.Count; i++)
			{
				
				// Separator rows get no embedded control.
				if (this.lvDubletten.Items[i].Tag != null)
				{
                    // wenn LAS darf nicht benutzt sein,
					if (dbConn.gettext("select count(*) from " + las.TableName + " where " + las.LieferantenArtikelstammID.ColumnName + " = " + this.lvDubletten.Items[i].Tag.ToString() + " and not (" + las.VariantenID.ColumnName + " is null)") != "0" || dbConn.gettext("select count(*) from " + bap.TableName + " where " + bap.LieferantenArtikelstammID.ColumnName + " = " + this.lvDubletten.Items[i].Tag.ToString()) != "0")
					{
						
						Panel cb = new Panel();
						cb.BackgroundImage = this.imageList1.Images[0];
						cb.Size = new System.Drawing.Size(16, 16);
						cb.TabIndex = 1006;
						toolTip.SetToolTip(cb, Sprachtools.Translate("Dieser Lieferantenkatalogartikel kann nicht gelöscht werden weil er noch verwendet wird."));
						// In-use rows get an image panel instead of a check box, so they can never
						// be checked for deleting or merging. CheckedZusammenFühren recognises
						// them by that panel.
						this.lvDubletten.AddEmbeddedControl(cb, this.chPanel.Index, i);
						continue;
					}

					CheckBox cb1 = new CheckBox();
					cb1.Text = Sprachtools.Translate("");
					this.lvDubletten.AddEmbeddedControl(cb1, this.chPanel.Index, i);
				}
			}
		}

		/// <summary>
		/// alle Einträge der Gruppe des ausgewählten Eintrags werden zusammengeführt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GruppeZusammenFühren(object sender, EventArgs e)
		{
			// Needs a selected data row, because a separator row has no group ID to start from.
			if (this.lvDubletten.SelectedItems.Count == 0 || this.lvDubletten.SelectedItems[0].Tag == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen einen Eintrag in der Gruppe die zusammen geführt werden soll auswählen/ anklicken."));
				return;
			}

			ArrayList erg = getIDsInGroup(this.lvDubletten.SelectedItems[0].Index);
			ArrayList master = new ArrayList();
			int id = 0;

			// Einträge suchen, die noch verwendet werden
			for (int i = 0; i < erg.Count; i++)
			{
				// Uses the same in-use test as AddControls. Every entry that is still referenced
				// becomes a master candidate.
				if (dbConn.gettext("select count(*) from " + las.TableName + " where " + las.LieferantenArtikelstammID.ColumnName + " = " + erg[i].ToString() + " and not (" + las.VariantenID.ColumnName + " is null)") != "0" || dbConn.gettext("select count(*) from " + bap.TableName + " where " + bap.LieferantenArtikelstammID.ColumnName + " = " + erg[i].ToString()) != "0")
				{
					master.Add(erg[i]);
				}
			}

			if (master.Count > 1)
			{
				LieferantenKatalogMasterfestlegenDlg dlg1 = new LieferantenKatalogMasterfestlegenDlg(master);
				if (dlg1.ShowDialog() == DialogResult.OK)
				{
					// Exactly one row must be checked. Zero or several checked rows cancel the
					// merge.
					if (dlg1.lvMasters.CheckedItems.Count > 1 || dlg1.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					id = (int)dlg1.lvMasters.CheckedItems[0].Tag;
					// All in-use candidates, including the chosen master, are taken out of erg, so
					// only unused entries are passed on as duplicates. ArrayList.Remove compares
					// the boxed ints by value.
					foreach (int i in master)
					{
						erg.Remove(i);
					}
				}
				else
				{
					return;
				}
			}
			else if (master.Count == 1)
			{
				// A single in-use entry becomes the master with no dialog.
				id = (int)master[0];
				erg.Remove(id);
			}
			else if (master.Count == 0)
			{
				// If nothing is in use, the user picks the master from the whole group.
				LieferantenKatalogMasterfestlegenDlg dlg2 = new LieferantenKatalogMasterfestlegenDlg(erg);
				if (dlg2.ShowDialog() == DialogResult.OK)
				{
					if (dlg2.lvMasters.CheckedItems.Count > 1 || dlg2.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					id = (int)dlg2.lvMasters.CheckedItems[0].Tag;
					erg.Remove(id);
				}
				else
				{
					return;
				}
			}

			Showdialogs(erg, id);
		}

		private void LöscheEintrag(object sender, System.EventArgs e)
		{
			ArrayList erg = new ArrayList();
			ArrayList indexen = new ArrayList();


			if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die mit einem Häkchen markierten Einträge wirklich löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				for (int i = 0; i < this.lvDubletten.Items.Count; i++)
				{
					if (this.lvDubletten.Items[i].Tag != null)
					{
						if (this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) is CheckBox)
						{
							CheckBox cb = this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) as CheckBox;

							if (cb.Checked)
							{
								// IDs are collected as strings and parsed back to int when the
								// entries are deleted below.
								erg.Add(this.lvDubletten.Items[i].Tag.ToString());
								indexen.Add(i);
							}
						}
					}
				}

				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen..."));
				try
				{
					this.lvDubletten.RemoveAllControls();
					// Indices were collected in ascending order, so rows are removed from the last
					// one back to keep the earlier indices valid.
					for (int i = indexen.Count - 1; i >= 0; i--)
					{
						this.lvDubletten.Items[(int)indexen[i]].Remove();
					}

					this.AddControls();
				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
				}


				// The database records are deleted only after the list has been rebuilt.
				foreach (string ArtikelID in erg)
				{
                    LieferantenkatalogModul.Lieferantenkatalog katalog = new LieferantenkatalogModul.Lieferantenkatalog(Convert.ToInt32(ArtikelID));
					katalog.Delete();
				}
			}
		}

		/// <summary>
		/// Der Anwender wählt die Einträge aus, die zusammengeführt werden sollen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckedZusammenFühren(object sender, System.EventArgs e)
		{
			ArrayList erg = new ArrayList();
			ArrayList master = new ArrayList();
			ArrayList indexen = new ArrayList();
			int id = 0;

			for (int i = 0; i < this.lvDubletten.Items.Count; i++)
			{
				if (this.lvDubletten.Items[i].Tag != null)
				{
					if (this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) is CheckBox)
					{
						CheckBox cb = this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, i) as CheckBox;
						if (cb.Checked)
						{
							// Only rows with a check box can be checked, so erg never contains an
							// in-use entry.
							erg.Add(this.lvDubletten.Items[i].Tag);
							indexen.Add(i);
						}
					}
				}
			}

			if (indexen.Count == 0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Keine Einträge ausgewählt"));
				return;
			}

			foreach (int i in indexen)
			{
				// Each checked row's whole group is scanned. The Contains check keeps an in-use
				// entry from being added twice when several rows of its group are checked.
				ArrayList zeilen = getIndexeInGroup(i);
				//nachschauen ob es Datensätze gibt die noch verwendet werden
				foreach (int j in zeilen)
				{
					if (this.lvDubletten.GetEmbeddedControl(this.chPanel.Index, j) is Panel && !master.Contains((int)this.lvDubletten.Items[j].Tag))
					{
						master.Add(Convert.ToInt32(this.lvDubletten.Items[j].Tag));
					}
				}
			}

			if (master.Count > 1)
			{
				LieferantenKatalogMasterfestlegenDlg dlg1 = new LieferantenKatalogMasterfestlegenDlg(master);
				if (dlg1.ShowDialog() == DialogResult.OK)
				{
					if (dlg1.lvMasters.CheckedItems.Count > 1 || dlg1.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					id = (int)dlg1.lvMasters.CheckedItems[0].Tag;
					// The chosen ID comes from the panel rows, which are not in erg, so this
					// Remove changes nothing unless the ID is present.
					erg.Remove(id);
				}
				else
				{
					return;
				}
			}

			if (master.Count == 1)
			{
				// The single in-use entry is the master, and erg still holds only the checked
				// entries.
				id = (int)master[0];
			}

			if (master.Count == 0)
			{
				// If no in-use entry was found, the master is picked from the checked entries
				// themselves.
				LieferantenKatalogMasterfestlegenDlg dlg2 = new LieferantenKatalogMasterfestlegenDlg(erg);
				if (dlg2.ShowDialog() == DialogResult.OK)
				{
					if (dlg2.lvMasters.CheckedItems.Count > 1 || dlg2.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					id = (int)dlg2.lvMasters.CheckedItems[0].Tag;
					erg.Remove(id);
				}
				else
				{
					return;
				}
			}

			Showdialogs(erg, id);
			erg.Clear();
			master.Clear();
			id = 0;

		}
		/// <summary>
		/// The handler receives the current 1-based group number and the total group count while
		/// ListViewFüllen runs.
		/// </summary>
		public delegate void eh (int aktuell,int gesamt);
		private eh objErstelltHandler;
		public event eh objErstellt
		{
			// The Synchronized accessors lock on the instance, so concurrent subscribe and
			// unsubscribe calls do not lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				objErstelltHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				objErstelltHandler -= value;
			}
		}

		private void btnbeenden_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The toolbar buttons call the same handlers as the context menu entries.
			if (e.Button == buBeenden)
			{
				this.Close();
			}
			else if (e.Button == buMergeGroup)
			{
				GruppeZusammenFühren(this, new EventArgs());
			}
			else if (e.Button == buMergeSelected)
			{
				CheckedZusammenFühren(this, new EventArgs());
			}
			else if (e.Button == buDel)
			{
				LöscheEintrag(this, new EventArgs());
			}
		}

	}
}
