/*
 * Dialog for creating or editing a single trip leg (ReiseFahrt) of a Reise. One constructor starts
 * with blank departure and arrival addresses; the other loads an existing leg by ID and fills the
 * controls. Both call Init first, so the controls and usage choices exist before values are
 * assigned. When the dialog closes with a result other than Cancel, the Closing handler validates
 * the input and writes the controls back into the addresses and the leg object. The caller then
 * reads the result through ErstellteFahrt, and no save call is made in this class.
 */
namespace Logistik.Reisen
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using Fenvito.Globalization;
	using Logistik.Tools;

	public class NeueFahrtBearbeitenDlg : WindowsControlLibrary.FenvitoDialog
	{
		#region UI-Member

		private AnschriftsFeld ucAnschriftVon;
		private AnschriftsFeld ucAnschriftNach;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.DecimalTextBox tbEntfernung;
		private WindowsControlLibrary.FenvitoTextBox tbRoute;
		private WindowsControlLibrary.FenvitoComboBox cobNutzung;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoTimePicker pickFahrtzeit;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label2;

		#endregion

		#region private Member

		private Reise reise;
		private ReiseFahrt rf;
		private bool isedit;

		#endregion


		#region UI-Code
		/// <summary>
		/// Docks the departure, trip data and arrival group boxes to the top; the distance box's
		/// maximum has scale bits 65536, giving one decimal place to 999999990, so it accepts 0 to
		/// 99999999.0.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucAnschriftVon = new WindowsControlLibrary.AnschriftsFeld();
			this.ucAnschriftNach = new WindowsControlLibrary.AnschriftsFeld();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.pickFahrtzeit = new WindowsControlLibrary.FenvitoTimePicker();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.cobNutzung = new WindowsControlLibrary.FenvitoComboBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbRoute = new WindowsControlLibrary.FenvitoTextBox();
			this.tbEntfernung = new WindowsControlLibrary.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucAnschriftVon
			// 
			this.ucAnschriftVon.Anschrift = null;
			this.ucAnschriftVon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAnschriftVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnschriftVon.Location = new System.Drawing.Point(3, 17);
			this.ucAnschriftVon.Name = "ucAnschriftVon";
			this.ucAnschriftVon.Protected = false;
			this.ucAnschriftVon.Size = new System.Drawing.Size(692, 92);
			this.ucAnschriftVon.TabIndex = 1;
			this.ucAnschriftVon.User = null;
			// 
			// ucAnschriftNach
			// 
			this.ucAnschriftNach.Anschrift = null;
			this.ucAnschriftNach.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAnschriftNach.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnschriftNach.Location = new System.Drawing.Point(3, 17);
			this.ucAnschriftNach.Name = "ucAnschriftNach";
			this.ucAnschriftNach.Protected = false;
			this.ucAnschriftNach.Size = new System.Drawing.Size(692, 92);
			this.ucAnschriftNach.TabIndex = 7;
			this.ucAnschriftNach.User = null;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucAnschriftVon);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(698, 112);
			this.groupBox1.TabIndex = 1003;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Abfahrt";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.pickFahrtzeit);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.tbBemerkungen);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.cobNutzung);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.tbRoute);
			this.groupBox2.Controls.Add(this.tbEntfernung);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(698, 120);
			this.groupBox2.TabIndex = 1004;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Fahrtdaten";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Fahrtzeit";
			// 
			// pickFahrtzeit
			// 
			this.pickFahrtzeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.pickFahrtzeit.Location = new System.Drawing.Point(88, 88);
			this.pickFahrtzeit.MinuteStepping = 10;
			this.pickFahrtzeit.Name = "pickFahrtzeit";
			this.pickFahrtzeit.Size = new System.Drawing.Size(58, 21);
			this.pickFahrtzeit.TabIndex = 4;
			this.pickFahrtzeit.Text = "00:00";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(216, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Bemerkungen";
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.Location = new System.Drawing.Point(304, 56);
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.Size = new System.Drawing.Size(384, 21);
			this.tbBemerkungen.TabIndex = 6;
			this.tbBemerkungen.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Nutzung";
			// 
			// cobNutzung
			// 
			this.cobNutzung.Location = new System.Drawing.Point(88, 56);
			this.cobNutzung.Name = "cobNutzung";
			this.cobNutzung.Size = new System.Drawing.Size(120, 23);
			this.cobNutzung.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Route";
			// 
			// tbRoute
			// 
			this.tbRoute.Location = new System.Drawing.Point(304, 24);
			this.tbRoute.Name = "tbRoute";
			this.tbRoute.Size = new System.Drawing.Size(384, 21);
			this.tbRoute.TabIndex = 5;
			this.tbRoute.Text = "";
			// 
			// tbEntfernung
			// 
			this.tbEntfernung.Location = new System.Drawing.Point(88, 24);
			this.tbEntfernung.MaxValue = new decimal(new int[] {
																   999999990,
																   0,
																   0,
																   65536});
			this.tbEntfernung.MinValue = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.tbEntfernung.Name = "tbEntfernung";
			this.tbEntfernung.TabIndex = 2;
			this.tbEntfernung.Value = new decimal(new int[] {
																0,
																0,
																0,
																0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Entfernung";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ucAnschriftNach);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(698, 112);
			this.groupBox3.TabIndex = 1005;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Ankunft";
			// 
			// NeueFahrtBearbeitenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(698, 383);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "NeueFahrtBearbeitenDlg";
			this.Text = "Neue Fahrt erstellen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NeueFahrtBearbeitenDlg_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// New-trip mode: rf stays null until a valid close creates it, so ErstellteFahrt returns
		/// null after Cancel.
		/// </summary>
		public NeueFahrtBearbeitenDlg(Reise rei)
		{
			Init();

			reise = rei;
			isedit = false;

			ucAnschriftVon.Anschrift = new Anschrift(User.Current,false);
			ucAnschriftNach.Anschrift = new Anschrift(User.Current,false);
		}

		/// <summary>
		/// Edit mode loads the leg by ID and shows its addresses, usage index, time, distance,
		/// remarks and route; the Closing handler then updates this same rf instead of creating a
		/// new one.
		/// </summary>
		public NeueFahrtBearbeitenDlg(Reise rei, int ReiseFahrtID)
		{
			Init();
			this.Text = Sprachtools.Translate("Fahrt Bearbeiten");

			reise = rei;
			isedit = true;

			rf = new ReiseFahrt(reise, ReiseFahrtID);
			ucAnschriftVon.Anschrift = rf.AnschriftVon;
			ucAnschriftNach.Anschrift = rf.AnschriftNach;

			cobNutzung.SelectedIndex    = rf.Nutzungsid;
			pickFahrtzeit.DateTime       = rf.Fahrtzeit.Date;
			tbEntfernung.Value          = rf.Entfernung;
			tbBemerkungen.Text          = rf.Bemerkungen;
			tbRoute.Text                = rf.Route;
		}

		#endregion

		#region private Funktionen

		/// <summary>
		/// Fills the usage list from NutzungsArt and selects entry 0, which the Closing handler
		/// treats as no usage chosen, so the user must pick another entry.
		/// </summary>
		private void Init()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			cobNutzung.Items.AddRange(NutzungsArt.GetValues());
			cobNutzung.SelectedIndex = 0;

			ucAnschriftVon.User = User.Current;
			ucAnschriftNach.User = User.Current;
		}

		#endregion

		#region public Propeties

		public ReiseFahrt ErstellteFahrt
		{
			get
			{
				return rf;
			}
		}

		#endregion

		#region Ereignisbehandlung

		/// <summary>
		/// Only closes other than Cancel are checked; setting e.Cancel keeps the dialog open with
		/// its input so the user can correct it.
		/// </summary>
		private void NeueFahrtBearbeitenDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.Cancel)return; 

			// A distance of 0, the box's default, counts as missing.
			if(this.tbEntfernung.Value == 0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Entfernung angeben."));
				e.Cancel = true;
				return;
			}

			if(this.cobNutzung.SelectedIndex == 0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Nutzung angeben."));
				e.Cancel = true;
				return;
			}

			// Ort and PLZ of both addresses are required; the other address fields may stay empty.
			if(ucAnschriftVon.tbOrt.Text == "" || ucAnschriftVon.tbPLZ.Text == "" || ucAnschriftNach.tbOrt.Text == "" || ucAnschriftNach.tbPLZ.Text == "")
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Ort und PLZ dürfen nicht leer sein."));
				e.Cancel = true;
				return;
			}

			// Copies the edited text from the address controls into their Anschrift objects before
			// they are passed to Übernehmen.
			ucAnschriftVon.Anschrift.Ort            = this.ucAnschriftVon.tbOrt.Text;
			ucAnschriftVon.Anschrift.Land           = this.ucAnschriftVon.cobLand.Text;
			ucAnschriftVon.Anschrift.Plz            = this.ucAnschriftVon.tbPLZ.Text;
			ucAnschriftVon.Anschrift.Straße         = this.ucAnschriftVon.tbStraße.Text;
			ucAnschriftVon.Anschrift.Postfach       = this.ucAnschriftVon.tbPostfach.Text;
			ucAnschriftVon.Anschrift.Bundesland     = this.ucAnschriftVon.cobBundesland.Text;
			ucAnschriftVon.Anschrift.Ländercode     = ucAnschriftVon.Anschrift.Ländercode;

			ucAnschriftNach.Anschrift.Ort            = this.ucAnschriftNach.tbOrt.Text;
			ucAnschriftNach.Anschrift.Land           = this.ucAnschriftNach.cobLand.Text;
			ucAnschriftNach.Anschrift.Plz            = this.ucAnschriftNach.tbPLZ.Text;
			ucAnschriftNach.Anschrift.Straße         = this.ucAnschriftNach.tbStraße.Text;
			ucAnschriftNach.Anschrift.Postfach       = this.ucAnschriftNach.tbPostfach.Text;
			ucAnschriftNach.Anschrift.Bundesland     = this.ucAnschriftNach.cobBundesland.Text;
			ucAnschriftNach.Anschrift.Ländercode     = ucAnschriftNach.Anschrift.Ländercode;

			// Only a new leg is created here, attached to the trip passed to the constructor.
			if(!isedit)
			{
				rf = new ReiseFahrt(reise);
			}

			rf.AnschriftVon.Übernehmen(ucAnschriftVon.Anschrift);
			rf.AnschriftNach.Übernehmen(ucAnschriftNach.Anschrift);
			rf.Entfernung        = this.tbEntfernung.Value;
			rf.Bemerkungen       = this.tbBemerkungen.Text;
			rf.Nutzungsid        = this.cobNutzung.SelectedIndex;
			rf.Route             = this.tbRoute.Text;
			rf.Fahrtzeit         = (FenvitoDate)this.pickFahrtzeit.DateTime;
			// Links the leg to the trip by its ID in both modes.
			rf.ReiseID           = reise.ID;
		}
		#endregion
	}
}
