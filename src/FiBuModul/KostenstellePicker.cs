/*
 * Picks a Kostenstelle or Kostenträger record, as Typ selects, either from a typed number or from
 * a search dialog. Every path ends in the Kostenstelle setter. While KSTValidieren is on, that
 * setter refuses inactive records; it also fills the number and description boxes and raises the
 * change event on each call. PickerValidating and KSTNummer load the record for a typed number. On
 * failure they clear the selection, keep the typed text and rethrow only while validation is on.
 * KostenstelleID, and through it DatensatzID, reads 0 when nothing is selected.
 */
namespace FiBuModul
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using Fenvito.Globalization;

	public class KostenstellePicker : BasePicker
	{
		private Kostenstelle kst;
		private bool isProtected = false;

		/// <summary>
		/// Chooses which search dialog Suchen opens and is passed to KostenstelleLaden; any value
		/// other than the two handled in Suchen makes Suchen throw.
		/// </summary>
		private KstKtrTyp typ;

		#region Konstruktor 
		
		public KostenstellePicker() : base(true)
		{
			this.InitializeComponent();
		}
		
		#endregion

		
		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
			this.Name = "KostenstellePicker";

		}
		#endregion

		#region Eigenschaften
		public KstKtrTyp Typ
		{
			get
			{
				return this.typ;
			}
			set
			{
				this.typ = value;
			}
		}

		public override int DatensatzID
		{
			get{return this.KostenstelleID;}
			set{this.KostenstelleID = value;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kostenstelle Kostenstelle
		{
			get
			{
				return this.kst;
			}
			set 
			{ 
				// The active check runs before the entry is assigned and announced.
				if (value != null && !value.Aktiv && this.kstValidieren)
				{
					throw new System.InvalidOperationException(Sprachtools.Translate("{0} darf nicht verwendet werden.", this.typ.Bezeichnung));
				}
				this.kst = value;
				// Raised on every assignment, also when the same record or null is set again.
				this.OnAuswahlGeändert(); 

				if (value != null)
				{
					this.tbNummer.Text = value.Nummer.ToString();
					this.tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = "";
				}
			}
		}

		private bool tbvisible=true;

		public bool TextBoxVisible 
		{
			get{return this.tbvisible;}
			set
			{
				this.tbvisible=value;
				if (!this.tbvisible) 
				{
					this.tbBezeichnung.Visible=false;
				}
				else 
				{
					this.tbBezeichnung.Visible=true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Benutzerverwaltung.User user
		{
			set{this.User = value;}
			get{return this.User;}
		}

		private string nummer = "";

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

				this.tbNummer.Protected = this.isProtected;
				// The description box is protected in every case; only the number box follows the
				// flag.
				this.tbBezeichnung.Protected = true;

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

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KostenstelleID
		{
			// Gives 0 when empty, where the other pickers use -1.
			get
			{
				if ( this.kst != null )
					return this.kst.ID;
				else
					return 0;
			}
			set
			{
				if (DatensatzToolkit.IsValidID(value))
					this.Kostenstelle = new Kostenstelle(this.User, value);
				else
					this.Kostenstelle =null;
			}
		}



		#endregion

		#region Überschriebene Methoden
		protected override bool Suchen()
		{
			KstKtrBaseForm suchform;

			// Both dialogs get the current box text as their starting value.
			if (this.typ == KstKtrTyp.Kostenstelle)
				suchform = new KostenstelleForm(true, this.tbNummer.Text);
			else if (this.typ == KstKtrTyp.Kostenträger)
				suchform = new KostenträgerForm(true, this.tbNummer.Text);
			else
				throw new InvalidOperationException("Unbekannter Pickertyp [FiBuModul.KstKtrTyp]");

			using (suchform)
			{
				if (suchform.ShowDialog() == DialogResult.OK)
				{
					// Goes through the setter, so an inactive pick throws out of Suchen while
					// validation is on; the using block still closes the dialog.
					this.Kostenstelle = suchform.GewählteKstKtr;
					return true;
				}
			}

			return false;
		}

		protected override void PickerValidating()
		{
			try 
			{
				if ( this.tbNummer.Text == "" ) 
				{
					this.Kostenstelle = null;
				}
				else
				{
					// int.Parse throws FormatException on non-digit text, and an inactive record
					// makes the setter throw InvalidOperationException; neither is an
					// ApplicationException, so both leave this method uncaught.
					this.Kostenstelle = FiBuModul.Kostenstelle.KostenstelleLaden(this.User, int.Parse(tbNummer.Text), this.Typ);
				}
			} 
			catch (ApplicationException)
			{
				// Clears the field, raises the change event and rethrows only when validation is
				// on; otherwise an unknown number is silently dropped.
				this.kst	= null;
				this.OnAuswahlGeändert();
				if( this.kstValidieren )
				{
					throw;
				}
			}
		}
		#endregion

		#region KSTNummer
		public string KSTNummer 
		{
			get {return this.tbNummer.Text;}
			set
			{
				try
				{
					if ((value != null) && (value !=""))
					{
						Kostenstelle kstobjekt = FiBuModul.Kostenstelle.KostenstelleLaden(this.User, int.Parse(value), this.Typ);

						// The record is checked before it is handed to the setter, so a refused
						// record is never assigned; the catch below handles the throw.
						if (!kstobjekt.Aktiv && this.kstValidieren)
						{
							throw new System.InvalidOperationException(Sprachtools.Translate("{0} darf nicht verwendet werden", this.typ.Bezeichnung));
						}

						this.Kostenstelle = kstobjekt;
					}
					else
						this.Kostenstelle = null;

					this.nummer = value;
				}
				catch (Exception ex) 
				{
					// Example: if loading "12" fails, the selection is cleared, "12" stays in the
					// box, the change event fires and the exception is rethrown only while
					// validation is on.
					this.kst = null;
					this.tbNummer.Text = value;
					this.OnAuswahlGeändert();
					if( this.kstValidieren )
					{
						throw ex;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Starts true; read by the Kostenstelle setter, PickerValidating and KSTNummer.
		/// </summary>
		private bool kstValidieren = true;

		public bool KSTValidieren 
		{
			get{return this.kstValidieren;}
			set{this.kstValidieren = value;}
		}
	}
}
