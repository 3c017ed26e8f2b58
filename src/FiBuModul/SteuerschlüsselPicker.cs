/*
 * Picks a Steuerschlüssel by typed code or through SteuerschlüsselDialog and shows its number and
 * description. Every path assigns through the Steuerschlüssel setter. That setter rejects the key
 * with ID 0 unless NullZulässig is set, and it raises the change event only when the selected ID
 * really changes. StSchlID uses -1 for no selection. For typed codes, PickerValidating also
 * enforces the required Schlüsselart.
 */
namespace FiBuModul
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using Fenvito.Globalization;

	public class SteuerschlüsselPicker : BasePicker
	{
		public Steuerschlüssel aktSteuerschlüssel = null;

		private bool isProtected = false;

		public override int DatensatzID
		{
			get{return this.StSchlID;}
			// Maps 0 to -1, so setting DatensatzID to 0 clears the selection instead of loading ID
			// 0.
			set{this.StSchlID = ((value == 0) ? -1 : value);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Steuerschlüssel Steuerschlüssel
		{
			get{return this.aktSteuerschlüssel;}
			set
			{
				// Example: current key ID 7 and a new object with ID 7 give false, so the boxes
				// are refreshed without an event; null replacing null also gives false.
				bool fireEvent = !( ( ( this.aktSteuerschlüssel == null ) && ( value == null ) ) || ( ( this.aktSteuerschlüssel != null ) && ( value != null ) && ( this.aktSteuerschlüssel.ID == value.ID ) ) );
				if (value != null)
				{
					if (! this.NullZulässig && (value.ID == 0))
					{
						throw new ArgumentException(Sprachtools.Translate("Der Nullschlüssel ist nicht zulässig."));
					}

					// Stored after validation, so a rejected null key never becomes the current key.
					this.aktSteuerschlüssel = value;

					this.tbCode.Value = value.StSchlNr;
					this.tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					this.aktSteuerschlüssel = value;
					this.tbCode.Text = "";
					this.tbBezeichnung.Text = "";
				}

				if (fireEvent)
				{
					this.OnAuswahlGeändert(); 
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StSchlID
		{
			get
			{
				if (this.aktSteuerschlüssel != null)
					return this.aktSteuerschlüssel.ID;
				
				return -1;
			}
			set
			{
				// Only -1 clears; every other value, 0 included, is loaded as a key.
				if (value == -1)
					this.Steuerschlüssel = null;
				else
					this.Steuerschlüssel = new Steuerschlüssel(this.User, value);
			}
		}

		#region Konstruktor
		
		public SteuerschlüsselPicker() : base(false)
		{
			this.InitializeComponent();
		}

		#endregion

		private void InitializeComponent()
		{
			this.Name = "SteuerschlüsselPicker";
		}


		/// <summary>
		/// Spezifiziert, ob der Picker geschützt sein soll
		/// </summary>
		public override bool Protected
		{
			get{return this.isProtected;}
			set
			{
				this.isProtected = value;

				this.buSuchen.Enabled = ! this.isProtected;

				this.tbCode.Protected = this.isProtected;

				if (this.isProtected)
				{
					this.TabStop = false;
				}
				else
				{
					this.TabStop = true;
				}
			}
		}

		#region Überschriebene Methoden
		protected override bool Suchen()
		{
			using (SteuerschlüsselDialog suchform = new SteuerschlüsselDialog(this.User, true, this.tbCode.Text))
			{
				// The required key type is handed to the dialog; the pick then meets only the
				// setter's null-key rule, not the type check made in PickerValidating.
				suchform.Schlüsselart = this.Schlüsselart;

				if (suchform.ShowDialog() == DialogResult.OK)
				{
					this.Steuerschlüssel = suchform.Steuerschlüssel;
					return true;
				}

				return false;
			}
		}

		protected override void PickerValidating()
		{
			if (this.tbCode.Text != "")
			{
				if ( ( this.aktSteuerschlüssel != null ) && ( this.aktSteuerschlüssel.StSchlNr == this.tbCode.Value ) )
					// Nichts zu ändern
					return;

				// Reached only when the code differs from the current key, so an unchanged code
				// causes no database load and no event.
				FiBuModul.Steuerschlüssel geladen = FiBuModul.Steuerschlüssel.SteuerschlüsselLaden(this.User, this.tbCode.Value);

				// Null keys are accepted whatever the required type; any other key must match
				// Schlüsselart. The key is assigned only after this check, so a wrong type is
				// never selected.
				if (geladen.Schlüsselart != this.Schlüsselart && geladen.Schlüsselart != SchlüsselArt.NullSchlüssel)
					throw new System.ApplicationException(Sprachtools.Translate("Ungültige Schlüsselart! Prüfen Sie Mehrwertsteuer- oder Vorsteuer-Zugehörigkeit!"));

				this.Steuerschlüssel = geladen;
			}
			else
			{
				// An empty box clears the selection; with nothing selected there is nothing to
				// change.
				if (this.aktSteuerschlüssel != null)
					this.Steuerschlüssel = null;
			}
		}
		#endregion

		/// <summary>
		/// Starts as NullSchlüssel, under which the check in PickerValidating lets only null keys
		/// through.
		/// </summary>
		private SchlüsselArt schlüsselart = SchlüsselArt.NullSchlüssel;
		public SchlüsselArt Schlüsselart
		{
			get{return this.schlüsselart;}
			set{this.schlüsselart = value;}
		}

		/// <summary>
		/// Starts false, so the setter rejects the key with ID 0 until this is enabled.
		/// </summary>
		private bool nullschlüsselZulässig = false;
		public bool NullZulässig
		{
			get{return this.nullschlüsselZulässig;}
			set{this.nullschlüsselZulässig = value;}
		}
	}
}
