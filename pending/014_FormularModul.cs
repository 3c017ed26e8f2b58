using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

// Scaffold for 014_FormularModul until it joins: only what joined parts name.
namespace FormularModul
{
	public class ReportDocumentHolder
	{
	}

	public sealed class ReportLoader
	{
		public static ReportDocumentHolder LoadReport(int formularID, out DateTime Timestamp)
		{
			throw new NotImplementedException();
		}
	}

	public class Tools
	{
		public static int EncodeID(int ModulID, int Maske, int SubMaske, int Variante)
		{
			throw new NotImplementedException();
		}
	}

	public class FormParam
	{
		public FormParam(string Name, object Val)
		{
			throw new NotImplementedException();
		}
	}

	public class SubreportDataSource
	{
		public SubreportDataSource(string SubReport, object DataSource)
		{
			throw new NotImplementedException();
		}
	}

	public interface INativeForm
	{
		Form NativeForm { get; }
	}

	// Written by 014's join (its own file there); declared here until then.
	public delegate void ReportDocumentErzeugtHandler(object sender, EventArgs args);

	public class PreviewForm : INativeForm
	{
		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter, DataSet ds, Fenvito.Mailing.MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			throw new NotImplementedException();
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, Fenvito.Mailing.MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms)
		{
			throw new NotImplementedException();
		}

		public bool Schnelldruck
		{
			get { throw new NotImplementedException(); }
		}

		public Form NativeForm
		{
			get { throw new NotImplementedException(); }
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
		{
			throw new NotImplementedException();
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds)
		{
			throw new NotImplementedException();
		}

		public string Caption
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public DialogResult ShowDialog()
		{
			throw new NotImplementedException();
		}
	}
}

namespace WindowsControlLibrary
{
	public class FenvitoLinkControl : System.Windows.Forms.UserControl
	{
		public FenvitoLinkControl()
		{
			throw new NotImplementedException();
		}

		public bool Protected
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IDatensatz Datensatz
		{
			set { throw new NotImplementedException(); }
		}

		public string LabelText
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public FenvitoTextBox TextBox
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
	}
}
