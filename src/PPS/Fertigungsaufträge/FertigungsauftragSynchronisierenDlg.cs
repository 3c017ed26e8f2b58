/*
 * Shows a dialog where the user pairs the work-step positions of a production order (left list)
 * with the positions of a technology (right list) that have the same master work step. The
 * constructor fills both lists sorted by position number. It then pre-pairs equal master work
 * steps, walking both lists from the front and from the back at once. Afterwards, dragging from
 * left to right and the delete key change the pairs. Each pair lives in the right row's chZu
 * subitem, and OnClosing writes the chosen technology position numbers into the order positions
 * only when the result is OK.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragSynchronisierenDlg : FenvitoDialog
	{
		private System.Windows.Forms.Label labelÜberschrift;
		private System.Windows.Forms.Label labelUnter;
		private System.Windows.Forms.Label labelAlt;
		private System.Windows.Forms.Label labelNeu;
		private FenvitoListView lvAlt;
		private FenvitoListView lvNeu;
		private System.Windows.Forms.ColumnHeader chPosAlt;
		/// <summary>
		/// The Tag of chAGNumAlt and chAGNumNeu holds the result of GetStammArbeitsgangID, unboxed
		/// as int when rows are compared; pairs are only made between equal IDs.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chAGNumAlt;
		private System.Windows.Forms.ColumnHeader chAGBezAlt;
		private System.Windows.Forms.ColumnHeader chAttrib;
		private System.Windows.Forms.ColumnHeader chPosNeu;
		/// <summary>
		/// Text shows the paired old position number and Tag holds the paired
		/// FertigungsauftragPosition; a null Tag means the row is unpaired.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chZu;
		private System.Windows.Forms.ColumnHeader chAGNumNeu;
		private System.Windows.Forms.ColumnHeader chAGBezNeu;

		private System.ComponentModel.IContainer components;

		public FertigungsauftragSynchronisierenDlg()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Every Arbeitsgang sub-position of fa is dereferenced through TechPosition and
		/// Arbeitsgang without null checks, as are fa and neu themselves.
		/// </summary>
		public FertigungsauftragSynchronisierenDlg(Fertigungsauftrag fa, Technologie neu)
		{
			this.InitializeComponent();

			this.Text = Sprachtools.Translate("Fertigungsauftrag {0} synchronisieren", fa.VolleNummer);
			labelNeu.Text = Sprachtools.Translate("Arbeitsgänge aus Technologie {0}", neu.Nummer);

			foreach (FertigungsauftragPosition fp in fa.HauptPosition.UnterPositionen)
				if (fp.Typ == PositionsTyp.Arbeitsgang)
				{
					ListViewItem lvi = new ListViewItem(new string[lvAlt.Columns.Count]);
					TechnologiePosition tp = fp.TechPosition;
					Arbeitsgang ag = tp.Arbeitsgang;
					lvi.SubItems[chPosAlt.Index].Text = fp.PositionsNummerText;
					lvi.SubItems[chAGNumAlt.Index].Text = ag.Nummer;
					lvi.SubItems[chAGNumAlt.Index].Tag = Arbeitsgang.GetStammArbeitsgangID(ag.ID);
					lvi.SubItems[chAGBezAlt.Index].Text = ag.Bezeichnung;
					// The attribute text joins "FL" or "EL" with "ja"/"nein" for whether history
					// entries exist and "ja"/"nein" for whether material was withdrawn, separated
					// by " / ".
					string attrib = fp.IstFremdfertigung ? Sprachtools.Translate("FL") + " / " : Sprachtools.Translate("EL") + " / ";
					attrib += fp.History.Count > 0 ? Sprachtools.Translate("ja") + " / " : Sprachtools.Translate("nein") + " / ";
					attrib += fp.MaterialEntnommen() ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein");
					lvi.SubItems[chAttrib.Index].Text = attrib;
					lvi.Tag = fp;

					// Insertion sort: scanning from the end, the row goes after the last row whose
					// number is <= pos, so equal numbers keep their arrival order. Example: with
					// rows 10 and 30 and pos 20, i=2 compares 30 (no), i=1 compares 10 (yes), and
					// the row is inserted at 1, giving 10, 20, 30. Text that is not numeric parses
					// as 0.
					int pos = 0;
					int insertPos = 0;
					Int32.TryParse(lvi.SubItems[chPosAlt.Index].Text, out pos);
					for (int i = lvAlt.Items.Count; i >= 0; i--)
					{
						if (i > 0)
							Int32.TryParse(lvAlt.Items[i - 1].SubItems[chPosAlt.Index].Text, out insertPos);
						if (i == 0 || pos >= insertPos)
						{
							lvAlt.Items.Insert(i, lvi);
							break;
						}
					}
				}

			// Flags old rows already paired, indexed like lvAlt.
			bool[] bereitsZugeordnet = new bool[lvAlt.Items.Count];
			for (int i = 0; i < bereitsZugeordnet.Length; i++)
				bereitsZugeordnet[i] = false;
            foreach (TechnologiePosition tpos in neu.Positioncollection)
			{
				ListViewItem lvi = new ListViewItem(new string[lvNeu.Columns.Count]);
                Arbeitsgang ag = tpos.Arbeitsgang;
                lvi.SubItems[chPosNeu.Index].Text = tpos.PositionsNummer.ToString();
				lvi.SubItems[chAGNumNeu.Index].Text = ag.Nummer;
				lvi.SubItems[chAGNumNeu.Index].Tag = Arbeitsgang.GetStammArbeitsgangID(ag.ID);
				lvi.SubItems[chAGBezNeu.Index].Text = ag.Bezeichnung;
				lvi.Tag = tpos;

				int insertPos = 0;
				for (int i = lvNeu.Items.Count; i >= 0; i--)
				{
					if (i > 0)
						Int32.TryParse(lvNeu.Items[i - 1].SubItems[chPosNeu.Index].Text, out insertPos);
					if (i == 0 || tpos.PositionsNummer >= insertPos)
					{
						lvNeu.Items.Insert(i, lvi);
						break;
					}
				}
			}

			// Pre-pairs rows at the same index counted from the front and from the back, within
			// the shorter list. Example with old A,B,C and new A,X,B,C: i=0 pairs A–A and C–C, i=1
			// pairs old B with new B at index 2 through the back index, and X stays unpaired.
			for (int i = 0; i < lvAlt.Items.Count && i < lvNeu.Items.Count; i++)
			{
				if ((int)lvAlt.Items[i].SubItems[chAGNumAlt.Index].Tag == (int)lvNeu.Items[i].SubItems[chAGNumNeu.Index].Tag
					&& !bereitsZugeordnet[i] && lvNeu.Items[i].SubItems[chZu.Index].Tag == null)
				{
					bereitsZugeordnet[i] = true;
					lvNeu.Items[i].SubItems[chZu.Index].Text = lvAlt.Items[i].SubItems[chPosAlt.Index].Text;
					lvNeu.Items[i].SubItems[chZu.Index].Tag = (FertigungsauftragPosition)lvAlt.Items[i].Tag;
				}
				if ((int)lvAlt.Items[lvAlt.Items.Count - 1 - i].SubItems[chAGNumAlt.Index].Tag == (int)lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chAGNumNeu.Index].Tag
					&& !bereitsZugeordnet[lvAlt.Items.Count - 1 - i] && lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Tag == null)
				{
					bereitsZugeordnet[lvAlt.Items.Count - 1 - i] = true;
					lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Text = lvAlt.Items[lvAlt.Items.Count - 1 - i].SubItems[chPosAlt.Index].Text;
					lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Tag = (FertigungsauftragPosition)lvAlt.Items[lvAlt.Items.Count - 1 - i].Tag;
				}
			}
		}

		/// <summary>
		/// Clears SynchronisierenMitTechPos on every old position first, so a cancel or a removed
		/// pair leaves 0 instead of an earlier number. Only on OK does each paired order position
		/// then get its technology position number.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			foreach (ListViewItem lvi in lvAlt.Items)
				((FertigungsauftragPosition)lvi.Tag).SynchronisierenMitTechPos = 0;
			if (this.DialogResult == DialogResult.OK)
			{
				foreach (ListViewItem lvi in lvNeu.Items)
				{
					FertigungsauftragPosition fp = (FertigungsauftragPosition)lvi.SubItems[chZu.Index].Tag;
					if (fp != null)
                        fp.SynchronisierenMitTechPos = ((TechnologiePosition)lvi.Tag).PositionsNummer;
				}
			}
		}

		/// <summary>
		/// Empty text and a null Tag together mark a row as unpaired; OnClosing reads the Tag,
		/// while dragging and deleting compare the text.
		/// </summary>
		private void LöscheZuordnung(ListViewItem lvi)
		{
			lvi.SubItems[chZu.Index].Text = "";
			lvi.SubItems[chZu.Index].Tag = null;
		}


		/// <summary>
		/// Only the first selected row is dragged, carried as a ListViewItem under the Serializable
		/// format with the Link effect.
		/// </summary>
		private void lvAlt_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (lvAlt.SelectedItems.Count == 0)
				return;
			DataObject dataObj = new DataObject(DataFormats.Serializable, lvAlt.SelectedItems[0]);
			DoDragDrop(dataObj, DragDropEffects.Link);
		}

		private void lvNeu_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Link;
		}

		private void lvNeu_DragDrop(object sender, DragEventArgs e)
		{
			Point clientPoint = ((FenvitoListView)sender).PointToClient(new Point(e.X, e.Y));
			ListViewItem lviNeu = ((FenvitoListView)sender).GetItemAt(clientPoint.X, clientPoint.Y);
			ListViewItem lviAlt = e.Data.GetData(DataFormats.Serializable, true) as ListViewItem;

			// Drops that miss a row, come from another list, or land on a different master work
			// step are ignored.
			if (lviAlt == null || lviNeu == null || lviAlt.ListView != lvAlt
				|| (int)lviAlt.SubItems[chAGNumAlt.Index].Tag != (int)lviNeu.SubItems[chAGNumNeu.Index].Tag)
				return;

			string text = lviAlt.SubItems[chPosAlt.Index].Text;
			FertigungsauftragPosition tag = (FertigungsauftragPosition)lviAlt.Tag;

			// Removes any other pair naming the same old position (matched by text), so each old
			// position is paired with at most one new row; the target row's previous pair is
			// simply overwritten.
			foreach (ListViewItem lvi in lvNeu.Items)
				if (lvi.SubItems[chZu.Index].Text == text)
					LöscheZuordnung(lvi);

			lviNeu.SubItems[chZu.Index].Text = text;
			lviNeu.SubItems[chZu.Index].Tag = tag;
		}

		/// <summary>
		/// The configured delete key is consumed even when neither list has focus or a selection.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen))
			{
				if (lvNeu.Focused && lvNeu.SelectedItems.Count > 0)
					LöscheZuordnung(lvNeu.SelectedItems[0]);
				else if (lvAlt.Focused && lvAlt.SelectedItems.Count > 0)
				{
					// In the left list, deleting removes every pair that names the selected old
					// position.
					string text = lvAlt.SelectedItems[0].SubItems[chPosAlt.Index].Text;
					foreach (ListViewItem lvi in lvNeu.Items)
						if (lvi.SubItems[chZu.Index].Text == text)
							LöscheZuordnung(lvi);
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Designer layout; it sets AllowDrop on lvNeu and wires the drag handlers that the pairing
		/// code depends on.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsauftragSynchronisierenDlg));
            this.labelÜberschrift = new System.Windows.Forms.Label();
            this.labelUnter = new System.Windows.Forms.Label();
            this.labelAlt = new System.Windows.Forms.Label();
            this.labelNeu = new System.Windows.Forms.Label();
            this.lvAlt = new WindowsControlLibrary.FenvitoListView();
            this.chPosAlt = new System.Windows.Forms.ColumnHeader();
            this.chAGNumAlt = new System.Windows.Forms.ColumnHeader();
            this.chAGBezAlt = new System.Windows.Forms.ColumnHeader();
            this.chAttrib = new System.Windows.Forms.ColumnHeader();
            this.lvNeu = new WindowsControlLibrary.FenvitoListView();
            this.chPosNeu = new System.Windows.Forms.ColumnHeader();
            this.chZu = new System.Windows.Forms.ColumnHeader();
            this.chAGNumNeu = new System.Windows.Forms.ColumnHeader();
            this.chAGBezNeu = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // labelÜberschrift
            // 
            this.labelÜberschrift.Location = new System.Drawing.Point(8, 8);
            this.labelÜberschrift.Name = "labelÜberschrift";
            this.labelÜberschrift.Size = new System.Drawing.Size(816, 40);
            this.labelÜberschrift.TabIndex = 1003;
            this.labelÜberschrift.Text = "Um BDE-Meldungen, Materialentnahmen und Bestellungen für Fremdleistungen beizubeh" +
    "alten, muss eine Zuordnung zwischen den bisherigen Arbeitsgängen und den synchro" +
    "nisierten hergestellt werden.";
            // 
            // labelUnter
            // 
            this.labelUnter.Location = new System.Drawing.Point(8, 304);
            this.labelUnter.Name = "labelUnter";
            this.labelUnter.Size = new System.Drawing.Size(808, 40);
            this.labelUnter.TabIndex = 1004;
            this.labelUnter.Text = resources.GetString("labelUnter.Text");
            // 
            // labelAlt
            // 
            this.labelAlt.Location = new System.Drawing.Point(8, 48);
            this.labelAlt.Name = "labelAlt";
            this.labelAlt.Size = new System.Drawing.Size(320, 16);
            this.labelAlt.TabIndex = 1005;
            this.labelAlt.Text = "alte Arbeitsgänge des Fertigungsauftrags";
            // 
            // labelNeu
            // 
            this.labelNeu.Location = new System.Drawing.Point(416, 48);
            this.labelNeu.Name = "labelNeu";
            this.labelNeu.Size = new System.Drawing.Size(320, 16);
            this.labelNeu.TabIndex = 1006;
            this.labelNeu.Text = "Arbeitsgänge aus Technologie (synchronisiert)";
            // 
            // lvAlt
            // 
            this.lvAlt.AllowColumnReorder = true;
            this.lvAlt.BackColor = System.Drawing.SystemColors.Window;
            this.lvAlt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosAlt,
            this.chAGNumAlt,
            this.chAGBezAlt,
            this.chAttrib});
            this.lvAlt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAlt.FullRowSelect = true;
            this.lvAlt.GridLines = true;
            this.lvAlt.HideSelection = false;
            this.lvAlt.Location = new System.Drawing.Point(8, 66);
            this.lvAlt.Name = "lvAlt";
            this.lvAlt.Protected = false;
            this.lvAlt.Size = new System.Drawing.Size(400, 232);
            this.lvAlt.TabIndex = 1007;
            this.lvAlt.UseCompatibleStateImageBehavior = false;
            this.lvAlt.View = System.Windows.Forms.View.Details;
            this.lvAlt.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvAlt_ItemDrag);
            // 
            // chPosAlt
            // 
            this.chPosAlt.Text = "Pos.";
            // 
            // chAGNumAlt
            // 
            this.chAGNumAlt.Text = "AG-Nummer";
            this.chAGNumAlt.Width = 120;
            // 
            // chAGBezAlt
            // 
            this.chAGBezAlt.Text = "AG-Bezeichner";
            this.chAGBezAlt.Width = 180;
            // 
            // chAttrib
            // 
            this.chAttrib.Text = "Typ / BDE / Mat.-Entnahme";
            this.chAttrib.Width = 160;
            // 
            // lvNeu
            // 
            this.lvNeu.AllowColumnReorder = true;
            this.lvNeu.AllowDrop = true;
            this.lvNeu.BackColor = System.Drawing.SystemColors.Window;
            this.lvNeu.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNeu,
            this.chZu,
            this.chAGNumNeu,
            this.chAGBezNeu});
            this.lvNeu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvNeu.FullRowSelect = true;
            this.lvNeu.GridLines = true;
            this.lvNeu.HideSelection = false;
            this.lvNeu.Location = new System.Drawing.Point(416, 66);
            this.lvNeu.Name = "lvNeu";
            this.lvNeu.Protected = false;
            this.lvNeu.Size = new System.Drawing.Size(400, 232);
            this.lvNeu.TabIndex = 1008;
            this.lvNeu.UseCompatibleStateImageBehavior = false;
            this.lvNeu.View = System.Windows.Forms.View.Details;
            this.lvNeu.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvNeu_DragDrop);
            this.lvNeu.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvNeu_DragEnter);
            // 
            // chPosNeu
            // 
            this.chPosNeu.Text = "Pos.";
            // 
            // chZu
            // 
            this.chZu.Text = "Zuordn.";
            // 
            // chAGNumNeu
            // 
            this.chAGNumNeu.Text = "AG-Nummer";
            this.chAGNumNeu.Width = 120;
            // 
            // chAGBezNeu
            // 
            this.chAGBezNeu.Text = "AG-Bezeichner";
            this.chAGBezNeu.Width = 180;
            // 
            // FertigungsauftragSynchronisierenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 391);
            this.Controls.Add(this.lvNeu);
            this.Controls.Add(this.lvAlt);
            this.Controls.Add(this.labelNeu);
            this.Controls.Add(this.labelAlt);
            this.Controls.Add(this.labelUnter);
            this.Controls.Add(this.labelÜberschrift);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FertigungsauftragSynchronisierenDlg";
            this.Text = "Fertigungsauftrag synchronisieren";
            this.Controls.SetChildIndex(this.labelÜberschrift, 0);
            this.Controls.SetChildIndex(this.labelUnter, 0);
            this.Controls.SetChildIndex(this.labelAlt, 0);
            this.Controls.SetChildIndex(this.labelNeu, 0);
            this.Controls.SetChildIndex(this.lvAlt, 0);
            this.Controls.SetChildIndex(this.lvNeu, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
