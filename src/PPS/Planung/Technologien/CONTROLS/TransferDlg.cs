/*
 * Lets the user pick a technology and mark some of its positions for transfer. Each change of the
 * picker's selection clears the list view and refills it with one row per position of that
 * technology, showing the operation's number and name and whether the position has assemblies.
 * Each row keeps its position object in Tag. GewähltePositionen turns the marked rows back into
 * positions, and closing with OK is refused until a technology is chosen and at least one row is
 * marked.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace PPS.Planung.Technologien.CONTROLS
{
	/// <summary>
	/// Dialog einer Technologie-Position von einer Technologie in eine andere zu transferieren.
	/// </summary>
	public class TransferDlg : WindowsControlLibrary.FenvitoDialog
	{
		#region Designer-Code
		private TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoListView lvTechPos;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chBG;

		private void InitializeComponent()
		{
			this.ucTechnologie = new TechnologiePicker();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.lvTechPos = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chBG = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucTechnologie.Location = new System.Drawing.Point(104, 16);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Nummer = "";
			this.ucTechnologie.Protected = false;
			this.ucTechnologie.Size = new System.Drawing.Size(536, 21);
			this.ucTechnologie.TabIndex = 0;
			this.ucTechnologie.AuswahlGeändert += new System.EventHandler(this.ucTechnologie_AuswahlGeändert);
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Location = new System.Drawing.Point(16, 16);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(72, 23);
			this.fenvitoLabel1.TabIndex = 1;
			this.fenvitoLabel1.Text = "Technologie";
			// 
			// lvTechPos
			// 
			this.lvTechPos.AllowColumnReorder = true;
			this.lvTechPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvTechPos.BackColor = System.Drawing.SystemColors.Window;
			this.lvTechPos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chNummer,
																						 this.chBez,
																						 this.chBG});
			this.lvTechPos.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTechPos.FullRowSelect = true;
			this.lvTechPos.GridLines = true;
			this.lvTechPos.HideSelection = false;
			this.lvTechPos.Location = new System.Drawing.Point(0, 64);
			this.lvTechPos.MultiSelect = true;
			this.lvTechPos.Name = "lvTechPos";
			this.lvTechPos.Protected = false;
			this.lvTechPos.Size = new System.Drawing.Size(648, 216);
			this.lvTechPos.TabIndex = 2;
			this.lvTechPos.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 166;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 351;
			// 
			// chBG
			// 
			this.chBG.Text = "enthält Baugruppen";
			this.chBG.Width = 127;
			// 
			// TransferDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(650, 319);
			this.Controls.Add(this.lvTechPos);
			this.Controls.Add(this.fenvitoLabel1);
			this.Controls.Add(this.ucTechnologie);
			this.Name = "TransferDlg";
			this.Text = "Technologie Transfer";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TransferDlg_Closing);
			this.Controls.SetChildIndex(this.ucTechnologie, 0);
			this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
			this.Controls.SetChildIndex(this.lvTechPos, 0);
			this.ResumeLayout(false);
		}
		#endregion

		public TransferDlg()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Liste der angewählten Positionen.
		/// </summary>
		public ArrayList GewähltePositionen
		{
			get
			{
				// Builds a new list on every read from the currently selected rows, so it is empty
				// when nothing is selected. The cast holds because every row added in
				// ucTechnologie_AuswahlGeändert carries its TechnologiePosition in Tag.
				ArrayList positionen = new ArrayList();
				for(int i = 0; i < this.lvTechPos.SelectedItems.Count; i ++ )
				{
					positionen.Add( (TechnologiePosition)this.lvTechPos.SelectedItems[i].Tag );
				}
				return positionen;
			}
		}
		
		private void TransferDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only an OK result is checked, so Cancel always closes; setting e.Cancel keeps the
			// dialog open after the message is shown.
			if( DialogResult == DialogResult.OK && ( this.ucTechnologie.Technologie == null || this.lvTechPos.SelectedItems.Count == 0 ) )
			{
				WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Bitte eine Technologie wählen und min. eine Position auswählen."));
				e.Cancel = true;
			}
		}

		private void ucTechnologie_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// Clearing first drops the rows of the previously chosen technology, and leaves the
			// list empty when the picker has no technology.
			this.lvTechPos.Items.Clear();
			if( this.ucTechnologie.Technologie != null )
			{
				try
				{
					// These flags are switched on only for the fill loop; the finally block
					// switches them off again even if a position throws.
					PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = true;
					PPS.Ressourcen.Arbeitskraft.CacheDataFromDB = true;
					PPS.Ressourcen.Maschine.CacheDataFromDB = true;
					PPS.Stammdaten.Werkbereich.CacheDataFromDB = true;
					LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;


					foreach(TechnologiePosition pos in this.ucTechnologie.Technologie.Positioncollection)
					{
						// Called for each position before its row is built.
						pos.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
						// One empty string per column gives SubItems an entry for every column, so
						// the column Index values below can address each cell.
						ListViewItem item = new ListViewItem(new string[lvTechPos.Columns.Count]);
						item.SubItems[chNummer.Index].Text = pos.Arbeitsgang.Nummer;
						item.SubItems[chBez.Index].Text = pos.Arbeitsgang.Bezeichnung;
						// Shows ja when the position holds at least one assembly, and nein when
						// its collection is empty.
						item.SubItems[chBG.Index].Text = pos.BaugruppenCollection.Count == 0 ? "nein" : "ja";
						item.Tag = pos;
						lvTechPos.Items.Add(item);
					}
				}
				finally
				{
					PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = false;
					PPS.Ressourcen.Arbeitskraft.CacheDataFromDB = false;
					PPS.Ressourcen.Maschine.CacheDataFromDB = false;
					PPS.Stammdaten.Werkbereich.CacheDataFromDB = false;
					LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = false;
				}
			}

		}
	}
}
