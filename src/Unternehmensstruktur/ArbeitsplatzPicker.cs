/*
 * A picker control that lets the user choose a workplace (Arbeitsplatz) by typing its number or
 * through a search dialog. Every way of setting a value ends in the Arbeitsplatz setter: typed
 * text and Text go through ArbeitsplatzNummer, and DatensatzID and the dialog result do too. That
 * setter stores the record, fills the number and description boxes and raises the
 * selection-changed event. On Validating the typed number is resolved again; failures show an
 * error message and cancel validation, so focus stays in the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;

namespace Unternehmensstruktur
{
	/// <summary>
	/// Kombiniert die Eingabebox mit dem AuswahlDialog
	/// </summary>
	public class ArbeitsplatzPicker : WindowsControlLibrary.BasePicker
    {
        private Arbeitsplatz aktArbeitsplatz;
        private System.ComponentModel.Container components;
        private string arbeitsplatznummer = "";

        #region Konstruktoren
        /// <summary>
        /// Initialisiert den ArbeitsplatzPicker.
        /// </summary>
        public ArbeitsplatzPicker() : base(true)
        {
        	InitializeComponent();
        }
        #endregion
        #region Eigenschaften für Mustereingabe
        /// <summary>
        /// Gibt an, ob das Control den Fokus hat.
        /// </summary>
        public bool getFocus
        {
        	// Reports only whether the number box has focus, not the whole control.
        	get
        	{
        		return tbNummer.Focused;
        	}
        }
        /// <summary>
        /// Setzt den Fokus auf das Control.
        /// </summary>
        public void setFocus()
        {
            tbNummer.Focus();
        }

        #endregion
        #region Art Controller

        /// <summary>
        /// Gibt die Arbeitsplatznummer an/oder setzt sie.
        /// </summary>
        public string ArbeitsplatzNummer
        {
            // Returns the raw text of the number box, which may not match a loaded record while
            // the user is still typing.
            get
            {
				return tbNummer.Text;
            }
            set
            {
                try
                {
                    // A non-empty number is loaded and passed to the Arbeitsplatz setter, which
                    // refreshes both boxes and raises the event. Null or empty clears the
                    // selection the same way.
                    if (value != null && value != "")
                    {
                        Arbeitsplatz newArbeitsplatz = Arbeitsplatz.Load(value);
                        this.Arbeitsplatz = newArbeitsplatz;
                    }
                    else
                    {
                        this.Arbeitsplatz = null;
                    }
                    this.arbeitsplatznummer = value;
                }
                catch(Exception ex)
                {
                    // On failure the selection is dropped but the typed text is kept visible, and
                    // listeners are told of the change. The exception is then rethrown, so
                    // ArbeitsplatzPicker_Validating can choose its handler by exception type.
                    aktArbeitsplatz = null;
                    tbNummer.Text = value;
                    OnAuswahlGeändert();
                    throw ex;
                }

            }
        }
        /// <summary>
        /// Setzt und gibt den Arbeitsplatz
        /// </summary>
        public Arbeitsplatz Arbeitsplatz
        {
            set
            {
                // Both branches end in OnAuswahlGeändert, so listeners see a cleared selection as
                // well as a new one.
                aktArbeitsplatz = value;
                if(value!=null)
                {
                	tbNummer.Text =aktArbeitsplatz.Nummer.ToString();
					tbBezeichnung.Text=aktArbeitsplatz.Bezeichnung;
                }
                else
                {
                	tbNummer.Text =Fenvito.Globalization.Sprachtools.Translate("");
					tbBezeichnung.Text=Fenvito.Globalization.Sprachtools.Translate("");
                }
                OnAuswahlGeändert();
            }
            get
            {
                return aktArbeitsplatz; 
            }
        }

        /// <summary>
        /// Gibt die Arbeitsplatznummer aus und setzt sie.
        /// </summary>
        public override int DatensatzID
        {
            get
            {
                // GetNullSafeID maps the current Arbeitsplatz, which may be null, to an ID.
                return DatensatzToolkit.GetNullSafeID(Arbeitsplatz);
            }
            set
            {
                // Only IDs that IsValidID accepts construct a record. Any other value clears the
                // selection.
                if (DatensatzToolkit.IsValidID(value))
                    Arbeitsplatz = new Arbeitsplatz(value);
                else
                    Arbeitsplatz = null;
            }
        }

        /// <summary>
		/// Überprüfung der Eingabe, setzt die Arbeitsplatznummer anhand der Texteingabe.
        /// </summary>
        protected override void PickerValidating()
        {
            // Re-resolves whatever the user typed. Exceptions raised here reach the Validating
            // handler below.
            ArbeitsplatzNummer = this.tbNummer.Text;
        }
        /// <summary>
        /// Fenster zur Suche eines Arbeitsplatzes wird geöffnet.
        /// </summary>
		/// <returns>TRUE wenn OK im Such-Fenster geklickt wurde.</returns>
        protected override bool Suchen()
        {
			//Uebergibt die Eingabe an Suchformular (sofern stimmt)
			using(ArbeitsplatzFormular f = new ArbeitsplatzFormular(true, tbNummer.Text))
			{
				// Only OK adopts the dialog's choice, and the return value tells the base picker
				// whether anything was picked.
				if(f.ShowDialog()==DialogResult.OK)
				{
					Arbeitsplatz=f.GewaehlterArbeitsplatz;
					return true;
				}
			}
			return false;
        }

        #endregion

        /// <summary>
        /// Gibt die Textbox des Arbeitsplatzes an.
        /// </summary>
        public override string Text
        {
        	get
        	{
        		return tbNummer.Text;
        	}
        	set
        	{
        		// Setting Text loads the record through ArbeitsplatzNummer instead of just writing
        		// the box, so it can throw for an unknown number.
        		this.ArbeitsplatzNummer = value;
        	}
        }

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
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			// 
			// BetriebsmittelPicker
			// 
			this.Name = "BetriebsmittelPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.ArbeitsplatzPicker_Validating);
		}

		#endregion

		/// <summary>
		/// ApplicationException also clears the stored record and the description. FormatException
		/// and ArgumentNullException only show the error. In all three cases e.Cancel keeps focus
		/// in the picker, and any other exception type is not caught here.
		/// </summary>
		private void ArbeitsplatzPicker_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				PickerValidating();
			}
			catch(ApplicationException)
			{
				aktArbeitsplatz=null;
				tbBezeichnung.Text=Fenvito.Globalization.Sprachtools.Translate("");
				this.error.SetError(this,Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}
			catch(FormatException)
			{
				this.error.SetError(this,Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}
			catch(ArgumentNullException)
			{
				this.error.SetError(this,Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}
		}
    }
}
