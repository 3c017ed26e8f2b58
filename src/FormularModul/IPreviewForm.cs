/*
 * Declares what a print preview of a stored form offers its callers: two ways to load a form by
 * module, mask, submask and variant, modeless or modal display, export to disk, the results of
 * printing, and the mail, data and database-logon settings that loading uses.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using Fenvito.Mailing;

namespace FormularModul
{
	/// <summary>A print preview of a stored form (PreviewForm1, PreviewForm2; wrapped by PreviewForm).</summary>
	public interface IPreviewForm : INativeForm, IDisposable
	{
		event ReportDocumentErzeugtHandler ReportDocumentErzeugt;
		event FormClosedEventHandler FormClosed;

		/// <summary>
		/// The short overload passes no data, mail header or subreport sources of its own;
		/// PreviewForm2 takes them from the DataSet, MailMessage and KomplettesDataSet properties,
		/// so those must be set before this call.
		/// </summary>
		void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams);
		void Laden(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms);
		void Show();
		DialogResult ShowDialog(IWin32Window owner);
		bool ExportToDisk(ExportFormatType FormatType, string FileName);

		/// <summary>
		/// Schnelldruck and Ausgedruckt are read-only results: whether a quick print ran and
		/// whether the document was printed.
		/// </summary>
		bool Schnelldruck { get; }
		bool Ausgedruckt { get; }
		string Caption { get; set; }
		MailMessage MailMessage { get; set; }
		EMailAdresse EMailAbsender { get; set; }
		EMailAdresse EMailEmpfänger { get; set; }
		bool IsEmail { get; set; }
		DataSet DataSet { get; set; }
		bool KomplettesDataSet { get; set; }
		bool DatenbankAnmeldung { get; set; }
		string Parameter { get; set; }
	}
}
