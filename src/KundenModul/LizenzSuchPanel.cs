/*
 * A search panel in which typing in tbSuchText restarts a 500 ms timer, so SucheBeginnen runs once
 * typing pauses, while pressing Return runs it at once. Here SucheBeginnen only stops that timer,
 * and ActiveListView hands callers the three-column lvPrimary list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace KundenModul
{
	public class LizenzSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		internal WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		internal WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private System.Windows.Forms.Timer suchTimer;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		private WindowsControlLibrary.FenvitoListView lvPrimary;
		private System.ComponentModel.IContainer components;

		public LizenzSuchPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchTimer = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvPrimary
			// 
			this.lvPrimary.AllowColumnReorder = true;
			this.lvPrimary.AllowSorting = true;
			this.lvPrimary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3});
			this.lvPrimary.FullRowSelect = true;
			this.lvPrimary.GridLines = true;
			this.lvPrimary.HideSelection = false;
			this.lvPrimary.Location = new System.Drawing.Point(5, 17);
			this.lvPrimary.MultiSelect = false;
			this.lvPrimary.Name = "lvPrimary";
			this.lvPrimary.Protected = false;
			this.lvPrimary.Scrolled = false;
			this.lvPrimary.Size = new System.Drawing.Size(381, 390);
			this.lvPrimary.TabIndex = 0;
			this.lvPrimary.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Kunden-Nr";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Name";
			this.columnHeader2.Width = 170;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Text";
			this.columnHeader3.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lvPrimary);
			this.groupBox1.Location = new System.Drawing.Point(0, 90);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 414);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Kunden";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.tbSearchResult);
			this.groupBox2.Controls.Add(this.tbSuchText);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.cobSuchFelder);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(392, 90);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSearchResult.BackColor = System.Drawing.SystemColors.Info;
			this.tbSearchResult.Location = new System.Drawing.Point(8, 50);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(376, 18);
			this.tbSearchResult.TabIndex = 20;
			// 
			// tbSuchText
			// 
			this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 23);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Protected = false;
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabForwardHandling = false;
			this.tbSuchText.TabIndex = 18;
			this.tbSuchText.Text = "";
			this.tbSuchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSuchText_KeyDown);
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.TabIndex = 21;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 23);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Protected = false;
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 19;
			// 
			// suchTimer
			// 
			this.suchTimer.Interval = 500;
			this.suchTimer.Tick += new System.EventHandler(this.suchTimer_Tick);
			// 
			// LizenzSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Extended = true;
			this.Name = "LizenzSuchPanel";
			this.Size = new System.Drawing.Size(392, 504);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region public overrides
		public override void SucheBeginnen()
		{
			// Stopping here keeps the timer from ticking again every 500 ms, and cancels a pending
			// tick when Return already started the search.
			suchTimer.Stop();
		}

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}
		#endregion

		#region private Methods
		private void tbSuchText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Return triggers the search directly; other keys only change the text and so
			// restart the timer through TextChanged.
			if( e.KeyCode == Keys.Return )
			{
				SucheBeginnen();
			}
		}

		private void suchTimer_Tick(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// Stop before Start resets the countdown, so edits at 0, 300 and 600 ms lead to one
			// tick at about 1100 ms.
			suchTimer.Stop();
			suchTimer.Start();
		}
		#endregion

		#region public Properties
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get{return this.lvPrimary;}
		}
		#endregion
	}
}
