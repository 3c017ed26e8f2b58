/*
 * Shows a stored form in a window or quick-prints it. With bDirect, the full constructor hands the
 * form straight to the kernel's QuickPrint; otherwise it calls Laden. Laden creates the kernel,
 * finds the form ID, and loads and prepares the document. It then puts the document into a viewer
 * control that fills the form. The kernel, the loaded holder and the user are kept in fields, so
 * ExportToDisk and Drucken depend on an earlier Laden. Kernel-side events are relayed through
 * OnReportDocumentErzeugt so that subscribers see this form as the sender.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Fenvito.Mailing;

namespace FormularModul
{
	/// <summary>
	/// Print preview on the kernel the registry chooses (KernelBase.CreateKernel): finds the user's
	/// preferred form of the given module/mask/submask (or the given variant), loads and prepares
	/// it with the data and parameters, and shows it; bDirect quick-prints instead.
	/// </summary>
	public class PreviewForm2 : Form, IPreviewForm
	{
		protected IKernel kernel;
		private ReportDocumentHolder rdh;
		private Control viewer;
		private Benutzerverwaltung.User user;
		private bool schnelldruck;
		private bool ausgedruckt;

		public event ReportDocumentErzeugtHandler ReportDocumentErzeugt;

		public PreviewForm2()
		{
			Width = 800;
			Height = 600;
			StartPosition = FormStartPosition.CenterScreen;
			KomplettesDataSet = false;
			// Database logon is on by default; the full constructor turns it off when a complete
			// data set is supplied.
			DatenbankAnmeldung = true;
		}

		public PreviewForm2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms) : this()
		{
			this.Parameter = Parameter;
			DatenbankAnmeldung = !komplettesDataset;
			if (reportDocumentErzeugt != null)
				ReportDocumentErzeugt += reportDocumentErzeugt;
			if (bDirect)
			{
				this.user = user;
				kernel = CreateKernel(user);
				kernel.EmailHeader = EMHeader;
				// A missing form throws here, before anything is printed.
				int id = FindForm(user, ModulID, MaskeID, SubMaskeID, Variante);
				schnelldruck = kernel.QuickPrint(id, Parameter, DocParams, DatenbankAnmeldung, komplettesDataset, OnReportDocumentErzeugt, ds, parms, Parameter);
				// Ausgedruckt mirrors QuickPrint's result, so a failed quick print reads as not
				// printed.
				ausgedruckt = schnelldruck;
			}
			else
				Laden(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, null, parms);
		}

		/// <summary>The kernel the preview works with.</summary>
		protected virtual IKernel CreateKernel(Benutzerverwaltung.User user)
		{
			return KernelBase.CreateKernel(user);
		}

		/// <summary>The given variant, or with variant 0 the user's preferred form of the submask.</summary>
		private int FindForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante)
		{
			// With a variant such as 3, the encoded ID is used as it stands. With variant 0,
			// GetPrefForm picks the user's preferred form for the module, mask, submask and
			// Parameter, and a result of 0 means none was found.
			int id = Tools.EncodeID(ModulID, MaskeID, SubMaskeID, Variante);
			if (Variante == 0)
				id = Tools.GetPrefForm(user.Datenbankverbindung, id, Parameter);
			if (id == 0)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es wurde kein passendes Formular gefunden."));
			return id;
		}

		private void OnReportDocumentErzeugt(object sender, ReportDocumentErzeugtEventArgs args)
		{
			if (ReportDocumentErzeugt != null)
				ReportDocumentErzeugt(this, args);
		}

		public void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
		{
			// Uses the current user and the DataSet, MailMessage and KomplettesDataSet properties,
			// so a caller sets those first.
			Laden(Benutzerverwaltung.User.Current, (int)modulnummer, MaskeID, SubMaskeID, Variante, DocParams, DataSet, MailMessage, KomplettesDataSet, null);
		}

		public void Laden(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader,
			bool komplettesDataset, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			this.user = user;
			DataSet = ds;
			MailMessage = EMHeader;
			KomplettesDataSet = komplettesDataset;
			if (reportDocumentErzeugt != null)
				ReportDocumentErzeugt += reportDocumentErzeugt;
			// Each call builds a new kernel in preview mode, so docParams and other kernel state
			// don't carry over from an earlier load.
			kernel = CreateKernel(user);
			kernel.EmailHeader = EMHeader;
			kernel.PreviewMode = true;
			DateTime ts;
			rdh = kernel.LoadFormular(FindForm(user, ModulID, MaskeID, SubMaskeID, Variante), out ts);
			if (rdh == null)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das Formular konnte nicht geladen werden."));
			// The holder takes the form's Parameter, which CRToWin later copies into the printer
			// settings.
			rdh.ParamName = Parameter;
			kernel.PrepareReport(rdh, DatenbankAnmeldung, komplettesDataset, OnReportDocumentErzeugt, ds, parms, DocParams, Parameter);
			// The viewer is created once and reused by later Laden calls; only its ReportSource
			// changes.
			if (viewer == null)
			{
				viewer = kernel.CreateViewer();
				if (viewer != null)
				{
					viewer.Dock = DockStyle.Fill;
					Controls.Add(viewer);
				}
			}
			// Only the engine's own viewer type gets a report source here; this method sets
			// nothing on any other control.
			CrystalDecisions.Windows.Forms.CrystalReportViewer crv = viewer as CrystalDecisions.Windows.Forms.CrystalReportViewer;
			if (crv != null)
				crv.ReportSource = rdh.ReportDoc;
		}

		public bool ExportToDisk(ExportFormatType FormatType, string FileName)
		{
			// Returns false until Laden has created a kernel.
			return kernel != null && kernel.ExportToDisk(rdh, (ExportFormatType2)FormatType, FileName);
		}

		/// <summary>Prints the shown document through the print dialog.</summary>
		public bool Drucken()
		{
			// Needs Laden to have run, because kernel and rdh come from it.
			ausgedruckt = kernel.StdPrint(rdh, 9999, 1, false);
			return ausgedruckt;
		}

		public Form NativeForm { get { return this; } }
		public bool Schnelldruck { get { return schnelldruck; } }
		public bool Ausgedruckt { get { return ausgedruckt; } }

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public MailMessage MailMessage { get; set; }
		public EMailAdresse EMailAbsender { get; set; }
		public EMailAdresse EMailEmpfänger { get; set; }
		public bool IsEmail { get; set; }
		public DataSet DataSet { get; set; }
		public bool KomplettesDataSet { get; set; }
		public bool DatenbankAnmeldung { get; set; }
		public string Parameter { get; set; }
	}
}
