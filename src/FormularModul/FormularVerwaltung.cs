/*
 * Manages report templates stored in the formulare table, with a search list on the left and a
 * detail panel with a report preview on the right. Selecting a list entry reloads a single row
 * into zdtFormular by its ID, and MaskenLaden fills the controls from that row. Neu and ReloadDoc
 * load an .rpt file into the same table, and SaveFormular writes it back, inside a transaction
 * when an existing key changes. Each record's ID is encoded from module, mask, sub-mask and
 * variant through Tools.EncodeID. Whether the variant lies above or below 511, together with the
 * vendor and override flags, decides which buttons SwitchButtons enables. The fields id, old_id,
 * bNeu and editiermodus carry the state between these steps, so the selection handler must set id
 * and resync the table before MaskenLaden runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using System.Collections.Generic;
using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Bzip2;
using WindowsControlLibrary.Data;
using System.Data.Odbc;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
using System.Windows.Forms.VisualStyles;

namespace FormularModul
{
	/// <summary>
	/// Summary description for FormularVerwaltung.
	/// </summary>
	public class FormularVerwaltung : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Holds the current record, usually one row, filled by Resync in the selection handler or
		/// by the kernel loaders. Every ordinal field below indexes into it.
		/// </summary>
		private WindowsControlLibrary.Data.FenvitoDataTable zdtFormular;

		/// <summary>
		/// Only ever assigned null here; cbVorschau_Click reloads the report from the database
		/// while it is null.
		/// </summary>
		private CrystalDecisions.CrystalReports.Engine.ReportDocument doc;

		/// <summary>
		/// Receives a copy of the stored report bytes when a new record is saved; it is null when
		/// the blob is empty.
		/// </summary>
		private byte[] bz_buffer;

		/// <summary>
		/// Path of the last .rpt file chosen in Neu or ReloadDoc. Neu resets it to null when the
		/// file could not be loaded.
		/// </summary>
		private string filename;

		/// <summary>
		/// True from a successful Neu until the first successful save. It selects the insert path
		/// in SaveFormular and the removal of the placeholder entry in Verwerfen.
		/// </summary>
		private bool bNeu;

		private bool bSuche;

		/// <summary>
		/// ID of the selected list entry, taken from its Tag. It drives loading, preview and
		/// ReportFormularID.
		/// </summary>
		private int id;

		/// <summary>
		/// The ID the record had when it was loaded or last saved, or 0 for a new record.
		/// SaveFormular compares it with the freshly encoded ID to detect a changed key, and finds
		/// the list entry by it.
		/// </summary>
		private int old_id;

		/// <summary>
		/// The placeholder list entry added by Neu.
		/// </summary>
		private System.Windows.Forms.ListViewItem curr_lvi;

		/// <summary>
		/// Group of the current record. The root category is stored as 0, and the value is -1 after
		/// an empty load.
		/// </summary>
		private int kategorienID = (int)(EnumWrapper)KategorienTyp.FormularKategorien;

		/// <summary>
		/// Column ordinals in zdtFormular, all -1 until InitIndices resolves them. Names such as
		/// bGesperrt here are int ordinals, not flags.
		/// </summary>
		private int FormularID = -1;

		private int FormularGrpID = -1;

		private int aName = -1;

		private int aFilename = -1;

		private int aMatchcode = -1;

		private int bGesperrt = -1;

		private int blobDaten = -1;

		private int timestamp = -1;

		private int iVersion = -1;

		/// <summary>
		/// Taken from cr_Toolbar1 in the constructor; it loads reports from file or database and
		/// prepares them for display.
		/// </summary>
		private IKernel kernel;

		/// <summary>
		/// Change tracker for the base form: SetModified enables saving, Reject discards changes,
		/// and Save runs after a successful write.
		/// </summary>
		private Datensatz datensatz;

		private FormularSuchPanel formularSuchPanel1;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		private System.Windows.Forms.Panel panel1;

		private WindowsControlLibrary.FenvitoLabel label1;

		private WindowsControlLibrary.FenvitoLabel label2;

		private WindowsControlLibrary.FenvitoLabel label3;

		private WindowsControlLibrary.FenvitoLabel label4;

		private WindowsControlLibrary.FenvitoLabel label5;

		private CR_Toolbar cr_Toolbar1;

		/// <summary>
		/// Report holder most recently loaded; it is shown in the preview and reused by the RPT
		/// export.
		/// </summary>
		private ReportDocumentHolder RDH;

		private WindowsControlLibrary.FenvitoComboBox zcbModules;

		private WindowsControlLibrary.FenvitoTextBox ztbName;

		private WindowsControlLibrary.FenvitoLabel label16;

		private WindowsControlLibrary.KategorienPicker kpFormulargruppe;

		private WindowsControlLibrary.IntegerTextBox itbMaske;

		private WindowsControlLibrary.IntegerTextBox itbSubMaske;

		private WindowsControlLibrary.IntegerTextBox itbVariante;

		private System.Windows.Forms.CheckBox cbVorschau;

		private WindowsControlLibrary.FenvitoLabel label6;

		private WindowsControlLibrary.FenvitoTextBox ztbMatchcode;

		/// <summary>
		/// Hidden tab control that the constructor moves over the panel and toolbar area and hands
		/// to InitFenvitoBaseClass.
		/// </summary>
		private WindowsControlLibrary.FenvitoTabControl tcDummy;

		private System.Windows.Forms.TabPage tpDummy;

		private WindowsControlLibrary.FenvitoCheckBox cbGesperrt;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Calls the base with the license type and "00" and only builds the controls. It leaves
		/// zdtFormular, kernel and datensatz null.
		/// </summary>
		public FormularVerwaltung(sbyte s) : base(CallaTia.LizenzTyp.Formular,"00")
		{
			// HACK: force reference to Bzip2 class before
			// the Loader bind Bzip4Net assembly instead of Bzip2Net
			BzipStream.GetLastError();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The ActiveX viewer needs no warm-up of the .NET report engine.
			if (KernelBase.GetViewerType() == CRViewerType.ActiveX)
				return;
			// Creating and closing one ReportDocument loads the .NET report engine before its
			// first real use.
			CrystalDecisions.CrystalReports.Engine.ReportDocument cr = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			cr.Close();
		}

		/// <summary>
		/// Chains to the full constructor without search mode and with filter 0.
		/// </summary>
		public FormularVerwaltung(Benutzerverwaltung.User user) : this(user, false, 0)
		{
		}

		/// <summary>
		/// Chains to the full constructor with filter 0.
		/// </summary>
		public FormularVerwaltung(Benutzerverwaltung.User user, bool suche) : this(user, suche, 0)
		{
		}

		/// <summary>
		/// Order matters here: controls are created first, then the table gets its schema before
		/// InitIndices, and the search panel is initialised last so that its start search finds a
		/// ready form.
		/// </summary>
		public FormularVerwaltung(Benutzerverwaltung.User user, bool suche, int formularFilter) : base(user,CallaTia.LizenzTyp.Formular,"45")
		{
			bSuche = suche;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Sonstige Initialisierungen
			ztbMatchcode.MaxLength = 8;			// Crystal reserviert die ersten Zeichen für Datenbankpassword
			// Restricts the name length to the field limit on input.
			ztbName.MaxLength = 100;				// Crystal bearbeitet die ersten Zeichen im Datenfeld für "Gesperrt" Option, Druckpassword...

			// Places the hidden tab control over the panel and the viewer. For example, a toolbar
			// height of 502 and a panel height of 86 give a height of 596.
			tcDummy.Top = panel1.Top;
			tcDummy.Left = cr_Toolbar1.Left;
			tcDummy.Height = cr_Toolbar1.Height + panel1.Height + 8;

			SecurityLevel = 2;
			InitFenvitoBaseClass((WindowsControlLibrary.SuchPanel) formularSuchPanel1, tcDummy, suche);

			buKopieren.Visible = true;

			// Restricts the search list by the caller's filter; both shorter constructors pass 0.
			formularSuchPanel1.SetFormularFilter(formularFilter);
			cr_Toolbar1.User = user;
			kernel = cr_Toolbar1.Kernel;
			cr_Toolbar1.Kernel.PreviewMode = true;

			cr_Toolbar1.ShowExitButton = false;
			// The viewer stays disabled until a record is previewed, and mode 0 leaves only New
			// enabled.
			cr_Toolbar1.Enabled = false;
			SwitchButtons(0);

			datensatz = new Datensatz();
			kpFormulargruppe.User = user;
			kpFormulargruppe.KategorienTyp = KategorienTyp.FormularKategorien;
			kategorienID = (int)(EnumWrapper)KategorienTyp.FormularKategorien;

			// Fills the combo with every ModulNummer value. The designer sets Sorted, and
			// MaskenLaden selects an entry by casting the decoded module number.
			foreach (ModulNummer mnr in Enum.GetValues(typeof(ModulNummer)))
				zcbModules.Items.Add(mnr);

			// An empty query gives the table its schema, so InitIndices can resolve the column
			// ordinals. AutoInc is off because the IDs are encoded from the fields and not
			// generated by the database.
			zdtFormular = new FenvitoDataTable(dbConn, "formulare", "SELECT * FROM formulare WHERE FALSE", null, true, new string[]{"FormularID"});
			zdtFormular.AutoInc = false;

			InitIndices();
			ChangedHandlerInstallieren(panel1);

			formularSuchPanel1.Init(user);
			SuchPanel.SuchfeldFokussieren();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularVerwaltung));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbGesperrt = new WindowsControlLibrary.FenvitoCheckBox();
			this.ztbMatchcode = new WindowsControlLibrary.FenvitoTextBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.cbVorschau = new System.Windows.Forms.CheckBox();
			this.itbVariante = new WindowsControlLibrary.IntegerTextBox();
			this.itbSubMaske = new WindowsControlLibrary.IntegerTextBox();
			this.itbMaske = new WindowsControlLibrary.IntegerTextBox();
			this.kpFormulargruppe = new WindowsControlLibrary.KategorienPicker();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.ztbName = new WindowsControlLibrary.FenvitoTextBox();
			this.zcbModules = new WindowsControlLibrary.FenvitoComboBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.formularSuchPanel1 = new FormularModul.FormularSuchPanel();
			this.cr_Toolbar1 = new CR_Toolbar();
			this.tcDummy = new WindowsControlLibrary.FenvitoTabControl();
			this.tpDummy = new System.Windows.Forms.TabPage();
			this.panel1.SuspendLayout();
			this.tcDummy.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.ButtonSize = new System.Drawing.Size(70, 40);
			this.toolBar.Size = new System.Drawing.Size(1012, 42);
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(280, 624);
			this.buAbbrechen.TabIndex = 3;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(200, 624);
			this.buOK.TabIndex = 2;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(360, 624);
			this.buErweitern.TabIndex = 4;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "rpt";
			this.openFileDialog1.Filter = "Crystal Reports (*.rpt)|*.rpt|Alle Dateien (*.*)|*.*";
			this.openFileDialog1.Title = " Formular laden";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.cbGesperrt);
			this.panel1.Controls.Add(this.ztbMatchcode);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.cbVorschau);
			this.panel1.Controls.Add(this.itbVariante);
			this.panel1.Controls.Add(this.itbSubMaske);
			this.panel1.Controls.Add(this.itbMaske);
			this.panel1.Controls.Add(this.kpFormulargruppe);
			this.panel1.Controls.Add(this.label16);
			this.panel1.Controls.Add(this.ztbName);
			this.panel1.Controls.Add(this.zcbModules);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Location = new System.Drawing.Point(400, 52);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(610, 86);
			this.panel1.TabIndex = 0;
			// 
			// cbGesperrt
			// 
			this.cbGesperrt.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbGesperrt.Location = new System.Drawing.Point(522, 33);
			this.cbGesperrt.Name = "cbGesperrt";
			this.cbGesperrt.Protected = true;
			this.cbGesperrt.Size = new System.Drawing.Size(80, 20);
			this.cbGesperrt.TabIndex = 20;
			this.cbGesperrt.TabStop = false;
			this.cbGesperrt.Text = "Gesperrt";
			this.cbGesperrt.Click += new System.EventHandler(this.cbGesperrt_Click);
			// 
			// ztbMatchcode
			// 
			this.ztbMatchcode.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ztbMatchcode.BackColor = System.Drawing.Color.Beige;
			this.ztbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbMatchcode.Location = new System.Drawing.Point(442, 56);
			this.ztbMatchcode.Name = "ztbMatchcode";
			this.ztbMatchcode.Protected = true;
			this.ztbMatchcode.ReadOnly = true;
			this.ztbMatchcode.Size = new System.Drawing.Size(72, 21);
			this.ztbMatchcode.TabIndex = 18;
			this.ztbMatchcode.TabStop = false;
			this.ztbMatchcode.Validating += new System.ComponentModel.CancelEventHandler(this.ztbMatchcode_Validating);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Location = new System.Drawing.Point(370, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 21);
			this.label6.TabIndex = 19;
			this.label6.Text = "Matchcode";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cbVorschau
			// 
			this.cbVorschau.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbVorschau.Location = new System.Drawing.Point(522, 57);
			this.cbVorschau.Name = "cbVorschau";
			this.cbVorschau.Size = new System.Drawing.Size(80, 20);
			this.cbVorschau.TabIndex = 6;
			this.cbVorschau.Text = "Vorschau";
			this.cbVorschau.Click += new System.EventHandler(this.cbVorschau_Click);
			// 
			// itbVariante
			// 
			this.itbVariante.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.itbVariante.BackColor = System.Drawing.Color.Beige;
			this.itbVariante.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbVariante.Location = new System.Drawing.Point(546, 8);
			this.itbVariante.MaxLength = 4;
			this.itbVariante.MaxValue = 1023;
			this.itbVariante.MinValue = 0;
			this.itbVariante.Name = "itbVariante";
			this.itbVariante.Protected = true;
			this.itbVariante.ReadOnly = true;
			this.itbVariante.Size = new System.Drawing.Size(46, 21);
			this.itbVariante.TabIndex = 3;
			this.itbVariante.TabStop = false;
			this.itbVariante.Validating += new System.ComponentModel.CancelEventHandler(this.itbVariante_Validating);
			// 
			// itbSubMaske
			// 
			this.itbSubMaske.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.itbSubMaske.BackColor = System.Drawing.Color.Beige;
			this.itbSubMaske.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbSubMaske.Location = new System.Drawing.Point(442, 8);
			this.itbSubMaske.MaxLength = 3;
			this.itbSubMaske.MaxValue = 255;
			this.itbSubMaske.MinValue = 0;
			this.itbSubMaske.Name = "itbSubMaske";
			this.itbSubMaske.Protected = true;
			this.itbSubMaske.ReadOnly = true;
			this.itbSubMaske.Size = new System.Drawing.Size(32, 21);
			this.itbSubMaske.TabIndex = 2;
			this.itbSubMaske.TabStop = false;
			this.itbSubMaske.Validating += new System.ComponentModel.CancelEventHandler(this.itbSubMaske_Validating);
			// 
			// itbMaske
			// 
			this.itbMaske.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.itbMaske.BackColor = System.Drawing.Color.Beige;
			this.itbMaske.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbMaske.Location = new System.Drawing.Point(330, 8);
			this.itbMaske.MaxLength = 3;
			this.itbMaske.MaxValue = 255;
			this.itbMaske.MinValue = 0;
			this.itbMaske.Name = "itbMaske";
			this.itbMaske.Protected = true;
			this.itbMaske.ReadOnly = true;
			this.itbMaske.Size = new System.Drawing.Size(32, 21);
			this.itbMaske.TabIndex = 1;
			this.itbMaske.TabStop = false;
			this.itbMaske.Validating += new System.ComponentModel.CancelEventHandler(this.itbMaske_Validating);
			// 
			// kpFormulargruppe
			// 
			this.kpFormulargruppe.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Left));
			this.kpFormulargruppe.Location = new System.Drawing.Point(56, 56);
			this.kpFormulargruppe.Name = "kpFormulargruppe";
			this.kpFormulargruppe.Protected = true;
			this.kpFormulargruppe.Size = new System.Drawing.Size(306, 21);
			this.kpFormulargruppe.TabIndex = 5;
			this.kpFormulargruppe.AuswahlGeändert += new System.EventHandler(this.kpFormulargruppe_AuswahlGeändert);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 20);
			this.label16.TabIndex = 17;
			this.label16.Text = "Gruppe";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ztbName
			// 
			this.ztbName.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.ztbName.BackColor = System.Drawing.Color.Beige;
			this.ztbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbName.Location = new System.Drawing.Point(56, 33);
			this.ztbName.Name = "ztbName";
			this.ztbName.Protected = true;
			this.ztbName.ReadOnly = true;
			this.ztbName.Size = new System.Drawing.Size(458, 21);
			this.ztbName.TabIndex = 4;
			this.ztbName.TabStop = false;
			this.ztbName.Validating += new System.ComponentModel.CancelEventHandler(this.ztbName_Validating);
			// 
			// zcbModules
			// 
			this.zcbModules.BackColor = System.Drawing.Color.Beige;
			this.zcbModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbModules.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zcbModules.Location = new System.Drawing.Point(56, 8);
			this.zcbModules.Name = "zcbModules";
			this.zcbModules.Protected = true;
			this.zcbModules.Size = new System.Drawing.Size(200, 23);
			this.zcbModules.Sorted = true;
			this.zcbModules.TabIndex = 0;
			this.zcbModules.TabStop = false;
			this.zcbModules.Validating += new System.ComponentModel.CancelEventHandler(this.zcbModules_Validating);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Location = new System.Drawing.Point(370, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "Submaske";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Modul";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(282, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Maske";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(490, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Variante";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 21);
			this.label4.TabIndex = 8;
			this.label4.Text = "Name";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// formularSuchPanel1
			// 
			this.formularSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.formularSuchPanel1.AutomatischeSuche = true;
			this.formularSuchPanel1.DisplayMax = 5000;
			this.formularSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.formularSuchPanel1.Name = "formularSuchPanel1";
			this.formularSuchPanel1.ProtectedSperre = true;
			this.formularSuchPanel1.Size = new System.Drawing.Size(392, 568);
			this.formularSuchPanel1.SucheBeimStart = true;
			this.formularSuchPanel1.TabIndex = 1;
			this.formularSuchPanel1.LVItemActivate += new System.EventHandler(this.formularSuchPanel1_LVItemActivate);
			this.formularSuchPanel1.LVSelectedIndexChanged += new System.EventHandler(this.formularSuchPanel1_LVSelectedIndexChanged);
			// 
			// cr_Toolbar1
			// 
			this.cr_Toolbar1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cr_Toolbar1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cr_Toolbar1.Font = new System.Drawing.Font("Arial", 12F,
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Pixel, ((byte) (0)));
			this.cr_Toolbar1.Location = new System.Drawing.Point(400, 144);
			this.cr_Toolbar1.Name = "cr_Toolbar1";
			this.cr_Toolbar1.ShowExitButton = false;
			this.cr_Toolbar1.ShowInfoButton = false;
			this.cr_Toolbar1.ShowLoadButton = false;
			this.cr_Toolbar1.Size = new System.Drawing.Size(610, 502);
			this.cr_Toolbar1.TabIndex = 6;
			this.cr_Toolbar1.CR_TB_Click += new ToolBarButtonEventHandler(this.cr_Toolbar1_CR_TB_Click);
			// 
			// tcDummy
			// 
			this.tcDummy.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.tcDummy.ControlGuid = new System.Guid("349eef05-6d45-4b0c-87b0-398034d109f1");
			this.tcDummy.Controls.Add(this.tpDummy);
			this.tcDummy.Location = new System.Drawing.Point(400, 544);
			this.tcDummy.Name = "tcDummy";
			this.tcDummy.SelectedIndex = 0;
			this.tcDummy.Size = new System.Drawing.Size(200, 100);
			this.tcDummy.TabIndex = 7;
			this.tcDummy.Visible = false;
			// 
			// tpDummy
			// 
			this.tpDummy.Location = new System.Drawing.Point(4, 24);
			this.tpDummy.Name = "tpDummy";
			this.tpDummy.Size = new System.Drawing.Size(192, 72);
			this.tpDummy.TabIndex = 0;
			this.tpDummy.Text = "Dummy";
			// 
			// FormularVerwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1012, 649);
			this.Controls.Add(this.tcDummy);
			this.Controls.Add(this.cr_Toolbar1);
			this.Controls.Add(this.formularSuchPanel1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Name = "FormularVerwaltung";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Formularverwaltung";
			this.CursorChanged += new System.EventHandler(this.FormularVerwaltung_CursorChanged);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.formularSuchPanel1, 0);
			this.Controls.SetChildIndex(this.cr_Toolbar1, 0);
			this.Controls.SetChildIndex(this.tcDummy, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tcDummy.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Returns the ID of the currently selected list entry.
		/// </summary>
		public int ReportFormularID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Resolves each column position by name from the schema. It must run after zdtFormular is
		/// created and before any ordinal is used.
		/// </summary>
		private void InitIndices()
		{
			FormularID = zdtFormular.GetOrdinal("FormularID");
			FormularGrpID = zdtFormular.GetOrdinal("FormularGrpID");
			aName = zdtFormular.GetOrdinal("aName");
			aFilename = zdtFormular.GetOrdinal("aFilename");
			aMatchcode = zdtFormular.GetOrdinal("aMatchCode");
			bGesperrt = zdtFormular.GetOrdinal("bGesperrt");
			blobDaten = zdtFormular.GetOrdinal("blobDaten");
			timestamp = zdtFormular.GetOrdinal("Timestamp");
			iVersion = zdtFormular.GetOrdinal("Version");
		}

		/// <summary>
		/// Exposes the change tracker to the base form.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return datensatz;
			}
		}

		/// <summary>
		/// Copies the current row under the first free ID in the variant range that
		/// GetMinMaxVariante returns for the source ID, then selects the copy in the list.
		/// </summary>
		protected override void Kopieren()
		{
			if (formularSuchPanel1.lvPrimary.SelectedItems.Count > 0)
			{
				// Reads the source ID from the current table row, which the selection handler has
				// resynced to the selected entry.
				int old_formularID = zdtFormular.GetInt32(FormularID);

				int modul, maske, submaske, variante;
				Tools.DecodeID(old_formularID, out modul, out maske, out submaske, out variante);

				//Erste freie Varianten-ID ermitteln
				int new_formularID = old_formularID;
				int minID, maxID;
				// new_formularID is passed by ref and may be adjusted. minID and maxID bound the
				// search for a free ID.
				Tools.GetMinMaxVariante(ref new_formularID, Tools.bVendorForms, out minID, out maxID);

				// The IDs are read in ascending order, so the scan below stops at the first gap.
				// For example, 513, 514 and 516 give 515, while 513 and 514 give 515 as the next
				// ID after the last one.
				IList FIDs = dbConn.getSingleColumn_Raw("SELECT FormularID FROM Formulare WHERE FormularID BETWEEN " + minID + " AND " + maxID + " ORDER BY FormularID");
				// When no ID in the range is taken, the copy gets minID.
				if (FIDs != null && FIDs.Count > 0)
				{
					int next, current = (int)FIDs[0];
					// With a single occupied ID, the next free one is taken directly after it,
					// even when that single ID lies above minID and lower variants are still free.
					if (FIDs.Count == 1)
						new_formularID = current + 1;
					else
					{
						next = -1;
						// Stops at the first gap between neighbouring IDs; if there is no gap,
						// current ends at the highest ID.
						for (int i = 1; i < FIDs.Count; i++)
						{
							next = (int)FIDs[i];
							if (next > (current + 1))
								break;
							current = next;
						}
						new_formularID = current + 1;
					}
				}
				else
					new_formularID = minID;

				// The loop body always ends with break, so at most one copy is inserted. The loop
				// only serves to bind the new ID and to skip the insert when no free ID is left.
				if (new_formularID <= maxID)
				{
					for (int id = new_formularID; id <= maxID; id++)
					{
						// Copies the source row under the new ID. The group, file name, match
						// code, form codes, report data, timestamp and version are reset, the lock
						// is cleared, and the name gets the prefix "Kopie von".
						dbConn.InsertSelect("Formulare", "Formulare",
							"FormularID=" + old_formularID,
							new Parameter("FormularID", id, OdbcType.Int),
							new Parameter("FormularGrpID", null, OdbcType.Int),
							new Parameter("aName", "Kopie von " + this.zdtFormular.GetString(this.aName)),
							new Parameter("aFilename", null),
							new Parameter("aMatchcode", null),
							new Parameter("aFormcodes", null),
							new Parameter("bGesperrt", 0),
							new Parameter("blobDaten", null),
							new Parameter("Timestamp", null),
							new Parameter("Version", null)
						);

						// The search is repeated so that the new row appears in the list before it
						// is looked up by its tag.
						formularSuchPanel1.SucheBeginnen();

						// Lvi bzw. Datensatz ermitteln
						System.Windows.Forms.ListViewItem lvi = formularSuchPanel1.lvPrimary.FindByTag(id);
						// If the new row is not in the refreshed list, the selection stays as it
						// was.
						if (lvi != null)
						{
							lvi.Focused = true;
							lvi.Selected = true;
							formularSuchPanel1.lvPrimary.EnsureVisible(lvi.Index);
							ActiveControl = formularSuchPanel1.lvPrimary;
						}
						break;
					}
				}
				else
					throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Formularverwaltung: Maximale ID überschritten (TODO...)!"));
			}
		}

		/// <summary>
		/// Splits the current row's ID into its four parts and opens a modal preview for them.
		/// </summary>
		protected override void Drucken()
		{
			if (formularSuchPanel1.lvPrimary.SelectedItems.Count > 0)
			{
				int tmpID = zdtFormular.GetInt32(FormularID);
				int modul, maske, submaske, variante;
				Tools.DecodeID(tmpID, out modul, out maske, out submaske, out variante);
				PreviewForm pf = new PreviewForm(user, modul, maske, submaske, variante, null);
				pf.ShowDialog();
			}
		}

		/// <summary>
		/// Encodes the four parts into an ID before loading. The table is passed by ref, so the
		/// kernel may replace zdtFormular.
		/// </summary>
		public ReportDocumentHolder LoadFormular(int ModulID, int MaskeID, int SubMaskID, int Variante)
		{
			return kernel.LoadFormularFromDB(ref zdtFormular, Tools.EncodeID(ModulID, MaskeID, SubMaskID, Variante), false);
		}

		/// <summary>
		/// Loads the report for an already encoded ID into zdtFormular, which is passed by ref.
		/// </summary>
		public ReportDocumentHolder LoadFormular(int id)
		{
			return kernel.LoadFormularFromDB(ref zdtFormular, id, false);
		}

		/// <summary>
		/// Returns false when there is no row, when the encoded ID is zero or out of range, when it
		/// is taken, or on a duplicate key. On success it updates the list entry and the toolbar
		/// and marks the record as saved.
		/// </summary>
		public bool SaveFormular()
		{
			if (this.zdtFormular == null || this.zdtFormular.RowCount == 0)
				return false;

			// Database time, used for both the stored timestamp and the list column.
			DateTime DTnow = dbConn.GetDateTime();
			// The lookup runs before any tag changes; for a new record, old_id 0 finds the
			// placeholder entry.
			System.Windows.Forms.ListViewItem lvi = formularSuchPanel1.lvPrimary.FindByTag(old_id);

			zdtFormular.First();

			// The unchecked ID is computed first, so an unchanged ID is not rejected by the
			// duplicate lookup against its own row. Only a changed ID is checked against the range
			// and for duplicates.
			int tmp_id = GenerateID(false);
			if (this.old_id != tmp_id)
				tmp_id = GenerateID();

			// A result of 0 means a field is zero or the variant lies outside the allowed range. A
			// result of -1 means the ID is already in use.
			if (tmp_id <= 0)
			{
				string msg;
				if (tmp_id == 0)
				{
					msg = "Bitte prüfen Sie, ob sich die eingegebenen Werte in folgenend Bereichen befinden:\r\tMaske: 1..255\r\tSubmaske: 1..63\r";
					if (Tools.bOverrideForms)
						msg += "\tVariante: 1..511 / 512..1023 (OVR)";
					else
					{
						if (Tools.bVendorForms)
							msg += "\tVariante: 1..511";
						else
							msg += "\tVariante: 512..1023";
					}
				}
				else
					msg = "Die Variantennummer ist bereits vergeben, bitte wählen sie eine andere.";

				MessageBox.Show(msg,
					Fenvito.Globalization.Sprachtools.Translate(" Parameterfehler"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				return false;
			}

			Cursor = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				if (bNeu)
				{
					// Calling GetBytes with a null buffer returns the length of the stored data.
					// The bytes are then copied into a buffer of exactly that size.
					int length = (int) zdtFormular.GetBytes(blobDaten, 0, null, 0, 0);
					if (length > 0)
					{
						bz_buffer = new byte[length];
						zdtFormular.GetBytes(blobDaten, 0, bz_buffer, 0, length);
					}
					else
					{
						bz_buffer = null;
					}

					// A new row gets the encoded ID, the current time, the lock state and version
					// 1.
					zdtFormular[FormularID] = tmp_id;
					zdtFormular[timestamp] = DTnow;
					zdtFormular[bGesperrt] = cbGesperrt.Checked;
					zdtFormular[iVersion] = 1;

					zdtFormular.Update();

					lvi.Tag = tmp_id;
					this.old_id = tmp_id;
					this.bNeu = false;
					// Mode 3 keeps edit mode, with save and discard disabled until the next
					// change.
					SwitchButtons(3);
				}
				else
				{
					bool bIDGeändert = (old_id != tmp_id);
					if (bIDGeändert)
					{
						zdtFormular[FormularID] = tmp_id;
						lvi.Tag = tmp_id;
					}

					// Writes only if some column changed; setting the ID above already counts as a
					// change.
					int ModifiedCols = this.zdtFormular.ModifiedCols();
					if (ModifiedCols > 0)
					{
						try
						{
							this.dbConn.BeginTransaction();
							// Foreign key checks are switched off only while the primary key
							// changes. This lets DruckerParam be moved to the new ID inside the
							// same transaction.
							if (bIDGeändert)
								dbConn.nonquery("SET FOREIGN_KEY_CHECKS=0");

							zdtFormular[timestamp] = DTnow;
							// Each stored change raises the version by one, for example from 3 to
							// 4.
							zdtFormular[iVersion] = zdtFormular.GetInt32(iVersion) + 1;

							zdtFormular.Update(TransMode.Transaction);

							// Printer parameters of the old ID are moved to the new ID, so they
							// stay attached to this template.
							if (bIDGeändert)
							{
								string filter = "FormularID=" + old_id;
								Parameter p = new Parameter("FormularID", tmp_id);
								this.dbConn.UpdateValues("DruckerParam", filter, p);
							}

							this.dbConn.Commit();
						}
						catch (Exception)
						{
							this.dbConn.Rollback();
							// Rethrows after the rollback; the finally block still switches the
							// key checks back on.
							throw;
						}
						finally
						{
							// The foreign key checks are switched back on in finally, whether the
							// write succeeded or was rolled back.
							if (bIDGeändert)
								dbConn.nonquery("SET FOREIGN_KEY_CHECKS=1");
						}
					}
				}
			}
			catch (FenvitoDuplicateEntryException)
			{
				// On a duplicate key, the list tag and the row ID are put back to the old ID, so
				// the screen still points at the stored record.
				dbConn.Rollback();

				lvi.Tag = old_id;
				// A new row keeps the ID it was given, because it has no stored row to fall back
				// to.
				if (!bNeu)
					zdtFormular[FormularID] = old_id;

				Cursor = System.Windows.Forms.Cursors.Default;
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Diese Formularkennung (Modul/Maske/Submaske/Variante) ist bereits vergeben,\rbitte wählen sie z.Bsp. eine andere Variante."));
				return false;
			}
			// The sub-items follow the list columns: variant, module, mask, sub-mask and time.
			if (lvi != null)
			{
				lvi.Tag = tmp_id;
				lvi.Text = this.ztbName.Text;
				lvi.SubItems[1].Text = itbVariante.Text;
				lvi.SubItems[2].Text = zcbModules.Text;
				lvi.SubItems[3].Text = itbMaske.Text;
				lvi.SubItems[4].Text = itbSubMaske.Text;
				lvi.SubItems[5].Text = DTnow.ToString();
			}

			// old_id moves to the saved key, so the next save compares against it.
			this.old_id = tmp_id;
			cr_Toolbar1.FormID = tmp_id;
			datensatz.Save();
			UpdateButtons();
			Cursor = System.Windows.Forms.Cursors.Default;
			return true;
		}

		/// <summary>
		/// True locks the module, mask, sub-mask, variant and name fields, false unlocks them.
		/// Group, match code and lock flag are switched separately by the callers.
		/// </summary>
		void SwitchProtected(bool b)
		{
			zcbModules.Protected = b;
			itbMaske.Protected = b;
			itbSubMaske.Protected = b;
			itbVariante.Protected = b;
			ztbName.Protected = b;
		}

		/// <summary>
		/// Clears the mask, asks for an .rpt file and loads it as a new row with a placeholder list
		/// entry. isLoading blocks the lock checkbox handler meanwhile, and finally restores the
		/// cursor on each return path.
		/// </summary>
		protected override void Neu()
		{
			try
			{
				isLoading = true;

				FenvitoListView lvSearch = formularSuchPanel1.lvPrimary;

				if (lvSearch.SelectedItems != null && lvSearch.SelectedItems.Count > 0)
					lvSearch.SelectedItems[0].Selected = false;

				kpFormulargruppe.tbPath.Text = "";
				zcbModules.SelectedIndex = -1;
				ztbName.Text = "";
				itbMaske.Value = 0;
				itbSubMaske.Value = 0;
				itbVariante.Value = 0;
				cbGesperrt.Checked = false;
				cr_Toolbar1.DocParams.Clear();
				cr_Toolbar1.Document = null;
				cr_Toolbar1.FormID = 0;
				cr_Toolbar1.Zoom = 1;

				// If the dialog is cancelled, the mask stays cleared and no placeholder is added.
				if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;

				Cursor = System.Windows.Forms.Cursors.WaitCursor;

				filename = openFileDialog1.FileName;
				ztbName.Text = System.IO.Path.GetFileNameWithoutExtension(openFileDialog1.FileName);

				// Loads the file into zdtFormular as a new record, the true argument.
				this.RDH = kernel.LoadFormularFromFile(ref zdtFormular, true, filename, 0);

				if (this.RDH == null || this.RDH.ReportDoc == null)
				{
					this.filename = null;
					this.curr_lvi = null;
					return;
				}

				if (cbVorschau.Checked)
					kernel.PrepareReport(RDH, true, false, null, null, null, null, "");

				curr_lvi = lvSearch.Items.Add("Neues Formular");
				// Tag 0 marks the unsaved entry. Verwerfen finds it by this tag to remove it, and
				// SaveFormular looks it up via old_id 0.
				curr_lvi.Tag = 0;
				// Five empty sub-items give the placeholder the slots that SaveFormular fills at
				// indices 1 to 5.
				curr_lvi.SubItems.Add("");
				curr_lvi.SubItems.Add("");
				curr_lvi.SubItems.Add("");
				curr_lvi.SubItems.Add("");
				curr_lvi.SubItems.Add("");
				curr_lvi.Selected = true;
				lvSearch.EnsureVisible(curr_lvi.Index);

				if (cbVorschau.Checked)
					this.cr_Toolbar1.Document = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, this.RDH.ReportDoc, filename, null, 0);
				SwitchButtons(2);
				SwitchProtected(false);

				kpFormulargruppe.Protected = false;
				ztbMatchcode.Protected = false;
				cbGesperrt.Protected = false;

				bNeu = true;
				// Marks the record as modified so that it can be saved right away.
				datensatz.SetModified();

				zcbModules.Focus();
				// old_id 0 makes SaveFormular find the placeholder entry and run the full ID
				// check.
				old_id = 0;
			}
			finally
			{
				Cursor = System.Windows.Forms.Cursors.Default;
				isLoading = false;
			}
		}

		/// <summary>
		/// Replaces the report of the record being edited with a file; false means the row is not
		/// new. The report is prepared even when preview is off. On success, save and discard are
		/// enabled, and on failure the viewer is cleared.
		/// </summary>
		private void ReloadDoc()
		{
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			filename = openFileDialog1.FileName;

			this.RDH = kernel.LoadFormularFromFile(ref zdtFormular, false, filename, 0);

			if (this.RDH != null && this.RDH.ReportDoc != null)
			{
				kernel.PrepareReport(RDH, true, false, null, null, null, null, "");
				if (cbVorschau.Checked)
					cr_Toolbar1.Document = this.RDH;
				cr_Toolbar1.Zoom = 1;
				datensatz.SetModified();
				this.buSpeichern.Enabled = true;
				this.buVerwerfen.Enabled = true;
			}
			else
				cr_Toolbar1.Document = null;
		}

		/// <summary>
		/// Runs for the edit button and for list activation, and only with a selection and an
		/// enabled edit button.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (formularSuchPanel1.lvPrimary.SelectedItems.Count > 0 && buBearbeiten.Enabled)
			{
				this.SwitchButtons(3);

				bool bVorschauEditierbar = true;

				// The ID fields stay locked when the variant lies outside this installation's
				// range. With bVendorForms true and no override, variant 600 gives (true ^ true) =
				// false, so the fields stay locked. Variant 100 gives true, so they unlock and the
				// load button shows. An empty field keeps them locked.
				if (itbVariante.Text != "")
					bVorschauEditierbar = !(((itbVariante.Value > 511) ^ Tools.bVendorForms) || Tools.bOverrideForms);

				SwitchProtected(bVorschauEditierbar);
				cr_Toolbar1.ShowLoadButton = !bVorschauEditierbar;

				cr_Toolbar1.Enabled = true;
				cr_Toolbar1.FormID = this.id;
				cr_Toolbar1.SetCRToolbar_RptExport(true);
				cr_Toolbar1.SetCRToolbarStatus(-2);

				kpFormulargruppe.Protected = false;
				ztbMatchcode.Protected = false;
				cbGesperrt.Protected = false;

				bNeu = false;
			}
		}

		/// <summary>
		/// Checks the controls, then that a module and a name are given, before saving.
		/// </summary>
		protected override bool Speichern()
		{
			//Check
			if (!ValidateAllControls(this))
				return false;

			if (zcbModules.SelectedItem == null)
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Sie müssen ein Modul angeben"));
				zcbModules.Focus();
				return false;
			}

			if (ztbName.Text == "")
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Sie müssen eine Bezeichnung eingeben"));
				ztbName.Focus();
				return false;
			}
			
			// Moves focus away from the current field, so its Validating handler can write the
			// value to the row before saving.
			SelectNextControl(this, true, true, false, true);

			//Eigentliches Speichern
			if (!SaveFormular())
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es ist ein Fehler beim Speichern aufgetreten."));
				// After a failed save the ID fields are unlocked again for correction.
				SwitchProtected(false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Deletes the selected record only when the user answers Yes; No and Cancel leave it.
		/// </summary>
		protected override void Löschen()
		{
			FenvitoListView lvSearch = formularSuchPanel1.lvPrimary;

			if (lvSearch.SelectedIndices != null && lvSearch.SelectedIndices.Count > 0)
			{
				int index = lvSearch.SelectedIndices[0];

				if (System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Soll dieses Formular gelöscht werden?"),
					Fenvito.Globalization.Sprachtools.Translate("Löschen bestätigen"),
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					zdtFormular.DeleteRow();
					zdtFormular.Update();

					lvSearch.Items[index].Remove();
					int l = lvSearch.Items.Count;
					// For example, deleting index 2 out of 3 items leaves l = 2, so index 1 is
					// selected.
					if (l > 0)
					{
						// After the removal, the item at the same position is selected, or the
						// last item if the deleted one was at the end.
						if (l <= index)
							index = l - 1;
						lvSearch.Items[index].Selected = true;
						lvSearch.Items[index].Focused = true;
					}
					else
						LeereMaskeLaden();
				}
			}
		}

		/// <summary>
		/// A new record is cleared from the table and its placeholder removed, while an existing
		/// one is reread from the database. The buttons then return to the mode of the selected
		/// record.
		/// </summary>
		protected override void Verwerfen()
		{
			SwitchProtected(true);

			if (bNeu)							//Neuen Datensatz rausschmeissen
			{
				id = 0;
				zdtFormular.Clear();
				System.Windows.Forms.ListViewItem lvi = formularSuchPanel1.lvPrimary.FindByTag(0);
				if (lvi != null)
					this.formularSuchPanel1.lvPrimary.DeleteItem(lvi);
				cbVorschau.Checked = false;
			}
			else										//alten Datensatz wieder aus DB holen
				zdtFormular.Resync();
			datensatz.Reject();

			// Uses the same range test as on load, so discarding changes returns to the buttons of
			// the selected record: with delete enabled (1) or without it (4).
			if (((itbVariante.Value > 511) ^ Tools.bVendorForms) || Tools.bOverrideForms)
				SwitchButtons(1);
			else
				SwitchButtons(4);
		}

		/// <summary>
		/// Fills the controls from the current row, decoding the parts from this.id, so id must
		/// match the row. isLoading stays true during the fill so that handlers ignore the values
		/// set by code.
		/// </summary>
		protected override void MaskenLaden()
		{
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			cr_Toolbar1.Document = null;
			if (zdtFormular.RowCount > 0)
			{
				try
				{
					isLoading = true;
					int ModulID, MaskeID, SubMaskeID, Variante;
					Tools.DecodeID(this.id, out ModulID, out MaskeID, out SubMaskeID, out Variante);

					zdtFormular.First();
					try
					{
						// A null group cannot be read as an integer, so the catch shows the root
						// category instead.
						kategorienID = zdtFormular.GetInt32(FormularGrpID);
						if (kategorienID == 0)
							kategorienID = (int)(EnumWrapper)KategorienTyp.FormularKategorien;
						kpFormulargruppe.KategorienID = this.kategorienID;
					}
					catch
					{
						kpFormulargruppe.KategorienID = (int)(EnumWrapper)KategorienTyp.FormularKategorien;
					}

					zcbModules.SelectedItem = (ModulNummer) ModulID;
					ztbName.Text = zdtFormular.GetString(aName);
					ztbMatchcode.Text = zdtFormular.GetString(aMatchcode);
					itbMaske.Value = MaskeID;
					itbSubMaske.Value = SubMaskeID;
					itbVariante.Value = Variante;
					cbGesperrt.Checked = zdtFormular.GetBoolean(bGesperrt);

					cr_Toolbar1.FormDate = zdtFormular.GetDateTime(timestamp);
					// Read by column name, since no ordinal is kept for this column.
					cr_Toolbar1.FormCodes = zdtFormular.GetString("aFormCodes");
					cr_Toolbar1.FormID = this.id;
					cr_Toolbar1.ShowWarningButton = false;

					// The report is only loaded from the database while preview is on.
					if (cbVorschau.Checked)
					{
						RDH = LoadFormular(this.id);
						if (this.RDH != null && this.RDH.ReportDoc != null)
						{
							try
							{
								// Log-on data is passed only for the .NET viewer type.
								if (kernel.CRViewerType == CRViewerType.Obsolete_dotNet)
									kernel.SetLogOnInfo(ref RDH, user.Datenbankverbindung.User, user.Datenbankverbindung.Password);

								kernel.PrepareReport(RDH, true, false, null, null, null, null, "");
							}
							catch (Exception ex)
							{
								string MessageText = "Das Formular konnte nicht geöffnet werden.\n{0}";
								System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate(MessageText, ex.Message),
									Fenvito.Globalization.Sprachtools.Translate("Fehler beim Öffnen der Datei."),
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Warning);
								doc = null;
							}
						}
					}
					else
						doc = null;

					if ((itbVariante.Value > 511) ^ Tools.bVendorForms || Tools.bOverrideForms)
						SwitchButtons(1);
					else
						SwitchButtons(4);
				}
				finally
				{
					isLoading = false;
				}
			}
			else
			{
				// With no row, the table is cleared and the group set to -1.
				zdtFormular.Clear();
				kategorienID = -1;
				doc = null;
			}
			cr_Toolbar1.DocParams.Clear();
			if (cbVorschau.Checked)
			{
				cr_Toolbar1.FormID = id;
				cr_Toolbar1.Document = RDH;
				cr_Toolbar1.Enabled = true;
			}
			Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Resets the fields and the viewer. zdtFormular and the lock checkbox are left as they
		/// are.
		/// </summary>
		protected void LeereMaskeLaden()
		{
			zcbModules.SelectedIndex = -1;
			ztbName.Text = "";
			ztbMatchcode.Text = "";
			kpFormulargruppe.tbPath.Text = "";

			itbMaske.Value = 0;
			itbSubMaske.Value = 0;
			itbVariante.Value = 0;

			cr_Toolbar1.Enabled = false;
			cr_Toolbar1.DocParams.Clear();
			cr_Toolbar1.Document = null;
			cr_Toolbar1.FormID = 0;
			cr_Toolbar1.Zoom = 1;
			cr_Toolbar1.SetCRToolbar_RptExport(false);
		}

		/// <summary>
		/// In edit mode, save and discard follow the modified flag. Otherwise the mode comes from
		/// the selection and the variant range.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (this.editiermodus)
			{
				this.buSpeichern.Enabled = datensatz.Modified;
				this.buVerwerfen.Enabled = datensatz.Modified;

				cr_Toolbar1.ShowInfoButton = true;
			}
			else if (formularSuchPanel1.lvPrimary.SelectedItems != null && formularSuchPanel1.lvPrimary.SelectedItems.Count > 0)
			{
				// > binds tighter than ^, and ^ tighter than ||, so this is the same test as
				// elsewhere. With bVendorForms false, variant 600 gives mode 1 and variant 100
				// gives mode 4.
				if (itbVariante.Value > 511 ^ Tools.bVendorForms || Tools.bOverrideForms)
					SwitchButtons(1);
				else
					SwitchButtons(4);

			}
			else
				SwitchButtons(0);
			cr_Toolbar1.SetCRToolbar_RptExport(false);
		}

		/// <summary>
		/// Checked form, which applies the range and duplicate tests.
		/// </summary>
		private int GenerateID()
		{
			return GenerateID(true);
		}

		/// <summary>
		/// Returns the encoded ID, 0 for a zero field or a variant out of range, or -1 when the ID
		/// is taken. A module must be selected, since SelectedItem is unboxed to ModulNummer.
		/// </summary>
		private int GenerateID(bool Check)
		{
			int mn = itbMaske.Value;
			int sn = itbSubMaske.Value;
			int vn = itbVariante.Value;

			// A zero module mask, sub-mask or variant cannot form a valid ID, so 0 tells the
			// caller to show the range message.
			if (mn == 0 || sn == 0 || vn == 0)
				return 0;

			if (!Tools.bOverrideForms)
			{
				// Without override, vendor forms must use variants 1 to 511, and all others 512 to
				// 1023. This check runs only on a checked generation.
				if ((Check && Tools.bVendorForms && (vn > 511)) || (Check && (!Tools.bVendorForms && vn <= 511)))
					return 0;
			}

			int fid = Tools.EncodeID((int) (ModulNummer) zcbModules.SelectedItem, mn, sn, vn);
			if (Check)
			{
				// Prüfen, ob die ID bereits vergeben ist
				string m = dbConn.gettext("SELECT 1 FROM formulare WHERE FormularID=" + fid);
				if (!string.IsNullOrEmpty(m))
					return -1;
			}
			return fid;
		}

		//***************
		// Event-Handler
		//***************
		private void itbMaske_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				Validating_FID();
			}
			catch (OverflowException) { e.Cancel = true; }
		}

		private void itbSubMaske_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				Validating_FID();
			}
			catch (OverflowException) { e.Cancel = true; }
		}

		private void itbVariante_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				Validating_FID();
			}
			catch (OverflowException) { e.Cancel = true; }
		}

		/// <summary>
		/// Without a module no ID can be formed, so validation is cancelled.
		/// </summary>
		private void zcbModules_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (zcbModules.SelectedItem == null)
			{
				e.Cancel = true;
				return;
			}

			Validating_FID();
		}

		/// <summary>
		/// Marks the record as changed when the fields now encode a different ID. It does no
		/// database lookup; the range and duplicate checks wait for SaveFormular.
		/// </summary>
		private void Validating_FID()
		{
			if (this.zdtFormular.RowCount > 0)
			{
				int tmp_id = GenerateID(false);
				// The row is marked as changed only when the fields now encode an ID different
				// from the stored one.
				if (this.zdtFormular.GetInt32(FormularID) != tmp_id)
				{
					this.buSpeichern.Enabled = true;
					this.buVerwerfen.Enabled = true;
					datensatz.SetModified();
				}
			}
		}

		/// <summary>
		/// Activating a list entry enters edit mode.
		/// </summary>
		private void formularSuchPanel1_LVItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// The modes are: 0 for no selection, 1 for a selected record in range, 2 for a new record,
		/// 3 for editing, and 4 for a selected record outside the range, where delete stays
		/// disabled.
		/// </summary>
		private void SwitchButtons(int i)
		{
			switch (i)
			{
				case 0:									//kein Datensatz angewählt
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;
					cr_Toolbar1.ShowLoadButton = false;
					cr_Toolbar1.ShowInfoButton = false;
					cr_Toolbar1.ShowWarningButton = false;
					editiermodus = false;
					break;

				case 1:									//Datensatz angewählt
					buNeu.Enabled = true;
					buBearbeiten.Enabled = true;
					buKopieren.Enabled = true;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = true;
					buDrucken.Enabled = true;
					cr_Toolbar1.ShowLoadButton = false;
					cr_Toolbar1.ShowInfoButton = true;
					editiermodus = false;
					break;

				case 2:									// Neuer Datensatz
					buNeu.Enabled = false;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;
					cr_Toolbar1.ShowLoadButton = true;
					cr_Toolbar1.ShowInfoButton = false;
					editiermodus = true;
					break;

				case 3:									// Bearbeiten
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = true;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = true;
					buDrucken.Enabled = true;
					editiermodus = true;
					cr_Toolbar1.ShowLoadButton = true;
					cr_Toolbar1.ShowInfoButton = true;
					break;

				case 4:
					buNeu.Enabled = true;
					buBearbeiten.Enabled = true;
					buKopieren.Enabled = true;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = false;
					buDrucken.Enabled = true;
					cr_Toolbar1.ShowLoadButton = false;
					cr_Toolbar1.ShowInfoButton = true;
					editiermodus = false;
					break;
			}
			// The search-mode button rules are applied after each mode.
			PrepareButtons(bSuche);
		}

		/// <summary>
		/// Loads the newly selected record: its tag becomes id and old_id, the table is resynced to
		/// that row, and the mask is filled.
		/// </summary>
		private void formularSuchPanel1_LVSelectedIndexChanged(object sender, EventArgs e)
		{
			FenvitoListView lv = formularSuchPanel1.lvPrimary;

			if (editiermodus)				// Bestätigen, dass nicht gespeicherte Änderungen verworfen werden sollen
			{
				// While editing, the switch is refused if nothing is focused or the user declines
				// to discard the changes.
				if (lv.FocusedItem == null || !Speicherabfrage())
					return;
			}
			kpFormulargruppe.Protected = true;
			ztbMatchcode.Protected = true;
			cbGesperrt.Protected = true;

			SwitchProtected(true);

			if (lv.SelectedItems != null && lv.SelectedItems.Count > 0)
			{
				//Maske aufbauen...
				id = (int) lv.SelectedItems[0].Tag;
				this.old_id = id;
				// Resync replaces the table contents with the single row of that ID.
				zdtFormular.Resync("SELECT * FROM Formulare WHERE FormularID=" + id);
				MaskenLaden();

				if ((itbVariante.Value > 511) ^ Tools.bVendorForms || Tools.bOverrideForms)
					SwitchButtons(1);
				else
					SwitchButtons(4);
			}
			else
			{
				// An empty selection drops edit mode and discards pending changes before the mask
				// is cleared.
				if (editiermodus)
				{
					Editiermodus(false);
					datensatz.Reject();
				}
				if (lv.FocusedItem != null)
				{
					SwitchButtons(0);
					LeereMaskeLaden();
				}
			}
		}

		/// <summary>
		/// Writes the group into the row only while the picker is unlocked and the choice differs
		/// from the current group.
		/// </summary>
		private void kpFormulargruppe_AuswahlGeändert(object sender, EventArgs e)
		{
			if ((!kpFormulargruppe.Protected) && kategorienID != kpFormulargruppe.KategorienID)
			{
				// The root category is stored as group 0. MaskenLaden maps 0 back to the root
				// category.
				if (kpFormulargruppe.KategorienID == (int)(EnumWrapper)KategorienTyp.FormularKategorien)
					kategorienID = 0;
				else
					kategorienID = kpFormulargruppe.KategorienID;
				zdtFormular[FormularGrpID] = kategorienID;
			}
		}

		/// <summary>
		/// Writes the name into the row only when it differs, so unchanged text adds no modified
		/// column.
		/// </summary>
		private void ztbName_Validating(object sender, CancelEventArgs e)
		{
			if (this.zdtFormular.GetString(aName) != ztbName.Text)
			{
				this.zdtFormular[aName] = ztbName.Text;
			}
		}

		/// <summary>
		/// Writes the match code into the row only when it differs from the stored value.
		/// </summary>
		private void ztbMatchcode_Validating(object sender, CancelEventArgs e)
		{
			if (this.zdtFormular.GetString(aMatchcode) != ztbMatchcode.Text)
			{
				this.zdtFormular[aMatchcode] = ztbMatchcode.Text;
			}
		}

		/// <summary>
		/// Dispatches viewer toolbar clicks by the button's tag string.
		/// </summary>
		private void cr_Toolbar1_CR_TB_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			try
			{
				switch (e.Button.Tag.ToString())
				{
					case "tbLoad":
						this.ReloadDoc();
						break;

					case "tbExportRPT":
						// For export, the report is loaded from the database when none is held
						// yet.
						if (RDH == null)
							RDH = LoadFormular(this.id);
						cr_Toolbar1.SetRDH4Export(RDH);
						cr_Toolbar1.ExportCrystalRPT();
						break;

					case "tbExit":
						this.Close();
						break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Checking the box loads and shows the report, and the viewer is enabled only if that
		/// worked. Unchecking it clears the viewer.
		/// </summary>
		private void cbVorschau_Click(object sender, System.EventArgs e)
		{
			if (cbVorschau.Checked)
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if (doc == null)
				{
					this.RDH = LoadFormular(this.id);
					if (this.RDH != null && this.RDH.ReportDoc != null)
					{
						try
						{
							kernel.PrepareReport(RDH, true, false, null, null, null, null, "");
						}
						catch (Exception ex)
						{
							string MessageText = "Das Formular konnte nicht geöffnet werden.\n{0}";
							System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate(MessageText, ex.Message), Fenvito.Globalization.Sprachtools.Translate("Fehler beim Öffnen der Datei."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							doc = null;
						}
					}
				}
				cr_Toolbar1.FormID = id;
				cr_Toolbar1.Document = RDH;
				cr_Toolbar1.Zoom = 1;
				cr_Toolbar1.Enabled = (this.RDH != null && this.RDH.ReportDoc != null);
				Cursor = System.Windows.Forms.Cursors.Default;
			}
			else
			{
				cr_Toolbar1.Document = null;
			}

			// In edit mode, the load and info buttons are shown again after the document changes.
			if (this.editiermodus)
			{
				cr_Toolbar1.ShowLoadButton = true;
				cr_Toolbar1.ShowInfoButton = true;
				cr_Toolbar1.SetCRToolbarStatus(-2);
			}
		}

		/// <summary>
		/// The search panel shows the same cursor as the form, for example the wait cursor during
		/// loading.
		/// </summary>
		private void FormularVerwaltung_CursorChanged(object sender, System.EventArgs e)
		{
			this.formularSuchPanel1.Cursor = this.Cursor;
		}

#region Gesperrt Checkbox
		private void cbGesperrt_Click(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// isLoading keeps values set by code during loading from being written back as
				// user changes.
				zdtFormular[this.bGesperrt] = cbGesperrt.Checked;
				buSpeichern.Enabled = true;
				buVerwerfen.Enabled = true;
				datensatz.SetModified();
			}
		}

#endregion
	}
}
