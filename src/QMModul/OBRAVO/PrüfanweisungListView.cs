/*
 * Shows the test instructions of one Prüfplan, one row per instruction, with the instruction
 * itself kept in the item's Tag. FillListView rebuilds every row through AddAnweisung and
 * UpdateLvi and then sorts by number. Dropping a dragged row renumbers the Nummer fields of the
 * instructions directly and then refills from the stored plan, so the new order comes only from
 * the changed numbers and the sort. The constructor puts three new entries at the top of the
 * inherited context menu and exposes them through read-only properties; no click handlers are
 * attached here.
 */
#region Using-Direktiven

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Fenvito;
using Fenvito.Globalization;
using Fenvito.Data.TypedSqlExpressions;

using WindowsControlLibrary;

#endregion

namespace QMModul.OBRAVO
{
	/// <summary>
	/// ListView zur Darstellung der Prüfanweisungen einer Prüfplans.
	/// </summary>
	public class PrüfanweisungListView : FenvitoListView
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chPrüfmerkmal;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chPrüfart;
		private System.Windows.Forms.ColumnHeader chPrüfumfang;
		private System.Windows.Forms.ColumnHeader chSollwert;
		private System.Windows.Forms.ColumnHeader chToleranzMin;
		private System.Windows.Forms.ColumnHeader chUGW;
		private System.Windows.Forms.ColumnHeader chOGW;
		private System.Windows.Forms.ColumnHeader chFrequenz;
		private System.Windows.Forms.ColumnHeader chPrüfmittel;
		private System.Windows.Forms.ColumnHeader chDokuArt;
		private System.Windows.Forms.ColumnHeader chToleranzMax;
		private System.Windows.Forms.ColumnHeader chPrüfort;

		private Prüfplan prüfplan;
	    private MenuItem miNeu;
	    private MenuItem miLöschen;
	    private MenuItem miPrüfen;

		#region types
		/// <summary>
		/// One column type per column, indexed by column position.
		/// </summary>
		private FenvitoColumnTypes[] types;
		#endregion

	    protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chPrüfmerkmal = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chPrüfart = new System.Windows.Forms.ColumnHeader();
			this.chPrüfumfang = new System.Windows.Forms.ColumnHeader();
			this.chSollwert = new System.Windows.Forms.ColumnHeader();
			this.chToleranzMin = new System.Windows.Forms.ColumnHeader();
			this.chUGW = new System.Windows.Forms.ColumnHeader();
			this.chOGW = new System.Windows.Forms.ColumnHeader();
			this.chFrequenz = new System.Windows.Forms.ColumnHeader();
			this.chPrüfmittel = new System.Windows.Forms.ColumnHeader();
			this.chDokuArt = new System.Windows.Forms.ColumnHeader();
			this.chToleranzMax = new System.Windows.Forms.ColumnHeader();
			this.chPrüfort = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr";
			// 
			// chPrüfmerkmal
			// 
			this.chPrüfmerkmal.Text = "Prüfmerkmal";
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			// 
			// chPrüfart
			// 
			this.chPrüfart.Text = "Prüfart";
			// 
			// chPrüfumfang
			// 
			this.chPrüfumfang.Text = "Prüfumfang %";
			// 
			// chSollwert
			// 
			this.chSollwert.Text = "Sollwert";
			// 
			// chToleranzMin
			// 
			this.chToleranzMin.Text = "Toleranz -";
			// 
			// chUGW
			// 
			this.chUGW.Text = "UGW";
			// 
			// chOGW
			// 
			this.chOGW.Text = "OGW";
			// 
			// chFrequenz
			// 
			this.chFrequenz.Text = "Frequenz";
			// 
			// chPrüfmittel
			// 
			this.chPrüfmittel.Text = "Prüfmittel";
			// 
			// chDokuArt
			// 
			this.chDokuArt.Text = "Dokumentationsart";
			// 
			// chToleranzMax
			// 
			this.chToleranzMax.Text = "Toleranz +";
			// 
			// chPrüfort
			// 
			this.chPrüfort.Text = "Prüfort";
			// 
			// PrüfanweisungListView
			// 
			this.AllowDrop = true;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chPrüfmerkmal,
            this.chEinheit,
            this.chPrüfart,
            this.chPrüfumfang,
            this.chSollwert,
            this.chToleranzMin,
            this.chToleranzMax,
            this.chUGW,
            this.chOGW,
            this.chFrequenz,
            this.chPrüfmittel,
            this.chPrüfort,
            this.chDokuArt});
			this.MultiSelect = true;
			this.ResumeLayout(false);

		}
#endregion
	
		/// <summary>
		/// Erstellt eine Instanz dieser Klasse.
		/// </summary>
		public PrüfanweisungListView()
		{
			InitializeComponent();
			// Sized after InitializeComponent so it has all 14 columns; entries not set below keep
			// the enum's zero value.
			types = new FenvitoColumnTypes[this.Columns.Count];
			// Index follows the AddRange order, not the field order, e.g. chToleranzMax is index 7
			// and chDokuArt is 13.
			types[chNummer.Index] = FenvitoColumnTypes.Decimal;
			types[chPrüfmittel.Index] = FenvitoColumnTypes.HYPERLINK;
			types[chPrüfumfang.Index] = FenvitoColumnTypes.Decimal;
			types[chPrüfart.Index] = FenvitoColumnTypes.HYPERLINK;
			
			SetColumnTypes(types);

            // Kontextmenü patchen

            MenuItem[] itmCM = new MenuItem[ContextMenu.MenuItems.Count];
            // The existing entries are copied out and removed so the three new entries come first
            // and the inherited ones follow in their former order.
            for (int i = 0; i < itmCM.Length; i++) itmCM[i] = ContextMenu.MenuItems[i];
            ContextMenu.MenuItems.Clear();

            miNeu = new MenuItem(Sprachtools.Translate("Neu\tF7"));
            miLöschen = new MenuItem(Sprachtools.Translate("Löschen\tEntf"));
            miPrüfen = new MenuItem(Sprachtools.Translate("Prüfen\tStrgP"));
            ContextMenu.MenuItems.Add(miNeu);
            ContextMenu.MenuItems.Add(miLöschen);
            ContextMenu.MenuItems.Add(miPrüfen);
            foreach (MenuItem i in itmCM)
                ContextMenu.MenuItems.Add(i);
		}

		/// <summary>
		/// Füllt den Inhalt der ListView.
		/// </summary>
		/// <param name="prüfplan"></param>
		public void FillListView(Prüfplan prüfplan)
		{
			// A null plan leaves both the rows and the stored plan unchanged.
			if (prüfplan == null)  return;
			// OnDragDrop refills from this stored plan.
			this.prüfplan = prüfplan;

			Items.Clear();
			// Itteriert durch prüfanweisungen
			foreach (Prüfanweisung prüfAnw in prüfplan.Anweisungen)
			{
				// fügt prüfanweisung zur anzeige hinzu (unten)
				AddAnweisung(prüfAnw);
			}
			SortBy(chNummer, true);									
		}

		/// <summary>
		/// Erstellt ein ListView-Item anhand einer Prüfanweisung.
		/// </summary>
		/// <param name="prüfAnw"></param>
		private void AddAnweisung(Prüfanweisung prüfAnw)
		{
			// One empty string per column, so every SubItems index that UpdateLvi writes already
			// exists.
			ListViewItem lvi = new ListViewItem( new string[this.Columns.Count]);
			UpdateLvi(prüfAnw, ref lvi);
			Items.Add(lvi);
		}
        /// <summary>
        /// Writes every column, so calling it again on an existing item refreshes that item in
        /// place.
        /// </summary>
        public void UpdateLvi(Prüfanweisung anw, ref ListViewItem lvi)
        {
            lvi.Tag = anw;
            lvi.SubItems[chNummer.Index].Text = anw.Nummer.ToString();
            lvi.SubItems[chPrüfmerkmal.Index].Text = anw.Merkmal;
            lvi.SubItems[chPrüfumfang.Index].Text = Format.NKSMinAnzeige(anw.SpUmfang);           

            // Attributive instructions show their text target value and "-" for tolerances and
            // limits; variable ones show the formatted numbers.
            if (anw.Attributiv)
            {
                lvi.SubItems[chPrüfart.Index].Text = "attributiv";
                lvi.SubItems[chSollwert.Index].Text = anw.SollwertAttr;
                lvi.SubItems[chToleranzMin.Index].Text = "-";
                lvi.SubItems[chToleranzMax.Index].Text = "-";
                lvi.SubItems[chUGW.Index].Text = "-";
                lvi.SubItems[chOGW.Index].Text = "-";
            }
            else
            {
                lvi.SubItems[chPrüfart.Index].Text = "variabel";
                lvi.SubItems[chSollwert.Index].Text = Format.NKSMinAnzeige(anw.Sollwert);
                lvi.SubItems[chToleranzMin.Index].Text = Format.NKSMinAnzeige(anw.ToleranzMin);
                lvi.SubItems[chToleranzMax.Index].Text = Format.NKSMinAnzeige(anw.ToleranzMax);
                lvi.SubItems[chUGW.Index].Text = Format.NKSMinAnzeige(anw.UGW);
                lvi.SubItems[chOGW.Index].Text = Format.NKSMinAnzeige(anw.OGW);
            }
            // Enum.GetName returns null for a value that has no named member.
            lvi.SubItems[chDokuArt.Index].Text = Enum.GetName(typeof(PrüfDokuArt), anw.DokuArt);
            lvi.SubItems[chEinheit.Index].Text = anw.Einheit;
            lvi.SubItems[chFrequenz.Index].Text = anw.Frequenz;
            // Without a test equipment the cell is cleared, so reusing an item never shows a stale
            // name; the test location cell is cleared the same way.
            if (anw.Prüfmittel != null) lvi.SubItems[chPrüfmittel.Index].Text = anw.Prüfmittel.Bezeichnung;
            else lvi.SubItems[chPrüfmittel.Index].Text = "";
            if (anw.Prüfort != null) lvi.SubItems[chPrüfort.Index].Text = anw.Prüfort.Bezeichnung;
            else lvi.SubItems[chPrüfort.Index].Text = "";
        }

	    protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// The drag carries the ListViewItem itself under a custom format name, which
			// OnDragDrop reads back.
			DoDragDrop(new DataObject("ListViewItemData", e.Item), DragDropEffects.Move);
		}
		
		protected override void OnDragEnter(DragEventArgs e)
		{			
			e.Effect = DragDropEffects.Move;
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			ListViewItem lviSrc = (ListViewItem) e.Data.GetData("ListViewItemData");
			// The event gives screen coordinates, and the hit test needs client coordinates.
			Point p = PointToClient(new Point(e.X, e.Y));

			// Null when the drop lands on empty space rather than on a row.
			ListViewItem lviDest = GetItemAt(p.X,p.Y);
			try
			{
				// The early return for a drop onto the same item still runs the finally block, so
				// EndUpdate stays paired.
				BeginUpdate();

                int idx = 0;

				if( lviDest != null)
				{
					// wenn auf das selbe Item fallengelassen wird, abbrechen
					if( lviSrc == lviDest) return;

					Prüfanweisung anwSrc = (Prüfanweisung) lviSrc.Tag;
					Prüfanweisung anwDest = (Prüfanweisung) lviDest.Tag;
					// With numbers 1..n matching positions, moving index 1 (Nr 2) onto index 3 (Nr
					// 4) gives the source 4 and the rows at indices 2 and 3 the numbers 2 and 3.
					// Moving index 3 onto index 1 gives the source 2 and raises indices 1 and 2 to
					// 3 and 4.
					anwSrc.Nummer = anwDest.Nummer;
					
					if(lviSrc.Index < lviDest.Index)
					{
						SchiebeItemRunter(lviSrc.Index, lviDest.Index);
					}
                    else
                    {
                        for (int index = lviDest.Index; index < lviSrc.Index; index++)
                        {
                            ((Prüfanweisung)Items[index].Tag).Nummer += 1;
                        }
                    }
                    // After the refill and sort, the moved instruction is expected at the target's
                    // position, so that row is selected.
                    idx = lviDest.Index;
				}
				else // wenn nicht auf ein anderes item fallengelassen wird, ergibt sich nummer aus listview-count
				{
					Prüfanweisung anw = (Prüfanweisung) lviSrc.Tag;
					// The item goes last, e.g. with 5 rows, source index 1 gets Nr 5 and indices 2
					// to 4 each drop by one.
					anw.Nummer = Items.Count;
                    SchiebeItemRunter(lviSrc.Index, Items.Count - 1);
                    idx = Items.Count - 1;
				}
                //nach update: dlg speichert änderungen aus listview ab!!
                FillListView(prüfplan);
                Items[idx].Selected = true;
			}
			catch (Exception ex)
			{
				// Any failure is only shown to the user; the finally block still ends the update.
				MessageBox.Show(ex.Message);
			}
			finally
			{
				EndUpdate();
                // Clean up ghosted images
                Update();
			}            
        }

		/// <summary>
		/// Decrements the numbers of the rows after srcIndex up to and including destIndex; the
		/// range is empty when destIndex is not greater than srcIndex.
		/// </summary>
		private void SchiebeItemRunter(int srcIndex, int destIndex)
		{
			for(int i = srcIndex + 1; i <= destIndex; i++)
			{
				((Prüfanweisung) Items[i].Tag).Nummer -= 1;
			}
		}
        /// <summary>
        /// The three entries created in the constructor, exposed for whoever hosts the list.
        /// </summary>
        public MenuItem MiNeu
        {
            get { return miNeu; }
        }

        public MenuItem MiLöschen
        {
            get { return miLöschen; }
        }

        public MenuItem MiPrüfen
        {
            get { return miPrüfen; }
        }

	} // Klasse
} // NS
