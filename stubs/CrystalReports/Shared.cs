// Stand-in for the Crystal Reports XI R2 shared types (CrystalDecisions.Shared); only the members
// the program calls.
using System;
using System.Collections;

namespace CrystalDecisions.Shared
{
	public enum EventLogLevel { Disabled = 0, ErrorMessage = 1, Warning = 2, Information = 4 }

	public enum ExportFormatType { NoFormat = 0, CrystalReport = 1, RichText = 2, WordForWindows = 3, Excel = 4, PortableDocFormat = 5, HTML32 = 6, HTML40 = 7, ExcelRecord = 8, Text = 9, CharacterSeparatedValues = 10, TabSeperatedText = 11, EditableRTF = 12 }

	public enum ReportObjectKind { FieldObject = 1, TextObject = 2, LineObject = 3, BoxObject = 4, SubreportObject = 5, ChartObject = 7, PictureObject = 8, BlobFieldObject = 9, FieldHeadingObject = 12 }

	public enum Alignment { DefaultAlign = 0, LeftAlign = 1, HorizontalCenterAlign = 2, RightAlign = 3, Justified = 4, Decimal = 5 }

	public enum LineStyle { NoLine = 0, SingleLine = 1, DoubleLine = 2, DashLine = 3, DotLine = 4 }

	public enum PaperOrientation { DefaultPaperOrientation = 0, Portrait = 1, Landscape = 2 }

	public enum PrinterDuplex { Default = 0, Simplex = 1, Vertical = 2, Horizontal = 3 }

	/// <summary>Paper sizes by the Windows DMPAPER numbers, as the engine numbers them.</summary>
	public enum PaperSize { DefaultPaperSize = 0, PaperLetter = 1, PaperLegal = 5, PaperA3 = 8, PaperA4 = 9, PaperA5 = 11, PaperEnvelopeDL = 27, PaperFanfoldUS = 39, PaperFanfoldStdGerman = 40, PaperFanfoldLegalGerman = 41 }

	/// <summary>Paper sources by the Windows DMBIN numbers.</summary>
	public enum PaperSource { Upper = 1, Lower = 2, Middle = 3, Manual = 4, Envelope = 5, EnvManual = 6, Auto = 7, Tractor = 8, SmallFormat = 9, LargeFormat = 10, LargeCapacity = 11, Cassette = 14, FormSource = 15 }

	public enum ConnectionInfoType { Unknown = 0, CRQE = 1, MetaData = 2, SQL = 3 }

	public class ConnectionInfo
	{
		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
		public bool IntegratedSecurity { get; set; }
		public ConnectionInfoType Type { get; set; }
		public DbConnectionAttributes Attributes { get; } = new DbConnectionAttributes();
	}

	public class TableLogOnInfo
	{
		public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
		public string TableName { get; set; }
	}

	/// <summary>
	/// Unlike the Crystal Reports PageMargins, which is a struct copied on assignment, this stub is
	/// a class, so every variable holding one shares the same four margin fields.
	/// </summary>
	public class PageMargins
	{
		public PageMargins() { }
		public PageMargins(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			this.leftMargin = leftMargin; this.topMargin = topMargin; this.rightMargin = rightMargin; this.bottomMargin = bottomMargin;
		}
		public int leftMargin, topMargin, rightMargin, bottomMargin;
	}

	public class ParameterValues : ArrayList
	{
		public void AddValue(object value) { ParameterDiscreteValue v = new ParameterDiscreteValue(); v.Value = value; Add(v); }
	}

	public class ParameterValue
	{
	}

	public class ParameterRangeValue : ParameterValue
	{
		public object StartValue { get; set; }
		public object EndValue { get; set; }
	}

	public enum DiscreteOrRangeKind { DiscreteValue = 0, RangeValue = 1, DiscreteAndRangeValue = 2 }

	public enum ParameterValueKind { NumberParameter = 0, CurrencyParameter = 1, BooleanParameter = 2, DateParameter = 3, StringParameter = 4, DateTimeParameter = 5, TimeParameter = 6 }

	public class DbConnectionAttributes
	{
		public NameValuePairs2 Collection { get; } = new NameValuePairs2();
	}

	public class NameValuePairs2
	{
		private readonly Hashtable values = new Hashtable();
		public int Count { get { return values.Count; } }
		public void Set(string name, object value) { values[name] = value; }
		public object Lookup(string name) { return values[name]; }
	}

	public class ParameterDiscreteValue : ParameterValue
	{
		public object Value { get; set; }
	}
}
