// Stand-in for the Crystal Reports XI R2 report-definition model of the report application server
// (CrystalDecisions.ReportAppServer.ReportDefModel); only the members the program calls.
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
	public enum CrLineStyleEnum { crLineStyleNoLine = 0, crLineStyleSingle = 1, crLineStyleDouble = 2, crLineStyleDash = 3, crLineStyleDot = 4 }

	public interface ISCRReportObject
	{
		string Name { get; set; }
	}

	public interface ISCRBorder
	{
		CrLineStyleEnum TopLineStyle { get; set; }
		CrLineStyleEnum LeftLineStyle { get; set; }
		CrLineStyleEnum RightLineStyle { get; set; }
		CrLineStyleEnum BottomLineStyle { get; set; }
	}

	public interface ISCRDrawingObject : ISCRReportObject
	{
		int Left { get; set; }
		int Top { get; set; }
		int Right { get; set; }
		int Bottom { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		ISCRBorder Border { get; }
		int LineColor { get; set; }
		int LineThickness { get; set; }
		CrLineStyleEnum LineStyle { get; set; }
	}

	public interface ISCRBoxObject : ISCRDrawingObject
	{
		int FillColor { get; set; }
		int CornerEllipseHeight { get; set; }
		int CornerEllipseWidth { get; set; }
	}

	public interface ISCRLineObject : ISCRDrawingObject
	{
	}
}
