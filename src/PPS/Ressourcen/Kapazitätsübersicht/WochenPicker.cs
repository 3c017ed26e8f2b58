/*
 * A week-selection control that holds one Monday-to-Sunday range in two date pickers and shows its
 * calendar week number in a label between them. Every path, whether the initial call, the back and
 * forward buttons or an edit in either picker, ends in DateBerechnung, which recomputes both
 * pickers and the label from a single date. When a picker is emptied, its handler substitutes the
 * database's current date. Subscribers to DateChange are notified only when the start picker's
 * content changes and holds a value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Fenvito.Globalization;

using Benutzerverwaltung;
using WindowsControlLibrary;
using Unternehmensstruktur;
using PersonalModul;


namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// Summary description for WochenPicker.
	/// </summary>
	public class WochenPicker : System.Windows.Forms.UserControl, WindowsControlLibrary.IEmptyableControl
	{
		private WindowsControlLibrary.FenvitoDatePicker ucDateVon;
		private WindowsControlLibrary.FenvitoDatePicker ucDateBis;
		private System.Windows.Forms.Button buWoZurück;
		private System.Windows.Forms.Button buWoVor;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoLabel lbKw;
		private Benutzerverwaltung.User user;
		/// <summary>
		/// Backing delegate for DateChange; it is invoked only from ucDateVon_ContentChanged.
		/// </summary>
		private System.EventHandler bw;
		public event System.EventHandler DateChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{ this.bw += value; }
		
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{ this.bw -= value; }
		}

		/// <summary>
		/// When no current user exists, user stays null, so InitWochenPicker must not be called on
		/// such an instance.
		/// </summary>
		public WochenPicker()
		{
		    //
		    // Required for Windows Form Designer support
		    //
		    InitializeComponent();

		    if (Benutzerverwaltung.User.Current == null)
		    {
		        return;
		    }

		    this.user = Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Shows the week containing the database's current date, taken through the user captured
		/// in the constructor.
		/// </summary>
		public void InitWochenPicker() { 
			DateTime tmpdatum = new DateTime();
			tmpdatum=user.Datenbankverbindung.GetDate();
            this.DateBerechnung(tmpdatum);
		}

		private void buWoVor_Click(object sender, System.EventArgs e)
		{
                try
                {
                    // An empty picker throws, and the catch below swallows it, so the click does
                    // nothing.
                    if (this.ucDateVon.FenvitoValue == null || this.ucDateBis.FenvitoValue == null)
                    {
                        throw new FenvitoRecordNotFoundException();
                    }
                    // The end date is a Sunday, so adding 7 gives the next Sunday, which
                    // DateBerechnung maps to the following Monday-to-Sunday week.
                    this.DateBerechnung(this.ucDateBis.Value.AddDays(7));
                }
                catch (FenvitoRecordNotFoundException) { ; }
		}

		private void buWoZurück_Click(object sender, System.EventArgs e)
		{
            try
            {
                if (this.ucDateVon.FenvitoValue == null || this.ucDateBis.FenvitoValue == null)
                {
                    throw new FenvitoRecordNotFoundException();
                }
                // The start date is a Monday, so subtracting 7 lands on the previous Monday and
                // selects the week before.
                this.DateBerechnung(this.ucDateVon.Value.AddDays(-7));
            }
            catch (FenvitoRecordNotFoundException) { ; }
		}

		private void DateBerechnung(DateTime tmpdatum)
		{
            // DayOfWeek numbers Sunday as 0, so the general formula would give the following
            // Monday; Sunday is handled as the last day of its week instead.
            if (tmpdatum.DayOfWeek == DayOfWeek.Sunday)
            {
                ucDateVon.FenvitoValue = new FenvitoDate(tmpdatum.AddDays(-6));
                ucDateBis.FenvitoValue = new FenvitoDate(tmpdatum.AddDays(0));
            }
            else
            {
                // For a Wednesday (3): the start is offset by -3+1 = -2 (Monday) and the end by
                // -3+7 = +4 (Sunday).
                ucDateVon.FenvitoValue = new FenvitoDate(tmpdatum.AddDays(-(int)tmpdatum.DayOfWeek + 1));
                ucDateBis.FenvitoValue = new FenvitoDate(tmpdatum.AddDays(-(int)tmpdatum.DayOfWeek + 7));
            }
            System.Globalization.Calendar Cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            // The week number is taken from the Monday, with weeks starting Monday and the first
            // week of the year holding at least four days, so a week spanning a year boundary
            // shows one number.
            this.lbKw.Text = (Fenvito.Globalization.Sprachtools.Translate("Kalenderwoche: {0}", 
                Cal.GetWeekOfYear(this.ucDateVon.FenvitoValue.Date,
                System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday)));



		}

		/// <summary>
		/// Returns the start picker control itself, so callers read its current value and can also
		/// change it.
		/// </summary>
		public WindowsControlLibrary.FenvitoDatePicker GetDateWoBegin
		{
			get { return ucDateVon;}
		}

		private void ucDateBis_ContentChanged(object sender, System.EventArgs e)
		{
            try
            {
                if (this.ucDateBis.FenvitoValue == null)
                {
                    throw new FenvitoRecordNotFoundException();
                }

                // Changing the end date recomputes the week but does not raise DateChange.
                this.DateBerechnung(this.ucDateBis.FenvitoValue.Date);
            }
            catch (FenvitoRecordNotFoundException) {
                // "Heute" verwenden, wenn kein Datum verfügbar
                ucDateBis.FenvitoValue = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate());
                this.DateBerechnung(this.ucDateBis.FenvitoValue.Date);
            }
		}

		private void ucDateVon_ContentChanged(object sender, System.EventArgs e)
		{
            try
            {
                if (this.ucDateVon.FenvitoValue == null)
                {
                    throw new FenvitoRecordNotFoundException();
                }

                this.DateBerechnung(this.ucDateVon.FenvitoValue.Date);
                // Raised with null event data, and only after the week has been recomputed.
                if (bw != null)
                    bw(this, null);
            }
            catch (FenvitoRecordNotFoundException) {
                // "Heute" verwenden, wenn kein Datum verfügbar
                ucDateVon.FenvitoValue = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate());
                this.DateBerechnung(this.ucDateVon.FenvitoValue.Date);
            }
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ucDateVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.ucDateBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.buWoZurück = new System.Windows.Forms.Button();
            this.buWoVor = new System.Windows.Forms.Button();
            this.lbKw = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // ucDateVon
            // 
            this.ucDateVon.AllowEmpty = true;
            this.ucDateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateVon.Location = new System.Drawing.Point(32, 0);
            this.ucDateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.Name = "ucDateVon";
            this.ucDateVon.Protected = false;
            this.ucDateVon.Size = new System.Drawing.Size(88, 20);
            this.ucDateVon.TabIndex = 0;
            this.ucDateVon.ContentChanged += new System.EventHandler(this.ucDateVon_ContentChanged);
            // 
            // ucDateBis
            // 
            this.ucDateBis.AllowEmpty = true;
            this.ucDateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateBis.Location = new System.Drawing.Point(272, 0);
            this.ucDateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.Name = "ucDateBis";
            this.ucDateBis.Protected = false;
            this.ucDateBis.Size = new System.Drawing.Size(88, 20);
            this.ucDateBis.TabIndex = 1;
            this.ucDateBis.ContentChanged += new System.EventHandler(this.ucDateBis_ContentChanged);
            // 
            // buWoZurück
            // 
            this.buWoZurück.Location = new System.Drawing.Point(0, 0);
            this.buWoZurück.Name = "buWoZurück";
            this.buWoZurück.Size = new System.Drawing.Size(32, 20);
            this.buWoZurück.TabIndex = 2;
            this.buWoZurück.Text = "<";
            this.buWoZurück.Click += new System.EventHandler(this.buWoZurück_Click);
            // 
            // buWoVor
            // 
            this.buWoVor.Location = new System.Drawing.Point(360, 0);
            this.buWoVor.Name = "buWoVor";
            this.buWoVor.Size = new System.Drawing.Size(32, 20);
            this.buWoVor.TabIndex = 3;
            this.buWoVor.Text = ">";
            this.buWoVor.Click += new System.EventHandler(this.buWoVor_Click);
            // 
            // lbKw
            // 
            this.lbKw.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbKw.Location = new System.Drawing.Point(120, 0);
            this.lbKw.Name = "lbKw";
            this.lbKw.Size = new System.Drawing.Size(152, 23);
            this.lbKw.TabIndex = 4;
            // 
            // WochenPicker
            // 
            this.Controls.Add(this.lbKw);
            this.Controls.Add(this.buWoVor);
            this.Controls.Add(this.buWoZurück);
            this.Controls.Add(this.ucDateBis);
            this.Controls.Add(this.ucDateVon);
            this.Name = "WochenPicker";
            this.Size = new System.Drawing.Size(392, 20);
            this.ResumeLayout(false);

		}
		#endregion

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
		#region IEmptyableControl-Implementierung
		/// <summary>
		/// Leert das Control und alle Unter-Controls
		/// </summary>
		public void Empty()
		{
		}
		#endregion
	}
}
