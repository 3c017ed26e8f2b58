/*
 * A user control for choosing a booking period. The user can type month and year into two integer
 * boxes or pick a period from a search dialog, and a read-only box shows the period number and
 * status. Typing marks the control as modified only when a focused, unprotected box changes.
 * Validation then builds a BuchungPeriode from month and year and assigns it through the
 * BuchPeriode setter. That setter refreshes all three boxes and raises AuswahlGeändert. The search
 * button and the search key both route the dialog's result through the same setter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Komplex-Control BuchPeriodePicker
	/// Basiert auf zwei Integer-TextBoxen, einem Anzeigefeld und einer Suchen-Schaltfläche. 
	/// </summary> 
	public class BuchPeriodePicker : System.Windows.Forms.UserControl,IProtectableControl, IValidatableControl, IContentchangeableControl
	{
		#region Variablen
		/// <summary>
		/// Shows the validation message on the control itself; every path that sets a period clears
		/// it first.
		/// </summary>
		private System.Windows.Forms.ErrorProvider error = new System.Windows.Forms.ErrorProvider(); 
		private System.ComponentModel.Container components;
		private System.EventHandler _eventHandlerContentChanged = null;
		private System.EventHandler _eventHandlerAuswahlGeändert = null;
		private IntegerTextBox tbBuchJahr;
		private User user;
		private BuchungPeriode buchPeriode;
		private FenvitoTextBox tbPeriodeArt;
		private IntegerTextBox tbBuchMonat;
		private bool isProtected = false; 
		private bool isValidating = false;
		protected FenvitoButton buSuchen;
		/// <summary>
		/// Set only by edits in a focused box while unprotected; OnValidating uses it to skip
		/// rebuilding the period when nothing was typed.
		/// </summary>
		private bool modified;

		
		#endregion
		#region Events
		public event EventHandler AuswahlGeändert 
		{
			add    {_eventHandlerAuswahlGeändert  = (System.EventHandler)System.Delegate.Combine(_eventHandlerAuswahlGeändert , value);}
			remove {_eventHandlerAuswahlGeändert  = (System.EventHandler)System.Delegate.Remove  (_eventHandlerAuswahlGeändert , value);}
		}
		#endregion

		#region Properties
		/// <summary>Aktiver Benutzer</summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public User User
		{
			set {this.user = value;}
			get {return User.Current;}
		}

		/// <summary>Aktuell ausgewählte Buchungsperiode</summary>
		public BuchungPeriode BuchPeriode
		{
			set
			{
				error.SetError(this,Fenvito.Globalization.Sprachtools.Translate(""));
				buchPeriode = value;
				if(value!=null)
				{
					string s;
					// The status label starts as "Gesperrt" for a locked period, and the first
					// matching branch below prefixes it. A locked following period therefore reads
					// "Folgeperiode Gesperrt", while the last fallback omits the locked marker.
					s = (value.Gesperrt==true?"Gesperrt":"");
					if(value.PeriodeStatus == BPStatus.Folgeperiode)
						s = "Folgeperiode " + s;
					else if(value.PeriodeStatus == BPStatus.Aktuell)
						s = "Akt.Periode " + s;
					else if(value.Jahresabschluss == Jahresabschluss.Vorläufig)
						s = "Vorjahr " + s;
					else if(value.PeriodeStatus == BPStatus.Vorperiode)
						s = "Vorperiode " + s;
					else if(value.PeriodeStatus == BPStatus.LtzMonVorjahr)
						s = "Ltz.Monat Vorjahr " + s;
					else s = "Abgeschl.Periode ";
					tbBuchMonat.Value = value.Monat;
					tbBuchJahr.Value = value.Jahr;
					// Combines PeriodeNr and the status label through the pattern {0}/{1}.
					tbPeriodeArt.Text = Fenvito.Globalization.Sprachtools.Translate("{0}/{1}",value.PeriodeNr,s);
				}
				else
				{
					tbBuchMonat.Text = Fenvito.Globalization.Sprachtools.Translate("");
					tbBuchJahr.Text = Fenvito.Globalization.Sprachtools.Translate("");
					tbPeriodeArt.Text = Fenvito.Globalization.Sprachtools.Translate("");
				}
				// Raised on every assignment, including null, so subscribers also learn when the
				// selection is cleared.
				OnAuswahlGeändert();
			}
			get{return buchPeriode;}
		}

		/// <summary>Ist das Control geschützt?</summary>
		public bool Protected
		{
			set
			{
				isProtected=value;
				tbBuchMonat.Protected=isProtected;
				tbBuchJahr.Protected=isProtected;
				buSuchen.Protected=isProtected;
				// The display box stays protected in every case because it only shows the computed
				// status text.
				tbPeriodeArt.Protected=true;
				this.TabStop=!isProtected;
			}
			get
			{
				return isProtected;
			}
		}

		/// <summary>Buchungsperiode per Buchungsperioden-ID setzen und abfragen</summary>
		public int PeriodeID
		{
			set
			{
				error.SetError(this,Fenvito.Globalization.Sprachtools.Translate(""));

				// An ID that fails the check clears the selection. Otherwise the period is loaded
				// for the current user, and the setter updates the display and raises
				// AuswahlGeändert.
				if(!DatensatzToolkit.IsValidID(value))
				{
					BuchPeriode=null;
				}
				else
				{
					BuchPeriode = new BuchungPeriode(User.Current, value);
				}
			}
			get
			{
				if(buchPeriode!=null)
				{
					return buchPeriode.ID;
				}
				else
				{
					// 0 signals that no period is selected.
					return 0;
				}
			}
		}
		#endregion

		#region Konstruktor
		public BuchPeriodePicker()
		{
			// Dieser Aufruf ist für den Windows.Forms-Komponenten-Designer erforderlich.
			InitializeComponent();
			// Lets the year box report its errors through this control.
			tbBuchJahr.ErrorProviderHost = this;
		}
		public BuchPeriodePicker(User user)
		{
			// Dieser Aufruf ist für den Windows.Forms-Komponenten-Designer erforderlich.
			InitializeComponent();
			
			this.user = User.Current;

			tbBuchJahr.ErrorProviderHost = this;
		}
		#endregion
		#region UserCode
		protected override void  Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BuchPeriodePicker));
			this.tbBuchJahr = new WindowsControlLibrary.IntegerTextBox();
			this.tbBuchMonat = new WindowsControlLibrary.IntegerTextBox();
			this.tbPeriodeArt = new WindowsControlLibrary.FenvitoTextBox();
			this.buSuchen = new WindowsControlLibrary.FenvitoButton();
			base.SuspendLayout();
			// 
			// tbBuchJahr
			// 
			this.tbBuchJahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchJahr.Format = null;
			this.tbBuchJahr.Location = new System.Drawing.Point(24, 0);
			this.tbBuchJahr.MaxLength = 11;
			this.tbBuchJahr.MaxValue = 2147483647;
			this.tbBuchJahr.MinValue = -2147483647;
			this.tbBuchJahr.Name = "tbBuchJahr";
			this.tbBuchJahr.Protected = false;
			this.tbBuchJahr.Size = new System.Drawing.Size(40, 21);
			this.tbBuchJahr.TabForwardHandling = true;
			this.tbBuchJahr.TabIndex = 1;
			this.tbBuchJahr.Text = "2003";
			this.tbBuchJahr.Value = 2003;
			this.tbBuchJahr.TextChanged += new System.EventHandler(this.OnContentChanged);
			// 
			// tbBuchMonat
			// 
			this.tbBuchMonat.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchMonat.Format = null;
			this.tbBuchMonat.Location = new System.Drawing.Point(0, 0);
			this.tbBuchMonat.MaxLength = 11;
			this.tbBuchMonat.MaxValue = 2147483647;
			this.tbBuchMonat.MinValue = -2147483647;
			this.tbBuchMonat.Name = "tbBuchMonat";
			this.tbBuchMonat.Protected = false;
			this.tbBuchMonat.Size = new System.Drawing.Size(24, 21);
			this.tbBuchMonat.TabForwardHandling = true;
			this.tbBuchMonat.TabIndex = 0;
			this.tbBuchMonat.Text = "12";
			this.tbBuchMonat.Value = 12;
			this.tbBuchMonat.TextChanged += new System.EventHandler(this.OnContentChanged);
			// 
			// tbPeriodeArt
			// 
			this.tbPeriodeArt.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tbPeriodeArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbPeriodeArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPeriodeArt.Location = new System.Drawing.Point(80, 0);
			this.tbPeriodeArt.Name = "tbPeriodeArt";
			this.tbPeriodeArt.Protected = false;
			this.tbPeriodeArt.Size = new System.Drawing.Size(192, 20);
			this.tbPeriodeArt.TabForwardHandling = true;
			this.tbPeriodeArt.TabIndex = 3;
			this.tbPeriodeArt.Text = "";
			// 
			// buSuchen
			// 
			this.buSuchen.CausesValidation = false;
			this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
			this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buSuchen.Location = new System.Drawing.Point(64, 0);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Protected = false;
			this.buSuchen.Size = new System.Drawing.Size(17, 21);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.TabStop = false;
			this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
			// 
			// BuchPeriodePicker
			// 
			this.Controls.Add(this.buSuchen);
			this.Controls.Add(this.tbPeriodeArt);
			this.Controls.Add(this.tbBuchJahr);
			this.Controls.Add(this.tbBuchMonat);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "BuchPeriodePicker";
			this.Size = new System.Drawing.Size(272, 24);
			base.ResumeLayout(false);
		}

		protected void OnContentChanged(object sender, System.EventArgs e)
		{
			
			// ContentChanged fires for every text change. Only a change in a focused box marks the
			// input as modified, so text written by the BuchPeriode setter into an unfocused box
			// does not force revalidation.
			if(((Control)sender).Focused==true&&!Protected)
				modified=true;

			if(_eventHandlerContentChanged!=null)
			{
				_eventHandlerContentChanged(this,new System.EventArgs());
			}
		}

		protected void OnAuswahlGeändert()
		{
			if(_eventHandlerAuswahlGeändert!=null)
			{
				_eventHandlerAuswahlGeändert(this,new System.EventArgs());
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// A protected control never cancels validation, and it returns before
			// base.OnValidating, so Validating subscribers are not called.
			if(isProtected)
				return;

			#region Eingabe prüfen

			try
			{
				// Unchanged input passes without a lookup, so a period assigned in code stays as
				// it is.
				if(modified==false)
				{
					base.OnValidating (e);
					return;
				}

				// An empty month or year clears the selection. Otherwise the BuchungPeriode
				// constructor looks up the period, and any exception it throws cancels validation
				// and shows the message. Because modified then stays true, the next validation
				// tries again.
				if(tbBuchMonat.Text==""||tbBuchJahr.Text=="")
				{
					BuchPeriode=null;
				}
				else
				{
					BuchPeriode = new BuchungPeriode(User.Current,tbBuchMonat.Value,tbBuchJahr.Value);
				}

				error.SetError(this,Fenvito.Globalization.Sprachtools.Translate(""));
				modified=false;
			}
			catch(Exception)
			{
				e.Cancel = true;
				error.SetError (this, Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Buchungsperiode ein."));
			}
			base.OnValidating (e);
			#endregion
		}

		public bool ValidateAndAcceptChanges()
		{
			// Guards against reentry: a nested call during validation reports success without
			// validating a second time.
			if (isValidating)
				return true;
			
			isValidating = true;
						
			CancelEventArgs e = new CancelEventArgs();
			OnValidating (e);	
			isValidating = false;
			return (!e.Cancel);			
		}

		private void buSuchen_Click(object sender, System.EventArgs e)
		{
			Suchen();
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey (FenvitoKeyActions.Suchen))
			{
				Suchen ();
				// Returning false leaves the key unhandled, so normal key processing continues
				// after the dialog.
				return false;
			}
			else
				return base.ProcessCmdKey (ref msg, keyData);
		}

		private bool Suchen()
		{
			if(Protected)
				return false;
			// The dialog is disposed when it closes; only an OK result applies its selected period
			// through the setter.
			using (BuchPeriodeSuchDialog dlg = new BuchPeriodeSuchDialog())
			if(dlg.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{	
				BuchPeriode = dlg.AusgewähltePeriode;
				return true;
			}
			else
				return false;
		}
		#endregion

		/// <summary>Inhalt geändert</summary>
		public event System.EventHandler ContentChanged 
		{
			add    {_eventHandlerContentChanged  = (System.EventHandler)System.Delegate.Combine(_eventHandlerContentChanged , value);}
			remove {_eventHandlerContentChanged  = (System.EventHandler)System.Delegate.Remove  (_eventHandlerContentChanged , value);}
		}
	}
}
