/*
 * A picker control that holds one selected Projekt and shows its number and name in two text
 * boxes. Most paths set the selection through the Projekt setter, which refreshes both boxes and
 * then raises OnAuswahlGeändert. ProjektID builds a Projekt from an id, ProjektNummer and
 * PickerValidating look one up by the typed number, and Suchen takes it from a search dialog.
 * DatensatzID forwards to ProjektID.
 */
using System;
using System.ComponentModel;
using WindowsControlLibrary;

namespace ProjektModul
{
	/// <summary>
	/// Zusammenfassung für ProjektePicker.
	/// </summary>
	public class ProjektePicker : WindowsControlLibrary.BasePicker
	{
		private System.ComponentModel.IContainer components;
		
		private Projekt projekt;
		private string nummer = "";
		
		public ProjektePicker() : base(true)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			
		}
		
		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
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
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ProjektePicker
			// 
			this.Name = "ProjektePicker";
		
			this.components = new System.ComponentModel.Container();
		
		}
		#endregion
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID{
			set{
				// DatensatzID holds no state of its own, so setting it builds or clears the
				// Projekt exactly as ProjektID does.
				ProjektID = value;
			}
			get{
				return ProjektID;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Projekt Projekt{
			set{
				// Projekt-Nummer anzeigen lassen
				if(value != null) {
					tbNummer.Text = value.Nummer;
					tbBezeichnung.Text = value.Bezeichnung;
				} else {
						tbNummer.Text = Fenvito.Globalization.Sprachtools.Translate("");
						tbBezeichnung.Text = Fenvito.Globalization.Sprachtools.Translate("");
				}
				// The change event is raised only after both the text boxes and the field hold the
				// new value, so handlers read a consistent selection.
				projekt = value;

				OnAuswahlGeändert();
			}
			
			get{
				return projekt;
			}
		}
		
		protected override bool Suchen()
		{

			using(ProjektFormular suchFormular = new ProjektFormular(true))
			{
			
				if(suchFormular.ShowDialog(this.ParentForm) == System.Windows.Forms.DialogResult.OK)
				{
					this.Projekt = suchFormular.AktProjekt;
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		protected override void PickerValidating()
		{
			try 
			{
				if(tbNummer.Text == "")
				{
					if(this.Projekt != null) 
						this.Projekt = null;
				}
				else
				{
					// When the typed number already matches the current project, no lookup runs
					// and no change event fires.
					if(this.Projekt != null && this.Projekt.Nummer == tbNummer.Text)
					{
						// Alles doof, der Wert, den wir auswählen sollen, ist eh schon da, also Tschüß
						return;
					}
					else
					{
						this.Projekt = Projekt.GetProjektbyNumber(User, tbNummer.Text);
					}
				}
			}
			catch(ApplicationException)
			{
				// Auswahl verwerfen
				projekt = null;
				// The field is cleared directly rather than through the setter, so the typed text
				// stays in the box and no change event fires before the exception is passed on.
				throw;
			}
		}
		
		/// <summary>
		/// Die Projektnummer
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ProjektNummer{
			set{
				try
				{
					if(value != null && value != "")
					{
						this.Projekt = Projekt.GetProjektbyNumber(User, value);
					}
					else
					{
						this.Projekt = null;
					}
					
    				this.nummer = value;
				}
				catch(Exception ex)
				{
					// Datensatz verwerfen
					projekt = null;

					// On failure the box shows the rejected number while Projekt is null, and
					// listeners are told of the cleared selection.
					tbNummer.Text = value;
					OnAuswahlGeändert();

					throw ex;
				}
			}
			
			get
			{
				// The getter reads the text box, not the nummer field, so it returns whatever text
				// is currently shown.
				return tbNummer.Text;
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ProjektID{
			set{
				// Ids that DatensatzToolkit rejects clear the selection instead of building a
				// Projekt.
				if (DatensatzToolkit.IsValidID(value))
				{
					this.Projekt = new Projekt(value);
				}
				else
				{
					this.Projekt = null;
				}
			}
			get{
				return DatensatzToolkit.GetNullSafeID(projekt);
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ProjektValidieren{
			get{
				return false; // Nur zum Kompatibilitätserhalt
			}
			set{}
		}
	}
}
