/*
 * Implements a list view in which each item's image acts as its selection marker: image 1 means
 * selected, image 0 means not. A click on the control flips the image of the first selected item,
 * unless nothing is selected or the view is Protected. Two translated context-menu entries set
 * every item's Checked flag and image together. The two Enable properties add or remove those
 * entries. GetCheckedItems reports items by their image index, not by Checked.
 */
using System;

using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

using Fenvito;
using Fenvito.Globalization;
using Fenvito.Data;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Summary description for CheckedListView.
	/// </summary>
	public class CheckedListView : FenvitoListView
	{
		private System.Windows.Forms.ImageList ilRadioButtons;
		private System.ComponentModel.IContainer components;
		private MenuItem miAlleMarkieren;
		private MenuItem miAlleDemarkieren;

		public CheckedListView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			miAlleMarkieren = new MenuItem(Sprachtools.Translate("alle auswählen"), new EventHandler(miAlleMarkieren_Click));
			miAlleDemarkieren = new MenuItem(Sprachtools.Translate("alle abwählen"), new EventHandler(miAlleDemarkieren_Click));
			// Item images come from ilRadioButtons, so the image indices 0 and 1 used below refer
			// to its two pictures.
			this.SmallImageList = this.ilRadioButtons;
		}

		public bool EnableAlleMarkieren
		{
			set
			{
				if(value)
				{
					// This check stops the same MenuItem from being added twice when the property
					// is set to true more than once.
					if(!EnableAlleMarkieren)
						ContextMenu.MenuItems.Add(miAlleMarkieren);
				}
				else
					ContextMenu.MenuItems.Remove(miAlleMarkieren);
			}
			get
			{ return ContextMenu.MenuItems.Contains(miAlleMarkieren);	}
		}
		public bool EnableAlleDemarkieren
		{
			set
			{
				if(value)
				{
					if(!EnableAlleDemarkieren)
						ContextMenu.MenuItems.Add(miAlleDemarkieren);
				}
				else
					ContextMenu.MenuItems.Remove(miAlleDemarkieren);
			}
			get { return ContextMenu.MenuItems.Contains(miAlleDemarkieren);	}
		}
		
		private void CheckedListView_Click(object sender, EventArgs e)
		{
			if(SelectedItems.Count==0 || Protected)
				return;
			// Only the first selected item toggles; any image index other than 1, such as -1,
			// becomes 1.
			if(SelectedItems[0].ImageIndex==1)
				SelectedItems[0].ImageIndex = 0;
			else
				SelectedItems[0].ImageIndex = 1;
		}
		private void miAlleMarkieren_Click(object sender, EventArgs e)
		{
			foreach(ListViewItem item in Items)
			{
				// Checked and the image are set together, so both markers agree after a bulk
				// change.
				item.Checked = true;
				item.ImageIndex = 1;
			}
		}
		private void miAlleDemarkieren_Click(object sender, EventArgs e)
		{
			foreach(ListViewItem item in Items)
			{
				item.Checked = false;
				item.ImageIndex = 0;
			}
		}
		
		public ArrayList GetCheckedItems()
		{
			ArrayList arl = new ArrayList();
			foreach(ListViewItem item in Items)
			{
				// Selection is read from the image only, so an item toggled by a click counts even
				// though its Checked flag stays unchanged.
				if(item.ImageIndex==1)
					arl.Add(item);
			}
			return arl;
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckedListView));
            this.ilRadioButtons = new System.Windows.Forms.ImageList(this.components);
            // 
            // ilRadioButtons
            // 
            this.ilRadioButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilRadioButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRadioButtons.ImageStream")));
            this.ilRadioButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CheckedListView
            // 
            this.Click += new System.EventHandler(this.CheckedListView_Click);

		}
		#endregion
	}
}
