/*
 * Lets a user pick a technology position by number or through a search dialog; only the
 * Arbeitsgang position type is handled, and for any other type the position stays null. Leaving
 * the number field runs PickerValidating, which assigns TechnologiePositionNummer. That setter
 * builds an Arbeitsgang from the number and hands it to TechnologiePosition, whose setter fills
 * the number and description boxes and raises the selection-changed event. Load errors are
 * rethrown and turned into error messages and cancelled validation by the two Validating handlers.
 * Once an Arbeitsgang is loaded, the description is editable and its edits are written straight
 * into that Arbeitsgang.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using Fenvito;
using Fenvito.Data;

namespace PPS
{
	/// <summary>
	/// Beschreibung für TechnologiePositionPicker.
	/// </summary>
	public class TechnologiePositionPicker : BasePicker
	{
		/// <summary>
		/// Loaded Arbeitsgang; TechnologiePosition exposes it only while PositionsTyp is
		/// Arbeitsgang.
		/// </summary>
		private Arbeitsgang aktArbeitsgang = null;
		private PositionsTyp aktPositionTyp;
		/// <summary>
		/// Last number given to the TechnologiePositionNummer or Text setter; only the
		/// TechnologiePositionNummer setter reads it, to build the Arbeitsgang.
		/// </summary>
		private string technologiepositionnummer="";
		/// <summary>
		/// 	Definiert das Control, ob nur ein Arbeitsgang
		/// 	eingegeben werden kann.
		/// </summary>
		public Boolean NurEinmalAuswählen = true;
		/// <summary>
		/// Set only when a number failed to load; a successful load from the
		/// TechnologiePositionNummer setter resets it.
		/// </summary>
		private bool techPosNichtGefunden = false;

		/// <summary>
		/// Created in the constructor; OnNummerValidating, OnBezeichnungChanged and
		/// ResetErrorProvider report through it, while TechnologiePositionPicker_Validating uses
		/// error.
		/// </summary>
		protected System.Windows.Forms.ErrorProvider errorProvider;

		private System.ComponentModel.Container components = null;


		public TechnologiePositionPicker() : base(true)
		{
			InitializeComponent();
		
			errorProvider= new ErrorProvider();
			// No Arbeitsgang is loaded yet, so number and search start unlocked and the
			// description locked.
			UpdateControls();
		}

		public Boolean getFocus
		{
			get
			{
				return this.tbNummer.Focused;
			}
		}

		public void setFocus()
		{
			this.tbNummer.Select();
			this.tbNummer.Focus();
		}

		[ DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden ) ]
		public string TechnologiePositionNummer
		{
			get
			{
				return this.tbNummer.Text;
			}
			set
			{
				//überspringen, wenn neue Technologieposition gleich alter Technologieposition ist...
				try
				{
					// Skips reloading when the loaded position already has this number; for any
					// type other than Arbeitsgang the getter returns null, so the branch always
					// runs.
					if ((this.TechnologiePosition == null) || this.TechnologiePosition.Nummer != value)
					{
					
						technologiepositionnummer = value;
						if (value != null && value != "")
						{
							// Wenn das die Nummer eines Arbeitsgangs ist
							if (this.PositionsTyp == PositionsTyp.Arbeitsgang)
							{
								// The TechnologiePosition setter then fills both boxes and raises
								// OnAuswahlGeändert.
								this.TechnologiePosition = new Arbeitsgang(technologiepositionnummer);
								this.techPosNichtGefunden = false;
							}
							else
							{
								this.techPosNichtGefunden = false;
							}
						}
						// This is the complement of the branch above that goes through the
						// TechnologiePosition setter, so the event is raised once per change,
						// including when the number is cleared.
						if (this.PositionsTyp != PositionsTyp.Arbeitsgang || value == null || value == "")
						{
							base.OnAuswahlGeändert();
						}
					}
				}
				catch (Exception ex)
				{
					// Keeps the typed text visible and marks it as not found before rethrowing to
					// the Validating handlers.
					tbNummer.Text = value;
					this.tbBezeichnung.Text = Sprachtools.Translate("");
					techPosNichtGefunden = true;

					// With NurEinmalAuswählen set, the previously loaded Arbeitsgang is kept after
					// a failed load.
					if (!NurEinmalAuswählen)
					{
						TechnologiePosition = null;
					}
					throw (ex);
				}

				// Only "" clears the fields and the position; null leaves them as they are.
				if (value == "")
				{
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
					TechnologiePosition = null;
				}
			}
		}

		[ DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden ) ]
		public PositionsTyp PositionsTyp
		{
			get
			{
				return aktPositionTyp;
			}
			set
			{
				aktPositionTyp = value;
			}
		}

		public ITechnologiePositionInterface TechnologiePosition
		{
			get
			{
				if (this.PositionsTyp == PositionsTyp.Arbeitsgang)
				{
					return aktArbeitsgang;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (value!=null)
				{
					try
					{
						if (this.PositionsTyp == PositionsTyp.Arbeitsgang)
						{
							// The value must be an Arbeitsgang, or the cast throws
							// InvalidCastException, which the catch below does not handle.
							Arbeitsgang arbeitsgang= (Arbeitsgang)value;
							aktArbeitsgang = arbeitsgang;
							tbNummer.Text=aktArbeitsgang.ArbeitsgangNummer;
							if(tbNummer.Text.Length > 0)
							{
								// A number unlocks the description at once; number and search are
								// locked only by UpdateControls.
								tbBezeichnung.Protected = false;
							}
							tbBezeichnung.Text=aktArbeitsgang.Bezeichnung;
							OnAuswahlGeändert();
						}
					}
					catch (FenvitoRecordNotFoundException ex)
					{
						// A missing record only shows a notification; the boxes keep their
						// previous content.
						WindowsControlLibrary.FenvitoEvents.Notification(ex.Message);
					}
				}
				else
				{
					aktArbeitsgang = null;
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		#region Properties


		/// <summary>
		/// Reading returns the number box text, but assigning only stores the number and changes
		/// neither the box nor the loaded position.
		/// </summary>
		public override string Text
		{
			get
			{
				return this.tbNummer.Text;
			}
			set
			{
				technologiepositionnummer = value;
			}
		}

		public Boolean TechPositionNichtGefunden
		{
			get
			{
				return techPosNichtGefunden;
			}
		}


		#endregion

		#region Validierung
		/// <summary>
		/// Wird beim verlassen des Feldes aufgerufen
		/// </summary>
		protected override void PickerValidating()
		{
			//setzt Technologieposition mit neuer Nummer, prüft auf Richtigkeit
			this.TechnologiePositionNummer = this.tbNummer.Text;
		}

		#endregion

		#region Suchen
		protected override Boolean Suchen()
		{
			// Wenn das die Nummer eines Arbeitsgangs ist
			if (this.PositionsTyp == PositionsTyp.Arbeitsgang)
			{
				ArbeitsgangFormular statp = new ArbeitsgangFormular(true, this.tbNummer.Text);
				if (statp.ShowDialog()==DialogResult.OK)
				{
					// The chosen Arbeitsgang goes through the TechnologiePosition setter, which
					// fills both boxes and raises OnAuswahlGeändert.
					this.TechnologiePosition = statp.GewaehlterArbeitsgang();
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Runs when the whole control is validated; any exception other than the three caught here
		/// propagates.
		/// </summary>
		private void TechnologiePositionPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.PickerValidating();
				if (tbNummer.Text.Length == 0)
				{
					// An empty number passes validation, but focus is pulled back to the number
					// box.
					setFocus();
				}
			}
			catch (ApplicationException ex)
			{
				// Only for ApplicationException are the loaded Arbeitsgang and the description
				// cleared; the other two cases keep them.
				aktArbeitsgang=null;
				tbBezeichnung.Text=Sprachtools.Translate("");
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel=true;
			}
			catch (FormatException ex)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel=true;
			}
			catch (ArgumentNullException ex)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel=true;
			}
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#region Vom Designer erstellter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der
		/// Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler (this.OnNummerValidating);
			// 
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(17, 22);
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(173, 21);
			this.tbBezeichnung.ContentChanged += new System.EventHandler (this.OnBezeichnungChanged);
			// 
			// TechnologiePositionPicker
			// 
			this.Name = "TechnologiePositionPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.TechnologiePositionPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void UpdateControls()
		{
			// Wenn ein Arbeitsgang vorhanden ist dann die Controls
			// Nr. und Suchen sperren und Bezeichnung freischalten
			if(this.tbNummer.Text.Length > 0 && aktArbeitsgang != null) 
			{
				// Number and search are locked only when NurEinmalAuswählen is true; otherwise
				// they stay editable after loading.
				this.tbNummer.Protected = NurEinmalAuswählen;
				this.buSuchen.Protected = NurEinmalAuswählen;
				this.tbBezeichnung.Protected = false;
			}
			else
			{

				this.tbNummer.Protected = false;
				this.buSuchen.Protected = false;
				this.tbBezeichnung.Protected = true;

			}	
		}

		private void OnNummerValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Acts only while the description is editable, which the TechnologiePosition setter
			// and UpdateControls allow once an Arbeitsgang with a number is loaded. An empty
			// number shows an error and moves focus back without cancelling validation.
			if (!this.tbBezeichnung.Protected && this.NurEinmalAuswählen)
			{
				// prüfen, ob Nummer im Feld steht
				if (tbNummer.Text.Length > 0 )
				{		
					//setzt neuen Arbeitsgang mit neuer Nummer, prüft auf Richtigkeit
					try
					{
						this.PickerValidating();
					}
					catch (Exception)
					{
						// Any exception from reloading is reported, and the focus stays in the
						// number box.
						this.errorProvider.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
						e.Cancel = true;
					}
				}
				else
				{
					// keine Nummer -> Fehlermeldung mit entsprechendem Hinweis
					this.errorProvider.SetError(this, Sprachtools.Translate("Es muss ein gültiger Arbeitgsgang angegeben werden!"));
					// Focus auf Nummer setzen
					setFocus();
				}

				// Controls freischalten oder sperren.		
				UpdateControls();
			}
			
		}

		private void OnBezeichnungChanged(object sender, System.EventArgs e)
		{
			// Wenn Arbeitsgang vorhanden, dann Bezeichnung setzen.
			if(aktArbeitsgang!=null)
			{
				if(!this.tbBezeichnung.Protected)
				{
					if(tbBezeichnung.Text.Length>0)
					{
						// Fehler entfernen falls vorhanden.
						this.errorProvider.SetError(this, "");
				
						// Every content change is written straight into the loaded Arbeitsgang; an
						// empty description is not written, so it keeps its last non-empty value.
						aktArbeitsgang.Bezeichnung= tbBezeichnung.Text;
			
					}
					else
					{
						errorProvider.SetError(this, Sprachtools.Translate("Das Bezeichnungfeld darf nicht leer sein!"));
					}
					
					// Controls freischalten oder sperren.		
					UpdateControls();
				}
			}
		}
		public void ResetErrorProvider()
		{
			// Clears only errorProvider; a message set on error by
			// TechnologiePositionPicker_Validating stays.
			this.errorProvider.SetError(this, "");
		}
	
	}
}
