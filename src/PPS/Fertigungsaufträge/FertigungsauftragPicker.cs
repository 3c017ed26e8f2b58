/*
 * Picker control that selects a production order either by typing its number into tbCode or
 * through a search dialog. The Fertigungsauftrag property is where every selection change passes:
 * it fills the code and name text boxes and raises OnAuswahlGeändert. Suchen opens
 * FertigungsauftragFormular with the typed text and SuchStatus, PickerValidating loads the order
 * for a typed number or clears the selection, and AuftragID reads or sets the selection by ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;


namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragPicker : WindowsControlLibrary.BasePicker
	{
		private System.ComponentModel.Container components = null;
		private Fertigungsauftrag aktAuftrag;
		/// <summary>
		/// Status filter handed unchanged to the search form; it stays null unless a caller sets
		/// it.
		/// </summary>
		public int[] SuchStatus;
		
		public Fertigungsauftrag Fertigungsauftrag
		{
			get { return aktAuftrag; }
			// Each assignment, null included, raises OnAuswahlGeändert even when the value is
			// unchanged, which is why callers check for a current order before assigning null.
			set 
			{
				aktAuftrag = value;
				if (aktAuftrag != null)
				{
					this.tbCode.Text = aktAuftrag.AuftragNummer.ToString();
					this.tbBezeichnung.Text = aktAuftrag.VolleNummer;
				}
				else
				{
					this.tbCode.Text = Fenvito.Globalization.Sprachtools.Translate("");
					this.tbBezeichnung.Text = Fenvito.Globalization.Sprachtools.Translate("");
				}
				OnAuswahlGeändert();
			}
		}

		public FertigungsauftragPicker() : base(false)
		{
			InitializeComponent();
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
		
  
		#region Vom Basispicker abgeleitete Methoden

		/// <summary>
		/// Returns true only when the dialog is closed with OK; the chosen order is then assigned
		/// through the property so the text boxes and the selection event follow.
		/// </summary>
		protected override bool Suchen()
		{
			using(FertigungsauftragFormular frm = new FertigungsauftragFormular(true, tbCode.Text, SuchStatus))
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					this.Fertigungsauftrag = frm.GewählterAuftrag;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reports whether tbCode has focus, falling back to tbNummer only when tbCode is null.
		/// </summary>
		public bool getFocus
		{
			get
			{
				if (this.tbCode != null)
				{
					return tbCode.Focused;
				}
				else
				{
					return (this.tbNummer != null && tbNummer.Focused);
				}
			}
		}
		/// <summary>
		/// Empty text clears the selection; otherwise the text is parsed as an order number and a
		/// new order is loaded only when it differs from the current AuftragNummer, while any
		/// exception from parsing or loading clears the selection.
		/// </summary>
		protected override void PickerValidating()
		{
			if (tbCode.Text == "")
			{
				OnContentChanged(this, null);
				if (Fertigungsauftrag != null)
				{
					Fertigungsauftrag = null;
				}
				return;
			}
				
			try
			{
				int auftragID = int.Parse(tbCode.Text);
				// Bei Änderung der Nummer den Fertigungsauftrag suchen
				if (Fertigungsauftrag != null && Fertigungsauftrag.AuftragNummer == auftragID)
				{
					// bei gleicher Nummer nichts machen
				}
				else
				{
					this.Fertigungsauftrag = new Fertigungsauftrag(int.Parse(tbCode.Text), false);
				}
			}
			catch(Exception)
			{
				// Bei fehlerhafter Eingabe den aktuellen Fertigungsauftrag löschen
				if (Fertigungsauftrag != null)
				{
					Fertigungsauftrag = null;
				}
			}
		}
		
		#endregion

		/// <summary>
		/// Gibt die gewählte AuftragID zurück
		/// </summary>
		public int AuftragID
		{
			// Returns the order's ID property, not the AuftragNummer shown in tbCode; 0 means
			// nothing is selected.
			get
			{
				if (Fertigungsauftrag == null)
				{
					return 0;
				}
				return Fertigungsauftrag.ID;
			}
			// Values of 0 or less clear the selection; a positive value loads that order and
			// updates the text boxes through the property.
			set { Fertigungsauftrag = value > 0 ? new Fertigungsauftrag(value) : null; }
		}

		#region Vom Windows-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
