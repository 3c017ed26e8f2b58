/*
 * Shows the EDIFACT profiles in a search panel and fills two read-only tab pages with the details
 * of the profile selected there. Each change of the panel's list selection calls DatenEintragen.
 * It loads the profile through EdifactParser, rebuilds the structure tree, and then fills either
 * the frame fields (syntax, recipient, message list) or the single-message fields, depending on
 * the profile type. Neu and Bearbeiten open EdifactMappingEditor modally, then rerun the panel's
 * search and step the list selection forward. Every step of that walk reloads the details again
 * through the same handler.
 */
using System;
using System.Windows.Forms;

namespace EDIFACT.Dialoge
{
	/// <summary>
	/// Dialog zum Bearbeiten der EDIFACT-Profile und Schnittstellen
	/// dies ist der 'Startdialog' für diese Schnittstelle
	/// </summary>
	public class EdifactProfilDialog : WindowsControlLibrary.Base.FenvitoFormular
	{
		/// <summary>
		/// Holds the "Allgemein" and "EDIFACT" pages; it is handed to InitFenvitoBaseClass together
		/// with the search panel.
		/// </summary>
		private WindowsControlLibrary.FenvitoTabControl tabControl2;
		/// <summary>
		/// Source of every value this dialog shows: ProfilID, ProfilName and ProfilTyp are all read
		/// from this panel, never from the dialog's own text boxes.
		/// </summary>
		private EdifactProfilSuchPanel edifactProfilSuchPanel1;
		/// <summary>
		/// Shows one root item built by EdifactParser; DatenEintragen clears it and re-adds a
		/// single item on every load.
		/// </summary>
		private System.Windows.Forms.TreeListView tlvEdifactStruktur;

		/// <summary>
		/// Evaluated on each access, so the constructors attach their handlers to whichever list
		/// the panel reports as active at that moment.
		/// </summary>
		protected WindowsControlLibrary.FenvitoListView LvProfil => edifactProfilSuchPanel1.ActiveListView;
        
			
		/// <summary>
		/// Liefert den ausgewählten Namen des Profils aus der Liste
		/// </summary>
		public string ProfilName => edifactProfilSuchPanel1.ProfilName;

		/// <summary>
		/// Liefert den ausgewählten Typen des Profils aus der Liste
		/// </summary>
		public string ProfilTyp => edifactProfilSuchPanel1.ProfilTyp;

		/// <summary>
		/// Liefert die Id des ausgewählten Profils aus der Liste
		/// </summary>
		public int ProfilID => edifactProfilSuchPanel1.ProfilID;

		/// <summary>
		/// The arguments map the tree columns onto the parser's column roles; tlvCI.struktur is the
		/// one used directly here. Keep this in step with the columns of tlvEdifactStruktur.
		/// </summary>
		private TreeListViewColumnIndex tlvCI = new TreeListViewColumnIndex(0, 2, 3, 4, 5, 6, 7, 1, 8);

		#region Konstruktoren

		/// <summary>
		/// This constructor opens the general profile maintenance. Details are filled only through
		/// the SelectedIndexChanged handler, so nothing is shown until the user selects a profile.
		/// </summary>
		public EdifactProfilDialog(Benutzerverwaltung.User user):base(CallaTia.LizenzTyp.WaWi_EDIFACT, "43")
		{
			// Must run first, because InitFenvitoBaseClass and the handler wiring below use
			// controls that are created here.
			InitializeComponent();
			InitFenvitoBaseClass(edifactProfilSuchPanel1, tabControl2, true);
			base.HandBuchTyp = WindowsControlLibrary.HandBuchTyp.EDIFACT_Profile;
			LvProfil.DoubleClick += new EventHandler(lvProfil_DoubleClick);
			// From here on every selection change triggers a database load through DatenEintragen.
			LvProfil.SelectedIndexChanged += new EventHandler(LvProfil_SelectedIndexChanged);
		}

		/// <summary>
		/// This constructor is used to pick a profile of a given type. The type has to be set on
		/// the panel before InitFenvitoBaseClass runs, and the details are filled only when the list
		/// already has items, because DatenEintragen loads whatever the panel reports as selected.
		/// </summary>
		public EdifactProfilDialog(Benutzerverwaltung.User user, string profilTyp):base(CallaTia.LizenzTyp.WaWi_EDIFACT, "43")
		{
			InitializeComponent();
			edifactProfilSuchPanel1.ProfilTyp = profilTyp;
			InitFenvitoBaseClass(this.edifactProfilSuchPanel1, tabControl2, true);
			LvProfil.DoubleClick += new EventHandler(lvProfil_DoubleClick);
			LvProfil.SelectedIndexChanged += new EventHandler(LvProfil_SelectedIndexChanged);
			// Uses the constructor argument rather than a loaded profile, so the correct groups
			// are visible even when the list is empty and DatenEintragen is skipped.
			ProfilBezeichnungenSetzen(profilTyp);
			if(LvProfil.Items.Count > 0)
			{
				DatenEintragen();
			}
		}
		#endregion

		private System.Windows.Forms.ColumnHeader colStruktur;
		private System.Windows.Forms.ColumnHeader colZuordnung;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabEdiffact;
		private System.Windows.Forms.TabPage tabAllgemein;
		private WindowsControlLibrary.FenvitoListView lvNachrichten;
		private System.Windows.Forms.GroupBox groupBox1;

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EdifactProfilDialog));
			this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbNachrichtenInfo = new System.Windows.Forms.GroupBox();
			this.tbAufsichtsbehörde = new WindowsControlLibrary.FenvitoTextBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbFenvitoObjekt = new WindowsControlLibrary.FenvitoTextBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbNachrichtenRelease = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbNachrichtenVersion = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbNachrichtenTyp = new WindowsControlLibrary.FenvitoTextBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.gbEmpfänger = new System.Windows.Forms.GroupBox();
			this.tbEmpfängerID = new WindowsControlLibrary.FenvitoTextBox();
			this.tbEmpfängerName = new WindowsControlLibrary.FenvitoTextBox();
			this.labelEmpfänger = new WindowsControlLibrary.FenvitoLabel();
			this.gbNachrichten = new System.Windows.Forms.GroupBox();
			this.lvNachrichten = new WindowsControlLibrary.FenvitoListView();
			this.colNachrichtenPos = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtenNr = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtenProfil = new System.Windows.Forms.ColumnHeader();
			this.gbSyntax = new System.Windows.Forms.GroupBox();
			this.tbReleaseNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.labelRelease = new WindowsControlLibrary.FenvitoLabel();
			this.tbSyntaxIdentifier = new WindowsControlLibrary.FenvitoTextBox();
			this.labelIdentifier = new WindowsControlLibrary.FenvitoLabel();
			this.tbSyntaxVersion = new WindowsControlLibrary.FenvitoTextBox();
			this.labelVersion = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbProfilTyp = new WindowsControlLibrary.FenvitoTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbProfilNr = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbProfilName = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tabEdiffact = new System.Windows.Forms.TabPage();
			this.tlvEdifactStruktur = new System.Windows.Forms.TreeListView();
			this.colStruktur = new System.Windows.Forms.ColumnHeader();
			this.colZuordnung = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.edifactProfilSuchPanel1 = new EDIFACT.EdifactProfilSuchPanel();
			this.tabControl2.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbNachrichtenInfo.SuspendLayout();
			this.gbEmpfänger.SuspendLayout();
			this.gbNachrichten.SuspendLayout();
			this.gbSyntax.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabEdiffact.SuspendLayout();
			this.SuspendLayout();
			// 
			// buSpeichern
			// 
			this.buSpeichern.Visible = false;
			// 
			// buBeenden
			// 
			this.buBeenden.Visible = false;
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(816, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(280, 496);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(200, 496);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(160, 496);
			this.buErweitern.Name = "buErweitern";
			// 
			// miNeu
			// 
			this.miNeu.Text = "Neu\tF7";
			// 
			// miBearbeiten
			// 
			this.miBearbeiten.Text = "Bearbeiten\tF4";
			// 
			// miLöschen
			// 
			this.miLöschen.Text = "Löschen\tDelete";
			// 
			// miKopieren
			// 
			this.miKopieren.Text = "Kopieren\tF5, Shift";
			// 
			// miDrucken
			// 
			this.miDrucken.Text = "Drucken\tF9";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabAllgemein);
			this.tabControl2.Controls.Add(this.tabEdiffact);
			this.tabControl2.ItemSize = new System.Drawing.Size(42, 20);
			this.tabControl2.Location = new System.Drawing.Point(392, 48);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(424, 480);
			this.tabControl2.TabIndex = 49;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbNachrichtenInfo);
			this.tabAllgemein.Controls.Add(this.gbEmpfänger);
			this.tabAllgemein.Controls.Add(this.gbNachrichten);
			this.tabAllgemein.Controls.Add(this.gbSyntax);
			this.tabAllgemein.Controls.Add(this.groupBox1);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(416, 452);
			this.tabAllgemein.TabIndex = 1;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// gbNachrichtenInfo
			// 
			this.gbNachrichtenInfo.Controls.Add(this.tbAufsichtsbehörde);
			this.gbNachrichtenInfo.Controls.Add(this.label8);
			this.gbNachrichtenInfo.Controls.Add(this.tbFenvitoObjekt);
			this.gbNachrichtenInfo.Controls.Add(this.label7);
			this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenRelease);
			this.gbNachrichtenInfo.Controls.Add(this.label4);
			this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenVersion);
			this.gbNachrichtenInfo.Controls.Add(this.label5);
			this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenTyp);
			this.gbNachrichtenInfo.Controls.Add(this.label6);
			this.gbNachrichtenInfo.Location = new System.Drawing.Point(0, 64);
			this.gbNachrichtenInfo.Name = "gbNachrichtenInfo";
			this.gbNachrichtenInfo.Size = new System.Drawing.Size(416, 128);
			this.gbNachrichtenInfo.TabIndex = 53;
			this.gbNachrichtenInfo.TabStop = false;
			this.gbNachrichtenInfo.Text = "Nachricht";
			// 
			// tbAufsichtsbehörde
			// 
			this.tbAufsichtsbehörde.BackColor = System.Drawing.Color.Beige;
			this.tbAufsichtsbehörde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAufsichtsbehörde.Location = new System.Drawing.Point(288, 56);
			this.tbAufsichtsbehörde.Name = "tbAufsichtsbehörde";
			this.tbAufsichtsbehörde.Protected = true;
			this.tbAufsichtsbehörde.ReadOnly = true;
			this.tbAufsichtsbehörde.Size = new System.Drawing.Size(64, 21);
			this.tbAufsichtsbehörde.TabIndex = 26;
			this.tbAufsichtsbehörde.TabStop = false;
			this.tbAufsichtsbehörde.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(176, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 23);
			this.label8.TabIndex = 27;
			this.label8.Text = "Aufsichtsbehörde";
			// 
			// tbFenvitoObjekt
			// 
			this.tbFenvitoObjekt.BackColor = System.Drawing.Color.Beige;
			this.tbFenvitoObjekt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbFenvitoObjekt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFenvitoObjekt.Location = new System.Drawing.Point(96, 88);
			this.tbFenvitoObjekt.Name = "tbFenvitoObjekt";
			this.tbFenvitoObjekt.Protected = true;
			this.tbFenvitoObjekt.ReadOnly = true;
			this.tbFenvitoObjekt.Size = new System.Drawing.Size(312, 21);
			this.tbFenvitoObjekt.TabIndex = 24;
			this.tbFenvitoObjekt.TabStop = false;
			this.tbFenvitoObjekt.Text = "";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label7.Location = new System.Drawing.Point(8, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 23);
			this.label7.TabIndex = 25;
			this.label7.Text = "Beschreibung";
			// 
			// tbNachrichtenRelease
			// 
			this.tbNachrichtenRelease.BackColor = System.Drawing.Color.Beige;
			this.tbNachrichtenRelease.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachrichtenRelease.Location = new System.Drawing.Point(96, 56);
			this.tbNachrichtenRelease.Name = "tbNachrichtenRelease";
			this.tbNachrichtenRelease.Protected = true;
			this.tbNachrichtenRelease.ReadOnly = true;
			this.tbNachrichtenRelease.Size = new System.Drawing.Size(56, 21);
			this.tbNachrichtenRelease.TabIndex = 22;
			this.tbNachrichtenRelease.TabStop = false;
			this.tbNachrichtenRelease.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 23;
			this.label4.Text = "Release";
			// 
			// tbNachrichtenVersion
			// 
			this.tbNachrichtenVersion.BackColor = System.Drawing.Color.Beige;
			this.tbNachrichtenVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachrichtenVersion.Location = new System.Drawing.Point(288, 24);
			this.tbNachrichtenVersion.Name = "tbNachrichtenVersion";
			this.tbNachrichtenVersion.Protected = true;
			this.tbNachrichtenVersion.ReadOnly = true;
			this.tbNachrichtenVersion.Size = new System.Drawing.Size(64, 21);
			this.tbNachrichtenVersion.TabIndex = 20;
			this.tbNachrichtenVersion.TabStop = false;
			this.tbNachrichtenVersion.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(176, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 23);
			this.label5.TabIndex = 21;
			this.label5.Text = "Version";
			// 
			// tbNachrichtenTyp
			// 
			this.tbNachrichtenTyp.BackColor = System.Drawing.Color.Beige;
			this.tbNachrichtenTyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachrichtenTyp.Location = new System.Drawing.Point(96, 24);
			this.tbNachrichtenTyp.Name = "tbNachrichtenTyp";
			this.tbNachrichtenTyp.Protected = true;
			this.tbNachrichtenTyp.ReadOnly = true;
			this.tbNachrichtenTyp.Size = new System.Drawing.Size(56, 21);
			this.tbNachrichtenTyp.TabIndex = 18;
			this.tbNachrichtenTyp.TabStop = false;
			this.tbNachrichtenTyp.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 19;
			this.label6.Text = "Typ";
			// 
			// gbEmpfänger
			// 
			this.gbEmpfänger.Controls.Add(this.tbEmpfängerID);
			this.gbEmpfänger.Controls.Add(this.tbEmpfängerName);
			this.gbEmpfänger.Controls.Add(this.labelEmpfänger);
			this.gbEmpfänger.Location = new System.Drawing.Point(0, 128);
			this.gbEmpfänger.Name = "gbEmpfänger";
			this.gbEmpfänger.Size = new System.Drawing.Size(424, 64);
			this.gbEmpfänger.TabIndex = 50;
			this.gbEmpfänger.TabStop = false;
			// 
			// tbEmpfängerID
			// 
			this.tbEmpfängerID.BackColor = System.Drawing.Color.Beige;
			this.tbEmpfängerID.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEmpfängerID.Location = new System.Drawing.Point(120, 24);
			this.tbEmpfängerID.Name = "tbEmpfängerID";
			this.tbEmpfängerID.Protected = true;
			this.tbEmpfängerID.ReadOnly = true;
			this.tbEmpfängerID.Size = new System.Drawing.Size(72, 21);
			this.tbEmpfängerID.TabIndex = 11;
			this.tbEmpfängerID.TabStop = false;
			this.tbEmpfängerID.Text = "";
			// 
			// tbEmpfängerName
			// 
			this.tbEmpfängerName.BackColor = System.Drawing.Color.Beige;
			this.tbEmpfängerName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEmpfängerName.Location = new System.Drawing.Point(192, 24);
			this.tbEmpfängerName.Name = "tbEmpfängerName";
			this.tbEmpfängerName.Protected = true;
			this.tbEmpfängerName.ReadOnly = true;
			this.tbEmpfängerName.Size = new System.Drawing.Size(216, 21);
			this.tbEmpfängerName.TabIndex = 12;
			this.tbEmpfängerName.TabStop = false;
			this.tbEmpfängerName.Text = "";
			// 
			// labelEmpfänger
			// 
			this.labelEmpfänger.Location = new System.Drawing.Point(16, 24);
			this.labelEmpfänger.Name = "labelEmpfänger";
			this.labelEmpfänger.Size = new System.Drawing.Size(104, 23);
			this.labelEmpfänger.TabIndex = 10;
			this.labelEmpfänger.Text = "Empfänger";
			// 
			// gbNachrichten
			// 
			this.gbNachrichten.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.gbNachrichten.Controls.Add(this.lvNachrichten);
			this.gbNachrichten.Location = new System.Drawing.Point(0, 192);
			this.gbNachrichten.Name = "gbNachrichten";
			this.gbNachrichten.Size = new System.Drawing.Size(416, 256);
			this.gbNachrichten.TabIndex = 52;
			this.gbNachrichten.TabStop = false;
			this.gbNachrichten.Text = "Nachrichten";
			// 
			// lvNachrichten
			// 
			this.lvNachrichten.AllowColumnReorder = true;
			this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
			this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.colNachrichtenPos,
																							this.colNachrichtenNr,
																							this.colNachrichtenTyp,
																							this.colNachrichtenVersion,
																							this.colNachrichtenProfil});
			this.lvNachrichten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvNachrichten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNachrichten.FullRowSelect = true;
			this.lvNachrichten.GridLines = true;
			this.lvNachrichten.HideSelection = false;
			this.lvNachrichten.Location = new System.Drawing.Point(3, 17);
			this.lvNachrichten.Name = "lvNachrichten";
			this.lvNachrichten.Protected = false;
			this.lvNachrichten.Size = new System.Drawing.Size(410, 236);
			this.lvNachrichten.TabIndex = 48;
			this.lvNachrichten.View = System.Windows.Forms.View.Details;
			// 
			// colNachrichtenNr
			// 
			this.colNachrichtenNr.Text = "Nr";
			this.colNachrichtenNr.Width = 50;
			// 
			// colNachrichtenTyp
			// 
			this.colNachrichtenTyp.Text = "Typ";
			this.colNachrichtenTyp.Width = 69;
			// 
			// colNachrichtenVersion
			// 
			this.colNachrichtenVersion.Text = "Version";
			this.colNachrichtenVersion.Width = 55;
			// 
			// colNachrichtenProfil
			// 
			this.colNachrichtenProfil.Text = "Profil";
			this.colNachrichtenProfil.Width = 240;
			// 
			// gbSyntax
			// 
			this.gbSyntax.Controls.Add(this.tbReleaseNummer);
			this.gbSyntax.Controls.Add(this.labelRelease);
			this.gbSyntax.Controls.Add(this.tbSyntaxIdentifier);
			this.gbSyntax.Controls.Add(this.labelIdentifier);
			this.gbSyntax.Controls.Add(this.tbSyntaxVersion);
			this.gbSyntax.Controls.Add(this.labelVersion);
			this.gbSyntax.Location = new System.Drawing.Point(0, 64);
			this.gbSyntax.Name = "gbSyntax";
			this.gbSyntax.Size = new System.Drawing.Size(416, 64);
			this.gbSyntax.TabIndex = 51;
			this.gbSyntax.TabStop = false;
			this.gbSyntax.Text = "Syntax";
			// 
			// tbReleaseNummer
			// 
			this.tbReleaseNummer.BackColor = System.Drawing.Color.Beige;
			this.tbReleaseNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbReleaseNummer.Location = new System.Drawing.Point(352, 24);
			this.tbReleaseNummer.Name = "tbReleaseNummer";
			this.tbReleaseNummer.Protected = true;
			this.tbReleaseNummer.ReadOnly = true;
			this.tbReleaseNummer.Size = new System.Drawing.Size(56, 21);
			this.tbReleaseNummer.TabIndex = 16;
			this.tbReleaseNummer.TabStop = false;
			this.tbReleaseNummer.Text = "";
			// 
			// labelRelease
			// 
			this.labelRelease.Location = new System.Drawing.Point(288, 24);
			this.labelRelease.Name = "labelRelease";
			this.labelRelease.Size = new System.Drawing.Size(72, 23);
			this.labelRelease.TabIndex = 17;
			this.labelRelease.Text = "Release";
			// 
			// tbSyntaxIdentifier
			// 
			this.tbSyntaxIdentifier.BackColor = System.Drawing.Color.Beige;
			this.tbSyntaxIdentifier.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSyntaxIdentifier.Location = new System.Drawing.Point(210, 24);
			this.tbSyntaxIdentifier.Name = "tbSyntaxIdentifier";
			this.tbSyntaxIdentifier.Protected = true;
			this.tbSyntaxIdentifier.ReadOnly = true;
			this.tbSyntaxIdentifier.Size = new System.Drawing.Size(59, 21);
			this.tbSyntaxIdentifier.TabIndex = 14;
			this.tbSyntaxIdentifier.TabStop = false;
			this.tbSyntaxIdentifier.Text = "";
			// 
			// labelIdentifier
			// 
			this.labelIdentifier.Location = new System.Drawing.Point(146, 24);
			this.labelIdentifier.Name = "labelIdentifier";
			this.labelIdentifier.Size = new System.Drawing.Size(72, 23);
			this.labelIdentifier.TabIndex = 15;
			this.labelIdentifier.Text = "Identifier";
			// 
			// tbSyntaxVersion
			// 
			this.tbSyntaxVersion.BackColor = System.Drawing.Color.Beige;
			this.tbSyntaxVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSyntaxVersion.Location = new System.Drawing.Point(72, 24);
			this.tbSyntaxVersion.Name = "tbSyntaxVersion";
			this.tbSyntaxVersion.Protected = true;
			this.tbSyntaxVersion.ReadOnly = true;
			this.tbSyntaxVersion.Size = new System.Drawing.Size(56, 21);
			this.tbSyntaxVersion.TabIndex = 12;
			this.tbSyntaxVersion.TabStop = false;
			this.tbSyntaxVersion.Text = "";
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(16, 24);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(48, 23);
			this.labelVersion.TabIndex = 13;
			this.labelVersion.Text = "Version";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbProfilTyp);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbProfilNr);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbProfilName);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 64);
			this.groupBox1.TabIndex = 49;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Profil";
			// 
			// tbProfilTyp
			// 
			this.tbProfilTyp.BackColor = System.Drawing.Color.Beige;
			this.tbProfilTyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProfilTyp.Location = new System.Drawing.Point(344, 24);
			this.tbProfilTyp.Name = "tbProfilTyp";
			this.tbProfilTyp.Protected = true;
			this.tbProfilTyp.ReadOnly = true;
			this.tbProfilTyp.Size = new System.Drawing.Size(64, 21);
			this.tbProfilTyp.TabIndex = 7;
			this.tbProfilTyp.TabStop = false;
			this.tbProfilTyp.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(312, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Typ";
			// 
			// tbProfilNr
			// 
			this.tbProfilNr.BackColor = System.Drawing.Color.Beige;
			this.tbProfilNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProfilNr.Location = new System.Drawing.Point(48, 24);
			this.tbProfilNr.Name = "tbProfilNr";
			this.tbProfilNr.Protected = true;
			this.tbProfilNr.ReadOnly = true;
			this.tbProfilNr.Size = new System.Drawing.Size(48, 21);
			this.tbProfilNr.TabIndex = 2;
			this.tbProfilNr.TabStop = false;
			this.tbProfilNr.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(112, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Name";
			// 
			// tbProfilName
			// 
			this.tbProfilName.BackColor = System.Drawing.Color.Beige;
			this.tbProfilName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProfilName.Location = new System.Drawing.Point(160, 24);
			this.tbProfilName.Name = "tbProfilName";
			this.tbProfilName.Protected = true;
			this.tbProfilName.ReadOnly = true;
			this.tbProfilName.Size = new System.Drawing.Size(136, 21);
			this.tbProfilName.TabIndex = 4;
			this.tbProfilName.TabStop = false;
			this.tbProfilName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Nr";
			// 
			// tabEdiffact
			// 
			this.tabEdiffact.Controls.Add(this.tlvEdifactStruktur);
			this.tabEdiffact.Location = new System.Drawing.Point(4, 24);
			this.tabEdiffact.Name = "tabEdiffact";
			this.tabEdiffact.Size = new System.Drawing.Size(416, 452);
			this.tabEdiffact.TabIndex = 0;
			this.tabEdiffact.Text = "EDIFACT";
			// 
			// tlvEdifactStruktur
			// 
			this.tlvEdifactStruktur.AllowColumnReorder = true;
			this.tlvEdifactStruktur.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tlvEdifactStruktur.AutoArrange = false;
			this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
			this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.colStruktur,
																								 this.colZuordnung});
			this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvEdifactStruktur.GridLines = true;
			this.tlvEdifactStruktur.HideSelection = false;
			this.tlvEdifactStruktur.Location = new System.Drawing.Point(0, 0);
			this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
			this.tlvEdifactStruktur.Protected = true;
			this.tlvEdifactStruktur.Size = new System.Drawing.Size(416, 448);
			this.tlvEdifactStruktur.SmallImageList = this.imageList1;
			this.tlvEdifactStruktur.Sorting = System.Windows.Forms.SortOrder.None;
			this.tlvEdifactStruktur.SucheErmöglichen = false;
			this.tlvEdifactStruktur.TabIndex = 0;
			// 
			// colStruktur
			// 
			this.colStruktur.Text = "Struktur";
			this.colStruktur.Width = 209;
			// 
			// colZuordnung
			// 
			this.colZuordnung.Text = "Zuordnung";
			this.colZuordnung.Width = 210;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// edifactProfilSuchPanel1
			// 
			this.edifactProfilSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.edifactProfilSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.edifactProfilSuchPanel1.Name = "edifactProfilSuchPanel1";
			this.edifactProfilSuchPanel1.ProfilID = 0;
			this.edifactProfilSuchPanel1.ProfilName = null;
			this.edifactProfilSuchPanel1.ProfilTyp = null;
			this.edifactProfilSuchPanel1.ProtectedSperre = true;
			this.edifactProfilSuchPanel1.Size = new System.Drawing.Size(384, 440);
			this.edifactProfilSuchPanel1.TabIndex = 0;
			// 
			// colNachrichtenPos
			// 
			this.colNachrichtenPos.Text = "Pos";
			this.colNachrichtenPos.Width = 35;
			// 
			// EdifactProfilDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(816, 525);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.edifactProfilSuchPanel1);
			this.Name = "EdifactProfilDialog";
			this.Text = "Profile";
			this.Controls.SetChildIndex(this.edifactProfilSuchPanel1, 0);
			this.Controls.SetChildIndex(this.tabControl2, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl2.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbNachrichtenInfo.ResumeLayout(false);
			this.gbEmpfänger.ResumeLayout(false);
			this.gbNachrichten.ResumeLayout(false);
			this.gbSyntax.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabEdiffact.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// Disposing components also disposes imageList1, because that list is created with
		/// this.components as its container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Formular über Buttons bedienen
		/// <summary>
		/// Opens the mapping editor for a new profile whose kind follows the selected profile's
		/// type. It then refreshes the search and walks the selection to the end of the list.
		/// </summary>
		protected override void Neu()
		{
			try
			{
				// Equals is called on ProfilTyp directly, so a null type from the panel raises
				// NullReferenceException. That exception is not a license exception and is
				// rethrown by the handler below.
				if (ProfilTyp.Equals("rahmen")) 
				{
					// The "rahmen" branch and the other branch differ only in the Bearbeitungstyp
					// passed to the editor.
					EdifactMappingEditor frm = new EdifactMappingEditor(user, EdifactEnums.Bearbeitungstyp.rahmen);
					// The editor's DialogResult is checked before it is shown, so it can already
					// be Cancel once its constructor has run. In that case it is never shown, but
					// the search list is still refreshed below.
					if (frm.DialogResult != DialogResult.Cancel) 
					{
						frm.MdiParent = MdiParent;
                        frm.ShowDialog();
                    }
				} 
				else 
				{
					// Every type other than "rahmen", including unknown ones, opens the editor in
					// message mode.
					EdifactMappingEditor frm = new EdifactMappingEditor(user, EdifactEnums.Bearbeitungstyp.nachricht);
					if (frm.DialogResult != DialogResult.Cancel) 
					{
						frm.MdiParent = MdiParent;
                        frm.ShowDialog();
                    }
				}
            
				/*Aktualisiert Suche des Panels 'edifactProfilSuchPanel', sonst würde das neu erstellte
				 * Profil in der Suchliste nicht gezeigt werden*/
				edifactProfilSuchPanel1.SucheBeginnen(); 
				
				/*setzt Listview-Focus wegen Enter-Absturz und selektiert nacheinander alle Items*/
				edifactProfilSuchPanel1.ActiveListView.Focus();
				// Focuses the list, then steps through every item until SelectNextItem returns
				// false, so the selection always ends on the last item in the list. Each step
				// raises SelectedIndexChanged, which reloads the detail pages through
				// DatenEintragen, so a long list means one profile load per item.
				do {} while(edifactProfilSuchPanel1.ActiveListView.SelectNextItem());
			}
			catch (Exception ex)
			{
				// Only license exceptions are swallowed, so a user without the license simply gets
				// no editor. Any other exception is rethrown with its original stack trace.
				if (!(ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		/// <summary>
		/// Unlike Neu, this is not wrapped in a license-exception handler, so any exception from
		/// the editor propagates to the caller.
		/// </summary>
		protected override void Bearbeiten()
		{
			// The ID is taken before the editor opens, because the search refresh afterwards
			// replaces the list and changes what the panel reports as the current selection.
			string focusedProfilID = edifactProfilSuchPanel1.ProfilID.ToString();
			// The panel's current ID and type are passed as they stand; with nothing selected,
			// ProfilID is whatever the panel reports (the designer sets it to 0).
			EdifactMappingEditor frm = new EdifactMappingEditor(user, edifactProfilSuchPanel1.ProfilID.ToString(), edifactProfilSuchPanel1.ProfilTyp);
			frm.MdiParent = this.MdiParent;
            frm.ShowDialog();
            
			// After the refresh the edited profile may have changed, so the list is rebuilt before
			// the reselection walk.
			edifactProfilSuchPanel1.SucheBeginnen(); //Aktualisiert Suche des Panels 'edifactProfilSuchPanel'
			//selektriert das zuletzt focussierte Profil
			while(edifactProfilSuchPanel1.ActiveListView.SelectNextItem())
			{
				// Compares the first column of the focused item with the saved ID as strings. The
				// walk stops on a match; otherwise it ends wherever SelectNextItem stops returning
				// true. The check only runs after each successful advance.
				if(edifactProfilSuchPanel1.ActiveListView.FocusedItem.SubItems[0].Text.Equals(focusedProfilID))
				{ break; } 
			}
		}


		/// führt alle Formular-Buttons auferlegten Aktionen aus
		protected override void UpdateButtons()
		{
			// All five buttons are enabled unconditionally, independent of whether a profile is
			// selected.
			buNeu.Enabled			= true;
			buBearbeiten.Enabled	= true;
			buLöschen.Enabled		= true;
			buSpeichern.Enabled		= true;
			buVerwerfen.Enabled		= true;
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			SchnittstellenEditor schnittst = new SchnittstellenEditor(user);
			schnittst.ShowDialog();
		}

		private void buSchnittstellenDef_Click(object sender, System.EventArgs e)
		{
			EDIFACT.EdifactSchnittstellenDialog dlg = new EDIFACT.EdifactSchnittstellenDialog();
			dlg.ShowDialog();
		}

		private void LvProfil_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also raised by the SelectNextItem loops in Neu and Bearbeiten, so each step of those
			// walks costs one profile load.
			DatenEintragen();
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		
		}

		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoTextBox tbProfilNr;
		private WindowsControlLibrary.FenvitoTextBox tbProfilName;
		private WindowsControlLibrary.FenvitoTextBox tbSyntaxIdentifier;
		private WindowsControlLibrary.FenvitoTextBox tbSyntaxVersion;
		private System.Windows.Forms.ColumnHeader colNachrichtenNr;
		private System.Windows.Forms.ColumnHeader colNachrichtenTyp;
		private System.Windows.Forms.ColumnHeader colNachrichtenVersion;
		private System.Windows.Forms.ColumnHeader colNachrichtenProfil;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.FenvitoTextBox tbReleaseNummer;
		private WindowsControlLibrary.FenvitoTextBox tbEmpfängerID;
		private WindowsControlLibrary.FenvitoTextBox tbEmpfängerName;
		private System.Windows.Forms.GroupBox gbNachrichten;
		private System.Windows.Forms.GroupBox gbSyntax;
		private WindowsControlLibrary.FenvitoLabel labelRelease;
		private WindowsControlLibrary.FenvitoLabel labelIdentifier;
		private WindowsControlLibrary.FenvitoLabel labelVersion;
		private WindowsControlLibrary.FenvitoLabel label3;
		private System.Windows.Forms.GroupBox gbEmpfänger;
		private WindowsControlLibrary.FenvitoTextBox tbProfilTyp;
		private WindowsControlLibrary.FenvitoLabel labelEmpfänger;
		private System.Windows.Forms.GroupBox gbNachrichtenInfo;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbNachrichtenTyp;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoTextBox tbNachrichtenVersion;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoTextBox tbNachrichtenRelease;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoTextBox tbAufsichtsbehörde;
		private WindowsControlLibrary.FenvitoTextBox tbFenvitoObjekt;
		private WindowsControlLibrary.FenvitoLabel label7;
		private System.Windows.Forms.ColumnHeader colNachrichtenPos;

		private void lvProfil_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Setzt die Bezeichnungen entsprechend dem Profil-Typ
		/// und gibt true wenn das Profil als rahmen gesetzt wird 
		/// andernfalls false zurück.
		/// </summary>
		private bool ProfilBezeichnungenSetzen(string typ)  
		{
			// Called with the panel's ProfilTyp, which the designer sets to null, so a null type
			// throws here. "rahmen" shows syntax and message list; any other type shows the
			// single-message info group.
			if(typ.Equals("rahmen"))
			{
				// gbSyntax and gbNachrichtenInfo share the same location, so this toggle decides
				// which of the two fills that slot on the "Allgemein" page.
				gbSyntax.Visible=true;
				gbNachrichten.Visible=true;
				gbNachrichtenInfo.Visible=false;
				// Hidden together with its group; the text box is toggled explicitly in both
				// branches.
				tbNachrichtenRelease.Visible=false;
				return true;
			}
			else
			{
				gbSyntax.Visible=false;
				gbNachrichten.Visible=false;
				gbNachrichtenInfo.Visible=true;
				tbNachrichtenRelease.Visible=true;
				return false;
			}
		}

		/// <summary>
		/// Trägt die Daten des Profils in den Dialog ein
		/// </summary>
		private void DatenEintragen()
		{
			#region Profil-Infos...
			// A null document is the only failure case handled here; it leads to the message box
			// at the end and leaves every field untouched.
			System.Xml.XmlDocument xmldocRahmen = EdifactParser.ProfilLaden(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
			if(xmldocRahmen!=null)
			{
				#region lvNachrichten leeren
				// The message list is cleared for every profile type, so a non-frame profile never
				// keeps entries from an earlier frame profile.
				lvNachrichten.Items.Clear();
				#endregion
				#region Struktur-Baum Laden
				// The parser builds the whole tree from the loaded document, and tlvCI tells it
				// which column each role goes to.
				System.Windows.Forms.TreeListViewItem item = EdifactParser.EdifactStrukturAusProfil(dbConn, xmldocRahmen, tlvCI, false, "");
				// Overwrites the structure column of the root node with the translated label,
				// whatever text the parser put there.
				item.SubItems[tlvCI.struktur].Text = Fenvito.Globalization.Sprachtools.Translate("Rahmen");
				// Clearing before adding keeps exactly one root item in the tree after each load.
				tlvEdifactStruktur.Items.Clear(); 
				tlvEdifactStruktur.Items.Add(item);
				#endregion
				// The header fields come from the panel, not from the loaded document.
				tbProfilName.Text			= edifactProfilSuchPanel1.ProfilName;
				tbProfilNr.Text				= edifactProfilSuchPanel1.ProfilID.ToString();
				tbProfilTyp.Text			= edifactProfilSuchPanel1.ProfilTyp;
				// The same call that fills the fields also sets group visibility, so visibility
				// always matches the profile type.
				if(ProfilBezeichnungenSetzen(edifactProfilSuchPanel1.ProfilTyp))//gibt boolean wenn ProfilTyp=rahmen zurück
				{
					// The three entries are read by position as identifier, version and release,
					// so the returned array must have at least three elements. Element 0 goes to
					// the identifier box even though the version box appears first in the group.
					string[] RahmenIdentifikation = EdifactParser.GetInterchangeIdentifikation(dbConn, tbProfilNr.Text);
					tbSyntaxIdentifier.Text	 = RahmenIdentifikation[0];
					tbSyntaxVersion.Text	 = RahmenIdentifikation[1];
					tbReleaseNummer.Text	 = RahmenIdentifikation[2];
					#region Empfänger
					// Element 0 goes to the ID box and element 1 to the name box, so the array
					// needs at least two entries.
					string[] empfängerIdentifikation = EdifactParser.GetEmpfängerIdentifikation(dbConn,edifactProfilSuchPanel1.ProfilID.ToString());
					tbEmpfängerID.Text		=empfängerIdentifikation[0];
					tbEmpfängerName.Text	=empfängerIdentifikation[1];
					#endregion
					#region Nachrichten, die im Profil vorkommen, in lvNachrichten auflisten
					lvNachrichten.Items.Clear();
					// A null result leaves the message list empty, because it was already cleared
					// above.
					WindowsControlLibrary.FenvitoListView tempListView = EdifactParser.GetNachrichtenImProfil(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
					if(tempListView != null)
					{
						foreach(System.Windows.Forms.ListViewItem lvItem in tempListView.Items)
						{
							// The item is created with one empty string per column, so every
							// SubItems index up to Columns.Count - 1 exists. Each column's Index
							// is used instead of a fixed position, so the mapping still holds if
							// the designer's column order changes.
							System.Windows.Forms.ListViewItem lvi =
								new System.Windows.Forms.ListViewItem(
								new string[lvNachrichten.Columns.Count]);
							// The source items are expected to carry position, number, type,
							// version and profile in subitems 0 to 4, in that order.
							lvi.SubItems[this.colNachrichtenPos.Index].Text = lvItem.SubItems[0].Text; 
							lvi.SubItems[this.colNachrichtenNr.Index].Text   = lvItem.SubItems[1].Text; 
							lvi.SubItems[this.colNachrichtenTyp.Index].Text  = lvItem.SubItems[2].Text; 
							lvi.SubItems[this.colNachrichtenVersion.Index].Text = lvItem.SubItems[3].Text; 
							lvi.SubItems[this.colNachrichtenProfil.Index].Text= lvItem.SubItems[4].Text; 
							// The source item's Tag is carried over, so each row keeps whatever
							// object the parser attached to it.
							lvi.Tag = lvItem.Tag;
							lvNachrichten.Items.Add(lvi);
						}
					}
					#endregion
				}
				else
				{
					// The five entries are read by position: type, version, release, supervisory
					// authority and description. The array must hold at least five elements.
					string[] nachrichtenInfo = EdifactParser.GetNachrichtenInfo(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
					// The syntax and recipient boxes are not cleared in this branch; only the
					// visibility set by ProfilBezeichnungenSetzen changes.
					tbNachrichtenTyp.Text		= nachrichtenInfo[0];
					tbNachrichtenVersion.Text	= nachrichtenInfo[1];
					tbNachrichtenRelease.Text	= nachrichtenInfo[2];
					tbAufsichtsbehörde.Text	    = nachrichtenInfo[3];
					tbFenvitoObjekt.Text			= nachrichtenInfo[4];
				}
			}
			else
			{
				// When the profile cannot be loaded, the message box is the only reaction. The
				// fields and the structure tree keep showing the previously selected profile.
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Fehler beim Laden des Profils ProfilID: {0}", edifactProfilSuchPanel1.ProfilID.ToString()));
			}
			#endregion
		}

	}
}
