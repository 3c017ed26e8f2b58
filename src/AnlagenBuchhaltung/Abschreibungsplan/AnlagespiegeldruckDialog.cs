/*
 * Lets the user pick a date range and prints an asset report when the dialog is confirmed. The
 * constructor sets "Von" to the earliest purchase date in anlagegut (or today) and "Bis" to today,
 * and stores the start value in Von as a baseline. The Validated handlers of both pickers compare
 * the current dates with these defaults and maintain datemodified. FormClosing keeps the dialog
 * open on OK unless Von lies strictly before Bis. OnClosed then prints either the Anlagespiegel
 * for the passed query or the AnlageJahresSpiegel, depending on datemodified.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using AnlagenBuchhaltung.Berichte;


namespace AnlagenBuchhaltung.Abschreibungsplan
{
	public class AnlagespiegeldruckDialog : FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoDatePicker dateBis;
		private WindowsControlLibrary.FenvitoDatePicker dateVon;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private CheckBox cbAlleAnlagegüterAnzeigen;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Search restriction handed in by the caller; it reaches only the Anlagespiegel call,
        /// never the AnlageJahresSpiegel call.
        /// </summary>
        private string query;
        private DB_Connection dbConn;
        /// <summary>
        /// True once the user has moved either date away from its default; it selects which report
        /// OnClosed prints.
        /// </summary>
        private bool datemodified;
        /// <summary>
        /// Start date as set in the constructor, the baseline both Validated handlers compare
        /// dateVon against.
        /// </summary>
        private DateTime Von;

		public AnlagespiegeldruckDialog(string query)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // MIN over an empty table or over only NULL purchase dates still yields one row
            // holding NULL, so the IsDBNull branch is what handles that case; the outer else only
            // runs if no row comes back at all.
            using (DataReaderEx theReader = dbConn.getResultReaderEx(@"SELECT (MIN(dateKaufdatum)) AS dateAbschreibung FROM anlagegut"))
            {
                if (theReader.Read())
                {
                    if (!theReader.IsDBNull("dateAbschreibung"))
                        this.dateVon.Value = theReader.GetDateTime("dateAbschreibung");
                    else
                    {
                        this.dateVon.Value = System.DateTime.Now.Date;
                    }
                }
                else
                {
                    this.dateVon.Value = System.DateTime.Now.Date;
                }
                this.dateBis.Value = System.DateTime.Now.Date;
            }
            // Set after the pickers are filled so that confirming without any edit prints the
            // plain Anlagespiegel.
            this.datemodified = false;            
            this.Von = dateVon.Value;         
            this.query = query;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.dateBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbAlleAnlagegüterAnzeigen = new System.Windows.Forms.CheckBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.dateVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(167, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 21);
            this.label2.TabIndex = 1002;
            this.label2.Text = "Bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(355, 56);
            this.label3.TabIndex = 1005;
            this.label3.Text = "Der Anlagenspiegel enthält alle Anlagengüter, auf die Sie die Suche momentan eing" +
                "egrenzt haben.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.AllowEmpty = false;
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(197, 76);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(86, 21);
            this.dateBis.TabIndex = 1007;
            this.dateBis.Validated += new System.EventHandler(this.dateBis_Validated);
            // 
            // cbAlleAnlagegüterAnzeigen
            // 
            this.cbAlleAnlagegüterAnzeigen.Location = new System.Drawing.Point(19, 100);
            this.cbAlleAnlagegüterAnzeigen.Name = "cbAlleAnlagegüterAnzeigen";
            this.cbAlleAnlagegüterAnzeigen.Size = new System.Drawing.Size(168, 20);
            this.cbAlleAnlagegüterAnzeigen.TabIndex = 1008;
            this.cbAlleAnlagegüterAnzeigen.Text = "alle Anlagegüter anzeigen";
            this.cbAlleAnlagegüterAnzeigen.UseVisualStyleBackColor = true;
            this.cbAlleAnlagegüterAnzeigen.CheckedChanged += new System.EventHandler(this.cbAlleAnlagegüterAnzeigen_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 21);
            this.label1.TabIndex = 1009;
            this.label1.Text = "Von";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateVon
            // 
            this.dateVon.AllowEmpty = false;
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(52, 76);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(86, 21);
            this.dateVon.TabIndex = 1006;
            this.dateVon.Validated += new System.EventHandler(this.dateVon_Validated);
            // 
            // AnlagespiegeldruckDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(378, 162);
            this.Controls.Add(this.dateVon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAlleAnlagegüterAnzeigen);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateBis);
            this.Controls.Add(this.label2);
            this.Name = "AnlagespiegeldruckDialog";
            this.Text = "Anlagespiegel drucken";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnlagespiegeldruckDialog_FormClosing);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.dateBis, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbAlleAnlagegüterAnzeigen, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.dateVon, 0);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// wird aufgerufen wenn das Fenster geschlossen ist
        /// druckt bei Bestätigung den Anlagespiegel bzw. den Anlagejahresspiegel
        /// </summary> 
        protected override void OnClosed(EventArgs e)
        {            
            if (DialogResult == DialogResult.OK)
            {                                                
                // Example: the user changes only Bis from today to an earlier day, datemodified
                // becomes true, and the yearly report is printed without the caller's query, with
                // an empty string in its place.
                if (this.datemodified == false)
                {
                    AnlagespiegelDruck.Anlagespiegel(this.dateVon.Value,this.dateBis.Value, query);
                }                
                else
                {
                    AnlagespiegelDruck.AnlageJahresSpiegel(this.dateVon.Value, this.dateBis.Value, "",this.cbAlleAnlagegüterAnzeigen.Checked);
                }                
            }
            base.OnClosed(e);
        }

        private void dateVon_Validated(object sender, EventArgs e)
        {
            // keine Modifikation bei Änderung des Anfangsdatum falls das Endedatum immernoch das aktuelle Datum ist
            // keine Modifikatioon, wenn das Endedatum vom Anfangdatum abweicht
            // sonst modifikation
            if (this.dateVon.Value.Date != this.Von.Date)
            {
                this.datemodified = true;
            }
            else
            {
                if (this.dateBis.Value.Date == System.DateTime.Now.Date)
                {
                    this.datemodified = false;
                }
            }
        }

        private void dateBis_Validated(object sender, EventArgs e)
        {
            // keine Modifikation bei Änderung des Endedatum falls das Anfangdatum immer noch das Datum ist, mit dem die suche auf anlagegut beginnt
            // sonst modifikation
            if (this.dateBis.Value.Date != System.DateTime.Now.Date)
            {
                this.datemodified = true;
            }
            else 
            {
                if (this.dateVon.Value.Date == this.Von.Date)
                {
                    this.datemodified = false;
                }                
            }
        }

        private void AnlagespiegeldruckDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prüft nach dem mindesten eine sinnvolle Eingabe erfolgt ansonst stellt es eine Fehlemeldung aus                        
                if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Equal dates are rejected as well, so a confirmed range always spans at least
                    // one day. Setting e.Cancel keeps the dialog open so the user can correct the
                    // dates.
                    if (this.dateVon.Value.Date < this.dateBis.Value.Date)
                    {
                        e.Cancel = false;
                    }
                    else if (this.dateVon.Value.Date > this.dateBis.Value.Date)
                    {
                        MessageBox.Show("Bitte prüfen Sie ihre Eingabe!\nDas Datum \"Von\" sollte vor dem Datum \"Bis\" liegen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else if (this.dateVon.Value.Date == this.dateBis.Value.Date)
                    {
                        MessageBox.Show("Bitte prüfen Sie ihre Eingabe!\nDas Datum \"Von\" sollte vor dem Datum \"Bis\" liegen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }                    
                }            
        }

        private void cbAlleAnlagegüterAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            // Protecting dateVon locks the start date while the checkbox is ticked. The checkbox
            // value is only passed on in the AnlageJahresSpiegel path.
            if (this.cbAlleAnlagegüterAnzeigen.Checked)
            {
                this.dateVon.Protected = true;
            }
            else
            {
                this.dateVon.Protected = false;
            }
        }
	}
}
