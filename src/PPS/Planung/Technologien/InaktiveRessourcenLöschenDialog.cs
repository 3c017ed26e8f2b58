/*
 * Shows, per technology position, the resources it holds, and rebuilds position-resource wrappers
 * from the rows still marked when the form closes. The list-taking constructor writes one list
 * view row per resource. It also keeps each wrapper's rows in their own list inside lviWrappers.
 * OnClosing walks these lists and groups the rows with image index 1 into a new wrapper for the
 * same position. Callers read the result through TechPosResWrappers once the dialog has closed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für InaktiveRessourcenLöschenDialog.
	/// </summary>
	public class InaktiveRessourcenLöschenDialog : Form
	{
		#region Designer-Code
		private System.Windows.Forms.Label laHinweis;
		private System.Windows.Forms.Button buOK;
		private CheckedListView lvPositionen;
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chPersonalnummer;
		private System.Windows.Forms.ColumnHeader chEintrittsdatum;
		private System.Windows.Forms.ColumnHeader chAustrittsdatum;
		/// <summary>
		/// Created empty in the list-taking constructor and filled only in OnClosing, so it holds
		/// the result only after the form has closed.
		/// </summary>
		private System.Collections.ArrayList techPosResWrappers;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Holds one inner list of ListViewItems per input wrapper, in input order; OnClosing
		/// relies on this grouping to build at most one wrapper per input position.
		/// </summary>
		private System.Collections.ArrayList lviWrappers;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InaktiveRessourcenLöschenDialog));
			this.laHinweis = new System.Windows.Forms.Label();
			this.buOK = new System.Windows.Forms.Button();			
			this.lvPositionen = new CheckedListView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chPersonalnummer = new System.Windows.Forms.ColumnHeader();
			this.chEintrittsdatum = new System.Windows.Forms.ColumnHeader();
			this.chAustrittsdatum = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// laHinweis
			// 
			this.laHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.laHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laHinweis.Location = new System.Drawing.Point(8, 8);
			this.laHinweis.Name = "laHinweis";
			this.laHinweis.Size = new System.Drawing.Size(403, 40);
			this.laHinweis.TabIndex = 1;
			this.laHinweis.Text = "Es wurden Mitarbeiter gefunden, die bereits ausgeschieden sind.";
			//
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(8, 240);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(304, 24);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "Ausgewählte Mitarbeiter aus Technologie entfernen";
			this.buOK.UseVisualStyleBackColor = true;

			//
			// lvPositionen
			//
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chPosition,
																						   this.chArbeitsgang,
																						   this.chName,
																						   this.chPersonalnummer,
																						   this.chEintrittsdatum,
																						   this.chAustrittsdatum});
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(8, 32);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = false;
			this.lvPositionen.Size = new System.Drawing.Size(404, 200);
			this.lvPositionen.TabIndex = 4;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			// 
			// chPosition
			// 
			this.chPosition.Text = "AG-Pos.";
			this.chPosition.Width = 66;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 107;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 198;
			// 
			// chPersonalnummer
			// 
			this.chPersonalnummer.Text = "Pers.-Nr.";
			// 
			// chEintrittsdatum
			// 
			this.chEintrittsdatum.Text = "Eintrittsdatum";
			this.chEintrittsdatum.Width = 100;
			// 
			// chAustrittsdatum
			// 
			this.chAustrittsdatum.Text = "Austrittsdatum";
			this.chAustrittsdatum.Width = 100;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.button1.DialogResult = DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(320, 240);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(92, 24);
			this.button1.TabIndex = 5;
			this.button1.Text = "Abbrechen";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// InaktiveRessourcenLöschenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 273);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laHinweis);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(1000, 700);
			this.MinimumSize = new System.Drawing.Size(420, 200);
			this.Name = "InaktiveRessourcenLöschenDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Technologie synchronisieren";
			this.ResumeLayout(false);
		}
		#endregion // Designer-Code

		private System.ComponentModel.IContainer components;


		public InaktiveRessourcenLöschenDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows one row per resource of each wrapper, all checked and marked with image index 1;
		/// rows that are not human resources get a dark blue background.
		/// </summary>
		public InaktiveRessourcenLöschenDialog(ArrayList techPosResWrappers)
		{
			InitializeComponent();
			((System.Windows.Forms.ListView)this.lvPositionen).FullRowSelect  = true;
			this.lvPositionen.EnableAlleMarkieren = true;
			this.lvPositionen.EnableAlleDemarkieren = true;

			this.techPosResWrappers = new ArrayList();
			this.lviWrappers = new ArrayList();
			foreach(TechnologiePositionRessourcenWrapper wrpr in techPosResWrappers)
			{
				ArrayList l = new ArrayList();
				// One row list per wrapper, so on closing the rows can be grouped back by
				// position.
				lviWrappers.Add(l);

				foreach(EigenleistungRessourcen eigRess in wrpr.ELRessourcen)
				{
					// One empty string per column gives the item as many subitems as columns, six
					// here, so the column-indexed assignments below stay in range.
					ListViewItem item = new ListViewItem(new string[((ListView)lvPositionen).Columns.Count]);

					if( ! eigRess.Ressource.IsHumanRessource )
						item.BackColor = Color.DarkBlue;

					item.SubItems[this.chPosition.Index].Text = wrpr.TechPosition.PositionsString;
					// For example, Nummer 10 and Bezeichnung "Drehen" give "10 - Drehen".
					item.SubItems[this.chArbeitsgang.Index].Text = wrpr.TechPosition.Arbeitsgang.Nummer + " - " + wrpr.TechPosition.Arbeitsgang.Bezeichnung;
					item.SubItems[this.chName.Index].Text = eigRess.Ressource.Bezeichnung;
					// Only Arbeitskraft resources fill the date columns; for any other resource
					// both stay empty.
					Arbeitskraft ma = eigRess.Ressource as Arbeitskraft;
					if( ma != null )
					{
						DateTime eintrittsDatum = ma.DateEintritt;
						DateTime austrittsDatum = ma.DateAustritt;
						// Dates in 1970 or earlier are treated as not set and left empty.
						if( eintrittsDatum.Year > 1970 )
							item.SubItems[this.chEintrittsdatum.Index].Text = eintrittsDatum.ToString();
						if( austrittsDatum.Year > 1970 )
							item.SubItems[this.chAustrittsdatum.Index].Text = austrittsDatum.ToString();
					}
					// muss später wieder verwendet werden können => tag setzen.
					item.Tag = eigRess;
					// The position goes on the first subitem and the resource on the row Tag, so
					// OnClosing can rebuild the wrappers without the original list.
					item.SubItems[this.chPosition.Index].Tag = wrpr.TechPosition;
					item.Checked = true;
					item.ImageIndex = 1;
					// einfügen.
					lvPositionen.Items.Add(item);
					l.Add(item);
				}
			}
		}

		public ArrayList TechPosResWrappers
		{
			get{return techPosResWrappers;}
		}

		/// <summary>
		/// Runs on every close, Cancel included, and only rows with image index 1 go into the
		/// result; a wrapper with no such row is dropped.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			foreach (ArrayList l in lviWrappers)
			{
				ArrayList techPosEigRess = new ArrayList();
				TechnologiePosition pos = null;
				foreach (ListViewItem item in l)
				{
					// A row is taken by its image index, not by its Checked flag, so it counts
					// only if its image index is still 1 when the form closes.
					if (item.ImageIndex == 1)
					{
						techPosEigRess.Add(item.Tag);
						pos = (TechnologiePosition)item.SubItems[this.chPosition.Index].Tag;
					}
				}
				// pos comes from the last row taken; all rows of one list share the same position.
				if (pos != null)
					this.techPosResWrappers.Add(new TechnologiePositionRessourcenWrapper(techPosEigRess, pos));
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The designer components are disposed only on an explicit dispose, while the base
			// class is called in both cases.
			if( disposing )
			if (components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// The new-entry key clicks OK, which removes the selected employees; the exit key clicks Cancel.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if( keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.NeuEingeben) )
			{
				buOK.PerformClick();
				return true;
			}
			else
			{
				if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Beenden))
				{
					button1.PerformClick();
					return true;
				}
			}
			// Any key other than the two mapped ones gets the normal form handling; returning true
			// above marks the key as handled.
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
