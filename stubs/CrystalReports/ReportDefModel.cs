// Stand-in for the Crystal Reports XI R2 report-definition model of the report application server
// (CrystalDecisions.ReportAppServer.ReportDefModel); only the members the program calls.
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
	public enum CrLineStyleEnum { crLineStyleNoLine = 0, crLineStyleSingle = 1, crLineStyleDouble = 2, crLineStyleDash = 3, crLineStyleDot = 4 }

	public interface ISCRReportObject
	{
		string Name { get; set; }
	}

	public interface ISCRDrawingObject : ISCRReportObject
	{
		int LineColor { get; set; }
		int LineThickness { get; set; }
		CrLineStyleEnum LineStyle { get; set; }
	}

	public interface ISCRBoxObject : ISCRDrawingObject
	{
		int FillColor { get; set; }
	}

	public interface ISCRLineObject : ISCRDrawingObject
	{
	}
}
