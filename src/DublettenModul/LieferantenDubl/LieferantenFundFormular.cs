/*
 * Shows groups of possibly duplicate supplier records in one list and lets the user delete or
 * merge them. ListViewFüllen lays the groups out between gray separator rows whose Tag is null.
 * AddControls then puts one embedded control into each record row: an image panel when purchase
 * documents or bookings refer to the record, otherwise a checkbox. The context menu and the
 * toolbar both lead to three actions: merge the selected row's group, merge the checked rows, or
 * delete the checked rows. Both merge paths pick a master, preferring a referenced record, and
 * pass the rest to Showdialogs. The list stays empty until ListViewFüllen is called.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Fenvito;
using Fenvito.Globalization;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using static DublettenModul.Base.Basis;

namespace DublettenModul.LieferantenDubl
{
	/// <summary>
	/// Zusammenfassung für LieferantenFundFormular.
	/// </summary>
	public class LieferantenFundFormular : WindowsControlLibrary.Base.FenvitoFormular
	{
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chFirm1;
		private System.Windows.Forms.ColumnHeader chFirm2;
		private System.Windows.Forms.ColumnHeader chOrt;
		private System.Windows.Forms.ColumnHeader chStrasse;
		private System.Windows.Forms.ColumnHeader chBland;
		private System.Windows.Forms.ColumnHeader chTel;
		private System.Windows.Forms.ColumnHeader chFax;
		private System.Windows.Forms.ColumnHeader chplz;
		private System.Windows.Forms.ColumnHeader chweb;
		private System.Windows.Forms.ColumnHeader chemail;
		/// <summary>
		/// Duplicate list. Its chPanel column holds the embedded panel or checkbox for each record
		/// row, and each row's Tag holds the record ID, or null on a separator row.
		/// </summary>
		private DublettenModul.Base.ListviewControl lvDubletten;
		private System.Windows.Forms.ColumnHeader chPanel;
		private System.Windows.Forms.ColumnHeader chspace;
		/// <summary>
		/// Image 0 of this list is the background of the panel that marks a referenced record.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// These three buttons are created by the designer and moved to the front of the toolbar by
		/// the constructor.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buMergeSelected;
		private System.Windows.Forms.ToolBarButton buMergeGroup;
		private System.Windows.Forms.ToolBarButton buDel;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Schema descriptors. They are used only to supply table and column names for the SQL
		/// strings built below.
		/// </summary>
		KundenkategorienzuordnungTable		kzu = Fenvito.Dal.Schema.Tables.Kundenkategorienzuordnung;
		TermineTable					term = Fenvito.Dal.Schema.Tables.Termine;
		KontakteTable					kont = Fenvito.Dal.Schema.Tables.Kontakte;
		KundendokumenteTable				kdoc = Fenvito.Dal.Schema.Tables.Kundendokumente;
		AnsprechpartnerTable				ansp = Fenvito.Dal.Schema.Tables.Ansprechpartner;
		KundenTable					ktab = Fenvito.Dal.Schema.Tables.Kunden;
		EinkaufbelegTable					ebel = Fenvito.Dal.Schema.Tables.Einkaufbeleg;
		BuchungTable						buch = Fenvito.Dal.Schema.Tables.Buchung;

		private System.Windows.Forms.ContextMenu contmenu;
		private System.Windows.Forms.MenuItem gruppezusammen;
		private System.Windows.Forms.MenuItem löschen;
		private System.Windows.Forms.MenuItem checkedzusammen;
		/// <summary>
		/// Groups passed to the constructor. Each element is a dublette whose id heads a group and
		/// whose Dubletten holds the other IDs of that group.
		/// </summary>
		private System.Collections.ArrayList dubletten;
        /// <summary>
        /// Progress callback signature: the number of the group being added (counted from 1) and
        /// the total number of groups.
        /// </summary>
        public delegate void eh(int aktuell, int anzahl);
        private eh objErstelltHandler;
 
        /// <summary>
        /// Exposes the progress callback. ListViewFüllen invokes it once per group before adding
        /// that group's rows.
        /// </summary>
        public event eh objErstellt
        {
            add
            {
                objErstelltHandler += value;
            }
            remove
            {
                objErstelltHandler -= value;
            }
        }

		public LieferantenFundFormular(ArrayList dubletten):base(CallaTia.LizenzTyp.WaWi, "00")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            // Without a current user the constructor stops here. The buttons, database connection,
            // group list and context menu are then left unset.
            if (Benutzerverwaltung.User.Current == null)
			{
				return;
			}

			this.buOK.Visible = false;
			this.buAbbrechen.Visible = false;
			this.buErweitern.Visible = false;

			// Every query in this form runs through this connection, including the reference
			// checks and the merge updates.
			dbConn      = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.dubletten = dubletten;
			contmenu = new System.Windows.Forms.ContextMenu();
			// Each menu entry calls the same handler as the toolbar button with the same action.
			contmenu.MenuItems.Add(checkedzusammen =      new MenuItem(Sprachtools.Translate("Ausgewählte Einträge zusammenführen"), new System.EventHandler(CheckedZusammenFühren)));
			contmenu.MenuItems.Add(gruppezusammen = new MenuItem(Sprachtools.Translate("Gruppe zusammenführen"),   new System.EventHandler(GruppeZusammenFühren)));
			contmenu.MenuItems.Add(löschen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge löschen"), new System.EventHandler(LöscheEintrag)));
			this.ContextMenu = contmenu;
			this.lvDubletten.ContextMenu = contmenu;
	
			// The designer adds the three buttons to the existing toolbar buttons. Removing them
			// and inserting them at indices 0 to 2 moves them to the front in the order group,
			// selected, delete.
			toolBar.Buttons.Remove(buMergeGroup);
			toolBar.Buttons.Remove(buMergeSelected);
			toolBar.Buttons.Remove(buDel);

			toolBar.Buttons.Insert(0, buMergeGroup);
			toolBar.Buttons.Insert(1, buMergeSelected);
			toolBar.Buttons.Insert(2, buDel);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LieferantenFundFormular));
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chFirm1 = new System.Windows.Forms.ColumnHeader();
			this.chFirm2 = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chStrasse = new System.Windows.Forms.ColumnHeader();
			this.chBland = new System.Windows.Forms.ColumnHeader();
			this.chTel = new System.Windows.Forms.ColumnHeader();
			this.chFax = new System.Windows.Forms.ColumnHeader();
			this.chplz = new System.Windows.Forms.ColumnHeader();
			this.chweb = new System.Windows.Forms.ColumnHeader();
			this.chemail = new System.Windows.Forms.ColumnHeader();
			this.lvDubletten = new DublettenModul.Base.ListviewControl();
			this.chspace = new System.Windows.Forms.ColumnHeader();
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
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 61;
			// 
			// chFirm1
			// 
			this.chFirm1.Text = "Firma1";
			this.chFirm1.Width = 212;
			// 
			// chFirm2
			// 
			this.chFirm2.Text = "Firma2";
			this.chFirm2.Width = 88;
			// 
			// chOrt
			// 
			this.chOrt.Text = "Ort";
			this.chOrt.Width = 162;
			// 
			// chStrasse
			// 
			this.chStrasse.Text = "Straße";
			this.chStrasse.Width = 143;
			// 
			// chBland
			// 
			this.chBland.Text = "Bundesland";
			this.chBland.Width = 82;
			// 
			// chTel
			// 
			this.chTel.Text = "Telefon";
			this.chTel.Width = 75;
			// 
			// chFax
			// 
			this.chFax.Text = "Fax";
			this.chFax.Width = 76;
			// 
			// chplz
			// 
			this.chplz.Text = "PLZ";
			this.chplz.Width = 49;
			// 
			// chweb
			// 
			this.chweb.Text = "Web";
			this.chweb.Width = 86;
			// 
			// chemail
			// 
			this.chemail.Text = "e-mail";
			this.chemail.Width = 90;
			// 
			// lvDubletten
			// 
			this.lvDubletten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDubletten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chspace,
																						  this.chPanel,
																						  this.chNummer,
																						  this.chFirm1,
																						  this.chFirm2,
																						  this.chOrt,
																						  this.chplz,
																						  this.chStrasse,
																						  this.chBland,
																						  this.chTel,
																						  this.chFax,
																						  this.chweb,
																						  this.chemail});
			this.lvDubletten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvDubletten.FullRowSelect = true;
			this.lvDubletten.GridLines = true;
			this.lvDubletten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvDubletten.HideSelection = false;
			this.lvDubletten.Location = new System.Drawing.Point(0, 48);
			this.lvDubletten.MultiSelect = false;
			this.lvDubletten.Name = "lvDubletten";
			this.lvDubletten.Size = new System.Drawing.Size(984, 500);
			this.lvDubletten.TabIndex = 1005;
			this.lvDubletten.View = System.Windows.Forms.View.Details;
			// 
			// chspace
			// 
			this.chspace.Text = "";
			this.chspace.Width = 15;
			// 
			// chPanel
			// 
			this.chPanel.Text = "";
			this.chPanel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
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
			// LieferantenFundFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 548);
			this.Controls.Add(this.lvDubletten);
			this.Name = "LieferantenFundFormular";
			this.Text = "Gefundene Lieferantenduplikate";
			this.Controls.SetChildIndex(this.lvDubletten, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Adds one embedded control to the chPanel cell of every record row and skips separators.
		/// Callers remove all embedded controls first and call this after rows were removed, so the
		/// controls match the new row indices.
		/// </summary>
		private void AddControls()
		{
			for(int i = 0;i < lvDubletten.Items.Count;i++)
			{
				if(lvDubletten.Items[i].Tag != null)
				{
					// A record's number is used as the account number in bookings, so it is looked
					// up before the booking check.
					string lnr = dbConn.gettext("select " + ktab.Nummer.ColumnName + " from " + ktab.TableName + " where " + ktab.KundenID.ColumnName + " = " + lvDubletten.Items[i].Tag.ToString());
					// A record counts as in use when at least one purchase document names it as
					// business partner, or when some booking has its number as debit or credit
					// account.
					if(dbConn.gettext("SELECT count(*) FROM " + ebel.TableName + " where " + ebel.GeschaeftspartnerID.ColumnName + " = " + (int)lvDubletten.Items[i].Tag) != "0" ||
						(dbConn.gettext("select " + buch.BuchungID.ColumnName + "  from " + buch.TableName + " where  " + buch.KontoSoll.ColumnName + " = " + lnr + " or  " + buch.KontoHaben.ColumnName + " = " + lnr + " limit 1") != null) )
					{
						// Referenced rows get a panel and no checkbox, so they can't be checked
						// for deletion or for a merge by checkbox.
						Panel pn = new Panel();
						pn.BackgroundImage = imageList1.Images[0];
						pn.Size     = new Size(16, 16);
						pn.TabIndex = 1006;
						this.toolTip.SetToolTip(pn, Sprachtools.Translate("Dieser Lieferant kann nicht gelöscht werden weil er verwendet wird."));
						this.lvDubletten.AddEmbeddedControl(pn, this.chPanel.Index, i);
					}
					else
					{
						CheckBox cb = new CheckBox();
						cb.Text     = Sprachtools.Translate("");
						this.lvDubletten.AddEmbeddedControl(cb, this.chPanel.Index, i);
					}
				}
			}
		}

		/// <summary>
		/// Builds the rows in this layout: separator, group 1, separator, group 2, ..., closing
		/// separator. With two groups of sizes 2 and 3 that gives 8 rows at indices 0 to 7, with
		/// separators at 0, 3 and 7.
		/// </summary>
		public void ListViewFüllen()
		{
			for (int i = 0; i < dubletten.Count; i++)
			{
				// Reports progress as (i + 1, total), so the last group reports (total, total).
				this.objErstelltHandler(i + 1, this.dubletten.Count);
				lvDubletten.Items.Add(lviFüllen(null));
				lvDubletten.Items.Add(lviFüllen(((dublette)dubletten[i]).id));
				foreach (int x in((dublette)dubletten[i]).Dubletten)
				{
					lvDubletten.Items.Add(lviFüllen(x));
				}
			}
			// The closing separator lets the group search find the end of the last group.
			lvDubletten.Items.Add(lviFüllen(null));

            // AddControls runs several queries per row, so it runs behind the progress dialog, and
            // the finally block closes the dialog even if a query throws.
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
		/// Builds one list row. With an ID it loads the record and fills every column. With null it
		/// builds a gray separator row whose Tag is null.
		/// </summary>
		private ListViewItem lviFüllen(object id)
		{
			// Each column gets an empty sub-item, so the indexed assignments below always have a
			// target.
			ListViewItem lvi = new ListViewItem(new string[lvDubletten.Columns.Count]);

			if(id != null)
			{
				KundenModul.Kunden k = new KundenModul.Kunden((int)id);

				lvi.SubItems[chNummer.Index].Text = k.Nummer.ToString();
				lvi.SubItems[chFirm1.Index].Text  = k.FirmBez1;
				lvi.SubItems[chFirm2.Index].Text  = k.FirmBez2;
				lvi.SubItems[chOrt.Index].Text    = k.Anschrift.Ort;
				lvi.SubItems[chplz.Index].Text    = k.Anschrift.Plz;
				lvi.SubItems[chStrasse.Index].Text= k.Anschrift.Straße;
				lvi.SubItems[chBland.Index].Text  = k.Anschrift.Bundesland;
				lvi.SubItems[chTel.Index].Text    = Format.Telefonnummer(k.TelefonVorw, k.Telefon);
				lvi.SubItems[chFax.Index].Text    = Format.Telefonnummer(k.FaxVorw, k.Fax);
				lvi.SubItems[chweb.Index].Text    = k.Web;
				lvi.SubItems[chemail.Index].Text  = k.Email;
				// The ID in Tag is read back as int by the group search, the merge and the delete
				// handlers.
				lvi.Tag = k.ID;
			}
			else
			{
				lvi.BackColor = System.Drawing.Color.Gray;
				lvi.Tag       = null;
			}
			return lvi;
		}

		/// <summary>
		/// Opens the merge dialog for the IDs in erg with master as the target. If the user
		/// confirms, it moves each chosen kind of linked data onto the master, saves the master,
		/// can delete the duplicates, and finally unchecks every checkbox.
		/// </summary>
		private void Showdialogs(ArrayList erg, int master)
		{
			LieferantenzusammenführungDlg dlg = new LieferantenzusammenführungDlg(erg, master);
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				if(dlg.KategorienÜbernehmen == true)
				{
					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						for(int i = 0; i < k.KategorienListe.Items.Count; i++)
						{
							Kategorie kn = k.KategorienListe.Items[i];
							// A category assignment is moved only when the master doesn't already
							// have that category, so the master never gets the same category
							// twice.
							string vorhandeneKategorien = dbConn.gettext("select " + kzu.KundenID.ColumnName + " from " + kzu.TableName + " where " + kzu.KategorienID.ColumnName  + "=" + kn.KategorienID + " and " +  kzu.KundenID.ColumnName + "=" + dlg.MasterKunde.ID);
							if(vorhandeneKategorien == null)
							{
								dbConn.BeginTransaction();
								dbConn.nonquery("update " + kzu.TableName + " set " + kzu.KundenID.ColumnName + "=" + dlg.MasterKunde.ID + " where " + kzu.KundenID.ColumnName + "=" + k.ID + " and  " + kzu.KategorienID.ColumnName  + "=" + kn.KategorienID);	
								dbConn.Commit();
							}
						}
						// The loaded category list of the duplicate is emptied after its
						// assignments have been handled.
						k.KategorienListe.Items.Clear();
					}
				}

				/*
				 * (diverse Termine Übernehmen) 
				 */
				if(dlg.TermineÜbernehmen == true)
				{
					// Appointments and contacts are moved with one update per duplicate, which
					// changes every row whose participant is that duplicate.
					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update " + term.TableName + " set " + term.TeilnehmerID.ColumnName + "=" + dlg.MasterKunde.ID + " where " + term.TeilnehmerID.ColumnName + "=" + k.ID);			
						dbConn.Commit();
					}
				}

				/*
				 * (diverse Kontakte Übernehmen) 
				 */
				if(dlg.KontakteÜbernehmen == true)
				{
					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update " + kont.TableName + " set " + kont.TeilnehmerID.ColumnName + "=" + dlg.MasterKunde.ID + " where " + kont.TeilnehmerID.ColumnName + "=" + k.ID);			
						dbConn.Commit();
					}
				}

				/*
				 * (diverse Dukumente übernehmen) 
				 */
				if(dlg.DokumenteÜbernehmen == true)
				{
					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						dbConn.BeginTransaction();
						// Document rows of the duplicate are given the master's ID both as
						// document owner and as target directory.
						dbConn.nonquery("update " + kdoc.TableName + " set " + kdoc.DokumentenID.ColumnName + "=" + dlg.MasterKunde.ID + ", " + kdoc.aZielVerzeichnis.ColumnName + "=" + dlg.MasterKunde.ID + " where " + kdoc.DokumentenID.ColumnName + "=" + k.ID); 
						dbConn.Commit();

						// Files are stored in one folder per record under the supplier document
						// path. The path gets a trailing backslash so that an ID can be appended
						// directly.
						string verz = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(Benutzerverwaltung.User.Current).Lieferanten;
						if (verz.Substring(verz.Length - 1, 1) != @"\")
						{
							verz = verz + @"\";
						}
						string[] files = new string[0];
						if(Directory.Exists(verz + k.ID))
						{
							files = Directory.GetFiles(verz + k.ID);
							if(!Directory.Exists(verz + dlg.MasterKunde.ID))
							{
								Directory.CreateDirectory(verz + dlg.MasterKunde.ID);
							}
							for (int i = 0; i < files.Length; i++)
							{
								string [] strsplit = files[i].Split('\\');		
								// Copies each file into the master's folder under its bare file
								// name and overwrites a file with the same name. The duplicate's
								// folder is then deleted with everything in it.
								File.Copy(files[i], verz + dlg.MasterKunde.ID + "\\" + strsplit[strsplit.Length-1], true);
							}
							Directory.Delete(verz + k.ID, true);
						}
					}
				}

				// The highest contact-person number of the master is the starting point for
				// renumbering moved contacts. If the query yields null, Convert.ToInt32 gives 0.
				int nr = System.Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(" + ansp.Nummer.ColumnName + ") from " +ansp.TableName + " where " + ansp.KundenID.ColumnName + " = " + dlg.MasterKunde.ID));
				if(dlg.AnsprechpartnerÜbernehmen == true)
				{
					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						if(k.ID != master)
						{
							for(int i = 0; i < k.Ansprechpartner.Count; i++)
							{
								nr++;
								dbConn.BeginTransaction();
								// Each update moves exactly one contact row of the duplicate, so
								// the next pass picks another remaining row. Example: with a
								// master maximum of 3 and a duplicate with two contacts, the moved
								// contacts get the numbers 4 and 5.
								dbConn.nonquery("update " + ansp.TableName + " set " + ansp.KundenID.ColumnName + " = " + dlg.MasterKunde.ID + ", " + ansp.Nummer.ColumnName + " = " + nr.ToString() + " where " + ansp.KundenID.ColumnName + " = " + k.ID + " limit 1");
								dbConn.Commit();
							}
						}
					}
				}

				// The master record is saved through its edit-mode calls after the data has been
				// moved.
				dlg.MasterKunde.QueryEditmode();
				dlg.MasterKunde.Save();
				dlg.MasterKunde.LeaveEditmode();

				//Löschen

				if(dlg.DublettenLöschen == true)
				{
					// The embedded controls are tied to row indices, so all of them are removed
					// before rows are deleted and rebuilt afterwards.
					this.lvDubletten.RemoveAllControls();

					foreach(KundenModul.Kunden k in dlg.KundenDubletten)
					{
						if(k.ID != master)
						{
							// Rows are walked from the end so that removing a row doesn't shift
							// the rows still to be checked.
							for(int i = this.lvDubletten.Items.Count-1; i >= 0; i--)
							{
								if(lvDubletten.Items[i].Tag != null)
								{
									if((int)this.lvDubletten.Items[i].Tag == k.ID)
									{
										lvDubletten.Items[i].Remove();
									}
								}
							}
							k.Delete();
						}
					}
					AddControls();
				}

				/*
				 * Checkbox der Auswahl einträge falls übernommen worden sind rausnehmen
				 */

				for(int x = 0; x < this.lvDubletten.Items.Count; x++)
				{
					// Unchecks every remaining checkbox, so rows that were just merged aren't
					// picked again by the next action.
					if(this.lvDubletten.GetEmbeddedControl(chPanel.Index, x) is CheckBox)
					{
						CheckBox cb = this.lvDubletten.GetEmbeddedControl(chPanel.Index, x) as CheckBox;
						cb.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Returns the row indices of the group that contains row index: from the row after the
		/// nearest separator at or above it up to the row before the next separator. Example:
		/// separators at 0, 3 and 6 and index 5 give von 4, bis 5, so the result is [4, 5].
		/// </summary>
		private ArrayList getIndexeInGroup(int index) 
		{
			ArrayList erg = new ArrayList();
			//gruppe Suchen
			int von = 0;
			int bis = 0;

			// If index is itself a separator, von becomes index + 1, so the group below it is
			// returned.
			for(int i = index; i >= 0; i--)
			{
				if(lvDubletten.Items[i].Tag == null)
				{
					von = i + 1;
					break;
				} 
			}
			for(int i = von; i < this.lvDubletten.Items.Count; i++)
			{
				if(lvDubletten.Items[i].Tag == null)
				{
					bis= i - 1;
					break;
				}
			}
			//alle ausgewählten Einträge raussuchen
			for(int i = von; i <= bis; i++)
			{
				erg.Add(i);
			}	
			return erg;
		}

		/// <summary>
		/// Same group search as getIndexeInGroup, but it returns the IDs from the rows' Tag values
		/// instead of the row indices.
		/// </summary>
		private ArrayList getIDsInGroup(int index) 
		{
			ArrayList erg = new ArrayList();
			//gruppe Suchen
			int von = 0;
			int bis = 0;

			for(int i = index; i >= 0; i--)
			{
				if(lvDubletten.Items[i].Tag == null)
				{
					von = i + 1;
					break;
				} 
			}
			for(int i = von; i < this.lvDubletten.Items.Count; i++)
			{
				if(lvDubletten.Items[i].Tag == null)
				{
					bis= i - 1;
					break;
				}
			}
			//alle ausgewählten Einträge raussuchen
			for(int i = von; i<= bis; i++)
			{
				erg.Add((int)lvDubletten.Items[i].Tag);
			}	
			return erg;
		}

		/// <summary>
		/// Merges the whole group of the selected row. Referenced records decide the master: with
		/// one referenced record that record is the master, with several the user picks one, and
		/// with none the user picks from the whole group.
		/// </summary>
		private void GruppeZusammenFühren(object sender, System.EventArgs e)
		{
			// A separator row has no group ID to start from, so at least one record row must be
			// selected.
			if(this.lvDubletten.SelectedItems.Count == 0 || this.lvDubletten.SelectedItems[0].Tag == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen einen Eintrag in der Gruppe die zusammen geführt werden soll auswählen/ anklicken."));
				return;
			}
			ArrayList ret = getIDsInGroup(this.lvDubletten.SelectedItems[0].Index);
			ArrayList lösch = new ArrayList();

			int mastid = 0;
			string kn = "";
			//Feststellen wieviel ich löschen kann 
			for(int i = 0; i < ret.Count; i++)
			{
				kn = dbConn.gettext("select " + ktab.Nummer.ColumnName + " from " + ktab.TableName + " where " + ktab.KundenID.ColumnName + " = " + ret[i].ToString());
				// Same reference test as in AddControls. Despite its name, lösch collects the
				// referenced IDs.
				if(dbConn.gettext("SELECT count(*) FROM " + ebel.TableName + " where " + ebel.GeschaeftspartnerID.ColumnName + " = " + ret[i].ToString()) != "0" ||
					(dbConn.gettext("select " + buch.BuchungID.ColumnName + "  from " + buch.TableName + " where  " + buch.KontoSoll.ColumnName + " = " + kn + " or  " + buch.KontoHaben.ColumnName + " = " + kn + " limit 1") != null) )
				{
					lösch.Add(ret[i]);
				}
			}
			if(lösch.Count > 1)
			{
				LieferantenMasterfestlegenDlg l = new LieferantenMasterfestlegenDlg(lösch);

				if(l.ShowDialog() == DialogResult.OK)
				{
					// The pick dialog must end with exactly one checked entry. Otherwise the
					// action stops without merging.
					if(l.lvMasters.CheckedItems.Count > 1 || l.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					mastid = (int)l.lvMasters.CheckedItems[0].Tag;
					// When several records are referenced, every referenced ID, the master
					// included, is taken out of the merge list, so only unreferenced records are
					// merged into the master.
					foreach(int lid in lösch)
					{
						ret.Remove(lid);
					}
				}
				else
				{
					return;
				}
			}

			// A single referenced record becomes the master without asking, because the other rows
			// are unreferenced.
			if(lösch.Count == 1)
			{
				mastid = (int)lösch[0];
				ret.Remove(mastid);
			}

			if(lösch.Count == 0)
			{
				LieferantenMasterfestlegenDlg l = new LieferantenMasterfestlegenDlg(ret);
				if(l.ShowDialog() == DialogResult.OK)
				{
					if(l.lvMasters.CheckedItems.Count > 1 || l.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					mastid = (int)l.lvMasters.CheckedItems[0].Tag;
					ret.Remove(mastid);
				}
				else
				{
					return;
				}
			}
			// ret now holds the group IDs without the master, and these are merged into mastid.
			Showdialogs(ret, mastid);
		}

		/// <summary>
		/// Deletes every checked record after a confirmation. Only unreferenced rows carry a
		/// checkbox, so referenced records can't be chosen here.
		/// </summary>
		private void LöscheEintrag(object sender, EventArgs e)
		{
			CheckBox cb;
			ArrayList id = new ArrayList();
			ArrayList ind = new ArrayList();

			if(System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Wollen Sie die mit einem Häkchen markierten Einträge wirklich löschen?"), Sprachtools.Translate("Löschen"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				for(int i = 0; i < this.lvDubletten.Items.Count; i++)
				{
					if(this.lvDubletten.Items[i].Tag != null && this.lvDubletten.GetEmbeddedControl(chPanel.Index, i) is CheckBox)
					{
						cb = this.lvDubletten.GetEmbeddedControl(chPanel.Index, i) as CheckBox;
						if(cb.Checked)
						{
							id.Add(lvDubletten.Items[i].Tag.ToString());
							ind.Add(i);
						}
					}
				}

                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen..."));
                try
                {
                    lvDubletten.RemoveAllControls();
                    // ind was filled in ascending order, so walking it backwards removes the
                    // higher rows first and keeps the lower indices valid.
                    for (int i = ind.Count - 1; i >= 0; i--)
                    {
                        lvDubletten.Items[(int)ind[i]].Remove();
                    }
                    AddControls();
                }
                finally
                {
                    ProgressDialogAsync.DisposeProgressbar();
                }

				// The records are deleted only after the list has been rebuilt. The IDs were
				// stored as strings, so they are converted back to int here.
				foreach(string s in id)
				{
					new KundenModul.Kunden(Convert.ToInt32(s)).Delete();
				}
			}
		}

		/// <summary>
		/// Merges the checked records. The referenced records in every group that contains a
		/// checked row decide the master, following the same three cases as GruppeZusammenFühren.
		/// </summary>
		private void CheckedZusammenFühren(object sender, System.EventArgs e) 
		{
			ArrayList alleIndece = new ArrayList();
			ArrayList hauptindexe = new ArrayList();
			ArrayList hauptindexinhalt = new ArrayList();
			int mastid = 0;
			// alleIndece collects the IDs of the checked rows, and hauptindexe collects their row
			// indices for the group search.
			for(int i = 0; i < this.lvDubletten.Items.Count; i++)
			{
				if(lvDubletten.Items[i].Tag != null && this.lvDubletten.GetEmbeddedControl(chPanel.Index, i) is CheckBox)
				{
					CheckBox cb = this.lvDubletten.GetEmbeddedControl(chPanel.Index, i) as CheckBox;
					if(cb.Checked)
					{
						alleIndece.Add(lvDubletten.Items[i].Tag);
						hauptindexe.Add(i);
					}
				}
			}

			if(hauptindexe.Count == 0)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(Sprachtools.Translate("Keine Einträge ausgewählt"));
				return;
			}

			foreach(int i in hauptindexe)
			{
				ArrayList zeilen = getIndexeInGroup(i);
				foreach(int zeile in zeilen)
				{
					// Referenced records of all touched groups are pooled, without duplicates. Two
					// checked rows in the same group therefore add that group's referenced IDs
					// only once.
					if(this.lvDubletten.GetEmbeddedControl(chPanel.Index, zeile) is Panel && !hauptindexinhalt.Contains((int)lvDubletten.Items[zeile].Tag))
					{
						hauptindexinhalt.Add(Convert.ToInt32(lvDubletten.Items[zeile].Tag));
					}
				}
			}

			if(hauptindexinhalt.Count > 1)
			{
				LieferantenMasterfestlegenDlg l = new LieferantenMasterfestlegenDlg(hauptindexinhalt);
				if(l.ShowDialog() == DialogResult.OK)
				{
					if(l.lvMasters.CheckedItems.Count > 1 || l.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					mastid = (int)l.lvMasters.CheckedItems[0].Tag;
					// A master from the pooled referenced records never carries a checkbox, so it
					// isn't in alleIndece. Removing it leaves the list unchanged.
					alleIndece.Remove(mastid);
				}
				else
				{
					return;
				}
			}

			if(hauptindexinhalt.Count == 1)
			{
				mastid = (int)hauptindexinhalt[0];
			}
	
			// Without any referenced record, the user picks the master from the checked records,
			// and the master is then removed from the merge list.
			if(hauptindexinhalt.Count == 0)
			{
				LieferantenMasterfestlegenDlg l = new LieferantenMasterfestlegenDlg(alleIndece);
				if(l.ShowDialog() == DialogResult.OK)
				{
					if(l.lvMasters.CheckedItems.Count > 1 || l.lvMasters.CheckedItems.Count == 0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					mastid = (int)l.lvMasters.CheckedItems[0].Tag;
					alleIndece.Remove(mastid);
				}
				else
				{
					return;
				}
			}

			// Every checked record except the master is merged into mastid.
			Showdialogs(alleIndece, mastid);
		}

		private void btnbeenden_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		/// <summary>
		/// Routes the toolbar buttons. The close button closes the form, and the three moved
		/// buttons call the same handlers as the context menu entries.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buBeenden)
			{	
				this.Close();
			}
			else if( e.Button == buMergeGroup)
			{
				this.GruppeZusammenFühren(this, new EventArgs()); 
			}
			else if( e.Button == buMergeSelected)
			{
				this.CheckedZusammenFühren(this, new EventArgs());
			}
			else if( e.Button == buDel)
			{
				this.LöscheEintrag(this, new EventArgs());
			}
		}
	}
}
