// Stand-in for the Crystal Reports XI R2 report engine (CrystalDecisions.CrystalReports.Engine);
// only the members the program calls. A document keeps the file it was loaded from and the data,
// parameters and print options it is given; it renders, prints and exports nothing.
using System;
using System.Collections;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : IDisposable
	{
		private string fileName;
		private readonly Hashtable parameters = new Hashtable();
		private readonly ReportDefinition reportDefinition = new ReportDefinition();
		private readonly DataDefinition dataDefinition = new DataDefinition();
		private readonly Database database = new Database();
		private readonly PrintOptions printOptions = new PrintOptions();
		private readonly ReportOptions reportOptions = new ReportOptions();
		private readonly SummaryInfo summaryInfo = new SummaryInfo();
		private readonly Subreports subreports = new Subreports();

		/// <summary>
		/// Does nothing here; Crystal Reports turns on the engine's event logging.
		/// </summary>
		public static void EnableEventLog(EventLogLevel level) { }

		/// <summary>Keeps the file name; a missing file is refused as the engine does.</summary>
		public virtual void Load(string filename)
		{
			if (!File.Exists(filename))
				throw new LoadSaveReportException("Load report failed: " + filename);
			fileName = filename;
		}

		/// <summary>
		/// This only forgets the file name; nothing else held by the document is released.
		/// </summary>
		public void Close() { fileName = null; }
		public void Dispose() { Close(); }

		public bool IsLoaded { get { return fileName != null; } }
		public string FileName { get { return fileName; } set { fileName = value; } }
		public string Name { get { return fileName == null ? "" : Path.GetFileNameWithoutExtension(fileName); } }
		public bool IsSubreport { get { return false; } }
		public object DataSource { get; private set; }

		/// <summary>Saves the loaded template file unchanged under the new name.</summary>
		public void SaveAs(string filename)
		{
			// This copies the template file unchanged, while Crystal Reports saves the document
			// together with its changes.
			if (fileName == null) throw new LoadSaveReportException("No report loaded");
			if (!string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(filename), StringComparison.OrdinalIgnoreCase))
				File.Copy(fileName, filename, true);
		}

		public void SaveAs(string filename, bool preserveDateSavedProperty) { SaveAs(filename); }

		public void SetDataSource(object dataSet) { DataSource = dataSet; }
		public void SetParameterValue(string name, object val) { parameters[name] = val; }
		public void SetParameterValue(int index, object val) { parameters[index] = val; }
		public void SetParameterValue(string name, object val, string subreport) { parameters[subreport + "." + name] = val; }
		/// <summary>The value given to a parameter, or null.</summary>
		public object GetParameterValue(string name) { return parameters[name]; }

		private int useCount;
		public int IncUseCount() { return ++useCount; }
		public int DecUseCount() { return --useCount; }
		public string FilePath { get { return fileName; } }
		/// <summary>
		/// Both calls are ignored here; Crystal Reports applies the logon to the tables and
		/// refreshes the data.
		/// </summary>
		public void SetDatabaseLogon(string user, string password) { }
		public void Refresh() { }

		/// <summary>
		/// Nothing fills the Subreports collection in this stub, so every name throws; Crystal
		/// Reports opens the named subreport.
		/// </summary>
		public ReportDocument OpenSubreport(string subreportName)
		{
			foreach (ReportDocument sub in subreports)
				if (sub.Name == subreportName) return sub;
			throw new EngineException("Subreport not found: " + subreportName);
		}

		/// <summary>
		/// This always throws; Crystal Reports writes the report to the file in the format given.
		/// </summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			throw new EngineException("The report engine is a stand-in here: it renders nothing.");
		}

		/// <summary>
		/// This always throws; Crystal Reports prints the pages to the printer.
		/// </summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			throw new EngineException("The report engine is a stand-in here: it prints nothing.");
		}

		public ReportDefinition ReportDefinition { get { return reportDefinition; } }
		public DataDefinition DataDefinition { get { return dataDefinition; } }
		public Database Database { get { return database; } }
		public PrintOptions PrintOptions { get { return printOptions; } }
		public ReportOptions ReportOptions { get { return reportOptions; } }
		public SummaryInfo SummaryInfo { get { return summaryInfo; } }
		public Subreports Subreports { get { return subreports; } }
	}

	/// <summary>The engine's typed, index- and name-addressed collections.</summary>
	public class CrCollection<T> : IEnumerable
	{
		protected readonly System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();
		public int Count { get { return items.Count; } }
		public T this[int index] { get { return items[index]; } }
		public void Add(T item) { items.Add(item); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class EngineException : Exception
	{
		public EngineException(string message) : base(message) { }
	}

	public class LoadSaveReportException : EngineException
	{
		public LoadSaveReportException(string message) : base(message) { }
	}

	public class Subreports : CrCollection<ReportDocument>
	{
		public ReportDocument this[string name]
		{
			get { foreach (ReportDocument r in this) if (r.Name == name) return r; return null; }
		}
	}

	public class ReportDefinition
	{
		private readonly ReportObjects reportObjects = new ReportObjects();
		private readonly Sections sections = new Sections();
		public ReportObjects ReportObjects { get { return reportObjects; } }
		public Sections Sections { get { return sections; } }
	}

	public class Sections : CrCollection<Section>
	{
	}

	public class Section
	{
		private readonly ReportObjects reportObjects = new ReportObjects();
		public string Name { get; set; }
		public ReportObjects ReportObjects { get { return reportObjects; } }
	}

	public class ReportObjects : CrCollection<ReportObject>
	{
		public ReportObject this[string name]
		{
			get { foreach (ReportObject r in this) if (r.Name == name) return r; return null; }
		}
	}

	public class ReportObject
	{
		private readonly ObjectFormat objectFormat = new ObjectFormat();
		public string Name { get; set; }
		public ReportObjectKind Kind { get; protected set; }
		public Border Border { get; } = new Border();
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public ObjectFormat ObjectFormat { get { return objectFormat; } }
	}

	public class TextObject : ReportObject
	{
		public TextObject() { Kind = ReportObjectKind.TextObject; }
		public string Text { get; set; }
		public System.Drawing.Font Font { get; set; }
		public System.Drawing.Color Color { get; set; }
		public void ApplyFont(System.Drawing.Font font) { Font = font; }
	}

	public class FieldObject : ReportObject
	{
		public FieldObject() { Kind = ReportObjectKind.FieldObject; }
		public FieldDefinition DataSource { get; set; }
		public System.Drawing.Font Font { get; set; }
		public System.Drawing.Color Color { get; set; }
		public void ApplyFont(System.Drawing.Font font) { Font = font; }
	}

	public class FieldDefinition
	{
		public string Name { get; set; }
		public string FormulaName { get; set; }
	}

	public class Border
	{
		public System.Drawing.Color BackgroundColor { get; set; }
		public System.Drawing.Color BorderColor { get; set; }
		public bool HasDropShadow { get; set; }
		public LineStyle TopLineStyle { get; set; }
		public LineStyle LeftLineStyle { get; set; }
		public LineStyle RightLineStyle { get; set; }
		public LineStyle BottomLineStyle { get; set; }
	}

	public class DrawingObject : ReportObject
	{
		public System.Drawing.Color LineColor { get; set; }
		public int LineThickness { get; set; }
		public LineStyle LineStyle { get; set; }
		public int Bottom { get; set; }
		public int Right { get; set; }
	}

	public class BoxObject : DrawingObject
	{
		public BoxObject() { Kind = ReportObjectKind.BoxObject; }
		public System.Drawing.Color FillColor { get; set; }
	}

	public class LineObject : DrawingObject
	{
		public LineObject() { Kind = ReportObjectKind.LineObject; }
	}

	public class SubreportObject : ReportObject
	{
		public SubreportObject() { Kind = ReportObjectKind.SubreportObject; }
		public string SubreportName { get; set; }
		/// <summary>
		/// This always gives null, unlike Crystal Reports, which opens the subreport.
		/// </summary>
		public ReportDocument OpenSubreport(string name) { return null; }
	}

	public class ObjectFormat
	{
		public bool EnableSuppress { get; set; }
		public bool EnableCanGrow { get; set; }
		public bool EnableKeepTogether { get; set; }
		public bool EnableCloseAtPageBreak { get; set; }
		public Alignment HorizontalAlignment { get; set; }
	}

	public class DataDefinition
	{
		private readonly ParameterFieldDefinitions parameterFields = new ParameterFieldDefinitions();
		private readonly FormulaFieldDefinitions formulaFields = new FormulaFieldDefinitions();
		public ParameterFieldDefinitions ParameterFields { get { return parameterFields; } }
		public FormulaFieldDefinitions FormulaFields { get { return formulaFields; } }
	}

	public class ParameterFieldDefinitions : CrCollection<ParameterFieldDefinition>
	{
	}

	public class ParameterFieldDefinition
	{
		public string Name { get; set; }
		public string ParameterFieldName { get; set; }
		public string ReportName { get; set; }
		public bool IsLinked() { return false; }
		public ParameterValues CurrentValues { get; } = new ParameterValues();
		public ParameterValues DefaultValues { get; } = new ParameterValues();
		public DiscreteOrRangeKind DiscreteOrRangeKind { get; set; }
		public ParameterValueKind ParameterValueKind { get; set; }
		/// <summary>
		/// The values are ignored here, unlike Crystal Reports, which applies them to the
		/// parameter.
		/// </summary>
		public void ApplyCurrentValues(ParameterValues values) { }
	}

	public class FormulaFieldDefinitions : CrCollection<FormulaFieldDefinition>
	{
	}

	public class FormulaFieldDefinition : FieldDefinition
	{
		public string Text { get; set; }
	}

	public class Database
	{
		private readonly Tables tables = new Tables();
		public Tables Tables { get { return tables; } }
	}

	public class Tables : CrCollection<Table>
	{
	}

	public class Table
	{
		public string Name { get; set; }
		public string Location { get; set; }
		public TableLogOnInfo LogOnInfo { get; } = new TableLogOnInfo();
		/// <summary>
		/// The logon is ignored and the connectivity test always gives false; Crystal Reports
		/// applies the logon and tests the connection.
		/// </summary>
		public void ApplyLogOnInfo(TableLogOnInfo info) { }
		public object DataSource { get; private set; }
		public void SetDataSource(object val) { DataSource = val; }
		public bool TestConnectivity() { return false; }
	}

	public class PrintOptions
	{
		public string PrinterName { get; set; } = "";
		public PaperSize PaperSize { get; set; }
		public PaperSource PaperSource { get; set; }
		public PaperOrientation PaperOrientation { get; set; }
		public PrinterDuplex PrinterDuplex { get; set; }
		public PageMargins PageMargins { get; private set; } = new PageMargins();
		public void ApplyPageMargins(PageMargins margins) { PageMargins = margins; }
		public int PageContentHeight { get; set; }
		public int PageContentWidth { get; set; }
	}

	public class ReportOptions
	{
		public bool EnableSaveDataWithReport { get; set; }
		public bool EnableSavePreviewPicture { get; set; }
		public bool EnableSaveSummariesWithReport { get; set; }
	}

	public class SummaryInfo
	{
		public string KeywordsInReport { get; set; }
		public string ReportTitle { get; set; }
		public string ReportComments { get; set; }
		public string ReportSubject { get; set; }
		public string ReportAuthor { get; set; }
	}
}
