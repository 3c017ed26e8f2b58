using System;
using System.Collections;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace FormularModul
{
	/// <summary>
	/// A report viewer with its toolbar (load, info, warnings, export as .rpt, exit) over the
	/// kernel of a user: shows the document it is given and reports button clicks.
	/// </summary>
	public class CR_Toolbar : UserControl
	{
		private readonly ToolBar toolBar;
		private readonly ToolBarButton tbLoad, tbInfo, tbWarning, tbExportRPT, tbExit;
		private Control viewer;
		private Benutzerverwaltung.User user;
		private IKernel kernel;
		private ReportDocumentHolder document, rdh4Export;
		private readonly ArrayList docParams = new ArrayList();

		public event ToolBarButtonEventHandler CR_TB_Click;
		public event EventHandler CR_Loaded2;

		public CR_Toolbar()
		{
			toolBar = new ToolBar();
			toolBar.Appearance = ToolBarAppearance.Flat;
			tbLoad = NewButton("tbLoad", "Laden");
			tbInfo = NewButton("tbInfo", "Info");
			tbWarning = NewButton("tbWarning", "Warnungen");
			tbExportRPT = NewButton("tbExportRPT", "Export");
			tbExit = NewButton("tbExit", "Schließen");
			tbExportRPT.Enabled = false;
			toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
			Controls.Add(toolBar);
			Zoom = 100;
		}

		private ToolBarButton NewButton(string tag, string text)
		{
			ToolBarButton b = new ToolBarButton(Fenvito.Globalization.Sprachtools.Translate(text));
			b.Tag = tag;
			toolBar.Buttons.Add(b);
			return b;
		}

		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (CR_TB_Click != null)
				CR_TB_Click(this, e);
		}

		/// <summary>Setting the user creates the kernel the registry chooses for it.</summary>
		public Benutzerverwaltung.User User
		{
			get { return user; }
			set
			{
				user = value;
				kernel = KernelBase.CreateKernel(value);
			}
		}

		public IKernel Kernel { get { return kernel; } }

		public bool ShowLoadButton { get { return tbLoad.Visible; } set { tbLoad.Visible = value; } }
		public bool ShowInfoButton { get { return tbInfo.Visible; } set { tbInfo.Visible = value; } }
		public bool ShowWarningButton { get { return tbWarning.Visible; } set { tbWarning.Visible = value; } }
		public bool ShowExitButton { get { return tbExit.Visible; } set { tbExit.Visible = value; } }

		public int FormID { get; set; }
		public DateTime FormDate { get; set; }
		public string FormCodes { get; set; }
		public ArrayList DocParams { get { return docParams; } }
		public short Zoom { get; set; }
		/// <summary>The shown document has been printed.</summary>
		public bool Ausgedruckt { get; set; }
		/// <summary>The number of pages of the shown document and the page shown (1 when it has one).</summary>
		public int Pages { get; set; } = 1;
		public int CurrentPage { get; set; } = 1;
		public bool AutoZoom { get; set; }

		/// <summary>The shown document; null clears the view.</summary>
		public ReportDocumentHolder Document
		{
			get { return document; }
			set
			{
				document = value;
				if (viewer == null && value != null && kernel != null)
				{
					viewer = kernel.CreateViewer();
					if (viewer != null)
					{
						viewer.Top = toolBar.Height;
						viewer.Width = Width;
						viewer.Height = Math.Max(0, Height - toolBar.Height);
						viewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						Controls.Add(viewer);
					}
				}
				CrystalDecisions.Windows.Forms.CrystalReportViewer crv = viewer as CrystalDecisions.Windows.Forms.CrystalReportViewer;
				if (crv != null)
					crv.ReportSource = value == null ? null : value.ReportDoc;
				if (value != null && CR_Loaded2 != null)
					CR_Loaded2(this, EventArgs.Empty);
			}
		}

		public void SetCRToolbar_RptExport(bool enabled)
		{
			tbExportRPT.Enabled = enabled;
		}

		/// <summary>Enables the buttons by the status: negative values mean a loaded, unchanged document.</summary>
		public void SetCRToolbarStatus(int status)
		{
			toolBar.Enabled = status != 0;
		}

		public void SetRDH4Export(ReportDocumentHolder RDH)
		{
			rdh4Export = RDH;
		}

		/// <summary>Saves the document set by SetRDH4Export as a .rpt file the user picks.</summary>
		public void ExportCrystalRPT()
		{
			ReportDocument rpt = rdh4Export == null ? null : rdh4Export.ReportDoc as ReportDocument;
			if (rpt == null) return;
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = "Crystal Reports (*.rpt)|*.rpt";
				if (sfd.ShowDialog() == DialogResult.OK)
					rpt.SaveAs(sfd.FileName);
			}
		}
	}
}
