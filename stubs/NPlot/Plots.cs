// Stand-in for NPlot's plot objects (NPlot.LinePlot, Legend, Grid, Axis, LinearAxis); only the members
// the program calls. They hold their settings and draw nothing.
using System.Drawing;

namespace NPlot
{
	public class LinePlot
	{
		public object DataSource { get; set; }
		public object AbscissaData { get; set; }
		public object OrdinateData { get; set; }
		public Color Color { get; set; }
		public string Label { get; set; }
		public bool ShowInLegend { get; set; }
	}

	public class Legend
	{
	}

	public class Grid
	{
		public enum GridType
		{
			None,
			Coarse,
			Fine
		}

		public GridType VerticalGridType { get; set; }
		public GridType HorizontalGridType { get; set; }
	}

	public class Axis
	{
		public double WorldMin { get; set; }
		public double WorldMax { get; set; }
		public string Label { get; set; }
	}

	public class LinearAxis : Axis
	{
		public LinearAxis(Axis a)
		{
			if (a != null)
			{
				WorldMin = a.WorldMin;
				WorldMax = a.WorldMax;
				Label = a.Label;
			}
		}

		public double LargeTickStep { get; set; }
		public int SmallTickSize { get; set; }
		public string NumberFormat { get; set; }
		public int NumberOfSmallTicks { get; set; }
		public double MinPhysicalLargeTickStep { get; set; }
	}
}
