/*
 * Edits one qualification object in a modal dialog. The constructor fills five choice lists from
 * database tables and copies the object's fields into the controls through MaskenLaden. Choosing a
 * kind reloads the type, title and degree lists filtered by that kind, and names typed into those
 * lists are inserted into the matching table under that kind. Date edits write the dates into the
 * object and show the duration it derives. Closing with OK validates, copies the fields back,
 * checks the date order and saves, while the isloading flag keeps the date handler quiet during
 * loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für QualifikationDialog.
	/// </summary>
	public class QualifikationDialog : FenvitoBaseDialog
	{
		/// <summary>
		/// The object being edited. Its dbConn serves every list load and insert in the dialog, and
		/// OnClosing writes the control values back into it.
		/// </summary>
		private Qualifikation qualifikation;
		/// <summary>
		/// True only while MaskenLaden runs. ContentChange_Dauer checks it.
		/// </summary>
		private bool isloading;

		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoLabel label4;
		protected WindowsControlLibrary.FenvitoTextBox tbDauer;
		public WindowsControlLibrary.EditableComboBox cobBewertung;
		public WindowsControlLibrary.EditableComboBox cobAbschluss;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		public WindowsControlLibrary.EditableComboBox cobQualiart;
		public WindowsControlLibrary.EditableComboBox cobQualityp;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label8;
		public WindowsControlLibrary.EditableComboBox cobBez;
		/// <summary>
		/// Both date pickers may be left empty. Each raises ContentChanged into
		/// ContentChange_Dauer, so the duration follows every edit of either date.
		/// </summary>
		public WindowsControlLibrary.FenvitoDatePicker ucdateBis;
		public WindowsControlLibrary.FenvitoDatePicker ucdateVon;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;


		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region InitializeComponent
		/// <summary>
		/// Every input control sits in groupBox1, docked to the top. The OK and cancel buttons sit
		/// below it on the form. The cancel button is also the form's CancelButton, so Escape
		/// closes with a Cancel result, and OnClosing then skips validation and saving.
		/// </summary>
		private void InitializeComponent()
		{
			
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.ucdateBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucdateVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbDauer = new WindowsControlLibrary.FenvitoTextBox();
			this.cobBewertung = new WindowsControlLibrary.EditableComboBox();
			this.cobAbschluss = new WindowsControlLibrary.EditableComboBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.cobQualiart = new WindowsControlLibrary.EditableComboBox();
			this.cobQualityp = new WindowsControlLibrary.EditableComboBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.cobBez = new WindowsControlLibrary.EditableComboBox();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.ucdateBis);
			this.groupBox1.Controls.Add(this.ucdateVon);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbDauer);
			this.groupBox1.Controls.Add(this.cobBewertung);
			this.groupBox1.Controls.Add(this.cobAbschluss);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.cobQualiart);
			this.groupBox1.Controls.Add(this.cobQualityp);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.cobBez);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(634, 288);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(104, 200);
			this.tbBemerkungen.MaxLength = 100;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.Protected = false;
			this.tbBemerkungen.Size = new System.Drawing.Size(520, 80);
			this.tbBemerkungen.TabForwardHandling = true;
			this.tbBemerkungen.TabIndex = 9;
			this.tbBemerkungen.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(384, 17);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 17);
			this.label9.TabIndex = 1;
			this.label9.Text = "Typ";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 86);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 17);
			this.label7.TabIndex = 3;
			this.label7.Text = "Abschluss";
			// 
			// ucdateBis
			// 
			this.ucdateBis.AllowEmpty = true;
			this.ucdateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateBis.Location = new System.Drawing.Point(280, 152);
			this.ucdateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateBis.Name = "ucdateBis";
			this.ucdateBis.Protected = false;
			this.ucdateBis.Size = new System.Drawing.Size(88, 26);
			this.ucdateBis.TabIndex = 6;
			this.ucdateBis.ContentChanged += new System.EventHandler(this.ContentChange_Dauer);
			// 
			// ucdateVon
			// 
			this.ucdateVon.AllowEmpty = true;
			this.ucdateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateVon.Location = new System.Drawing.Point(104, 152);
			this.ucdateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateVon.Name = "ucdateVon";
			this.ucdateVon.Protected = false;
			this.ucdateVon.Size = new System.Drawing.Size(86, 26);
			this.ucdateVon.TabIndex = 5;
			this.ucdateVon.ContentChanged += new System.EventHandler(this.ContentChange_Dauer);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(248, 155);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 17);
			this.label5.TabIndex = 5;
			this.label5.Text = "bis";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 17);
			this.label6.TabIndex = 4;
			this.label6.Text = "Dauer von";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(384, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 17);
			this.label4.TabIndex = 6;
			this.label4.Text = "Dauer";
			// 
			// tbDauer
			// 
			this.tbDauer.BackColor = System.Drawing.SystemColors.Window;
			this.tbDauer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDauer.Location = new System.Drawing.Point(432, 152);
			this.tbDauer.Name = "tbDauer";
			this.tbDauer.Protected = false;
			this.tbDauer.Size = new System.Drawing.Size(192, 21);
			this.tbDauer.TabForwardHandling = true;
			this.tbDauer.TabIndex = 7;
			this.tbDauer.Text = "";
			// 
			// cobBewertung
			// 
			this.cobBewertung.BackColor = System.Drawing.SystemColors.Window;
			this.cobBewertung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBewertung.FragenObHinzufügen = true;
			this.cobBewertung.HinzufügenOhneFrage = false;
			this.cobBewertung.ItemHeight = 15;
			this.cobBewertung.Location = new System.Drawing.Point(104, 120);
			this.cobBewertung.Name = "cobBewertung";
			this.cobBewertung.Protected = false;
			this.cobBewertung.Size = new System.Drawing.Size(264, 23);
			this.cobBewertung.Sorted = true;
			this.cobBewertung.TabIndex = 4;
			// 
			// cobAbschluss
			// 
			this.cobAbschluss.BackColor = System.Drawing.SystemColors.Window;
			this.cobAbschluss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAbschluss.FragenObHinzufügen = true;
			this.cobAbschluss.HinzufügenOhneFrage = false;
			this.cobAbschluss.ItemHeight = 15;
			this.cobAbschluss.Location = new System.Drawing.Point(104, 86);
			this.cobAbschluss.Name = "cobAbschluss";
			this.cobAbschluss.Protected = false;
			this.cobAbschluss.Size = new System.Drawing.Size(520, 23);
			this.cobAbschluss.Sorted = true;
			this.cobAbschluss.TabIndex = 3;
			this.cobAbschluss.NeuerEintrag += new WindowsControlLibrary.NeuerEintragEventHandler(this.cobAbschluss_NeuerEintrag);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 17);
			this.label2.TabIndex = 8;
			this.label2.Text = "Bemerkung";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 121);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = "Bewertung";
			// 
			// cobQualiart
			// 
			this.cobQualiart.BackColor = System.Drawing.SystemColors.Window;
			this.cobQualiart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobQualiart.FragenObHinzufügen = true;
			this.cobQualiart.HinzufügenOhneFrage = false;
			this.cobQualiart.ItemHeight = 15;
			this.cobQualiart.Location = new System.Drawing.Point(104, 17);
			this.cobQualiart.Name = "cobQualiart";
			this.cobQualiart.Protected = false;
			this.cobQualiart.Size = new System.Drawing.Size(264, 23);
			this.cobQualiart.Sorted = true;
			this.cobQualiart.TabIndex = 0;
			this.cobQualiart.SelectedIndexChanged += new System.EventHandler(this.cobQualiart_SelectedIndexChanged);
			// 
			// cobQualityp
			// 
			this.cobQualityp.BackColor = System.Drawing.SystemColors.Window;
			this.cobQualityp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobQualityp.FragenObHinzufügen = true;
			this.cobQualityp.HinzufügenOhneFrage = false;
			this.cobQualityp.ItemHeight = 15;
			this.cobQualityp.Location = new System.Drawing.Point(432, 17);
			this.cobQualityp.Name = "cobQualityp";
			this.cobQualityp.Protected = false;
			this.cobQualityp.Size = new System.Drawing.Size(192, 23);
			this.cobQualityp.Sorted = true;
			this.cobQualityp.TabIndex = 1;
			this.cobQualityp.NeuerEintrag += new WindowsControlLibrary.NeuerEintragEventHandler(this.cobQualityp_NeuerEintrag);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Art";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 52);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(77, 17);
			this.label8.TabIndex = 2;
			this.label8.Text = "Bezeichnung";
			// 
			// cobBez
			// 
			this.cobBez.BackColor = System.Drawing.SystemColors.Window;
			this.cobBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBez.FragenObHinzufügen = true;
			this.cobBez.HinzufügenOhneFrage = false;
			this.cobBez.ItemHeight = 15;
			this.cobBez.Location = new System.Drawing.Point(104, 52);
			this.cobBez.Name = "cobBez";
			this.cobBez.Protected = false;
			this.cobBez.Size = new System.Drawing.Size(520, 23);
			this.cobBez.Sorted = true;
			this.cobBez.TabIndex = 2;
			this.cobBez.NeuerEintrag += new WindowsControlLibrary.NeuerEintragEventHandler(this.cobBez_NeuerEintrag);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(456, 296);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(544, 296);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// QualifikationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(634, 330);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "QualifikationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Qualifikation";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// quali must not be null, because its connection is used right away to fill the lists.
		/// </summary>
		public QualifikationDialog(Qualifikation quali)
		{
			qualifikation=quali;
			// The choice lists are filled before MaskenLaden sets the texts, so the stored values
			// can match list entries.
			InitializeComponent();
			cobQualiart.SetContent("QualifikationsArt",qualifikation.dbConn,"Qualifikationsart","QualiArtID","aArt");
			cobQualityp.SetContent("QualifikationsTyp",qualifikation.dbConn,"Qualifikationstyp","QualiTypID","aTyp");
			cobAbschluss.SetContent("QualifikationsAbschluss",qualifikation.dbConn,"Qualifikationsabschluss","QualiAbschlussID","aAbschluss");
			cobBewertung.SetContent("QualifikationsBewertung",qualifikation.dbConn,"Qualifikationsbewertung","QualiBewertungID","aBewertung");
			cobBez.SetContent("QualifikationsBezeichnung",qualifikation.dbConn,"Qualifikationsbezeichnung","QualiBezID","aBezeichnung");
			MaskenLaden();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Runs on every close. Validation and saving happen only when the result is OK, and
		/// setting e.Cancel keeps the dialog open so the user can correct the input.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			if(this.DialogResult==DialogResult.OK)
			{
				// A control that fails validation stops the close before any field is copied into
				// the qualification.
				if(!ValidateAllControls(this))
				{
					e.Cancel=true;
					return;
				}
				try
				{
					// All fields except the rating are copied before the date check. If the dates
					// are refused, the object already holds the entered values, but Save is not
					// called.
					qualifikation.Qualifikationsart=cobQualiart.Text;
					qualifikation.Qualifikationstyp=cobQualityp.Text;
					qualifikation.Bezeichnung=cobBez.Text;
					qualifikation.Abschluss=cobAbschluss.Text;
					qualifikation.DateVon=ucdateVon.FenvitoValue;
					qualifikation.DateBis=ucdateBis.FenvitoValue;
					qualifikation.Bemerkung=tbBemerkungen.Text;

					// Either date may be empty. The order is checked only when both are set.
					if(qualifikation.DateVon!=null && qualifikation.DateBis!=null)
						{
						// Only the date parts are compared, so a start and end on the same day are
						// accepted whatever their times.
						if( qualifikation.DateVon.Date > qualifikation.DateBis.Date )
						{
							// The exception is caught below, so the user sees the message and the
							// dialog stays open. For example, a start one day after the end lands
							// here.
							throw new ApplicationException(
								Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\n"+
								"Das Enddatum liegt vor dem Anfangsdatum."));
							
						}
					}

					// Because the rating is copied after the date check, a refused close leaves
					// the object's previous rating in place.
					qualifikation.Bewertung=cobBewertung.Text;

					// An ApplicationException thrown by Save is handled like a date error and
					// keeps the dialog open. Other exception types are not caught here.
					qualifikation.Save();
				}
				catch(ApplicationException ex)
				{
					// The translated message of the exception is shown under a translated
					// "Eingabefehler" title.
					FenvitoEvents.Notification(ex,Fenvito.Globalization.Sprachtools.Translate("Eingabefehler"));
					e.Cancel=true;
				}
			}
		}

		#region Laden der mask
		/// <summary>
		/// Copies each field of the qualification into its control. The duration box shows the
		/// object's own Dauer and is not computed here.
		/// </summary>
		private void MaskenLaden()
		{
			// Setting the date pickers below raises ContentChanged. The flag stops
			// ContentChange_Dauer from writing the half-loaded values back and recomputing the
			// duration.
			isloading=true;
			// The duration is always derived from the dates, so the user cannot edit it.
			tbDauer.Protected=true;
			cobQualiart.Text=qualifikation.Qualifikationsart;
			cobQualityp.Text=qualifikation.Qualifikationstyp;
			cobBez.Text=qualifikation.Bezeichnung;
			cobAbschluss.Text=qualifikation.Abschluss;
			ucdateVon.FenvitoValue=qualifikation.DateVon;
			ucdateBis.FenvitoValue=qualifikation.DateBis;
			tbDauer.Text=qualifikation.Dauer;
			tbBemerkungen.Text=qualifikation.Bemerkung;
			cobBewertung.Text=qualifikation.Bewertung;
			isloading=false;
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so a name can sit inside a quoted SQL literal, e.g. O'Neil becomes
		/// O''Neil. A null name is stored as an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// A new type is stored under the kind that is selected at that moment. The following two
		/// handlers do the same for titles and degrees.
		/// </summary>
		private void cobQualityp_NeuerEintrag(object sender, WindowsControlLibrary.NeuerEintragEventArgs e)
		{
			int art_id=cobQualiart.GetSelectedValueDBKey();
			// The new key is fetched in a separate call before the insert, then written into the
			// row along with the current kind's key.
			int neueTypId=qualifikation.dbConn.NextAvailableID("Qualifikationstyp","QualiTypID");
            
			string sql="insert into Qualifikationstyp(QualiTypID,QualiArtID,aTyp) values("+
				neueTypId+","+art_id+",'"+SqlText(e.Name)+"')";
			qualifikation.dbConn.nonquery(sql);
		}

		private void cobBez_NeuerEintrag(object sender, WindowsControlLibrary.NeuerEintragEventArgs e)
		{
			int art_id=cobQualiart.GetSelectedValueDBKey();
			int neueTypId=qualifikation.dbConn.NextAvailableID("Qualifikationsbezeichnung","QualiBezID");
            
			string sql="insert into Qualifikationsbezeichnung(QualiBezID,QualiArtID,aBezeichnung) values("+
				neueTypId+","+art_id+",'"+SqlText(e.Name)+"')";
			qualifikation.dbConn.nonquery(sql);
		}

		private void cobAbschluss_NeuerEintrag(object sender, WindowsControlLibrary.NeuerEintragEventArgs e)
		{
			int art_id=cobQualiart.GetSelectedValueDBKey();
			int neueTypId=qualifikation.dbConn.NextAvailableID("Qualifikationsabschluss","QualiAbschlussID");
            
			string sql="insert into Qualifikationsabschluss(QualiAbschlussID,QualiArtID,aAbschluss) values("+
				neueTypId+","+art_id+",'"+SqlText(e.Name)+"')";
			qualifikation.dbConn.nonquery(sql);
		}


		#region UserInput
		private void cobQualiart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the dependent selections before reloading keeps a choice that belonged to
			// the previous kind from staying selected.
			cobQualityp.SelectedIndex=-1;
			cobAbschluss.SelectedIndex=-1;
			cobBez.SelectedIndex=-1;
			
			int Art_ID;

			// The kind's key is an int, so it is appended to the where clause as a number. The
			// three reloads below use the same key.
			Art_ID=cobQualiart.GetSelectedValueDBKey();
			// The type, title and degree lists are filtered by the selected kind. The constructor
			// loads them unfiltered.
			cobQualityp.SetContent("QualifikationsTyp",qualifikation.dbConn,"Qualifikationstyp",
				"QualiTypID","aTyp","where QualiArtID="+Art_ID);
			cobBez.SetContent("QualifikationsBezeichnung",qualifikation.dbConn,"Qualifikationsbezeichnung",
				"QualiBezID","aBezeichnung","where QualiArtID="+Art_ID);
			cobAbschluss.SetContent("Qualifikationsabschluss",qualifikation.dbConn,"Qualifikationsabschluss",
				"QualiAbschlussID","aAbschluss","where QualiArtID="+Art_ID);

		}

		private void ContentChange_Dauer(object sender, System.EventArgs e)
		{
			// While MaskenLaden is running this does nothing, so loading leaves the object
			// untouched and keeps the stored duration on screen.
			if(isloading==false){
				// The dates are written into the qualification so that its Dauer reflects the
				// current input.
				qualifikation.DateVon=ucdateVon.FenvitoValue;
				qualifikation.DateBis=ucdateBis.FenvitoValue;
				// Dauer is read back from the qualification after both dates are set. An empty
				// date is handed to the object as is, and the text shown is whatever the object
				// returns.
				tbDauer.Text=qualifikation.Dauer;
			}
		}

		#endregion
		#region buttons
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The cancel button already carries DialogResult.Cancel, so this click sets the same
			// result. OnClosing does nothing for it.
			DialogResult=DialogResult.Cancel;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog, which runs the checks and the save in
			// OnClosing.
			DialogResult=DialogResult.OK;
		}
		#endregion
	}
}
