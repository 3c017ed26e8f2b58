/*
 * Draws per-unit cost curves for a calculation onto an NPlot plot surface that fills a group box.
 * Init takes the calculation, sets the axis units, calls Clear on the surface and, unless the
 * calculation is null, builds six line plots from the rows of KalkulationCollection. For each row
 * the x value is the quantity MengeAb.Wert and the y value is one cost total divided by that
 * quantity. It then replaces both primary axes with labelled linear axes showing two decimals and
 * refreshes the control. Init can be called repeatedly, and each call runs Clear before adding new
 * plots.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NPlot;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	public class KalkulationGrafikAuswertung : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Plot surface created by the designer code; its plots, grid, legend and axes are only set
		/// up in Init.
		/// </summary>
		private NPlot.Windows.PlotSurface2D ucGrafik;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds only the designer layout, so nothing is plotted until Init is called.
		/// </summary>
		public KalkulationGrafikAuswertung()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		// #######################################################################
		// # Init(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		// #######################################################################
		public void Init(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			// The units are set before the null check, so a null calculation still resets the x
			// unit to null and the y unit to euro.
			ucGrafik.EinheitXAxis = kalkulation != null ? kalkulation.Losgröße.AktEinheit.Kurzzeichen : null;
			ucGrafik.EinheitYAxis = "€";
			ucGrafik.Clear();

			// With no calculation the method stops after Clear, and no grid, legend, plots or axes
			// are added.
			if (kalkulation == null)
				return;

			// NPLOT
			NPlot.Grid gitter = new Grid();
			// A fine grid in both directions helps read values off the curves.
			gitter.VerticalGridType = Grid.GridType.Fine;
			gitter.HorizontalGridType = Grid.GridType.Fine;

			ucGrafik.BackColor = Color.FromKnownColor(KnownColor.Control);
			// The designer sets RightMenu to null and ShowCoordinates to true, so the context menu
			// and these settings only take effect after Init runs with a calculation.
			ucGrafik.RightMenu = new NPlot.Windows.PlotSurface2D.PlotContextMenu();
			ucGrafik.ShowCoordinates = false;
			ucGrafik.AllowSelection = true;
			ucGrafik.PlotBackColor = Color.Beige;
			ucGrafik.Title = "Kostenkurve";
			ucGrafik.Add(gitter);
			ucGrafik.Legend = new NPlot.Legend(); 

			LinePlot lineplot = new LinePlot();
			LinePlot lineplot_mkf = new LinePlot();
			LinePlot lp_materialkosten_of = new LinePlot();
			LinePlot lp_lohnkosten_of = new LinePlot();
			LinePlot lp_maschinenkosten_of = new LinePlot();
			LinePlot lp_gfkosten_of = new LinePlot();

			// Daten ermitteln
			decimal[] xAxis1 = new decimal[kalkulation.KalkulationCollection.Count];
			// All arrays are sized by the row count, so an empty collection gives six plots with
			// no points.
			decimal[] yAxis1 = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] xAxis11 = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] yAxis12 = new decimal[kalkulation.KalkulationCollection.Count];

			decimal[] xAxis_MatKosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] yAxis_MatKosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] xAxix_Lohnkosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] yAxix_Lohnkosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] xAxix_Maschinenkosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] yAxix_Maschinenkosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] xAxim_GFKosten_Of = new decimal[kalkulation.KalkulationCollection.Count];
			decimal[] yAxim_GFKosten_Of = new decimal[kalkulation.KalkulationCollection.Count];

			// Row i fills index i of every array, so every x array holds the same quantities in
			// row order.
			for (int i = 0; i < kalkulation.KalkulationCollection.Count; i++)
			{
				xAxis1[i]  = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				// Dividing the total by the quantity gives cost per piece, for example 500 at a
				// quantity of 100 gives 5. A quantity of zero makes the decimal division throw
				// DivideByZeroException.
				yAxis1[i]  = kalkulation.KalkulationCollection[i].Selbstkosten / kalkulation.KalkulationCollection[i].MengeAb.Wert;

				xAxis11[i] = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				yAxis12[i] = kalkulation.KalkulationCollection[i].SelbstkostenMitZuschlag / kalkulation.KalkulationCollection[i].MengeAb.Wert;

				xAxis_MatKosten_Of[i] = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				yAxis_MatKosten_Of[i] = kalkulation.KalkulationCollection[i].GesamtKostenMaterial / kalkulation.KalkulationCollection[i].MengeAb.Wert;

				xAxix_Lohnkosten_Of[i] = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				yAxix_Lohnkosten_Of[i] = kalkulation.KalkulationCollection[i].GesamtKostenLohn / kalkulation.KalkulationCollection[i].MengeAb.Wert;

				xAxix_Maschinenkosten_Of[i] = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				yAxix_Maschinenkosten_Of[i] = kalkulation.KalkulationCollection[i].GesamtKostenMaschine / kalkulation.KalkulationCollection[i].MengeAb.Wert;

				xAxim_GFKosten_Of[i] = kalkulation.KalkulationCollection[i].MengeAb.Wert;
				yAxim_GFKosten_Of[i] = kalkulation.KalkulationCollection[i].GesamtKostenFremdleistung / kalkulation.KalkulationCollection[i].MengeAb.Wert;
			}

			//SM OF
			lineplot.AbscissaData = xAxis1;
			lineplot.OrdinateData = yAxis1;
			lineplot.Color = Color.SteelBlue;
			lineplot.Label = "Gesamtstückkosten o.F.";
			lineplot.ShowInLegend = true;

			//SM MF
			lineplot_mkf.AbscissaData = xAxis11;
			// This curve mirrors the first one, but it uses SelbstkostenMitZuschlag instead of
			// Selbstkosten.
			lineplot_mkf.OrdinateData = yAxis12;
			lineplot_mkf.Color = Color.Red;
			lineplot_mkf.Label = "Gesamtstückkosten m.F.";
			lineplot_mkf.ShowInLegend = true;

			// Materialkosten OF
			lp_materialkosten_of.AbscissaData = xAxis_MatKosten_Of;
			lp_materialkosten_of.OrdinateData = yAxis_MatKosten_Of;
			lp_materialkosten_of.Color = Color.Blue;
			lp_materialkosten_of.Label = "Materialkosten o.F.";
			lp_materialkosten_of.ShowInLegend = true;

			// Lohnkosten OF
			lp_lohnkosten_of.AbscissaData = xAxix_Lohnkosten_Of;
			lp_lohnkosten_of.OrdinateData = yAxix_Lohnkosten_Of;
			lp_lohnkosten_of.Color = Color.Green;
			lp_lohnkosten_of.Label = "Lohnkosten o.F";
			lp_lohnkosten_of.ShowInLegend = true;

			// Maschinenkosten OF
			lp_maschinenkosten_of.AbscissaData = xAxix_Maschinenkosten_Of;
			lp_maschinenkosten_of.OrdinateData = yAxix_Maschinenkosten_Of;
			lp_maschinenkosten_of.Color = Color.Orange;
			lp_maschinenkosten_of.Label = "Maschinenkosten o.F";
			lp_maschinenkosten_of.ShowInLegend = true;

			// Fremdleistunskosten OF

			lp_gfkosten_of.AbscissaData = xAxim_GFKosten_Of;
			lp_gfkosten_of.OrdinateData = yAxim_GFKosten_Of;
			lp_gfkosten_of.Color = Color.Black;
			lp_gfkosten_of.Label = "Fremdleistungkosten o.F";
			lp_gfkosten_of.ShowInLegend = true;


			// The plots are added only after their data is set, and the axes below are built after
			// all six are added.
			ucGrafik.Add(lineplot);
			ucGrafik.Add(lineplot_mkf);

			ucGrafik.Add(lp_materialkosten_of);
			ucGrafik.Add(lp_lohnkosten_of);
			ucGrafik.Add(lp_maschinenkosten_of);
			ucGrafik.Add(lp_gfkosten_of);

			// The new axis is built from the surface's current XAxis1 after the plots are added,
			// so it starts from that axis's settings before the format and label are changed.
			LinearAxis xAxis = new LinearAxis(ucGrafik.XAxis1); 
			// The format shows ticks with two decimals, for example 1234.5 displays as 1,234.50
			// under an English culture.
			xAxis.NumberFormat = "{0:n2}";
			xAxis.Label = "Menge in " + kalkulation.Losgröße.AktEinheit.Kurzzeichen; 
			ucGrafik.XAxis1 = xAxis; 

			LinearAxis yAxis = new LinearAxis(ucGrafik.YAxis1); 
			yAxis.NumberFormat = "{0:n2}";
			yAxis.Label = "Stückkosten in €" ; 
			ucGrafik.YAxis1 = yAxis; 

			// Refresh is needed so the new plots and axes appear at once rather than on the next
			// repaint.
			ucGrafik.Refresh();
		}
	

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when Dispose is called explicitly, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucGrafik = new NPlot.Windows.PlotSurface2D();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucGrafik);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 216);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Grafik";
			// 
			// ucGrafik
			// 
			this.ucGrafik.AllowSelection = false;
			this.ucGrafik.AutoScaleAutoGeneratedAxes = false;
			this.ucGrafik.AutoScaleTitle = false;
			this.ucGrafik.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucGrafik.EinheitXAxis = null;
			this.ucGrafik.EinheitYAxis = "€";
			this.ucGrafik.Legend = null;
			this.ucGrafik.Location = new System.Drawing.Point(3, 16);
			this.ucGrafik.Name = "ucGrafik";
			this.ucGrafik.NksXLabel = 2;
			this.ucGrafik.NksYLabel = 2;
			this.ucGrafik.Padding = 10;
			this.ucGrafik.RightMenu = null;
			this.ucGrafik.ShowCoordinates = true;
			this.ucGrafik.Size = new System.Drawing.Size(426, 197);
			this.ucGrafik.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.ucGrafik.TabIndex = 0;
			this.ucGrafik.Title = "";
			this.ucGrafik.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucGrafik.XAxis1 = null;
			this.ucGrafik.XAxis2 = null;
			this.ucGrafik.YAxis1 = null;
			this.ucGrafik.YAxis2 = null;
			// 
			// KalkulationGrafikAuswertung
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkulationGrafikAuswertung";
			this.Size = new System.Drawing.Size(432, 216);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
