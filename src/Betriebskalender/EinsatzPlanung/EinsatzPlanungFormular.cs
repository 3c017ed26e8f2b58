/*
 * Shows a read-only operations plan in a TimeTableControl, filtered by the search text, three
 * category checkboxes, a structure picker and a sort direction. Each of those filter controls is
 * wired to cbMitarbeiter_CheckedChanged, which runs one query per checked category, concatenates
 * the results and redraws the day view. Every toolbar edit button stays disabled. Bearbeiten and
 * the context menu both open a colour dialog that recolours the plan and then reloads it. On load
 * the search group is collapsed, and buErw toggles it between its designer height and a shortened
 * height.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


using CallaTia;
using Fenvito.Globalization;

using WindowsControlLibrary;

namespace Betriebskalender.EinsatzPlanung
{
	public class EinsatzPlanungFormular : WindowsControlLibrary.FenvitoBaseForm  
	{
		/// <summary>
		/// Windows-Designer-Variable
		/// </summary>
		private System.ComponentModel.IContainer components;  // Wird für die designer-Unterstützung benötigt


		private System.Windows.Forms.TabPage tabPageEinsatzPlanung;
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.Windows.Forms.GroupBox groupBox2;
		public WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private TimeTableControl ucEinsatzPlan;
		private WindowsControlLibrary.FenvitoCheckBox cbMitarbeiter;
		private WindowsControlLibrary.FenvitoCheckBox cbMaschine;
		private WindowsControlLibrary.SpecialControls.StrukturenPicker ucTypVon;
		private WindowsControlLibrary.FenvitoLabel labelTyp;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button buErw;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.RadioButton raDESC;
		private System.Windows.Forms.RadioButton raASC;
		private WindowsControlLibrary.FenvitoCheckBox cbArbeitsplätze;

		public bool ArbeitsplätzeAktiv
		{
			get
			{
				return this.cbArbeitsplätze.Checked;
			}
			set
			{
				this.cbArbeitsplätze.Checked = value;
			}
		}

		/// <summary>
		/// Starts true, so the first call from the Load handler flips it to false and collapses the
		/// search group.
		/// </summary>
		private bool extended = true;
		private void buErw_Click(object sender, System.EventArgs e)
		{
			extended = !extended;

			if (extended)
			{
				this.gbSuche.Height = this.originalHeight;
				this.buErw.Text = Sprachtools.Translate("Verringern");
				this.buErw.ImageIndex = 1;
			}
			else
			{
				// The collapsed height is the Y position, in gbSuche coordinates, of a point 10
				// pixels above ucTypVon's top edge. This cuts off the row that holds the type
				// picker and the sort buttons.
				this.gbSuche.Height = this.gbSuche.PointToClient(this.ucTypVon.PointToScreen(new Point(0, -10))).Y;
				this.buErw.Text = Sprachtools.Translate("Erweitern");
				this.buErw.ImageIndex = 0;

			}
		}
		private EinsatzplanungListe aktEinsatzplanung;

		public EinsatzPlanungFormular(Benutzerverwaltung.User user)
			: base(user, LizenzTyp.Null, "3E")
		{
			// The user argument is not used here; the form always works with
			// Benutzerverwaltung.User.Current.
			this.user = Benutzerverwaltung.User.Current;

			InitializeComponent();
			this.InitFenvitoBaseClass(null, this.tabControl1, false);

			this.ucTypVon.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Betriebsmittel;
			this.ucTypVon.User = Benutzerverwaltung.User.Current;

			this.buAbbrechen.Visible = false;
			this.buOK.Visible = false;
			this.buErweitern.Visible = false;
			
			this.ucEinsatzPlan.AktDate = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(); 
			this.LeereMaskeLaden(this.tabControl1);
			this.UpdateButtons();

			this.Editiermodus( true );
			ChangedHandlerInstallieren(this.tabControl1);
		
			MaskenLaden();
			// Added after the headers are filled; the item opens the same colour dialog as
			// Bearbeiten.
			this.ucEinsatzPlan.LVTag.ContextMenu.MenuItems.Add("Farbe auswählen", new System.EventHandler(miFarbe_Click));
		}

		protected override void MaskenLaden()
		{
			this.ucEinsatzPlan.KWHeadAusfuellung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.ucEinsatzPlan.TagHeadAusfuellung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.ucEinsatzPlan.MonatHeadAusfuellung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
		}

		/// <summary>
		/// The form offers no record editing, so every toolbar edit action stays disabled.
		/// </summary>
		protected override void UpdateButtons()
		{
			this.buLöschen.Enabled = false;
			this.buNeu.Enabled = false;
			this.buKopieren.Enabled = false;
			this.buBearbeiten.Enabled = false;
			this.buSpeichern.Enabled = false;
			this.buVerwerfen.Enabled = false;
		}

		private void cbMitarbeiter_CheckedChanged(object sender, System.EventArgs e)
		{
			int nummerT = 0;

			// nummerT stays 0 unless a picker structure other than the tree's root is selected.
			if (ucTypVon.StrukturenID != 0 && ucTypVon.Struktur != null && ucTypVon.Struktur.Root != ucTypVon.StrukturenID)
			{
				nummerT = ucTypVon.StrukturenID;
			}

			// Stays empty when neither radio button is checked, which is the initial state.
			// Switching between the two buttons raises CheckedChanged on both, so this handler
			// runs twice.
			string reihefolge = "";
			if (this.raASC.Checked)
			{
				reihefolge = "asc";
			}

			if (this.raDESC.Checked)
			{
				reihefolge = "desc";
			}

			ArrayList arrEinsatzObj = new ArrayList();
			ArrayList arrHilfsEinsatzObj = new ArrayList();

			ArrayList arrMitarbeiterEinsatzObj = new ArrayList();
			ArrayList arrMaschinenEinsatzObj = new ArrayList();
			ArrayList arrArbeitsplatzEinsatzObj = new ArrayList();

			ArrayList arrMitarbeiterHilfsEinsatzObj = new ArrayList();
			ArrayList arrMaschinenHilfsEinsatzObj = new ArrayList();
			ArrayList arrArbeitsplatzHilfsEinsatzObj = new ArrayList();

			// After Editiermodus(false), the filter controls, and ucTypVon at the end, are
			// explicitly set unprotected so the user can keep changing the filter.
			Editiermodus(false);
			this.tbSuche.Protected = false;
			this.cbMitarbeiter.Protected = false;
			this.cbMaschine.Protected = false;
			this.cbArbeitsplätze.Protected = false;

			// A new list object is created on every filter change and becomes the form's
			// Datensatz; it stays null until this handler first runs.
			this.aktEinsatzplanung = new EinsatzplanungListe();
			if (user != null)
			{
				if (this.cbMitarbeiter.Checked)
				{
					// ArrHilfsEinsatzObj is read right after each query, before the next query
					// runs on the same instance, so each category keeps its own helper list.
					arrMitarbeiterEinsatzObj = this.aktEinsatzplanung.AbfrageBeginnen(this.tbSuche.Text, "Mitarbeiter", nummerT, reihefolge);
					arrMitarbeiterHilfsEinsatzObj = this.aktEinsatzplanung.ArrHilfsEinsatzObj;
				}
				if (this.cbMaschine.Checked)
				{
					arrMaschinenEinsatzObj = this.aktEinsatzplanung.AbfrageBeginnen(this.tbSuche.Text, "Maschinen", nummerT, reihefolge);
					arrMaschinenHilfsEinsatzObj = this.aktEinsatzplanung.ArrHilfsEinsatzObj;
				}

				if (this.cbArbeitsplätze.Checked)
				{
					arrArbeitsplatzEinsatzObj = this.aktEinsatzplanung.AbfrageBeginnen(this.tbSuche.Text, "Arbeitspätze", nummerT, reihefolge);
					arrArbeitsplatzHilfsEinsatzObj = this.aktEinsatzplanung.ArrHilfsEinsatzObj;
				}
			}
			// Results are concatenated in the fixed order employees, machines, workplaces. An
			// unchecked category or a null user contributes an empty list, which gives an empty
			// plan.
			arrEinsatzObj.AddRange(arrMitarbeiterEinsatzObj);
			arrEinsatzObj.AddRange(arrMaschinenEinsatzObj);
			arrEinsatzObj.AddRange(arrArbeitsplatzEinsatzObj);
			arrHilfsEinsatzObj.AddRange(arrMitarbeiterHilfsEinsatzObj);
			arrHilfsEinsatzObj.AddRange(arrMaschinenHilfsEinsatzObj);
			arrHilfsEinsatzObj.AddRange(arrArbeitsplatzHilfsEinsatzObj);

			this.ucEinsatzPlan.ArrEinsatzObj = arrEinsatzObj;
			this.ucEinsatzPlan.ArrEinsatzHilfsObj = arrHilfsEinsatzObj;
			this.ucEinsatzPlan.TagAusfuellung(arrEinsatzObj, arrHilfsEinsatzObj,
				this.ucEinsatzPlan.AktDate.Date);
			this.ucTypVon.Protected = false;
		}


		private void EinsatzPlanungFormular_Load(object sender, System.EventArgs e)
		{
			// originalHeight must be recorded before the toggle, because expanding later restores
			// exactly this height.
			originalHeight = this.gbSuche.Height;
			this.buErw_Click(null, null);
		}

		private int originalHeight;
		private void miFarbe_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.ucEinsatzPlan.PointColor == Color.Empty)
					return;

				// The using statement covers the whole if block, so the dialog is disposed only
				// after the recolouring and the reload.
				using (ColorDialog colDiag = new ColorDialog())

				if (colDiag.ShowDialog() == DialogResult.OK)
				{
					EinsatzplanungListe.SetAuftragColor(this.ucEinsatzPlan.PointColor, colDiag.Color);
					// Re-running the filter handler reloads the plan so that the new colour is
					// shown.
					this.cbMitarbeiter_CheckedChanged(null, null);

				}
			}
			catch (Exception exc)
			{
				// Any failure, including one during the reload, rolls back the current database
				// connection before the message is shown.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(Sprachtools.Translate("Bei der Farbveränderung ist ein Fehler aufgetreten! {0}", exc.Message)); 
			}
		}


		protected override void Neu()
		{
		}

		protected override void Bearbeiten()
		{
			this.miFarbe_Click(null, null);
		}

		protected override bool Speichern()
		{
			
			return true;
		}

		protected override void Verwerfen()
		{
		}

		protected override void Löschen()
		{
		}

		protected override IDatensatz Datensatz
		{
			get
			{
				return this.aktEinsatzplanung;
			}

		}

		
		/// <summary>
		/// Clean up any resources being used.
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

		#region Vom Windows Form-Designer generierter Code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EinsatzPlanungFormular));
			this.tabPageEinsatzPlanung = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ucEinsatzPlan = new TimeTableControl();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbArbeitsplätze = new WindowsControlLibrary.FenvitoCheckBox();
			this.raDESC = new System.Windows.Forms.RadioButton();
			this.raASC = new System.Windows.Forms.RadioButton();
			this.buErw = new System.Windows.Forms.Button();
			this.ucTypVon = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.labelTyp = new WindowsControlLibrary.FenvitoLabel();
			this.cbMitarbeiter = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.cbMaschine = new WindowsControlLibrary.FenvitoCheckBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPageEinsatzPlanung.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(984, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(112, 544);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(24, 544);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(200, 544);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 21);
			this.buErweitern.TabIndex = 2;
			this.buErweitern.Text = "Erweitert  ";
			this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageEinsatzPlanung
			// 
			this.tabPageEinsatzPlanung.Controls.Add(this.groupBox2);
			this.tabPageEinsatzPlanung.Controls.Add(this.gbSuche);
			this.tabPageEinsatzPlanung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tabPageEinsatzPlanung.Location = new System.Drawing.Point(4, 24);
			this.tabPageEinsatzPlanung.Name = "tabPageEinsatzPlanung";
			this.tabPageEinsatzPlanung.Size = new System.Drawing.Size(976, 500);
			this.tabPageEinsatzPlanung.TabIndex = 0;
			this.tabPageEinsatzPlanung.Text = "Übersicht";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ucEinsatzPlan);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(976, 396);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Einsatzplan";
			// 
			// ucEinsatzPlan
			// 
			this.ucEinsatzPlan.AktDate = new System.DateTime(2006, 6, 20, 15, 35, 31, 859);
			this.ucEinsatzPlan.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEinsatzPlan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucEinsatzPlan.Location = new System.Drawing.Point(3, 17);
			this.ucEinsatzPlan.Name = "ucEinsatzPlan";
			this.ucEinsatzPlan.Size = new System.Drawing.Size(970, 376);
			this.ucEinsatzPlan.TabIndex = 0;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbArbeitsplätze);
			this.gbSuche.Controls.Add(this.raDESC);
			this.gbSuche.Controls.Add(this.raASC);
			this.gbSuche.Controls.Add(this.buErw);
			this.gbSuche.Controls.Add(this.ucTypVon);
			this.gbSuche.Controls.Add(this.labelTyp);
			this.gbSuche.Controls.Add(this.cbMitarbeiter);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Controls.Add(this.cbMaschine);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(976, 104);
			this.gbSuche.TabIndex = 18;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cbArbeitsplätze
			// 
			this.cbArbeitsplätze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbArbeitsplätze.Location = new System.Drawing.Point(544, 25);
			this.cbArbeitsplätze.Name = "cbArbeitsplätze";
			this.cbArbeitsplätze.Size = new System.Drawing.Size(96, 24);
			this.cbArbeitsplätze.TabIndex = 16;
			this.cbArbeitsplätze.Text = "Arbeitsplätze";
			this.cbArbeitsplätze.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// raDESC
			// 
			this.raDESC.Location = new System.Drawing.Point(608, 68);
			this.raDESC.Name = "raDESC";
			this.raDESC.Size = new System.Drawing.Size(128, 30);
			this.raDESC.TabIndex = 15;
			this.raDESC.Text = "nach absteigender Reihefolge";
			this.raDESC.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// raASC
			// 
			this.raASC.Location = new System.Drawing.Point(448, 68);
			this.raASC.Name = "raASC";
			this.raASC.Size = new System.Drawing.Size(128, 30);
			this.raASC.TabIndex = 14;
			this.raASC.Text = "nach aufsteigender Reihenfolge";
			this.raASC.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// buErw
			// 
			this.buErw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErw.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErw.Location = new System.Drawing.Point(656, 25);
			this.buErw.Name = "buErw";
			this.buErw.Size = new System.Drawing.Size(72, 23);
			this.buErw.TabIndex = 13;
			this.buErw.Text = "Erweitert  ";
			this.buErw.Click += new System.EventHandler(this.buErw_Click);
			// 
			// ucTypVon
			// 
			this.ucTypVon.Location = new System.Drawing.Point(88, 72);
			this.ucTypVon.Name = "ucTypVon";
			this.ucTypVon.Protected = false;
			this.ucTypVon.Size = new System.Drawing.Size(288, 20);
			this.ucTypVon.TabIndex = 12;
			this.ucTypVon.AuswahlGeändert += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// labelTyp
			// 
			this.labelTyp.Location = new System.Drawing.Point(8, 68);
			this.labelTyp.Name = "labelTyp";
			this.labelTyp.Size = new System.Drawing.Size(80, 27);
			this.labelTyp.TabIndex = 11;
			this.labelTyp.Text = "Untertyp der Maschinen";
			// 
			// cbMitarbeiter
			// 
			this.cbMitarbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbMitarbeiter.Location = new System.Drawing.Point(352, 25);
			this.cbMitarbeiter.Name = "cbMitarbeiter";
			this.cbMitarbeiter.Size = new System.Drawing.Size(96, 24);
			this.cbMitarbeiter.TabIndex = 4;
			this.cbMitarbeiter.Text = "Mitarbeiter";
			this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.MaxLength = 100;
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(232, 21);
			this.tbSuche.TabIndex = 3;
			this.tbSuche.Text = "";
			this.tbSuche.TextChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(72, 14);
			this.laSuche.TabIndex = 2;
			this.laSuche.Text = "Suchbegriffe";
			// 
			// cbMaschine
			// 
			this.cbMaschine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbMaschine.Location = new System.Drawing.Point(448, 25);
			this.cbMaschine.Name = "cbMaschine";
			this.cbMaschine.Size = new System.Drawing.Size(96, 24);
			this.cbMaschine.TabIndex = 4;
			this.cbMaschine.Text = "Maschinen";
			this.cbMaschine.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPageEinsatzPlanung);
			this.tabControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tabControl1.ItemSize = new System.Drawing.Size(90, 20);
			this.tabControl1.Location = new System.Drawing.Point(0, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(984, 528);
			this.tabControl1.TabIndex = 47;
			// 
			// EinsatzPlanungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 573);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EinsatzPlanungFormular";
			this.Text = "Einsatzplanung";
			this.Load += new System.EventHandler(this.EinsatzPlanungFormular_Load);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.tabPageEinsatzPlanung.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
