/*
 * Shows customer records found as duplicates, grouped in a list view, and lets the user merge or
 * delete them. ListViewFüllen writes one gray separator row before each group and after the last
 * one. AddControls then gives each customer row either a lock panel, for customers used by
 * purchase documents or bookings, or a check box. The three commands read these rows and embedded
 * controls to find the group, the checked rows and the master candidates. Showdialogs then moves
 * the chosen dependent data to the master record and can delete the other records.
 */
using Fenvito.Globalization;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Fenvito.Dal;
using Benutzerverwaltung;
using Fenvito;
using KundenModul;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using static DublettenModul.Base.Basis;

namespace DublettenModul.Kunden
{
	public class KundenFundFormular : FenvitoFormular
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
		private DublettenModul.Base.ListviewControl lvDubletten;
		private System.Windows.Forms.ColumnHeader chPanel;
		private System.Windows.Forms.ColumnHeader chspace;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton buMergeSelected;
		private System.Windows.Forms.ToolBarButton buMergeGroup;
		private System.Windows.Forms.ToolBarButton buDel;
		private System.ComponentModel.IContainer components;
		private ContextMenu contmenu;
		private MenuItem gruppezusammen;
		private MenuItem löschen;
		private MenuItem checkedzusammen;
		/// <summary>
		/// Groups passed to the constructor; each item is cast to Basis.dublette and supplies a
		/// leading id plus the ids in its Dubletten collection.
		/// </summary>
		private ArrayList dubletten;
		/// <summary>
		/// Schema objects for the tables used here; only their table and column names are read, to
		/// build the SQL strings below.
		/// </summary>
		KundenkategorienzuordnungTable			kzu = Tables.Kundenkategorienzuordnung;
		TermineTable							term= Tables.Termine;
		KontakteTable							kont = Tables.Kontakte;
		KundendokumenteTable					kdoc = Tables.Kundendokumente;
		AnsprechpartnerTable					ansp = Tables.Ansprechpartner;
		KundenTable								ktab = Tables.Kunden;
		EinkaufbelegTable						ebel = Tables.Einkaufbeleg;
		BuchungTable							buch = Tables.Buchung;

		public delegate void eh (int aktuell, int anzahl);
		/// <summary>
		/// Backing delegate for objErstellt; ListViewFüllen calls it directly for each group, so a
		/// handler has to be attached before the list is filled.
		/// </summary>
		private eh s = null;

		public event eh objErstellt 
		{
			add 
			{
				// Add and remove both lock on the form, so handlers attached from different
				// threads are combined one at a time.
				lock (this)
				{
					s += value;
				}
			}
			remove 
			{
				lock (this)
				{
					s -= value;
				}
			}
		}

		/// <summary>
		/// Receives the duplicate groups but does not fill the list; ListViewFüllen must be called
		/// afterwards.
		/// </summary>
		public KundenFundFormular(ArrayList dubletten):base(CallaTia.LizenzTyp.Null, "00")
		{
			InitializeComponent();

			// Without a logged-in user the setup below is skipped, which leaves dbConn, the
			// context menu and the toolbar order unset.
			if(Benutzerverwaltung.User.Current==null)
				return;

			buOK.Visible = false;
			buAbbrechen.Visible = false;
			buErweitern.Visible = false;

			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.dubletten = dubletten;

			contmenu = new ContextMenu();
			contmenu.MenuItems.Add(checkedzusammen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge zusammenführen"), new EventHandler(CheckedZusammenFühren)));
			contmenu.MenuItems.Add(gruppezusammen = new MenuItem(Sprachtools.Translate("Gruppe zusammenführen"), new EventHandler(GruppeZusammenFühren)));
			contmenu.MenuItems.Add(löschen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge löschen"), new EventHandler(LöscheEintrag)));

			// The same context menu serves the form and the list view, so right-clicking either
			// offers the same three commands.
			this.ContextMenu = contmenu;
			lvDubletten.ContextMenu = contmenu;

			// The designer appended these buttons after the inherited ones; removing and
			// reinserting them at 0, 1 and 2 puts group merge, checked merge and delete first.
			toolBar.Buttons.Remove(buMergeGroup);
			toolBar.Buttons.Remove(buMergeSelected);
			toolBar.Buttons.Remove(buDel);

			toolBar.Buttons.Insert(0, buMergeGroup);
			toolBar.Buttons.Insert(1, buMergeSelected);
			toolBar.Buttons.Insert(2, buDel);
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KundenFundFormular));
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
			this.lvDubletten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.lvDubletten.Location = new System.Drawing.Point(0, 44);
			this.lvDubletten.MultiSelect = false;
			this.lvDubletten.Name = "lvDubletten";
			this.lvDubletten.Size = new System.Drawing.Size(984, 504);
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
			// KundenFundFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 548);
			this.Controls.Add(this.lvDubletten);
			this.Name = "KundenFundFormular";
			this.Text = "Gefundene Kundenduplikate";
			this.Controls.SetChildIndex(this.lvDubletten, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must run after the rows exist, because controls are placed by row index. Separator rows
		/// get nothing.
		/// </summary>
		private void AddControls()
		{
			for(int i = 0; i < lvDubletten.Items.Count; i++)
			{
				if(lvDubletten.Items[i].Tag!=null)
				{
					// Reads the customer number, which is then matched against booking accounts.
					string num=dbConn.gettext(string.Format("SELECT {0} FROM {1} WHERE {2}={3}", ktab.Nummer.ColumnName, ktab.TableName, ktab.KundenID.ColumnName, lvDubletten.Items[i].Tag.ToString()));
					// Since && binds tighter than ||, a customer counts as used if any purchase
					// document names it, or if it has a number and a booking uses that number as
					// debit or credit account.
					if(dbConn.gettext(string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2}", ebel.TableName, ebel.GeschaeftspartnerID.ColumnName, 
						(int)lvDubletten.Items[i].Tag)) != "0"
						|| !string.IsNullOrEmpty(num) 
						&& dbConn.gettext(string.Format("SELECT {0} FROM {1} WHERE {2}={4} OR {3}={4} LIMIT 1", buch.BuchungID.ColumnName, buch.TableName, buch.KontoSoll.ColumnName, buch.KontoHaben.ColumnName, num)) != null)
					{
						// Used customers get a lock image instead of a check box, so they can't be
						// checked for deletion or merging. Both merge commands treat a row holding
						// this panel as a master candidate.
						Panel p=new Panel();
						p.BackgroundImage = imageList1.Images[0];
						p.Size = new Size(16,16);
						p.TabIndex = 1006;
						toolTip.SetToolTip(p, Sprachtools.Translate("Dieser Kunde kann nicht gelöscht werden, da er noch verwendet wird."));

						lvDubletten.AddEmbeddedControl(p, chPanel.Index, i);
					}
					else
					{
						// Any other customer gets an empty check box; LöscheEintrag and
						// CheckedZusammenFühren look for these and read their Checked state.
						CheckBox chb = new CheckBox();
						chb.Text="";
						lvDubletten.AddEmbeddedControl(chb, chPanel.Index, i);
					}
				}
			}

		}
		/// <summary>
		/// Diese Methode füllt die ListView
		/// </summary>
		public void ListViewFüllen()
		{
			// Removes the controls embedded by an earlier fill. The rows themselves are not
			// cleared here.
			lvDubletten.RemoveAllControls();
			for(int i = 0; i < dubletten.Count; i++)
			{
				// Reports progress with a 1-based group number, e.g. 1 of 5 to 5 of 5.
				s(i+1, dubletten.Count);
				// Each group is opened by a separator row, then its lead customer, then its
				// duplicates; the group lookups rely on this layout.
				lvDubletten.Items.Add(lviFüllen(null));
				lvDubletten.Items.Add(lviFüllen(((DublettenModul.Base.Basis.dublette)dubletten[i]).id));
				foreach(int id in ((DublettenModul.Base.Basis.dublette)dubletten[i]).Dubletten)
				{
					lvDubletten.Items.Add(lviFüllen(id));
				}
			}
			// Closing separator, so the forward search in the group lookups also stops after the
			// last group.
			lvDubletten.Items.Add(lviFüllen(null));

			// The progress dialog covers the database checks in AddControls and is closed in
			// finally even if one of them fails.
			WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird erstellt..."));
			try
			{
				this.AddControls();
			}
			finally
			{
				WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
			}

		}
		/// <summary>
		/// Mit dieser Methode wird ein neues Item erstellt und gefüllt. Wenn das
		/// tag-Feld dieses Items gesetzt ist, bedeutet das, dass es zu den Gefunden
		/// Dubletten gehört.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private ListViewItem lviFüllen(object id)
		{
			// Creates one empty subitem per column, so the assignments below can index any column
			// directly.
			ListViewItem lvi = new ListViewItem(new string[lvDubletten.Columns.Count]);

			if(id!=null)
			{
				// Loads the customer from its id; the id is also kept in Tag, which tells customer
				// rows from separators everywhere else.
				KundenModul.Kunden kunde = new KundenModul.Kunden((int)id);
				lvi.SubItems[chNummer.Index].Text = kunde.Nummer.ToString();
				lvi.SubItems[chFirm1.Index].Text = kunde.FirmBez1;
				lvi.SubItems[chFirm2.Index].Text = kunde.FirmBez2;
				lvi.SubItems[chOrt.Index].Text = kunde.Anschrift.Ort;
				lvi.SubItems[chplz.Index].Text = kunde.Anschrift.Plz;
				lvi.SubItems[chStrasse.Index].Text = kunde.Anschrift.Straße;
				lvi.SubItems[chBland.Index].Text = kunde.Anschrift.Bundesland;
				lvi.SubItems[chTel.Index].Text = Format.Telefonnummer(kunde.TelefonVorw,kunde.Telefon);
				lvi.SubItems[chFax.Index].Text = Format.Telefonnummer(kunde.FaxVorw,kunde.Fax);
				lvi.SubItems[chweb.Index].Text = kunde.Web;
				lvi.SubItems[chemail.Index].Text = kunde.Email;
				lvi.Tag = kunde.ID;
			}
			else
			{
				// A null id yields a gray separator row with a null Tag.
				lvi.BackColor = Color.Gray;
				lvi.Tag=null;
			}

			return lvi;
		}
		/// <summary>
		/// Diese Methode weist die gemeinsamen Daten des Master-Kunden zu
		/// </summary>
		/// <param name="erg"></param>
		/// <param name="master"></param>
		private void Showdialogs(ArrayList erg, int master)
		{
			// Runs only after the caller has chosen the master; erg holds the ids of the other
			// customers and master the chosen id.
			KundenzusammenführungDlg ke = new KundenzusammenführungDlg(erg, master);
			if(ke.ShowDialog()==DialogResult.OK)
			{
				if(ke.KategorienÜbernehmen)
				{
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						for(int j=0;j<dublette.KategorienListe.Items.Count;j++)
						{
							Kategorie kat=dublette.KategorienListe.Items[j];
							// Wenn die Kategorie schon beim Master vorhanden ist, wird die Kategorie
							// beim Master nicht hinzugefügt
							string vorhandeneKategorien=dbConn.gettext("select " + kzu.KundenID.ColumnName+ " from " + kzu.TableName + " where " + kzu.KategorienID.ColumnName + "=" + kat.KategorienID + " and " + kzu.KundenID.ColumnName + "=" + ke.MasterKunde.ID);
							if(vorhandeneKategorien==null)
							{
								dbConn.BeginTransaction();
								// Each update is committed in its own transaction, so steps that
								// ran before a later failure stay committed.
								dbConn.nonquery("update " + kzu.TableName + " set " + kzu.KundenID.ColumnName + "=" + ke.MasterKunde.ID + " where " + kzu.KundenID.ColumnName + "=" + dublette.ID + " and " + kzu.KategorienID.ColumnName + "=" + kat.KategorienID);
								dbConn.Commit();
							}
						}
						// Empties only the in-memory category list of the duplicate.
						dublette.KategorienListe.Items.Clear();
					}
				}
				if(ke.TermineÜbernehmen)
				{
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update " + term.TableName + " set " + term.TeilnehmerID.ColumnName + "=" + ke.MasterKunde.ID + 
							" where " + term.TeilnehmerID.ColumnName + "=" + dublette.ID);
						dbConn.Commit();
					}
				}
				if(ke.KontakteÜbernehmen)
				{
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update " + kont.TableName + " set " + kont.TeilnehmerID.ColumnName + "=" + ke.MasterKunde.ID + 
							" where " + kont.TeilnehmerID.ColumnName + "=" + dublette.ID);
						dbConn.Commit();
					}
				}
				if(ke.DokumenteÜbernehmen)
				{
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						dbConn.BeginTransaction();
						// Both the document id column and the target folder column are set to the
						// master id, which ties the document rows to the master's folder.
						dbConn.nonquery("update " + kdoc.TableName + " set " + kdoc.DokumentenID.ColumnName + "=" + ke.MasterKunde.ID + ", " + kdoc.aZielVerzeichnis.ColumnName + "=" + ke.MasterKunde.ID + 
							" where " + kdoc.DokumentenID.ColumnName + "=" + dublette.ID);
						dbConn.Commit();
						string pfad=new DocPfad(Benutzerverwaltung.User.Current).Kunde; // PFAD
						// Adds a trailing backslash so the customer id can be appended directly as
						// a subfolder name.
						if(pfad.Substring(pfad.Length-1,1)!="\\")
							pfad=pfad+ "\\";
						string[] files=new string[0];
						// Customers without a document folder are skipped; otherwise each file is
						// copied under its own name into the master's folder, creating it if
						// needed.
						if(Directory.Exists(pfad+ dublette.ID))
						{
							files=Directory.GetFiles(pfad + dublette.ID);
							if(!Directory.Exists(pfad+ ke.MasterKunde.ID))
								Directory.CreateDirectory(pfad + ke.MasterKunde.ID);
							for(int i=0;i<files.Length;i++)
							{
								string[] filepath=files[i].Split('\\');
								// The last part of the path is the file name; a file of the same
								// name already in the master's folder is overwritten.
								File.Copy(files[i],pfad+ ke.MasterKunde.ID+"\\"+filepath[filepath.Length-1], true);
							}
							// The duplicate's folder is deleted with everything in it once all
							// files are copied.
							Directory.Delete(pfad + dublette.ID,true);
						}
					}
				}

				DB_Connection verbindung= Benutzerverwaltung.User.Current.Datenbankverbindung;
				// Starts numbering after the highest contact person number the master already has.
				int nr=Convert.ToInt32(verbindung.gettext("select max(" + ansp.Nummer.ColumnName + ") from " + ansp.TableName + " where " + ansp.KundenID.ColumnName
					+ "=" + ke.MasterKunde.ID));

				if(ke.AnsprechpartnerÜbernehmen)
				{
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						if(dublette.ID!=master)
						{
							for(int j=0;j<dublette.Ansprechpartner.Count;j++)
							{
								// Each pass moves one contact row of the duplicate, limit 1, to
								// the master with the next number. If the master's highest is 3
								// and a duplicate has two contacts, they become 4 and 5.
								nr=nr+1;
								dbConn.BeginTransaction();
								dbConn.nonquery("update " + ansp.TableName + " set " + ansp.KundenID.ColumnName + " = " + ke.MasterKunde.ID + ", " + ansp.Nummer.ColumnName
									+ "=" + nr.ToString() + " where " + ansp.KundenID.ColumnName + "=" + dublette.ID + " limit 1");
								dbConn.Commit();
							}
						}
					}
				}

				// Saves the master record through its edit mode after all dependent data has been
				// moved.
				ke.MasterKunde.QueryEditmode();
				ke.MasterKunde.Save();
				ke.MasterKunde.LeaveEditmode();

				if(ke.DublettenLöschen)
				{
					// Removes all embedded controls first, because deleting rows shifts the row
					// indices they are bound to.
					lvDubletten.RemoveAllControls();
					foreach(KundenModul.Kunden dublette in ke.KundenDubletten)
					{
						if(dublette.ID!=master)
						{
							// Walks the rows backwards so removing one does not shift rows still
							// to be checked.
							for(int j=lvDubletten.Items.Count-1;j>=0;j--)
							{
								if(lvDubletten.Items[j].Tag!=null && (int)lvDubletten.Items[j].Tag==dublette.ID)
								{
									lvDubletten.Items[j].Remove();
								}
							}
							dublette.Delete();
						}
					}
					// Rebuilds the panels and check boxes for the remaining rows.
					this.AddControls();
				}
				// Clears every check box, so nothing stays checked for the next command.
				for(int i=0;i<lvDubletten.Items.Count;i++)
				{
					if(lvDubletten.GetEmbeddedControl(chPanel.Index, i) as CheckBox != null)
					{
						CheckBox ch=(lvDubletten.GetEmbeddedControl(chPanel.Index, i) as CheckBox);
						ch.Checked = false;
					}
				}
			}
		}
		/// <summary>
		/// Diese Methode gibt die Einträge zurück, die sich in der Dublettengruppe
		/// mit index befinden
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private ArrayList getIndexeInGroup(int index)
		{
			// Group bounds: walk back to the nearest separator, then forward to the next one. With
			// rows [separator, A, B, C, separator] and index 2, anf is 1 and ende 3, giving 1, 2
			// and 3.
			ArrayList indexe = new ArrayList();
			int anf=0;
			int ende=0;
			for(int j=index;j>=0;j--)
			{
				if(lvDubletten.Items[j].Tag==null)
				{
					anf=j+1;
					break;
				}

			}
			for(int j=anf;j<lvDubletten.Items.Count;j++)
			{
				if(lvDubletten.Items[j].Tag==null)
				{
					ende=j-1;
					break;
				}
			}
			for(int j=anf;j<=ende;j++)
			{
				indexe.Add(j);
			}
			return indexe;
		}
		/// <summary>
		/// Same bounds search as getIndexeInGroup, but returns the customer ids held in the rows'
		/// Tag values.
		/// </summary>
		private ArrayList getIDsInGroup(int index)
		{
			ArrayList ids=new ArrayList();
			int anf=0;
			int ende=0;
			for(int j=index;j>=0;j--)
			{
				if(lvDubletten.Items[j].Tag==null)
				{
					anf=j+1;
					break;
				}

			}
			for(int j=anf;j<lvDubletten.Items.Count;j++)
			{
				if(lvDubletten.Items[j].Tag==null)
				{
					ende=j-1;
					break;
				}
			}
			for(int j=anf;j<=ende;j++)
			{
				ids.Add((int)lvDubletten.Items[j].Tag);
			}
			return ids;

		}
		/// <summary>
		/// Diese Methode führt die Gruppe zusammen, die das Item enthält, das ausgewählt ist
		/// </summary>
		private void GruppeZusammenFühren(object sender, EventArgs e)
		{
			int master=0;
			// A selected separator row is rejected as well, since it belongs to no group.
			if(lvDubletten.SelectedItems.Count==0 || lvDubletten.SelectedItems[0].Tag==null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen einen Eintrag in der Gruppe die zusammen geführt werden soll auswählen/ anklicken."));
				return;
			}

			ArrayList ids=getIDsInGroup(lvDubletten.SelectedItems[0].Index);

			KundenMasterfestlegenDlg mf;

			ArrayList masterkand=new ArrayList();

			// Uses the same usage test as AddControls, queried again for each id in the group.
			for(int i=0;i<ids.Count;i++)
			{
				string num=this.dbConn.gettext(string.Format("SELECT {0} FROM {1} WHERE {2}={3}", ktab.Nummer.ColumnName, ktab.TableName, ktab.KundenID.ColumnName, ids[i].ToString()));
				if(this.dbConn.gettext(string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2}", ebel.TableName, ebel.GeschaeftspartnerID.ColumnName, 
					ids[i].ToString())) != "0"
					|| !string.IsNullOrEmpty(num) 
					&& this.dbConn.gettext(string.Format("SELECT {0} FROM {1} WHERE {2}={4} OR {3}={4} LIMIT 1", buch.BuchungID.ColumnName, buch.TableName, buch.KontoSoll.ColumnName, buch.KontoHaben.ColumnName, num)) != null )
				{
					masterkand.Add(ids[i]);
					continue;
				}
			}

			// With several used customers the user picks one master; all candidates, including the
			// ones not picked, are then taken out of ids and stay unmerged.
			if(masterkand.Count>1)
			{
				mf=new KundenMasterfestlegenDlg(masterkand);
				if(mf.ShowDialog()==DialogResult.OK)
				{
					// The dialog must end with exactly one checked entry; zero or several cancel
					// the merge with a message.
					if(mf.lvMasters.CheckedItems.Count>1 || mf.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Wählen sie bitte einem Master-Datensatz aus."));
						return;
					}
					master=(int)mf.lvMasters.CheckedItems[0].Tag;
					foreach(int i in masterkand)
					{
						ids.Remove(i);
					}
				}
				else
					return;
			}

			// A single used customer becomes master without asking.
			if(masterkand.Count==1)
			{
				master=(int)masterkand[0];
				ids.Remove(master);
			}

			// If no customer is in use, the master is chosen from the whole group.
			if(masterkand.Count==0)
			{
				mf=new KundenMasterfestlegenDlg(ids);
				if(mf.ShowDialog()==DialogResult.OK)
				{
					if(mf.lvMasters.CheckedItems.Count>1 || mf.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Wählen sie bitte einem Master-Datensatz aus."));
						return;
					}
					master=(int)mf.lvMasters.CheckedItems[0].Tag;
					ids.Remove(master);
				}
				else
					return;
			}
			Showdialogs(ids, master);
		}
		private void LöscheEintrag(object sender, EventArgs e)
		{
			ArrayList ids=new ArrayList();
			ArrayList indexe=new ArrayList();

			CheckBox ch;
			// The database delete runs only after confirmation; the rows are removed from the list
			// first.
			if(MessageBox.Show(Sprachtools.Translate("Möchten sie die mit einem Häkchen markierten Einträge wirklich löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo)==DialogResult.Yes)
			{
				for(int i=0;i<lvDubletten.Items.Count;i++)
				{
					if(lvDubletten.Items[i].Tag!=null)
					{
						if(lvDubletten.GetEmbeddedControl(chPanel.Index,i) as CheckBox != null)
						{
							ch=(lvDubletten.GetEmbeddedControl(chPanel.Index, i) as CheckBox);
							if(ch.Checked)
							{
								ids.Add(lvDubletten.Items[i].Tag.ToString());
								indexe.Add(i);

							}
						}
					}

				}
				WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen..."));
				try
				{
					lvDubletten.RemoveAllControls();
					// Removes rows from the highest index down, so the indexes still to be removed
					// stay valid.
					for(int i=indexe.Count-1;i>=0;i=i-1)
					{
						lvDubletten.Items[(int)indexe[i]].Remove();
					}

					this.AddControls();
				}
				finally
				{
					WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
				}
				// Each collected id is deleted through the customer class only after the list has
				// been rebuilt.
				foreach(string s in ids)
				{
					new KundenModul.Kunden(Convert.ToInt32(s)).Delete();
				}
			}
		}
		private void CheckedZusammenFühren(object sender, EventArgs e)
		{
			ArrayList ids=new ArrayList();
			ArrayList indexe=new ArrayList();
			ArrayList masterkand=new ArrayList();
			int master=0;

			CheckBox ch;
			int index;
			ArrayList grenzen;

			KundenMasterfestlegenDlg mf;
			// Only rows with a checked check box are collected; locked rows can't be checked.
			for(index=0;index<lvDubletten.Items.Count;index++)
			{
				if(lvDubletten.Items[index].Tag!=null)
				{
					if(lvDubletten.GetEmbeddedControl(chPanel.Index,index) as CheckBox != null)
					{
						ch=(lvDubletten.GetEmbeddedControl(chPanel.Index, index) as CheckBox);
						if(ch.Checked)
						{
							ids.Add(lvDubletten.Items[index].Tag);
							indexe.Add(index);
						}
					}
				}

			}

			if(indexe.Count==0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es sind keine Einträge ausgewählt."));
				return;
			}

			// Every used customer in each group that has a checked row is a master candidate,
			// listed once; checked rows in different groups therefore share one master.
			foreach(int i in indexe)
			{
				grenzen=getIndexeInGroup(i);
				foreach(int a in grenzen)
				{
					if(lvDubletten.GetEmbeddedControl(chPanel.Index, a) as Panel != null)
					{
						if(!masterkand.Contains((int)lvDubletten.Items[a].Tag))
						{
							masterkand.Add(Convert.ToInt32(lvDubletten.Items[a].Tag));
						}
					}
				}
			}

			if(masterkand.Count>1)
			{
				mf=new KundenMasterfestlegenDlg(masterkand);
				if(mf.ShowDialog()==DialogResult.OK)
				{
					if(mf.lvMasters.CheckedItems.Count>1 || mf.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Wählen sie bitte einem Master-Datensatz aus."));
						return;
					}
					master=(int)mf.lvMasters.CheckedItems[0].Tag;
					ids.Remove(master);
				}
				else
					return;
			}

			// A single candidate becomes master without a dialog; as a locked row it is not among
			// the checked ids.
			if(masterkand.Count==1)
			{
				master=(int)masterkand[0];
			}

			// Without used customers the master is picked from the checked rows and taken out of
			// ids.
			if(masterkand.Count==0)
			{
				mf=new KundenMasterfestlegenDlg(ids);
				if(mf.ShowDialog()==DialogResult.OK)
				{
					if(mf.lvMasters.CheckedItems.Count>1 || mf.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Wählen sie bitte einem Master-Datensatz aus."));
						return;
					}
					master=(int)mf.lvMasters.CheckedItems[0].Tag;
					ids.Remove(master);
				}
				else
					return;
			}


			Showdialogs(ids, master);}

		private void btnbeenden_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Dispatches toolbar clicks; the three custom buttons call the same handlers as the
		/// context menu items.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button==buBeenden)
				this.Close();
			if(e.Button==buMergeGroup)
				GruppeZusammenFühren(this, new EventArgs());
			if(e.Button==buMergeSelected)
				CheckedZusammenFühren(this, new EventArgs());
			if(e.Button==buDel)
				LöscheEintrag(this, new EventArgs());
		}
	}
}
