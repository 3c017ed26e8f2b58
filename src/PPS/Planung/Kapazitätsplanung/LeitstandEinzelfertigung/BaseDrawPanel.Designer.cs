using System;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public class BaseDrawPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected WindowsControlLibrary.DoubleBufferingPanel panelZeit;
		protected WindowsControlLibrary.DoubleBufferingPanel panelDraw;
		protected WindowsControlLibrary.DoubleBufferingPanel panelRessourcen;
		protected System.Windows.Forms.VScrollBar vScrollBar;
		protected System.Windows.Forms.HScrollBar hScrollBar;

		protected System.Drawing.Graphics graphicsÜbersicht;
		protected System.Drawing.Image imageÜbersicht;
		protected System.Drawing.Graphics graphicsDraw;
		protected System.Drawing.Image imageDraw;
		protected System.Drawing.Graphics graphicsZeiten;
		protected System.Drawing.Image imageZeiten;
		protected int offsetX = 0;
		protected int offsetY = 0;


		protected System.Drawing.Pen grayPen;
		protected bool fullDraw = true;

		protected System.Windows.Forms.Panel panelObereEcke;
		protected System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
		protected bool parentWindowFocused = true;

		public bool ParentWindowFocused
		{
			get
			{
				return parentWindowFocused;
			}
			set
			{
				parentWindowFocused = value;
			}
		}

		public int PanelDrawWidth
		{
			get
			{
				return panelDraw.Width;
			}
		}

		public BaseDrawPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			grayPen = new Pen(new SolidBrush(Color.LightGray), 1);
			_anzeigeVonLokal = DateTime.MinValue.AddDays(1);
			_anzeigeBisLokal = DateTime.MinValue.AddDays(1);
			_anzeigeVonUTC = _anzeigeVonLokal.ToUniversalTime();
			_anzeigeBisUTC = _anzeigeBisLokal.ToUniversalTime();
		}

		protected void LoadGraphics()
		{
			if (panelRessourcen.Width == 0
				|| panelRessourcen.Height == 0
				|| panelZeit.Width == 0
				|| panelZeit.Height == 0
				|| panelDraw.Width == 0
				|| panelDraw.Height == 0)
			{
				return;
			}

			fullDraw = true;
			if (graphicsÜbersicht != null) graphicsÜbersicht.Dispose();
			if (graphicsZeiten != null) graphicsZeiten.Dispose();
			if (graphicsDraw != null) graphicsDraw.Dispose();
			if (imageÜbersicht != null) imageÜbersicht.Dispose();
			if (imageZeiten != null) imageZeiten.Dispose();
			if (imageDraw != null) imageDraw.Dispose();
			imageÜbersicht = new Bitmap(panelRessourcen.Width, panelRessourcen.Height);
			imageZeiten = new Bitmap(panelZeit.Width, panelZeit.Height);
			imageDraw = new Bitmap(panelDraw.Width, panelDraw.Height);
			graphicsÜbersicht = Graphics.FromImage(imageÜbersicht);
			graphicsZeiten = Graphics.FromImage(imageZeiten);
			graphicsDraw = Graphics.FromImage(imageDraw);
		}

		protected void SizeScrollBars()
		{
		}

		private void panelZeit_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (imageZeiten != null)
			{
				e.Graphics.DrawImageUnscaled(imageZeiten, 0, 0, panelZeit.Width, panelZeit.Height);
			}
			if (parentWindowFocused && graphicsZeiten != null)
			{
				graphicsZeiten.FillRectangle(Brushes.White, 0, 0, imageZeiten.Width, imageZeiten.Height);
			}
		}

		private void panelDraw_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (imageDraw != null)
			{
				e.Graphics.DrawImageUnscaled(imageDraw, 0, 0, panelDraw.Width, panelDraw.Height);
			}
			if (parentWindowFocused && graphicsDraw != null)
			{
				graphicsDraw.FillRectangle(Brushes.White, 0, 0, imageDraw.Width, imageDraw.Height);
			}
		}

		private void panelRessourcen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (imageÜbersicht != null)
			{
				e.Graphics.DrawImageUnscaled(imageÜbersicht, 0, 0, panelRessourcen.Width, panelRessourcen.Height);
			}
			if (parentWindowFocused && graphicsÜbersicht != null)
			{
				graphicsÜbersicht.FillRectangle(Brushes.White, 0, 0, imageÜbersicht.Width, imageÜbersicht.Height);
			}
		}

		private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if (e.NewValue < 0 || offsetY == e.NewValue)
			{ return; }
			offsetY = e.NewValue;
			SizeScrollBars();
			fullDraw = true;
			Refresh();
		}

		private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if (e.NewValue < 0 || offsetX == e.NewValue)
			{ return; }
			offsetX = e.NewValue;
			SizeScrollBars();
			fullDraw = true;
			Refresh();
		}

		private void BaseDrawPanel_Resize(object sender, System.EventArgs e)
		{
			LoadGraphics();
			SizeScrollBars();
		}

		#region lokale/utc anzeige-Felder

		private DateTime _anzeigeVonLokal;
		private DateTime _anzeigeBisLokal;
		private DateTime _anzeigeVonUTC;
		private DateTime _anzeigeBisUTC;

		protected DateTime anzeigeVonLokal
		{
			get
			{
				return _anzeigeVonLokal;
			}
			set
			{
				_anzeigeVonLokal = value;
				_anzeigeVonUTC = value.ToUniversalTime();
			}
		}

		protected DateTime anzeigeBisLokal
		{
			get
			{
				return _anzeigeBisLokal;
			}
			set
			{
				_anzeigeBisLokal = value;
				_anzeigeBisUTC = value.ToUniversalTime();
			}
		}
		public DateTime AnzeigeVonLokal
		{
			get
			{
				return _anzeigeVonLokal;
			}
		}
		public DateTime AnzeigeBisLokal
		{
			get
			{
				return _anzeigeBisLokal;
			}
		}
		public DateTime AnzeigeVonUTC
		{
			get
			{
				return _anzeigeVonUTC;
			}
		}
		public DateTime AnzeigeBisUTC
		{
			get
			{
				return _anzeigeBisUTC;
			}
		}
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.panelZeit = new WindowsControlLibrary.DoubleBufferingPanel();
			this.panelDraw = new WindowsControlLibrary.DoubleBufferingPanel();
			this.panelRessourcen = new WindowsControlLibrary.DoubleBufferingPanel();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.panelObereEcke = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// vScrollBar
			// 
			this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vScrollBar.Location = new System.Drawing.Point(884, 40);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 544);
			this.vScrollBar.SmallChange = 10;
			this.vScrollBar.TabIndex = 13;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			// 
			// panelZeit
			// 
			this.panelZeit.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panelZeit.BackColor = System.Drawing.SystemColors.Window;
			this.panelZeit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelZeit.Location = new System.Drawing.Point(228, 0);
			this.panelZeit.Name = "panelZeit";
			this.panelZeit.Size = new System.Drawing.Size(656, 40);
			this.panelZeit.TabIndex = 10;
			this.panelZeit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelZeit_Paint);
			// 
			// panelDraw
			// 
			this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelDraw.BackColor = System.Drawing.SystemColors.Window;
			this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelDraw.Location = new System.Drawing.Point(228, 40);
			this.panelDraw.Name = "panelDraw";
			this.panelDraw.Size = new System.Drawing.Size(656, 544);
			this.panelDraw.TabIndex = 8;
			this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
			// 
			// panelRessourcen
			// 
			this.panelRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.panelRessourcen.BackColor = System.Drawing.SystemColors.Window;
			this.panelRessourcen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelRessourcen.Location = new System.Drawing.Point(1, 40);
			this.panelRessourcen.Name = "panelRessourcen";
			this.panelRessourcen.Size = new System.Drawing.Size(227, 544);
			this.panelRessourcen.TabIndex = 9;
			this.panelRessourcen.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRessourcen_Paint);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hScrollBar.LargeChange = 2;
			this.hScrollBar.Location = new System.Drawing.Point(228, 584);
			this.hScrollBar.Maximum = 1;
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(656, 16);
			this.hScrollBar.SmallChange = 2;
			this.hScrollBar.TabIndex = 12;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			// 
			// panelObereEcke
			// 
			this.panelObereEcke.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelObereEcke.Location = new System.Drawing.Point(1, 0);
			this.panelObereEcke.Name = "panelObereEcke";
			this.panelObereEcke.Size = new System.Drawing.Size(227, 40);
			this.panelObereEcke.TabIndex = 11;
			// 
			// BaseDrawPanel
			// 
			this.Controls.Add(this.panelObereEcke);
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.vScrollBar);
			this.Controls.Add(this.panelZeit);
			this.Controls.Add(this.panelDraw);
			this.Controls.Add(this.panelRessourcen);
			this.Name = "BaseDrawPanel";
			this.Size = new System.Drawing.Size(900, 600);
			this.Resize += new System.EventHandler(this.BaseDrawPanel_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
