using System;
using System.Data.Common;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Data;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	/// <summary>
	/// Picks a fixed asset by inventory number. tbNummer shows InventarNr and tbBezeichnung shows
	/// Bezeichnung.
	/// </summary>
	public class AnlagengutPicker : WindowsControlLibrary.BasePicker
	{
		private	Anlagengut anlagengut; 


		public override int DatensatzID
		{
			get{ return DatensatzToolkit.GetNullSafeID(Anlagengut); }
			// An invalid id clears the selection; a valid id loads the asset.
			set{ Anlagengut = (DatensatzToolkit.IsValidID(value) ? new Anlagengut(value) : null); }
		}

		/// <summary>
		/// Erstellt einen neues Exemplar von AnlagengutPicker.
		/// </summary>
		public AnlagengutPicker():base(true)
		{
			InitializeComponent();
			this.tbNummer.Width = 87;
		}

		#region Erstellt von Windows Form Designer

		/// <summary>
		/// Diese Methode erstellt bzw. initialisiert die Controls von AnlagengutPicker
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Name = "tbNummer";
			// 
			// buSuchen
			// 
			this.buSuchen.Name = "buSuchen";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Name = "tbBezeichnung";
			// 
			// AnlagengutPicker
			// 
			this.Name = "AnlagengutPicker";
			this.ResumeLayout(false);
		}

		#endregion

		// Die Eigenschaft gibt an, ob das Steuerlement den Eingabefokus hat. 
		public bool getFocus
		{
			get {	
				return tbNummer.Focused;
			}
		}
		// Gibt dem Steuerlement den Eigabefokus
		public void setFocus()
		{
			tbNummer.Focus();
		}

		public string AnlagengutNummer
		{
			get {return this.tbNummer.Text;}
			set {
				// Null or empty clears the selection. If loading fails, the typed number stays in
				// the box, the selection is cleared, AuswahlGeändert fires and the exception is
				// rethrown.
				try
				{
					if (value != null && value != "")
					{ 
						// Wir setzen über this.Anlagengut, damit die Ereignisse ausgelöst werden.
						AnlagenBuchhaltung.AnlagenGüter.Anlagengut newAnlagegut = Anlagengut.Load(value);
						this.Anlagengut = newAnlagegut;
					}
					else
					{
						this.Anlagengut = null;
					}
				}
				catch (Exception)
				{
					// Sets the field, not the property, so the box keeps the typed text instead of
					// being emptied.
					this.anlagengut = null;
					this.tbNummer.Text = value;
					OnAuswahlGeändert();
					throw;
				}
			}
		}

		public Anlagengut Anlagengut
		{
			get {return anlagengut;}
			set 
			{
				//Hier TextBoxen für Nummer und Bezeichnung setzen 
				this.anlagengut = value;
				if (value != null)
				{
					this.tbNummer.Text		= value.InventarNr;
					this.tbBezeichnung.Text = value.Bezeichnung;
				}		//if (value != null)
				else
				{
					this.tbNummer.Text		= Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}
				// Fires on every assignment, including null and the same asset again.
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Ereignis wird ausgelöst wenn das controll verlassen wird.
		/// </summary>
		/// <param name="e">werden an die Basisklasse weitergereicht</param>
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
		}

		/// <summary>
		/// Resolves the typed number. On ApplicationException the selection is cleared and the
		/// exception goes back to the base class.
		/// </summary>
		protected override void PickerValidating()
		{
			try
			{
				// hier darf OnValidating nicht aufgerufen werden, 
				// da wir sonst in eine Endlosschleife geraten!

				AnlagengutNummer = this.tbNummer.Text;
			} // try
			catch (ApplicationException)
			{
				this.anlagengut = null;
				throw;
			}
		}

		protected override bool Suchen()
		{
			// The search form opens prefilled with the typed number. The selection changes only
			// when the form returns OK.
			using (AnlagenGutForm ag = new AnlagenGutForm(User, true, tbNummer.Text))
			{
			if(ag.ShowDialog(this)	== DialogResult.OK)
			{
				Anlagengut = ag.AktAnlagengut;
				return true;
			}
			return false;
			}
		}

		/// <summary>
		/// Liefert bzw. setzt die Inventarnummer im Picker
		/// </summary>
		public override string Text
		{
			get{ return tbNummer.Text; }
			set{ AnlagengutNummer = value; }
		}
	}		//public class AnlagengutPicker
}		//namespace AnlagenBuchhaltung
