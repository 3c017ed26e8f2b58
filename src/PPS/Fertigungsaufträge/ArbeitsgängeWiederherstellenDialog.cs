/*
 * Lists the hidden sub-positions of a production order's main position so the user can pick the
 * ones to restore. The constructor adds one row per position and keeps the position itself in the
 * row's Tag. When the dialog closes without Cancel, OnClosing copies the tagged positions of the
 * selected rows into the list that Auswahl returns.
 */
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Dient zur Ausgabe von wiederherzustellenden Arbeitsgängen
	/// </summary>
	public class ArbeitsgängeWiederherstellenDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel laMeldung;
		private WindowsControlLibrary.FenvitoListView zlv;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chGutmenge;
		/// <summary>
		/// Filled only in OnClosing, so it stays empty after a cancel or a null order.
		/// </summary>
		private System.Collections.ArrayList returnValue;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Castructor
		/// </summary>
		public ArbeitsgängeWiederherstellenDialog(Fertigungsauftrag auftrag)
		{
			InitializeComponent();

			// Created before the null check, so Auswahl never returns null.
			returnValue = new System.Collections.ArrayList();

			#region Daten

			if (auftrag == null)
				return;
			
			foreach (FertigungsauftragPosition pos in auftrag.HauptPosition.VerdeckteUnterPositionen)
			{
				// Sized to the column count so every SubItems index used below exists.
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[zlv.Columns.Count]);
				
				item.Tag = pos;
				WindowsControlLibrary.WertEinheit meng = pos.IstMenge + pos.Mehrarbeit;

				// Joins three translated parts with " / ": one chosen by IstFremdfertigung, then
				// yes or no for a non-empty History, then yes or no for MaterialEntnommen.
				string typ = pos.IstFremdfertigung? Fenvito.Globalization.Sprachtools.Translate("FL")+" / ": Fenvito.Globalization.Sprachtools.Translate("EL")+" / ";
				typ += pos.History.Count > 0? Fenvito.Globalization.Sprachtools.Translate("ja")+" / ": Fenvito.Globalization.Sprachtools.Translate("nein")+" / ";
				typ += pos.MaterialEntnommen()? Fenvito.Globalization.Sprachtools.Translate("ja"): Fenvito.Globalization.Sprachtools.Translate("nein");
						
				item.SubItems[chNummer.Index].Text = pos.KomponentenNummer;
				item.SubItems[chBezeichnung.Index].Text = pos.Bezeichnung;
				// The decimal places come from the PPS quantity setting; with 2 the format string
				// is "n2".
				item.SubItems[chGutmenge.Index].Text = meng.Wert.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				item.SubItems[chTyp.Index].Text = typ;
				zlv.Items.Add(item);
			}

			#endregion
		}

		public System.Collections.ArrayList Auswahl
		{
			get{return returnValue;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom WINDOWS FORM DESIGNER generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsgängeWiederherstellenDialog));
			this.laMeldung = new WindowsControlLibrary.FenvitoLabel();
			this.zlv = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chGutmenge = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// laMeldung
			// 
			this.laMeldung.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.laMeldung.Location = new System.Drawing.Point(8, 8);
			this.laMeldung.Name = "laMeldung";
			this.laMeldung.Size = new System.Drawing.Size(398, 16);
			this.laMeldung.TabIndex = 1001;
			this.laMeldung.Text = "Wählen Sie den oder die wiederherzustellenden Arbeitsgänge aus.";
			// 
			// zlv
			// 
			this.zlv.AllowColumnReorder = true;
			this.zlv.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.zlv.BackColor = System.Drawing.SystemColors.Window;
			this.zlv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.chNummer,
																				   this.chBezeichnung,
																				   this.chGutmenge,
																				   this.chTyp});
			this.zlv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlv.FullRowSelect = true;
			this.zlv.GridLines = true;
			this.zlv.HideSelection = false;
			this.zlv.Location = new System.Drawing.Point(8, 32);
			this.zlv.MultiSelect = true;
			this.zlv.Name = "zlv";
			this.zlv.Protected = false;
			this.zlv.Size = new System.Drawing.Size(399, 135);
			this.zlv.TabIndex = 1002;
			this.zlv.UseCompatibleStateImageBehavior = false;
			this.zlv.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 200;
			// 
			// chGutmenge
			// 
			this.chGutmenge.Text = "Gutmenge";
			this.chGutmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGutmenge.Width = 80;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ / BDE / Mat.-Entnahme";
			this.chTyp.Width = 160;
			// 
			// ArbeitsgängeWiederherstellenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(415, 213);
			this.Controls.Add(this.laMeldung);
			this.Controls.Add(this.zlv);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(800, 600);
			this.MinimumSize = new System.Drawing.Size(421, 238);
			this.Name = "ArbeitsgängeWiederherstellenDialog";
			this.Text = "Arbeitsgänge wiederherstellen";
			this.Controls.SetChildIndex(this.zlv, 0);
			this.Controls.SetChildIndex(this.laMeldung, 0);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// A cancel adds nothing, so Auswahl stays empty.
			if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				return;
			
			// Each Tag holds the position set in the constructor, so the cast recovers it.
			if (zlv.SelectedItems != null)
				foreach (System.Windows.Forms.ListViewItem item in zlv.SelectedItems)
					returnValue.Add((FertigungsauftragPosition)item.Tag);
		}
	}
}
