/*
 * Shows a production order's position tree with, for each material or assembly position, the
 * target quantity, the quantity already withdrawn, the remainder and the storage place of its
 * withdrawal proposal. PositionenAnzeigen clears the list and calls ShowStruktur recursively from
 * the main position. Each item gets a UserData tag holding the position, its matching material or
 * assembly assignment and the first loaded proposal. UpdateTreeListViewItem turns that tag into
 * column texts and colours, and the nested comparer orders sibling items by position number. The
 * Selected properties read the tag of a single selected item back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Planung.Technologien;
using LagerModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito;


namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Summary description for MaterialentnahmeTreeListView.
	/// </summary>
	public class MaterialentnahmeTreeListView : WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView
	{
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chRest;
		private System.Windows.Forms.ColumnHeader chEntnohmeneMenge;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by PositionenAnzeigen and used by UpdateTreeListViewItem to look up withdrawn
		/// quantities, so PositionenAnzeigen must have run before UpdateTreeListViewItem is called
		/// from outside.
		/// </summary>
		private Fertigungsauftrag auftrag;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private ColumnHeader chBenötigt;
		private WindowsControlLibrary.FenvitoEinrichtung aktEinrichtung = null;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private PPSEinrichtung aktPPSEintrichtung = null;

		/// <summary>
		/// Adding the control to the container lets that container dispose it together with its
		/// other components.
		/// </summary>
		public MaterialentnahmeTreeListView(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		public MaterialentnahmeTreeListView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Loads the setup on first access and keeps it in the field for every later call.
		/// </summary>
		private FenvitoEinrichtung AktEinrichtungen
		{
			get
			{
				if (aktEinrichtung != null)
					return aktEinrichtung;
				else
					return aktEinrichtung =
						FenvitoEinrichtung.GetEinrichtung();
			}
		}

		private PPS.PPSEinrichtung AktPPSEinrichtung
		{
			get
			{
				if (this.aktPPSEintrichtung != null)
					return this.aktPPSEintrichtung;
				else
					return this.aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();
			}
		}
		
		/// <summary>
		/// Builds a standard .NET numeric format specifier, e.g. "N2" when MengenAngabenNKS_PPS is
		/// 2, which formats 1234.5 as "1,234.50" in an English culture.
		/// </summary>
		private string FormatString
		{
			get
			{
				return "N" +
					AktEinrichtungen.MengenAngabenNKS_PPS;
			}
		}

		/// <summary>
		/// Returns null unless exactly one item is selected and its Tag is a UserData; items built
		/// by ShowStruktur always carry one.
		/// </summary>
		public MatZuordnungBase SelectedMatZuordnungBase
		{
			get
			{
				if (this.SelectedItems != null &&
					this.SelectedItems.Count == 1)
				{
					MaterialentnahmeTreeListView.UserData data =
						this.SelectedItems[0].Tag
						as
						MaterialentnahmeTreeListView.UserData;
					if (data == null)
						return null;
					else
						return data.MatZuordnungBase;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Same selection rule as SelectedMatZuordnungBase; also null when the selected position
		/// had no proposal or no matching assignment.
		/// </summary>
		public Entnahmevorschlag SelectedEntnahmevorschlag
		{
			get
			{
				if (this.SelectedItems != null &&
					this.SelectedItems.Count == 1)
				{
					MaterialentnahmeTreeListView.UserData data =
						this.SelectedItems[0].Tag
						as
						MaterialentnahmeTreeListView.UserData;
					if (data == null)
						return null;
					else
						return data.Entnahmevorschlag;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Same selection rule as SelectedMatZuordnungBase, returning the order position behind the
		/// item.
		/// </summary>
		public FertigungsauftragPosition SelectedFertigungsauftragPosition
		{
			get
			{
				if (this.SelectedItems != null &&
					this.SelectedItems.Count == 1)
				{
					MaterialentnahmeTreeListView.UserData data =
						this.SelectedItems[0].Tag
						as
						MaterialentnahmeTreeListView.UserData;
					if (data == null)
						return null;
					else
						return data.FertigungsauftragPosition;
				}
				else
					return null;
			}
		}

		public void PositionenAnzeigen(Fertigungsauftrag auftrag, Materialentnahmeschein matSchein)
		{
			this.auftrag = auftrag;
			// BeginUpdate and EndUpdate suppress repainting while the whole tree is rebuilt.
			this.BeginUpdate();
			this.Items.Clear();

			this.ShowStruktur(auftrag.HauptPosition, null);

			// ShowStruktur has already sorted each item's children; this loop sorts the children
			// of the top-level items once more after the whole tree exists.
			foreach (TreeListViewItem tlvi in this.Items)
			{
				this.SortTreeListViewItems(tlvi);
			}

			this.ExpandAll();
			this.EndUpdate();
		}

		/// <summary>
		/// Builds one item for fap, attaches it under parentItem, or at top level when parentItem
		/// is null, and then recurses into the sub-positions.
		/// </summary>
		private void ShowStruktur(FertigungsauftragPosition fap, TreeListViewItem parentItem)
		{
			if (fap == null)
				return;

			// Positions of any other type are skipped together with their whole subtree.
			if (fap.Typ != PositionsTyp.Technologie &&
				fap.Typ != PositionsTyp.Arbeitsgang &&
				fap.Typ != PositionsTyp.Material)
				return;			// unbekannter FAP-Typ ???

			// The text array is sized to the column count, so every SubItems index used by
			// UpdateTreeListViewItem exists.
			TreeListViewItem tlvi = new TreeListViewItem(new string[this.Columns.Count]);

			// zugehörige Materialposition aus der technologischen Position laden
			MatZuordnungBase matPos = null;
			if (fap.TechPosition != null)
			{
				// Material positions match a material line by MatZuOrdnungID, technology positions
				// match an assembly line by the article's VariantenID, and operation positions get
				// no assignment at all.
				if (fap.Typ == PositionsTyp.Material &&
					fap.TechPosition.MaterialCollection.Count > 0)
				{
					foreach (MaterialPosition m in fap.TechPosition.MaterialCollection)
					{
						if (m.MatZuOrdnungID == fap.TechPosMatZuordnungID)
						{
							matPos = m;
							break;
						}
					}
				}
				else
				{
					if (fap.Typ == PositionsTyp.Technologie &&
						fap.TechPosition.BaugruppenCollection.Count > 0)
					{
						foreach (BaugruppenPosition m in fap.TechPosition.BaugruppenCollection)
						{
							if (m.VariantenID == fap.WaWiArtikel.VariantenID)
							{
								matPos = m;
								break;
							}
						}
					}
				}
			}

			// Only the first proposal of the loaded collection is used; with none, ev stays null
			// and the quantity columns keep only the target quantity.
			Entnahmevorschlag ev = null;
			//zugehörigen Entnahmevorschlag ermitteln
			if (matPos != null)
			{
				EntnahmevorschlagCollection loadedEntnahmen =
					EntnahmevorschlagCollection.Load(matPos);
				if (loadedEntnahmen != null &&
					loadedEntnahmen.Count > 0)
					ev = loadedEntnahmen[0];
			}

			// the userdata
			tlvi.Tag = new UserData(fap, matPos, ev);

			// Columns and colours are filled before the item is added, so the UserData tag must be
			// set first.
			this.UpdateTreeListViewItem(tlvi);

			// add oder insert to the treelistview
			if (parentItem != null)
				parentItem.Items.Add(tlvi);
			else
				this.Items.Add(tlvi);

			// recursive functioncall for children
			foreach (FertigungsauftragPosition child in fap.UnterPositionen)
			{
				// Children are added before the check below, which removes an operation item again
				// when none of its children remained, so only operations that consume material
				// stay in the tree.
				this.ShowStruktur(child, tlvi);
			}

			// Nur Materialien, die verbraucht werden müssen, anzeigen ...
			if (fap.Typ == PositionsTyp.Arbeitsgang &&
				tlvi.Items.Count==0)
				parentItem.Items.Remove(tlvi);

			this.SortTreeListViewItems(tlvi);
		}

		/// <summary>
		/// Public so a caller can refresh a single item after its proposal changes; it rereads
		/// everything from the UserData tag and does nothing without one.
		/// </summary>
		public void UpdateTreeListViewItem(TreeListViewItem tlvi)
		{
			MaterialentnahmeTreeListView.UserData data = tlvi.Tag as MaterialentnahmeTreeListView.UserData;
			if (data == null)
				return;

			FertigungsauftragPosition fap = data.FertigungsauftragPosition;
			MatZuordnungBase matPos = data.MatZuordnungBase;
			Entnahmevorschlag ev = data.Entnahmevorschlag;

			if (fap != null)
			{
				tlvi.SubItems[this.chTree.Index].Text = fap.Typ.Bezeichnung;
				tlvi.SubItems[this.chNr.Index].Text = fap.PositionsNummerText;
				tlvi.SubItems[this.chBezeichnung.Index].Text = fap.Bezeichnung;
				// Every position that is not an operation gets the technology colour here;
				// material and assembly items are recoloured further down.
				this.SetTreeListViewItemColor(tlvi,
					fap.Typ == PositionsTyp.Arbeitsgang ?
					ItemTyp.ArbeitsgangTyp :
					ItemTyp.TechnologieTyp);
			}

			if (matPos is MaterialPosition)
			{
				MaterialPosition mp = matPos as MaterialPosition;

				WertEinheit soll = fap.SollMenge;
				// A copy of the target quantity, so clamping the remainder below never alters
				// fap.SollMenge.
				WertEinheit rest = new WertEinheit(soll.Wert, soll.AktEinheit);

				// Without a proposal the remaining column shows the full target quantity, and
				// rest keeps that quantity for the colour below.
				tlvi.SubItems[this.chRest.Index].Text = Format.NKSMinAnzeige(soll);

				if (ev != null)
				{
					// A VarID above 1 shows the storage place as "Lager / Bereich / Platz",
					// otherwise "-"; when the place cannot be loaded the column stays as it was.
					if (ev.VarID > 1)
					{
						LagerPlatz lagerPlatz = LagerManager.GetLagerPlatz(User.Current, ev.LagerPlatzID);	
						if (lagerPlatz != null)
							tlvi.SubItems[this.chLager.Index].Text =
								Fenvito.Globalization.Sprachtools.Translate("{0} / {1} / {2}",
								lagerPlatz.LagerBereich.Lager.Bezeichnung,
								lagerPlatz.LagerBereich.Bezeichnung,
								lagerPlatz.Bezeichnung);
					}
					else
					{
						tlvi.SubItems[this.chLager.Index].Text =
							Fenvito.Globalization.Sprachtools.Translate("-");
					}

					// The withdrawn quantity is recalculated from the bookings on every update and
					// stored on the proposal; when none is found it becomes zero in the target
					// unit.
					if ((ev.BereitsEntnommeneMenge =
						EntnahmeEinlagerungZuo.GetEntnommeneMenge(auftrag, mp)) ==
						null)
						ev.BereitsEntnommeneMenge =
							new WertEinheit(0.0M, soll.AktEinheit);
					if (ev.ZuEntnehmendeMenge == null)
						ev.ZuEntnehmendeMenge =
							new WertEinheit(0.0M, soll.AktEinheit);

					// Example: target 10, withdrawn 12 gives -2, which is clamped to 0, so the
					// remainder never shows a negative value.
					rest = soll - ev.BereitsEntnommeneMenge;
					if (rest.Wert < 0)
						rest.Wert = 0.0M;

					// das was übrig bleibt
					tlvi.SubItems[this.chRest.Index].Text =
						Format.NKSMinAnzeige(rest);

					tlvi.SubItems[this.chEntnohmeneMenge.Index].Text =
						Format.NKSMinAnzeige(ev.BereitsEntnommeneMenge);

					tlvi.SubItems[this.chBenötigt.Index].Text =
						Format.NKSMinAnzeige(soll);
					
					// Direct articles have no article master, so their article number column stays
					// empty.
					tlvi.SubItems[this.chArtikelnummer.Index].Text =
						mp.IsDirektArtikel ? "" : mp.Artikel.Artikelnummer;
				}

				// A remainder of 0 or less marks the item as fully withdrawn; without a proposal
				// the remainder equals the target, so only a target of 0 or less gets that colour.
				PPS.PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi,
				rest.Wert <= 0 ?
				AktPPSEinrichtung.FarbeEntnommenesMaterial :
				AktPPSEinrichtung.FarbeMaterial);

			}
			else
			{
				// Mirrors the material branch, but takes the article number from the position's
				// article and uses the assembly colour.
				if (matPos is BaugruppenPosition)
				{
					BaugruppenPosition bp = matPos as BaugruppenPosition;

					WertEinheit soll = fap.SollMenge;
					WertEinheit rest = new WertEinheit(soll.Wert, soll.AktEinheit);

					tlvi.SubItems[this.chRest.Index].Text = Format.NKSMinAnzeige(soll);

					if (ev != null)
					{
						if (ev.VarID > 1)
						{
							LagerPlatz lagerPlatz = LagerManager.GetLagerPlatz(User.Current, ev.LagerPlatzID);	
							if (lagerPlatz != null)
								tlvi.SubItems[this.chLager.Index].Text =
									Fenvito.Globalization.Sprachtools.Translate("{0} / {1} / {2}",
									lagerPlatz.LagerBereich.Lager.Bezeichnung,
									lagerPlatz.LagerBereich.Bezeichnung,
									lagerPlatz.Bezeichnung);
						}
						else
						{
							tlvi.SubItems[this.chLager.Index].Text =
								Fenvito.Globalization.Sprachtools.Translate("-");
						}

						if ((ev.BereitsEntnommeneMenge =
							EntnahmeEinlagerungZuo.GetEntnommeneMenge(auftrag, bp)) == null)
							ev.BereitsEntnommeneMenge =
								new WertEinheit(0.0M, soll.AktEinheit);
						if (ev.ZuEntnehmendeMenge == null)
							ev.ZuEntnehmendeMenge =
								new WertEinheit(0.0M, soll.AktEinheit);

						rest = soll - ev.BereitsEntnommeneMenge;
						if (rest.Wert < 0)
							rest.Wert = 0.0M;

						// das was übrig bleibt
						tlvi.SubItems[this.chRest.Index].Text =
							Format.NKSMinAnzeige(rest);

						tlvi.SubItems[this.chEntnohmeneMenge.Index].Text =
							Format.NKSMinAnzeige(ev.BereitsEntnommeneMenge);

						tlvi.SubItems[this.chBenötigt.Index].Text =
							Format.NKSMinAnzeige(soll);

						tlvi.SubItems[this.chArtikelnummer.Index].Text =
							fap.WaWiArtikel.Artikelnummer;
					}

					PPS.PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi,
						rest.Wert <= 0 ?
						AktPPSEinrichtung.FarbeEntnommenesMaterial :
						AktPPSEinrichtung.FarbeBaugruppen);
				}
			}
		}
		
		/// <summary>
		/// Sorts only the direct children of tlvi by the text in the number column, ascending.
		/// </summary>
		private void SortTreeListViewItems(TreeListViewItem tlvi)
		{
			if (tlvi == null)
				return;

			TreeListViewItemCollection tlvic = tlvi.Items;
			tlvic.Comparer = new FertigungsauftragListViewComparer();
			tlvic.Comparer.Column = this.chNr.Index;
			tlvic.Comparer.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			tlvic.Sort(false);
		}

		private void SetTreeListViewItemColor(TreeListViewItem tlvi, ItemTyp kennz)
		{
			// White stays when kennz matches none of the four types.
			Color col = Color.White;
			if (kennz == ItemTyp.TechnologieTyp)
				col = this.AktPPSEinrichtung.FarbeTechnologie;
			else if (kennz == ItemTyp.BaugruppenTyp)
				col = this.AktPPSEinrichtung.FarbeBaugruppen;
			else if (kennz == ItemTyp.MaterialTyp)
				col = this.AktPPSEinrichtung.FarbeMaterial;
			else if (kennz == ItemTyp.ArbeitsgangTyp)
				col = this.AktPPSEinrichtung.FarbeArbeitsgang;

			tlvi.BackColor = col;
			// Sub-items are coloured one by one so that the whole row shows the colour, not only
			// the first cell.
			for (int i = 0; i < tlvi.SubItems.Count; i++)
				tlvi.SubItems[i].BackColor = col;
		}

		/// <summary>
		/// The numeric values only tell the types apart; SetTreeListViewItemColor maps each one to
		/// a colour from the PPS setup.
		/// </summary>
		public enum ItemTyp
		{
			MaterialTyp = 1,
			BaugruppenTyp = 2,
			TechnologieTyp = 3,
			ArbeitsgangTyp = 4
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called through Dispose rather
			// than from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.chTree = new System.Windows.Forms.ColumnHeader();
			this.chRest = new System.Windows.Forms.ColumnHeader();
			this.chEntnohmeneMenge = new System.Windows.Forms.ColumnHeader();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chBenötigt = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chTree
			// 
			this.chTree.Text = "Struktur";
			this.chTree.Width = 30;
			// 
			// chRest
			// 
			this.chRest.Text = "Rest";
			this.chRest.TextAlign = HorizontalAlignment.Right;
			// 
			// chEntnohmeneMenge
			// 
			this.chEntnohmeneMenge.Text = "entnommen (Ist)";
			this.chEntnohmeneMenge.TextAlign = HorizontalAlignment.Right;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr";
			this.chNr.Width = 30;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung 1";
			this.chBezeichnung.Width = 200;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 30;
			// 
			// chBenötigt
			// 
			this.chBenötigt.Text = "benötigt (Soll)";
			this.chBenötigt.TextAlign = HorizontalAlignment.Right;
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Artikelnr.";
			// 
			// MaterialentnahmeTreeListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree,
            this.chLager,
            this.chNr,
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chRest,
            this.chEntnohmeneMenge,
            this.chBenötigt});
			this.SucheErmöglichen = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// An immutable triple kept in each item's Tag; the UserData constructor stores exactly
		/// what ShowStruktur found, including nulls.
		/// </summary>
		private class UserData
		{
			public readonly FertigungsauftragPosition fap;
			public readonly MatZuordnungBase matPos;
			public readonly Entnahmevorschlag ev;

			public UserData(FertigungsauftragPosition fap, MatZuordnungBase matPos, Entnahmevorschlag ev)
			{
				this.fap = fap;
				this.matPos = matPos;
				this.ev = ev;
			}

			public FertigungsauftragPosition FertigungsauftragPosition { get { return fap; } }
			public MatZuordnungBase MatZuordnungBase { get { return matPos; } }
			public Entnahmevorschlag Entnahmevorschlag { get { return ev; } }
		}

		/// <summary>
		/// Orders position numbers of the form "a" or "a-b" numerically, with the direction taken
		/// from SortOrder.
		/// </summary>
		private class FertigungsauftragListViewComparer : System.Windows.Forms.ITreeListViewItemComparer
		{
			private int column;
			private SortOrder sortOrder;

			#region ITreeListViewItemComparer Members

			public int Column
			{
				get
				{
					return column;
				}
				set
				{
					column = value;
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

			/// <summary>
			/// Items with fewer dash-separated parts come first, then the first parts are compared
			/// as integers, then the second parts; any third part is ignored.
			/// </summary>
			public int Compare(object x, object y)
			{
				try
				{
					TreeListViewItem itemA = x as TreeListViewItem;
					TreeListViewItem itemB = y as TreeListViewItem;

					if (itemA == null || itemB == null)
						return 0;

					if (itemA.SubItems.Count <= this.column ||
						itemB.SubItems.Count <= this.column)
						return 0;

					string nrA = itemA.SubItems[column].Text;
					string nrB = itemB.SubItems[column].Text;

					string[] array1 =
						nrA.Split(new char[] {'-'});

					string[] array2 =
						nrB.Split(new char[] {'-'});

					// Example: "5" sorts before "1-1" in ascending order because it has one part
					// against two.
					if (array1.Length < array2.Length)
						return this.sortOrder == SortOrder.Ascending ? -1 : 1;
					
					if (array1.Length > array2.Length)
						return this.sortOrder == SortOrder.Ascending ? 1 : -1;

					if (array1.Length == 0)
						return 0;
			
					int val1 = System.Convert.ToInt32(array1[0]);
					int val2 = System.Convert.ToInt32(array2[0]);

					if (val1 < val2)
						return this.sortOrder == SortOrder.Ascending ? -1 : 1;
					
					if (val1 > val2)
						return this.sortOrder == SortOrder.Ascending ? 1 : -1;

					if (array1.Length == 1)
						return 0;

					// Example: "2-10" against "2-9" gives 10 > 9, so "2-10" comes after "2-9",
					// unlike a plain text comparison.
					val1 = System.Convert.ToInt32(array1[1]);
					val2 = System.Convert.ToInt32(array2[1]);

					if (val1 < val2)
						return this.sortOrder == SortOrder.Ascending ? -1 : 1;
					
					if (val1 > val2)
						return this.sortOrder == SortOrder.Ascending ? 1 : -1;
					else
						return 0;
				}
				catch (Exception)
				{
					// Text that does not convert to an integer, such as an empty number column,
					// makes the two items compare as equal.
					return 0;
				}
			}

			#endregion
		}
	}
}
