/*
 * A Windows Forms picker control that holds one selected Technologie and shows its number and
 * description in two text boxes. The selection can be set directly, by database ID, by number
 * (also when typed text is validated), or through a search dialog. Each of these paths ends in the
 * Technologie setter. That setter fills the text boxes, stores the object and raises the base
 * picker's selection-changed notification. A lookup by ID or by number that throws leaves the
 * selection cleared.
 */
using System;
using System.Windows.Forms;

using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Planung.Technologien;
using ArtikelModul;



namespace PPS.Planung.Technologien
{
	public class TechnologiePicker : BasePicker,ITechnologiePicker
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// gewählte Technologie
		/// </summary>
		private Technologie aktTechnologie = null;

        ///<summary>
        ///Setzt Wert, ob nur zertifizierte Technologien angezeigt werden
        ///</summary>
        public bool NurZertifizierteAnzeigen = false;

		/// <summary>
		/// PropertyTechnologie
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Technologie Technologie
		{
			get
			{
				return aktTechnologie;
			}
			set
			{
				// The text boxes are filled before the field is stored, and the change
				// notification is raised on every assignment, including null and a repeat of the
				// same value.
				if(value != null)
				{
					tbNummer.Text = value.TechnologieNummer;
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
				}
				aktTechnologie = value;
				base.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// PropertyTechnologieID
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int TechnologieID
		{
			get
			{
				// An ID of 0 stands for "no selection", which mirrors the setter below, where 0
				// clears the picker.
				if(aktTechnologie == null) return 0;
				else return aktTechnologie.ID;
			}
			set
			{
				// Any exception from loading the Technologie by ID is swallowed and turns into an
				// empty selection rather than reaching the caller.
				try
				{
					if(value != 0)
						Technologie = new Technologie(value);
					else
						Technologie = null;
				}
				catch
				{
					Technologie = null;
				}
			}
		}

		/// <summary>
		/// PropertyTechnologieNummer
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string TechnologieNummer
		{
			get
			{
				if(aktTechnologie == null) return "";
				else return Technologie.TechnologieNummer;
			}
			set
			{
				// A null or empty number clears the selection instead of attempting a lookup.
				if(value != null && value != "")
				{
					try
					{
						Technologie = new Technologie(value);
						// A Technologie found without a BasisArtikel is rejected. Because the
						// property is assigned twice on this path, the change notification fires
						// twice.
						if(Technologie.BasisArtikel == null)
							Technologie = null;
					}
					catch(Exception)
					{
						Technologie = null;
					}
				}
				else
					Technologie = null;
			}
		}

		public TechnologiePicker() : base(true)
		{
			InitializeComponent();

			SetTextboxNummerSize(96);
		}

		/// <summary>
		/// TechnologyDialog öffnen
		/// </summary>
		protected override bool Suchen()
		{
			// The number currently typed in the box is handed to the search dialog as its starting
			// value.
			string aktNummer = "";
			if(tbNummer != null)
				aktNummer = tbNummer.Text;

			using(TechnologieFormular aktTechnologieSearchDialog = new TechnologieFormular(true,aktNummer,NurZertifizierteAnzeigen))
			{             
				// Only an OK result changes the selection; a cancelled dialog leaves the previous
				// Technologie in place and reports false.
				if(aktTechnologieSearchDialog.ShowDialog() == DialogResult.OK)
				{
					Technologie = aktTechnologieSearchDialog.GewaehlteTechnologie;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// "Fokus" verlassen --> Validating
		/// </summary>
		protected override void PickerValidating()
		{
			// Leaving the field resolves the typed text through TechnologieNummer, so a number
			// that cannot be loaded clears both text boxes.
			TechnologieNummer = tbNummer.Text;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// TechnologenPicker
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
