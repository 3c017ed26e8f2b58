using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{	
	/// <summary>
	/// Summary description for ArbeitsgangPicker.
	/// </summary>
	public class ArbeitsgangPicker : WindowsControlLibrary.BasePicker
	{
		private System.ComponentModel.IContainer components;
		private Arbeitsgang          arbeitsgang;
		private Hashtable            ignoredids;
		private bool                 noChange;
		private ArrayList            arbeitsgänge;
		public  bool                 MultiSelect;

		public ArbeitsgangPicker() : base(true)
		{
			arbeitsgang                    = null;
			arbeitsgänge                   = new ArrayList();

			InitializeComponent();
			ignoredids                     = new Hashtable();
		}

    /// <summary>
    /// Gibt den gewählten Arbeitsgang zurück/ hinterlegt einen Arbeitsgang als gewählt
    /// </summary>
		public Arbeitsgang Arbeitsgang
		{
			get{return arbeitsgang;}
			set
			{
				arbeitsgang               = value;
				arbeitsgänge.Clear();
				if(arbeitsgang != null) 
				{
					arbeitsgänge.Add(arbeitsgang);
				}
				Changed();
			}
		}
		/// <summary>
		/// Returns a new list so callers cannot change the internal selection.
		/// </summary>
		public ArrayList GetArbeitsgänge()
		{
			ArrayList kopie               = new ArrayList();
			foreach(Arbeitsgang ag in arbeitsgänge) 
			{
				kopie.Add(ag);
			}
			return kopie;
		}
		public void SetArbeitsgänge(ArrayList arbeitsgänge)
		{
			if(arbeitsgänge != null && arbeitsgänge.Count > 0) 
			{
				// Snapshot of the list and the single selection, restored if a cast or Changed()
				// throws, so a bad list leaves the previous selection intact.
				ArrayList bak			  = (ArrayList)this.arbeitsgänge.Clone();
				Arbeitsgang bisherigerArbeitsgang = this.arbeitsgang;
				try
				{
					// The first entry becomes the single selection; a null or empty argument
					// leaves everything unchanged.
					this.arbeitsgang      = (Arbeitsgang)arbeitsgänge[0];
					this.arbeitsgänge.Clear();
					foreach(Arbeitsgang ag in arbeitsgänge) 
					{
						this.arbeitsgänge.Add(ag);
					}
					Changed();
				}
				catch
				{
					this.arbeitsgänge     = bak;
					arbeitsgang           = bisherigerArbeitsgang;
				}
			}
		}
    /// <summary>
    /// Gibt die Nummer des gewählten Arbeitsgangs zurück.
    /// Im Setter wird geprüft, ob der übergebene String einen gültigen Arbeitsgang beschreibt.
    /// </summary>
		public string ArbeitsgangNummer
		{
			get
			{
				if(arbeitsgang == null)
					return "";
				return arbeitsgang.ArbeitsgangNummer;
        	}
			set
			{
				if(value != null && !value.Equals(""))
				{
					// Re-parses even when the number is unchanged if several steps are selected,
					// so typing one number collapses a multi-selection to that step.
					if(arbeitsgang == null || !value.Equals(arbeitsgang.ArbeitsgangNummer) || arbeitsgänge.Count > 1)
					{
						Arbeitsgang bak       = arbeitsgang;
						try
						{
							arbeitsgang       = new Arbeitsgang(value);
							arbeitsgänge.Clear();
							arbeitsgänge.Add(arbeitsgang);
							Changed();
						}
						catch(Exception e)
						{
							// On an invalid number the previous step is shown again; bak may be
							// null, in which case the list is left empty before the
							// exception is rethrown.
							arbeitsgang       = bak; //tatsächlichen anzeigen
							arbeitsgänge.Clear();
							if(bak != null)
								arbeitsgänge.Add(bak);
							Changed();
							throw new FenvitoConstraintException(Sprachtools.Translate("Die übergebene Arbeitsgangnummer ist ungültig."), e);
						}
					}
				}
			}
		}
		/// <summary>
		/// Duplicate ids are ignored; only the key matters, the value is always an empty string.
		/// </summary>
		public void AddIgnoredId(int id)
		{
			if(!ignoredids.ContainsKey(id))
				ignoredids.Add(id, "");
		}
		/// <summary>
		/// Refreshes both text boxes; nothing happens while noChange is set, and OnAuswahlGeändert
		/// is raised only when a step is selected.
		/// </summary>
		public void Changed()
		{
			if(!noChange)
			{
				if(arbeitsgang == null)
				{
					tbNummer.Text         = Sprachtools.Translate("");
					tbBezeichnung.Text    = Sprachtools.Translate("");
				}
				else if(!MultiSelect || arbeitsgänge.Count == 1)
				{
					tbBezeichnung.Text    = arbeitsgang.Bezeichnung;
					tbNummer.Text         = arbeitsgang.ArbeitsgangNummer;
					OnAuswahlGeändert();
				}
				else
        	{
					multiBezeichnung();
					tbNummer.Text         = "";
					OnAuswahlGeändert();
				}
			}
		}
		protected override bool Suchen()
		{
      ArbeitsgangFormular af;
			if(!MultiSelect) 
			{
        af = new ArbeitsgangFormular(true,tbNummer.Text);
        af.ShowOnlyActivated(true);
				if(af.ShowDialog() == DialogResult.OK)
				{
					Arbeitsgang = af.GewaehlterArbeitsgang();
					return true;
				}
				return false;
			} 
			else 
			{
        af = new ArbeitsgangFormular(arbeitsgänge);
        af.ShowOnlyActivated(true);
				if(af.ShowDialog() == DialogResult.OK)
				{
					noChange        = true;
					Arbeitsgang = af.GewaehlterArbeitsgang();
					noChange        = false;
					// The list is replaced by the dialog's list, not copied; Changed() is
					// called once the full list is stored.
					arbeitsgänge = af.GewaehlteArbeitsgänge;
					Changed();
					if(arbeitsgänge.Count > 1) 
					{
						// noChange suppresses Changed() while the combined text is built, so
						// OnAuswahlGeändert is not raised a second time here.
						noChange        = true;
						multiBezeichnung();
						tbNummer.Text   = "";
						noChange        = false;
					}
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Veranlasst das Darstellen einer Multiselect Liste, wenn mehr als ein Arbeitsgang ausgewählt sein sollte.
		/// </summary>
		private void multiBezeichnung()
		{
			// Joins all descriptions with "; "; with fewer than two entries the description box is
			// left empty.
			tbBezeichnung.Text               = "";
			if(arbeitsgänge.Count > 1)
			{
				tbBezeichnung.Text           = ((Arbeitsgang)arbeitsgänge[0]).Bezeichnung;
				for(int i = 1; i < arbeitsgänge.Count; i++) 
				{
					tbBezeichnung.Text      += "; "+((Arbeitsgang)arbeitsgänge[i]).Bezeichnung;
				}
			}
		}
		/// <summary>
		/// Reading returns the typed number; writing goes through ArbeitsgangNummer and can throw
		/// FenvitoConstraintException.
		/// </summary>
		public override string Text
		{			
			get
			{
				return tbNummer.Text;
			}
			set
			{
				ArbeitsgangNummer            = value;
			}
		}

		protected override void PickerValidating()
		{
			Arbeitsgang bisherigerArbeitsgang = arbeitsgang;
			if(tbNummer.Text.Equals(""))
			{
				// An empty number box with two or more steps is the normal multi-selection
				// display, so only a single or absent selection is cleared.
				if(arbeitsgänge.Count < 2) 
				{
					arbeitsgang              = null;
					arbeitsgänge.Clear();
					Changed();
				}
			}
			else
			{
				try
				{
					ArbeitsgangNummer        = tbNummer.Text;
					
					Changed();
				}
				catch(Exception)
				{
					// Only the single selection is restored; the list keeps whatever the failed
					// setter left in it.
					arbeitsgang              = bisherigerArbeitsgang;
				}			
			}
		}
		
		public bool getFocus
		{
			get{return tbNummer.Focused;}
		}
		
		public void setFocus()
		{
			tbNummer.Focus();
		}

		#region Vom Komponenten-Designer generierter Code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
