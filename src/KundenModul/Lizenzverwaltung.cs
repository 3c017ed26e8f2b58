/*
 * Form for setting a customer's licence counts: a customer picker and four package groups, each
 * with a main package box, add-on boxes and integer count fields bounded 1 to 9999 by the
 * designer. Ticking a box enables its count field, and main package boxes also enable their add-on
 * boxes. Saving runs CheckLizenzen, which marks the first field whose count exceeds the package
 * above it; Speichern returns true whether or not a check fails. Loading, new, edit, copy, discard
 * and delete do nothing here, and Datensatz returns null.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using CallaTia;
using Fenvito.Globalization;

#endregion


namespace KundenModul
{
	public class Lizenzverwaltung : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private KundenModul.LizenzSuchPanel ucLizenzSuchPanel;
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		/// <summary>
		/// Allows no customer and checks the typed number against the customers when the field is
		/// left.
		/// </summary>
		private KundenPicker kundenPicker;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private WindowsControlLibrary.FenvitoCheckBox zcbWaWi;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoCheckBox zcbHP_RW;
		private WindowsControlLibrary.FenvitoCheckBox zcbZM_AlBh;
		private WindowsControlLibrary.FenvitoCheckBox zcbZM_Ctrl;
		/// <summary>
		/// The count fields start at 1 and stay disabled until their box is ticked, except the WaWi
		/// field, which is enabled from the start.
		/// </summary>
		private WindowsControlLibrary.IntegerTextBox itbHP_RW;
		private WindowsControlLibrary.IntegerTextBox itbZM_AlBh;
		private WindowsControlLibrary.IntegerTextBox itbZM_Ctrl;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chStatus;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox1;
		private WindowsControlLibrary.FenvitoLabel label11;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.IntegerTextBox itbZM_CRM;
		private WindowsControlLibrary.IntegerTextBox itbHP_WaWi;
		private WindowsControlLibrary.FenvitoCheckBox zcbZM_Personal;
        private WindowsControlLibrary.FenvitoCheckBox zcbZM_CRM;
		private WindowsControlLibrary.IntegerTextBox itbZM_Personal;
		private WindowsControlLibrary.IntegerTextBox itbHP_Terminal;
		private WindowsControlLibrary.FenvitoCheckBox zcbHP_Terminal;
		private WindowsControlLibrary.IntegerTextBox itbZM_KapPlng;
		private WindowsControlLibrary.IntegerTextBox itbHP_Produktion;
		private WindowsControlLibrary.FenvitoCheckBox zcbZM_KapPlng;
		private WindowsControlLibrary.FenvitoCheckBox zcbHP_Produktion;
		private WindowsControlLibrary.FenvitoLabel label13;
        /// <summary>
        /// Holds the markers that CheckLizenzen and itbHP_WaWi_Validating set on the count fields.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
		private WindowsControlLibrary.FenvitoLabel label14;
		private WindowsControlLibrary.FenvitoLabel label15;
		private WindowsControlLibrary.FenvitoLabel label16;
		private System.Windows.Forms.TabPage tpLizenzen;
		private System.Windows.Forms.TabPage tpArtikel;
		/// <summary>
		/// These labels show a count, set to 0 by the designer; none of the code here changes them.
		/// </summary>
		private WindowsControlLibrary.FenvitoLabel lbHP_WaWi;
		private WindowsControlLibrary.FenvitoLabel lbZM_CRM;
		private WindowsControlLibrary.FenvitoLabel lbZM_Personal;
		private WindowsControlLibrary.FenvitoLabel lbHP_RW;
		private WindowsControlLibrary.FenvitoLabel lbZM_AlBh;
		private WindowsControlLibrary.FenvitoLabel lbZM_Ctrl;
		private WindowsControlLibrary.FenvitoLabel lbHP_Produktion;
		private WindowsControlLibrary.FenvitoLabel lbZM_KapPlng;
		private WindowsControlLibrary.FenvitoLabel lbHP_Terminal;
		private WindowsControlLibrary.FenvitoLabel label17;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox3;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox2;

		public Lizenzverwaltung(Benutzerverwaltung.User user): base(user, LizenzTyp.Lizenzverwaltung, "FF")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Needs the panel and tab control created by InitializeComponent, so it must follow
			// that call.
			InitFenvitoBaseClass(ucLizenzSuchPanel, tabControl1, false);
			UpdateButtons();
			// Because these come after UpdateButtons, they override whatever it set for these
			// three buttons.
			buSpeichern.Enabled = true;
			buVerwerfen.Enabled = false;
			buDrucken.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ucLizenzSuchPanel = new KundenModul.LizenzSuchPanel();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tpLizenzen = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fenvitoTextBox3 = new WindowsControlLibrary.FenvitoTextBox();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lbHP_Terminal = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.itbHP_Terminal = new WindowsControlLibrary.IntegerTextBox();
            this.zcbHP_Terminal = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lbZM_KapPlng = new WindowsControlLibrary.FenvitoLabel();
            this.lbHP_Produktion = new WindowsControlLibrary.FenvitoLabel();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.itbZM_KapPlng = new WindowsControlLibrary.IntegerTextBox();
            this.itbHP_Produktion = new WindowsControlLibrary.IntegerTextBox();
            this.zcbZM_KapPlng = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbHP_Produktion = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbZM_Ctrl = new WindowsControlLibrary.FenvitoLabel();
            this.lbZM_AlBh = new WindowsControlLibrary.FenvitoLabel();
            this.lbHP_RW = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.itbZM_AlBh = new WindowsControlLibrary.IntegerTextBox();
            this.itbHP_RW = new WindowsControlLibrary.IntegerTextBox();
            this.zcbZM_Ctrl = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbZM_AlBh = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbHP_RW = new WindowsControlLibrary.FenvitoCheckBox();
            this.itbZM_Ctrl = new WindowsControlLibrary.IntegerTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbZM_Personal = new WindowsControlLibrary.FenvitoLabel();
            this.lbZM_CRM = new WindowsControlLibrary.FenvitoLabel();
            this.lbHP_WaWi = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.itbZM_Personal = new WindowsControlLibrary.IntegerTextBox();
            this.itbZM_CRM = new WindowsControlLibrary.IntegerTextBox();
            this.itbHP_WaWi = new WindowsControlLibrary.IntegerTextBox();
            this.zcbZM_Personal = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbZM_CRM = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbWaWi = new WindowsControlLibrary.FenvitoCheckBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.kundenPicker = new KundenModul.KundenPicker();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoTextBox1 = new WindowsControlLibrary.FenvitoTextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoTextBox2 = new WindowsControlLibrary.FenvitoTextBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.tpArtikel = new System.Windows.Forms.TabPage();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.tabControl1.SuspendLayout();
            this.tpLizenzen.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tpArtikel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(800, 44);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Name = "buErweitern";
            // 
            // ucLizenzSuchPanel
            // 
            this.ucLizenzSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucLizenzSuchPanel.Extended = true;
            this.ucLizenzSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucLizenzSuchPanel.Location = new System.Drawing.Point(0, 49);
            this.ucLizenzSuchPanel.Name = "ucLizenzSuchPanel";
            this.ucLizenzSuchPanel.Size = new System.Drawing.Size(392, 514);
            this.ucLizenzSuchPanel.TabIndex = 46;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpLizenzen);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tpArtikel);
            this.tabControl1.Location = new System.Drawing.Point(395, 51);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(402, 510);
            this.tabControl1.TabIndex = 47;
            // 
            // tpLizenzen
            // 
            this.tpLizenzen.Controls.Add(this.groupBox1);
            this.tpLizenzen.Location = new System.Drawing.Point(4, 24);
            this.tpLizenzen.Name = "tpLizenzen";
            this.tpLizenzen.Size = new System.Drawing.Size(394, 482);
            this.tpLizenzen.TabIndex = 0;
            this.tpLizenzen.Text = "Lizenzen";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.fenvitoTextBox3);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.kundenPicker);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 482);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // fenvitoTextBox3
            // 
            this.fenvitoTextBox3.Location = new System.Drawing.Point(120, 440);
            this.fenvitoTextBox3.Name = "fenvitoTextBox3";
            this.fenvitoTextBox3.Protected = false;
            this.fenvitoTextBox3.Size = new System.Drawing.Size(48, 21);
            this.fenvitoTextBox3.TabForwardHandling = true;
            this.fenvitoTextBox3.TabIndex = 12;
            this.fenvitoTextBox3.Text = "1.2.03";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(24, 440);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 21);
            this.label17.TabIndex = 11;
            this.label17.Text = "Fenvito Version";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.lbHP_Terminal);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.itbHP_Terminal);
            this.groupBox5.Controls.Add(this.zcbHP_Terminal);
            this.groupBox5.Location = new System.Drawing.Point(8, 355);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(377, 56);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = " Hauptpaket Terminal";
            // 
            // lbHP_Terminal
            // 
            this.lbHP_Terminal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHP_Terminal.Location = new System.Drawing.Point(320, 24);
            this.lbHP_Terminal.Name = "lbHP_Terminal";
            this.lbHP_Terminal.Size = new System.Drawing.Size(40, 21);
            this.lbHP_Terminal.TabIndex = 13;
            this.lbHP_Terminal.Text = "0";
            this.lbHP_Terminal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(248, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 21);
            this.label10.TabIndex = 10;
            this.label10.Text = "Lizenz(en)";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // itbHP_Terminal
            // 
            this.itbHP_Terminal.BackColor = System.Drawing.SystemColors.Window;
            this.itbHP_Terminal.Enabled = false;
            this.itbHP_Terminal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbHP_Terminal.Format = null;
            this.itbHP_Terminal.Location = new System.Drawing.Point(200, 24);
            this.itbHP_Terminal.MaxValue = 9999;
            this.itbHP_Terminal.MinValue = 1;
            this.itbHP_Terminal.Name = "itbHP_Terminal";
            this.itbHP_Terminal.Protected = false;
            this.itbHP_Terminal.Size = new System.Drawing.Size(40, 21);
            this.itbHP_Terminal.TabForwardHandling = true;
            this.itbHP_Terminal.TabIndex = 7;
            this.itbHP_Terminal.Text = "1";
            this.itbHP_Terminal.Value = 1;
            // 
            // zcbHP_Terminal
            // 
            this.zcbHP_Terminal.Location = new System.Drawing.Point(16, 24);
            this.zcbHP_Terminal.Name = "zcbHP_Terminal";
            this.zcbHP_Terminal.Protected = false;
            this.zcbHP_Terminal.Size = new System.Drawing.Size(100, 21);
            this.zcbHP_Terminal.TabIndex = 3;
            this.zcbHP_Terminal.Text = "HP Terminal";
            this.zcbHP_Terminal.CheckedChanged += new System.EventHandler(this.zcbHP_Terminal_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.lbZM_KapPlng);
            this.groupBox4.Controls.Add(this.lbHP_Produktion);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.itbZM_KapPlng);
            this.groupBox4.Controls.Add(this.itbHP_Produktion);
            this.groupBox4.Controls.Add(this.zcbZM_KapPlng);
            this.groupBox4.Controls.Add(this.zcbHP_Produktion);
            this.groupBox4.Location = new System.Drawing.Point(8, 275);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(377, 80);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Hauptpaket Produktion";
            // 
            // lbZM_KapPlng
            // 
            this.lbZM_KapPlng.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbZM_KapPlng.Location = new System.Drawing.Point(320, 48);
            this.lbZM_KapPlng.Name = "lbZM_KapPlng";
            this.lbZM_KapPlng.Size = new System.Drawing.Size(40, 21);
            this.lbZM_KapPlng.TabIndex = 14;
            this.lbZM_KapPlng.Text = "0";
            this.lbZM_KapPlng.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHP_Produktion
            // 
            this.lbHP_Produktion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHP_Produktion.Location = new System.Drawing.Point(320, 24);
            this.lbHP_Produktion.Name = "lbHP_Produktion";
            this.lbHP_Produktion.Size = new System.Drawing.Size(40, 21);
            this.lbHP_Produktion.TabIndex = 13;
            this.lbHP_Produktion.Text = "0";
            this.lbHP_Produktion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(248, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 21);
            this.label9.TabIndex = 11;
            this.label9.Text = "Lizenz(en)";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(248, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 21);
            this.label8.TabIndex = 10;
            this.label8.Text = "Lizenz(en)";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // itbZM_KapPlng
            // 
            this.itbZM_KapPlng.BackColor = System.Drawing.SystemColors.Window;
            this.itbZM_KapPlng.Enabled = false;
            this.itbZM_KapPlng.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbZM_KapPlng.Format = null;
            this.itbZM_KapPlng.Location = new System.Drawing.Point(200, 48);
            this.itbZM_KapPlng.MaxValue = 9999;
            this.itbZM_KapPlng.MinValue = 1;
            this.itbZM_KapPlng.Name = "itbZM_KapPlng";
            this.itbZM_KapPlng.Protected = false;
            this.itbZM_KapPlng.Size = new System.Drawing.Size(40, 21);
            this.itbZM_KapPlng.TabForwardHandling = true;
            this.itbZM_KapPlng.TabIndex = 8;
            this.itbZM_KapPlng.Text = "1";
            this.itbZM_KapPlng.Value = 1;
            // 
            // itbHP_Produktion
            // 
            this.itbHP_Produktion.BackColor = System.Drawing.SystemColors.Window;
            this.itbHP_Produktion.Enabled = false;
            this.itbHP_Produktion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbHP_Produktion.Format = null;
            this.itbHP_Produktion.Location = new System.Drawing.Point(200, 24);
            this.itbHP_Produktion.MaxValue = 9999;
            this.itbHP_Produktion.MinValue = 1;
            this.itbHP_Produktion.Name = "itbHP_Produktion";
            this.itbHP_Produktion.Protected = false;
            this.itbHP_Produktion.Size = new System.Drawing.Size(40, 21);
            this.itbHP_Produktion.TabForwardHandling = true;
            this.itbHP_Produktion.TabIndex = 7;
            this.itbHP_Produktion.Text = "1";
            this.itbHP_Produktion.Value = 1;
            // 
            // zcbZM_KapPlng
            // 
            this.zcbZM_KapPlng.Enabled = false;
            this.zcbZM_KapPlng.Location = new System.Drawing.Point(32, 48);
            this.zcbZM_KapPlng.Name = "zcbZM_KapPlng";
            this.zcbZM_KapPlng.Protected = false;
            this.zcbZM_KapPlng.Size = new System.Drawing.Size(147, 21);
            this.zcbZM_KapPlng.TabIndex = 4;
            this.zcbZM_KapPlng.Text = "ZM Kapazitätsplanung";
            this.zcbZM_KapPlng.CheckedChanged += new System.EventHandler(this.zcbZM_KapPlng_CheckedChanged);
            // 
            // zcbHP_Produktion
            // 
            this.zcbHP_Produktion.Location = new System.Drawing.Point(16, 24);
            this.zcbHP_Produktion.Name = "zcbHP_Produktion";
            this.zcbHP_Produktion.Protected = false;
            this.zcbHP_Produktion.Size = new System.Drawing.Size(110, 21);
            this.zcbHP_Produktion.TabIndex = 3;
            this.zcbHP_Produktion.Text = "HP Produktion";
            this.zcbHP_Produktion.CheckedChanged += new System.EventHandler(this.zcbHP_Produktion_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lbZM_Ctrl);
            this.groupBox3.Controls.Add(this.lbZM_AlBh);
            this.groupBox3.Controls.Add(this.lbHP_RW);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.itbZM_AlBh);
            this.groupBox3.Controls.Add(this.itbHP_RW);
            this.groupBox3.Controls.Add(this.zcbZM_Ctrl);
            this.groupBox3.Controls.Add(this.zcbZM_AlBh);
            this.groupBox3.Controls.Add(this.zcbHP_RW);
            this.groupBox3.Controls.Add(this.itbZM_Ctrl);
            this.groupBox3.Location = new System.Drawing.Point(8, 171);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(377, 104);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Hauptpaket Rechnungswesen";
            // 
            // lbZM_Ctrl
            // 
            this.lbZM_Ctrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbZM_Ctrl.Location = new System.Drawing.Point(320, 72);
            this.lbZM_Ctrl.Name = "lbZM_Ctrl";
            this.lbZM_Ctrl.Size = new System.Drawing.Size(40, 21);
            this.lbZM_Ctrl.TabIndex = 15;
            this.lbZM_Ctrl.Text = "0";
            this.lbZM_Ctrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbZM_AlBh
            // 
            this.lbZM_AlBh.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbZM_AlBh.Location = new System.Drawing.Point(320, 48);
            this.lbZM_AlBh.Name = "lbZM_AlBh";
            this.lbZM_AlBh.Size = new System.Drawing.Size(40, 21);
            this.lbZM_AlBh.TabIndex = 14;
            this.lbZM_AlBh.Text = "0";
            this.lbZM_AlBh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHP_RW
            // 
            this.lbHP_RW.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHP_RW.Location = new System.Drawing.Point(320, 24);
            this.lbHP_RW.Name = "lbHP_RW";
            this.lbHP_RW.Size = new System.Drawing.Size(40, 21);
            this.lbHP_RW.TabIndex = 13;
            this.lbHP_RW.Text = "0";
            this.lbHP_RW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(248, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 21);
            this.label7.TabIndex = 12;
            this.label7.Text = "Lizenz(en)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(248, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 21);
            this.label6.TabIndex = 11;
            this.label6.Text = "Lizenz(en)";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(248, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "Lizenz(en)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // itbZM_AlBh
            // 
            this.itbZM_AlBh.BackColor = System.Drawing.SystemColors.Window;
            this.itbZM_AlBh.Enabled = false;
            this.itbZM_AlBh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbZM_AlBh.Format = null;
            this.itbZM_AlBh.Location = new System.Drawing.Point(200, 48);
            this.itbZM_AlBh.MaxValue = 9999;
            this.itbZM_AlBh.MinValue = 1;
            this.itbZM_AlBh.Name = "itbZM_AlBh";
            this.itbZM_AlBh.Protected = false;
            this.itbZM_AlBh.Size = new System.Drawing.Size(40, 21);
            this.itbZM_AlBh.TabForwardHandling = true;
            this.itbZM_AlBh.TabIndex = 8;
            this.itbZM_AlBh.Text = "1";
            this.itbZM_AlBh.Value = 1;
            // 
            // itbHP_RW
            // 
            this.itbHP_RW.BackColor = System.Drawing.SystemColors.Window;
            this.itbHP_RW.Enabled = false;
            this.itbHP_RW.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbHP_RW.Format = null;
            this.itbHP_RW.Location = new System.Drawing.Point(200, 24);
            this.itbHP_RW.MaxValue = 9999;
            this.itbHP_RW.MinValue = 1;
            this.itbHP_RW.Name = "itbHP_RW";
            this.itbHP_RW.Protected = false;
            this.itbHP_RW.Size = new System.Drawing.Size(40, 21);
            this.itbHP_RW.TabForwardHandling = true;
            this.itbHP_RW.TabIndex = 7;
            this.itbHP_RW.Text = "1";
            this.itbHP_RW.Value = 1;
            // 
            // zcbZM_Ctrl
            // 
            this.zcbZM_Ctrl.Enabled = false;
            this.zcbZM_Ctrl.Location = new System.Drawing.Point(32, 72);
            this.zcbZM_Ctrl.Name = "zcbZM_Ctrl";
            this.zcbZM_Ctrl.Protected = false;
            this.zcbZM_Ctrl.Size = new System.Drawing.Size(112, 21);
            this.zcbZM_Ctrl.TabIndex = 5;
            this.zcbZM_Ctrl.Text = "ZM Controlling";
            this.zcbZM_Ctrl.CheckedChanged += new System.EventHandler(this.zcbZM_Ctrl_CheckedChanged);
            // 
            // zcbZM_AlBh
            // 
            this.zcbZM_AlBh.Enabled = false;
            this.zcbZM_AlBh.Location = new System.Drawing.Point(32, 48);
            this.zcbZM_AlBh.Name = "zcbZM_AlBh";
            this.zcbZM_AlBh.Protected = false;
            this.zcbZM_AlBh.Size = new System.Drawing.Size(160, 21);
            this.zcbZM_AlBh.TabIndex = 4;
            this.zcbZM_AlBh.Text = "ZM Anlagenbuchhaltung";
            this.zcbZM_AlBh.CheckedChanged += new System.EventHandler(this.zcbZM_AlBh_CheckedChanged);
            // 
            // zcbHP_RW
            // 
            this.zcbHP_RW.Location = new System.Drawing.Point(16, 24);
            this.zcbHP_RW.Name = "zcbHP_RW";
            this.zcbHP_RW.Protected = false;
            this.zcbHP_RW.Size = new System.Drawing.Size(152, 21);
            this.zcbHP_RW.TabIndex = 3;
            this.zcbHP_RW.Text = "HP Rechnungswesen";
            this.zcbHP_RW.CheckedChanged += new System.EventHandler(this.zcbHP_RW_CheckedChanged);
            // 
            // itbZM_Ctrl
            // 
            this.itbZM_Ctrl.BackColor = System.Drawing.SystemColors.Window;
            this.itbZM_Ctrl.Enabled = false;
            this.itbZM_Ctrl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbZM_Ctrl.Format = null;
            this.itbZM_Ctrl.Location = new System.Drawing.Point(200, 72);
            this.itbZM_Ctrl.MaxValue = 9999;
            this.itbZM_Ctrl.MinValue = 1;
            this.itbZM_Ctrl.Name = "itbZM_Ctrl";
            this.itbZM_Ctrl.Protected = false;
            this.itbZM_Ctrl.Size = new System.Drawing.Size(40, 21);
            this.itbZM_Ctrl.TabForwardHandling = true;
            this.itbZM_Ctrl.TabIndex = 9;
            this.itbZM_Ctrl.Text = "1";
            this.itbZM_Ctrl.Value = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lbZM_Personal);
            this.groupBox2.Controls.Add(this.lbZM_CRM);
            this.groupBox2.Controls.Add(this.lbHP_WaWi);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.itbZM_Personal);
            this.groupBox2.Controls.Add(this.itbZM_CRM);
            this.groupBox2.Controls.Add(this.itbHP_WaWi);
            this.groupBox2.Controls.Add(this.zcbZM_Personal);
            this.groupBox2.Controls.Add(this.zcbZM_CRM);
            this.groupBox2.Controls.Add(this.zcbWaWi);
            this.groupBox2.Location = new System.Drawing.Point(8, 67);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(377, 104);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Hauptpaket Warenwirtschaft";
            // 
            // lbZM_Personal
            // 
            this.lbZM_Personal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbZM_Personal.Location = new System.Drawing.Point(320, 72);
            this.lbZM_Personal.Name = "lbZM_Personal";
            this.lbZM_Personal.Size = new System.Drawing.Size(40, 21);
            this.lbZM_Personal.TabIndex = 14;
            this.lbZM_Personal.Text = "0";
            this.lbZM_Personal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbZM_CRM
            // 
            this.lbZM_CRM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbZM_CRM.Location = new System.Drawing.Point(320, 48);
            this.lbZM_CRM.Name = "lbZM_CRM";
            this.lbZM_CRM.Size = new System.Drawing.Size(40, 21);
            this.lbZM_CRM.TabIndex = 13;
            this.lbZM_CRM.Text = "0";
            this.lbZM_CRM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHP_WaWi
            // 
            this.lbHP_WaWi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHP_WaWi.Location = new System.Drawing.Point(320, 24);
            this.lbHP_WaWi.Name = "lbHP_WaWi";
            this.lbHP_WaWi.Size = new System.Drawing.Size(40, 21);
            this.lbHP_WaWi.TabIndex = 12;
            this.lbHP_WaWi.Text = "0";
            this.lbHP_WaWi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(248, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 21);
            this.label4.TabIndex = 11;
            this.label4.Text = "Lizenz(en)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(248, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 21);
            this.label3.TabIndex = 10;
            this.label3.Text = "Lizenz(en)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(248, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 21);
            this.label2.TabIndex = 9;
            this.label2.Text = "Lizenz(en)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // itbZM_Personal
            // 
            this.itbZM_Personal.BackColor = System.Drawing.SystemColors.Window;
            this.itbZM_Personal.Enabled = false;
            this.itbZM_Personal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbZM_Personal.Format = null;
            this.itbZM_Personal.Location = new System.Drawing.Point(200, 72);
            this.itbZM_Personal.MaxValue = 9999;
            this.itbZM_Personal.MinValue = 1;
            this.itbZM_Personal.Name = "itbZM_Personal";
            this.itbZM_Personal.Protected = false;
            this.itbZM_Personal.Size = new System.Drawing.Size(40, 21);
            this.itbZM_Personal.TabForwardHandling = true;
            this.itbZM_Personal.TabIndex = 8;
            this.itbZM_Personal.Text = "1";
            this.itbZM_Personal.Value = 1;
            // 
            // itbZM_CRM
            // 
            this.itbZM_CRM.BackColor = System.Drawing.SystemColors.Window;
            this.itbZM_CRM.Enabled = false;
            this.itbZM_CRM.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbZM_CRM.Format = null;
            this.itbZM_CRM.Location = new System.Drawing.Point(200, 48);
            this.itbZM_CRM.MaxValue = 9999;
            this.itbZM_CRM.MinValue = 1;
            this.itbZM_CRM.Name = "itbZM_CRM";
            this.itbZM_CRM.Protected = false;
            this.itbZM_CRM.Size = new System.Drawing.Size(40, 21);
            this.itbZM_CRM.TabForwardHandling = true;
            this.itbZM_CRM.TabIndex = 7;
            this.itbZM_CRM.Text = "1";
            this.itbZM_CRM.Value = 1;
            // 
            // itbHP_WaWi
            // 
            this.itbHP_WaWi.BackColor = System.Drawing.SystemColors.Window;
            this.itbHP_WaWi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbHP_WaWi.Format = null;
            this.itbHP_WaWi.Location = new System.Drawing.Point(200, 24);
            this.itbHP_WaWi.MaxValue = 9999;
            this.itbHP_WaWi.MinValue = 1;
            this.itbHP_WaWi.Name = "itbHP_WaWi";
            this.itbHP_WaWi.Protected = false;
            this.itbHP_WaWi.Size = new System.Drawing.Size(40, 21);
            this.itbHP_WaWi.TabForwardHandling = true;
            this.itbHP_WaWi.TabIndex = 6;
            this.itbHP_WaWi.Text = "1";
            this.itbHP_WaWi.Value = 1;
            this.itbHP_WaWi.Validating += new System.ComponentModel.CancelEventHandler(this.itbHP_WaWi_Validating);
            // 
            // zcbZM_Personal
            // 
            this.zcbZM_Personal.Location = new System.Drawing.Point(32, 72);
            this.zcbZM_Personal.Name = "zcbZM_Personal";
            this.zcbZM_Personal.Protected = false;
            this.zcbZM_Personal.Size = new System.Drawing.Size(136, 21);
            this.zcbZM_Personal.TabIndex = 5;
            this.zcbZM_Personal.Text = "ZM Personalwesen";
            this.zcbZM_Personal.CheckedChanged += new System.EventHandler(this.zcbZM_Personal_CheckedChanged);
            // 
            // zcbZM_CRM
            // 
            this.zcbZM_CRM.Location = new System.Drawing.Point(32, 48);
            this.zcbZM_CRM.Name = "zcbZM_CRM";
            this.zcbZM_CRM.Protected = false;
            this.zcbZM_CRM.Size = new System.Drawing.Size(80, 21);
            this.zcbZM_CRM.TabIndex = 4;
            this.zcbZM_CRM.Text = "ZM CRM";
            this.zcbZM_CRM.CheckedChanged += new System.EventHandler(this.zcbZM_CRM_CheckedChanged);
            // 
            // zcbWaWi
            // 
            this.zcbWaWi.Checked = true;
            this.zcbWaWi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zcbWaWi.Location = new System.Drawing.Point(16, 24);
            this.zcbWaWi.Name = "zcbWaWi";
            this.zcbWaWi.Protected = true;
            this.zcbWaWi.Size = new System.Drawing.Size(136, 21);
            this.zcbWaWi.TabIndex = 3;
            this.zcbWaWi.TabStop = false;
            this.zcbWaWi.Text = "HP Warenwirtschaft";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Kunde";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // kundenPicker
            // 
            this.kundenPicker.AllowEmpty = true;
            this.kundenPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kundenPicker.BezeichnungVisible = true;
            this.kundenPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.kundenPicker.KundenNummer = "";
            this.kundenPicker.KundeValidieren = true;
            this.kundenPicker.Location = new System.Drawing.Point(56, 25);
            this.kundenPicker.Name = "kundenPicker";
            this.kundenPicker.Protected = false;
            this.kundenPicker.Size = new System.Drawing.Size(328, 21);
            this.kundenPicker.TabIndex = 0;
            this.kundenPicker.ContentChanged += new System.EventHandler(this.kundenPicker_ContentChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.fenvitoTextBox1);
            this.tabPage2.Controls.Add(this.listView1);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(394, 439);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Historie";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.Location = new System.Drawing.Point(8, 272);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 21);
            this.label11.TabIndex = 2;
            this.label11.Text = "Beschreibung";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoTextBox1
            // 
            this.fenvitoTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoTextBox1.Location = new System.Drawing.Point(8, 296);
            this.fenvitoTextBox1.Multiline = true;
            this.fenvitoTextBox1.Name = "fenvitoTextBox1";
            this.fenvitoTextBox1.Protected = false;
            this.fenvitoTextBox1.Size = new System.Drawing.Size(377, 136);
            this.fenvitoTextBox1.TabForwardHandling = true;
            this.fenvitoTextBox1.TabIndex = 1;
            this.fenvitoTextBox1.Text = "fenvitoTextBox1";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.chDatum,
                                                                                        this.chStatus});
            this.listView1.GridLines = true;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                                      new System.Windows.Forms.ListViewItem(new string[] {
                                                                                                                                             "22.12.2004",
                                                                                                                                             "Lala"}, -1)});
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(377, 256);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 70;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 277;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(394, 482);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label13);
            this.groupBox6.Controls.Add(this.fenvitoTextBox2);
            this.groupBox6.Controls.Add(this.label12);
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(384, 344);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "groupBox6";
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label13.Location = new System.Drawing.Point(80, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(296, 21);
            this.label13.TabIndex = 2;
            this.label13.Text = "<Picker>";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fenvitoTextBox2
            // 
            this.fenvitoTextBox2.BackColor = System.Drawing.Color.Beige;
            this.fenvitoTextBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoTextBox2.Location = new System.Drawing.Point(8, 48);
            this.fenvitoTextBox2.Multiline = true;
            this.fenvitoTextBox2.Name = "fenvitoTextBox2";
            this.fenvitoTextBox2.Protected = true;
            this.fenvitoTextBox2.ReadOnly = true;
            this.fenvitoTextBox2.Size = new System.Drawing.Size(368, 288);
            this.fenvitoTextBox2.TabForwardHandling = true;
            this.fenvitoTextBox2.TabIndex = 1;
            this.fenvitoTextBox2.TabStop = false;
            this.fenvitoTextBox2.Text = "Historie";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(64, 16);
            this.label12.TabIndex = 0;
            this.label12.Text = "Endkunde";
            // 
            // tpArtikel
            // 
            this.tpArtikel.Controls.Add(this.label16);
            this.tpArtikel.Controls.Add(this.label15);
            this.tpArtikel.Controls.Add(this.label14);
            this.tpArtikel.Location = new System.Drawing.Point(4, 24);
            this.tpArtikel.Name = "tpArtikel";
            this.tpArtikel.Size = new System.Drawing.Size(394, 482);
            this.tpArtikel.TabIndex = 3;
            this.tpArtikel.Text = "Artikelnummern";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 64);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(146, 23);
            this.label16.TabIndex = 2;
            this.label16.Text = "Lizenz / Artikel-Nr";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(16, 40);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(146, 23);
            this.label15.TabIndex = 1;
            this.label15.Text = "Lizenz / Artikel-Nr";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(16, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(146, 23);
            this.label14.TabIndex = 0;
            this.label14.Text = "Lizenz / Artikel-Nr";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Lizenzverwaltung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(800, 563);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ucLizenzSuchPanel);
            this.Name = "Lizenzverwaltung";
            this.Text = "Lizenzverwaltung";
            this.Controls.SetChildIndex(this.ucLizenzSuchPanel, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl1.ResumeLayout(false);
            this.tpLizenzen.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tpArtikel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		protected override void UpdateButtons()
		{
			PrepareButtons(false);
		}

		/// <summary>
		/// Nothing is loaded, so the fields keep their designer values.
		/// </summary>
		protected override void MaskenLaden()
		{
		}

		/// <summary>
		/// Runs the licence checks so their error markers appear on the fields when saving.
		/// </summary>
		protected override bool Speichern()
		{
			CheckLizenzen();
			return true;
		}

		/// <summary>
		/// Picking a customer changes nothing else on the form.
		/// </summary>
		private void kundenPicker_ContentChanged(object sender, System.EventArgs e)
		{
		}

		protected override void Neu()
		{
		}

		protected override void Bearbeiten()
		{
		}

		protected override void Kopieren()
		{
		}

		protected override void Verwerfen()
		{
		}

		protected override void Löschen()
		{
		}

		/// <summary>
		/// Checks that no add-on or dependent package has more licences than the package above it.
		/// It returns false at the first breach, so later checks are not run and their error
		/// markers stay as they were. Example: WaWi 5 and Terminal 6 marks only the Terminal field.
		/// </summary>
		private bool CheckLizenzen()
		{
			// Values are read whether or not the matching box is ticked; a field that was never
			// enabled still holds its designer value of 1.
			int hpWaWi = itbHP_WaWi.Value;
			int zmPersonal = itbZM_Personal.Value;
			int zmCRM = itbZM_CRM.Value;
			int hpRW = itbHP_RW.Value;
			int zmAlBh = itbZM_AlBh.Value;
			int zmCrtl = itbZM_Ctrl.Value;
			int hpProd = itbHP_Produktion.Value;
			int zmKapPlng = itbZM_KapPlng.Value;
			int hpTerm = itbHP_Terminal.Value;

			// The first message is for counts capped by WaWi, the second for add-ons capped by
			// their main package. Personnel and CRM get the second even though WaWi is their cap.
			string tooBigWaWi = "Mehr Lizenzen als im WaWi-Hauptpaket.";
			string tooBigHP = "Mehr Lizenzen als im Hauptpaket.";

			// Terminal is capped by the WaWi main package.
			if (hpTerm > hpWaWi)
			{
				this.errorProvider1.SetError(this.itbHP_Terminal, tooBigWaWi);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbHP_Terminal, Sprachtools.Translate(""));
			}

			// Each add-on is checked before its own main package, so an add-on breach is reported
			// even when the main package is also too large.
			if (zmKapPlng > hpProd)
			{
				// Example: Production 2 and Capacity Planning 3 marks Capacity Planning and stops,
				// leaving the Production marker as it was.
				this.errorProvider1.SetError(this.itbZM_KapPlng, tooBigHP);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbZM_KapPlng, Sprachtools.Translate(""));
			}

			// Production is capped by WaWi, so Capacity Planning is in effect capped by WaWi too.
			// Example: WaWi 3, Production 3, Capacity Planning 4 fails here at the first step.
			if (hpProd > hpWaWi)
			{
				this.errorProvider1.SetError(this.itbHP_Produktion, tooBigWaWi);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbHP_Produktion, Sprachtools.Translate(""));
			}

			// Controlling and asset accounting are both add-ons of Accounting and may not exceed
			// its count.
			if (zmCrtl > hpRW)
			{
				// Example: Accounting 4 and Controlling 5 marks Controlling; asset accounting and
				// Accounting itself are not checked on this save.
				this.errorProvider1.SetError(this.itbZM_Ctrl, tooBigHP);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbZM_Ctrl, Sprachtools.Translate(""));
			}

			// These are set after UpdateButtons so that these states are the ones that remain when
			// the form opens.
			if (zmAlBh > hpRW)
			{
				// Only counts above the main package fail: Accounting 2 and asset accounting 2
				// pass.
				this.errorProvider1.SetError(this.itbZM_AlBh, tooBigHP);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbZM_AlBh, Sprachtools.Translate(""));
			}

			// Accounting in turn may not exceed WaWi.
			if (hpRW > hpWaWi)
			{
				// Reached only when both Accounting add-ons fit. Example: WaWi 3 and Accounting 4
				// marks Accounting here.
				this.errorProvider1.SetError(this.itbHP_RW, tooBigWaWi);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbHP_RW, Sprachtools.Translate(""));
			}

			// Personnel and CRM sit in the WaWi group, so WaWi is their main package.
			if (zmPersonal > hpWaWi)
			{
				this.errorProvider1.SetError(this.itbZM_Personal, tooBigHP);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbZM_Personal, Sprachtools.Translate(""));
			}

			// CRM is checked last, so its marker is set only when every other count fits.
			if (zmCRM > hpWaWi)
			{
				this.errorProvider1.SetError(this.itbZM_CRM, tooBigHP);
				return false;
			}
			else
			{
				this.errorProvider1.SetError(this.itbZM_CRM, Sprachtools.Translate(""));
			}

			// All nine counts are within their caps.
			return true;
		}


		/// <summary>
		/// Ticking or unticking the main package enables or disables its add-on boxes. An add-on's
		/// count field is enabled only when both the main package and the add-on are ticked.
		/// Unticking the main package leaves the add-on's Checked state unchanged, so ticking it
		/// again restores the earlier field states.
		/// </summary>
		private void zcbHP_RW_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isChecked = zcbHP_RW.Checked;
			this.itbHP_RW.Enabled = isChecked;
			this.zcbZM_AlBh.Enabled = isChecked;
			// Example: add-on ticked and main unticked leaves both the add-on box and its field
			// disabled; ticking the main again enables both.
			this.itbZM_AlBh.Enabled = zcbZM_AlBh.Checked && isChecked;
			this.zcbZM_Ctrl.Enabled = isChecked;
			this.itbZM_Ctrl.Enabled = zcbZM_Ctrl.Checked && isChecked;
		}

		/// <summary>
		/// The add-on box is disabled while its main package is unticked, so this handler only
		/// changes the field while the main package is ticked.
		/// </summary>
		private void zcbZM_AlBh_CheckedChanged(object sender, System.EventArgs e)
		{
			this.itbZM_AlBh.Enabled = zcbZM_AlBh.Checked;
		}

		private void zcbZM_Ctrl_CheckedChanged(object sender, System.EventArgs e)
		{
			this.itbZM_Ctrl.Enabled = zcbZM_Ctrl.Checked;
		}

		private void zcbZM_CRM_CheckedChanged(object sender, System.EventArgs e)
		{
			// The WaWi box is ticked and protected from the start and has no handler, so the CRM
			// and Personnel fields follow only their own boxes.
			bool isChecked = zcbZM_CRM.Checked;
			this.itbZM_CRM.Enabled = isChecked;
		}

		private void zcbZM_Personal_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isChecked = zcbZM_Personal.Checked;
			this.itbZM_Personal.Enabled = isChecked;
		}


		/// <summary>
		/// This follows the same rule as the Accounting group: the Capacity Planning field needs
		/// both boxes ticked.
		/// </summary>
		private void zcbHP_Produktion_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isChecked = zcbHP_Produktion.Checked;
			this.itbHP_Produktion.Enabled = isChecked;
			this.zcbZM_KapPlng.Enabled = isChecked;
			this.itbZM_KapPlng.Enabled = zcbZM_KapPlng.Checked && isChecked;
		}

		private void zcbZM_KapPlng_CheckedChanged(object sender, System.EventArgs e)
		{
			this.itbZM_KapPlng.Enabled = zcbZM_KapPlng.Checked;
		}

		private void zcbHP_Terminal_CheckedChanged(object sender, System.EventArgs e)
		{
			// Terminal has no add-ons, so only its own field follows the box.
			this.itbHP_Terminal.Enabled = zcbHP_Terminal.Checked;
		}

		/// <summary>
		/// This sets or replaces the error marker on the WaWi field when it loses focus. The event
		/// is not cancelled, so focus can always leave the field.
		/// </summary>
		private void itbHP_WaWi_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only this exact value gets the message; any other, e.g. 124, takes the else branch.
			if (this.itbHP_WaWi.Value == 123)
			{
				errorProvider1.SetError(this.itbHP_WaWi, Sprachtools.Translate("Wert zu groß"));
			}
			else
			{
				errorProvider1.SetError(this.itbHP_WaWi, Sprachtools.Translate(""));
			}
				
		}


		protected override IDatensatz Datensatz
		{
			get
			{
				// No record stands behind this form, so this is always null.
				return null;
			}
		}
	}
}
