/*
 * A user control that shows the entries of a VerantwortungsBereichCollection in an editable list
 * view, with a status icon, the activity and the assignee or area. InitTechnologie has to be
 * called before the list's add, edit or delete events fire, because those handlers work on the
 * stored collection. Adding and editing go through TechVerantwortungsBereichAddDialog, while
 * deleting drops new entries from the collection and only flags existing ones. After a change the
 * handlers raise VerantwortungsBereicheGeändert and then insert, refresh or remove the matching
 * list item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	public class TechVerantwortungBereich : WindowsControlLibrary.FenvitoUserControl, IProtectableControl
	{
		private WindowsControlLibrary.FocusableGroupBox gbTätigkeiten;
		private WindowsControlLibrary.EditableListView lvBereichszuweisung;
		private System.Windows.Forms.ImageList iconList;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		private System.Windows.Forms.ColumnHeader chTaetigkeit;
		/// <summary>
		/// The caller's collection, held by reference; add and delete change it directly.
		/// </summary>
		private VerantwortungsBereichCollection verantBereiche;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chStatus;
		/// <summary>
		/// Indices into iconList, so they depend on the order of the images in its resource stream.
		/// </summary>
		private const int iconAbgeschlossen = 0;
		private const int iconNichtAbgeschlossen = 1;

		/// <summary>
		/// Raised with null event args after each add, accepted edit or delete.
		/// </summary>
		public event EventHandler VerantwortungsBereicheGeändert;

		public bool Protected
		{
			// Protection is just passed through to the list view.
			get { return this.lvBereichszuweisung.Protected; }
			set { this.lvBereichszuweisung.Protected = value; }
		}
		public TechVerantwortungBereich()
		{
			InitializeComponent();
			// Init must follow InitializeComponent because iconList and the list view only exist
			// afterwards.
			this.Init();
		}

		public void InitTechnologie(VerantwortungsBereichCollection verantBereiche)
		{
			this.verantBereiche = verantBereiche;
			// Clears the old items first so that calling this again does not list entries twice.
			this.lvBereichszuweisung.Empty();
			foreach(VerantwortungsBereich verantBereich in this.verantBereiche)
			{
				this.InsertListViewItem(verantBereich);
			}
		}
		private void Init()
		{
			this.lvBereichszuweisung.SmallImageList = this.iconList;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TechVerantwortungBereich));
			this.gbTätigkeiten = new WindowsControlLibrary.FocusableGroupBox();
			this.lvBereichszuweisung = new WindowsControlLibrary.EditableListView();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chTaetigkeit = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.gbTätigkeiten.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTätigkeiten
			// 
			this.gbTätigkeiten.Activated = false;
			this.gbTätigkeiten.Controls.Add(this.lvBereichszuweisung);
			this.gbTätigkeiten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTätigkeiten.ForeColor = System.Drawing.Color.Black;
			this.gbTätigkeiten.Location = new System.Drawing.Point(0, 0);
			this.gbTätigkeiten.Name = "gbTätigkeiten";
			this.gbTätigkeiten.Size = new System.Drawing.Size(584, 216);
			this.gbTätigkeiten.TabIndex = 0;
			this.gbTätigkeiten.TabStop = false;
			// 
			// lvBereichszuweisung
			// 
			this.lvBereichszuweisung.AllowColumnReorder = true;
			this.lvBereichszuweisung.AllowSorting = true;
			this.lvBereichszuweisung.BackColor = System.Drawing.SystemColors.Window;
			this.lvBereichszuweisung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.chStatus,
																								   this.chTaetigkeit,
																								   this.chBearbeiter});
			this.lvBereichszuweisung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBereichszuweisung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBereichszuweisung.FullRowSelect = true;
			this.lvBereichszuweisung.GridLines = true;
			this.lvBereichszuweisung.HideSelection = false;
			this.lvBereichszuweisung.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Gleich_ItemBearbeiten;
			this.lvBereichszuweisung.Location = new System.Drawing.Point(3, 17);
			this.lvBereichszuweisung.MultiSelect = true;
			this.lvBereichszuweisung.Name = "lvBereichszuweisung";
			this.lvBereichszuweisung.Protected = false;
			this.lvBereichszuweisung.Scrolled = false;
			this.lvBereichszuweisung.Size = new System.Drawing.Size(578, 196);
			this.lvBereichszuweisung.TabIndex = 0;
			this.lvBereichszuweisung.View = System.Windows.Forms.View.Details;
			this.lvBereichszuweisung.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBereichszuweisung_ItemLöschen);
			this.lvBereichszuweisung.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBereichszuweisung_ItemBearbeiten);
			this.lvBereichszuweisung.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBereichszuweisung_ItemHinzufügen);
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 59;
			// 
			// chTaetigkeit
			// 
			this.chTaetigkeit.Text = "Tätigkeit";
			this.chTaetigkeit.Width = 205;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "Bearbeiter / Bereich";
			this.chBearbeiter.Width = 150;
			// 
			// iconList
			// 
			this.iconList.ImageSize = new System.Drawing.Size(16, 16);
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TechVerantwortungBereich
			// 
			this.Controls.Add(this.gbTätigkeiten);
			this.Name = "TechVerantwortungBereich";
			this.Size = new System.Drawing.Size(584, 216);
			this.gbTätigkeiten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Ereignismethoden
		private void lvBereichszuweisung_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
            // A null argument opens the dialog for a new entry.
            TechVerantwortungsBereichAddDialog ad = new TechVerantwortungsBereichAddDialog(null);
			ad.ShowDialog();
			if(ad.DialogResult == DialogResult.OK)
			{
				VerantwortungsBereich vb = ad.VerantwortBereich;
				// The new entry goes into the collection before listeners are told and before it
				// is shown.
				this.verantBereiche.Add(vb);
				if(VerantwortungsBereicheGeändert != null) this.VerantwortungsBereicheGeändert(this, null);
				this.InsertListViewItem(vb);
			}
			// The dialog is disposed whether it was confirmed or cancelled.
			ad.Dispose();
		}

		private void lvBereichszuweisung_ItemBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			// Only the first selected item is handled, although the list allows multi-select.
			if(this.lvBereichszuweisung.SelectedItems.Count > 0)
			{
				ListViewItem lvi =	this.lvBereichszuweisung.SelectedItems[0];
				VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;

                TechVerantwortungsBereichAddDialog ad = new TechVerantwortungsBereichAddDialog(vb);
				ad.ShowDialog(this.ParentForm);
				// The event fires and the row refreshes only when the dialog was confirmed and the
				// object reports itself modified.
				if(ad.DialogResult == DialogResult.OK && vb.Modified)
				{
					if(VerantwortungsBereicheGeändert != null) this.VerantwortungsBereicheGeändert(this, null);

					this.UpdateListViewItem(lvi);
				}
				ad.Dispose();
			}

		}

		private void lvBereichszuweisung_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if(this.lvBereichszuweisung.SelectedItems.Count > 0)
			{
				ListViewItem lvi =	this.lvBereichszuweisung.SelectedItems[0];
				VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;
				// An entry not yet saved leaves the collection; a saved one stays in it with
				// NotedDelete set, and only its list row disappears.
				if(vb.IsNew)
					this.verantBereiche.Remove(vb);
				else
					vb.NotedDelete = true;
				if(VerantwortungsBereicheGeändert != null) this.VerantwortungsBereicheGeändert(this, null);
				lvi.Remove();
			}

		}

		public void InsertListViewItem(VerantwortungsBereich vb)
		{
			// Presizes the item with one sub-item per column so the column indices below are
			// valid; the status column gets no text and shows only the icon.
			ListViewItem lvi = new ListViewItem(new string[this.lvBereichszuweisung.Columns.Count]);

			lvi.SubItems[this.chTaetigkeit.Index].Text = vb.Tätigkeit;
			// Completed entries get the closed icon and all other statuses the open one.
			if(vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
			{
				lvi.ImageIndex = iconAbgeschlossen;
			}
			else
			{
				lvi.ImageIndex = iconNichtAbgeschlossen;
			}
			// With both assignee and area the text reads "name / area" through Translate; with
			// just one, that one is shown; with neither, the column stays blank.
			if(vb.Bearbeiter != null && vb.UnternehmensBereich != null)
				lvi.SubItems[this.chBearbeiter.Index].Text =  Sprachtools.Translate("{0} / {1}", vb.Bearbeiter.VollName, vb.UnternehmensBereich.bezeichnung);
			else if (vb.Bearbeiter != null)
				lvi.SubItems[this.chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
			else if(vb.UnternehmensBereich != null)
				lvi.SubItems[this.chBearbeiter.Index].Text = vb.UnternehmensBereich.bezeichnung;

			// The Tag keeps the object so the edit and delete handlers can get it back from the
			// selected row.
			lvi.Tag = vb;
			this.lvBereichszuweisung.BeginUpdate();
			this.lvBereichszuweisung.Items.Add(lvi);
			this.lvBereichszuweisung.EndUpdate();
		}

		/// <summary>
		/// Rewrites an existing row from its tagged object using the same rules as
		/// InsertListViewItem.
		/// </summary>
		public void UpdateListViewItem(ListViewItem lvi)
		{
			VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;

			this.lvBereichszuweisung.BeginUpdate();
			
			lvi.SubItems[this.chTaetigkeit.Index].Text = vb.Tätigkeit;

			if(vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
			{
				lvi.ImageIndex = iconAbgeschlossen;
			}
			else
			{
				lvi.ImageIndex = iconNichtAbgeschlossen;
			}
			if(vb.Bearbeiter != null && vb.UnternehmensBereich != null)
				lvi.SubItems[this.chBearbeiter.Index].Text = Sprachtools.Translate("{0} / {1}", vb.Bearbeiter.VollName, vb.UnternehmensBereich.bezeichnung);
			else if (vb.Bearbeiter != null)
				lvi.SubItems[this.chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
			else if(vb.UnternehmensBereich != null)
				lvi.SubItems[this.chBearbeiter.Index].Text = vb.UnternehmensBereich.bezeichnung;

			this.lvBereichszuweisung.EndUpdate();
		}
		#endregion
	}
}
