/*
 * Asks for the period of a print preview and hands it back through the public Monat and Jahr
 * fields. With berufsgenossenschaft true, the user picks either the current month or a month and
 * year from cobJahr and cobMonat, whose lists come from Jahresabschluss and Monatsabschluss.
 * Otherwise, only a year from cobBerufsJahr is asked. Changing cobJahr reloads cobMonat, the radio
 * buttons toggle the Protected flag of both combos, and OnClosing turns the selection into numbers
 * when the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;



namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Summary description for DruckDialog.
	/// </summary>
	public class DruckDialog : WindowsControlLibrary.FenvitoBaseDialog
	{
		private  FenvitoButton buOk;
		private  FenvitoButton buAbbrechen;
		private  System.Windows.Forms.GroupBox groupBox1;
		private  FenvitoRadioButton rbAktuellerMonat;
		private  FenvitoRadioButton rbMonat;
		private  FenvitoComboBox cobMonat;
		private  FenvitoComboBox cobJahr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Results, read after an OK close; Monat is set only on the berufsgenossenschaft path and
		/// otherwise stays 0.
		/// </summary>
		public int Monat;
		private  FenvitoLabel laJahr;
		private  FenvitoComboBox cobBerufsJahr;
		public int Jahr;
		private  FenvitoLabel laj;
		/// <summary>
		/// Chooses between the month-and-year layout (true) and the year-only layout (false), and
		/// decides which combo ComboBoxenLaden fills.
		/// </summary>
		private bool berufsgenossenschaft;

		public DruckDialog(bool berufsgenossenschaft,string tappage)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stored before Maskeladen runs, because ComboBoxenLaden reads it to pick the combo to
			// fill.
			this.berufsgenossenschaft = berufsgenossenschaft;
			//
			// Standardmäßig wird der aktuelle Monat vorgeschlagen-- macht das Drucken schneller
			//
			this.rbAktuellerMonat.Checked = true;
			this.cobBerufsJahr.Visible = false;
			this.laJahr.Visible	= false;

			//
			// Sollte jedoch eine Berufsgenossenschaftsliste ausgedruckt werden sollen,
			// ändert sich die Maske entsprechend
			//
			if(!berufsgenossenschaft)
			{
				// Reached when berufsgenossenschaft is false: the month controls are hidden and
				// only the year combo remains.
				this.rbAktuellerMonat.Visible	= false;
				this.rbMonat.Visible			= false;
				this.cobJahr.Visible			= false;
				this.cobMonat.Visible			= false;
				this.laj.Visible				= false;
				this.cobBerufsJahr.Visible		= true;
				this.laJahr.Visible				= true;
			}
				
			//
			// Maske wird geladen
			//
			this.Maskeladen();
		}

		/// <summary>
		/// Laden der Maske
		/// </summary>
		private void Maskeladen()
		{
			//
			// ComboBoxen laden
			//
			this.ComboBoxenLaden();
		}
		
		/// <summary>
		/// Lädt die Jahreszahlen in die ComboBoxen
		/// </summary>
		private void ComboBoxenLaden()
		{
			//
			// Jahresabschluss laden
			//
			if(this.berufsgenossenschaft)
			{
				this.cobJahr.Items.Clear();
				// A null result adds the current year from the database connection; otherwise each
				// year is added in array order.
				int[]	years	= Jahresabschluss.AlleAbschlüsse();
				//
				// Wenn kein Jahr in der Jahresabschlusstabelle steht, so wird das aktuelle Jahr
				// in die Liste eingefügt
				//
				if(years == null)
				{
					// Added as an int, while the loop adds strings; both are read back through
					// Text.
					this.cobJahr.Items.Add(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year);
				}
				if(years!=null)
				{
					// counter runs from Length down to 1, so years.Length - counter runs from 0
					// upward. For example, three years give indices 0, 1, 2.
					for(int counter = years.Length; counter > 0; counter--)
					{
						this.cobJahr.Items.Add(years[years.Length-counter].ToString());
					}
				}
			}
			else
			{
				// Same filling as above, but into the year-only combo.
				this.cobBerufsJahr.Items.Clear();
				int[]	years	= Jahresabschluss.AlleAbschlüsse();
				//
				// Wenn kein Jahr in der Jahresabschlusstabelle steht, so wird das aktuelle Jahr
				// in die Liste eingefügt
				//
				if(years == null)
				{
					this.cobBerufsJahr.Items.Add(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year);
				}
				if(years!=null)
				{
					for(int counter = years.Length; counter > 0; counter--)
					{
						this.cobBerufsJahr.Items.Add(years[years.Length-counter].ToString());
					}
				}
			}
		}
		
		/// <summary>
		/// Lädt alle möglichen Monate im ausgewählten Jahr
		/// </summary>
		private void ComboBoxMonatLaden()
		{
			//
			// Erst ein mal leeren
			//
			this.cobMonat.Items.Clear();
			
			//
			// ComboBox soll gefüllt werden mit allen möglichen Monaten eines Jahres
			// dazu müssen wir erst einmal die Monate ermitteln, die für das ausgewählte
			// Jahr verfügbar sind. Danach werden die Monate als Strings angefügt
			//
			int[] months;
			// This local variable hides the public Jahr field, which is not changed here.
			int Jahr = 0;
			
			if(this.cobJahr.Text.Length > 0)
			{
				Jahr = Int32.Parse(this.cobJahr.Text);
			}
			// An empty text leaves Jahr at 0 and stops here, as does any value of 2 or less, so
			// cobMonat stays empty.
			if(Jahr<=2)	return;
			
			// Only the months returned for the year are offered; a null result leaves cobMonat
			// empty.
			months = Monatsabschluss.AlleAbschlüsseDesJahres(Jahr);
			if(months != null)
			{
				for(int counter = months.Length; counter > 0; counter--)
				{
					//------------------------------------------------------------------------
					switch(months[months.Length-counter])
					{
						case 1:
						{
							this.cobMonat.Items.Add("Januar");
							break;
						}
						case 2:
						{
							this.cobMonat.Items.Add("Februar");
							break;
						}
						case 3:
						{
							this.cobMonat.Items.Add("März");
							break;
						}
						case 4:
						{
							this.cobMonat.Items.Add("April");
							break;
						}
						case 5:
						{
							this.cobMonat.Items.Add("Mai");
							break;
						}
						case 6:	
						{
							this.cobMonat.Items.Add("Juni");
							break;
						}
						case 7:
						{
							this.cobMonat.Items.Add("Juli");
							break;
						}
						case 8:
						{
							this.cobMonat.Items.Add("August");
							break;
						}
						case 9:
						{
							this.cobMonat.Items.Add("September");
							break;
						}
						case 10:
						{
							this.cobMonat.Items.Add("Oktober");
							break;
						}
						case 11:
						{
							this.cobMonat.Items.Add("November");
							break;
						}
						case 12:
						{
							this.cobMonat.Items.Add("Dezember");
							break;
						}
					}//end switch
					//------------------------------------------------------------------------
				}//end for
			}//end if
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//------------------------------------------------------------------------------		
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOk = new FenvitoButton();
			this.buAbbrechen = new FenvitoButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cobBerufsJahr = new FenvitoComboBox();
			this.laJahr = new FenvitoLabel();
			this.laj = new FenvitoLabel();
			this.cobJahr = new FenvitoComboBox();
			this.cobMonat = new FenvitoComboBox();
			this.rbMonat = new FenvitoRadioButton();
			this.rbAktuellerMonat = new FenvitoRadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOk
			// 
			this.buOk.Location = new System.Drawing.Point(136, 88);
			this.buOk.Name = "buOk";
			this.buOk.Protected = false;
			this.buOk.Size = new System.Drawing.Size(96, 23);
			this.buOk.TabIndex = 0;
			this.buOk.Text = "Druckvorschau";
			this.buOk.Click += new System.EventHandler(this.buOk_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(248, 88);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Protected = false;
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cobBerufsJahr);
			this.groupBox1.Controls.Add(this.laJahr);
			this.groupBox1.Controls.Add(this.laj);
			this.groupBox1.Controls.Add(this.cobJahr);
			this.groupBox1.Controls.Add(this.cobMonat);
			this.groupBox1.Controls.Add(this.rbMonat);
			this.groupBox1.Controls.Add(this.rbAktuellerMonat);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 80);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Drucken";
			// 
			// cobBerufsJahr
			// 
			this.cobBerufsJahr.Location = new System.Drawing.Point(144, 32);
			this.cobBerufsJahr.Name = "cobBerufsJahr";
			this.cobBerufsJahr.Protected = false;
			this.cobBerufsJahr.Size = new System.Drawing.Size(64, 23);
			this.cobBerufsJahr.TabIndex = 6;
			// 
			// laJahr
			// 
			this.laJahr.Location = new System.Drawing.Point(80, 32);
			this.laJahr.Name = "laJahr";
			this.laJahr.Size = new System.Drawing.Size(56, 23);
			this.laJahr.TabIndex = 5;
			this.laJahr.Text = "Jahr";
			this.laJahr.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// laj
			// 
			this.laj.Location = new System.Drawing.Point(200, 48);
			this.laj.Name = "laj";
			this.laj.Size = new System.Drawing.Size(32, 23);
			this.laj.TabIndex = 4;
			this.laj.Text = "Jahr";
			this.laj.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// cobJahr
			// 
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.Location = new System.Drawing.Point(248, 48);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Protected = false;
			this.cobJahr.Size = new System.Drawing.Size(64, 23);
			this.cobJahr.TabIndex = 3;
			this.cobJahr.ContentChanged += new System.EventHandler(this.cobJahr_ContentChanged);
			// 
			// cobMonat
			// 
			this.cobMonat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMonat.Location = new System.Drawing.Point(72, 48);
			this.cobMonat.Name = "cobMonat";
			this.cobMonat.Protected = false;
			this.cobMonat.Size = new System.Drawing.Size(120, 23);
			this.cobMonat.TabIndex = 2;
			// 
			// rbMonat
			// 
			this.rbMonat.Location = new System.Drawing.Point(8, 48);
			this.rbMonat.Name = "rbMonat";
			this.rbMonat.Protected = false;
			this.rbMonat.Size = new System.Drawing.Size(64, 24);
			this.rbMonat.TabIndex = 1;
			this.rbMonat.Text = "Monat";
			this.rbMonat.CheckedChanged += new System.EventHandler(this.rbMonat_CheckedChanged);
			// 
			// rbAktuellerMonat
			// 
			this.rbAktuellerMonat.Location = new System.Drawing.Point(8, 24);
			this.rbAktuellerMonat.Name = "rbAktuellerMonat";
			this.rbAktuellerMonat.Protected = false;
			this.rbAktuellerMonat.Size = new System.Drawing.Size(112, 24);
			this.rbAktuellerMonat.TabIndex = 0;
			this.rbAktuellerMonat.Text = "aktueller Monat";
			this.rbAktuellerMonat.CheckedChanged += new System.EventHandler(this.rbAktuellerMonat_CheckedChanged);
			// 
			// DruckDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(330, 119);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOk);
			this.Name = "DruckDialog";
			this.Text = "Druckdialog";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		//------------------------------------------------------------------------------
		#region Events
		//----------------------------------------------------------------------
		private void rbAktuellerMonat_CheckedChanged(object sender, System.EventArgs e)
		{
			// The current month needs no input, so both combos are set Protected.
			this.cobMonat.Protected	= true;
			this.cobJahr.Protected	= true;
		}
		//----------------------------------------------------------------------
		private void rbMonat_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cobMonat.Protected	= false;
			this.cobJahr.Protected	= false;
		}
		//----------------------------------------------------------------------
		private void buOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog and runs OnClosing, which reads the
			// selection.
			this.DialogResult	= DialogResult.OK;
		}
		//----------------------------------------------------------------------
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// Only an OK close converts the selection; Cancel leaves Monat and Jahr as they were.
			if(this.DialogResult == DialogResult.OK)
			{
				if(this.berufsgenossenschaft)
				{
					if(this.rbAktuellerMonat.Checked)
					{
						// Month and year come from two separate GetDateTime calls on the
						// connection, not from the local clock.
						this.Monat	= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Month;
						this.Jahr	= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year;
					}
					else if(this.rbMonat.Checked		&& 
						this.cobJahr.Text.Length > 0		&& 
						this.cobMonat.Text.Length > 0)
					{
						// Reset first, so an unknown month name leaves Monat at 0. If either combo
						// is empty, this block is skipped and the fields keep their previous
						// values.
						this.Monat = 0;
						this.Jahr = 0;
					
						if(this.cobJahr.Text.Length > 0)
						{
							this.Jahr = Int32.Parse(this.cobJahr.Text);
						}	
					
						if(this.cobMonat.Text.Length >0)
						{
							// Reverses the name list built in ComboBoxMonatLaden, so the names
							// must match exactly. Example: "Mai" gives 5.
							switch(this.cobMonat.Text)
							{
								case "Januar":
									this.Monat = 1;
									break;
								case "Februar":
									this.Monat = 2;
									break;
								case "März":
									this.Monat = 3;
									break;
								case "April":
									this.Monat = 4;
									break;
								case "Mai":
									this.Monat = 5;
									break;
								case "Juni":
									this.Monat = 6;
									break;
								case "Juli":
									this.Monat = 7;
									break;
								case "August":
									this.Monat = 8;
									break;
								case "September":
									this.Monat = 9;
									break;
								case "Oktober":
									this.Monat = 10;
									break;
								case "November":
									this.Monat = 11;
									break;
								case "Dezember":
									this.Monat = 12;
									break;
							}
							// Returning here does not set e.Cancel, so the dialog still closes
							// with Monat 0.
							if(this.Monat == 0)
								return;
						}
					}
				}
				else 
				{
					//
					// Sollten hier Eingaben nicht korrekt sein, so bleibt der
					// Dialog geöffnet
					//
					if(this.cobBerufsJahr.Text.Length > 0)
					{
						int jahr;
						// A year that does not parse sets e.Cancel and keeps the dialog open; an
						// empty text closes it with Jahr unchanged.
						if(Int32.TryParse(cobBerufsJahr.Text, out jahr))
							this.Jahr = jahr;
						else
							e.Cancel = true;
					}
				}
			}
		}


		/// <summary>
		/// cobMonat is filled only through this handler, so it stays empty until the content of
		/// cobJahr changes.
		/// </summary>
		private void cobJahr_ContentChanged(object sender, System.EventArgs e)
		{
			//
			// Wenen sich das Jahr in cobJahr ändert, müssen die gültigen
			// Monate natürlich neu ermittelt werden!
			//
			this.ComboBoxMonatLaden();
		}	

		#endregion
	}
}
