/*
 * Shows a top-most progress window with two bars. The inner bar counts steps within the current
 * stage, and the outer bar counts finished stages. Callers call EinzelInkrementieren repeatedly
 * with the stage's step count; when the inner count reaches that number, the inner bar resets and
 * the outer bar moves up by one. A one-second timer adds a second to an elapsed-time label and is
 * stopped when the form closes. Setting Aktion changes the caption and repaints at once, and the
 * Application.DoEvents calls let the window handle pending messages between progress calls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Import.FenvitoProjektTechnologieImport{
	public class Ladebalken : System.Windows.Forms.Form{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Starts at midnight and only its time of day is shown, so it works as an elapsed-time
		/// counter; after 24 hours the display wraps back to 00:00:00.
		/// </summary>
		private DateTime Zeit = new DateTime(2006,1,1,0,0,0);
		private WindowsControlLibrary.FenvitoLabel lblZeitBeschriftung;
		private WindowsControlLibrary.FenvitoLabel lblZeit;
		private System.Windows.Forms.ProgressBar pbLadebalkenGesamt;
		
		private System.Windows.Forms.ProgressBar pbLadebalkenEinzel;
		/// <summary>
		/// Both start at 0. aktgesamtschritt counts finished stages for the outer bar, and
		/// akteinzelschritt counts steps within the current stage for the inner bar.
		/// </summary>
		private int aktgesamtschritt, akteinzelschritt;

		private WindowsControlLibrary.FenvitoLabel lblCounter;
		private WindowsControlLibrary.FenvitoLabel lblLaden;
		
		/// <summary>
		/// Only the exact string "FürImport" enables the inner bar; any other value leaves just the
		/// outer bar enabled.
		/// </summary>
		public Ladebalken(int GesamtSchritte, string LadeBalken){
			InitializeComponent();
			if(LadeBalken == "FürImport"){
				this.pbLadebalkenEinzel.Enabled = true;
				this.pbLadebalkenGesamt.Enabled = true;
			}else{
				this.pbLadebalkenEinzel.Enabled = false;
				this.pbLadebalkenGesamt.Enabled = true;
			}
			// One spare step is added, so 3 stages give Maximum 4 and the outer bar stands at 3 of
			// 4 after the third stage completes.
			this.pbLadebalkenGesamt.Maximum = GesamtSchritte + 1;
			// A step count of zero or less falls back to Maximum 1.
			if(GesamtSchritte <= 0){
				this.pbLadebalkenGesamt.Maximum = 1;
			}
			// The timer starts straight away and ticks every 1000 ms, so the elapsed time counts
			// from construction, not from when the form is shown.
			timer = new System.Windows.Forms.Timer();
			timer.Tick += new System.EventHandler(this.timer_Tick);
			timer.Interval = 1000;
			timer.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			// The timer is created in the constructor rather than through components, so it has to
			// be disposed separately here.
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
				if (timer != null){
					timer.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent (){
			this.pbLadebalkenEinzel = new System.Windows.Forms.ProgressBar();
			this.lblLaden = new WindowsControlLibrary.FenvitoLabel();
			this.lblZeitBeschriftung = new WindowsControlLibrary.FenvitoLabel();
			this.lblZeit = new WindowsControlLibrary.FenvitoLabel();
			this.pbLadebalkenGesamt = new System.Windows.Forms.ProgressBar();
			this.lblCounter = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// pbLadebalkenEinzel
			// 
			this.pbLadebalkenEinzel.Location = new System.Drawing.Point(32, 80);
			this.pbLadebalkenEinzel.Name = "pbLadebalkenEinzel";
			this.pbLadebalkenEinzel.Size = new System.Drawing.Size(392, 12);
			this.pbLadebalkenEinzel.TabIndex = 0;
			//
			// lblLaden
			//
			this.lblLaden.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lblLaden.Location = new System.Drawing.Point(40, 19);
			this.lblLaden.Name = "lblLaden";
			this.lblLaden.Size = new System.Drawing.Size(384, 23);
			this.lblLaden.TabIndex = 0;
			this.lblLaden.Text = "Lade Ressourcen...";
			this.lblLaden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// lblZeitBeschriftung
			// 
			this.lblZeitBeschriftung.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblZeitBeschriftung.Location = new System.Drawing.Point(144, 48);
			this.lblZeitBeschriftung.Name = "lblZeitBeschriftung";
			this.lblZeitBeschriftung.Size = new System.Drawing.Size(112, 16);
			this.lblZeitBeschriftung.TabIndex = 1;
			this.lblZeitBeschriftung.Text = "Verstrichene Zeit:";
			// 
			// lblZeit
			// 
			this.lblZeit.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblZeit.Location = new System.Drawing.Point(256, 48);
			this.lblZeit.Name = "lblZeit";
			this.lblZeit.Size = new System.Drawing.Size(56, 16);
			this.lblZeit.TabIndex = 2;
			this.lblZeit.Text = "00:00:00";
			// 
			// pbLadebalkenGesamt
			// 
			this.pbLadebalkenGesamt.Location = new System.Drawing.Point(32, 104);
			this.pbLadebalkenGesamt.Name = "pbLadebalkenGesamt";
			this.pbLadebalkenGesamt.Size = new System.Drawing.Size(392, 12);
			this.pbLadebalkenGesamt.TabIndex = 3;
			//
			// lblCounter
			//
			this.lblCounter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCounter.Location = new System.Drawing.Point(136, 64);
			this.lblCounter.Name = "lblCounter";
			this.lblCounter.Size = new System.Drawing.Size(184, 16);
			this.lblCounter.TabIndex = 4;
			this.lblCounter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Ladebalken
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 131);
			this.Controls.Add(this.lblCounter);
			this.Controls.Add(this.pbLadebalkenGesamt);
			this.Controls.Add(this.lblZeit);
			this.Controls.Add(this.lblZeitBeschriftung);
			this.Controls.Add(this.lblLaden);
			this.Controls.Add(this.pbLadebalkenEinzel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "Ladebalken";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte warten ...";
			this.TopMost = true;
			// Closing stops the timer so no further ticks update the time label once the form is
			// closing.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Ladebalken_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Es wird hier ein Progressbar mit timer beschriftet, sobald mann
		/// einen String in Aktion schreibt wird dieser über dem progressbar angezeigt.
		/// Wenn zb die Aktion "Pruefe Verzeichnis1" ist wird die bis zur aendernung angezeigt.
		/// </summary>
		public string Aktion{
			// Returns the label text produced by the setter's Sprachtools.Translate call, which
			// need not equal the string that was assigned.
			get{
				return this.lblLaden.Text;
			}
			set{
				this.lblLaden.Text = Sprachtools.Translate("{0}...",value);
				// Repainting at once lets the new caption appear even while the caller keeps the
				// message loop busy.
				this.Refresh();
			}
		}
		#endregion

		/// <summary>
		/// Each call adds one step and sets Maximum to einzelschritte. With 3, the first two calls
		/// show 1 and 2 of 3; the third reaches 3, then resets the bar, counter and step count to 0
		/// and moves the outer bar up. A count of zero or less changes no step and only pumps
		/// messages.
		/// </summary>
		public void EinzelInkrementieren(int einzelschritte){
			this.pbLadebalkenEinzel.Maximum = einzelschritte;
			if(einzelschritte > 0){
				try{
				if(akteinzelschritt < einzelschritte){
					akteinzelschritt ++;
					pbLadebalkenEinzel.Value = akteinzelschritt;
					lblCounter.Text = Sprachtools.Translate("{0} von {1}",akteinzelschritt, this.pbLadebalkenEinzel.Maximum.ToString());
				}
				if(akteinzelschritt >= einzelschritte ){
					pbLadebalkenEinzel.Value = 0;
					lblCounter.Text = Sprachtools.Translate("");
					akteinzelschritt = 0;
					this.Inkrementieren();
				}
				}catch(Exception){
					this.pbLadebalkenEinzel.Value = 0;
					this.lblCounter.Text = Sprachtools.Translate("");
					akteinzelschritt = 0;
					this.Inkrementieren();
				}
			}
			Application.DoEvents();
		}
	
		/// <summary>
		/// Called only from EinzelInkrementieren, once per finished stage. It does not compare the
		/// new value with the outer bar's Maximum.
		/// </summary>
		private void Inkrementieren(){
			Application.DoEvents();
			aktgesamtschritt ++;
			pbLadebalkenGesamt.Value = aktgesamtschritt;
			this.Refresh();
		}

		/// <summary>
		/// Each tick adds exactly one second. Because a Windows Forms timer only fires while
		/// messages are processed, the shown time falls behind whenever the message loop is
		/// blocked.
		/// </summary>
		private void timer_Tick(object sender,EventArgs e){
			Zeit = Zeit.AddSeconds(1);
			lblZeit.Text = Zeit.ToLongTimeString();
			this.Refresh();
		}

		private void Ladebalken_Closing(object sender, System.ComponentModel.CancelEventArgs e){
			timer.Enabled = false;
		}

		public void MouseLoad(bool laden){
			if(laden){
				Cursor.Current = Cursors.WaitCursor;
			}else{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
