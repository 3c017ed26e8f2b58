/*
 * Lets the user choose, row by row, how each part of a technology is to be costed, using two
 * side-by-side tree lists. Initialize fills tlvKalkulation with a depth-first tree of positions,
 * materials, assemblies and external-service rows. Each row is tagged with its source object and a
 * status computed from that object. OrganizeMask then copies every row, in the same order, into
 * the narrow tlvMaske list as a flat list of status rows. A left click in the first 64 pixels of a
 * mask row picks one of four 16-pixel boxes, and the state machines below turn the row's current
 * status and that box into a new status. Both lists get the new status, the row's children are
 * rebuilt and the mask is rebuilt, while the scroll handlers keep the two lists row-aligned.
 * Validate walks the flat mask, and the stock cache htLagerbestand and MeldungsText are state
 * shared across calls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Data;
using PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	public class KalkulationsChoozer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Content tree; each item's Tag is the position, material, assembly or external-service
		/// object it shows, and its KalkulationStati is the current costing choice for that object.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationTreeView tlvKalkulation;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Status list with one row per content row, in the same depth-first order; rows are
		/// matched to content rows through the shared Tag object, not by index.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationmaskeTreeView tlvMaske;
		private System.Windows.Forms.ColumnHeader chMaske;
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ImageList ilRaster;
		private System.Windows.Forms.ColumnHeader chMengeVar;
		private System.Windows.Forms.ColumnHeader chMengeFix;
		/// <summary>
		/// The four labels sit at x = 8, 24, 40 and 56, one above each 16-pixel box band of the
		/// mask (boxes 0 to 3 as computed by GetClickedBoxByX); the constructor gives them
		/// translated tooltips.
		/// </summary>
		private WindowsControlLibrary.FenvitoLabel lbEL;
		private WindowsControlLibrary.FenvitoLabel lbLAG;
		private WindowsControlLibrary.FenvitoLabel lbFL;
		private System.Windows.Forms.ColumnHeader chMengeLager;
		private WindowsControlLibrary.FenvitoLabel lbOpt;
		private Technologie technologie;
		private System.Windows.Forms.ColumnHeader chMengeKBS;
		/// <summary>
		/// Collects notes produced while statuses are computed (see FindKalkulationStatusForBgPos);
		/// Initialize resets it, so after Initialize returns it holds only the notes for that
		/// technology.
		/// </summary>
		public string MeldungsText = "";

		/// <summary>
		/// Stock cache keyed by VariantenID with LagerMenge values, so each variant is queried from
		/// stock only once even if it appears in many rows; nothing in this control removes
		/// entries, so values fetched earlier are reused across later Initialize calls.
		/// </summary>
		private System.Collections.Hashtable htLagerbestand = new System.Collections.Hashtable();

		public KalkulationsChoozer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The mask draws its box images from ilRaster, which the designer code does not
			// attach, so this assignment must follow InitializeComponent.
			tlvMaske.SmallImageList = ilRaster;

			new ToolTip().SetToolTip(this.lbEL,Fenvito.Globalization.Sprachtools.Translate("Eigenleistung"));
			new ToolTip().SetToolTip(this.lbFL,Fenvito.Globalization.Sprachtools.Translate("Fremdleistung"));
			new ToolTip().SetToolTip(this.lbOpt,Fenvito.Globalization.Sprachtools.Translate("Optionalität"));
			new ToolTip().SetToolTip(this.lbLAG,Fenvito.Globalization.Sprachtools.Translate("Lagerentnahme - Einkauf"));
		}

		public KalkulationmaskeTreeView KalkulationMaskeTreeView
		{
			get
			{
				return tlvMaske;
			}
		}

		public KalkulationTreeView KalkulationTreeView
		{
			get
			{
				return tlvKalkulation;
			}
		}

		/// <summary>
		/// Entry point: throws on a null technology, clears both lists, builds the content tree and
		/// the mask, and returns whether any row offers a real choice, so a caller can skip showing
		/// the dialog when nothing can be changed.
		/// </summary>
		public bool Initialize(Technologie tech)
		{
			if(tech == null)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die zu kalkulierende Technologie ist nicht initialisiert!"));
			}

			MeldungsText = "";
			this.technologie = tech;
			tlvKalkulation.Items.Clear();
			tlvMaske.Items.Clear();

			// Sorting is switched off because the mask and content rows must keep insertion order
			// for their rows to line up and for the depth-first order Validate relies on.
			tlvKalkulation.Items.Sortable = false;
			tlvMaske.Items.Sortable = false;

			// The order matters: the content tree must exist before OrganizeMask copies its rows
			// and statuses into the mask.
			InsertTechnologie(this.technologie, null);
			OrganizeMask();

			return MustShowDialog(tlvMaske.Items);
		}
        
		//prüft ob der Dialog angezeigt werden soll
		private static bool MustShowDialog(TreeListViewItemCollection tlvic)
		{
			// Returns true at the first row whose status allows more than one possibility; the
			// recursion also visits nested mask items, and for an empty collection the result is
			// false.
			foreach(KalkulationMaskeTreeViewItem maskItem in tlvic)
			{
				if(KalkulationStati.HasItemMorePossibilities(maskItem.KalkulationStati))
				{
					return true;
				}

				if(MustShowDialog(maskItem.Items))
				{
					return true;
				}
			}
			
			return false;
		}

		//fügt die Zeilen der Technologie in die Listview ein 
		private void InsertTechnologie(Technologie tech, KalkulationTreeViewItem ktlviParent)
		{
			// Builds one content row per technology position, attaches it to the given parent or
			// to the root when the parent is null, then adds child rows according to the row's
			// status. The recursion continues through InsertBaugruppen, which calls back here for
			// each expanded assembly's technology.
			KalkulationTreeViewItem newItm;
			KalkulationStati stati;
			
			foreach(TechnologiePosition techPos in tech.Positioncollection)
			{
				stati = FindKalkulationStatusForTechPos(techPos);
				
				// The string array is sized to the column count so that every SubItems index taken
				// from a column header's Index exists.
				newItm = new KalkulationTreeViewItem(new string[tlvKalkulation.Columns.Count]);
				newItm.Items.Sortable = false;
				newItm.SubItems[chNummer.Index].Text = techPos.Arbeitsgang.ArbeitsgangNummer;
				newItm.SubItems[chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
				newItm.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.Bezeichnung;
				// The format is "n" plus the configured decimal places, e.g. 2 gives "n2" and
				// 1234.5 shows as 1,234.50 with the current culture's separators.
				newItm.SubItems[chMengeVar.Index].Text = techPos.MengeVar.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				newItm.SubItems[chMengeFix.Index].Text = techPos.MengeFix.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				// The Tag is what the mask, FindByTag, the Update methods and Validate use later
				// to identify and dispatch on the row.
				newItm.Tag = techPos;
				newItm.KalkulationStati = stati;

				if(ktlviParent == null)
				{
					tlvKalkulation.Items.Add(newItm);
				} 
				else 
				{
					ktlviParent.Items.Add(newItm);
				}
							
				// Only the status decides which children are listed; UpdateTechPos applies the
				// same two checks when the status changes.
				if(KalkulationStati.MustShowMaterialUndBaugruppen(stati))
				{
					InsertMaterialien(techPos,newItm);
					InsertBaugruppen(techPos,newItm);
				}

				if(KalkulationStati.MustShowFremdleistung(stati))
				{
					InsertFremdleistungArtikel(techPos, newItm);
				}
			}
		}

		//aktuallisiert die InhaltsListview in der TechPos evtl. verändert wird
		private void UpdateTechPos(KalkulationTreeViewItem ktlvi)
		{
			// Rebuilds the children of a position row after its status changed; clearing first
			// prevents duplicate child rows, and a non-position Tag throws before anything is
			// cleared.
			if(!(ktlvi.Tag is TechnologiePosition)) throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine Technologieposition!"));

			ktlvi.Items.Clear();
			
			if(KalkulationStati.MustShowMaterialUndBaugruppen(ktlvi.KalkulationStati))
			{
				InsertMaterialien((TechnologiePosition)ktlvi.Tag,ktlvi);
				InsertBaugruppen((TechnologiePosition)ktlvi.Tag,ktlvi);
			}

			if(KalkulationStati.MustShowFremdleistung(ktlvi.KalkulationStati))
			{
				InsertFremdleistungArtikel((TechnologiePosition)ktlvi.Tag, ktlvi);
			}
		}

		//aktualisiert die InhaltsListview in der Baugruppe wenn verändert wird
		private void UpdateBaugruppe(KalkulationTreeViewItem ktlvi)
		{
			// Same rebuild for an assembly row: its technology's positions are listed again only
			// if the new status allows them, otherwise the row is left without children.
			if(!(ktlvi.Tag is BaugruppenPosition)) throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine BaugruppenPosition!"));
		
			ktlvi.Items.Clear();

			if(KalkulationStati.MustShowBaugruppenPositionen(ktlvi.KalkulationStati))
			{
				InsertTechnologie(((BaugruppenPosition)ktlvi.Tag).Technologie,ktlvi);
			}
		}

		/// <summary>
		/// Adds one row per material of the position under the given parent, filling stock columns
		/// from the cache and quantities only where present.
		/// </summary>
		private void InsertMaterialien(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			KalkulationTreeViewItem newItm;
			KalkulationStati stati;
			LagerMenge lm;

			foreach(MaterialPosition mp in techPos.MaterialCollection)
			{
				stati = FindKalkulationStatusForMatPos(mp);
				
				newItm = new KalkulationTreeViewItem(new string[tlvKalkulation.Columns.Count]);
				newItm.Items.Sortable = false;

				//Lagerbestand für Artikel
				if(mp.VariantenID > 1)
				{
					if(!htLagerbestand.ContainsKey(mp.VariantenID))
					{
						lm = new LagerMenge();
						// The lookup fills the three LagerMenge fields through ref parameters; the
						// object is cached immediately so the next row with the same variant takes
						// the else branch.
						LagerModul.LagerInfo.GetBestandUndKBS(mp.VariantenID,true,ref lm.Bestand, ref lm.KBS,ref lm.Einheit);
						htLagerbestand.Add(mp.VariantenID,lm);
					}
					else 
					{
						lm = (LagerMenge)htLagerbestand[mp.VariantenID];
					}
					newItm.SubItems[chMengeLager.Index].Text = lm.Bestand.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)+" "+lm.Einheit;
					newItm.SubItems[chMengeKBS.Index].Text = lm.KBS.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)+" "+lm.Einheit;
				}

				newItm.SubItems[chNummer.Index].Text = mp.PrintNummer;
				newItm.SubItems[chBezeichnung.Index].Text = mp.PrintBezeichnung;
				newItm.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
				// A null quantity leaves its column empty instead of showing a formatted value.
				if(mp.GetMengeVar() != null)
				{
					newItm.SubItems[chMengeVar.Index].Text = mp.GetMengeVar().ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				}
				if(mp.MengeFix != null)
				{
					newItm.SubItems[chMengeFix.Index].Text = mp.MengeFix.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				}
				newItm.Tag = mp;
				newItm.KalkulationStati = stati;
				ktlviParent.Items.Add(newItm);
			}
			// IsLoading is raised only around the expansion; expanding the parent keeps every
			// inserted row visible, which the flat mask rows line up with.
			tlvKalkulation.IsLoading = true;
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		/// <summary>
		/// Adds one row per assembly of the position. Its status is computed first because it
		/// decides whether the assembly's own technology is inserted beneath it, recursively.
		/// </summary>
		private void InsertBaugruppen(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			KalkulationTreeViewItem newItm;
			KalkulationStati stati;
			LagerMenge lm;

			foreach(BaugruppenPosition bgp in techPos.BaugruppenCollection)
			{
				stati = FindKalkulationStatusForBgPos(bgp);

				newItm = new KalkulationTreeViewItem(new string[tlvKalkulation.Columns.Count]);
				newItm.Items.Sortable = false;

				newItm.SubItems[chNummer.Index].Text = bgp.Nummer;
				newItm.SubItems[chBezeichnung.Index].Text = bgp.Bezeichnung;
				newItm.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				
				//Lagerbestand für Artikel
				if(bgp.VariantenID > 1)
				{
					if(!htLagerbestand.ContainsKey(bgp.VariantenID))
					{
						lm = new LagerMenge();
						LagerModul.LagerInfo.GetBestandUndKBS(bgp.VariantenID, true, ref lm.Bestand, ref lm.KBS, ref lm.Einheit);
						htLagerbestand.Add(bgp.VariantenID, lm);
					}
					else 
					{
						lm = (LagerMenge)htLagerbestand[bgp.VariantenID];
					}
					newItm.SubItems[chMengeLager.Index].Text = lm.Bestand.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)+" "+lm.Einheit;
					newItm.SubItems[chMengeKBS.Index].Text = lm.KBS.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)+" "+lm.Einheit;
				}

				if(bgp.GetMengeVar() != null)
				{
					newItm.SubItems[chMengeVar.Index].Text = bgp.GetMengeVar().ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				}
				if(bgp.MengeFix != null)
				{
					newItm.SubItems[chMengeFix.Index].Text = bgp.MengeFix.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				}

				newItm.Tag = bgp;
				newItm.KalkulationStati = stati;

				ktlviParent.Items.Add(newItm);

				// This is the recursion point: a nested assembly's technology goes through
				// InsertTechnologie again, which can in turn reach InsertBaugruppen.
				if(KalkulationStati.MustShowBaugruppenPositionen(stati))
				{
					InsertTechnologie(bgp.Technologie,newItm);
				}
			}
			tlvKalkulation.IsLoading = true;
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		private void InsertFremdleistungArtikel(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			// Adds exactly one external-service row under the position; a missing FLTechPos throws
			// before any row is added, so the parent stays without that child.
			KalkulationTreeViewItem newItm = new KalkulationTreeViewItem(new string[tlvKalkulation.Columns.Count]);
			newItm.Items.Sortable = false;

			if(techPos.FLTechPos != null)
			{
				newItm.SubItems[chNummer.Index].Text = techPos.FLTechPos.ArtikelNummer;
				newItm.SubItems[chBezeichnung.Index].Text = techPos.FLTechPos.ArtikelBezeichnung;
			}
			else
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Fremdleistung für die Technologieposition: '{0}' ist nicht initialisiert! Bitte bearbeiten Sie dieses Technologieposition im Menü 'Technologie' !",techPos.PositionsNummer));
			}
			
			newItm.SubItems[chTyp.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Fremdleistung");
			newItm.Tag = techPos.FLTechPos;
			newItm.KalkulationStati = FindKalkulationStatusForFremdleistung(techPos.FLTechPos);
			
			ktlviParent.Items.Add(newItm);

			tlvKalkulation.IsLoading = true;
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		//fundet den richtigen KalkulationStatuswer anhand des Status der TechPos
		private KalkulationStati FindKalkulationStatusForTechPos(TechnologiePosition techPos)
		{
			if(!techPos.IsOptional)//nicht Optional erlaubt
			{
				if(techPos.CanEigenleistung && techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_nonOptional_el_fl;
				}
				if(techPos.CanEigenleistung && !techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_nonOptional_el_elSelected;
				}
				if(!techPos.CanEigenleistung && techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_nonOptional_fl_flSelected;
				}
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!",techPos.Arbeitsgang.Bezeichnung));
			}
			else//optional erlaubt
			{
				if(techPos.CanEigenleistung && techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_optional_nonSelected_el_fl;
				}
				if(techPos.CanEigenleistung && !techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_optional_nonSelected_el;
				}
				if(!techPos.CanEigenleistung && techPos.CanFremdleistung)
				{
					return KalkulationStati.AG_optional_nonSelected_fl;
				}
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!",techPos.Arbeitsgang.Bezeichnung));

			}
		}

		//findet den richtigen KalkulationStatus anhand des Status der MatPos
		private KalkulationStati FindKalkulationStatusForMatPos(MaterialPosition matPos)
		{
			// Direct one-to-one mapping of the three OptionalSelected values; any other value
			// throws with the material's name.
			if(matPos.OptionalSelected == OptionalSelected.NonOptional)
			{
				return KalkulationStati.MAT_nonOptional;
			}
			else if(matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
			{
				return KalkulationStati.MAT_optional_nonSelected;
			}
			else if(matPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
			{
				return KalkulationStati.MAT_optional_selected;
			}
			else throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Materialposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!",matPos.Bezeichnung));
		}

		//findet den richtigen KalkulationStatus anhand des Status der BgPos
		private KalkulationStati FindKalkulationStatusForBgPos(BaugruppenPosition bgPos)
		{
			//Status immer von Stammtechnologie übernehmen
			bgPos.Technologie.SetStatusVonStammtechnologieÜbernehmen(true);
			
			bool ZERTIFIZIERT = bgPos.Technologie.Status == TechnologieStatus.Zertifiziert;
			
			// As written, the condition holds when both Eigenleistung and Einkauf are allowed but
			// the technology is not certified. The note is appended to MeldungsText, and the
			// branches below then fall through to the Einkauf-only status.
			if(bgPos.CanEigenleistung != ZERTIFIZIERT  && bgPos.CanEinkauf && bgPos.CanEigenleistung)
			{
				MeldungsText += Fenvito.Globalization.Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert. Die Fertigungsart Eigenleistung kann nicht gewählt werden.",bgPos.Bezeichnung);
			}
						
			if(bgPos.OptionalSelected == OptionalSelected.NonOptional)//nicht optional
			{
				// Within each optional case the three tests are checked in the same order:
				// Eigenleistung needs a certified technology. For example, an uncertified assembly
				// that allows both types gets the ek status of its case.
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_nonOptional_el_ek;
				}
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && !bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_nonOptional_el_elSelected;
				}
				if((!bgPos.CanEigenleistung || !ZERTIFIZIERT) && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_nonOptional_ek_ekSelected;
				}
			}
			else if(bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)//optional, nicht gewählt
			{
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_nonSelected_el_ek;
				}
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && !bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_nonSelected_el;
				}
				if((!bgPos.CanEigenleistung || !ZERTIFIZIERT) && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_nonSelected_ek;
				}
			}
			else if(bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)//optional, gewählt
			{
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_selected_el_ek;
				}
				if(bgPos.CanEigenleistung && ZERTIFIZIERT && !bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_selected_el_elSelected;
				}
				if((!bgPos.CanEigenleistung || !ZERTIFIZIERT) && bgPos.CanEinkauf)
				{
					return KalkulationStati.BG_optional_selected_ek_ekSelected;
				}
			}
			else
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!",bgPos.Bezeichnung));
			}
			
			// Reached only when no branch returned, i.e. Einkauf is not allowed and Eigenleistung
			// is either not allowed or uncertified. An uncertified technology reports that;
			// otherwise both types are off, which is reported as inconsistent.
			if(!ZERTIFIZIERT)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert!",bgPos.Bezeichnung));
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent. (Eigenleistung, Einkauf(Lager))!",bgPos.Bezeichnung));
		}

		//findet den richtigen KalkulationStatus anhand des Status der FremdleistungTechPos
		//der Status ist immer selected - zum anwählen, abwählen, Menge anpassen etc. gibt es ja den TechPos - Dialog
		private KalkulationStati FindKalkulationStatusForFremdleistung(FremdleistungTechPos flTechPos)
		{
			// Always FL_selected, independent of the argument, so external-service rows never
			// offer a choice here.
			return KalkulationStati.FL_selected;
		}

		//erstellt die erste Ebene der Auswahlmaske
		private void OrganizeMask()
		{
			//vertikale Scrollposition der Maske auslesen
			int scrollY = tlvMaske.ScrollBarOffsetY();

			tlvMaske.Items.Clear();

			KalkulationMaskeTreeViewItem newItm;
			foreach(KalkulationTreeViewItem ktlvi in tlvKalkulation.Items)
			{
				newItm = new KalkulationMaskeTreeViewItem(new string[tlvMaske.Columns.Count]);
				newItm.Items.Sortable = false;
				newItm.KalkulationStati = ktlvi.KalkulationStati;
				newItm.Tag = ktlvi.Tag;
				tlvMaske.Items.Add(newItm);
				OrganizeMaskSubItems(ktlvi);
			}
			
			// Returning on an empty tree avoids indexing Items[0] for the row height below.
			if(tlvKalkulation.Items.Count == 0) return;
			//Maske:vertikale Scrollposition der Maske anpassen
			tlvMaske.Scroll(0,scrollY*tlvKalkulation.Items[0].Bounds.Height);
			// Calling the mask's scroll handler directly scrolls the content list by the row
			// difference between the two lists, so both show the same first row after the rebuild.
			tlvMaske_IsScrolled(null,null);
		}

		//erstellt die untergeordneten Ebenen der Auswahlmaske
		private void OrganizeMaskSubItems(KalkulationTreeViewItem ktviParent)
		{
			KalkulationMaskeTreeViewItem newItm;
			foreach(KalkulationTreeViewItem ktlvi in ktviParent.Items)
			{
				newItm = new KalkulationMaskeTreeViewItem(new string[tlvMaske.Columns.Count]);
				newItm.Items.Sortable = false;
				newItm.KalkulationStati = ktlvi.KalkulationStati;
				newItm.Tag = ktlvi.Tag;
				tlvMaske.Items.Add(newItm);
				OrganizeMaskSubItems(ktlvi);
			}
		}
		
		#region Fehler in der Kalkulationsparameterwahl suchen

		//reagiert auf einen Mausklick links auf die Auswahlmaske
		//liest aus an welcher Stelle und an welchem Item geklickt wurde
		//verändert den Kalkulationsstatus in der tlvKalkulation und dann durch organizeMask() in der tlvMaske
		private void tlvMaske_MouseUp(object sender, MouseEventArgs mev)
		{
			// Only left clicks within the four 16-pixel box bands (x below 64) on a selected mask
			// row change anything; other clicks are ignored.
			if(tlvMaske.SelectedItems.Count > 0 && mev.Button == MouseButtons.Left && mev.X < 64)
			{
				KalkulationMaskeTreeViewItem ktlviMaske = (KalkulationMaskeTreeViewItem)tlvMaske.GetItemAt(mev.X,mev.Y);
				if(ktlviMaske == null) return;

				// The mask row and its content row share the same Tag object; a mask row without a
				// matching content row throws.
				KalkulationTreeViewItem ktlvi = (KalkulationTreeViewItem)tlvKalkulation.FindByTag(ktlviMaske.Tag);
				if(ktlvi == null) throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das KalkulationTreeViewItem konnte anhand des Tags nicht gefunden werden!"));
				
				// For example, a click at x = 37 falls in the band 32 to 47 and gives box 2.
				int clickedBox = GetClickedBoxByX(mev.X); //welche der 4 Checkboxes wurde angeklickt ? (von links gesehen)

				KalkulationStati newStati = GetNewKalkualtionStati(ktlvi, clickedBox);
				
				//KalkulationsStati in beiden Listviews aktualisieren
				ktlvi.KalkulationStati = newStati;
				ktlviMaske.KalkulationStati = newStati;

				// Only positions and assemblies have children that depend on status; material and
				// external-service rows are changed in place.
				if(ktlvi.Tag is TechnologiePosition)
				{
					UpdateTechPos(ktlvi);
				}
				if(ktlvi.Tag is BaugruppenPosition)
				{
					UpdateBaugruppe(ktlvi);
				}

				//Maske neu anzeigen
				OrganizeMask();
			}
		}

		/// <summary>
		/// Dispatches on the Tag's type to the matching state machine; any other Tag type throws.
		/// </summary>
		private KalkulationStati GetNewKalkualtionStati(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			//Unterscheidung Tags
			if(ktlvi.Tag is TechnologiePosition)//Technologieposition
			{
				return GetNewKalkulationStatiTechPos(ktlvi,clickedBox);
			} 
			else if (ktlvi.Tag is BaugruppenPosition)//Baugruppenposition
			{
				return GetNewKalkulationStatiBgPos(ktlvi,clickedBox);
			}
			else if (ktlvi.Tag is MaterialPosition)//Materialposition
			{
				return GetNewKalkulationStatiMatPos(ktlvi,clickedBox);
			}
			else if (ktlvi.Tag is FremdleistungTechPos)//Artikel für Fremdleistung
			{
				return GetNewKalkulationStatiFremdleistung(ktlvi, clickedBox);
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Ungültiger Tagtyp!"));
		}

		/// <summary>
		/// State machine for positions: box 0 toggles optional selection, box 1 picks
		/// Eigenleistung, box 2 picks Fremdleistung, and box 3 changes nothing. For example,
		/// AG_optional_selected_el_fl with box 1 gives AG_optional_selected_el_fl_elSelected, and
		/// box 0 afterwards returns to AG_optional_nonSelected_el_fl, dropping that choice. A
		/// status not listed here throws.
		/// </summary>
		private KalkulationStati GetNewKalkulationStatiTechPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			if(ktlvi.KalkulationStati == KalkulationStati.AG_nonOptional_el_elSelected)
			{
				return ktlvi.KalkulationStati;//kein wechseln möglich
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_nonOptional_fl_flSelected)
			{
				return ktlvi.KalkulationStati;//kein wechseln möglich
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_nonOptional_el_fl)
			{
				if(clickedBox == 1)		//klick rechts vom el-icon
				{					
					return KalkulationStati.AG_nonOptional_el_fl_elSelected;
				}
				else if(clickedBox == 2)//klick rechts vom fl-icon
				{
					return KalkulationStati.AG_nonOptional_el_fl_flSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_nonOptional_el_fl_elSelected)
			{
				if(clickedBox == 2) //klick rechts vom fl-icon
				{
					return KalkulationStati.AG_nonOptional_el_fl_flSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_nonOptional_el_fl_flSelected)
			{
				if(clickedBox == 1) //klick rechts vom el-icon
				{
					return KalkulationStati.AG_nonOptional_el_fl_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_nonSelected_el)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.AG_optional_selected_el_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_nonSelected_fl)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{
					return KalkulationStati.AG_optional_selected_fl_flSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_selected_el_elSelected)
			{
				if(clickedBox == 0) //klick auf optional-icon
				{					
					return KalkulationStati.AG_optional_nonSelected_el;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_selected_fl_flSelected)
			{
				if(clickedBox == 0) //klick auf optional-icon
				{
					return KalkulationStati.AG_optional_nonSelected_fl;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_nonSelected_el_fl)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{
					return KalkulationStati.AG_optional_selected_el_fl;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_selected_el_fl)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.AG_optional_nonSelected_el_fl;
				}
				if(clickedBox == 1)			//klick rechts el-icon
				{
					return KalkulationStati.AG_optional_selected_el_fl_elSelected;
				}
				if(clickedBox == 2)			//klick rechts fl-icon
				{
					return KalkulationStati.AG_optional_selected_el_fl_flSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_selected_el_fl_elSelected)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.AG_optional_nonSelected_el_fl;
				}
				if(clickedBox == 2)			//klick rechts fl-icon
				{
					return KalkulationStati.AG_optional_selected_el_fl_flSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.AG_optional_selected_el_fl_flSelected)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.AG_optional_nonSelected_el_fl;
				}
				if(clickedBox == 1)			//klick rechts el-icon
				{
					return KalkulationStati.AG_optional_selected_el_fl_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
		}

		/// <summary>
		/// Same pattern for assemblies, except that the purchase choice sits on box 3 and box 2
		/// changes nothing. For example, BG_nonOptional_el_ek with box 3 gives
		/// BG_nonOptional_el_ek_ekSelected.
		/// </summary>
		private KalkulationStati GetNewKalkulationStatiBgPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			if(ktlvi.KalkulationStati == KalkulationStati.BG_nonOptional_el_elSelected)
			{
				return ktlvi.KalkulationStati;//kein wechseln möglich
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_nonOptional_ek_ekSelected)
			{
				return ktlvi.KalkulationStati;//kein wechseln möglich
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_nonOptional_el_ek)
			{
				if(clickedBox == 1)		//klick rechts vom el-icon
				{
					return KalkulationStati.BG_nonOptional_el_ek_elSelected;
				}
				else if(clickedBox == 3)//klick rechts vom ek-icon
				{
					return KalkulationStati.BG_nonOptional_el_ek_ekSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_nonOptional_el_ek_elSelected)
			{
				if(clickedBox == 3) //klick rechts vom ek-icon
				{
					return KalkulationStati.BG_nonOptional_el_ek_ekSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_nonOptional_el_ek_ekSelected)
			{
				if(clickedBox == 1) //klick rechts vom el-icon
				{
					return KalkulationStati.BG_nonOptional_el_ek_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_nonSelected_el)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.BG_optional_selected_el_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_nonSelected_ek)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{
					return KalkulationStati.BG_optional_selected_ek_ekSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_selected_el_elSelected)
			{
				if(clickedBox == 0) //klick auf optional-icon
				{					
					return KalkulationStati.BG_optional_nonSelected_el;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_selected_ek_ekSelected)
			{
				if(clickedBox == 0) //klick auf optional-icon
				{
					return KalkulationStati.BG_optional_nonSelected_ek;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_nonSelected_el_ek)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{
					return KalkulationStati.BG_optional_selected_el_ek;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_selected_el_ek)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.BG_optional_nonSelected_el_ek;
				}
				if(clickedBox == 1)			//klick rechts el-icon
				{
					return KalkulationStati.BG_optional_selected_el_ek_elSelected;
				}
				if(clickedBox == 3)			//klick rechts ek-icon
				{
					return KalkulationStati.BG_optional_selected_el_ek_ekSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_selected_el_ek_elSelected)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.BG_optional_nonSelected_el_ek;
				}
				if(clickedBox == 3)			//klick rechts ek-icon
				{
					return KalkulationStati.BG_optional_selected_el_ek_ekSelected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.BG_optional_selected_el_ek_ekSelected)
			{
				if(clickedBox == 0)			//klick auf optional-icon
				{					
					return KalkulationStati.BG_optional_nonSelected_el_ek;
				}
				if(clickedBox == 1)			//klick rechts el-icon
				{
					return KalkulationStati.BG_optional_selected_el_ek_elSelected;
				}
				return ktlvi.KalkulationStati;
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
		}

		/// <summary>
		/// Materials only react to box 0, which toggles an optional material between selected and
		/// not selected; non-optional materials never change.
		/// </summary>
		private KalkulationStati GetNewKalkulationStatiMatPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			if(ktlvi.KalkulationStati == KalkulationStati.MAT_nonOptional)
			{
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.MAT_optional_nonSelected)
			{
				if(clickedBox == 0)
				{
					return KalkulationStati.MAT_optional_selected;
				}
				return ktlvi.KalkulationStati;
			}
			if(ktlvi.KalkulationStati == KalkulationStati.MAT_optional_selected)
			{
				if(clickedBox == 0)
				{
					return KalkulationStati.MAT_optional_nonSelected;
				}
				return ktlvi.KalkulationStati;
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
		}

		//gibt den neuen Status anhand der Kombination aus Fremdleistungsposition
		//und angeklickter Box zurück
		//der Status bleibt immer unverändert, TechPos - Dialog kümmert sich um alles andere
		private KalkulationStati GetNewKalkulationStatiFremdleistung(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			// Returns the current status unchanged for every box.
			return ktlvi.KalkulationStati; // werden alle nicht unterstützt da die Fremdleistungspositonen nicht änderbar sind.
		}

		/// <summary>
		/// Splits x into 16-pixel bands: below 16 gives 0, 16 to 31 gives 1, 32 to 47 gives 2, 48
		/// to 63 gives 3, and 64 or more throws; the caller already filters out x of 64 and above.
		/// </summary>
		private int GetClickedBoxByX(int x)
		{
			//linkes Optional-Icon
			if(x < 16)
			{
				return 0;
			} 
			else if(x>15 && x<32)
			{
				return 1;
			}
			else if(x>31 && x<48)
			{
				return 2;
			}
			else if(x>47 && x<64)
			{
				return 3;
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("X - Wert kann keinen Checkbox - Image zugeordnet werden!"));
		}

		//prüft ob eine nicht erlaubte Komination in den KalkulationParametern vorliegt
		public bool Validate()
		{
			// Walks the flat mask in depth-first order and stops at the first row whose status its
			// type's check rejects.
			bool errorFound = false;

			bool multipleOptionalSelected = false;

			// Reset at every non-material row, so it counts selected optional materials only
			// within one run of consecutive material rows. For example, a position followed by two
			// MAT_optional_selected rows sets multipleOptionalSelected.
			bool alreadyChecked = false;


			foreach (KalkulationMaskeTreeViewItem ktlvi in tlvMaske.Items)
			{
				if (ktlvi.Tag is TechnologiePosition)
				{
					alreadyChecked = false;
					if(!KalkulationStati.HasTechPosKonsistentStatus(ktlvi.KalkulationStati))
					{
						errorFound = true;
						break;
					}

				} 
				else if(ktlvi.Tag is MaterialPosition)
				{
					if(ktlvi.KalkulationStati == KalkulationStati.MAT_optional_selected)
					{
						if(alreadyChecked)
						{
							multipleOptionalSelected = true;
						}
						alreadyChecked = true;
					}

					if(!KalkulationStati.HasMatPosKonsitentStatus(ktlvi.KalkulationStati))
					{
						errorFound = true;
						break;
					}

				} 
				else if(ktlvi.Tag is BaugruppenPosition)
				{
					alreadyChecked = false;
					if(!KalkulationStati.HasBaugruppeKonsitentStatus(ktlvi.KalkulationStati))
					{
						errorFound = true;
						break;
					}

				}
				else if(ktlvi.Tag is FremdleistungTechPos)
				{
					alreadyChecked = false;
					if(!KalkulationStati.HasFremdleistungKonsitentStatus(ktlvi.KalkulationStati))
					{
						errorFound = true;
						break;
					}
				}
				else
				{
					// A Tag of any other type throws instead of being reported through the return
					// value.
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Unbekannter Tag in der Auswahlmaske!"));
				}
			}

			// An inconsistent status is reported before the multiple-selection case; after the
			// break, later material rows were not counted, so only the first message can appear.
			if (errorFound) 
			{
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Bitte setzen sie ihre Auswahl der zu kalkulierenden Positionen in einen gültigen Zustand!"),Fenvito.Globalization.Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			if (multipleOptionalSelected)
			{
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Bei einem Arbeitsgang wurden mehrere optionale Materialien ausgewählt\nes kann aber nur eins der optionalen Materialien gewählt werden."),Fenvito.Globalization.Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
		}
		#endregion

		//reagiert auf einen Bildlauf der Auswahlmaske
		//verschiebt dann die Inhalte der Kalkulationsliste um den gleichen Wert
		private void tlvMaske_IsScrolled(object sender, WindowsControlLibrary.FenvitoListView.ScrollEventArgs e)
		{
			// Versatz des Bildlaufs cachen
			int moveScreenY = tlvMaske.ScrollBarOffsetY()-tlvKalkulation.ScrollBarOffsetY();
			
			//vertikale Scrollposition der Kalkulationsliste anpassen
			tlvKalkulation.Scroll(0,moveScreenY*tlvKalkulation.Items[0].Bounds.Height);
		}

		//reagiert auf einen Bildlauf in der Kalkulationsliste
		//verschiebt dann Inhalt der Maske um den gleichen Wert
		private void tlvKalkulation_IsScrolled(object sender, WindowsControlLibrary.FenvitoListView.ScrollEventArgs e)
		{
			// Versatz des Bildlaufs cachen
			int moveScreenY = tlvKalkulation.ScrollBarOffsetY()-tlvMaske.ScrollBarOffsetY();
			
			//Maske:vertikale Scrollposition der Maske anpassen
			tlvMaske.Scroll(0,moveScreenY*tlvKalkulation.Items[0].Bounds.Height);
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which holds ilRaster, only on an explicit dispose,
			// then the base control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			TreeListViewItemCollection.TreeListViewItemCollectionComparer lviwComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			TreeListViewItemCollection.TreeListViewItemCollectionComparer lviwComparer2 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkulationsChoozer));
			this.tlvKalkulation = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationTreeView();
			this.chTree = new System.Windows.Forms.ColumnHeader();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chMengeVar = new System.Windows.Forms.ColumnHeader();
			this.chMengeFix = new System.Windows.Forms.ColumnHeader();
			this.chMengeLager = new System.Windows.Forms.ColumnHeader();
			this.chMengeKBS = new System.Windows.Forms.ColumnHeader();
			this.tlvMaske = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationmaskeTreeView();
			this.chMaske = new System.Windows.Forms.ColumnHeader();
			this.ilRaster = new System.Windows.Forms.ImageList(this.components);
			this.lbLAG = new WindowsControlLibrary.FenvitoLabel();
			this.lbFL = new WindowsControlLibrary.FenvitoLabel();
			this.lbEL = new WindowsControlLibrary.FenvitoLabel();
			this.lbOpt = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// tlvKalkulation
			// 
			this.tlvKalkulation.AllowColumnReorder = true;
			this.tlvKalkulation.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tlvKalkulation.BackColor = System.Drawing.Color.Beige;
			this.tlvKalkulation.CollapseOnDblClick = true;
			this.tlvKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chTree,
																							  this.chNummer,
																							  this.chBezeichnung,
																							  this.chTyp,
																							  this.chMengeVar,
																							  this.chMengeFix,
																							  this.chMengeLager,
																							  this.chMengeKBS});
			lviwComparer1.Column = 0;
			lviwComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tlvKalkulation.Comparer = lviwComparer1;
			this.tlvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvKalkulation.GridLines = true;
			this.tlvKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.tlvKalkulation.HideSelection = false;
			this.tlvKalkulation.IsLoading = false;
			this.tlvKalkulation.IsSortable = false;
			this.tlvKalkulation.Location = new System.Drawing.Point(88, 56);
			this.tlvKalkulation.Name = "tlvKalkulation";
			this.tlvKalkulation.Protected = true;
			this.tlvKalkulation.Size = new System.Drawing.Size(528, 464);
			this.tlvKalkulation.SucheErmöglichen = false;
			this.tlvKalkulation.TabIndex = 1;
			this.tlvKalkulation.UseCompatibleStateImageBehavior = false;
			this.tlvKalkulation.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.tlvKalkulation_IsScrolled);
			// 
			// chTree
			// 
			this.chTree.Text = "";
			this.chTree.Width = 71;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 86;
			// 
			// chMengeVar
			// 
			this.chMengeVar.Text = "variable Menge";
			this.chMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeVar.Width = 101;
			// 
			// chMengeFix
			// 
			this.chMengeFix.Text = "fixe Menge";
			this.chMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeFix.Width = 100;
			// 
			// chMengeLager
			// 
			this.chMengeLager.Text = "Lagerbestand";
			this.chMengeLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeLager.Width = 100;
			// 
			// chMengeKBS
			// 
			this.chMengeKBS.Text = "Lager KBS";
			this.chMengeKBS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeKBS.Width = 100;
			// 
			// tlvMaske
			// 
			this.tlvMaske.AllowColumnReorder = true;
			this.tlvMaske.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.tlvMaske.AutoSaveUserSettings = false;
			this.tlvMaske.BackColor = System.Drawing.SystemColors.Window;
			this.tlvMaske.CollapseOnDblClick = true;
			this.tlvMaske.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chMaske});
			lviwComparer2.Column = 0;
			lviwComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tlvMaske.Comparer = lviwComparer2;
			this.tlvMaske.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvMaske.GridLines = true;
			this.tlvMaske.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.tlvMaske.HideSelection = false;
			this.tlvMaske.IsSortable = false;
			this.tlvMaske.Location = new System.Drawing.Point(0, 56);
			this.tlvMaske.Name = "tlvMaske";
			this.tlvMaske.Protected = false;
			this.tlvMaske.ShowPlusMinus = false;
			this.tlvMaske.Size = new System.Drawing.Size(88, 464);
			this.tlvMaske.SucheErmöglichen = false;
			this.tlvMaske.TabIndex = 2;
			this.tlvMaske.UseCompatibleStateImageBehavior = false;
			this.tlvMaske.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tlvMaske_MouseUp);
			this.tlvMaske.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.tlvMaske_IsScrolled);
			// 
			// chMaske
			// 
			this.chMaske.Text = "";
			this.chMaske.Width = 68;
			// 
			// ilRaster
			// 
			this.ilRaster.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRaster.ImageStream")));
			this.ilRaster.TransparentColor = System.Drawing.Color.Transparent;
			this.ilRaster.Images.SetKeyName(0, "");
			this.ilRaster.Images.SetKeyName(1, "");
			this.ilRaster.Images.SetKeyName(2, "");
			this.ilRaster.Images.SetKeyName(3, "");
			this.ilRaster.Images.SetKeyName(4, "");
			this.ilRaster.Images.SetKeyName(5, "");
			this.ilRaster.Images.SetKeyName(6, "");
			this.ilRaster.Images.SetKeyName(7, "");
			this.ilRaster.Images.SetKeyName(8, "");
			this.ilRaster.Images.SetKeyName(9, "");
			this.ilRaster.Images.SetKeyName(10, "");
			this.ilRaster.Images.SetKeyName(11, "");
			this.ilRaster.Images.SetKeyName(12, "");
			this.ilRaster.Images.SetKeyName(13, "");
			this.ilRaster.Images.SetKeyName(14, "");
			this.ilRaster.Images.SetKeyName(15, "");
			this.ilRaster.Images.SetKeyName(16, "");
			this.ilRaster.Images.SetKeyName(17, "");
			this.ilRaster.Images.SetKeyName(18, "");
			this.ilRaster.Images.SetKeyName(19, "");
			this.ilRaster.Images.SetKeyName(20, "");
			this.ilRaster.Images.SetKeyName(21, "");
			this.ilRaster.Images.SetKeyName(22, "");
			this.ilRaster.Images.SetKeyName(23, "");
			this.ilRaster.Images.SetKeyName(24, "");
			this.ilRaster.Images.SetKeyName(25, "");
			this.ilRaster.Images.SetKeyName(26, "");
			this.ilRaster.Images.SetKeyName(27, "");
			this.ilRaster.Images.SetKeyName(28, "");
			this.ilRaster.Images.SetKeyName(29, "");
			// 
			// lbLAG
			// 
			this.lbLAG.Location = new System.Drawing.Point(56, 8);
			this.lbLAG.Name = "lbLAG";
			this.lbLAG.Size = new System.Drawing.Size(8, 40);
			this.lbLAG.TabIndex = 21;
			this.lbLAG.Text = "LAG";
			this.lbLAG.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lbFL
			// 
			this.lbFL.Location = new System.Drawing.Point(40, 16);
			this.lbFL.Name = "lbFL";
			this.lbFL.Size = new System.Drawing.Size(8, 32);
			this.lbFL.TabIndex = 20;
			this.lbFL.Text = "FL";
			this.lbFL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lbEL
			// 
			this.lbEL.Location = new System.Drawing.Point(24, 16);
			this.lbEL.Name = "lbEL";
			this.lbEL.Size = new System.Drawing.Size(8, 32);
			this.lbEL.TabIndex = 19;
			this.lbEL.Text = "EL";
			this.lbEL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lbOpt
			// 
			this.lbOpt.Location = new System.Drawing.Point(8, 8);
			this.lbOpt.Name = "lbOpt";
			this.lbOpt.Size = new System.Drawing.Size(8, 40);
			this.lbOpt.TabIndex = 18;
			this.lbOpt.Text = "OPT";
			this.lbOpt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// KalkulationsChoozer
			// 
			this.Controls.Add(this.lbLAG);
			this.Controls.Add(this.lbFL);
			this.Controls.Add(this.lbEL);
			this.Controls.Add(this.lbOpt);
			this.Controls.Add(this.tlvKalkulation);
			this.Controls.Add(this.tlvMaske);
			this.Name = "KalkulationsChoozer";
			this.Size = new System.Drawing.Size(616, 520);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Holds one variant's stock figures; they are plain fields because the stock lookup fills
		/// them through ref parameters, which a property cannot be passed as.
		/// </summary>
		private class LagerMenge
		{
			/// <summary>
			/// Bestand fills the Lagerbestand column and KBS the Lager KBS column, each formatted
			/// with the configured decimal places and followed by Einheit.
			/// </summary>
			public decimal Bestand;
			public decimal KBS;
			public string Einheit;
		}
	}
}
