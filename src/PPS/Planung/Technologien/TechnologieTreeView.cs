/*
 * A multi-column tree control that shows the positions of a production technology: top-level work
 * operations, and below them materials, assemblies, resources and outside services, each with its
 * own icon and background colour. Child rows are built lazily: most rows get an empty placeholder
 * child, and the BeforeExpand handler clears it and calls UnterpositionAnfügen, which picks what
 * to build from the row's Tag. Context menus, configurable keys and double-click do not change
 * data themselves; they raise the Item… events with the selected row so the host performs the
 * change. Positions are numbered in steps of 10, with child rows numbered like "20-10". Reordering
 * by drag-and-drop or MoveItem warns when conditions between positions would be lost, then
 * renumbers through NewPosNumber and re-sorts by the position column.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;

using Fenvito;
using Fenvito.Globalization;

using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using ArtikelModul;


namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Summary description for TechnologieTreeView.
	/// </summary>
	public class TechnologieTreeView : EditablePPSComponentTreeView
	{
		#region Icon-Zuordnungen
		/// <summary>
		/// Indices into TechImageList, returned by IconZuornung and assigned to ImageIndex.
		/// InitializeComponent keys images 0 to 9 from the resource stream, so each constant picks
		/// the image at that slot.
		/// </summary>
		public const int ICON_ARBEITSGANG_EIGEN = 0;
		public const int ICON_ARBEITSGANG_FREMD = 1;
		public const int ICON_ARBEITSGANG_EIGEN_FREMD = 2;
		public const int ICON_TECHNOLOGIE_BEZUG_AUF_AG = 3;
		public const int ICON_TECHNOLOGIE_BEZUG_AUF_TECH = 4;
		public const int ICON_MATERIAL_BEZUG_AUF_AG = 5;
		public const int ICON_MATERIAL_BEZUG_AUF_TECH = 6;
		public const int ICON_RESSOURCEN = 7;
		public const int ICON_TEXTZEILE = 8;
		public const int ICON_MEILENSTEIN = 9;
		#endregion

		#region Events
		/// <summary>
		/// Each event is raised with the first selected row wrapped in ListViewEditEventArgs
		/// (ItemHinzufügen with empty args). The context menus offer Neu, Bearbeiten and Löschen
		/// only when the matching handler is attached.
		/// </summary>
		public event WindowsControlLibrary.ListViewEditEventHandler ItemLöschen;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemHinzufügen;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemBearbeiten;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemPosBearbeiten;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemPosBearbeitenStamm;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemPosBaugruppeSynchronisieren;
		public event WindowsControlLibrary.ListViewEditEventHandler ItemPosKopieren;
		/// <summary>
		/// Raised by NewPosNumber and NeuNummerieren after position numbers have been rewritten;
		/// the position argument is passed as null.
		/// </summary>
		public event TechnologieTreeView.PosReihenfolgeGeändertEventHandler ReihenfolgeGeändert;

		public delegate void PosReihenfolgeGeändertEventHandler(object sender, TechnologiePosition pos);
		#endregion

		#region Felder
		private System.Windows.Forms.MenuItem menuNeu;
		private System.Windows.Forms.MenuItem menuLöschen;
		private System.Windows.Forms.MenuItem menuBearbeiten;
		private System.Windows.Forms.MenuItem menuPosbearbeiten;
		private System.Windows.Forms.MenuItem menuPosbearbeitenStamm;
		private System.Windows.Forms.MenuItem menuPoskopieren;
		private System.Windows.Forms.MenuItem menuPosBaugruppeSynchronisieren;
		private System.Windows.Forms.MenuItem menuNeuNum;
		private System.Windows.Forms.MenuItem menuZuklappen;
		private System.Windows.Forms.MenuItem menuAufklappen2;
		private System.Windows.Forms.MenuItem menuAufklappen3;
		private System.Windows.Forms.ContextMenu contextMenuWork;
		private ArrayList notEditableNodes;
		private bool neuItemActivated;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Technology whose Positioncollection NewPosNumber searches by PosID to write new numbers
		/// back. It is assigned by the first PositionAnfügen overload; while it is null,
		/// NewPosNumber changes no numbers.
		/// </summary>
		private Technologie aktTechnologie;

		public System.Windows.Forms.ColumnHeader chEmpty;
		public System.Windows.Forms.ColumnHeader chPosition;
		public System.Windows.Forms.ColumnHeader chTyp;
		public System.Windows.Forms.ColumnHeader chKalkSperre;
		public System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.ColumnHeader chFixeKosten;
		public System.Windows.Forms.ColumnHeader chMengeFix;
		public System.Windows.Forms.ColumnHeader chMengeVar;
		public System.Windows.Forms.ColumnHeader chUebergangszeit;
		public System.Windows.Forms.ColumnHeader chWartezeit;
		public System.Windows.Forms.ColumnHeader chTA;
		public System.Windows.Forms.ColumnHeader chTSLohn;
		public System.Windows.Forms.ColumnHeader chTSMaschine;
		public System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBauform;
		private System.Windows.Forms.ColumnHeader chZeichNr;
		private System.Windows.Forms.ColumnHeader chBaugruppe;
		private System.Windows.Forms.ColumnHeader chBezeichnung2;

		/// <summary>
		/// The blue "Neu" row, marked by Tag == NeuItemTag. Activating it raises ItemHinzufügen,
		/// and numbering, deletion and drag checks skip it by comparing the Tag by reference.
		/// </summary>
		public readonly TreeListViewItem NeuItem;
		/// <summary>
		/// ReadOnly does not block anything by itself: OnMouseUp uses it to disable the entries
		/// that change data. The inherited Protected flag is what suppresses menus and editing
		/// keys.
		/// </summary>
		public bool ReadOnly;
		/// <summary>
		/// Switches drag handling: when set, OnItemDrag starts move drags itself for top-level
		/// rows, OnDragOver leaves the effect alone and OnDragDrop only runs the base handling.
		/// </summary>
		public bool TechPosAddDlgModus;
		#endregion

		#region Spezial
		//Bildliste für die Iconzuordnungen

		private System.Windows.Forms.ImageList TechImageList;
		private PPSEinrichtung aktEinrichtung;
		/// <summary>
		/// Settings object fetched once through PPSEinrichtung.GetEinrichtung on first access and
		/// cached in the field; SetColor reads the row background colours from it.
		/// </summary>
		public PPSEinrichtung AktEinrichtung
		{
			get
			{
				if (aktEinrichtung != null)
					return aktEinrichtung;
				return this.aktEinrichtung = PPSEinrichtung.GetEinrichtung();
			}
		}
		private FenvitoEinrichtung zEinrichtung;
		/// <summary>
		/// Cached like AktEinrichtung: loaded on first access and reused; it supplies the decimal
		/// places for quantities used by formatNKS.
		/// </summary>
		public FenvitoEinrichtung ZEinrichtung
		{
			get
			{
				if (this.zEinrichtung != null)
					return this.zEinrichtung;
				return this.zEinrichtung = FenvitoEinrichtung.GetEinrichtung();
			}
		}
		/// <summary>
		/// Builds a .NET numeric format string from the configured quantity decimals, e.g. a
		/// setting of 2 gives "N2", which formats 1234.5 as 1,234.50 under an English culture.
		/// </summary>
		private string formatNKS 
		{
			get { return "N" + this.ZEinrichtung.MengenAngabenNKS_PPS; }
		}
		/// <summary>
		/// Decimal places for all time columns; appended to "n", e.g. 3 gives "n3" and shows 1.5 as
		/// 1.500. The constructor replaces the default 4 with the configured ZeitangabenNKS.
		/// </summary>
		private int zeitNKS = 4;
		#endregion

		#region Erzeugung/... der Ansicht
		/// <summary>
		/// Builds columns, image list and menus first, then attaches the lazy child loading, which
		/// is skipped at design time.
		/// </summary>
		public TechnologieTreeView()
		{
			//
			// Required for Windows Form Designer support
			//
			this.NeuItem = new TreeListViewItem("Neu");

			this.zeitNKS = FenvitoEinrichtung.GetEinrichtung().ZeitangabenNKS;

			// Must run before the next line: TechImageList is only created inside
			// InitializeComponent, which Initialize calls.
			this.Initialize();
			this.SmallImageList = this.TechImageList;
			this.FullRowSelect = true;

			if (this.DesignMode)
				return;

			// Without this handler, expanding a row would only reveal its empty placeholder child;
			// the handler replaces it with real children built from the row's Tag.
			this.BeforeExpand += new TreeListViewCancelEventHandler(TechnologieTreeView_BeforeExpand);
			// With collapsing on double-click turned off, a double-click on an open row leaves it
			// open while OnDoubleClick routes to the edit path.
			this.CollapseOnDblClick = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		//Erzeugung der Steuerelemente
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof (TechnologieTreeView));
			this.TechImageList = new ImageList( this.components );
			this.chEmpty = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new ColumnHeader();
			this.chKalkSperre = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chFixeKosten = new ColumnHeader();
			this.chMengeFix = new ColumnHeader();
			this.chMengeVar = new ColumnHeader();
			this.chTA = new ColumnHeader();
			this.chWartezeit = new ColumnHeader();
			this.chTSLohn = new ColumnHeader();
			this.chTSMaschine = new ColumnHeader();
			this.chUebergangszeit = new ColumnHeader();
			this.chNummer = new ColumnHeader();
			this.chBauform = new ColumnHeader();
			this.chZeichNr = new ColumnHeader();
			this.chBaugruppe = new ColumnHeader();
			this.chBezeichnung2 = new ColumnHeader();
			this.SuspendLayout();
			// 
			// TechImageList
			// 
			this.TechImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("TechImageList.ImageStream")));
			this.TechImageList.TransparentColor = Color.Transparent;
			this.TechImageList.Images.SetKeyName(0, "");
			this.TechImageList.Images.SetKeyName(1, "");
			this.TechImageList.Images.SetKeyName(2, "");
			this.TechImageList.Images.SetKeyName(3, "");
			this.TechImageList.Images.SetKeyName(4, "");
			this.TechImageList.Images.SetKeyName(5, "");
			this.TechImageList.Images.SetKeyName(6, "");
			this.TechImageList.Images.SetKeyName(7, "");
			this.TechImageList.Images.SetKeyName(8, "");
			this.TechImageList.Images.SetKeyName(9, "");
			// 
			// chEmpty
			// 
			this.chEmpty.Text = "Struktur";
			// 
			// chPosition
			// 
			this.chPosition.Text = "Position";
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chKalkSperre
			// 
			this.chKalkSperre.Text = "Kalk.-Sperre";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// chFixeKosten
			// 
			this.chFixeKosten.Text = "fixe Kosten";
			this.chFixeKosten.TextAlign = HorizontalAlignment.Right;
			// 
			// chMengeFix
			// 
			this.chMengeFix.Text = "fixe Menge";
			this.chMengeFix.TextAlign = HorizontalAlignment.Right;
			// 
			// chMengeVar
			// 
			this.chMengeVar.Text = "variable Menge";
			this.chMengeVar.TextAlign = HorizontalAlignment.Right;
			// 
			// chTA
			// 
			this.chTA.Text = "TA";
			this.chTA.TextAlign = HorizontalAlignment.Right;
			// 
			// chWartezeit
			// 
			this.chWartezeit.Text = "Wartezeit";
			this.chWartezeit.TextAlign = HorizontalAlignment.Right;
			// 
			// chTSLohn
			// 
			this.chTSLohn.Text = "TS Lohn";
			this.chTSLohn.TextAlign = HorizontalAlignment.Right;
			// 
			// chTSMaschine
			// 
			this.chTSMaschine.Text = "TS Maschine";
			this.chTSMaschine.TextAlign = HorizontalAlignment.Right;
			// 
			// chUebergangszeit
			// 
			this.chUebergangszeit.Text = "Übergangszeit";
			this.chUebergangszeit.TextAlign = HorizontalAlignment.Right;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			// 
			// chBauform
			// 
			this.chBauform.Text = "Bauform";
			// 
			// chZeichNr
			// 
			this.chZeichNr.Text = "Zeichnungsnummer";
			this.chZeichNr.TextAlign = HorizontalAlignment.Right;
			// 
			// chBaugruppe
			// 
			this.chBaugruppe.Text = "enthält Baugruppen";
			// 
			// chBezeichnung2
			// 
			this.chBezeichnung2.Text = "Bezeichnung 2";
			// 
			// TechnologieTreeView
			// 
			this.BackColor = SystemColors.Window;
			this.Columns.AddRange(new ColumnHeader[18] {this.chEmpty, this.chTyp, this.chPosition, this.chKalkSperre, this.chNummer, this.chBezeichnung, this.chBezeichnung2, this.chBauform, this.chFixeKosten, this.chMengeVar, this.chMengeFix, this.chTA, this.chTSLohn, this.chTSMaschine, this.chWartezeit, this.chUebergangszeit, this.chZeichNr, this.chBaugruppe});
			this.ResumeLayout(false);

		}

		//Initialisierung
		private void Initialize()
		{
			// Creates the columns first: the ColumnHeader.Index values used for columnTypes below
			// exist only after Columns.AddRange, and they follow the AddRange order (Struktur 0,
			// Typ 1, Position 2, …), not the order of the field declarations.
			this.InitializeComponent();

			// The inherited context menu is cleared; contextMenuWork is filled and shown manually
			// in OnMouseUp and OnKeyDown instead.
			this.ContextMenu = null;
			this.notEditableNodes = new ArrayList();

			// These entries are created once and reused in every menu. The edit entries
			// (menuBearbeiten, menuPosbearbeiten, Stammtechnologie, copy) are created anew on each
			// menu build because their labels or presence depend on the clicked row.
			this.contextMenuWork = new ContextMenu();
			this.menuNeu = new MenuItem(Sprachtools.Translate("Neu"), new System.EventHandler(this.OnNeu));
			this.menuLöschen = new MenuItem(Sprachtools.Translate("Löschen"), new System.EventHandler(this.OnLöschen));
			this.menuNeuNum= new MenuItem(Sprachtools.Translate("Neu nummerieren"),new System.EventHandler(this.OnPosNum));
			this.menuZuklappen= new MenuItem(Sprachtools.Translate("Alle zuklappen"),new System.EventHandler(this.OnCollapseAll));
			this.menuAufklappen2= new MenuItem(Sprachtools.Translate("Alle aufklappen"),new System.EventHandler(this.OnExpandAll2));
			this.menuAufklappen3= new MenuItem(Sprachtools.Translate("Ebene aufklappen"), new EventHandler(this.OnExpandAll3));

			this.IsSortable = false; //Sortieren über Click in der Spaltenüberschrift nicht mehr möglich (nur noch selbst zu programmieren)
			// Starts with the Neu row allowed; AllowNeuItem can turn it off later.
			this.neuItemActivated = true;
			this.NeuItem.ForeColor = Color.Blue;
			// NeuItemTag is the marker every check compares by reference to recognise the Neu row.
			NeuItem.Tag = NeuItemTag;

			// Length 18 matches the 18 columns added in InitializeComponent; each slot is
			// addressed through the header's Index, so the layout follows the AddRange order.
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[18];
			columnTypes[chEmpty.Index] = FenvitoColumnTypes.String;
			columnTypes[chTyp.Index] = FenvitoColumnTypes.String;
			columnTypes[chPosition.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chKalkSperre.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chNummer.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chBezeichnung.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chBezeichnung2.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chBauform.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chMengeVar.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chMengeFix.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chFixeKosten.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chTA.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chTSLohn.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chTSMaschine.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chWartezeit.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chUebergangszeit.Index] = FenvitoColumnTypes.Numeric;
			columnTypes[chZeichNr.Index] = FenvitoColumnTypes.Integer;
			columnTypes[chBaugruppe.Index] = FenvitoColumnTypes.Integer;
			this.SetColumnTypes(columnTypes);
		}

		/// <summary>
		/// Legt fest, ob das Neu-Item angezeigt werden darf
		/// </summary>
		private void AllowNeuItem(bool allow)
		{
			// Disallowing removes the Neu row from the view at once; allowing it does not add it
			// back.
			this.neuItemActivated = allow;
			if (!allow)
				this.Items.Remove(this.NeuItem);
		}

		public override void Empty()
		{
			// Clears every row and, when the base flag allows it, puts the Neu row back so an
			// empty technology still offers a way to add a first position.
			this.Items.Clear();
			if (base.NeuItemActivated == true)
				this.Items.Add(NeuItem);
		}

		//Bei DoubleClick OnEditActivate aufrufen
		protected override void OnDoubleClick(EventArgs e)
		{
			// Any selected row leads to OnItemActivate, which chooses between adding (Neu row) and
			// editing.
			if (this.SelectedItems.Count > 0)
				if (this.SelectedItems[0] == this.NeuItem || this.SelectedItems[0] != null)
					this.OnItemActivate(new EventArgs());
		}
		#endregion

		#region Sortierung

		/// <summary>
		/// Orders rows by the last dash-separated number in the chosen column, e.g. "10-20" and
		/// "10-30" compare as 20 and 30. Rows without a Tag sort before the others. Texts with
		/// different segment counts, or an empty last segment, count as equal, so only rows of the
		/// same depth are actually ordered.
		/// </summary>
		private class TechnologieListViewComparer : ITreeListViewItemComparer
		{
			#region ITreeListViewItemComparer Members

			private int column;
			private SortOrder sortOrder;

			public int Column
			{
				get
				{
					return this.column;
				}
				set
				{
					this.column = value;
				}
			}

			public SortOrder SortOrder
			{
				get
				{
					return this.sortOrder;
				}
				set
				{
					this.sortOrder = value;
				}
			}

			#endregion

			#region IComparer Members

			public int Compare(object x, object y)
			{
				//Sortieren nach der Positionsnummer, "beste" Lösungszeit
				TreeListViewItem tlvix = x as TreeListViewItem;
				TreeListViewItem tlviy = y as TreeListViewItem;
				if (tlvix == null || tlviy == null)
					return 0;

				// Rows without a Tag, such as the empty placeholder children, come first.
				if (tlvix.Tag == null)
					return -1;
				if (tlviy.Tag == null)
					return 1;

				// Splitting "10" gives ["10"] and "10-20" gives ["10","20"]; the last segment must
				// parse as an integer, otherwise Int32.Parse throws.
				String[] a = ((ListViewItem)x).SubItems[column].Text.Split('-');
				String[] b = ((ListViewItem)y).SubItems[column].Text.Split('-');
				if (a.Length == b.Length)
				{
					if (a[a.Length-1].ToString() != "" && b[b.Length-1].ToString() != "")
					{
						//im Text steht die im Feld schon als Text übergebene Positionsnummer trotzdem muss hier ein
						//Text in eine Zahl umgewandelt werden !! ist aber notwendig !!
						if(Int32.Parse(a[a.Length-1]) < Int32.Parse(b[b.Length-1]))
						{
							// For SortOrder other than Ascending the result is inverted: with
							// Ascending, 10 vs 20 returns -1; with Descending or None it returns
							// 1.
							if(this.SortOrder != System.Windows.Forms.SortOrder.Ascending)
								return 1;
							return -1;
						}
						else if (Int32.Parse(a[a.Length-1]) > Int32.Parse(b[b.Length-1]))
						{
							if(this.SortOrder != System.Windows.Forms.SortOrder.Ascending)
								return -1;
							return 1;
						}
						else
							return 0;
					}
					else
						return 0;
				}
				else
				{
					return 0;

				}
			}
			#endregion
		}

		/// <summary>
		/// Column and direction are ignored: each call sorts the top-level rows by the position
		/// column ascending through ItemsSortieren(null).
		/// </summary>
		public override void SortBy(int column, bool ascend)
		{
			// Recreate the IComparer and set the properties we need.
			this.ItemsSortieren(null);
		}
		#endregion

		#region Item aus der Ansicht löschen
		/// <summary>
		/// Löscht ein Item aus der Ansicht, dessen Tag-Property mit o übereinstimmt (equals wird benutzt)
		/// </summary>
		public void RemoveItemByTag(object o)
		{
			// Compares tags with Equals, removes the first match and returns at once, so the
			// foreach never continues over the changed collection.
			foreach (TreeListViewItem item in Items)
				if (item.Tag != null && item.Tag.Equals(o))
				{
					Items.Remove(item);
					return;
				}
		}

		public void RemoveItemByIndex(int index)
		{
			// Matches a tagged row by its LastChildIndexInListView; like RemoveItemByTag it
			// removes the first match and leaves the loop immediately.
			foreach (TreeListViewItem item in Items)
				if (item.Tag != null && item.LastChildIndexInListView == index)
				{
					Items.Remove(item);
					return;
				}
		}
		#endregion

		#region Click/...
		//Bearbeiten des Items
		private void OnNeu(object sender, System.EventArgs e)
		{
			if (this.ItemHinzufügen != null)
			{
				// Empty args: a new position has no row yet, so the host creates it.
				ListViewEditEventArgs o = new ListViewEditEventArgs();
				this.ItemHinzufügen(this, o);
			}
		}

		private void OnCollapseAll(object sender, EventArgs e)
		{
			this.CollapseAll();
		}

		private void OnExpandAll(object sender, EventArgs e)
		{
			// The control is hidden while every top-level row expands one level, so the many
			// BeforeExpand child builds are not painted one by one.
			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
				this.Items[i].Expand();
			this.Visible = true;
		}

		private void OnExpandAll2(object sender, EventArgs e)
		{
			// Same as OnExpandAll but each top-level row expands completely, building every level
			// through BeforeExpand.
			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
				this.Items[i].ExpandAll();
			this.Visible = true;
		}

		private void OnExpandAll3(object sender, EventArgs e)
		{
			// Uses the level of the first selected row as depth: selecting a level-1 row expands
			// every top-level row down to level 1. Does nothing without a selection.
			if (SelectedItems.Count == 0)
				return;

			TreeListViewItem tlvi = SelectedItems[0];
			this.Visible = false;
			for (int i = 0; i < this.Items.Count; i++)
				this.Items[i].ExpandAllTillLevel(tlvi.Level);
			this.Visible = true;
		}

		private void OnLöschen(object sender, System.EventArgs e)
		{
			// SelectedItems[0] is read without a count check, so a selected row is a precondition;
			// ProcessCmdKey checks this before calling. After the host deletes, the remaining rows
			// are renumbered and the tree collapsed.
			if (this.ItemLöschen!= null)
			{
				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemLöschen(this, o);
				NeuNummerieren();
				CollapseAll();
			}
		}

		private void OnBearbeiten(object sender, System.EventArgs e)
		{
			// Handler for the Bearbeiten entry; the following handlers share the pattern: nothing
			// happens without an attached handler or a selection, otherwise the first selected row
			// is passed on.
			if (this.ItemBearbeiten != null)
			{
				if (this.SelectedItems.Count == 0)
					return;
				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemBearbeiten(this, o);
			}
		}

		private void OnPosBearbeitenStamm(object sender, System.EventArgs e)
		{
			// Reached from the "Stammtechnologie bearbeiten" entry, which OnMouseUp adds only for
			// rows tagged with a Technologie.
			if (this.ItemPosBearbeitenStamm != null)
			{
				if (this.SelectedItems.Count == 0)
					return;

				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemPosBearbeitenStamm(this, o);
			}
		}

		private void OnPosBaugruppeSynchronisieren(object sender, System.EventArgs e)
		{
			// Reached from the synchronise entry, which OnMouseUp adds only for rows tagged with a
			// Technologie.
			if (this.ItemPosBaugruppeSynchronisieren != null)
			{
				if (this.SelectedItems.Count == 0)
					return;

				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemPosBaugruppeSynchronisieren(this, o);
			}
		}

		private void OnPosBearbeiten(object sender, System.EventArgs e)
		{
			// Reached from the per-row edit entry and from OnItemActivate for every row other than
			// the Neu row.
			if (this.ItemPosBearbeiten != null)
			{
				if (this.SelectedItems.Count == 0)
					return;

				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemPosBearbeiten(this, o);
			}
		}

		private void OnPosKopieren(object sender, System.EventArgs e)
		{
			// Reached from the "Arbeitsgang kopieren" entry of the right-click menu.
			if (this.ItemPosKopieren != null)
			{
				if (this.SelectedItems.Count == 0)
					return;

				ListViewEditEventArgs o = new ListViewEditEventArgs((ListViewItem)(this.SelectedItems[0]));
				this.ItemPosKopieren(this, o);
			}
		}

		private void OnPosNum(object sender, System.EventArgs e)
		{
			this.NeuNummerieren();
		}
		#endregion

		#region Paging
		public override void PageUp()
		{
			// Moves the selection up by about one page of visible rows. Page size is client height
			// divided by row height, minus one: 400 px with 20 px rows gives 20, then 19 steps.
			// Walking PrevVisibleItem skips collapsed children and stops early at the first row.
			if (this.Items.Count < 1)
				return;

			if (base.SelectedItems.Count == 0)				// Nichts selektiert
			{
				this.Items[0].Selected = true;
				this.Items[0].Focused = true;
			}
			else
			{
				// The old index is kept before the selection is cleared; the new row is t steps
				// above it, so index n - t is scrolled into view, or 0 if t exceeds n.
				int n = this.SelectedIndices[0];
				TreeListViewItem tlvi = base.SelectedItems[0];
				for (int i = SelectedItems.Count - 1; i >= 0; i--)
					SelectedItems[i].Selected = false;
				// A row height of 0 (rows not yet laid out) is replaced by 1 to avoid division by
				// zero.
				int y = this.ClientSize.Height / (Items[0].Bounds.Height == 0 ? 1 : Items[0].Bounds.Height);
				if (y > 1) y--;
				int t;
				for (t = 0; t < y && tlvi.PrevVisibleItem != null; t++, tlvi = tlvi.PrevVisibleItem)
				{}

				tlvi.Selected = true;
				tlvi.Focused = true;
				if (n < t)
					this.EnsureVisible(0);
				else
					this.EnsureVisible(n - t);
				this.Update();
			}
		}

		public override void PageDown()
		{
			// Mirror of PageUp: steps down through NextVisibleItem by up to a page and scrolls to
			// index n + t, where t is smaller than the page size near the end.
			if (this.Items.Count < 1)
				return;
			if (this.SelectedItems.Count == 0)			// Nichts selektiert
			{
				this.Items[0].Selected = true;
				this.Items[0].Focused = true;
			}
			else
			{
				int n = this.SelectedIndices[0];
				TreeListViewItem tlvi = base.SelectedItems[0];
				for (int i = SelectedItems.Count - 1; i >= 0; i--)
					SelectedItems[i].Selected = false;
				int y = this.ClientSize.Height / (Items[0].Bounds.Height == 0 ? 1 : Items[0].Bounds.Height);
				if (y > 1) y--;
				int t;
				for (t = 0; t < y && tlvi.NextVisibleItem != null; t++, tlvi = tlvi.NextVisibleItem)
				{}

				tlvi.Selected = true;
				tlvi.Focused = true;
				this.EnsureVisible(t + n);
				this.Update();
			}
		}
		#endregion

		#region KeyDown/...-Methoden
		//Userkommandos von Maus/Tastatur verarbeiten
		protected override void OnMouseUp(MouseEventArgs e)
		{
			//Öffnen des ContextMenüs (rechte Maustaste) an richtiger Stelle
			string objektArt = "";
			string menuItemLabel = "";
			string donType = "";

			// Created on every mouse-up, before the button check, so both menu branches below can
			// use a fresh Bearbeiten entry.
			menuBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(this.OnBearbeiten));

			TreeListViewItem tlvi = GetItemAt(e.X, e.Y);
			
			// The menu is built only for the right button on an unprotected control, and is
			// cleared and rebuilt from scratch each time.
			if (e.Button == MouseButtons.Right && this.Protected == false)
			{
				this.contextMenuWork.MenuItems.Clear();
				// Rows listed as not editable get no menu; this return also skips base.OnMouseUp.
				if (IsInNotEditableNodes(tlvi)) return;
				if (tlvi != null)
				{
					// Assembly rows get a short menu: Neu, Bearbeiten and Löschen as far as
					// handlers exist, then renumbering and expand/collapse. It returns before the
					// general menu below, so the ReadOnly disabling further down is not applied to
					// it.
					if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe || tlvi.Tag is BaugruppenPosition)
					{
						if (ItemHinzufügen != null)
							this.contextMenuWork.MenuItems.Add(menuNeu);
						if (ItemBearbeiten != null)
							this.contextMenuWork.MenuItems.Add(menuBearbeiten);
						if (ItemLöschen != null)
							this.contextMenuWork.MenuItems.Add(menuLöschen);
						this.contextMenuWork.MenuItems.Add("-");
						this.contextMenuWork.MenuItems.Add(menuNeuNum);
						this.contextMenuWork.MenuItems.Add(menuAufklappen2);
						this.contextMenuWork.MenuItems.Add(menuZuklappen);
						this.contextMenuWork.Show(this, new Point(e.X, e.Y));
						base.OnMouseUp (e);
						return;
					}
				}
				// For every real row, the first entry (without a click handler) shows the object's
				// name, followed by a separator. objektArt, donType and menuItemLabel are chosen
				// by the Tag's type and feed the edit labels below.
				if (tlvi != null && tlvi.Tag != NeuItemTag) //wenn kein NeuItem
				{
					if (tlvi.Tag is TechnologiePosition)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem((((TechnologiePosition)(tlvi.Tag)).Arbeitsgang).Bezeichnung));
						objektArt = Sprachtools.Translate("Arbeitsgang");
						donType = Sprachtools.Translate("Arbeitsgang");
						menuItemLabel = Sprachtools.Translate("Arbeitsgang in Stammtechnologie");
					}
					else if (tlvi.Tag is PPS.Planung.Technologien.Technologie)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Planung.Technologien.Technologie)(tlvi.Tag)).Bezeichnung));
						objektArt = Sprachtools.Translate("Baugruppe");
						donType = Sprachtools.Translate("Baugruppe (Kopie)");
						menuItemLabel = Sprachtools.Translate("Technologie");
					}
					else 					
					if (tlvi.Tag is ArtikelModul.Artikel)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem(((ArtikelModul.Artikel)(tlvi.Tag)).Bezeichnung));
						objektArt = Sprachtools.Translate("Material");
						donType = Sprachtools.Translate("Material");
						menuItemLabel = Sprachtools.Translate("Material in Stammtechnologie");
					}
					else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem((((PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)(tlvi.Tag)).Ressource).Bezeichnung));
						objektArt = Sprachtools.Translate("Ressource");
						donType = Sprachtools.Translate("Ressource");
						menuItemLabel = Sprachtools.Translate("Ressource in Stammtechnologie");
					}
					else if (tlvi.Tag is PPS.Ressourcen.Maschine)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Ressourcen.Maschine)(tlvi.Tag)).Bezeichnung));
						objektArt = Sprachtools.Translate("Maschine");
						donType = Sprachtools.Translate("Maschine");
						menuItemLabel = Sprachtools.Translate("Maschine in Stammtechnologie");
					}
					else if (tlvi.Tag is PPS.Ressourcen.Arbeitskraft)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Ressourcen.Arbeitskraft)(tlvi.Tag)).Bezeichnung));
						objektArt = Sprachtools.Translate("Arbeitskraft");
						donType = Sprachtools.Translate("Arbeitskraft");
						menuItemLabel = Sprachtools.Translate("Arbeitskraft in Stammtechnologie");
					}
					else if (tlvi.Tag is PPS.Planung.Technologien.FremdleistungTechPos)
					{
						this.contextMenuWork.MenuItems.Add(new MenuItem(((FremdleistungTechPos)(tlvi.Tag)).ArtikelBezeichnung));
						objektArt = Sprachtools.Translate("Fremdleistung");
						donType = Sprachtools.Translate("Fremdleistung");
						menuItemLabel = Sprachtools.Translate("Fremdleistung in Stammtechnologie");
					}
					if (this.contextMenuWork.MenuItems.Count > 0)
						this.contextMenuWork.MenuItems.Add(new MenuItem(Sprachtools.Translate("-")));
				}

				// A click on empty space or on the Neu row offers only Neu.
				if (tlvi == null || tlvi.Tag == NeuItemTag)
				{
					if (ItemHinzufügen != null)
						this.contextMenuWork.MenuItems.Add(menuNeu);
				}
				else
				{
					// For Technologie rows or rows below level 1, donType fills the {0} of the
					// label, otherwise objektArt: a top-level operation gives "Arbeitsgang
					// bearbeiten", a Technologie row "Baugruppe (Kopie) bearbeiten".
					menuPosbearbeiten = new MenuItem(Sprachtools.Translate("{0} bearbeiten", (tlvi.Tag is Technologie || tlvi.Level > 1 ? donType : objektArt)), new System.EventHandler(this.OnPosBearbeiten));
					menuPoskopieren = new MenuItem(Sprachtools.Translate("Arbeitsgang kopieren"), new System.EventHandler(this.OnPosKopieren));
					// Selecting the clicked row makes the handlers that read SelectedItems[0] act
					// on it.
					tlvi.Selected = true;
					if (ItemHinzufügen != null)
						this.contextMenuWork.MenuItems.Add(menuNeu);
					// Edit, copy and the Stammtechnologie entries are added depending on
					// ItemBearbeiten; their own handlers check their own event again before
					// raising it.
					if (ItemBearbeiten != null)
					{
						if (tlvi.Tag is BaugruppenPosition)
							this.contextMenuWork.MenuItems.Add(menuBearbeiten);
						this.contextMenuWork.MenuItems.Add(menuPosbearbeiten);
						this.contextMenuWork.MenuItems.Add(menuPoskopieren);
						if (tlvi.Tag is Technologie)
						{
							menuPosbearbeitenStamm = new MenuItem(Sprachtools.Translate("Stammtechnologie bearbeiten", menuItemLabel), new System.EventHandler(this.OnPosBearbeitenStamm));
							this.contextMenuWork.MenuItems.Add(menuPosbearbeitenStamm);
							menuPosBaugruppeSynchronisieren = new MenuItem(Sprachtools.Translate("Baugruppe mit Stammtechnologie synchronisieren", menuItemLabel), new System.EventHandler(this.OnPosBaugruppeSynchronisieren));
							this.contextMenuWork.MenuItems.Add(menuPosBaugruppeSynchronisieren);
						}
					}
					// Deleting is offered only for operation rows, whose Tag is a
					// TechnologiePosition.
					if (ItemLöschen != null && tlvi.Tag is TechnologiePosition)
						this.contextMenuWork.MenuItems.Add(menuLöschen);
				}

				//Zuklappen etc.
				this.contextMenuWork.MenuItems.Add("-");
				this.contextMenuWork.MenuItems.Add(menuNeuNum);
				this.contextMenuWork.MenuItems.Add(menuZuklappen);
				this.contextMenuWork.MenuItems.Add(menuAufklappen2);
				this.contextMenuWork.MenuItems.Add(menuAufklappen3);

				//StateChange
				if (menuLöschen != null)
					menuLöschen.Enabled = !this.ReadOnly;
				// Only these five entries follow ReadOnly; the edit and Stammtechnologie entries
				// stay enabled.
				if (menuNeu != null)
					menuNeu.Enabled = !this.ReadOnly;
				if (menuNeuNum != null)
					menuNeuNum.Enabled = !this.ReadOnly;
				if (menuPoskopieren != null)
					menuPoskopieren.Enabled = !this.ReadOnly;
				if (menuPosBaugruppeSynchronisieren != null)
					menuPosBaugruppeSynchronisieren.Enabled = !this.ReadOnly;

				contextMenuWork.Show(this, new Point(e.X, e.Y));
			}
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Enter or double-click: the Neu row raises ItemHinzufügen, any other selected row goes to
		/// OnPosBearbeiten; the base handler runs in every case.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
			if (this.Protected == false)
				if (this.SelectedItems.Count != 0)
					if (this.SelectedItems[0].Tag == NeuItemTag)
						OnNeu(this, new EventArgs());
					else
					{
						OnPosBearbeiten(this, new EventArgs());
					}

			base.OnItemActivate (e);
		}

		/// <summary>
		/// Reagiert auf key-input
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Return on an expanded focused row returns before base.OnKeyDown, so the base
			// handling of Return does not run for it.
			if (e.KeyCode == Keys.Return)
			{
				TreeListViewItem tlvi = base.FocusedItem;
				if (tlvi != null && tlvi.IsExpanded)
					return;
			}
			else if (e.KeyCode == Keys.Apps)
			{
				// The Apps key builds a menu like the right-click path, at the focused row.
				// Differences: type labels are passed untranslated, the edit label always uses
				// objektArt, the assembly menu also has "Ebene aufklappen", and copy,
				// Stammtechnologie, synchronise entries and the ReadOnly disabling are absent.
				string objektArt = "";
				menuBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(this.OnBearbeiten));
				TreeListViewItem tlvi = base.FocusedItem;
				if (tlvi != null && !this.Protected)
				{
					int x, y;
					// Without a mouse point the menu is placed at the row's Position in client
					// coordinates.
					x = tlvi.Position.X;
					y = tlvi.Position.Y;
					this.contextMenuWork.MenuItems.Clear();
					if (IsInNotEditableNodes(tlvi)) return;
					if (tlvi != null)
					{
						if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe || tlvi.Tag is BaugruppenPosition)
						{
							if (ItemHinzufügen != null)
								this.contextMenuWork.MenuItems.Add(menuNeu);
							if (ItemBearbeiten != null)
								this.contextMenuWork.MenuItems.Add(menuBearbeiten);
							if (ItemLöschen != null)
								this.contextMenuWork.MenuItems.Add(menuLöschen);
							this.contextMenuWork.MenuItems.Add("-");
							this.contextMenuWork.MenuItems.Add(menuNeuNum);
							this.contextMenuWork.MenuItems.Add(menuZuklappen);
							this.contextMenuWork.MenuItems.Add(menuAufklappen2);
							this.contextMenuWork.MenuItems.Add(menuAufklappen3);
							contextMenuWork.Show(this, new Point(x,y));
							return;
						}
					}
					if (tlvi != null && tlvi.Tag != NeuItemTag) //wenn kein NeuItem
					{
						if (tlvi.Tag is TechnologiePosition)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem((((TechnologiePosition)(tlvi.Tag)).Arbeitsgang).Bezeichnung));
							objektArt = "Arbeitsgang";
						}
						else if (tlvi.Tag is PPS.Planung.Technologien.Technologie)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Planung.Technologien.Technologie)(tlvi.Tag)).Bezeichnung));
							objektArt = "Baugruppe";
						}
						else 
						if (tlvi.Tag is ArtikelModul.Artikel)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem(((ArtikelModul.Artikel)(tlvi.Tag)).Bezeichnung));
							objektArt = "Material";
						}
						else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem((((PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)(tlvi.Tag)).Ressource).Bezeichnung));
							objektArt = "Ressource";
						}
						else if (tlvi.Tag is PPS.Ressourcen.Maschine)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Ressourcen.Maschine)(tlvi.Tag)).Bezeichnung));
							objektArt = "Maschine";
						}
						else if (tlvi.Tag is PPS.Ressourcen.Arbeitskraft)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem(((PPS.Ressourcen.Arbeitskraft)(tlvi.Tag)).Bezeichnung));
							objektArt = "Arbeitskraft";
						}
						else if (tlvi.Tag is PPS.Planung.Technologien.FremdleistungTechPos)
						{
							this.contextMenuWork.MenuItems.Add(new MenuItem(((FremdleistungTechPos)(tlvi.Tag)).ArtikelBezeichnung));
							objektArt = "Fremdleistung";
						}
						if (this.contextMenuWork.MenuItems.Count > 0)
							this.contextMenuWork.MenuItems.Add(new MenuItem(Sprachtools.Translate("-")));
					}
					if (tlvi == null || tlvi.Tag == NeuItemTag)
					{
						if (ItemHinzufügen != null)
							this.contextMenuWork.MenuItems.Add(menuNeu);
					}
					else
					{
						this.menuPosbearbeiten = new MenuItem(Sprachtools.Translate("{0}  bearbeiten", objektArt), new System.EventHandler(this.OnPosBearbeiten));
						tlvi.Selected = true;
						if (ItemHinzufügen != null)
							this.contextMenuWork.MenuItems.Add(menuNeu);
						if (ItemBearbeiten != null)
						{
							
							if (tlvi.Tag is BaugruppenPosition)
								this.contextMenuWork.MenuItems.Add(menuBearbeiten);
							
							this.contextMenuWork.MenuItems.Add(menuPosbearbeiten);
						}
						if (ItemLöschen != null && tlvi.Tag is TechnologiePosition)
							this.contextMenuWork.MenuItems.Add(menuLöschen);
					}
					
					this.contextMenuWork.MenuItems.Add("-");
					this.contextMenuWork.MenuItems.Add(menuNeuNum);
					this.contextMenuWork.MenuItems.Add(menuZuklappen);
					this.contextMenuWork.MenuItems.Add(menuAufklappen2);
					this.contextMenuWork.MenuItems.Add(menuAufklappen3);
					contextMenuWork.Show(this, new Point(x,y));
				}
			}
			base.OnKeyDown (e);
		}

		/// <summary>
		/// Keys are compared against configurable bindings from FenvitoTastenBelegung. Paging runs
		/// even on a protected control and does not end processing. When unprotected, delete, new
		/// and edit are consumed (true); move keys call MoveItem and still reach the base. When
		/// protected, only the posting shortcut reaches the base, everything else returns false.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			//Unabhängig vom ReadOnly-Status können die Items umsortiert werden
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PageDown)) PageDown();
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PageUp)) PageUp();

			if (!this.Protected)
			{
				if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Del))
				{
					// Delete does nothing for the Neu row or without a selection; the key then
					// falls through to base processing.
					if (this.SelectedItems.Count != 0 && this.SelectedItems[0].Tag != NeuItemTag)
					{
						this.OnLöschen(this, new EventArgs());
						return true;
					}
				}
				else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Insert) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Neu))
				{
					this.OnNeu(this, new EventArgs());
					return true;
				}
				else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Insert) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Edit))
				{
					// A collapsed focused row is expanded first, which builds its children through
					// BeforeExpand, before ItemBearbeiten is raised.
					if (FocusedItem != null && FocusedItem.IsExpanded == false)
						FocusedItem.Expand();
					this.OnBearbeiten(this, new EventArgs());
					return true;
				}
				else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveDown)
					|| keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveDownAlternative))
				{
					// MoveItem checks CanMoveDown/CanMoveUp itself; the key is then passed on to
					// base processing.
					this.MoveItem(false);
				}
				else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveUp)
					|| keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveUpAlternative))
				{
					this.MoveItem(true);
				}
				return base.ProcessCmdKey (ref msg, keyData);
			}
			//falls nichts, dann schauen ob eine Aktion im Menü existiert
			else
			{
				if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PostingShortcut)
					&& base.ProcessCmdKey(ref msg, keyData))
					return true;
			}
			return false;
		}

		//Spaltengröße an das Ergebnis anpassen
		private void SpaltengrößenAnpassen(TreeListViewItem tlviOber, TreeListViewItem tlviUnter)
		{
			// The first column grows by the measured width of the child's Struktur text: 150 px
			// plus 80 px text gives 230 px. Any positive text width passes the comparison, so each
			// call widens the column.
			Graphics g = CreateGraphics();
			Size spalte = new Size(this.chEmpty.Width, this.Height);
			Size inhalt = g.MeasureString(tlviUnter.SubItems[chEmpty.Index].Text, tlviUnter.SubItems[chEmpty.Index].Font).ToSize();
			Size gesInhalt = new Size(spalte.Width + inhalt.Width, this.Height);

			if (gesInhalt.Width > spalte.Width )
				spalte = gesInhalt;

			this.chEmpty.Width = spalte.Width;
		}

		//Hintergrundfarbe zuweisen
		private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
		{
			// White for kinds not listed; otherwise the configured colour of the kind. The colour
			// is applied to the row and to each of its cells.
			Color c = Color.White;
			if (kennz == PPSItemKennzeichen.RessourcenItem)
				c = AktEinrichtung.FarbeRessourcen;
			else if (kennz == PPSItemKennzeichen.BaugruppenItem)
				c = AktEinrichtung.FarbeBaugruppen;
			else if (kennz == PPSItemKennzeichen.MaterialItem)
				c = AktEinrichtung.FarbeMaterial;
			else if (kennz == PPSItemKennzeichen.TechnologieItem)
				c = AktEinrichtung.FarbeTechnologie;
			else if (kennz == PPSItemKennzeichen.ArbeitsgangItem)
				c = AktEinrichtung.FarbeArbeitsgang;

			tlvi.BackColor = c;
			for (int i = 0; i < tlvi.SubItems.Count; i++)
				tlvi.SubItems[i].BackColor = c;
		}

		//Iconzuordnungsmethode
		private int IconZuornung(PositionsTyp posTyp, PPS.Enumerations.MatBgBezug materialBaugruppenBezug, TechnologiePosition techPos)
		{
			// Operations pick their icon by capability: own work only gives 0, outside service
			// only 1, both or neither 2. Technology and material rows pick by reference:
			// Ausbringgröße gives 3 or 5, Durchführungen 4 or 6. Resource types give 7,
			// Meilenstein 9, everything else 8, including an operation passed with a null techPos.
			if (posTyp == PositionsTyp.Arbeitsgang && techPos != null)
			{
				if (techPos.CanEigenleistung && !techPos.CanFremdleistung)
					return ICON_ARBEITSGANG_EIGEN;
				if (!techPos.CanEigenleistung && techPos.CanFremdleistung)
					return ICON_ARBEITSGANG_FREMD;
				return ICON_ARBEITSGANG_EIGEN_FREMD;
			}
			else if (posTyp == PositionsTyp.Technologie && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
				return ICON_TECHNOLOGIE_BEZUG_AUF_AG;
			else
				if (posTyp == PositionsTyp.Technologie && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
				return ICON_TECHNOLOGIE_BEZUG_AUF_TECH;
			else
				if (posTyp == PositionsTyp.Material && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
				return ICON_MATERIAL_BEZUG_AUF_AG;
			else
				if (posTyp == PositionsTyp.Material && materialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
				return ICON_MATERIAL_BEZUG_AUF_TECH;
			else
				if (posTyp == PositionsTyp.Maschine || posTyp == PositionsTyp.Mitarbeiter || posTyp == PositionsTyp.Werkzeuge
				|| posTyp == PositionsTyp.LohnPool || posTyp == PositionsTyp.MaschPool || posTyp == PositionsTyp.Arbeitskraftgruppe)
				return ICON_RESSOURCEN;
			else if (posTyp == PositionsTyp.Textzeile)
				return ICON_TEXTZEILE;
			else if (posTyp == PositionsTyp.Meilenstein)
				return ICON_MEILENSTEIN;
			return ICON_TEXTZEILE;
		}
		#endregion
		public int GetMaxPosNumber()
		{
			// Returns the highest top-level Position plus 10: rows 10, 20, 40 give 50, an empty
			// view gives 10. The SubItems count check skips rows with too few cells, such as the
			// single-cell Neu row; every other top-level Position text must parse as an integer.
			int maxNummer = 0;
			//über alle Items in der ersten Ebene
			foreach (TreeListViewItem tlvi in Items)
			{
				if (tlvi.Level == 0 && tlvi.SubItems != null && tlvi.SubItems.Count >= this.chPosition.Index)
					if (Int32.Parse(tlvi.SubItems[this.chPosition.Index].Text) > maxNummer)
						maxNummer = Int32.Parse(tlvi.SubItems[this.chPosition.Index].Text);
			}
			//Den nächstgrößeren Wert zurückgeben
			return maxNummer + 10;
		}

		public int GetMaxSubPosNumber(TreeListViewItem tlviParent)
		{
			// Same for direct children, using the last dash segment: children "10-10" and "10-30"
			// give 40; no children gives 10.
			int maxNummer = 0;
			//über alle Items der nächsten Ebene
			foreach (TreeListViewItem tlvi in tlviParent.Items)
			{
				if (tlvi.Level == tlviParent.Level + 1 && tlvi.SubItems != null && tlvi.SubItems.Count >= this.chPosition.Index)
				{
					String[] doppelPunkt = tlvi.SubItems[this.chPosition.Index].Text.Split('-'.ToString().ToCharArray(0, 1));
					if (maxNummer < Int32.Parse(doppelPunkt[doppelPunkt.Length -1]))
						maxNummer = Int32.Parse(doppelPunkt[doppelPunkt.Length -1]);
				}
			}
			//Den nächstgrößeren Wert zurückgeben
			return maxNummer + 10;
		}

		private void MarkItemAsOptional(TechnologieTreeListViewItem tlvi)
		{
			// Writes a red bold-italic marker into the Struktur column; MarkItemAsNonOptional
			// resets only the text.
			tlvi.SubItems[chEmpty.Index].Text = Sprachtools.Translate("optional"); 
			tlvi.SubItems[chEmpty.Index].ForeColor = Color.Red; 
			tlvi.SubItems[chEmpty.Index].Font = new Font("Arial", 8, FontStyle.Bold|FontStyle.Italic);

		}

		private void MarkItemAsNonOptional(TechnologieTreeListViewItem tlvi)
		{
			tlvi.SubItems[chEmpty.Index].Text = Sprachtools.Translate(""); 
		}

		//Der Reihe nach alle Items im SubItem Array für TreeListViewItem befüllen
		private TechnologieTreeListViewItem SubItemsFüllen(TechnologiePosition techPos)
		{
			// Builds a detached top-level operation row. The string array is sized to the column
			// count, so every SubItems index written below exists. The Position cell shows the
			// plain PositionsNummer, e.g. 30.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			tlvi.PosNumber = techPos.PositionsNummer.ToString();
			tlvi.PosTyp = PositionsTyp.Arbeitsgang;
			tlvi.PositionsString = techPos.PositionsNummer.ToString();
			if (techPos.IsOptional)
				MarkItemAsOptional(tlvi);
			else
				MarkItemAsNonOptional(tlvi);
			tlvi.Items.Sortable = false;

			//Subzeilen befüllen
			tlvi.SubItems[this.chPosition.Index].Text = techPos.PositionsNummer.ToString();
			tlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
			tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString(); 
			tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? "ja" : "nein"; 
			tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
			tlvi.SubItems[this.chBezeichnung2.Index].Text = "";
			// Quantities use Format.NKSMinAnzeige; fixed costs use the configured price decimals
			// and stay empty when 0; each time column stays empty when its value is null.
			tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
			tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
			tlvi.SubItems[chBaugruppe.Index].Text = techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja";
			//fixe Kosten werden aus den Ressourcen gebildet
			if (techPos.Arbeitsgang.FixeKosten != 0)
				tlvi.SubItems[this.chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS); 
			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
				tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS); 
			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
				tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS); 
			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
				tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS); 
			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
				tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS); 
			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
				tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS); 
			if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe)
				tlvi.SubItems[chZeichNr.Index].Text = ((Technologie)tlvi.Tag).BasisArtikel.Zeichnungsnummer;
			
			//Dummyitem für spätere Unteritems
			tlvi.Items.Add("");
			// The empty child added just before gives the row an expand marker; BeforeExpand later
			// clears it and builds the real children.
			tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);
			SetColor(tlvi, PPSItemKennzeichen.ArbeitsgangItem);
			// The Tag is set last; BeforeExpand, the menus, numbering and drag checks all dispatch
			// on it.
			tlvi.Tag = techPos;
			return tlvi;
		}

		//eine neue Position in der Anzeige darstellen (erste Ebene), nur zur Treeviewdarstellung
		public void PositionAnfügen(TechnologiePosition techPos, Technologie technologie)
		{
			// Keeps the technology that NewPosNumber writes renumbered positions back to.
			this.aktTechnologie = technologie;

			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);

			base.Items.Add(tlvi);
			// ItemsSortieren(tlvi) sorts the new row's own children; the top-level order comes
			// from SortBy, which ignores its arguments.
			ItemsSortieren(tlvi);			
			//Anzeige nach PositionsNummern sortieren
			this.SortBy(1, true);
		}

		//eine eingefügte Position in der Anzeige darstellen (erste Ebene), nur zur Treeviewdarstellung
		public void PositionAnfügen(TechnologiePosition techPos, TreeListViewItem insertBefore)
		{
			// After inserting before the given row the whole top level is renumbered: inserting
			// before 20 in 10, 20, 30 gives the new row 20 and shifts the others to 30 and 40.
			this.Items.InsertBefore(insertBefore, SubItemsFüllen(techPos));
			NewPosNumber();
		}

		public void PositionAnfügen(TreeListViewItem rootItem, TechnologiePosition techPos)
		{
			// Adds the operation as a child of rootItem and sorts rootItem's children by position
			// before sorting the top level.
			TechnologieTreeListViewItem tlvi = SubItemsFüllen(techPos);
			rootItem.Items.Add(tlvi);
			ItemsSortieren(rootItem);
			//Anzeige nach PositionsNummern sortieren
			this.SortBy(1, true);
		}

		/// <summary>
		/// Refreshes an existing row in place. An expanded row has its expand state remembered and
		/// is collapsed; children are dropped and a new placeholder added, then ItemAufklappen
		/// reopens it from the memo, rebuilding children through BeforeExpand. Unlike
		/// SubItemsFüllen, Position shows PositionsString (e.g. "10-20") and the colour is left
		/// unchanged.
		/// </summary>
		public void PositionUpdate(TechnologiePosition techPos, TechnologieTreeListViewItem tlvi)
		{
			if (tlvi != null)
			{
				TechnologieTreeListViewItemAufgeklapptMerker aufklappenMerker;
				if (tlvi.IsExpanded) 
				{
					aufklappenMerker = tlvi.AufgeklapptStatusMerkenSoGutEsEbenGeht();	
					tlvi.Collapse();
				}
				else
					aufklappenMerker = null;

				tlvi.Items.Clear();
				tlvi.AktuelleTechPosition = techPos;
				tlvi.PosTyp = PositionsTyp.Arbeitsgang;

				if (techPos.IsOptional)
					MarkItemAsOptional(tlvi);
				else
					MarkItemAsNonOptional(tlvi);

				tlvi.Items.Sortable = false;

				//Subzeilen befüllen
				tlvi.SubItems[this.chPosition.Index].Text = techPos.PositionsString;
				tlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString(); 
				tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? "ja" : "nein"; 
				tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
				tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
				tlvi.SubItems[chBaugruppe.Index].Text = techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja";
				//fixe Kosten werden aus den Ressourcen gebildet
				if (techPos.Arbeitsgang.FixeKosten != 0)
					tlvi.SubItems[this.chFixeKosten.Index].Text = techPos.Arbeitsgang.FixeKosten.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);

				//Dummyitem für spätere Unteritems
				tlvi.Items.Add("");
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);
				tlvi.Tag = techPos;
				this.SortBy(1, true);
				tlvi.ItemAufklappen(aufklappenMerker);
			}
		}

		public TechnologieTreeListViewItem PositionAnfügen(BaugruppenPosition bgPos)
		{
			// Builds a detached assembly row and returns it for the caller to add. With no
			// Technologie, an empty row without Tag is returned. Both optional states (selected or
			// not) mark the row as optional.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
			Technologie tech = bgPos.Technologie;
			if (tech != null)
			{
				tlvi.PosNumber = tech.Nummer.ToString();
				if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
					MarkItemAsOptional(tlvi);
				else
					MarkItemAsNonOptional(tlvi);

				tlvi.Items.Sortable = false;

				//Subzeilen befüllen
				tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString;
				tlvi.SubItems[chNummer.Index].Text = tech.Nummer.ToString();
				tlvi.SubItems[this.chTyp.Index].Text = (PositionsTyp.Technologie).Bezeichnung; 
				tlvi.SubItems[this.chKalkSperre.Index].Text = Sprachtools.Translate(""); 
				tlvi.SubItems[this.chBezeichnung.Index].Text = tech.Bezeichnung;
				if (bgPos.Technologie != null && bgPos.Technologie.BasisArtikel != null && bgPos.Technologie.BasisArtikel.DefaultVariante != null)
					tlvi.SubItems[this.chBezeichnung2.Index].Text = bgPos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				tlvi.SubItems[this.chZeichNr.Index].Text = tech.BasisArtikel.Zeichnungsnummer;



				tlvi.Items.Add("");
				if (bgPos.MengeFix != null)
					tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert);
				if (bgPos.GetMengeVar() != null)
					tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert);
				tlvi.SubItems[chFixeKosten.Index].Text = "";
				// Icon by the assembly's reference: Ausbringgröße gives 3, Durchführungen 4.
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null);
				tlvi.Tag = bgPos;
			}
			return tlvi;
		}

		//Teilmethode der EigenleistungBaugruppe
		public TechnologieTreeListViewItem PositionAnfügen(EigenleistungBaugruppe ebg)
		{
			// Builds a detached row for an assembly inside an operation. MengeVar and MengeFix are
			// read without null checks, so both must be set. An assembly whose technology has no
			// base article triggers a notification, but the row is still built without Bezeichnung
			// 2 and drawing number.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new String[this.Columns.Count]);
			tlvi.PosNumber = ebg.Baugruppe.Technologie.Nummer.ToString();
			if (ebg.IsOptional)
				MarkItemAsOptional(tlvi);
			else
				MarkItemAsNonOptional(tlvi);

			tlvi.Items.Sortable = false;

			//Subzeilen befüllen
			tlvi.SubItems[chNummer.Index].Text = ebg.Baugruppe.Technologie.Nummer.ToString();
			tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(ebg.MengeVar.Wert);
			tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(ebg.MengeFix.Wert);
			tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung; 
			tlvi.SubItems[this.chKalkSperre.Index].Text = Sprachtools.Translate(""); 
			tlvi.SubItems[this.chBezeichnung.Index].Text = ebg.Baugruppe.Technologie.Bezeichnung;
			if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel != null && ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante != null)
			{
				tlvi.SubItems[this.chBezeichnung2.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				tlvi.SubItems[this.chZeichNr.Index].Text = ebg.Baugruppe.Technologie.BasisArtikel.Zeichnungsnummer;
			}
			else if (ebg.Baugruppe.Technologie != null && ebg.Baugruppe.Technologie.BasisArtikel == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Inkonsistenz gefunden:\r\nDer Baugruppe '{0} - {1}' ist kein Artikel zugeordnet.", ebg.Baugruppe.Technologie.TechnologieNummer, ebg.Baugruppe.Technologie.Bezeichnung));
			}
			tlvi.SubItems[chFixeKosten.Index].Text = "";
			tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Technologie, ebg.BaugruppenBezug, null);
			
			//Dummyitem für spätere Unteritems
			tlvi.Items.Add("");
			tlvi.Tag = ebg;
			SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
			return tlvi;
		}

		//Unterpositionen, nur für TreeView
		public void UnterpositionAnfügen(TechnologieTreeListViewItem tlvi, object tag)
		{
			// Called from BeforeExpand after the row's children were cleared; dispatches on the
			// Tag. An operation gets materials, resources and assemblies when it allows own work,
			// and its outside service when it allows outside work. A Technologie gets its
			// positions, an assembly the operations of its technology, a resource pool or group
			// its members. Children are then numbered. Exceptions become a notification, leaving
			// the children built so far.
			try
			{
				if (tlvi.Tag != null)
				{
					if (tlvi.Tag is TechnologiePosition)
					{
						//1. Arbeitsgänge ->Material, Ressourcen...
						TechnologiePosition tp1 = tlvi.Tag as TechnologiePosition;   // der Arbeitsgang der Position über ttlvi bestimmt gerade die Materialien und Ressourcen die der Arbeitsgang hat
						if (tp1.CanEigenleistung)
						{
							// Children are read from the tag parameter rather than tp1;
							// BeforeExpand passes tlvi.Tag, so both refer to the same position.
							foreach (MaterialPosition matPos in ((TechnologiePosition)tag).MaterialCollection)
								AddMatBgCollection(tlvi, matPos, (TechnologiePosition)tag, matPos.Artikel);
							foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr in ((TechnologiePosition)tag).Arbeitsgang.Eigenleistung.Ressourcen)
								AddRessourcen(tlvi, (TechnologiePosition)tag, elr);
							foreach (BaugruppenPosition bgPos in ((TechnologiePosition)tag).BaugruppenCollection)
								AddMatBgCollection(tlvi, bgPos, (TechnologiePosition)tag, bgPos.Technologie);
						}
						if (tp1.CanFremdleistung)
						{
							/*Fremdleistungen*/
							this.AddFremdleistung(tlvi, tp1);
						}

					}
					//2. Technologie -> Arbeitsgang
					else if (tlvi.Tag is PPS.Planung.Technologien.Technologie)
					{
						// Walks the technology's positions from last to first when adding them as
						// children.
						for (int i = ((Technologie)tlvi.Tag).Positioncollection.Count - 1; i >= 0; i--)
							this.AddArbeitsgang(tlvi, ((Technologie)tlvi.Tag).Positioncollection[i]);
					}
					//3. Baugruppe -> Arbeitsgänge wie oben bei TechnologiePosition, bloß mit anderem Tag
					else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe)
					{
						foreach (TechnologiePosition tp in ((EigenleistungBaugruppe)(tlvi.Tag)).Baugruppe.Technologie.Positioncollection)
							this.AddArbeitsgang(tlvi, tp);
					}
					//4. Baugruppe aus einer anderen Technologie heraus: Arbeitsgang -> Arbeit, Material ...
					//5. wie 4., andere Oberfläche
					else if (tlvi.Tag is BaugruppenPosition)
					{
						foreach (TechnologiePosition techPos in ((BaugruppenPosition)(tlvi.Tag)).Technologie.Positioncollection)
							this.AddArbeitsgang(tlvi, techPos);
					}
					else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)
					{
						AddSubRessourcen(tlvi, tlvi.AktuelleTechPosition, (EigenleistungRessourcen)tlvi.Tag);
					}
				}
				// When there is more than one child and the first is tagged with a Technologie,
				// the children are re-added in their current order; they are copied out first
				// because the collection is cleared before re-adding.
				if (tlvi.Items.Count > 1 && tlvi.Items[0].Tag is Technologie)
				{
					ArrayList ar = new ArrayList();
					foreach (TreeListViewItem t in tlvi.Items)
						ar.Add(t);
					tlvi.Items.Clear();
					for (int i = 0; i < ar.Count; i++)
						tlvi.Items.Add((TreeListViewItem)ar[i]);
				}
				// Gives the children numbers like "20-10", "20-20" under a parent "20"; see
				// ItemNummerieren.
				ItemNummerieren(tlvi);
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
		#region Hilfsmethoden für unterpositionAnfügen
		private void AddArbeitsgang(TechnologieTreeListViewItem tlv, TechnologiePosition techPos)
		{
			if (techPos != null)
			{
				// Child operation row, built like SubItemsFüllen except that fixed costs use
				// NKSMinAnzeige and KomponentNr is set. The Position text written here is replaced
				// when UnterpositionAnfügen numbers the children.
				TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
				tlvi.AktuelleTechPosition = techPos;
				tlvi.KomponentNr = techPos.Arbeitsgang.Nummer;
				

				if (techPos.IsOptional)
					MarkItemAsOptional(tlvi);
				else
					MarkItemAsNonOptional(tlvi);

				//Subzeilen befüllen
				tlvi.SubItems[chPosition.Index].Text = tlvi.PositionsString; 
				tlvi.SubItems[chNummer.Index].Text = techPos.Arbeitsgang.Nummer; 
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.ToString();
				tlvi.SubItems[this.chKalkSperre.Index].Text = techPos.Kalkulationssperre ? "ja" : "nein"; 
				tlvi.SubItems[chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeige(techPos.MengeVar);
				tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeige(techPos.MengeFix);
				tlvi.SubItems[chBaugruppe.Index].Text = techPos.BaugruppenCollection.Count == 0 ? "nein" : "ja";
				//fixe Kosten werden aus den Ressourcen gebildet
				if (techPos.Arbeitsgang.FixeKosten != 0)
					tlvi.SubItems[this.chFixeKosten.Index].Text = Format.NKSMinAnzeige(techPos.Arbeitsgang.FixeKosten);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					tlvi.SubItems[this.chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					tlvi.SubItems[this.chWartezeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tlvi.SubItems[this.chUebergangszeit.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString("n" + zeitNKS);

				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Arbeitsgang, null, techPos);
				tlvi.Tag = techPos;
				//Dummyitem für spätere Unteritems
				tlvi.Items.Add("");
				SetColor(tlvi, PPSItemKennzeichen.ArbeitsgangItem);
				tlv.Items.Add(tlvi);
			}
		}

		// Baugruppen, Material und Meilenstein
		private void AddMatBgCollection(TechnologieTreeListViewItem parent, MatZuordnungBase bgPos, TechnologiePosition techPos, object tag)
		{
			// One row per material or assembly assignment. The Tag becomes the passed object,
			// which UnterpositionAnfügen sets to the Artikel for materials and the Technologie for
			// assemblies, so the menus name those, and expanding an assembly row takes the
			// Technologie branch. Only assembly rows get a placeholder child.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;
			tlvi.KomponentNr = bgPos.Nummer;
			

			if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
				MarkItemAsOptional(tlvi);
			else
				MarkItemAsNonOptional(tlvi);

			if (bgPos.MengeFix != null)
				tlvi.SubItems[this.chMengeFix.Index].Text = Format.NKSMinAnzeige(bgPos.MengeFix.Wert); 
			if (bgPos.GetMengeVar() != null)
				tlvi.SubItems[this.chMengeVar.Index].Text = Format.NKSMinAnzeige(bgPos.GetMengeVar().Wert); 
			
			if (bgPos is MaterialPosition)
			{
				MaterialPosition matPos = bgPos as MaterialPosition;
				tlvi.SubItems[this.chNummer.Index].Text = matPos.PrintNummer;
				tlvi.SubItems[this.chBezeichnung.Index].Text = matPos.PrintBezeichnung;
				// Direct articles skip the lookups of Beschreibung and drawing number.
				if (!matPos.IsDirektArtikel)
				{
					tlvi.SubItems[this.chBezeichnung2.Index].Text = matPos.Artikel.Beschreibung;
					if (matPos.Artikel.BasisArtikel != null)
						tlvi.SubItems[this.chZeichNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
				}
			}

			//Subzeilen befüllen
			tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
			if (bgPos is MaterialPosition)
			{
				// Customer-supplied material gets "(KBS)" appended to its type text.
				if (bgPos.IsKundenbeistellung)
					tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")"; 
				else
					tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Material.Bezeichnung; 
				tlvi.SubItems[chBauform.Index].Text = ((MaterialPosition)bgPos).Artikel.BasisArtikel.Bauform;
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Material, bgPos.MaterialBaugruppenBezug, null);
				SetColor(tlvi, PPSItemKennzeichen.MaterialItem);
			}
			else if (bgPos is BaugruppenPosition)
			{
				BaugruppenPosition bgp = bgPos as BaugruppenPosition;
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				tlvi.SubItems[this.chBezeichnung.Index].Text = bgPos.Bezeichnung;
				// Loads the variant article by VariantenID for each assembly row shown; when none
				// is found, Bezeichnung 2 stays empty.
				Artikel arti = Artikel.Load(bgp.VariantenID);
				if (arti != null)
					tlvi.SubItems[this.chBezeichnung2.Index].Text = arti.Beschreibung;
				tlvi.SubItems[this.chNummer.Index].Text = bgPos.Nummer;
				tlvi.SubItems[this.chBauform.Index].Text = ((BaugruppenPosition)bgPos).Technologie.BasisArtikel.Bauform;
				tlvi.SubItems[this.chZeichNr.Index].Text = ((BaugruppenPosition)bgPos).Technologie.BasisArtikel.Zeichnungsnummer;
				tlvi.Items.Add("");
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Technologie, bgPos.MaterialBaugruppenBezug, null);
				SetColor(tlvi, PPSItemKennzeichen.TechnologieItem);
			}
			tlvi.Tag = tag; //Baugruppenposition vom einbindenden Arbeitsgang
			parent.Items.Add(tlvi);
		}

		private void AddRessourcen(TechnologieTreeListViewItem parent, TechnologiePosition techPos, PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr)
		{
			// One row per resource. Labour (Arbeitskraft or Lohnpool) shows setup time only for an
			// Einrichter and unit labour time only for a Bearbeiter; machines and machine pools
			// show machine time and setup time whenever set. Pools and groups get their members
			// added at once, and expanding them later rebuilds the members through the
			// EigenleistungRessourcen branch.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;

			if (elr.Ressource is PPS.Ressourcen.Arbeitskraft || elr.Ressource is PPS.Ressourcen.Pool.Lohnpool)
			{
				if (elr.Einrichter && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					tlvi.SubItems[chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
				if (elr.Bearbeiter && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					tlvi.SubItems[chTSLohn.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + zeitNKS);
			}
			// Position is written from the row's PositionsString and replaced when the parent's
			// children are numbered.
			tlvi.SubItems[this.chNummer.Index].Text = elr.Ressource.Nummer; 
			tlvi.SubItems[this.chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
			tlvi.SubItems[this.chPosition.Index].Text = tlvi.PositionsString;
			if (elr.Ressource is PPS.Ressourcen.Maschine)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Maschine.ToString(); 
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Maschine, null, null);
			}
			else if (elr.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.MaschPool.ToString(); 
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					tlvi.SubItems[this.chTSMaschine.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + zeitNKS);
				if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					tlvi.SubItems[this.chTA.Index].Text = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + zeitNKS);
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.MaschPool, null, null);
				//Die Untermaschinen ausgeben
				this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is PPS.Ressourcen.Arbeitskraft)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString(); 
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
			}
			else if (elr.Ressource is PPS.Ressourcen.Pool.Lohnpool)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.LohnPool.ToString(); 
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.LohnPool, null, null);
				//Die Mitarbeiter ausgeben
				this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Arbeitskraftgruppe.ToString();
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Arbeitskraftgruppe, null, null);
				//Lohnpools und Mitarbeiter ausgeben
				this.AddSubRessourcen(tlvi, techPos, elr);
			}
			else if (elr.Ressource is PPS.Ressourcen.Werkzeug)
			{
				tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Werkzeuge.ToString(); 
				tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Werkzeuge, null, null);
			}
			this.SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
			// Tag is the resource assignment, so BeforeExpand can rebuild pool and group members
			// from it.
			tlvi.Tag = elr;
			parent.Items.Add(tlvi);
		}

		private void AddSubRessourcen(TechnologieTreeListViewItem parent, TechnologiePosition techPos, PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr)
		{
			// Adds one row per member of a worker group, wage pool or machine pool, tagged with
			// the member itself; other resource types add nothing. Member rows get no placeholder
			// child, so they cannot be expanded further.
			TechnologieTreeListViewItem tlvi;
			if (elr.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
			{
				foreach (PPS.Ressourcen.Arbeitskraft akList in ((PPS.Ressourcen.ArbeitskraftGruppe)elr.Ressource).ArbeitskraftListe)
				{
					tlvi = new TechnologieTreeListViewItem(new string [this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString(); 
					tlvi.SubItems[this.chNummer.Index].Text = akList.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = akList.Bezeichnung;
					tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
					this.SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = akList;
					parent.Items.Add(tlvi);
				}
			}
			else if (elr.Ressource is PPS.Ressourcen.Pool.Lohnpool)
			{
				foreach (PPS.Ressourcen.Arbeitskraft arbKraft in ((PPS.Ressourcen.Pool.Lohnpool)elr.Ressource).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem(new string [this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Mitarbeiter.ToString(); 
					tlvi.SubItems[this.chNummer.Index].Text = arbKraft.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = arbKraft.Bezeichnung;
					tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Mitarbeiter, null, null);
					this.SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = arbKraft;
					parent.Items.Add(tlvi);
				}
			}
			else if (elr.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
			{
				foreach (PPS.Ressourcen.Maschine maschine in ((PPS.Ressourcen.Pool.Maschinenpool)elr.Ressource).MemberList)
				{
					tlvi = new TechnologieTreeListViewItem(new string [this.Columns.Count]);
					tlvi.AktuelleTechPosition = techPos;
					tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Maschine.ToString(); 
					tlvi.SubItems[this.chNummer.Index].Text = maschine.Nummer;
					tlvi.SubItems[this.chBezeichnung.Index].Text = maschine.Bezeichnung;
					tlvi.ImageIndex = this.IconZuornung(PositionsTyp.Maschine, null, null);
					this.SetColor(tlvi, PPSItemKennzeichen.RessourcenItem);
					tlvi.Tag = maschine;
					parent.Items.Add(tlvi);
				}
			}
		}

		private void AddFremdleistung(TechnologieTreeListViewItem parent, TechnologiePosition techPos)
		{
			// A single row for the operation's outside service, filled from FLTechPos and tagged
			// with it, so the menus show its article name. No background colour is set for it.
			TechnologieTreeListViewItem tlvi = new TechnologieTreeListViewItem(new string[this.Columns.Count]);
			tlvi.AktuelleTechPosition = techPos;

			tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Fremdleistung.ToString() + (techPos.Arbeitsgang.IsLohnbearbeitung ? Sprachtools.Translate(" mit Beistellungen") : ""); 
			tlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Fremdleistung.ToString(); 
			tlvi.SubItems[this.chNummer.Index].Text = techPos.FLTechPos.ArtikelNummer;
			tlvi.SubItems[this.chBezeichnung.Index].Text = techPos.FLTechPos.ArtikelBezeichnung;
			tlvi.SubItems[this.chBezeichnung2.Index].Text = techPos.FLTechPos.ArtikelBezeichnung2;
			tlvi.SubItems[chZeichNr.Index].Text = techPos.FLTechPos.ArtikelZeichnungsnummer;			
			tlvi.Tag = techPos.FLTechPos;
			parent.Items.Add(tlvi);
		}
		#endregion
		/// <summary>
		/// Neunummerieren ohne Nachfrage
		/// </summary>
		public void NewPosNumber()
		{
			// Walks top-level rows in display order and gives the matching position in
			// aktTechnologie (found by PosID) 10, 20, 30…; every change is logged. Old 10, 30, 20
			// become 10, 20, 30, logging 30→20 and 20→30. Each position's conditions are set to
			// null, the loss the move dialogs warn about. Every non-Neu top-level row must be
			// tagged with a TechnologiePosition for the cast.
			int pos = 10;
			foreach (TreeListViewItem item in Items)
			{
				if (item.Tag != NeuItemTag)
				{
					TechnologiePosition t = (TechnologiePosition)item.Tag;

					TechnologiePosition realPos = null;
					if (this.aktTechnologie != null)
					{
						foreach (TechnologiePosition tp in this.aktTechnologie.Positioncollection)
							if (tp.PosID == t.PosID)
							{
								realPos = tp;
								break;
							}
						if (realPos != null)
						{
							if (realPos.PositionsNummer != pos)
							{
								WindowsControlLibrary.Logging.History.SaveLogInfo(Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", realPos.PositionsNummer.ToString(), pos.ToString()), aktTechnologie, HistoryTables.Technologie);
							}

							//Der Position die PositionsNummer zuordnen
							realPos.PositionsNummer = pos;
							realPos.PositionsString = pos.ToString();
							realPos.BedingungCollection = null;
							item.SubItems[chPosition.Index].Text = pos.ToString();
						}

						// The counter advances even when no matching position was found, so later
						// rows keep their display slot.
						pos += 10;
					}
				}
			}

			if (this.ReihenfolgeGeändert != null)
				this.ReihenfolgeGeändert(this, null);
		}

		/// <summary>
		/// Sorts the top level, numbers every non-Neu row 10, 20, 30…, writes the numbers to
		/// TechnologiePosition tags and saves them through their table, then numbers the loaded
		/// children. Unlike NewPosNumber it neither logs nor resets conditions. With one row or
		/// none nothing happens.
		/// </summary>
		public void NeuNummerieren()
		{
			/*NeuNummerierung der Positionen */
			this.BeginUpdate();
		    if (this.Items.Count > 1)
		    {
			    this.Items.Sort(true);
			    // Sorting is switched off while the position texts change and restored afterwards,
			    // followed by an explicit sort.
			    this.Sorting = SortOrder.None;
			    int pos = 0;
			    foreach (TreeListViewItem item in Items)
			    {
				    if (item.Tag != NeuItemTag)
				    {
					    pos += 10;
					    item.PositionsString = pos.ToString();
					    item.SubItems[chPosition.Index].Text = pos.ToString();
					    if (item.Tag is TechnologiePosition)
					    {
						    ((TechnologiePosition)item.Tag).PositionsNummer = pos;
						    ((TechnologiePosition)item.Tag).Row.Table.Update();
					    }
					    ItemNummerieren(item);
				    }
			    }
			    this.Sorting = SortOrder.Ascending;
			    this.SortBy(chPosition.Index, true);
			    if (this.ReihenfolgeGeändert != null)
				    this.ReihenfolgeGeändert(this, null);
		    }
			this.EndUpdate();
		}

		private void ItemNummerieren(TreeListViewItem tlviParent)
		{
			// Numbers loaded children recursively with the parent's string as prefix: under "20"
			// they become "20-10", "20-20", and their children "20-10-10". Single-cell rows such
			// as the empty placeholder neither get nor use a number. Operation tags also get the
			// new string and number and are saved through their table.
			int pos = 0;
			foreach (TreeListViewItem item in tlviParent.Items)
			{
				if (item.SubItems.Count > 1)
				{
					pos += 10;
					item.PositionsString = tlviParent.PositionsString + "-" + pos.ToString();
					item.SubItems[chPosition.Index].Text = item.PositionsString; 
				}
				if (item.Tag is TechnologiePosition)
				{
					((TechnologiePosition)item.Tag).PositionsString = tlviParent.PositionsString + "-" + pos.ToString();
					((TechnologiePosition)item.Tag).PositionsNummer = pos;
					((TechnologiePosition)item.Tag).Row.Table.Update();
				}
				ItemNummerieren(item);
			}
		}

		/// <summary>
		/// Verschieben der Positionen mittels Maus
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			// In add-dialog mode only the base drop handling runs. Otherwise the tree is collapsed
			// so only top-level rows remain, the dragged row is moved before the row under the
			// drop point, or to the end on empty space, then numbers are rewritten and the top
			// level sorted.
			if (this.TechPosAddDlgModus)
			{
				base.OnDragDrop (e);
				return;
			}
			/*deklarieren notwendiger Variablen und übergeben der Mausposition*/
			this.CollapseAll();
			base.OnDragDrop (e);
			// DragEventArgs coordinates are screen coordinates; GetItemAt needs client
			// coordinates.
			Point p = PointToClient(new Point(e.X, e.Y));
            TreeListViewItem ziel = GetItemAt(p.X, p.Y);
            // The drag payload must be a TechnologieTreeListViewItem; other data yields null here.
            TechnologieTreeListViewItem pos = (TechnologieTreeListViewItem)e.Data.GetData(typeof(TechnologieTreeListViewItem));

            /*abfragen ob ziel nicht die gleiche Position ist*/
            if (ziel != pos)
            {
				// When the move would separate a condition from its target position, the user must
				// confirm; No leaves the order unchanged but the tree stays collapsed.
				if (this.CheckDelBedingungOnDragDrop(ziel, pos))
				{
					DialogResult dlg = MessageBox.Show(Sprachtools.Translate("Achtung! Wenn Sie die diese Position verschieben gehen die Bedingungen zwischen den Positionen verloren!{0}Sie sollten nach dem Verschieben die Bedingungen prüfen!{1}Verschiebung der Position durchführen?", Environment.NewLine, Environment.NewLine), Sprachtools.Translate("Verschieben?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlg == DialogResult.No)
						return;
				}
				
				/*sich an die Stelle beziehen wo die selektierte Position hingezogen bzw. abgelegt wird*/
                this.Items.Remove (pos);
                if (ziel != null)
				{
					try
					{
						this.Items.InsertBefore(ziel, pos);
					}
					catch (Exception)
					{
						// InsertBefore fails when the drop target is not a valid place for the
						// row; the row has already been removed at this point.
						FenvitoEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden!"));
						return;
					}
				}
                else
                    this.Items.InsertBehind (this.Items[Items.Count - 1], pos);
				// Writes the new order back as 10, 20, 30… to the technology and the Position
				// cells.
				this.NewPosNumber();
                this.SortBy(this.chPosition.Index, true); 
                this.Update();
            }
		}

		protected override void OnDragOver(DragEventArgs e)
		{
            // Outside add-dialog mode every drag over the control is allowed as a move.
            if (!this.TechPosAddDlgModus)
                e.Effect = DragDropEffects.Move;
			base.OnDragOver (e);
		}

		/// <summary>
		/// Last row whose drag started, whatever the mode; it is kept after the drag ends.
		/// </summary>
		private TreeListViewItem lastDraggedItem;

		public TreeListViewItem LastDraggedItem
		{
			get { return this.lastDraggedItem; }
		}
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// Outside add-dialog mode the base handles the drag. In that mode a row with no
			// sibling on its level is not dragged, a top-level row starts a move drag, and a
			// deeper row produces a notice instead.
			TreeListViewItem tlvi = e.Item as TreeListViewItem;
			lastDraggedItem = tlvi;
			
			if (!TechPosAddDlgModus)
			{
				base.OnItemDrag(e);
				return;
			}

			if (this.GetPrevSibling(tlvi) == null && this.GetNextSibling(tlvi) == null) 
				return;

			if (tlvi.Level == 0)
			{
				base.OnItemDrag(e);
				base.DoDragDrop(e.Item, DragDropEffects.Move);
			}
			else
				FenvitoEvents.Notification(Sprachtools.Translate("Unterelemente dürfen nicht verschoben werden!"));
		}

		private void l_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void l_MouseMove(object sender, MouseEventArgs e)
		{
			// Starts a move drag for the row held in a Label's Tag while any mouse button is
			// pressed.
			if (e.Button != MouseButtons.None) //wenn man mit gedrückter Maustaste bewegt
			{
				base.DoDragDrop((TreeListViewItem)((Label)sender).Tag, DragDropEffects.Move);
			}
		}
		private void ItemsSortieren(TreeListViewItem tlvi)
		{
			// A null argument sorts the top-level rows, otherwise the row's children; a fresh
			// comparer on the Position column, ascending, is set each time.
			TreeListViewItemCollection itemsSort;
			if (tlvi == null)
			{
				itemsSort = this.Items;
			}
			else
			{
				itemsSort = tlvi.Items;
			}
			itemsSort.Comparer = new TechnologieTreeView.TechnologieListViewComparer();
			itemsSort.Comparer.Column = this.chPosition.Index;
			itemsSort.Comparer.SortOrder = SortOrder.Ascending;
			itemsSort.Sort(false);
		}

		private void TechnologieTreeView_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
		{
			// Rows with a Tag lose their children (placeholder or earlier build) and get them
			// rebuilt on every expand, so each opening reflects current data; rows without a Tag
			// keep their children.
			if (e.Item.Tag != null)
			{
				TreeListViewItem tlvi = e.Item;
				e.Item.Items.Clear();
				this.UnterpositionAnfügen(tlvi as TechnologieTreeListViewItem, tlvi.Tag);
			}
		}

		private bool CheckDelBedingungOnDragDrop(TreeListViewItem pos, TechnologieTreeListViewItem item)
		{
			// pos is the target row, item the moved one. Moving up (target number smaller): true
			// when item has a condition on a number from target up to but not including its own;
			// moving 40 before 20 with a condition on 30 gives true, on 10 false. Moving down:
			// walks back from the target through visible rows while their number is larger, true
			// if one has a condition on item's number. PosNumber texts must parse as integers.
			if (pos != null && pos != item && pos.PosNumber != null && item.PosNumber != null)
			{
				if (Int32.Parse(pos.PosNumber) < Int32.Parse(item.PosNumber))
				{
					TechnologiePosition tlPos = (TechnologiePosition)item.Tag;
					if (tlPos.BedingungCollection == null || tlPos.BedingungCollection.Count < 1)
						return false;

					//Es gibt Bedingungen, welche zwischen den Positionen aufgehoben werden
					foreach (BedingungPosition bedPos in tlPos.BedingungCollection)
					{
						if (bedPos.PosNummer >= Int32.Parse(pos.PosNumber) && bedPos.PosNummer < Int32.Parse(item.PosNumber))
							return true;
					}
				}
				else
				{
					TreeListViewItem parentTlVi = pos;
					while (Int32.Parse(parentTlVi.PosNumber) > Int32.Parse(item.PosNumber))
					{
						TechnologiePosition tlPos = (TechnologiePosition)parentTlVi.Tag;
						if (tlPos.BedingungCollection != null && tlPos.BedingungCollection.Count > 0)
						{
							foreach (BedingungPosition bedPos in tlPos.BedingungCollection)
							{
								if (bedPos.PosNummer == Int32.Parse(item.PosNumber))
									return true;
							}
						}
						// The backward walk ends at the first row or at the Neu row.
						if (parentTlVi.PrevVisibleItem == null)
							break;
						else
							parentTlVi = parentTlVi.PrevVisibleItem;

						if (parentTlVi == this.NeuItem)
							break;

					}
				}
			}
			return false;
		}

		/// <summary>
		/// Liefert das Vorgänger-Item auf der gleichen Ebene
		/// </summary>
		public TreeListViewItem GetPrevSibling(TreeListViewItem item)
		{
			// Scans the flat item list backwards for the first row with the same Level; it does
			// not stop at a parent boundary, so a same-level row under another parent also counts.
			if (item == null)
				return null;
			int level = item.Level;
			ListView lv = this;
			if (lv != null)
			{
				for (int i = item.Index - 1; i >= 0; i--)
				{
					TreeListViewItem ancestor = lv.Items[i] as TreeListViewItem;
					if (ancestor != null && ancestor.Level == level)
						return ancestor;
				}
			}
			return null;
		}

		/// <summary>
		/// Liefert das Nachfolger-Item auf der gleichen Ebene
		/// </summary>
		public TreeListViewItem GetNextSibling(TreeListViewItem item)
		{
			// Scans forward the same way as GetPrevSibling, returning the next row with the same
			// Level.
			if (item == null)
				return null;
			int level = item.Level;
			ListView lv = this;
			if (lv != null)
			{
				for (int i = item.Index + 1; i < lv.Items.Count; i++)
				{
					TreeListViewItem ancestor = lv.Items[i] as TreeListViewItem;
					if (ancestor != null && ancestor.Level == level)
						return ancestor;
				}
			}
			return null;
		}

		/// <summary>
		/// Liefert TRUE, wenn eine Position mit Hilfe des ContextMenues oder der Tasten „Umschalt Strg 8 und 7“ nach unten verschoben werden kann.
		/// Dann ist genau auf der gleichen Ebene eine weitere Position vorhanden. Ausnahme: Es sind mehrere Positionen ausgewählt.
		/// </summary>
		public bool CanMoveDown()
		{
			// True for exactly one selected top-level row that has a later top-level row.
			return this.SelectedItems.Count == 1 && this.SelectedItems[0].Level == 0 && GetNextSibling(this.SelectedItems[0]) != null;
		}

		/// <summary>
		/// Liefert TRUE, wenn eine Position mit Hilfe des ContextMenues oder der Tasten „Umschalt Strg 8 und 7“ nach oben verschoben werden kann.
		/// Dann ist genau auf der gleichen Ebene eine weitere Position vorhanden. Ausnahme: Es sind mehrere Positionen ausgewählt.
		/// </summary>
		public bool CanMoveUp()
		{
			// True for exactly one selected top-level row that is not the first row of the list.
			return this.SelectedItems.Count == 1 && this.SelectedItems[0].Level == 0 && this.SelectedIndices[0] > 0;
		}

		/// <summary>
		/// Diese Methode wird aufgerufen, wenn die Position mit Hilfe des ContextMenues oder der Tasten „Umschalt Strg 8 und 7“ verschoben werden können.
		/// Macht die Verschiebung
		/// </summary>
		public void MoveItem(bool bMoveUp)
		{
			// Swaps the selected top-level row with its top-level neighbour above or below. Both
			// rows are collapsed first so their children move with them and stepping through
			// visible rows lands on top-level rows; their expand state is restored afterwards.
			// After an optional confirmation the row is reinserted, numbers are rewritten, the top
			// level is sorted and both rows' children renumbered.
			if (bMoveUp && !CanMoveUp()) 
				return;
			if (!bMoveUp && !CanMoveDown()) 
				return;

			this.BeginUpdate();
			
			TechnologieTreeListViewItem tlviNachrücker = this.SelectedItems[0] as TechnologieTreeListViewItem;
			bool aufgeklapptNachrücker = tlviNachrücker.IsExpanded;
			tlviNachrücker.CollapseAll();
			bool aufgeklapptPlatzhalter = false;

			TreeListViewItem tlviPlatzhalter;
			if (bMoveUp) 
			{
				tlviPlatzhalter = tlviNachrücker.PrevVisibleItem;
				try
				{
					// Moving up steps back through visible rows until a top-level row is reached;
					// an exception during this search collapses the whole tree.
					while (tlviPlatzhalter.Level != 0)
						tlviPlatzhalter = tlviPlatzhalter.PrevVisibleItem;
					aufgeklapptPlatzhalter = tlviPlatzhalter.IsExpanded;
				}
				catch
				{
					this.CollapseAll();
				}
				tlviPlatzhalter.CollapseAll();
			}
			else
			{
				// Moving down can take the next visible row directly: the selected row was just
				// collapsed, so the next visible row is the following top-level row.
				aufgeklapptPlatzhalter = tlviNachrücker.NextVisibleItem.IsExpanded;
				tlviNachrücker.NextVisibleItem.CollapseAll();
				tlviPlatzhalter = tlviNachrücker.NextVisibleItem;
			}
			
			if (tlviPlatzhalter != null && tlviNachrücker != null) 
			{
				/*Abfragen ob ein Abbrechen und rückgängigmachen der Aktion notwendig ist*/
				if (this.CheckDelBedingungOnDragDrop(tlviPlatzhalter, tlviNachrücker))
				{
					DialogResult dlg = MessageBox.Show(Sprachtools.Translate("Achtung! Wenn Sie die diese Position verschieben gehen die Bedingungen zwischen den Positionen verloren!{0}Sie sollten nach dem Verschieben die Bedingungen prüfen!{1}Verschiebung der Position durchführen?", Environment.NewLine, Environment.NewLine), Sprachtools.Translate("Verschieben?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlg == DialogResult.No)
					{
						if (aufgeklapptNachrücker)
							tlviNachrücker.Expand();
						if (aufgeklapptPlatzhalter)
							tlviPlatzhalter.Expand();
						this.EndUpdate();	
						return; 
					}
				}
					/*Positionsverschiebung*/
				this.Items.Remove(tlviNachrücker);
				if (bMoveUp)
					this.Items.InsertBefore(tlviPlatzhalter, tlviNachrücker);
				else
					this.Items.InsertBehind(tlviPlatzhalter, tlviNachrücker);
				this.NewPosNumber();
				this.SortBy(chPosition.Index, true);
				/*NachrückerPositionsnummern*/
				if (aufgeklapptNachrücker)
					tlviNachrücker.Expand();
				if (aufgeklapptPlatzhalter)
					tlviPlatzhalter.Expand();
				// The two rows exchange their PosNumber texts and use them as PositionsString, so
				// their children get matching prefixes: moving 30 above 20 gives the moved row
				// "20" and its children "20-10", "20-20".
				String posNr = tlviNachrücker.PosNumber;
				tlviNachrücker.PosNumber = tlviPlatzhalter.PosNumber;
				tlviPlatzhalter.PosNumber = posNr;
				tlviPlatzhalter.PositionsString = tlviPlatzhalter.PosNumber;
				tlviNachrücker.PositionsString = tlviNachrücker.PosNumber;
				ItemNummerieren(tlviPlatzhalter);
				ItemNummerieren(tlviNachrücker);
			}
			this.EndUpdate();
			// Focus returns to the control and the moved row is selected again by identity, so
			// further move keys keep acting on it.
			this.Focus();
			/*Selektion im DropDown Menü*/
			for(int i = 0; i < this.Items.Count; i++)
				if (this.Items[i] == tlviNachrücker)
				{
					this.Items[i].Selected = true;
					this.Items[i].Focused = true;
					break;
				}
		}
	}
}
