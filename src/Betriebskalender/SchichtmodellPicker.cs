/*
 * Picker control for choosing a shift model by number, using the number box, description box,
 * search button and error provider it inherits from BasePicker. The number can be typed and
 * validated, set in code through SchichtmodellNummer or Text, or chosen in a SchichtModellFormular
 * dialog. Each path ends in one of the two setters, which keep the number box, the description box
 * and aktSchichtmodell in step. Loading a model raises AuswahlGeändert. Validation failures are
 * shown on the error provider while focus is held in the picker.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Betriebskalender.SchichtModell;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace Betriebskalender
{
	/// <summary>
	/// Summary description for Schichtmodell.
	/// </summary>
	public class SchichtModellPicker: WindowsControlLibrary.BasePicker
	{
		
		private string schichtmodellnummer = "";
		private global::Betriebskalender.SchichtModell.SchichtModell aktSchichtmodell;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SchichtModellPicker()
			: base(true)
		{
			//
			// Required für Designerunterstützung
			//
			InitializeComponent();
		}

		public bool getFocus
		{
			get
			{
				return this.tbNummer.Focused;
			}
		}

		public FenvitoButton BuSuchen
		{
			get
			{
				return this.buSuchen;
			}

		}

		public void setFocus()
		{
			this.tbNummer.Focus();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SchichtmodellNummer
		{
			get
			{
				return tbNummer.Text;
			}
			set
			{
				try
				{
					schichtmodellnummer = value;
					tbNummer.Text = value;
					// A non-empty number constructs a SchichtModell from it to fetch its
					// description. An empty or null number clears the description and the model.
					if (value != null && value != "")
					{
						aktSchichtmodell = new global::Betriebskalender.SchichtModell.SchichtModell(schichtmodellnummer);
						if (aktSchichtmodell != null)
						{
							tbBezeichnung.Text = aktSchichtmodell.Bezeichnung;
						}
					}
					else
					{
						tbBezeichnung.Text = Sprachtools.Translate("");
						aktSchichtmodell = null;
					}
				}
				catch (Exception exc)
				{
					// On failure the typed number is kept in the box and the exception is passed
					// on, so AuswahlGeändert is not raised. The Validating handler turns
					// ApplicationException, FormatException and ArgumentNullException into an
					// error mark.
					tbNummer.Text = value;
					throw exc;
				}
				OnAuswahlGeändert();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public global::Betriebskalender.SchichtModell.SchichtModell SchichtModell
		{
			get
			{
				return aktSchichtmodell;
			}
			set
			{
				aktSchichtmodell = value;
				// Only a non-null model raises AuswahlGeändert; setting null empties both boxes
				// without raising it. A missing record is reported as a notification instead of
				// being thrown.
				if (value != null)
				{
					try
					{
						tbNummer.Text = aktSchichtmodell.Nummer;
						tbBezeichnung.Text = aktSchichtmodell.Bezeichnung;
						OnAuswahlGeändert();
					}
					catch (WindowsControlLibrary.FenvitoRecordNotFoundException exc)
					{
						WindowsControlLibrary.FenvitoEvents.Notification(exc.Message);
					}
				}
				else
				{
					tbNummer.Text = Sprachtools.Translate("");
					tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		protected override void PickerValidating()
		{
			// Re-applying the typed text through the setter loads the model and, on success,
			// raises AuswahlGeändert.
			this.SchichtmodellNummer = this.tbNummer.Text;
		}

		protected override bool Suchen()
		{
			SchichtModellFormular sf = new SchichtModellFormular(true);
			if (sf.ShowDialog() == DialogResult.OK)
			{
				this.SchichtModell = sf.GewaehlterSchichtModell;
				return true;
			}
			return false;
		}

		public override string Text
		{
			get
			{
				return this.tbNummer.Text;
			} 
			set
			{
				this.SchichtmodellNummer = value; 
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// SchichtmodellPicker
			// 
			this.Name = "SchichtmodellPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(SchichtmodellPicker_Validating);
		}
		#endregion

		private void SchichtmodellPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				PickerValidating();
			}
			catch (ApplicationException)
			{
				aktSchichtmodell = null;
				tbBezeichnung.Text = Sprachtools.Translate("");
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				// Cancelling validation keeps focus in the picker until validation passes. Only
				// this case also drops the current model and its description.
				e.Cancel = true;
			}
			catch (FormatException)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				e.Cancel = true;
			}
			catch (ArgumentNullException)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				e.Cancel = true;
			}
		}
	}
}
