/*
 * Shows one production order as a tree list view. Each row is a position, with its quantities,
 * status percent and a status icon, and the view offers context menu, double-click and key actions
 * that open booking dialogs or edit, add, delete, restore and reorder operations.
 * FertigungsauftragAnzeigen stores the order in the fa field and adds rows through
 * PositionAnfügen. PositionsDatenLaden writes each row's cells and sets its Tag. Child rows are
 * loaded only when a row is expanded, in OnExpand, which replaces a placeholder child. After an
 * action the affected row is refreshed through PositionAktualisierenProgress, or the owner is told
 * through OnUpdate so it can reload. Moving a first-level operation swaps position numbers inside
 * a database transaction and then reloads through the edit form.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.BDE;

namespace PPS.Fertigungsaufträge 
{
	/// <summary>
	/// Tree list of one order's positions. The handlers read the order from the fa field, which the
	/// FertigungsauftragAnzeigen overloads set. The edit form in FAEditForm is used for progress
	/// dialogs, reloading and focus.
	/// </summary>
	public class FertigungsauftragListView : PPSComponentTreeView
	{
		#region Konstanten für Icons
		/// <summary>
		/// Image indices into ilStatusIcons, which the IContainer constructor sets as
		/// SmallImageList. There are three groups (own production, external, stock) of five
		/// progress steps each (0, 25, 50, 75, 100 percent). Group g and step s therefore give
		/// index g*5+s; for example external at 50 percent is 1*5+2 = 7. GetIcon returns one of
		/// these values.
		/// </summary>
		private const int ICON_0_eigen = 0;
		private const int ICON_25_eigen = 1;
		private const int ICON_50_eigen = 2;
		private const int ICON_75_eigen = 3;
		private const int ICON_100_eigen = 4;

		private const int ICON_0_fremd = 5;
		private const int ICON_25_fremd = 6;
		private const int ICON_50_fremd = 7;
		private const int ICON_75_fremd = 8;
		private const int ICON_100_fremd = 9;

		private const int ICON_0_lager = 10;
		private const int ICON_25_lager = 11;
		private const int ICON_50_lager = 12;
		private const int ICON_75_lager = 13;
		private const int ICON_100_lager = 14;
		#endregion

		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBezeichnung2;
		private System.Windows.Forms.ColumnHeader chFixeKosten;
		private System.Windows.Forms.ColumnHeader chSollmenge;
		private System.Windows.Forms.ColumnHeader chEigenfertigung;
		private System.Windows.Forms.ColumnHeader chFremdfertigung;
		private System.Windows.Forms.ColumnHeader chLagerentnahme;
		private System.Windows.Forms.ColumnHeader chMengeEF;		
		private System.Windows.Forms.ColumnHeader chMengeFF;		
		private System.Windows.Forms.ColumnHeader chMengeLager;		
		private System.Windows.Forms.ColumnHeader chBezug;		
		private System.Windows.Forms.ColumnHeader chTechPosNummer;		
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chUAfertigZu;
		private System.Windows.Forms.ImageList ilStatusIcons;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chIstmenge;
		private System.Windows.Forms.ColumnHeader chAGSollmenge;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chAusschuss;
		private System.Windows.Forms.ColumnHeader chNacharbeit;
		private System.Windows.Forms.ColumnHeader chMehrarbeit;
		private System.Windows.Forms.ColumnHeader chBaugruppe;
		private System.Windows.Forms.ColumnHeader chZeichnNr;

		/// <summary>
		/// Order shown in the list, assigned by both FertigungsauftragAnzeigen overloads. The menu,
		/// drag, key and refresh code reads its status, main position and technology.
		/// </summary>
		protected Fertigungsauftrag fa;

		/// <summary>
		/// Edit form that owns this list, set through EditForm. MoveItem calls its MengenVerrechnen
		/// and FertigungsauftragLaden directly, so moving rows needs it set. The other callers
		/// check it for null first.
		/// </summary>
		private FertigungsauftragEditForm	FAEditForm;
		private PPSEinrichtung				aktPPSEinrichtung;
		private bool						nurBDE;
		/// <summary>
		/// Backs KontextmenüAnzeigen. When it is false, OnMouseUp returns at once, so no context
		/// menu is shown.
		/// </summary>
		private bool						kontextmenü	    = true;
		/// <summary>
		/// True while a FertigungsauftragAnzeigen overload fills the list. During that time
		/// PositionsDatenLaden skips fap.LoadMengen, so a full load does not reload quantities row
		/// by row. Later refreshes through KnotenAktualisieren do reload them.
		/// </summary>
		private bool                        isLoading;
		private Point                       currentMousePosition;

		/// <summary>
		/// Set by miBearbeiten and miHinzufügen just before OnUpdate is raised, so an OnUpdate
		/// handler can read which position was edited or extended.
		/// </summary>
		public FertigungsauftragPosition AktuellePosition;

		/// <summary>
		/// Fetched once on first access and cached in aktPPSEinrichtung. PositionsDatenLaden uses
		/// it for the colour of fully booked rows.
		/// </summary>
		private PPSEinrichtung AktPPSEinrichtung
		{
			get
			{
				if ( aktPPSEinrichtung != null )
					return aktPPSEinrichtung;

				return aktPPSEinrichtung = PPS.PPSEinrichtung.GetEinrichtung();
			}
		}

		public FertigungsauftragEditForm EditForm { get { return FAEditForm; } set { FAEditForm = value; } }
		public bool KontextmenüAnzeigen { get { return kontextmenü; } set { kontextmenü = value; } }
		public bool NurBDE { get { return nurBDE; } set { nurBDE = value; } }

		/// <summary>
		/// These menu items exist only when the IContainer constructor ran with a logged-in user.
		/// OnMouseUp and OnContextMenuAnpassen reset their Enabled flags before each showing.
		/// </summary>
		private MenuItem miEinlagerung;
		private MenuItem miLagerentnahme;
		private MenuItem miMaterialrückgabe;
		private MenuItem miBearbeiten;
		private MenuItem miHinzufügen;
		private MenuItem miLöschen;
		private MenuItem miLöschenRückgängig;
		private MenuItem miLagermonitor;
		private MenuItem miBde;
		private MenuItem miBemerkungen;
		private MenuItem miFremdleistung;
		private MenuItem miAGFertigstellen;

		/// <summary>
		/// miBearbeiten, miHinzufügen, miLöschen, miLöschenRückgängig and miAGFertigstellen invoke
		/// this event without a null check, so a subscriber must be attached before those actions
		/// run. The other callers check for null.
		/// </summary>
		public event EventHandler OnUpdate;

		/// <summary>
		/// Registers with the container and builds the columns first. Without a current user it
		/// stops there, so the icons, menu items, expand handlers and column types are not set up
		/// and the menu item fields stay null.
		/// </summary>
		public FertigungsauftragListView(IContainer container)
		{
			container.Add(this);
			InitializeComponent();

			if (User.Current == null)
				return;

			SmallImageList = ilStatusIcons;

			miAGFertigstellen   = new MenuItem(Sprachtools.Translate("Arbeitsgang fertigstellen"), new EventHandler(miAGFertigstellen_Click));
			miEinlagerung 		= new MenuItem(Sprachtools.Translate("Einlagerung"), new EventHandler(miEinlagerung_Click));
			miLagerentnahme 	= new MenuItem(Sprachtools.Translate("Materialentnahme"), new EventHandler(miLagerentnahme_Click));
			miMaterialrückgabe	= new MenuItem(Sprachtools.Translate("Materialrückgabe"), new EventHandler(miMaterialrückgabe_Click));
			miBearbeiten 		= new MenuItem(Sprachtools.Translate("Bearbeiten"), new EventHandler(miBearbeiten_Click));
			miHinzufügen 		= new MenuItem(Sprachtools.Translate("Arbeitsgang hinzufügen"), new EventHandler(miHinzufügen_Click));
			miLöschen 			= new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(miLöschen_Click));
			miLöschenRückgängig	= new MenuItem(Sprachtools.Translate("Gelöschten Arbeitsgang wiederherstellen"), new EventHandler(miLöschenRückgängig_Click));
			miLagermonitor 		= new MenuItem(Sprachtools.Translate("Lagermonitor"), new EventHandler(miLagermonitor_Click));
			miBde				= new MenuItem(Sprachtools.Translate("Betriebsdatenerfassung"), new EventHandler(miBDE_Click));
			miBemerkungen		= new MenuItem(Sprachtools.Translate("Bemerkungen"), new EventHandler(miBemerkungen_Click));
			miFremdleistung		= new MenuItem(Sprachtools.Translate("Fremdleistung"), new EventHandler(miFremd_Click));

			// The dash entries add separators, which split the menu into editing, completion,
			// stock, shop floor data, external service and remarks groups.
			contextMenu.MenuItems.Add( miHinzufügen );
			contextMenu.MenuItems.Add( miBearbeiten );
			contextMenu.MenuItems.Add( miLöschen );
			contextMenu.MenuItems.Add( miLöschenRückgängig );
			contextMenu.MenuItems.Add("-");
			contextMenu.MenuItems.Add( miAGFertigstellen );
			contextMenu.MenuItems.Add("-");
			contextMenu.MenuItems.Add( miEinlagerung );
			contextMenu.MenuItems.Add( miLagerentnahme );
			contextMenu.MenuItems.Add( miMaterialrückgabe );
			contextMenu.MenuItems.Add( miLagermonitor );
			contextMenu.MenuItems.Add("-");
			contextMenu.MenuItems.Add( miBde );
			contextMenu.MenuItems.Add("-");
			contextMenu.MenuItems.Add( miFremdleistung );
			contextMenu.MenuItems.Add("-");
			contextMenu.MenuItems.Add( miBemerkungen );

			// OnExpand loads child rows on demand. Both handlers resize the columns after a row
			// opens or closes.
			AfterExpand                 += new TreeListViewEventHandler( OnExpand );
			AfterCollapse               += new TreeListViewEventHandler( OnCollapse );

			// Only the position-number column gets a column type. The other entries keep the
			// enum's default value.
			FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[this.Columns.Count];
			spaltenTypen[chTechPosNummer.Index] = FenvitoColumnTypes.Positionsnummer;
			SetColumnTypes(spaltenTypen);
		}

		/// <summary>
		/// Builds the columns only. The context menu, status icons, lazy child loading and column
		/// types set up by the other constructor are absent here.
		/// </summary>
		public FertigungsauftragListView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Adds one position as a row, under parent or at top level when parent is null. Deleted
		/// positions are skipped. A top-level row is expanded at once.
		/// </summary>
		private void PositionAnfügen( FertigungsauftragPosition fap, TreeListViewItem parent )
		{
			// gelöschte Positionen nicht mit anzeigen
			if (fap.Deleted)
				return;

			// One empty cell per column, so PositionsDatenLaden can write any cell by its column
			// index.
			TreeListViewItem tlvi = new TreeListViewItem( new string[this.Columns.Count] );

			PositionsDatenLaden( tlvi, fap );

			// Only a top-level assembly and an operation get a placeholder child (a row of its own,
			// without a position in Tag), which gives the row its expand arrow before its children
			// are loaded. OnExpand swaps it for the real children, and refresh code skips it.
			// Deeper assemblies and materials are leaves here, so they never get children loaded.
			if( ( fap.Typ == PositionsTyp.Technologie && parent == null ) || fap.Typ == PositionsTyp.Arbeitsgang )
				tlvi.Items.Add( new TreeListViewItem( "" ) );

			if( parent == null )
			{
                Items.Add( tlvi );
                tlvi.Expand();
            }
			else
				parent.Items.Add( tlvi );
		}

		/// <summary>
		/// Drops the sign while keeping the unit. For example -5 in some unit becomes a new
		/// WertEinheit of 5 in that unit, and 0 or positive values are returned unchanged. Display
		/// uses it for target, scrap and EF/FF quantities.
		/// </summary>
		private WertEinheit abs( WertEinheit we )
		{
			if ( we.Wert < 0)
				return new WertEinheit(-we.Wert, we.AktEinheit);
			
			return we;
		}

		/// <summary>
		/// Fills the row's cells from fap according to its type, then sets the row colour, the
		/// status text and icon, the sub-order progress cell and finally Tag. Both adding rows and
		/// refreshing them go through here.
		/// </summary>
		private void PositionsDatenLaden( TreeListViewItem tlvi, FertigungsauftragPosition fap )
		{
			TechnologiePosition tp = fap.TechPosition;

			String sFormatMengen = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			String sFormatPreise = "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;

            // Outside a full load, quantities are reloaded first, so a refreshed row shows current
            // booking values.
            if (!isLoading)
                fap.LoadMengen();

			// Customer-supplied positions get the translated "KBS" suffix after their type, for
			// example "Material (KBS)".
			if (fap.IsKundenbeistellung)
				tlvi.SubItems[chArt.Index].Text = fap.Typ.ToString() + " (" + Sprachtools.Translate("KBS") + ")";
			else
				tlvi.SubItems[chArt.Index].Text = fap.Typ.ToString();


			tlvi.SubItems[chTechPosNummer.Index].Text	= fap.PositionsNummerText;

			// The operation count column is filled only for operations that have a technology
			// position.
			if ( fap.Typ == PositionsTyp.Arbeitsgang && tp != null )
				tlvi.SubItems[chAGSollmenge.Index].Text = Format.NKSMinAnzeige(fap.MengeAGSoll);

			tlvi.SubItems[chNummer.Index].Text			= fap.KomponentenNummer;
			tlvi.SubItems[chBezeichnung.Index].Text		= fap.Bezeichnung;
			tlvi.SubItems[chBezeichnung2.Index].Text	= fap.Bezeichnung2;

			// Operations always get their quantity figures. Material and assembly rows get them
			// only when a matching entry is found in the technology position.
			if (fap.Typ == PositionsTyp.Arbeitsgang)
			{
                if (tp != null)
                {
                    // "ja" only when the technology position has assemblies and this position also
                    // has sub-positions; for example assemblies present but no sub-positions gives
                    // "nein".
                    tlvi.SubItems[chBaugruppe.Index].Text = (tp.BaugruppenCollection.Count > 0 && fap.UnterPositionen.Count > 0) ? "ja" : "nein";
                }

                tlvi.SubItems[chSollmenge.Index].Text = Format.NKSMinAnzeige(abs(fap.SollMenge).Wert);
                tlvi.SubItems[chIstmenge.Index].Text = Format.NKSMinAnzeige(fap.IstMenge.Wert);
                tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(abs(fap.Ausschuss).Wert);
                tlvi.SubItems[chNacharbeit.Index].Text = Format.NKSMinAnzeige(fap.Nacharbeit.Wert);

                // Fixed costs of zero leave the cell blank rather than showing 0.
                if (fap.FixeKosten != 0)
                    tlvi.SubItems[chFixeKosten.Index].Text = Format.NKSMinAnzeige(fap.FixeKosten);

                if (fap.Mehrarbeit != null)
                {
                    tlvi.SubItems[chMehrarbeit.Index].Text = Format.NKSMinAnzeige(fap.Mehrarbeit.Wert);
                }
                tlvi.SubItems[chEigenfertigung.Index].Text = (fap.IstEigenfertigung   ? "Ja" : "Nein");
                tlvi.SubItems[chFremdfertigung.Index].Text = (fap.IstFremdfertigung   ? "Ja" : "Nein");
                tlvi.SubItems[chLagerentnahme.Index].Text = (fap.IstLagerentnahme    ? "Ja" : "Nein");
                tlvi.SubItems[chMengeEF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeEF).Wert);
                tlvi.SubItems[chMengeFF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeFF).Wert);
                tlvi.SubItems[chMengeLager.Index].Text = Format.NKSMinAnzeige(fap.MengeLager.Wert);
                tlvi.SubItems[chBezug.Index].Text = fap.Lieferant;
            }
			else if ( fap.Typ == PositionsTyp.Material ) 
			{
				// A material row is filled only when a material entry of its technology position
				// has the same MatZuOrdnungID as fap.TechPosMatZuordnungID. With no match, or no
				// technology position, the quantity cells stay empty.
				if ( tp != null && tp.MaterialCollection.Count > 0 )
				{
					foreach ( MaterialPosition mp in tp.MaterialCollection )
					{
						if ( mp.MatZuOrdnungID == fap.TechPosMatZuordnungID )
						{
							tlvi.SubItems[chSollmenge.Index].Text = Format.NKSMinAnzeige(abs(fap.SollMenge).Wert);
							tlvi.SubItems[chIstmenge.Index].Text = Format.NKSMinAnzeige(fap.IstMenge.Wert);
							tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(abs(fap.Ausschuss).Wert);
							tlvi.SubItems[chNacharbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Nacharbeit).Wert);

                            // For materials, extra quantity is shown only when both the position
                            // and its parent position have one. This reads OberPosition, so a
                            // material row is expected to have a parent.
                            if (fap.Mehrarbeit != null && fap.OberPosition.Mehrarbeit != null)
                            {
                            	tlvi.SubItems[chMehrarbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Mehrarbeit).Wert);
                            }

							tlvi.SubItems[chEigenfertigung.Index].Text = (fap.IstEigenfertigung   ? "Ja" : "Nein");
							tlvi.SubItems[chFremdfertigung.Index].Text = (fap.IstFremdfertigung   ? "Ja" : "Nein");
							tlvi.SubItems[chLagerentnahme.Index].Text = (fap.IstLagerentnahme    ? "Ja" : "Nein");
							tlvi.SubItems[chMengeEF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeEF).Wert);
							tlvi.SubItems[chMengeFF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeFF).Wert);

                            // Articles with a VariantenID above 1 show stock quantity, supplier
                            // and drawing number. All others show "-" in the stock columns, the
                            // same split miLagermonitor uses before opening the stock monitor.
                            if (fap.WaWiArtikel.VariantenID > 1)
							{
                                tlvi.SubItems[chMengeLager.Index].Text = Format.NKSMinAnzeige(fap.MengeLager.Wert);
                                tlvi.SubItems[chBezug.Index].Text = fap.Lieferant;
                                if (fap.WaWiArtikel.BasisArtikel != null)
                                    tlvi.SubItems[chZeichnNr.Index].Text = fap.WaWiArtikel.BasisArtikel.Zeichnungsnummer;
							}
                            else
                            {
                            	tlvi.SubItems[chLagerentnahme.Index].Text = "-";
                                tlvi.SubItems[chMengeLager.Index].Text = "-";
                                tlvi.SubItems[chBezug.Index].Text = "-";
                            }
                            break;
						}
					}
				}
			}
			else if ( fap.Typ == PositionsTyp.Technologie ) 
			{
				// With a technology position, an assembly row is filled only from the assembly
				// entry whose VariantenID equals the article's. Without one, the else branch fills
				// the figures unconditionally.
				if ( tp != null )
				{
					if ( tp.BaugruppenCollection.Count > 0 )
					{
						foreach ( BaugruppenPosition bp in tp.BaugruppenCollection )
						{
							if ( bp.VariantenID == fap.WaWiArtikel.VariantenID )
							{
								tlvi.SubItems[chSollmenge.Index].Text = Format.NKSMinAnzeige(abs(fap.SollMenge).Wert);
								tlvi.SubItems[chIstmenge.Index].Text = Format.NKSMinAnzeige(fap.IstMenge.Wert);
								tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(abs(fap.Ausschuss).Wert);
								tlvi.SubItems[chNacharbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Nacharbeit).Wert);
                                
                                if (fap.Mehrarbeit != null && fap.OberPosition.Mehrarbeit != null)
                                {
                                    tlvi.SubItems[chMehrarbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Mehrarbeit).Wert);
                                }

								tlvi.SubItems[chEigenfertigung.Index].Text = (fap.IstEigenfertigung   ? "Ja" : "Nein");
								tlvi.SubItems[chFremdfertigung.Index].Text = (fap.IstFremdfertigung   ? "Ja" : "Nein");
								tlvi.SubItems[chLagerentnahme.Index].Text = (fap.IstLagerentnahme    ? "Ja" : "Nein");
								tlvi.SubItems[chMengeEF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeEF).Wert);
								tlvi.SubItems[chMengeFF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeFF).Wert);
								tlvi.SubItems[chMengeLager.Index].Text = Format.NKSMinAnzeige(fap.MengeLager.Wert);
								tlvi.SubItems[chBezug.Index].Text = fap.Lieferant;
								if (fap.WaWiArtikel.BasisArtikel != null)
									tlvi.SubItems[chZeichnNr.Index].Text = fap.WaWiArtikel.BasisArtikel.Zeichnungsnummer;
								break;
							}
						}
					}
				}
				else
				{
					tlvi.SubItems[chSollmenge.Index].Text = Format.NKSMinAnzeige(abs(fap.SollMenge).Wert);
					tlvi.SubItems[chIstmenge.Index].Text = Format.NKSMinAnzeige(fap.IstMenge.Wert);
					tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(abs(fap.Ausschuss).Wert);
					tlvi.SubItems[chNacharbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Nacharbeit).Wert);

					if (fap.Mehrarbeit != null)
					{
						tlvi.SubItems[chMehrarbeit.Index].Text = Format.NKSMinAnzeige(abs(fap.Mehrarbeit).Wert);
					}

					tlvi.SubItems[chEigenfertigung.Index].Text = (fap.IstEigenfertigung ? "Ja" : "Nein");
					tlvi.SubItems[chFremdfertigung.Index].Text = (fap.IstFremdfertigung ? "Ja" : "Nein");
					tlvi.SubItems[chLagerentnahme.Index].Text = (fap.IstLagerentnahme ? "Ja" : "Nein");
					tlvi.SubItems[chMengeEF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeEF).Wert);
					tlvi.SubItems[chMengeFF.Index].Text = Format.NKSMinAnzeige(abs(fap.MengeFF).Wert);
					tlvi.SubItems[chMengeLager.Index].Text = Format.NKSMinAnzeige(fap.MengeLager.Wert);
					tlvi.SubItems[chBezug.Index].Text = fap.Lieferant;
				}
			}

			#region Färbung und Status
			// Fully booked rows (target minus actual at or below zero, for example target 10 and
			// actual 10) get the configured colour for withdrawn material. Other rows get the
			// protected or default background.
			bool artikelMitUAfertigZu = false;
			decimal dUAfertigZu = 0;

			if (fap.Typ == PositionsTyp.Arbeitsgang || fap.Typ == PositionsTyp.Technologie || fap.Typ == PositionsTyp.Material)
			{
				if ((fap.SollMenge - fap.IstMenge).Wert <= 0)
					PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, AktPPSEinrichtung.FarbeEntnommenesMaterial);
				else if (Protected)
					PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, FenvitoColors.ProtectedBackColor);
				else
					PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, FenvitoColors.DefaultBackColor);

				// Status percent and icon are set only once the order has been saved. Rows of a
				// new order keep an empty status cell and no icon index from here.
				if (!fa.IsNew)
				{
					tlvi.SubItems[chStatus.Index].Text = Sprachtools.Translate("{0}%", fap.StatusProzent.ToString("n0"));
					tlvi.ImageIndex = GetIcon(fap, tlvi);
				}

				// Sub-assembly rows other than the main position read their sub-order progress
				// from the database. When no record is returned, the cell is cleared below.
				if (!fap.IstHauptPosition && fap.Typ == PositionsTyp.Technologie)
				{
					FASollUndGutmenge sollUndGutmenge = Fertigungsauftrag.GetUASollUndGutmengeDB(fap);
					if (sollUndGutmenge != null)
					{
						dUAfertigZu = sollUndGutmenge.FertigZu;
						tlvi.SubItems[chUAfertigZu.Index].Text = Sprachtools.Translate("{0}%", dUAfertigZu.ToString("n0"));
						artikelMitUAfertigZu = true;
					}
				}
			}

			// Progress of 100 or more colours the cell light green; anything lower, for example
			// 80, colours it red.
			if (artikelMitUAfertigZu)
			{
				if (dUAfertigZu >= 100)
					tlvi.SubItems[chUAfertigZu.Index].BackColor = Color.LightGreen;
				else
					tlvi.SubItems[chUAfertigZu.Index].BackColor = Color.Red;
			}
			else
				tlvi.SubItems[chUAfertigZu.Index].Text = "";

			// Tag is set last. Rows without a Tag are the placeholder children, which OnExpand,
			// KnotenAktualisieren and PositionAktualisieren recognise that way.
			tlvi.Tag = fap;
			#endregion
		}

		/// <summary>
		/// Sets the Status cell colour and returns an icon index. The colour starts red. It turns
		/// yellow when there is an external service record, and light green when that record has
		/// follow-up article positions, when the row is the main position of a completed order, or
		/// at 100 percent. The icon comes from the percent band first and then from the type and
		/// the first positive quantity. For example, an operation at 60 percent with MengeEF 0 and
		/// MengeFF 3 gives ICON_50_fremd.
		/// </summary>
		private int GetIcon( FertigungsauftragPosition fap, TreeListViewItem tlvi )
		{
			// Rot ist der Default
			tlvi.SubItems[chStatus.Index].BackColor = Color.Red;

			if ((fap.Fremdleistung != null) )
			{
				// Färbung für Fremdleistung
				tlvi.SubItems[chStatus.Index].BackColor = Color.Yellow;

				// Wenn Folge Artikel vorhanden, dann Grün
				if ( fap.Fremdleistung.FolgeArtikelPositionen.Count > 0 )
				{
					tlvi.SubItems[chStatus.Index].BackColor = Color.LightGreen;
				}
			}

			// Hauptposition eines abgeschlossenen Auftrags grün färben
			if (fap.OberPosition == null && (fap.Typ == PositionsTyp.Technologie) && (fap.FEAuftrag.Status == FertigungsauftragStatus.Abgeschlossen) )
			{
				tlvi.SubItems[chStatus.Index].BackColor = Color.LightGreen;
			}

			// The bands are exactly 0, below 50 (negative values included), 50 to below 75, 75 to
			// below 100, and 100 or more. A 30 percent value therefore gets a 25-step icon.
			decimal prozent = fap.StatusProzent;

			if (prozent == 0.0m)
			{
				if (fap.Typ == PositionsTyp.Material)
					return ICON_0_lager;
				else if (fap.Typ == PositionsTyp.Technologie)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_0_eigen;
					else if (fap.MengeLager.Wert > 0)
						return ICON_0_lager;
				}
				else if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_0_eigen;
					else if (fap.MengeFF.Wert > 0)
						return ICON_0_fremd;
				}
			}
			// Prozente können auch negativ sein
			else if (prozent < 50.0m)
			{
				if (fap.Typ == PositionsTyp.Material)
					return ICON_25_lager;
				else if (fap.Typ == PositionsTyp.Technologie)
				{
					if (fap.MengeEF.Wert > 0)
					    return ICON_25_eigen;
					else if (fap.MengeLager.Wert > 0)
						return ICON_25_lager;
				}
				else if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_25_eigen;
					else if (fap.MengeFF.Wert > 0)
						return ICON_25_fremd;
				}
			}
			else if (prozent < 75.0m)
			{
				if (fap.Typ == PositionsTyp.Material)
					return ICON_50_lager;
				else if (fap.Typ == PositionsTyp.Technologie)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_50_eigen;
					else if (fap.MengeLager.Wert > 0)
						return ICON_50_lager;
				}
				else if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_50_eigen;
					else if (fap.MengeFF.Wert > 0)
						return ICON_50_fremd;
				}
			}
			else if (prozent < 100.0m)
			{
				if (fap.Typ == PositionsTyp.Material)
					return ICON_75_lager;
				else if (fap.Typ == PositionsTyp.Technologie)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_75_eigen;
					else if (fap.MengeLager.Wert > 0)
						return ICON_75_lager;
				}
				else if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_75_eigen;
					else if (fap.MengeFF.Wert > 0)
						return ICON_75_fremd;
				}
			}
			else if (prozent >= 100.0m)
			{
				// GRUEN wenn fertig
				tlvi.SubItems[chStatus.Index].BackColor = Color.LightGreen;

				if (fap.Typ == PositionsTyp.Material)
					return ICON_100_lager;
				else if (fap.Typ == PositionsTyp.Technologie)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_100_eigen;
					else if (fap.MengeLager.Wert > 0)
						return ICON_100_lager;
				}
				else if (fap.Typ == PositionsTyp.Arbeitsgang)
				{
					if (fap.MengeEF.Wert > 0)
						return ICON_100_eigen;
					else if (fap.MengeFF.Wert > 0)
						return ICON_100_fremd;

					// A finished operation with neither own nor external quantity gets a 0-step
					// icon. Whether its technology position allows own work decides between own
					// and external.
					TechnologiePosition techPos = fap.TechPosition;
					if (techPos != null)
					{
						if (techPos.CanEigenleistung)
							return ICON_0_eigen;
						else
							return ICON_0_fremd;
					}
				}
			}
			// Reached when no branch returned. Examples are an assembly row with neither MengeEF
			// nor MengeLager above zero, or a type other than the three handled.
			return ICON_0_eigen;
		}


		#region Helferfunktionen
		/// <summary>
		/// Runs PositionAktualisieren under a progress dialog owned by FAEditForm. With
		/// techPosCaching, the order's technology position cache is switched off and on again
		/// before the refresh, as OnExpand does, and switched off in finally. Caching is therefore
		/// left off afterwards, even when an exception occurs.
		/// </summary>
		private void PositionAktualisierenProgress( TreeListViewItem tlvi, bool recurse, bool techPosCaching )
		{
			try
			{
			    if (fa != null)
			    {
                    if (techPosCaching)
                    {
                        fa.TechPositionCaching = false;
			        	fa.TechPositionCaching = true;
                    }
			    }

				// Sanduhr einblenden
				ProgressDialogAsync.StartProgressbar(FAEditForm, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
				PositionAktualisieren(tlvi, recurse);
			}
			finally
			{
				// Sanduhr verstecken
				ProgressDialogAsync.DisposeProgressbar();

			    if (fa != null)
			    {
                    if (techPosCaching)
                    {
			        	fa.TechPositionCaching = false;
                    }
			    }
			}
		}

		/// <summary>
		/// Refreshes one row, or every top-level row when tlvi is null, optionally with its loaded
		/// children. A placeholder row without Tag is ignored. The edit form first updates its
		/// stored quantity and completion values, and the list is repainted at the end.
		/// </summary>
		public void PositionAktualisieren( TreeListViewItem tlvi, bool recurse )
		{
			if (tlvi != null && tlvi.Tag == null)
				return;

			if (this.EditForm != null)
			{
                this.EditForm.SetEingelagerteMengeUndFertigZu();
			}

			if( tlvi == null)
			{
				foreach( TreeListViewItem tlvi2 in Items )
					KnotenAktualisieren( tlvi2, recurse );
			}
			else
				KnotenAktualisieren( tlvi, recurse );

			this.Refresh();
		}

		/// <summary>
		/// Casts Tag directly, so it must not receive a placeholder row. The recursion skips
		/// children without Tag, which also skips children that have not been loaded yet.
		/// </summary>
		private void KnotenAktualisieren( TreeListViewItem tlvi, bool recurse )
		{
			FertigungsauftragPosition fap = (FertigungsauftragPosition)tlvi.Tag;

			PositionsDatenLaden( tlvi, fap );

			if( recurse )
				foreach( TreeListViewItem tlvi2 in tlvi.Items )
					if( tlvi2.Tag != null )
						KnotenAktualisieren( tlvi2, true );
		}

		/// <summary>
		/// Removes only the row. miLöschen_Click first deletes the position in the order through
		/// fa.PositionLöschen.
		/// </summary>
		public void PositionLöschen( TreeListViewItem tlvi )
		{
			tlvi.Remove();
		}

		/// <summary>
		/// Columns of width 0 or below are skipped, so hidden columns stay hidden. The others get
		/// -2, the ListView value for automatic sizing.
		/// </summary>
		private void SpaltengrößenAnpassen()
		{
			foreach( ColumnHeader ch in Columns )
				if( ch.Width > 0 )
					ch.Width = -2;
		}

		/// <summary>
		/// Sorts a single level in ascending order: the top-level rows when tlvi is null, otherwise
		/// tlvi's children. The comparer reads each row's position from Tag and uses the column
		/// index only to check that both rows have enough cells.
		/// </summary>
		private void ItemsSortieren( TreeListViewItem tlvi )
		{
			TreeListViewItemCollection ic;
			if( tlvi == null )
				ic = this.Items;
			else
				ic = tlvi.Items;

			ic.Comparer = new FertigungsauftragListViewComparer();
			ic.Comparer.Column = chTechPosNummer.Index;
			ic.Comparer.SortOrder = SortOrder.Ascending;
			ic.Sort(false);
		}
		#endregion
		

		#region Auswahlspielerei
		/// <summary>
		/// Searches only the top-level rows for a position whose TechPosID equals id and selects
		/// the first match. When nothing matches, the current selection is cleared instead.
		/// </summary>
		public void AuswahlPosition( int id )
		{
			bool bGefunden = false;
			foreach( TreeListViewItem tlvi in Items )
			{
				FertigungsauftragPosition fap = (FertigungsauftragPosition) tlvi.Tag;
				if( fap.TechPosID == id )
				{
					tlvi.Selected = true;
					bGefunden = true;
					break;
				}
			}

			if(!bGefunden)
				AuswahlLöschen();
		}
		
		/// <summary>
		/// Deselects the first selected row only.
		/// </summary>
		public void AuswahlLöschen()
		{
			if( SelectedItems.Count > 0 )
				SelectedItems[0].Selected = false;
		}
		#endregion


		/// <summary>
		/// Zeigt einen ganzen Fertigungauftrag an, in der kompletten Form.
		/// </summary>
		public void FertigungsauftragAnzeigen( Fertigungsauftrag fa )
		{
			// When fa or its main position is null, returns without clearing, so the previously
			// shown order stays. Otherwise empties the list, stores the order and adds the main
			// position as the single top-level row, whose children arrive through OnExpand. It
			// then sorts and sizes the columns. isLoading is reset in finally, also on errors.
			try
			{
				if ( fa == null || fa.HauptPosition == null )
					return;

				isLoading = true;
				Empty();

				this.fa = fa;

				this.PositionAnfügen( this.fa.HauptPosition, null );

                ItemsSortieren( null );

				SpaltengrößenAnpassen();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
			    isLoading = false;
			}
		}

		public void FertigungsauftragAnzeigen( Fertigungsauftrag fa, ArrayList typen )
		{
			// Shows the positions of the requested types as a flat list, each as a top-level row.
			// Because parent is null, every assembly and operation row gets a placeholder child
			// and is expanded. A null order returns without clearing the list.
			if (fa == null)
				return;

            try
            {
                isLoading = true;
                Empty();

                this.fa = fa;
                foreach( FertigungsauftragPosition unterpos in fa.GetAllePositionen( typen ) )
                    PositionAnfügen( unterpos, null );

                ItemsSortieren( null );

                SpaltengrößenAnpassen();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                isLoading = false;
            }
		}

		#region Kontext-Menü

		/// <summary>
		/// A right click on a loaded order first disables every entry. On a row with a position it
		/// then enables entries through OnContextMenuAnpassen, unless the list is Protected, in
		/// which case everything stays off. A click on empty space is handled by the else branch.
		/// The position is stored even for other buttons.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			if (!KontextmenüAnzeigen)
				return;

			currentMousePosition = new Point( e.X, e.Y );

			TreeListViewItem tlvi = GetItemAt( e.X, e.Y );

			if( e.Button == MouseButtons.Right && fa != null)
			{
				miAGFertigstellen.Enabled	= false;
				miLagermonitor.Enabled		= false;
				miBde.Enabled				= false;
				miFremdleistung.Enabled		= false;
				miLagerentnahme.Enabled		= false;
                miEinlagerung.Enabled		= false;
				miBearbeiten.Enabled		= false;
				miHinzufügen.Enabled		= false;
				miLöschen.Enabled			= false;
				miLöschenRückgängig.Enabled	= false;
				miMaterialrückgabe.Enabled	= false;

				if(tlvi != null)
				{
					FertigungsauftragPosition fap = tlvi.Tag as FertigungsauftragPosition;

					// ist Protected = Lesezugriff
					if (!Protected && fap != null)
						OnContextMenuAnpassen( fap );
				}
				else
				{
					// Clicking empty space offers only adding an operation and restoring deleted
					// ones. Both require an editable list and the order to be created or released
					// for planning, and restoring also needs hidden sub-positions.
					miHinzufügen.Enabled		= !Protected && (fa.Status == FertigungsauftragStatus.Erstellt || fa.Status == FertigungsauftragStatus.Ausgesteuert);
					// Restoring needs the same conditions as adding, plus at least one hidden
					// sub-position under the main position. For example an editable order with no
					// hidden sub-positions enables only adding.
					miLöschenRückgängig.Enabled	= miHinzufügen.Enabled && fa.HauptPosition.VerdeckteUnterPositionen.Count > 0;
					miBearbeiten.Enabled		= false;
					miLöschen.Enabled			= false;
					miAGFertigstellen.Enabled	= false;
					miEinlagerung.Enabled		= false;
					miLagerentnahme.Enabled		= false;
					miMaterialrückgabe.Enabled	= false;
					miLagermonitor.Enabled		= false;
					miBde.Enabled				= false;
					miFremdleistung.Enabled		= false;
					miBemerkungen.Enabled		= false;
				}

				if (contextMenu.MenuItems.Count > 0)
					contextMenu.Show( this, new Point( e.X, e.Y ) );
			}
		}

		/// <summary>
		/// Editing entries (add, edit, delete, restore) depend on the order being created or
		/// released for planning. Booking entries mostly need Eingesteuert. For example a material
		/// row in a completed, unarchived order enables remarks, return and the stock monitor, but
		/// not withdrawal.
		/// </summary>
		private void OnContextMenuAnpassen( FertigungsauftragPosition fap )
		{
			FertigungsauftragStatus status = fa.Status;
			bool bearbeitbar = status == FertigungsauftragStatus.Erstellt || status == FertigungsauftragStatus.Ausgesteuert;

			// The main position can never be deleted, and only operations can be edited.
			miLöschen.Enabled			= bearbeitbar && !fap.IstHauptPosition;
			miBearbeiten.Enabled		= bearbeitbar && fap.Typ == PositionsTyp.Arbeitsgang;
			miHinzufügen.Enabled		= bearbeitbar;
			miLöschenRückgängig.Enabled	= bearbeitbar && fa.HauptPosition.VerdeckteUnterPositionen.Count > 0;
			miBemerkungen.Enabled		= true;
			miAGFertigstellen.Enabled	= false;
			miLagermonitor.Enabled		= false;
			miMaterialrückgabe.Enabled	= false;
			miBde.Enabled				= false;
			miFremdleistung.Enabled		= false;
			miLagerentnahme.Enabled		= false;
			miEinlagerung.Enabled		= false;

			if (fap.Typ == PositionsTyp.Arbeitsgang)
			{
				// External service needs an external quantity and either no actual quantity yet or
				// an existing external service record. For example MengeFF 5 and IstMenge 2
				// without a record disables it.
				miFremdleistung.Enabled	= fap.MengeFF.Wert > 0 && (!(fap.IstMenge.Wert > 0) || fap.Fremdleistung != null);
				miBde.Enabled			= status == FertigungsauftragStatus.Eingesteuert;

				// An own-work operation can be completed while its target is still above its
				// actual quantity. An external one only before any actual quantity and before a
				// service record exists. Both also require an unfinished operation and
				// Eingesteuert.
				if (fap.MengeEF.Wert > 0 && !(fap.SollMenge <= fap.IstMenge))
				{
					miAGFertigstellen.Enabled = fap.Status != (int)ArbeitsgangStatus.Fertiggestellt
						&& status == FertigungsauftragStatus.Eingesteuert;
				}
				else if (fap.MengeFF.Wert > 0 && fap.IstMenge.Wert == 0 && fap.Fremdleistung == null
					&& status == FertigungsauftragStatus.Eingesteuert
					&& fap.Status != (int)ArbeitsgangStatus.Fertiggestellt)
				{
					miAGFertigstellen.Enabled = true;
				}
			}
			else if (fap.Typ == PositionsTyp.Technologie)
			{
				// The main position offers only storage, in Eingesteuert or Abgeschlossen. It
				// returns early so that the withdrawal, return and stock monitor entries stay off.
				if (fap.IstHauptPosition)
				{
					miEinlagerung.Enabled = status == FertigungsauftragStatus.Eingesteuert || status == FertigungsauftragStatus.Abgeschlossen;
					return;
				}

				miLagerentnahme.Enabled		= status == FertigungsauftragStatus.Eingesteuert;
				// Material can also be returned after completion as long as the order is not
				// archived.
				miMaterialrückgabe.Enabled	= status == FertigungsauftragStatus.Eingesteuert
					|| (status == FertigungsauftragStatus.Abgeschlossen && !fa.IstArchiviert);
				miLagermonitor.Enabled		= true;
			}
			else if (fap.Typ == PositionsTyp.Material)
			{
				miLagerentnahme.Enabled = status == FertigungsauftragStatus.Eingesteuert;
				if (fap.WaWiArtikel != null)
				{
					miMaterialrückgabe.Enabled = status == FertigungsauftragStatus.Eingesteuert
						|| (status == FertigungsauftragStatus.Abgeschlossen && !fa.IstArchiviert);
				}
				miLagermonitor.Enabled = true;
			}
		}
		#endregion

		/// <summary>
		/// Opens the external service dialog for the first selected row and shows any error as a
		/// notification. The row is refreshed and OnUpdate raised afterwards, even when the dialog
		/// failed or was cancelled.
		/// </summary>
		private void miFremd_Click(object sender, EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
				return;

			TreeListViewItem lvi = SelectedItems[0];
			try
			{
				FremdfertigungsDialog dlg = new FremdfertigungsDialog((FertigungsauftragPosition)SelectedItems[0].Tag);
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(Sprachtools.Translate(ex.Message));
			}

			PositionAktualisierenProgress(lvi, false, true);

			if (this.OnUpdate != null)
				OnUpdate(this, new EventArgs());
		}

		/// <summary>
		/// Acts only on the main position of an order in Eingesteuert or Abgeschlossen. Before the
		/// storage dialog, a pre-calculation must exist. After the dialog, the edit form updates
		/// its positions.
		/// </summary>
		private void miEinlagerung_Click(object sender, EventArgs e)
		{
			if (fa == null)
				return;

			if (fa.Status != FertigungsauftragStatus.Eingesteuert && fa.Status != FertigungsauftragStatus.Abgeschlossen)
				return;

			if ( SelectedItems.Count == 0 )
				return;

			TreeListViewItem lvi = SelectedItems[0];
			FertigungsauftragPosition fap = lvi.Tag as FertigungsauftragPosition;
			if (fap == null)
				return;

			if (fap.IstHauptPosition)
			{
				Fertigungsauftrag auftrag = fap.FEAuftrag;

				// Without a pre-calculation the user is asked. "Yes" creates one for the total
				// quantity, stores its ID, marks it current and saves the order. "No" opens the
				// calculation form, and a chosen calculation is stored and saved.
				if (auftrag.Vorkalkulation == null)
				{
					if (MessageBox.Show(Sprachtools.Translate("Es ist noch keine Vorkalkulation vorhanden.\nSoll automatisch eine Vorkalkulation der Staffelgröße {0} generiert werden.", auftrag.MengeGesamt),
						Sprachtools.Translate("Hinweis Vorkalkulation"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
					{
						PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation = KalkulationForm.CreateKalkulation(auftrag.MengeGesamt, auftrag.Technologie, auftrag.AusschussNachProduktionsmenge, null, true);
						if (kalkulation != null && DatensatzToolkit.IsValidID(kalkulation.ID))
						{
							auftrag.Technologie.AktKalkulation = kalkulation;
							auftrag.VorkalkulationID = kalkulation.ID;
							PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalkActual(kalkulation.ID, auftrag.Technologie.ID);
							auftrag.SetModified();
							auftrag.Save();
						}
					}
					else
					{
						KalkulationForm kalkForm = new KalkulationForm(FAEditForm, auftrag.Technologie, auftrag.MengeGesamt, KalkFormModus.KalkulierenErlauben, KalkFormAutoNeu.Immer);
						kalkForm.ShowDialog();
						auftrag.Technologie.AktKalkulation = kalkForm.GewählteKalkulation;
						if (auftrag.Technologie.AktKalkulation != null)
						{
							auftrag.VorkalkulationID = auftrag.Technologie.AktKalkulation.ID;
							auftrag.SetModified();
							auftrag.Save();
						}
					}
				}

				// If both ways leave the order without a pre-calculation, the exception stops the
				// handler before the storage dialog opens.
				if (auftrag.Vorkalkulation == null)
					throw new Exception(Sprachtools.Translate("Für den Auftrag {0} wurde noch keine Vorkalkulation durchgeführt!\nBitte führen Sie zuerst eine Vorkalkulation aus.", auftrag.AuftragNummer));

				EinlagerungsDialog dlg = new EinlagerungsDialog(auftrag);
				dlg.ShowDialog();

				if (this.EditForm != null)
					this.EditForm.UpdatePositionen();
			}
		}

		/// <summary>
		/// Withdraws material for a material or assembly row through the withdrawal dialog. Any
		/// exception, including a missing allocation, is written to trace output and shown to the
		/// user.
		/// </summary>
		private void miLagerentnahme_Click(object sender, EventArgs e)
		{
			if (fa == null)
				return;

			if ( SelectedItems.Count == 0 )
				return;

			TreeListViewItem lvi = SelectedItems[0];
			FertigungsauftragPosition fap = lvi.Tag as FertigungsauftragPosition;
			if (fap == null)
				return;

			try
			{
				TechnologiePosition tp = fap.TechPosition;
				MatZuordnungBase zuordnung = null;

				if (fap.Typ == PositionsTyp.Material && tp.MaterialCollection.Count > 0)
				{
					foreach (MaterialPosition mp in tp.MaterialCollection)
					{
						// Matches by allocation ID. When the position has no allocation ID (0), it
						// matches instead by the same technology position ID and an article ID
						// equal to the entry's VariantenID.
						if (mp.MatZuOrdnungID == fap.TechPosMatZuordnungID
							|| (fap.TechPosMatZuordnungID == 0 && fap.TechPosID == mp.TechPosID && fap.WaWiArtikel.ID == mp.VariantenID))
						{
							zuordnung = mp;
							break;
						}
					}
				}
				else if (fap.Typ == PositionsTyp.Technologie && tp.BaugruppenCollection.Count > 0)
				{
					foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
					{
						if (bp.VariantenID == fap.WaWiArtikel.VariantenID)
						{
							zuordnung = bp;
							break;
						}
					}
				}

				if (zuordnung == null)
					throw new Exception(Sprachtools.Translate("Kein Material gefunden!"));

				// Quantities are reloaded before the dialog opens, so it starts from current
				// booked amounts.
				fap.LoadMengen();

				using (MaterialEntnahmeDialog dlg = new MaterialEntnahmeDialog(fa, fap, zuordnung, (Entnahmevorschlag)null))
				{
					// A dialog that refused the position (customer supply) has closed itself already.
					if (!dlg.IsDisposed && dlg.ShowDialog() == DialogResult.OK)
					{
						EntnahmeEinlagerungZuo entnahme = dlg.EntnahmeZuordnung;
						if (entnahme != null)
						{
							// The entry is added to the position and to the slip before booking.
							// If booking fails it is taken off the position again and the error
							// goes on to the outer handler.
							fap.Nummern.Add(entnahme);
							Materialentnahmeschein schein = dlg.MaterialEntnahmeSchein;
							schein.Positionen.Add(entnahme);
							try
							{
								schein.Entnahme(false);
							}
							catch
							{
								// A withdrawal that was not booked does not stay on the position.
								fap.Nummern.Remove(entnahme);
								throw;
							}
							PositionAktualisierenProgress(lvi, false, true);
						}
					}

					if (FAEditForm != null)
						FAEditForm.Select();
				}
			}
			catch (Exception ex)
			{
				// Errors here, including "no material found", go to trace output and are shown
				// to the user.
				System.Diagnostics.Trace.WriteLine(ex);
				FenvitoEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Return counterpart of miLagerentnahme_Click. The dialog is built from the position
		/// alone, and the booking goes through the order's withdrawal slip.
		/// </summary>
		private void miMaterialrückgabe_Click(object sender, EventArgs e)
		{
			if (fa == null)
				return;

			if ( SelectedItems.Count == 0 )
				return;

			TreeListViewItem lvi = SelectedItems[0];
			FertigungsauftragPosition fap = lvi.Tag as FertigungsauftragPosition;
			if (fap == null)
				return;

			try
			{
				fap.LoadMengen();

				using (MaterialEntnahmeDialog dlg = new MaterialEntnahmeDialog(fap, (Entnahmevorschlag)null))
				{
					// A dialog that refused the position (customer supply) has closed itself already.
					if (!dlg.IsDisposed && dlg.ShowDialog() == DialogResult.OK)
					{
						fap.Nummern.Add(dlg.EntnahmeZuordnung);
						try
						{
							fa.MaterialEntnahmeSchein.Rückgabe(dlg.EntnahmeZuordnung);
						}
						catch
						{
							// A return that was not booked does not stay on the position.
							fap.Nummern.Remove(dlg.EntnahmeZuordnung);
							throw;
						}
						PositionAktualisierenProgress(lvi, false, true);
					}

					if (FAEditForm != null)
						FAEditForm.Select();
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				FenvitoEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Moves a dragged first-level operation to the first-level row under the drop point. It
		/// ends without action unless the data holds a level-1 row and the main row has children.
		/// </summary>
		protected override void OnDragDrop( DragEventArgs e )
		{
			base.OnDragDrop( e );
			
			System.Drawing.Point pt;
			// Drop coordinates arrive in screen space and are converted before hit-testing.
			pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
			
			TreeListViewItem lvi = GetItemAt( pt.X, pt.Y );
			
			TreeListViewItem tlvi = (TreeListViewItem)e.Data.GetData(typeof(TreeListViewItem));

			if( tlvi == null || tlvi.Level != 1 )
				return;

			if (this.Items.Count < 1 
				|| this.Items[0].Items.Count < 1)
				return;

			// A drop outside any row maps to the first operation when the point lies above the
			// list (negative Y), and to the last operation otherwise.
			if( lvi == null )
			{
				if( pt.Y < 0 )
					lvi = Items[0].Items[0];
				else
					lvi = Items[0].Items[Items[0].Items.Count-1];
			}

			// The main row maps to its first child. A deeper row is walked back through visible
			// rows until a first-level row is reached. If no such row exists, the walk fails and
			// the drop ends.
			if( lvi.Level == 0 )
				lvi = lvi.Items[0];

			try
			{
				while( lvi.Level != 1 )
					lvi = lvi.PrevVisibleItem;
			}
			catch
			{
				return;
			}

			// iZ is the target index and iA the dragged row's index among the main row's children.
			int iZ = this.Items[0].Items.GetIndexOf( lvi );
			int iA = this.Items[0].Items.GetIndexOf( tlvi );

			// Logging vom Verschieben schreiben
			if (iZ != iA)
			{
                // The log always names the upper position first. For example, dragging index 4
                // onto index 1 logs row 1's number, then row 4's.
                FertigungsauftragPosition oFAPAlt = this.Items[0].Items[iZ].Tag as FertigungsauftragPosition;
                FertigungsauftragPosition oFAPNeu = this.Items[0].Items[iA].Tag as FertigungsauftragPosition;

                if ((oFAPNeu != null) && (oFAPAlt != null))
                {
                    History.SaveLogInfo(fa.VolleNummer + "   " + Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", (iZ > iA) ? oFAPNeu.PositionsNummer : oFAPAlt.PositionsNummer, (iZ < iA) ? oFAPNeu.PositionsNummer : oFAPAlt.PositionsNummer), fa, HistoryTables.Fertigungsauftrag);
                }
			}

			// Verschieben (aufwärts)	
			while( iZ < iA )
			{
				for( int i = 0; i < this.Items[0].Items.Count; i++ )
					this.Items[0].Items[i].Selected = ( i == iA );

				if( !MoveItem( true ) )
					return;

				--iA;
			}

			// Verschieben (abwärts)
			while( iZ > iA )
			{
				for( int i = 0; i < this.Items[0].Items.Count; i++ )
					this.Items[0].Items[i].Selected = ( i == iA );

				if( !MoveItem( false ) )
					return;

				++iA;
			}
		}

		protected override void OnDragOver( DragEventArgs e )
		{
			// Every drag over the list shows the move effect. OnDragDrop decides what is accepted.
			e.Effect = DragDropEffects.Move;
			base.OnDragOver( e );
		}

		protected override void OnItemDrag( ItemDragEventArgs e )
		{
			// Dragging starts only in an order that is created or released for planning, and only
			// for first-level rows. Deeper rows get a notice. In other statuses nothing happens.
			if (fa.Status == FertigungsauftragStatus.Erstellt
						|| fa.Status == FertigungsauftragStatus.Ausgesteuert)
			{
				TreeListViewItem tlvi = e.Item as TreeListViewItem;
				if( tlvi.Level == 1 )
				{
					base.OnItemDrag( e );
					this.DoDragDrop(e.Item, DragDropEffects.Move );
				}
				else
					FenvitoEvents.Notification( Sprachtools.Translate("Es dürfen nur Arbeitsgänge auf der ersten Ebene verschoben werden.") );
			}
		}

		private void l_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		private void l_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Expects sender to be a Label and drags its Tag while any mouse button is held.
			if ( e.Button != MouseButtons.None )
				DoDragDrop( ((Label)sender).Tag, DragDropEffects.Move );
		}

		/// <summary>
		/// The first expansion replaces the placeholder child with the real sub-positions. Later
		/// expansions keep the loaded children and only re-sort them. The technology position cache
		/// is reinitialised first and switched off at the end.
		/// </summary>
		private void OnExpand( object sender, TreeListViewEventArgs e )
		{
			// Cache der Technologiepositionen bei jedem Aufklappen neu initialisieren
			if (fa != null)
			{
				fa.TechPositionCaching = false;
                fa.TechPositionCaching = true;
			}

			TreeListViewItem tlvi = e.Item;
			if( tlvi.Items[0].Tag == null )
			{
				tlvi.Items.Clear();

                // Stock levels are cached while the children are built. The previous flag value is
                // restored in finally.
                bool loading = FertigungsauftragPosition.CacheLagerBestandFromDB;
                try
                {
                    FertigungsauftragPosition.CacheLagerBestandFromDB = true;

                    foreach( FertigungsauftragPosition fap in ((FertigungsauftragPosition)tlvi.Tag).UnterPositionen )
                        PositionAnfügen( fap, tlvi );
                }
                finally
                {
                    FertigungsauftragPosition.CacheLagerBestandFromDB = loading;
                }
			}

			ItemsSortieren( tlvi );

			SpaltengrößenAnpassen();

            if (fa != null)
            {
                fa.TechPositionCaching = false;
            }
		}

		private void OnCollapse( object sender, TreeListViewEventArgs e )
		{
			SpaltengrößenAnpassen();
		}
		
		#region MoveItem
		/// <summary>
		/// Swaps the selected first-level operation with its neighbour above or below. Numbers are
		/// swapped in the rows, the positions and the order's technology inside one transaction,
		/// then everything is saved. Afterwards the list is reloaded through the edit form and the
		/// moved position is reselected. Returns true only when the transaction committed.
		/// </summary>
		public bool MoveItem( bool bMoveUp )
		{
			bool bMoved = false;

			if( bMoveUp && !CanMoveUp() )
				return bMoved;
			else if( !bMoveUp && !CanMoveDown() )
				return bMoved;

			this.BeginUpdate();

			TreeListViewItem item = this.SelectedItems[0];
			// The rows are collapsed, so the visible neighbour is the sibling. Moving up walks
			// back to the previous first-level row; moving down takes the next visible row.
			item.CollapseAll ();

			TreeListViewItem prevItem = null;
			if( bMoveUp )
			{
				prevItem = item.PrevVisibleItem;
				try
				{
					while( prevItem.Level != 1 )
						prevItem = prevItem.PrevVisibleItem;
				}
				catch
				{
					this.CollapseAll();
				}
				prevItem.CollapseAll();
			}
			else
			{
				item.NextVisibleItem.CollapseAll();
				prevItem = item.NextVisibleItem;

			}

			int id = 0;
			if( prevItem != null && item != null )
			{
				FertigungsauftragPosition fap1 = (FertigungsauftragPosition)item.Tag;
				FertigungsauftragPosition fap2 = (FertigungsauftragPosition)prevItem.Tag;
				TechnologiePosition tp1 = fap1.TechPosition;
				TechnologiePosition tp2 = fap2.TechPosition;

				// "&&" binds tighter than "||". Moving up, tp2 moves back and tp1 forward; moving
				// down, it is the reverse. The warning names the forward-moving operation, and
				// "No" ends the move without changes.
				if ( bMoveUp 
					&& KonfliktBedingung( tp2, tp1 )
					|| !bMoveUp
					&& KonfliktBedingung( tp1, tp2) )
				{
					DialogResult dlgResult =  MessageBox.Show(
						Sprachtools.Translate(
						"Wenn Sie diese Position verschieben gehen Bedingungen des Arbeitsganges{0}"
						+ "'{1}' Positionen verloren!{2}Verschiebung der Position durchführen?" ,
						Environment.NewLine, 
						(bMoveUp) ? tp1.Arbeitsgang.ToString() : tp2.Arbeitsgang.ToString(),
						Environment.NewLine), 
						Sprachtools.Translate("Verschieben?"), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgResult == DialogResult.No)
					{
						this.EndUpdate ();
						return bMoved;
					}
				}

				// Everything up to Commit is one transaction. Any exception rolls it back and
				// shows an error dialog, leaving bMoved false. The reload below runs either way.
				User.Current.Datenbankverbindung.BeginTransaction();
				try
				{
					id = fap1.ID;
					
					// Zugriff auf FA-Technologie
					TechnologiePosition op = null, up = null;

					// op and up are the order technology's own entries with the IDs of tp1 and
					// tp2. The loop stops once both have been found, and they receive the new
					// numbers as well.
					int iFound = 0;
					foreach( TechnologiePosition techPos in fa.Technologie.Positioncollection )
					{
						if (techPos.ID == tp1.ID) 
						{
							iFound++;
							op = techPos;
						}
						else if (techPos.ID == tp2.ID)
						{
							iFound++;
							up = techPos;
						}

						if (iFound == 2)
							break;
					}
                    
					string sPositionsNummerText = item.SubItems[chTechPosNummer.Index].Text;
					item.SubItems[chTechPosNummer.Index].Text = prevItem.SubItems[chTechPosNummer.Index].Text;
					prevItem.SubItems[chTechPosNummer.Index].Text = sPositionsNummerText;
                    
					tp1.PositionsString = null;
					tp2.PositionsString = null;
					op.PositionsString = null;
					up.PositionsString = null;

					// With tp1 at 10 and tp2 and up at 20, this leaves tp1 and op at 20, and tp2
					// and up at 10.
					int iPosNR1 = tp1.PositionsNummer;
					tp1.PositionsNummer = tp2.PositionsNummer;
					op.PositionsNummer = up.PositionsNummer;
					tp2.PositionsNummer = iPosNR1;
                   
					up.PositionsNummer = iPosNR1;

					// The old text of fap1 is kept because fap1 receives fap2's text before fap2
					// is set.
					sPositionsNummerText = fap1.PositionsNummerText;

					// Das Speichern übernimmt die Positionsnummernverwaltung
					fap1.SetPositionsNummerRecursiveAndSave( fap2.PositionsNummerText );
					fap2.SetPositionsNummerRecursiveAndSave( sPositionsNummerText );
                                        
					// The children of both rows are renumbered from their parents' new text, then
					// the list is sorted by position number.
					ItemNummerieren( prevItem );
					ItemNummerieren( item );
					SortBy( chTechPosNummer.Index, true);
					fa.Technologie.UpdatePositionen();
					if (!fa.Editiermodus)
						fa.QueryEditmode();
					fa.Technologie.Save();

					// An ApplicationException from settling quantities is only reported and the
					// move still commits. Other exceptions roll back.
					try
					{
						FAEditForm.MengenVerrechnen();
					}
					catch( ApplicationException ex )
					{
						FenvitoEvents.Notification( ex.Message, Sprachtools.Translate("Arbeitsgänge verschieben") );
					}

					fa.Save();

					User.Current.Datenbankverbindung.Commit();
					
					bMoved = true;
				}
				catch( Exception ex )
				{
					User.Current.Datenbankverbindung.Rollback();

					ErrorDialog ed = new ErrorDialog( ex );
					ed.ExitOnButtonClick = false;
					ed.ShowDialog();
				}

				// Neu Laden
				FAEditForm.FertigungsauftragLaden(true);
				
				// verschobene Position wieder auswählen
				TreeListViewItem tMainE;
				// The reload rebuilds the rows, so the moved position is found again by the ID
				// saved before the swap. It is then selected and focused among the main row's
				// children.
				tMainE = Items[0];
				
				for (int j=0; (j < tMainE.Items.Count); j++)
				{
				    if (((FertigungsauftragPosition)tMainE.Items[j].Tag).ID == id)
				    {
					    tMainE.Items[j].Selected = true;
					    tMainE.Items[j].Focused = true;
					    break;
				    }
				}
			}
			
			this.EndUpdate ();
			this.Focus();
			
			return bMoved;
		}
		#endregion MoveItem


		#region MoveUp / MoveDown Gedönse

		public bool CanMoveDown()
		{
			// The next sibling is searched in the flat item list. For a first-level row this finds
			// the next operation under the main row.
			return ( SelectedItems.Count == 1 && SelectedItems[0].Level == 1 
				&& GetNextSibling( SelectedItems[0] ) != null );
		}

		public bool CanMoveUp()
		{
			// The main row sits at index 0 and the first operation at 1, so the first operation
			// cannot move up.
			return ( SelectedItems.Count == 1 && SelectedItems[0].Level == 1 
				&& this.SelectedIndices[0] > 1);
		}

		public TreeListViewItem GetNextSibling( TreeListViewItem item )
		{
			if ( item == null )
				return null;

			ListView lv;
			int level = item.Level;
			lv = this;

			if( lv != null )
			{
				for( int i = item.Index + 1; i < lv.Items.Count; ++i )
				{
					TreeListViewItem nextItem = lv.Items[i] as TreeListViewItem;
					if ( nextItem != null && nextItem.Level == level )
						return nextItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Recursively numbers the children of tlviParent as parent text plus "-" plus 10, 20 and
		/// so on. For example, parent "20" with two children gives "20-10" and "20-20". Placeholder
		/// rows have a single cell, so they are skipped without advancing the counter, though the
		/// recursion still enters them.
		/// </summary>
		private void ItemNummerieren( TreeListViewItem tlviParent )
		{
			int iNewNr = 0;
			foreach( TreeListViewItem tlvi2 in tlviParent.Items )
			{
				if( tlvi2.SubItems.Count > 1 )
				{
					iNewNr += 10;
					tlvi2.SubItems[chTechPosNummer.Index].Text = tlviParent.SubItems[chTechPosNummer.Index].Text + "-" + iNewNr;
				}

				ItemNummerieren( tlvi2 );
			}
		}

		/// <summary>
		/// Renumbers only the cell texts of the main row's children to 10, 20, 30 and so on. The
		/// positions themselves keep their numbers.
		/// </summary>
		public void NewPosNumber()
		{
			int i = 10;
			foreach( TreeListViewItem tlvi in Items[0].Items )
			{
				tlvi.SubItems[chTechPosNummer.Index].Text = i.ToString();
				i += 10;
			}
		}

		private void MessageKannNichtVerschieben()
		{
			FenvitoEvents.Notification( Sprachtools.Translate("Arbeitsgänge können nur in Aufträgen verschoben werden,\r\ndie den Status 'erstellt' oder 'ausgesteuert' besitzen."), Sprachtools.Translate("Arbeitsgänge verschieben"));
		}

		/// <summary>
		/// True when the operation moving forward has a condition whose PosNummer equals the number
		/// of the one moving back. A null or empty condition list gives false.
		/// </summary>
		private bool KonfliktBedingung(TechnologiePosition nachHintenTp, TechnologiePosition nachVornTp)
		{
			if (nachVornTp.BedingungCollection == null 
				|| nachVornTp.BedingungCollection.Count == 0)
				return false;

			foreach (BedingungPosition bp in nachVornTp.BedingungCollection)
			{
				if (bp.PosNummer == nachHintenTp.PositionsNummer)
					return true;
			}
			
			return false;
		}
		
		#endregion MoveUp / MoveDown Gedönse

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// The page keys work always. Move, delete and new keys work only when the list is not
			// Protected. Handled keys return true, so the base class does not process them again.
			if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextPage ) )
			{
				PageDown();
				return true;
			}
			else if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PrevPage ) )
			{
				PageUp();
				return true;
			}
			else if( !Protected )
			{
				if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveRecordUp) 
					|| keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveRecordUpControlOnly) )
				{
					if (fa.Status == FertigungsauftragStatus.Erstellt
						|| fa.Status == FertigungsauftragStatus.Ausgesteuert)
					{
						if (SelectedItems.Count > 0)
						{
							if (SelectedItems[0].PrevVisibleItem != null)
							{
								if (SelectedItems[0].Tag is FertigungsauftragPosition)
								{
									if (SelectedItems[0].PrevVisibleItem.Tag is FertigungsauftragPosition)
									{
										// Verschieben protokollieren
										History.SaveLogInfo(fa.VolleNummer + "   " + Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", ((FertigungsauftragPosition) SelectedItems[0].Tag).PositionsNummer, ((FertigungsauftragPosition) SelectedItems[0].PrevVisibleItem.Tag).PositionsNummer), fa, HistoryTables.Fertigungsauftrag);
									}
								}
							}
						}

						MoveItem(true);
					}
					else
					{
						MessageKannNichtVerschieben();
					}
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveRecordDown) 
					|| keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveRecordDownControlOnly) )
				{
					if (fa.Status == FertigungsauftragStatus.Erstellt
						|| fa.Status == FertigungsauftragStatus.Ausgesteuert)
					{
						if (SelectedItems.Count > 0)
						{
							if (SelectedItems[0].NextVisibleItem != null)
							{
								if (SelectedItems[0].Tag is FertigungsauftragPosition)
								{
									if (SelectedItems[0].NextVisibleItem.Tag is FertigungsauftragPosition)
									{
										// Verschieben protokollieren
										History.SaveLogInfo(fa.VolleNummer + "   " + Sprachtools.Translate("Arbeitsgang verschoben: Pos. {0} -> Pos. {1}", ((FertigungsauftragPosition) SelectedItems[0].Tag).PositionsNummer, ((FertigungsauftragPosition) SelectedItems[0].NextVisibleItem.Tag).PositionsNummer), fa, HistoryTables.Fertigungsauftrag);
									}
								}
							}
						}

						MoveItem(false);
					}
					else
					{
						MessageKannNichtVerschieben();
					}
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.DeleteRecord) 
					&& SelectedItems.Count > 0 )
				{
					// The delete key acts only with a selection. The new key always adds under the
					// main position through miHinzufügen_Click.
					miLöschen_Click(this, null);
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NewRecord)
					|| keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NewRecordControlOnly) )
				{
					miHinzufügen_Click(this, null);
					return true;
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				
				// The column layout is saved when the control is disposed, after the owned
				// components.
				SaveListViewColumns();
			}
			
			base.Dispose( disposing );
		}
		
		#region Vom Designer generiert InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PPS.Fertigungsaufträge.FertigungsauftragListView));
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chAGSollmenge = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.chSollmenge = new System.Windows.Forms.ColumnHeader();
			this.chEigenfertigung = new System.Windows.Forms.ColumnHeader();
			this.chFremdfertigung = new System.Windows.Forms.ColumnHeader();
			this.chLagerentnahme = new System.Windows.Forms.ColumnHeader();
			this.chMengeEF = new System.Windows.Forms.ColumnHeader();
			this.chMengeFF = new System.Windows.Forms.ColumnHeader();
			this.chMengeLager = new System.Windows.Forms.ColumnHeader();
			this.chBezug = new System.Windows.Forms.ColumnHeader();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chTechPosNummer = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chUAfertigZu = new System.Windows.Forms.ColumnHeader();
			this.chFixeKosten = new System.Windows.Forms.ColumnHeader();
			this.ilStatusIcons = new System.Windows.Forms.ImageList(this.components);
			this.chTree = new System.Windows.Forms.ColumnHeader();
			this.chIstmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusschuss = new System.Windows.Forms.ColumnHeader();
			this.chNacharbeit = new System.Windows.Forms.ColumnHeader();
			this.chMehrarbeit = new System.Windows.Forms.ColumnHeader();
			this.chBaugruppe = new System.Windows.Forms.ColumnHeader();
			this.chZeichnNr = new System.Windows.Forms.ColumnHeader();
			// 
			// chNummer
			// 
			chNummer.Text = "Nr.";
			// 
			// chAGSollmenge
			// 
			chAGSollmenge.Text = "AG Durchführ.";
			chAGSollmenge.TextAlign = HorizontalAlignment.Right;
			// 
			// chBezeichnung
			// 
			chBezeichnung.Text = "Bezeichnung";
			// 
			// chBezeichnung2
			// 
			chBezeichnung2.Text = "Bezeichnung 2";
			// 
			// chSollmenge
			// 
			chSollmenge.Text = "Vorgabe";
			chSollmenge.TextAlign = HorizontalAlignment.Right;
			// 
			// chEigenfertigung
			// 
			chEigenfertigung.Text = "EF";
			// 
			// chFremdfertigung
			// 
			chFremdfertigung.Text = "FF";
			// 
			// chLagerentnahme
			// 
			chLagerentnahme.Text = "Lager";
			// 
			// chMengeEF
			// 
			chMengeEF.Text = "Menge EF";
			chMengeEF.TextAlign = HorizontalAlignment.Right;
			// 
			// chMengeFF
			// 
			chMengeFF.Text = "Menge FF";
			chMengeFF.TextAlign = HorizontalAlignment.Right;
			// 
			// chMengeLager
			// 
			chMengeLager.Text = "Menge Lager";
			chMengeLager.TextAlign = HorizontalAlignment.Right;
			// 
			// chBezug
			// 
			chBezug.Text = "Bezug durch";
			// 
			// chArt
			// 
			chArt.Text = "Art";
			// 
			// chTechPosNummer
			// 
			chTechPosNummer.Text = "Positionsnr.";
			// 
			// chStatus
			// 
			chStatus.Text = "Status";
			chStatus.TextAlign = HorizontalAlignment.Right;
			// 
			// chUAfertigZu
			// 
			chUAfertigZu.Text = "UA fertig zu";
			chUAfertigZu.TextAlign = HorizontalAlignment.Right;
			// 
			// ilStatusIcons
			// 
			this.ilStatusIcons.ImageSize = new System.Drawing.Size(50, 16);
			this.ilStatusIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStatusIcons.ImageStream")));
			this.ilStatusIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// chFixeKosten
			// 
			chFixeKosten.Text = "fixe Kosten";
			chFixeKosten.TextAlign = HorizontalAlignment.Right;
			// 
			// chTree
			// 
			chTree.Text = "";
			// 
			// chIstmenge
			// 
			chIstmenge.Text = "Istmenge";
			chIstmenge.TextAlign = HorizontalAlignment.Right;
			// 
			// chAusschuss
			// 
			chAusschuss.Text = "Ausschuss";
			chAusschuss.TextAlign = HorizontalAlignment.Right;
			// 
			// chNacharbeit
			// 
			chNacharbeit.Text = "Nacharbeit";
			chNacharbeit.TextAlign = HorizontalAlignment.Right;
			// 
			// chMehrarbeit
			// 
			chMehrarbeit.Text = "Mehrmenge";
			chMehrarbeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// chBaugruppe
			//
			chBaugruppe.Text = "enthält Baugruppe";
			chBaugruppe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// chZeichnNr
			//
			chZeichnNr.Text = "Zeichnungsnummer";
			chZeichnNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// FertigungsauftragListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chTree,
				this.chTechPosNummer,
				this.chNummer,
				this.chBezeichnung,
				this.chBezeichnung2,
				this.chArt,
				this.chStatus,
				this.chUAfertigZu,
				this.chFixeKosten,
				this.chAGSollmenge,
				this.chSollmenge,
				this.chIstmenge,
				this.chAusschuss,
				this.chNacharbeit,
				this.chMehrarbeit,
				this.chEigenfertigung,
				this.chFremdfertigung,
				this.chLagerentnahme,
				this.chMengeEF,
				this.chMengeFF,
				this.chMengeLager,
				this.chBezug,
				this.chBaugruppe,
				this.chZeichnNr});
			IsSortable = true;
			DoubleClick += new System.EventHandler(this.FertigungsauftragListView_DoubleClick);
		}
		#endregion

		#region FertigungsauftragListViewComparer

		// Standardsortierung nach der Positionsnummer
		private class FertigungsauftragListViewComparer : ITreeListViewItemComparer
		{
			private int column;
			private SortOrder sortOrder;

			public int Column
			{
				get{ return column; }
				set{ column = value; }
			}

			public SortOrder SortOrder
			{
				get{ return sortOrder; }
				set{ sortOrder = value; }
			}

			/// <summary>
			/// Rows that are not TreeListViewItems, or that have too few cells, compare as equal.
			/// Placeholder rows have one cell and the position-number column is at index 1, so they
			/// compare as equal too. Otherwise the positions' PositionsNummer strings go through
			/// PositionsnummernComparer.CompareLetzteNummer, and the sign is flipped for any order
			/// other than ascending. Any exception makes the two rows equal.
			/// </summary>
			public int Compare( object x, object y )
			{
                try
                {
                    TreeListViewItem item1 = x as TreeListViewItem;
                    TreeListViewItem item2 = y as TreeListViewItem;

                    if (item1 == null || item2 == null)
                    {
                        return 0;
                    }
                    else if (item1.SubItems.Count <= column || item2.SubItems.Count <= column)
                    {
                        return 0;
                    }

                    string PosNr1 = ((FertigungsauftragPosition)item1.Tag).PositionsNummer;
                    string PosNr2 = ((FertigungsauftragPosition)item2.Tag).PositionsNummer;

                    int diff = PositionsnummernComparer.CompareLetzteNummer(PosNr1, PosNr2);

                    if (diff < 0)
                    {
                        return (this.SortOrder == SortOrder.Ascending) ? -1 : 1;
                    }
                    else if (diff > 0)
                    {
                        return (this.SortOrder == SortOrder.Ascending) ? 1 : -1;
                    }
                }
                catch (Exception)
                {
                }
                return 0;
			}
		}

		#endregion FertigungsauftragListViewComparer

		/// <summary>
		/// In an order that is created or released for planning, double-clicking the main row adds
		/// an operation and any other row edits. In Eingesteuert it opens the booking that fits the
		/// row. In Abgeschlossen only the main row opens storage. A Protected list skips both the
		/// editing and the booking branches.
		/// </summary>
		private void FertigungsauftragListView_DoubleClick(object sender, EventArgs e)
		{
			if (SelectedItems.Count == 0)
				return;
			if (!Protected)
			{
				if (fa.Status == FertigungsauftragStatus.Erstellt
					|| fa.Status == FertigungsauftragStatus.Ausgesteuert)
				{
					FertigungsauftragPosition tp = SelectedItems[0].Tag as FertigungsauftragPosition;
					if (tp != null && tp.IstHauptPosition)
						miHinzufügen_Click(sender, e);
					else 
						miBearbeiten_Click(null, EventArgs.Empty);
				}
			}

			if ((!Protected) && (fa.Status == FertigungsauftragStatus.Eingesteuert))
			{
				if (SelectedItems.Count == 0)
					return;
				FertigungsauftragPosition tp = SelectedItems[0].Tag as FertigungsauftragPosition;
					
				if (tp != null)
				{
					if (tp.Typ == PositionsTyp.Arbeitsgang)
					{
						// Operations whose technology position allows external service open that
						// dialog; all others open shop floor data entry.
						if (tp.TechPosition.CanFremdleistung)
							miFremd_Click(sender, e);
						else
							miBDE_Click(sender, e);
					}
					else if (tp.Typ == PositionsTyp.Material || (tp.Typ == PositionsTyp.Technologie && tp.IstLagerentnahme))
						miLagerentnahme_Click(sender, e);
					else if (tp.IstHauptPosition)
						miEinlagerung_Click(sender, e);
				}
			}
				// Aufträge, bei denen der Status abgeschlossen ist
			else if ((!Protected) && (fa.Status == FertigungsauftragStatus.Abgeschlossen))
			{
				FertigungsauftragPosition tp = SelectedItems[0].Tag as FertigungsauftragPosition;
				if (tp != null && tp.IstHauptPosition)
					miEinlagerung_Click(sender, e);
			}
		}

		/// <summary>
		/// Only operations are passed to fa.PositionBearbeiten. For other types the handler still
		/// sets AktuellePosition and raises OnUpdate. The expanded rows are recorded first and
		/// re-expanded after the update, with stock caching on, and the previous caching flag is
		/// restored in finally.
		/// </summary>
		private void miBearbeiten_Click(object sender, EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
				return;
			TreeListViewItem selectedItem = SelectedItems[0];

			// gewählte Position
			FertigungsauftragPosition selectedPos = (FertigungsauftragPosition)selectedItem.Tag;
            
			this.SuspendLayout();
			FertigungsauftragListViewItemAufgeklapptMerker flvIam = new FertigungsauftragListViewItemAufgeklapptMerker(this);

			if ( selectedPos.Typ == PositionsTyp.Arbeitsgang )
			{
				fa.PositionBearbeiten( selectedPos );
			}
			
			this.AktuellePosition = selectedPos;
			bool bSaveCaching = FertigungsauftragPosition.CacheLagerBestandFromDB;
			try 
			{
				FertigungsauftragPosition.CacheLagerBestandFromDB = true;
				this.OnUpdate(this, null);
				flvIam.Aufklappen(this);
			} 
			finally 
			{
				FertigungsauftragPosition.CacheLagerBestandFromDB = bSaveCaching;
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Always adds under the main position (the first row's Tag), whatever is selected. Then it
		/// redraws the whole order, raises OnUpdate and re-expands the rows recorded beforehand.
		/// </summary>
		private void miHinzufügen_Click(object sender, EventArgs e)
		{
			if ( Items.Count == 0 )
				return;
			FertigungsauftragPosition selectedPos	=  (FertigungsauftragPosition)Items[0].Tag ;

			this.SuspendLayout();
			FertigungsauftragListViewItemAufgeklapptMerker flvIam = new FertigungsauftragListViewItemAufgeklapptMerker(this);

			fa.NeuePositionAnfügen( selectedPos );

			this.FertigungsauftragAnzeigen( this.fa );

			AktuellePosition = selectedPos;
			bool bSaveCaching = FertigungsauftragPosition.CacheLagerBestandFromDB;
			try
			{
				FertigungsauftragPosition.CacheLagerBestandFromDB = true;
				OnUpdate(this, null);
				flvIam.Aufklappen(this);
			} 
			finally 
			{
				FertigungsauftragPosition.CacheLagerBestandFromDB = bSaveCaching;
			}

			// Alle wieder aufklappen
			this.ResumeLayout();
		}

		private void AufgeklapptStatusMerken()
		{

		}

		private void AufgeklapptStatusWiederherstellen()
		{
			
		}
        
		/// <summary>
		/// Restores each position chosen in the dialog, raises OnUpdate and saves the order. Any
		/// error is shown as a warning with its message, and nothing happens when the dialog is not
		/// confirmed.
		/// </summary>
		private void miLöschenRückgängig_Click(object sender, System.EventArgs e)
		{
			if(this.Items.Count == 0)
				return;
			
			ArbeitsgängeWiederherstellenDialog dlg = new ArbeitsgängeWiederherstellenDialog(fa);
			dlg.ShowDialog();

			if (dlg.DialogResult == DialogResult.OK)
			{
				try
				{
					foreach (FertigungsauftragPosition fap in dlg.Auswahl)
						fa.ArbeitsgangWiederherstellen(fap);

                    OnUpdate(this, null);

					fa.Save();
				}
				catch(Exception dlgExc)
				{
					// Meldung hier wichtig, sonst uninformative GUI-Exception durchgereicht!
					MessageBox.Show(Sprachtools.Translate("Beim Wiederherstellen eines Arbeitsganges ist ein Fehler aufgetreten.\r\n" + dlgExc.Message), 
						Sprachtools.Translate("Fehler beim Wiederherstellen"), 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// The row is removed only when the order reports the deletion as done. An
		/// ApplicationException is shown as a warning; other exceptions pass to the caller.
		/// </summary>
		private void miLöschen_Click(object sender, System.EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
				return;

			FertigungsauftragPosition selectedPos	=  (FertigungsauftragPosition)(SelectedItems[0]).Tag ;

			try	
			{
				if( fa.PositionLöschen( selectedPos ) )
				{
					PositionLöschen( SelectedItems[ 0 ] );
                    OnUpdate(this, null);
				}
			}
			catch( ApplicationException ex )
			{
				MessageBox.Show(ex.Message, "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		/// <summary>
		/// Opens the stock monitor without blocking for articles with a VariantenID above 1. Other
		/// articles get the notice that they have no stock keeping.
		/// </summary>
		private void miLagermonitor_Click(object sender, System.EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
			{
				return;
			}

			FertigungsauftragPosition selectedPos	=  (FertigungsauftragPosition)(SelectedItems[0]).Tag ;
			// Nur wenn Artikel gesetzt
			if (selectedPos.WaWiArtikel.VariantenID > 1)
			{
				LagerModul.LagerMonitorFormular monitor = new LagerModul.LagerMonitorFormular(selectedPos.WaWiArtikel);
				monitor.Show();
			}
			else
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Bei diesem Artikel handelt es sich um einen Direktartikel. Diese besitzen keine Lagerführung."), Sprachtools.Translate("Hinweis"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}

		/// <summary>
		/// Works only for operations. Edit mode is requested first and left in finally, even after
		/// errors. A position with an external quantity opens the external shop floor data dialog,
		/// otherwise the normal one. Confirming refreshes the row and raises OnUpdate, and an
		/// ApplicationException becomes a notification.
		/// </summary>
		private void miBDE_Click(object sender, System.EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
				return;

			TreeListViewItem lvi = SelectedItems[0];
			FertigungsauftragPosition fap = (FertigungsauftragPosition)lvi.Tag;

			if( fap.Typ != PositionsTyp.Arbeitsgang )
				return;

			// try und finally ==> Editmodus schliessen
			try
			{
				fap.QueryEditmode();
				// Fremdleistung braucht keine Prozentangaben
				if ((fap.MengeFF.Wert > 0))
				{
					using (FLBDEDialog newForm = new FLBDEDialog(fap))
					{
						if (newForm.ShowDialog() == DialogResult.OK)
						{
							PositionAktualisierenProgress(lvi, false, true);

							if (this.OnUpdate != null)
								OnUpdate(this, new EventArgs());
						}
					}
				}
				else
				{
					using (BDEDialog newForm = new BDEDialog(fap))
					{
						if (newForm.ShowDialog() == DialogResult.OK)
						{
							PositionAktualisierenProgress(lvi, false, true);

							if (this.OnUpdate != null)
								OnUpdate(this, new EventArgs());
						}
					}
				}
			}
			catch(ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				fap.LeaveEditmode();
			}
		}

		/// <summary>
		/// Opens the long text dialog modally for the order of the selected row's position.
		/// </summary>
		private void miBemerkungen_Click(object sender, EventArgs e)
		{
			if (SelectedItems.Count == 0)
			return;

			TreeListViewItem lvi   = SelectedItems[0];
			Fertigungsauftrag Auft = ((FertigungsauftragPosition) lvi.Tag).FEAuftrag;
			FertigungsauftragsLangtextDlg Dlg = new FertigungsauftragsLangtextDlg( Auft );
			Dlg.ShowDialog();
		}

		/// <summary>
		/// A position without history is completed at once with false. One whose actual quantity
		/// exceeds its target is completed with true. Otherwise the user chooses: "Yes" passes true
		/// for a full target/actual reconciliation, "No" passes false and "Cancel" does nothing.
		/// OnUpdate is raised in every case, including cancel.
		/// </summary>
		private void miAGFertigstellen_Click(object sender, System.EventArgs e)
		{
			if ( SelectedItems.Count == 0 )
				return;

			FertigungsauftragPosition selectedPos = (FertigungsauftragPosition) SelectedItems[0].Tag;

			if (selectedPos != null)
			{
				// Wird AG noch nicht gemeldet, dann nicht nachfragen sondern 
				// einfach als erledigt melden
				if (selectedPos.History.Count == 0)
				    selectedPos.Fertigstellen(false);
			    else
                {
                    if (selectedPos.IstMenge > selectedPos.SollMenge)
						selectedPos.Fertigstellen(true);
					else
					{
						DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie einen kompletten Soll-Ist-Abgleich durchführen (bestehende BDE-Meldungen werden überschrieben)?\r\n" 
							+ "Wählen Sie 'Nein', um die Planwerte der Ressourcen nur für die Differenz Soll - Ist zu verwenden."),
							Sprachtools.Translate("Arbeitsgang fertigstellen"),
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Warning);
						if (result != DialogResult.Cancel)
							selectedPos.Fertigstellen(result == DialogResult.Yes);
					}
				}
			}
			else
			{
				MessageBox.Show("Es wurde keine Fertigungsauftragsposition ausgewählt.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			OnUpdate(this, null);
		}
	}
}
