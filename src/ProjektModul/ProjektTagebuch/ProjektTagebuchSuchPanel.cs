/*
 * Shows the entries of one project diary in a list and narrows them by a date range, a text search
 * over one or all columns, and an entry type. ListViewAktualisieren stores the diary, the user
 * names and the type names, then runs SucheBeginnenBeiAutoSuche, which date changes and type
 * choices also rerun. That method rebuilds the rows from the full diary, applies the date bounds
 * while filling, removes rows by text and by type, and shows the remaining count. The shared typ
 * field carries the chosen type from its combo handler to both filter methods. Listeners learn
 * through selektierteSucheErfolgt whether a filtered search ran.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using WindowsControlLibrary;
using Benutzerverwaltung;

namespace ProjektModul.ProjektTagebuch
{
	public class ProjektTagebuchSuchPanel :SuchPanel
	{

		/// <summary>
		/// Backing delegate for the selektierteSucheErfolgt event; it is invoked directly after
		/// each search pass.
		/// </summary>
		private EventHandler<SimpleContentEventArgs> selektierteSucheErfolgtHandler;
		private GroupBox fgbEinträge;
		private GroupBox fgbSuche;
		private FenvitoListView lvTagebuchEinträge;
		private ColumnHeader chTagebuchEintragID;
		private ColumnHeader chTagebuchEintragTyp;
		private ColumnHeader chBearbeiter;
		private ColumnHeader chName;
		private ColumnHeader chDate;
		private FenvitoLabel laSuchbegriffe;
		public FenvitoTextBox tbSuche;
		private ComboBox cobSuchOptionen;
		private ColumnHeader chTime;
		private FenvitoLabel laDatensatzAnzeige;
		private FenvitoButton zbErweitern;
		// referenzen
		private ProjektTagebuch projektTagebuchRef;
		/// <summary>
		/// Maps user IDs to display names for the Bearbeiter column; an ID that is not in the table
		/// shows a fixed placeholder text.
		/// </summary>
		private Hashtable userNamesRef;

		private FenvitoLabel zlbBis;
		private FenvitoLabel zlbVon;
		public FenvitoDatePicker zdtpBis;
		public FenvitoDatePicker zdtpVon;
		private FenvitoLabel lbEintragTyp;
		public ComboBox cobSuchPanelEintragTyp;
		/// <summary>
		/// Maps type IDs to type names for the Typ column; the type filter compares these names
		/// with the text chosen in cobSuchPanelEintragTyp, so both must use the same spelling.
		/// </summary>
		private Hashtable typenListeRef;


		public ProjektTagebuchSuchPanel()
		{
			InitializeComponent();

			// Without a logged-in user, Init is skipped, so there are no columns, no search
			// options and no database access.
			if (Benutzerverwaltung.User.Current == null)
				return;

			// Init already calls InitSuchOptionen; this second call clears and refills both combo
			// boxes first, so their items are not doubled.
			Init();
			InitSuchOptionen();
		}


		// hier die Methoden
		private void SetDatensatzAnzeige(int anzahl)
		{
			laDatensatzAnzeige.Text = "Datensätze: " + anzahl;
		}
		/// <summary>
		/// Keeps the data for later re-filtering and runs the search at once.
		/// </summary>
		public void ListViewAktualisieren(ProjektTagebuch projektTagebuch, System.Collections.Hashtable userNames,System.Collections.Hashtable typenListe)
		{
			// All three are kept so that later date, text or type changes can refill the list
			// without the caller.
			projektTagebuchRef = projektTagebuch;
			userNamesRef = userNames;
			typenListeRef = typenListe;
			SucheBeginnenBeiAutoSuche();
		}

		private void ListViewFuellen()
		{
			lvTagebuchEinträge.Items.Clear();

			try
			{
				lvTagebuchEinträge.BeginUpdate();
				ListViewItem item;
				// i counts every diary entry, including those skipped by the date bounds, so the
				// Nummer column is the position in the full diary: with five entries and the
				// second outside the range, the rows read 1, 3, 4, 5.
				int i=0;
				// Rebuilt from the full diary on every search, because the text and type filters
				// remove rows.
				foreach (ProjektTagebuchEintrag eintrag in projektTagebuchRef.TagebuchEinträge)
				{  i=i+1;
					// A null FenvitoValue means no bound is set. Only the date part of the entry is
					// compared.
					if (!(zdtpVon.FenvitoValue == null))
					{	if(eintrag.DateEintrag.Date.Date < zdtpVon.Value.Date) continue;}

					// The upper bound compares against the picker's full Value, so an entry on the
					// Bis day itself is kept, since its midnight date never exceeds the picker
					// value for that day.
					if (!(zdtpBis.FenvitoValue == null))
					{ if(eintrag.DateEintrag.Date.Date > zdtpBis.Value) continue; }

					// One empty sub-item per column, so every column Index below is valid.
					item = new ListViewItem(new string[lvTagebuchEinträge.Columns.Count]);

					item.SubItems[chTagebuchEintragID.Index].Text = i.ToString();
					item.SubItems[chName.Index].Text = eintrag.Name;
					// A null table or an unknown user ID falls back to the placeholder.
					if(userNamesRef != null && userNamesRef.ContainsKey(eintrag.UserID))
					{
						item.SubItems[chBearbeiter.Index].Text = (string)userNamesRef[eintrag.UserID];
					}
					else
					{
						item.SubItems[chBearbeiter.Index].Text = "unbekannter Bearbeiter";
					}

					if(typenListeRef != null && typenListeRef.ContainsKey(eintrag.TagebuchEintragTypID))
					{
						item.SubItems[chTagebuchEintragTyp.Index].Text = (string)typenListeRef[eintrag.TagebuchEintragTypID];
					}
					else
					{
						item.SubItems[chTagebuchEintragTyp.Index].Text = "EintragTyp nicht gefunden";
					}
					
					item.SubItems[chDate.Index].Text = eintrag.DateEintrag.Date.ToShortDateString();
					item.SubItems[chTime.Index].Text = eintrag.DateEintrag.Date.ToShortTimeString();
					// The row keeps the entry ID, not the shown number.
					item.Tag = eintrag.ProjektTagebuchEintragID;

					lvTagebuchEinträge.Items.Add(item);
				}
			}
			finally
			{
				lvTagebuchEinträge.EndUpdate();
			}
		}

		/// <summary>
		/// Removes rows that don't match. A column index of -1 searches every sub-item,
		/// case-insensitively.
		/// </summary>
		private void ListViewItemSuche(int spaltenIndex, string suchBegriff)
		{
			UnselectAll();
			try
			{
				lvTagebuchEinträge.BeginUpdate();
				if(spaltenIndex == -1)
				{
					// found is reset after each item, so one match in any sub-item keeps that row:
					// searching "mai" keeps a row whose Bearbeiter is "Maier".
					bool found = false;
					foreach(ListViewItem item in lvTagebuchEinträge.Items)
					{
						foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
						{
							if (subItem.Text.ToLower().Contains(suchBegriff.ToLower()))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							item.Remove();
						}
						found = false;
					}
				}
				else
				{
					// The single-column branch keeps a row only when that column contains the term
					// as a substring, ignoring case.
					foreach (ListViewItem item in lvTagebuchEinträge.Items)
					{
						if (!item.SubItems[spaltenIndex].Text.ToLower().Contains(suchBegriff.ToLower()))
						{
							item.Remove();
						}
					}
				}
				// Index 3 is the "Typ" column only while the AddRange order in InitListView stays
				// the same.
				if(typ != ""){
					// Because this check runs in every call, a set type also trims rows during the
					// text pass, and here it needs an exact, case-insensitive match rather than a
					// substring.
					foreach(ListViewItem item in lvTagebuchEinträge.Items){
						if (!(item.SubItems[3].Text.ToLower().Equals(typ.ToLower())))
						{
							item.Remove();
						}
					}
				}
			}
			finally
			{
				lvTagebuchEinträge.EndUpdate();
				// Raised in finally, so listeners hear of a completed search even if filtering
				// throws.
				selektierteSucheErfolgtHandler(this, new SimpleContentEventArgs(true));
			}
		}

		private void UnselectAll()
		{
			foreach(ListViewItem item in lvTagebuchEinträge.SelectedItems)
			{
				item.Focused = false;
				item.Selected = false;
			}
		}
		/// <summary>
		/// Turns the column-choice text back into a column index; any text without a matching
		/// column Tag, such as an empty selection, also gives -1 and so an all-fields search.
		/// </summary>
		private int GetColumnHeaderIndexByString(string text)
		{
			if (lvTagebuchEinträge == null)
				return -1;

			// "Alle Felder" selects the all-columns search.
			if (text == "Alle Felder")
				return -1;

			foreach (ColumnHeader column in lvTagebuchEinträge.Columns)
			{
				// Matches on the Tag. Tag and Text are set to the same text in InitListView.
				if ((string)column.Tag == text)
				{
					return column.Index;
				}
			}
			return -1;
		}
		/// <summary>
		/// Called only from Init, so without a logged-in user, typing or changing the column choice
		/// is not passed to the base class.
		/// </summary>
		private void RegisterHandler()
		{
			tbSuche.ContentChanged += new EventHandler(tbSuche_ContentChanged);
			cobSuchOptionen.SelectedIndexChanged += new EventHandler(cobSuchOptionen_SelectedIndexChanged);
		}
		/// <summary>
		/// Does nothing until ListViewAktualisieren has supplied all three references.
		/// </summary>
		public override void  SucheBeginnenBeiAutoSuche()
		{
			if (projektTagebuchRef == null || typenListeRef == null || userNamesRef == null)
				return;

			// Filling comes first because the filters only remove rows; each run starts again from
			// every entry inside the date bounds.
			ListViewFuellen();

			string spalte = cobSuchOptionen.Text;
			string suchText = tbSuche.Text;
			// With no search text, listeners are told that no filtered search happened.
			if (suchText == "")
				selektierteSucheErfolgtHandler(this, new SimpleContentEventArgs(false));
			else
			{
				// A -1 index from the lookup makes this an all-fields search; focus then returns
				// to the text box.
				ListViewItemSuche(GetColumnHeaderIndexByString(spalte), suchText);
				tbSuche.Focus();
			}

			// The type filter runs after the text filter, so both restrict the same rows.
			if(typ !=""){
				// If no text was entered, listeners first get false above and then true from this
				// pass. The Typ column is matched by substring here and again exactly inside
				// ListViewItemSuche.
				ListViewItemSuche(GetColumnHeaderIndexByString("Typ"), typ);
			}

			// The count reflects the rows left after all filters.
			SetDatensatzAnzeige(lvTagebuchEinträge.Items.Count);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			base.ProcessDialogKey(keyData);

			// Always reports the key as unhandled, whatever the base class returns.
			return false;
		}
		/// <summary>
		/// Toggles focus between the list and the search box; when moving into a non-empty list,
		/// its first row is focused and selected.
		/// </summary>
		public override void Listenwechsel()
		{
			if (lvTagebuchEinträge.Focused)
			{
				tbSuche.Focus();
			}
			else
			{
				lvTagebuchEinträge.Focus();
				if (lvTagebuchEinträge.Items.Count > 0)
				{
					lvTagebuchEinträge.Items[0].Focused = true;
					lvTagebuchEinträge.Items[0].Selected = true;
				}
			}
		}
		public override void SuchfeldFokussieren()
		{
			tbSuche.Select();
			tbSuche.Focus();
		}
		/// <summary>
		/// The button caption doubles as the toggle state; each call switches it between the two
		/// captions, and only the switch to "Verringern" touches the type list.
		/// </summary>
		public void SwitchErweitert()
		{
		  if (zbErweitern.Text == "Erweitern")
		   {
			   zbErweitern.Text = "Verringern";
			   //Setze Item in comboBox auf "Alle Typen" Vorsichtsmaßnahme das Abstürzen vorgebeugt wird, falls end!=-1
			   cobSuchPanelEintragTyp.SelectedItem ="Alle Typen";
			   IList liste = null;
			   // dbConn is assigned in InitSuchOptionen, which runs only when a user was logged in
			   // at construction.
			   liste = dbConn.getSingleColumn("Select aTyp from ProjektTagebuchEintragTyp order by ProjektTagebuchEintragTypID");
			   // Reloads only if the database holds more types than the combo, which has one extra
			   // entry for "Alle Typen".
			   if(liste.Count > cobSuchPanelEintragTyp.Items.Count -1)
			   {
			   // Example: the combo holds "Alle Typen" plus four types (five items); if the query
			   // returns five types, 5 > 4 and the list is rebuilt. If it returns the same number
			   // or fewer, the old items stay.
			   cobSuchPanelEintragTyp.Items.Clear();
			   cobSuchPanelEintragTyp.Items.Add("Alle Typen");
			   cobSuchPanelEintragTyp.SelectedItem ="Alle Typen";
			   
			   for (int i = 0;i < liste.Count ;i++)
				   {
					   	cobSuchPanelEintragTyp.Items.Add(liste[i]);
				   }

			   }
			   

		   }
			else
		   {
			   zbErweitern.Text = "Erweitern";
		   }
		}
		/// <summary>
		/// Hands the base class the list it works on; it is the same control that TagebuchListView
		/// returns.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get{return lvTagebuchEinträge;}
		}
		// die Events
		private void tbSuche_ContentChanged(object sender, EventArgs e)
		{
			// Text changes go to the base class's input handling rather than starting a search
			// here.
			base.OnBenutzereingabe(sender, e);
		}
		private void cobSuchOptionen_SelectedIndexChanged(object sender, EventArgs e)
		{
			base.OnBenutzereingabe(sender, e);
		}
		
		// der Unterdesign
		// die Initialisierung
		private void Init()
		{
			// base class options
			InitBaseClassOptions();

			// list view init
			InitListView();
			InitSuchOptionen();

			// The first fill of the combo boxes in Init happens before these handlers exist; the
			// second InitSuchOptionen call from the constructor comes after them.
			RegisterHandler();
		}
		private void InitBaseClassOptions()
		{
			automatischeSuche = true;
			sucheBeimStart = false;
		}

		private void InitSuchOptionen()
		{
			if (cobSuchOptionen == null || lvTagebuchEinträge == null)
				return;

			// Items are the column texts, which equal the column Tags, so
			// GetColumnHeaderIndexByString can map a choice back; the list ends as Alle Felder,
			// Nummer, Betreff, Bearbeiter, Zeit, Datum.
			cobSuchOptionen.Items.Clear();
			cobSuchOptionen.Items.Add("Alle Felder");
			foreach (ColumnHeader column in lvTagebuchEinträge.Columns)
			{
				cobSuchOptionen.Items.Add(column.Text);
			}
			// The type is filtered by its own combo box, so it is not offered as a text-search
			// column.
			cobSuchOptionen.Items.Remove("Typ");
			// The preset is "Alle Felder".
			cobSuchOptionen.SelectedItem = cobSuchOptionen.Items[0];
			
			//Init Comboitems ProjektTagebuchEintragTypen---cobSuchPanelEintragTyp
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			
			// Übergibt ein Item im Comboboard an cobSuchPanelEintragTyp
			cobSuchPanelEintragTyp.Items.Clear();
			IList liste =null;
			// Types come in ID order behind "Alle Typen", so the type at position n of the query
			// sits at combo index n+1.
			liste = dbConn.getSingleColumn("Select aTyp from ProjektTagebuchEintragTyp order by ProjektTagebuchEintragTypID");
			// "Alle Typen" comes first; selecting it clears the type filter.
			cobSuchPanelEintragTyp.Items.Add("Alle Typen");
			for (int i = 0;i < liste.Count ;i++)
			{
				cobSuchPanelEintragTyp.Items.Add(liste[i]);	  
				
			}

		}

		/// <summary>
		/// Columns are created here rather than in InitializeComponent, so a panel built without a
		/// logged-in user has none.
		/// </summary>
		private void InitListView()
		{
			chTagebuchEintragID = new ColumnHeader();
			chTagebuchEintragID.Text = @"Nummer";
			chTagebuchEintragID.Tag = @"Nummer";
			chTagebuchEintragID.Width = 55;

			chTagebuchEintragTyp = new ColumnHeader();
			chTagebuchEintragTyp.Text = @"Typ";
			chTagebuchEintragTyp.Tag = @"Typ";
			chTagebuchEintragTyp.Width = 150;

			chName = new ColumnHeader();
			chName.Text = @"Betreff";
			chName.Tag = @"Betreff";
			chName.Width = 150;

			chDate = new ColumnHeader();
			chDate.Text = @"Datum";
			chDate.Tag = @"Datum";
			chDate.Width = 100;

			chTime = new ColumnHeader();
			chTime.Text = @"Zeit";
			chTime.Tag = @"Zeit";
			chTime.Width = 100;
			chBearbeiter = new ColumnHeader();
			chBearbeiter.Text = @"Bearbeiter";
			chBearbeiter.Tag = @"Bearbeiter";
			chBearbeiter.Width = 150;

			// This order sets each column's Index, and the fixed index 3 in ListViewItemSuche
			// depends on it.
			lvTagebuchEinträge.Columns.AddRange(new ColumnHeader[] { chTagebuchEintragID, chName, chBearbeiter, chTagebuchEintragTyp, chTime, chDate });
			lvTagebuchEinträge.FullRowSelect = true;
			lvTagebuchEinträge.GridLines = true;
			lvTagebuchEinträge.HideSelection = false;
			lvTagebuchEinträge.MultiSelect = false;

			// Sized after AddRange, so every column gets a type for sorting.
			FenvitoColumnTypes[] fenvitoColumnTypes = new FenvitoColumnTypes[lvTagebuchEinträge.Columns.Count];
			fenvitoColumnTypes[chTagebuchEintragID.Index] = FenvitoColumnTypes.Int;
			fenvitoColumnTypes[chName.Index] = FenvitoColumnTypes.String;
			fenvitoColumnTypes[chBearbeiter.Index] = FenvitoColumnTypes.String;
			fenvitoColumnTypes[chTagebuchEintragTyp.Index] = FenvitoColumnTypes.String;
			// Zeit and Datum both sort as dates.
			fenvitoColumnTypes[chTime.Index] = FenvitoColumnTypes.Date;
			fenvitoColumnTypes[chDate.Index] = FenvitoColumnTypes.Date;
			lvTagebuchEinträge.SetColumnTypes(fenvitoColumnTypes);
		}
		/// <summary>
		/// Wires the type combo and both date pickers here, so their handlers exist even without a
		/// logged-in user; searching still waits until ListViewAktualisieren has supplied the data.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvTagebuchEinträge = new WindowsControlLibrary.FenvitoListView();
			this.fgbEinträge = new System.Windows.Forms.GroupBox();
			this.fgbSuche = new System.Windows.Forms.GroupBox();
			this.cobSuchPanelEintragTyp = new System.Windows.Forms.ComboBox();
			this.lbEintragTyp = new WindowsControlLibrary.FenvitoLabel();
			this.zlbBis = new WindowsControlLibrary.FenvitoLabel();
			this.zlbVon = new WindowsControlLibrary.FenvitoLabel();
			this.zdtpBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.zdtpVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.zbErweitern = new WindowsControlLibrary.FenvitoButton();
			this.laDatensatzAnzeige = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchOptionen = new System.Windows.Forms.ComboBox();
			this.laSuchbegriffe = new WindowsControlLibrary.FenvitoLabel();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.fgbEinträge.SuspendLayout();
			this.fgbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvTagebuchEinträge
			// 
			this.lvTagebuchEinträge.AllowColumnReorder = true;
			this.lvTagebuchEinträge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvTagebuchEinträge.BackColor = System.Drawing.SystemColors.Window;
			this.lvTagebuchEinträge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTagebuchEinträge.FullRowSelect = true;
			this.lvTagebuchEinträge.GridLines = true;
			this.lvTagebuchEinträge.HideSelection = false;
			this.lvTagebuchEinträge.Location = new System.Drawing.Point(5, 15);
			this.lvTagebuchEinträge.Name = "lvTagebuchEinträge";
			this.lvTagebuchEinträge.Protected = false;
			this.lvTagebuchEinträge.Size = new System.Drawing.Size(749, 388);
			this.lvTagebuchEinträge.TabIndex = 2;
			this.lvTagebuchEinträge.UseCompatibleStateImageBehavior = false;
			this.lvTagebuchEinträge.View = System.Windows.Forms.View.Details;
			// 
			// fgbEinträge
			// 
			this.fgbEinträge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fgbEinträge.Controls.Add(this.lvTagebuchEinträge);
			this.fgbEinträge.Location = new System.Drawing.Point(0, 92);
			this.fgbEinträge.Name = "fgbEinträge";
			this.fgbEinträge.Size = new System.Drawing.Size(759, 408);
			this.fgbEinträge.TabIndex = 41;
			this.fgbEinträge.TabStop = false;
			this.fgbEinträge.Text = "Tagebucheinträge";
			// 
			// fgbSuche
			// 
			this.fgbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fgbSuche.Controls.Add(this.cobSuchPanelEintragTyp);
			this.fgbSuche.Controls.Add(this.lbEintragTyp);
			this.fgbSuche.Controls.Add(this.zlbBis);
			this.fgbSuche.Controls.Add(this.zlbVon);
			this.fgbSuche.Controls.Add(this.zdtpBis);
			this.fgbSuche.Controls.Add(this.zdtpVon);
			this.fgbSuche.Controls.Add(this.zbErweitern);
			this.fgbSuche.Controls.Add(this.laDatensatzAnzeige);
			this.fgbSuche.Controls.Add(this.cobSuchOptionen);
			this.fgbSuche.Controls.Add(this.laSuchbegriffe);
			this.fgbSuche.Controls.Add(this.tbSuche);
			this.fgbSuche.Location = new System.Drawing.Point(0, 0);
			this.fgbSuche.Name = "fgbSuche";
			this.fgbSuche.Size = new System.Drawing.Size(759, 86);
			this.fgbSuche.TabIndex = 40;
			this.fgbSuche.TabStop = false;
			this.fgbSuche.Tag = "fgbSuche";
			this.fgbSuche.Text = "Suche:";
			// 
			// cobSuchPanelEintragTyp
			// 
			this.cobSuchPanelEintragTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchPanelEintragTyp.Location = new System.Drawing.Point(488, 56);
			this.cobSuchPanelEintragTyp.Name = "cobSuchPanelEintragTyp";
			this.cobSuchPanelEintragTyp.Size = new System.Drawing.Size(172, 23);
			this.cobSuchPanelEintragTyp.TabIndex = 18;
			this.cobSuchPanelEintragTyp.SelectedIndexChanged += new System.EventHandler(this.cobSuchPanelEintragTyp_SelectedIndexChanged);
			// 
			// lbEintragTyp
			// 
			this.lbEintragTyp.AutoSize = true;
			this.lbEintragTyp.Location = new System.Drawing.Point(452, 60);
			this.lbEintragTyp.Name = "lbEintragTyp";
			this.lbEintragTyp.Size = new System.Drawing.Size(26, 15);
			this.lbEintragTyp.TabIndex = 16;
			this.lbEintragTyp.Text = "Typ";
			this.lbEintragTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zlbBis
			// 
			this.zlbBis.AutoSize = true;
			this.zlbBis.Location = new System.Drawing.Point(576, 28);
			this.zlbBis.Name = "zlbBis";
			this.zlbBis.Size = new System.Drawing.Size(24, 15);
			this.zlbBis.TabIndex = 14;
			this.zlbBis.Text = "bis";
			this.zlbBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zlbVon
			// 
			this.zlbVon.AutoSize = true;
			this.zlbVon.Location = new System.Drawing.Point(393, 27);
			this.zlbVon.Name = "zlbVon";
			this.zlbVon.Size = new System.Drawing.Size(26, 15);
			this.zlbVon.TabIndex = 13;
			this.zlbVon.Text = "von";
			this.zlbVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zdtpBis
			// 
			this.zdtpBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zdtpBis.Location = new System.Drawing.Point(608, 24);
			this.zdtpBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdtpBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdtpBis.Name = "zdtpBis";
			this.zdtpBis.Size = new System.Drawing.Size(136, 20);
			this.zdtpBis.TabIndex = 12;
			this.zdtpBis.ContentChanged += new System.EventHandler(this.zdtpBis_ContentChanged);
			// 
			// zdtpVon
			// 
			this.zdtpVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zdtpVon.Location = new System.Drawing.Point(424, 24);
			this.zdtpVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdtpVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdtpVon.Name = "zdtpVon";
			this.zdtpVon.Size = new System.Drawing.Size(136, 20);
			this.zdtpVon.TabIndex = 11;
			this.zdtpVon.ContentChanged += new System.EventHandler(this.zdtpVon_ContentChanged);
			// 
			// zbErweitern
			// 
			this.zbErweitern.Location = new System.Drawing.Point(254, 54);
			this.zbErweitern.Name = "zbErweitern";
			this.zbErweitern.Size = new System.Drawing.Size(118, 23);
			this.zbErweitern.TabIndex = 10;
			this.zbErweitern.Tag = "zbErweitern";
			this.zbErweitern.Text = "Erweitern";
			this.zbErweitern.UseVisualStyleBackColor = true;
			// 
			// laDatensatzAnzeige
			// 
			this.laDatensatzAnzeige.AutoSize = true;
			this.laDatensatzAnzeige.Location = new System.Drawing.Point(6, 62);
			this.laDatensatzAnzeige.Name = "laDatensatzAnzeige";
			this.laDatensatzAnzeige.Size = new System.Drawing.Size(75, 15);
			this.laDatensatzAnzeige.TabIndex = 9;
			this.laDatensatzAnzeige.Text = "Datensätze: ";
			this.laDatensatzAnzeige.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchOptionen
			// 
			this.cobSuchOptionen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchOptionen.Location = new System.Drawing.Point(254, 25);
			this.cobSuchOptionen.Name = "cobSuchOptionen";
			this.cobSuchOptionen.Size = new System.Drawing.Size(118, 23);
			this.cobSuchOptionen.TabIndex = 1;
			// 
			// laSuchbegriffe
			// 
			this.laSuchbegriffe.AutoSize = true;
			this.laSuchbegriffe.Location = new System.Drawing.Point(3, 30);
			this.laSuchbegriffe.Name = "laSuchbegriffe";
			this.laSuchbegriffe.Size = new System.Drawing.Size(69, 15);
			this.laSuchbegriffe.TabIndex = 8;
			this.laSuchbegriffe.Text = "Suchbegriff";
			this.laSuchbegriffe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuche
			// 
			this.tbSuche.Location = new System.Drawing.Point(85, 27);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(163, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.WordWrap = false;
			// 
			// ProjektTagebuchSuchPanel
			// 
			this.Controls.Add(this.fgbSuche);
			this.Controls.Add(this.fgbEinträge);
			this.Name = "ProjektTagebuchSuchPanel";
			this.Size = new System.Drawing.Size(763, 503);
			this.fgbEinträge.ResumeLayout(false);
			this.fgbSuche.ResumeLayout(false);
			this.fgbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		protected override void OnVisibleChanged(EventArgs e)
		{

		}
		public override void Erweitern()
		{

		}
		public override void  SucheBeginnen()
		{
			 
		}
		public override ListViewItem InsertNewItem(IDatensatz datensatz)
		{
			return null;
		}
		/// <summary>
		/// Each date change reruns the whole fill-and-filter pass.
		/// </summary>
		private void zdtpVon_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnenBeiAutoSuche();
		}
		private void zdtpBis_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnenBeiAutoSuche();
		}
		/// <summary>
		/// Custom accessors route subscriptions to the private delegate that the search methods
		/// invoke.
		/// </summary>
		public event EventHandler<SimpleContentEventArgs> selektierteSucheErfolgt
		{
			add { selektierteSucheErfolgtHandler += value; }
			remove { selektierteSucheErfolgtHandler -= value; }
		}

		/// <summary>
		/// Chosen type name, or empty for no type filter; it is set by the type combo handler and
		/// read by both filter methods.
		/// </summary>
		public string typ="";
		/// <summary>
		/// An empty typ means no type filter; any other choice filters on the exact type text.
		/// </summary>
		private void cobSuchPanelEintragTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cobSuchPanelEintragTyp.SelectedItem.ToString() == "Alle Typen"){
				typ="";
				SucheBeginnenBeiAutoSuche();
			}
			else{
				typ=cobSuchPanelEintragTyp.SelectedItem.ToString();
				SucheBeginnenBeiAutoSuche();
			};
		}

		public FenvitoListView TagebuchListView
		{
			get { return lvTagebuchEinträge; }
		}
	}
	/// <summary>
	/// EventType is false when a search ran with no text, and true after each filtering pass of
	/// ListViewItemSuche.
	/// </summary>
	public class SimpleContentEventArgs : EventArgs
	{
		private bool eventType;
		public SimpleContentEventArgs(bool selektierteSuche)
		{
			eventType = selektierteSuche;
		}
		public bool EventType
		{
			get { return eventType; }
		}

	}
}
