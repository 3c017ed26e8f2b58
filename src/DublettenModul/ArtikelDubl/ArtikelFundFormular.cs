/*
 * Shows groups of duplicate articles in a details list view and lets the user merge them into a
 * master article or delete them. The constructor stores the groups and builds one column per
 * reflected property, and ListViewFüllen then writes a gray separator row around every group, one
 * row per article ID, and an embedded control per article row. AddControls puts a stock warning
 * panel on articles that have stock records and a checkbox on all others. The merge and delete
 * handlers read those controls and the row Tags, finding group limits only through the separator
 * rows whose Tag is null. Showdialogs runs the merge dialog, moves related records and document
 * files to the master, and can delete the other articles.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using GeschäftspartnerModul;
using ArtikelModul;
using System.Reflection;
using System.IO;
using Fenvito.Globalization;
using System.Data;
using Fenvito.Dal.Schema;

namespace DublettenModul.ArtikelDubl
{
	/// <summary>
	/// Zeigt gefundene Artikeldubletten an und erlaubt das Zusammenführen und Löschen.
	/// </summary>
	public class ArtikelFundFormular : FenvitoFormular
	{
		private DublettenModul.Base.ListviewControl lvDubletten;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chSpace;
		private System.Windows.Forms.ColumnHeader chPanel;
		private System.Windows.Forms.ToolBarButton buMergeSelected;
		private System.Windows.Forms.ToolBarButton buMergeGroup;
		private System.Windows.Forms.ToolBarButton buDel;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contmenu;
		private System.Windows.Forms.MenuItem gruppezusammen;
		private System.Windows.Forms.MenuItem löschen;
		private System.Windows.Forms.MenuItem checkedzusammen;
		/// <summary>
		/// Groups handed to the constructor; each element is cast to Basis.dublette and read for
		/// its id and its Dubletten IDs.
		/// </summary>
		private ArrayList dubletten;
		/// <summary>
		/// Reflected properties, one column each after the two fixed columns chSpace and chPanel,
		/// so lviFüllen writes property i into sub-item i+2.
		/// </summary>
		private ArrayList props;
		public delegate void eh(int aktuell, int gesamt);

		private LagereinzelobjekteTable leo = Tables.Lagereinzelobjekte;
		private ArtikeldokumenteTable adoc = Tables.Artikeldokumente;
		private RabatteTable arab = Tables.Rabatte;
		private VariantenTable avar = Tables.Varianten;
		private ArtikeloptionTable aopt = Tables.Artikeloption;
		private LieferantenartikelstammTable alas = Tables.Lieferantenartikelstamm;

		/// <summary>
		/// ListViewFüllen raises this once per group with a 1-based index and the group count, so a
		/// subscriber must be attached before that call.
		/// </summary>
		public event eh objErstellt;
#region Konstruktion
		public ArtikelFundFormular(ArrayList dubletten): base(CallaTia.LizenzTyp.Null, "00")
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			
			// Without a current user the constructor stops here, leaving dbConn, dubletten, the
			// context menu and the property columns unset.
			if (Benutzerverwaltung.User.Current == null)
				return;
			
			buOK.Visible = false;
			buAbbrechen.Visible = false;
			buErweitern.Visible = false;

			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.dubletten = dubletten;


			
			contmenu = new ContextMenu();
			contmenu.MenuItems.Add(checkedzusammen =new MenuItem(Sprachtools.Translate("Ausgewählte Einträge zusammenführen"),new EventHandler(CheckedZusammenFühren)));
			contmenu.MenuItems.Add(gruppezusammen = new MenuItem(Sprachtools.Translate("Gruppe zusammenführen"),new EventHandler(GruppeZusammenFühren)));
			contmenu.MenuItems.Add(löschen = new MenuItem(Sprachtools.Translate("Ausgewählte Einträge löschen"),new EventHandler(LöscheEintrag)));

			this.ContextMenu = contmenu;
			lvDubletten.ContextMenu = contmenu;

			// The returned order fixes the column order that lviFüllen relies on.
			props = DublettenModul.Base.Basis.getProperties(typeof(ArtikelModul.Artikel),typeof(string),typeof(int));			
			foreach(PropertyInfo p in props)
			{
				lvDubletten.Columns.Add( p.Name, 200, HorizontalAlignment.Left );
			}
			// These four columns land at indexes props.Count+2 to props.Count+5, matching the
			// writes in lviFüllen.
			lvDubletten.Columns.Add("Hersteller", 200, HorizontalAlignment.Left);
			lvDubletten.Columns.Add("Lieferant", 200, HorizontalAlignment.Left);
			lvDubletten.Columns.Add("Matchcode", 200, HorizontalAlignment.Left );
			lvDubletten.Columns.Add("Erstellt", 200, HorizontalAlignment.Left );

			// InitializeComponent appended the three buttons after the inherited ones; removing
			// and reinserting them moves them to toolbar positions 0 to 2.
			toolBar.Buttons.Remove(buMergeGroup);
			toolBar.Buttons.Remove(buMergeSelected);
			toolBar.Buttons.Remove(buDel);


			toolBar.Buttons.Insert(0,buMergeGroup);
			toolBar.Buttons.Insert(1,buMergeSelected);
			toolBar.Buttons.Insert(2,buDel);
		}
#endregion
	
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArtikelFundFormular));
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
			this.lvDubletten.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lvDubletten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chSpace,
																						  this.chPanel});
			this.lvDubletten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvDubletten.FullRowSelect = true;
			this.lvDubletten.GridLines = true;
			this.lvDubletten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvDubletten.HideSelection = false;
			this.lvDubletten.Location = new System.Drawing.Point(0, 48);
			this.lvDubletten.MultiSelect = false;
			this.lvDubletten.Name = "lvDubletten";
			this.lvDubletten.Size = new System.Drawing.Size(984, 496);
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
			this.buMergeGroup.ToolTipText = "Gruppe zusammenführen ";
			// 
			// buDel
			// 
			this.buDel.ImageIndex = 6;
			this.buDel.Text = "Löschen";
			this.buDel.ToolTipText = "Ausgewählte Einträge löschen";
			// 
			// ArtikelFundFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 548);
			this.Controls.Add(this.lvDubletten);
			this.Name = "ArtikelFundFormular";
			this.Text = "Gefundene Artikeldublikake";
			this.Controls.SetChildIndex(this.lvDubletten, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.ResumeLayout(false);

		}
		#endregion
	
		
		#region Public Members
		/// <summary>
		/// For two groups, master 10 with duplicates 11 and 12, then master 20 with 21, the rows
		/// become separator, 10, 11, 12, separator, 20, 21, separator. The closing separator lets
		/// the group lookups find the end of the last group.
		/// </summary>
		public void ListViewFüllen()
		{
			for(int i = 0;i<dubletten.Count;i++)
			{
				objErstellt(i+1, dubletten.Count);
				lvDubletten.Items.Add(this.lviFüllen(null));
				lvDubletten.Items.Add(this.lviFüllen(((DublettenModul.Base.Basis.dublette)dubletten[i]).id));
				foreach(int k in ((DublettenModul.Base.Basis.dublette)dubletten[i]).Dubletten)
				{
					lvDubletten.Items.Add(this.lviFüllen(k));
				}
			}
			lvDubletten.Items.Add(this.lviFüllen(null));
			// The finally block closes the progress dialog even if one of the stock queries in
			// AddControls throws.
			ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Daten werden übernommen..."));
			try
			{				
				this.AddControls();
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}
			
		}
		#endregion
		
		#region Private Members
		/// <summary>
		/// Befüllt die Listviewitems.
		/// </summary>
		/// <param name="id">ID des Artikels.</param>
		/// <returns>Gefülltes Listviewitem.</returns>
		private ListViewItem lviFüllen(object id)
		{
			// Sizing the array to the column count creates every sub-item up front, so the indexed
			// writes below never go out of range.
			ListViewItem lvi = new ListViewItem(new String[lvDubletten.Columns.Count]);

			if (id != null)
			{
				ArtikelModul.BasisArtikel art = new BasisArtikel(Benutzerverwaltung.User.Current,(int)id);

				for(int i = 0;i<props.Count;i++)
				{
					// Property values come from the article's default variant, not from the
					// article object.
					lvi.SubItems[i+2].Text = System.Convert.ToString(((PropertyInfo)props[i]).GetValue(art.DefaultVariante,null));
				}
				if(art.Hersteller != null)
					lvi.SubItems[props.Count+2].Text = ((GeschäftspartnerModul.Geschäftspartner)art.Hersteller).FirmBez1;
				if(art.Lieferant != null)
					lvi.SubItems[props.Count+3].Text = ((GeschäftspartnerModul.Geschäftspartner)art.Lieferant).FirmBez1;
			
				lvi.SubItems[props.Count+4].Text = art.Matchcode;
				if(art.ErstellungsDatum != null)
				{
					lvi.SubItems[props.Count+5].Text = art.ErstellungsDatum.ToString();
				}

				// The article ID in Tag is what the handlers read and delete by; a null Tag marks
				// a separator.
				lvi.Tag = art.ID;
			}
			else
			{
				lvi.BackColor = Color.Gray;
				lvi.Tag = null;
			}

			return lvi;
		}

		/// <summary>
		/// Zeigt die notwendigen Zusammenführungsdialoge an.
		/// </summary>
		/// <param name="erg">IDs der Artikeldubletten.</param>
		/// <param name="master">ID des Masterartikels.</param>
		private void Showdialogs(ArrayList erg,int master)
		{

			ArtikelzusammenführungDlg azud = new ArtikelzusammenführungDlg(erg, master);
			if(azud.ShowDialog()==DialogResult.OK)
			{

				// For each duplicate, document rows are repointed to the master in their own
				// transaction. Then every file in the duplicate's folder is copied into the
				// master's folder, overwriting same-named files, and the duplicate folder is
				// deleted.
				if(azud.Docs)
				{
					foreach(BasisArtikel art in azud.ArtikelDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update "+adoc.TableName+" set "+adoc.DokumentenID.ColumnName+"="+azud.MasterArtikel.ID+", "+this.adoc.aZielVerzeichnis.ColumnName+"="+azud.MasterArtikel.ID+" where "+adoc.DokumentenID.ColumnName+"="+art.ID);
						dbConn.Commit();
						string artpath = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(Benutzerverwaltung.User.Current).Artikel;
						// Ensures a trailing backslash so appending an ID yields a subfolder path.
						if(artpath.Substring(artpath.Length-1,1) != @"\")
							artpath+=@"\";
						string[] files = new string[0];
						if(Directory.Exists(artpath+art.ID))
						{
							files = Directory.GetFiles(artpath+art.ID);
							if(!Directory.Exists(artpath+azud.MasterArtikel.ID))
								Directory.CreateDirectory(artpath+azud.MasterArtikel.ID);

							for(int i = 0; i<files.Length;i++)
							{
								// The last backslash-separated segment is the file name, reused
								// under the master's folder.
								string[] split = files[i].Split(@"\".ToCharArray());
								File.Copy(files[i],artpath+azud.MasterArtikel.ID+@"\"+split[split.Length-1],true);
							}
							Directory.Delete(artpath+art.ID,true);

						}
					}
				}
				if(azud.LieferantenPreise)
				{
					foreach(BasisArtikel art in azud.ArtikelDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update "+this.arab.TableName+" set "+arab.VariantenID.ColumnName+"="+azud.MasterArtikel.ID+" where "+arab.VariantenID.ColumnName+"="+art.ID);
						dbConn.Commit();
					}
			
				}
				if(azud.Katalogartikel)
				{
					foreach(BasisArtikel art in azud.ArtikelDubletten)
					{
						dbConn.BeginTransaction();
						dbConn.nonquery("update "+this.alas.TableName+" set "+alas.VariantenID.ColumnName+"="+azud.MasterArtikel.ID+" where "+alas.VariantenID.ColumnName+"="+art.ID);
						dbConn.Commit();
					}			
				}
				if(azud.Optionen)
				{
					
					// New positions continue after the master's highest option position; with
					// master options at 1 to 3, moved options get 4, 5 and so on. Each update
					// moves one row per counted option, and a moved row no longer matches the
					// duplicate's ID, so the next update takes another row.
					int maxpos = System.Convert.ToInt32(dbConn.gettext("select max("+aopt.Position.ColumnName+") from "+aopt.TableName+" where "+aopt.BasisartikelID.ColumnName+" = "+azud.MasterArtikel.ID))+1;
					foreach(BasisArtikel art in azud.ArtikelDubletten)
					{				
						for(int i = 0; i<art.Optionen.Count;i++)
						{
							dbConn.BeginTransaction();
							dbConn.nonquery("update "+this.aopt.TableName+" set "+aopt.BasisartikelID.ColumnName+" = "+azud.MasterArtikel.ID+", "+aopt.Position.ColumnName+" = "+maxpos.ToString()+" where "+aopt.BasisartikelID.ColumnName+" = "+art.ID.ToString()+" limit 1");
							dbConn.Commit();
							maxpos++;
						}
					}
				}
				// The master is saved inside edit mode after the dependent records have been
				// moved.
				azud.MasterArtikel.QueryEditmode();
				azud.MasterArtikel.Save();
				azud.MasterArtikel.LeaveEditmode();
				
				
				if(azud.DublettenLöschen)
				{
					// Embedded controls are removed first because they are tied to row indexes
					// that change as rows are removed; AddControls rebuilds them afterwards.
					this.lvDubletten.RemoveAllControls();
					foreach(ArtikelModul.BasisArtikel art in azud.ArtikelDubletten)
					{
						// The master is never removed from the list or deleted.
						if(art.ID!=master)
						{
							// Walking backwards keeps the remaining indexes valid while rows are
							// removed.
							for(int i = this.lvDubletten.Items.Count-1; i>=0;i--)
							{
								if(lvDubletten.Items[i].Tag!=null)
								{
									if((int)lvDubletten.Items[i].Tag==art.ID)
									{
										lvDubletten.Items[i].Remove();
									}
								}
								
							}
							art.Delete();
						}
					}

					AddControls();															  
				}
				// After a confirmed merge every checkbox is cleared, whether or not duplicates
				// were deleted.
				for(int i = 0; i < this.lvDubletten.Items.Count;i++)
				{
					if(this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) is CheckBox)
					{
						CheckBox c = this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) as CheckBox;
						c.Checked = false;
					}
				}
			}
			
		}
		/// <summary>
		/// Walks up from index to the nearest separator, then down to the next one, and returns the
		/// row indexes in between. With separator, A, B, C, separator at rows 0 to 4 and index 2,
		/// start is 1 and ende is 3, giving 1, 2, 3. If no later separator is found, ende stays 0
		/// and the list is empty.
		/// </summary>
		private ArrayList getIndexeInGroup(int index)
		{
			ArrayList index1 = new ArrayList();
			int start = 0;
			int ende = 0;
			for(int i = index; i>=0;i--)
			{
				if(this.lvDubletten.Items[i].Tag==null)
				{
					start = i+1;
					break;
				}
			}
			for(int i = start; i<this.lvDubletten.Items.Count;i++)
			{
				if(this.lvDubletten.Items[i].Tag==null)
				{
					ende = i-1;
					break;
				}
			}
			for(int i = start;i<=ende;i++)
			{
				index1.Add(i);
			}
			return index1;
		}
		/// <summary>
		/// Same group boundaries as getIndexeInGroup, but it returns the article IDs from the row
		/// Tags instead of row indexes.
		/// </summary>
		private ArrayList getIDsInGroup(int index)
		{
			ArrayList id = new ArrayList();
			int start = 0;
			int ende = 0;
			for(int i = index; i>=0;i--)
			{
				if(this.lvDubletten.Items[i].Tag==null)
				{
					start = i+1;
					break;
				}
			}
			for(int i = start; i<this.lvDubletten.Items.Count;i++)
			{
				if(this.lvDubletten.Items[i].Tag==null)
				{
					ende = i-1;
					break;
				}
			}
			for(int i = start;i<=ende;i++)
			{
				id.Add((int)this.lvDubletten.Items[i].Tag);
			}
			return id;
		}
		#endregion

		#region Events
		/// <summary>
		/// For each article row, a count of stock object rows whose variant ID equals the row's
		/// article ID decides the control. A nonzero count gives a panel with the first image and a
		/// tooltip saying the article is still in stock, so that row cannot be checked for deletion
		/// or selected merging.
		/// </summary>
		private void AddControls()
		{
			for(int i = 0; i<this.lvDubletten.Items.Count;i++)
			{
				if(this.lvDubletten.Items[i].Tag!=null)
				{
					if(dbConn.gettext("select count(*) from "+leo.TableName+" where "+leo.TableName+"."+leo.VariantenID.ColumnName+"="+this.lvDubletten.Items[i].Tag.ToString())!="0")
					{
						Panel p = new Panel();
						p.BackgroundImage = this.imageList1.Images[0];
						p.Size = new Size (16,16);
						p.TabIndex = 1006;
						toolTip.SetToolTip(p,Sprachtools.Translate("Dieser Artikel kann nicht gelöscht werden weil er noch im Lager vorhanden ist."));

						this.lvDubletten.AddEmbeddedControl(p,chPanel.Index,i);
					}
					else
					{
						CheckBox c = new CheckBox();
						c.Text = Sprachtools.Translate("");
						this.lvDubletten.AddEmbeddedControl(c,chPanel.Index,i);
					}
				}
			}
		}
		/// <summary>
		/// Merges the whole group of the selected row; the selected row must be an article row, not
		/// a separator.
		/// </summary>
		void GruppeZusammenFühren(object sender, System.EventArgs e)
		{
			if(lvDubletten.SelectedItems.Count == 0 || this.lvDubletten.SelectedItems[0].Tag==null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen einen Eintrag in der Gruppe die zusammen geführt werden soll auswählen/ anklicken."));
				return;
			}
			ArrayList index = getIDsInGroup(this.lvDubletten.SelectedItems[0].Index);
			ArrayList with = new ArrayList();
			int master = 0;
			// Collects the group's articles that have stock records.
			for(int i = 0; i<index.Count;i++)
			{
				if(dbConn.gettext("select count(*) from "+leo.TableName+" where "+leo.TableName+"."+leo.VariantenID.ColumnName+"="+index[i].ToString())!="0")
				{
					with.Add(index[i]);
				}
			}
			// With several stocked articles the user picks the master among them, and all stocked
			// IDs leave the merge list, so only articles without stock are merged in.
			if(with.Count>1)
			{
				ArtikelMasterfestlegenDlg amd = new ArtikelMasterfestlegenDlg(with);
				if(amd.ShowDialog()==DialogResult.OK)
				{
					// Exactly one checked entry is accepted as master; zero or several cancel the
					// merge.
					if(amd.lvMasters.CheckedItems.Count>1 || amd.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					master = (int)amd.lvMasters.CheckedItems[0].Tag;
					foreach(int i in with)
					{
						index.Remove(i);
					}
				}
				else
					return;
			}
			else if(with.Count == 1)
			{
				// A single stocked article becomes master without asking.
				master = (int)with[0];
				index.Remove(master);
			}
			else if(with.Count == 0)
			{
				// With no stocked article the user picks the master from the whole group.
				ArtikelMasterfestlegenDlg amd = new ArtikelMasterfestlegenDlg(index);
				if(amd.ShowDialog()==DialogResult.OK)
				{
					if(amd.lvMasters.CheckedItems.Count>1 || amd.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					master = (int)amd.lvMasters.CheckedItems[0].Tag;					
					index.Remove(master);
				}
				else
					return;
			}
			Showdialogs(index,master);


		}

		/// <summary>
		/// Deletes articles whose checkbox is checked; panel rows and separators are skipped.
		/// </summary>
		void LöscheEintrag(object sender, System.EventArgs e)
		{
			ArrayList arr = new ArrayList();
			ArrayList indx = new ArrayList();

			if(MessageBox.Show(Sprachtools.Translate("Wollen Sie die mit einem Häkchen markierten Einträge wirklich löschen?"),Sprachtools.Translate("Löschen"),MessageBoxButtons.YesNo)== DialogResult.Yes)
			{
				for(int i = 0; i<this.lvDubletten.Items.Count;i++)
				{
					if(this.lvDubletten.Items[i].Tag!=null)
					{
						if(this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) is CheckBox)
						{
							CheckBox c = this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) as CheckBox;
							if(c.Checked)
							{
								arr.Add(this.lvDubletten.Items[i].Tag.ToString());
								indx.Add(i);
							}
						}
					}
				}
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen..."));
				try
				{
					lvDubletten.RemoveAllControls();
					// Rows are removed back to front so the stored indexes still point at the
					// right rows.
					for(int i=indx.Count-1;i>=0;i--)
					{
						lvDubletten.Items[(int)indx[i]].Remove();
					}
					AddControls();

				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
				}
				// Database deletion runs after the list has been updated and the progress dialog
				// closed.
				foreach(string s in arr)
				{
					new BasisArtikel(Benutzerverwaltung.User.Current, Convert.ToInt32(s)).Delete();
				}

			}
		}
		/// <summary>
		/// Merges the checked articles. Only checkbox rows can be checked, so none of them has
		/// stock.
		/// </summary>
		void CheckedZusammenFühren(object sender, System.EventArgs e)
		{
			ArrayList with = new ArrayList();
			ArrayList ind = new ArrayList();
			ArrayList ids = new ArrayList();
			int master=0;
			for(int i = 0; i<this.lvDubletten.Items.Count;i++)
			{
				if(this.lvDubletten.Items[i].Tag!=null)
				{
					if(this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) is CheckBox)
					{
						CheckBox c = this.lvDubletten.GetEmbeddedControl(chPanel.Index,i) as CheckBox;
						if(c.Checked)
						{
							with.Add(this.lvDubletten.Items[i].Tag);
							ind.Add(i);
						}
					}
				}
			}
			if(ind.Count==0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Keine Einträge ausgewählt"));
				return;
			}
			// For every checked row, its whole group is scanned and the distinct IDs of stocked
			// rows are collected as master candidates.
			foreach(int i in ind)
			{
				ArrayList zeilen = getIndexeInGroup(i);
				foreach(int j in zeilen)
				{
					if(this.lvDubletten.GetEmbeddedControl(chPanel.Index,j) is Panel && !ids.Contains((int)this.lvDubletten.Items[j].Tag))
						ids.Add(Convert.ToInt32(this.lvDubletten.Items[j].Tag));
				}
			}
			// Several stocked candidates: the user picks the master among them.
			if(ids.Count>1)
			{
				ArtikelMasterfestlegenDlg amd = new ArtikelMasterfestlegenDlg(ids);
				if(amd.ShowDialog()==DialogResult.OK)
				{
					if(amd.lvMasters.CheckedItems.Count>1 || amd.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					master = (int)amd.lvMasters.CheckedItems[0].Tag;
					with.Remove(master);
				}
				else
					return;
			}
			// One stocked candidate becomes master, and the checked articles are merged into it.
			if(ids.Count==1)
			{
				master = (int)ids[0];
			}
			// No stocked candidate: the user picks the master from the checked articles.
			if(ids.Count==0)
			{
				ArtikelMasterfestlegenDlg amd = new ArtikelMasterfestlegenDlg(with);
				if(amd.ShowDialog()==DialogResult.OK)
				{
					if(amd.lvMasters.CheckedItems.Count>1 || amd.lvMasters.CheckedItems.Count==0)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte Einen Datensatz wählen der Master ist."));
						return;
					}
					master = (int)amd.lvMasters.CheckedItems[0].Tag;
					with.Remove(master);
				}
				else
					return;
			}
			

			this.Showdialogs(with,master);
			with.Clear();
			ids.Clear();
			master = 0;
		}
		#endregion

		/// <summary>
		/// Routes toolbar clicks to the same handlers as the context menu; the close button closes
		/// the form.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button==buBeenden)
			{
				Close();
				return;
			}
			if(e.Button==buMergeGroup)
			{
				this.GruppeZusammenFühren(this,new EventArgs());
				return;
			}
			if(e.Button==buMergeSelected)
			{
				this.CheckedZusammenFühren(this,new EventArgs());
				return;
			}
			if(e.Button==buDel)
			{
				this.LöscheEintrag(this,new EventArgs());
				return;
			}
		}
	}
}
