/*
 * Asks for a date range and a new-additions-only option, then prints the additions (Zugänge)
 * report for that range once the dialog closes with OK. The constructor sets the start to the
 * earliest purchase date in the asset table and the end to today. Closing with OK is refused
 * unless the start lies strictly before the end. The report is started from OnClosed, after the
 * close has been accepted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using FormularModul;

using WindowsControlLibrary;

namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Zusammenfassung für ZugängeDruckDialog.
	/// </summary>
	public class ZugängeDruckDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.DB_Connection dbConn;
		
		// kennzeichnet ob die Anlagedaten von
		// aussen geändert worde sind ...
		private bool anyDateModified;
		/// <summary>
		/// Holds the start date set during construction, so the Validated handlers can tell whether
		/// the user changed dateVon.
		/// </summary>
		private DateTime Von;

        private FenvitoLabel laVon;
        private FenvitoLabel laBis;
        private FenvitoLabel label3;
        private FenvitoDatePicker dateVon;
        private FenvitoDatePicker dateBis;
        private CheckBox cbNurNeuzugänge;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ZugängeDruckDialog()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // MIN over an empty table, or over only null purchase dates, yields NULL. Either no
            // row or a null value falls back to today as the start date.
            using(DataReaderEx dr = dbConn.getResultReaderEx(@"SELECT (Min(dateKaufdatum)) AS dateAbschreibung FROM `anlagegut`"))
            {
                if(dr.Read())
                {
                    if(!dr.IsDBNull("dateAbschreibung"))
                        this.dateVon.Value = dr.GetDateTime("dateAbschreibung");
                    else
                        this.dateVon.Value = DateTime.Now.Date;
                }
                else
                    this.dateVon.Value = DateTime.Now.Date;

                // Von is read after the fallback, so it matches what the picker first shows.
                this.Von = this.dateVon.Value.Date;

                this.dateBis.Value = DateTime.Now.Date;
            }
        }

        #region Von Windows Form-Designer generierter Code
        /// <summary>
        /// InitializeComponent ist für Designerunterstützung erforderlich.
        /// Der Code dieser Methode darf nicht mit einem Codeeditor bearbeitet werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.laVon = new WindowsControlLibrary.FenvitoLabel();
            this.laBis = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.dateVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbNurNeuzugänge = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(16, 60);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(32, 21);
            this.laVon.TabIndex = 1002;
            this.laVon.Text = "Von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(159, 60);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(29, 21);
            this.laBis.TabIndex = 1002;
            this.laBis.Text = "Bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(272, 46);
            this.label3.TabIndex = 1005;
            this.label3.Text = "Es werden alle für den gewählten Zeitraum vorliegende Zugänge gelistet.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dateVon
            // 
            this.dateVon.AllowEmpty = false;
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(50, 60);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(86, 21);
            this.dateVon.TabIndex = 1006;
            this.dateVon.Validated += new System.EventHandler(this.dateVon_Validated);

            // 
            // dateBis
            // 
            this.dateBis.AllowEmpty = false;
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(189, 60);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(86, 21);
            this.dateBis.TabIndex = 1007;
            this.dateBis.Validated += new System.EventHandler(this.dateBis_Validated);
            //
            // cbNurNeuzugänge
            //
            this.cbNurNeuzugänge.AutoSize = true;
            this.cbNurNeuzugänge.Location = new System.Drawing.Point(19, 92);
            this.cbNurNeuzugänge.Name = "cbNurNeuzugänge";
            this.cbNurNeuzugänge.Size = new System.Drawing.Size(170, 19);
            this.cbNurNeuzugänge.TabIndex = 1008;
            this.cbNurNeuzugänge.Text = "nur Neuzugänge anzeigen";
            this.cbNurNeuzugänge.UseVisualStyleBackColor = true;
            // 
            // ZugängeDruckDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(291, 153);
            this.Controls.Add(this.cbNurNeuzugänge);
            this.Controls.Add(this.dateBis);
            this.Controls.Add(this.dateVon);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.laVon);
            this.Controls.Add(this.laBis);
            this.Name = "ZugängeDruckDialog";
            this.Text = "Zugänge drucken";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZugängeDruckDialog_FormClosing);
            this.Controls.SetChildIndex(this.laBis, 0);
            this.Controls.SetChildIndex(this.laVon, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.dateVon, 0);
            this.Controls.SetChildIndex(this.dateBis, 0);
            this.Controls.SetChildIndex(this.cbNurNeuzugänge, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region events
        /// <summary>
        /// anyDateModified is set when either date differs from its default and cleared only when
        /// both match again. The two Validated handlers mirror each other, so each must check the
        /// other picker before clearing.
        /// </summary>
        private void dateVon_Validated(object sender, EventArgs e)
        {
            if(this.dateVon.Value.Date != this.Von.Date)
                this.anyDateModified = true;
            else
            {
                if(this.dateBis.Value.Date == DateTime.Now.Date)
                        this.anyDateModified = false;
            }
        }

        private void dateBis_Validated(object sender, EventArgs e)
        {
            // The "today" in this comparison is the current date when validation runs, not when
            // the dialog was built.
            if(this.dateBis.Value.Date != DateTime.Now.Date)
                this.anyDateModified = true;
            else
            {
                if(this.dateVon.Value.Date == this.Von.Date)
                    this.anyDateModified = false;
            }
        }
        
        
        private void ZugängeDruckDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(this.DialogResult == DialogResult.OK)
            {
                // If Von and Bis fall on the same day, the message appears and the dialog stays
                // open. Only a range spanning at least one day passes.
                if(this.dateVon.Value.Date < this.dateBis.Value.Date)
                    e.Cancel = false;
                else if(this.dateVon.Value.Date > this.dateBis.Value.Date)
                {
                    MessageBox.Show("Bitte prüfen Sie ihre Eingabe!\nDas Datum \"Von\" sollte vor dem Datum \"Bis\" liegen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
                else if(this.dateVon.Value.Date == this.dateBis.Value.Date)
                {
                    MessageBox.Show("Bitte prüfen Sie ihre Eingabe!\nDas Datum \"Von\" sollte vor dem Datum \"Bis\" liegen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            }
        }
        
        protected override void OnClosed(EventArgs e)
        {
            if(this.DialogResult == DialogResult.OK)
            {
                // Runs only after the close succeeded. It passes the picker values, an empty
                // string and the checkbox state. A Cancel close prints nothing.
                ZugängeDruck.Zugänge(this.dateVon.Value, this.dateBis.Value, "", cbNurNeuzugänge.Checked);
            }
            
            base.OnClosed (e);
        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            
            base.Dispose( disposing );
        }
    }
}
