/*
 * Lets the user attach a technology to a work step as a sub-assembly, or edit such an attachment,
 * with variable and fixed quantities, a quantity basis, flags and an optional stock location. The
 * constructors fill the controls. The technology picker's Validating handler then sets unit
 * categories and the defaults for a new entry. The quantity and radio handlers keep the per-output
 * field in step with the variable quantity and the step's output quantity. The checks that block
 * saving, and the save itself, run in OnClosing when the result is OK, creating or updating the
 * assignment. SetLagerPlatzInGUI is shared by load, technology change and save to decide which
 * stock location is kept.
 */
using Fenvito.Globalization;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Fenvito.Data;
using WindowsControlLibrary;
using PPS.Planung.Technologien;
using PPS.Enumerations;
using PPS.Stammdaten;
using Benutzerverwaltung;
using LagerModul;

namespace PPS.Planung.Arbeitsgänge
{
	public class AGBaugruppenDialog : FenvitoBaseDialog
	{
		private GroupBox groupBox1;
		private Button buNächster;
		private Button buAbbrechen;
		private FenvitoLabel label1;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private EinheitenControl ucMengeV;
		private EinheitenControl ucMengeF;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoRadioButton cbBezugAufDurchführungen;
		private FenvitoLabel label4;
		private FenvitoLabel label6;
		private FenvitoTextBox tbBemerkung;
		private FenvitoCheckBox cbOptional;
		private FenvitoRadioButton cbBezugAufAusbringgröße;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays null for a new entry until OnClosing builds and saves it; in edit mode it is the
		/// object being changed in place.
		/// </summary>
		private EigenleistungBaugruppe eigenleistungBaugruppe = null;
		private Eigenleistung eigenleistung = null;
		private bool isNew;
		private FenvitoCheckBox cbEigen;
		private FenvitoCheckBox cbLager;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel fenvitoLabel1;
        private EinheitenControl ucMengeVproAG;
		/// <summary>
		/// Set only by the edit constructor; used in OnClosing to tell an unchanged technology from
		/// a newly chosen one.
		/// </summary>
		private int originalTechnologieID;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoComboBox cobLager;
        private LagerPicker ucLager;
        private FenvitoLabel fenvitoLabel4;
        /// <summary>
        /// The work step's output quantity, which may be null; its Wert is the factor for the
        /// per-output field.
        /// </summary>
        private WertEinheit ausbringmengeAG;

		public AGBaugruppenDialog()
		{
			
			// Builds the controls only, without Init and without a work step or assignment
			// attached.
			InitializeComponent();
		}

        /// <summary>
        /// Constructor for a new assignment. The basis defaults to the output quantity and stock
        /// withdrawal is on. ausbringmenge may be null.
        /// </summary>
        public AGBaugruppenDialog(Eigenleistung eigenleistung, WertEinheit ausbringmenge)
		{
			InitializeComponent();
			// Init runs before ausbringmengeAG is assigned, so quantity handlers fired by Init's
			// radio button change see a null output quantity and just mirror the variable
			// quantity.
			Init();
            ausbringmengeAG = ausbringmenge;
			this.isNew = true;
			this.eigenleistung = eigenleistung;
			this.eigenleistungBaugruppe = null;
			this.ucTechnologie.Select();
			this.ucTechnologie.Focus();
			this.cbBezugAufAusbringgröße.Checked = true;
			this.cbEigen.Checked = false;
			// The designer leaves stock withdrawal unchecked with both stock controls protected,
			// so this change fires cbLager_CheckedChanged and unprotects them to match the
			// technology picker.
			this.cbLager.Checked = true;
		}

		/// <summary>
		/// Constructor for editing. The original technology ID is kept for the duplicate check on
		/// save.
		/// </summary>
		public AGBaugruppenDialog(Eigenleistung eigenleistung, EigenleistungBaugruppe eigenleistungBaugruppe, WertEinheit ausbringmenge)
		{
			InitializeComponent();
			Init();
            ausbringmengeAG = ausbringmenge;
			this.isNew = false;
			this.eigenleistung = eigenleistung;
			this.eigenleistungBaugruppe = eigenleistungBaugruppe;
			// Assumes the edited assignment has a sub-assembly with a technology.
			this.originalTechnologieID = this.eigenleistungBaugruppe.Baugruppe.Technologie.ID;
			this.buNächster.Text = Sprachtools.Translate("OK");
			this.Text = Sprachtools.Translate("Baugruppenzuordnung bearbeiten");

			this.ucTechnologie.Technologie = this.eigenleistungBaugruppe.Baugruppe.Technologie;
			this.ucMengeV.WertEinheit = this.eigenleistungBaugruppe.MengeVar;
			this.ucMengeF.WertEinheit = this.eigenleistungBaugruppe.MengeFix;
			this.tbBemerkung.Text = this.eigenleistungBaugruppe.Bemerkung;
			this.cbOptional.Checked = this.eigenleistungBaugruppe.IsOptional;
			this.cbEigen.Checked = this.eigenleistungBaugruppe.CanEigen;
			this.cbLager.Checked = this.eigenleistungBaugruppe.CanLager;
			// Setting the basis fires the radio handlers, which recompute or clear the per-output
			// field from the variable quantity loaded just above; the next line keeps the two
			// buttons opposite.
			this.cbBezugAufDurchführungen.Checked = (this.eigenleistungBaugruppe.BaugruppenBezug == MatBgBezug.BezugAufDurchführungen);
			this.cbBezugAufAusbringgröße.Checked = !this.cbBezugAufDurchführungen.Checked;
			this.ucTechnologie.Select();
			this.ucTechnologie.Focus();
            // A stored location that no longer passes the checks is reset to 0 on the loaded
            // object right away. The reset is only written back if the dialog is confirmed and
            // Save runs.
            if (!SetLagerPlatzInGUI(eigenleistungBaugruppe.LagerplatzID))
            {
                eigenleistungBaugruppe.LagerplatzID = 0;
            }
		}

		private void Init()
		{
			// The first read of the settings property loads them; the next two reads use the
			// cached instance.
			this.ucMengeF.MaxNachkommaStellen = FenvitoEinrichtung.MengenAngabenNKS_PPS;
			this.ucMengeV.MaxNachkommaStellen = FenvitoEinrichtung.MengenAngabenNKS_PPS;
			this.ucMengeVproAG.MaxNachkommaStellen = FenvitoEinrichtung.MengenAngabenNKS_PPS;

			this.ucTechnologie.User = User.Current;
			this.ucMengeF.WertEinheit = null;
			this.ucMengeV.WertEinheit = null;
			this.ucMengeVproAG.WertEinheit = null;
			this.cbBezugAufAusbringgröße.Checked = true;
            // Gives the stock picker the combo that displays the location, which
            // SetLagerPlatzInGUI also writes to directly.
            this.ucLager.LagerplatzCombo = cobLager;
		}

		//Singleton
		FenvitoEinrichtung einrichtung = null;
		/// <summary>
		/// Loads the settings once on first access and caches them for the dialog's lifetime.
		/// </summary>
		private FenvitoEinrichtung FenvitoEinrichtung
		{
			get
			{
				if(einrichtung != null)
					return einrichtung;
				// The assignment also yields the loaded value; if the load returns null, the next
				// access loads again.
				return einrichtung = FenvitoEinrichtung.GetEinrichtung();
			}
		}

		/// <summary>
		/// Never sets e.Cancel; a missing technology or lot size only notifies and puts focus back
		/// on the picker.
		/// </summary>
		private void ucTechnologie_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.ucTechnologie.Technologie == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben sie eine korrekte Technologienummer ein!"));
				this.ucTechnologie.Focus();
				return;
			}

			// The lot size unit sets the unit category of both quantity fields, so a technology
			// without it cannot be used.
			if(this.ucTechnologie.Technologie.Losgröße == null || this.ucTechnologie.Technologie.Losgröße.AktEinheit == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Die ausgewählte Technologie besitzt keine bzw. keine gültige Losgröße!"));
				this.ucTechnologie.Focus();
				return;
			}
			
			// Both quantity fields take the unit category of the technology's lot size unit.
			ucMengeV.EinheitKategorie = this.ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;
			ucMengeF.EinheitKategorie = this.ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;

			// Defaults are set only for new assignments, so edits keep their stored quantities.
			// The variable quantity starts at 0.1 in the lot size unit and the fixed quantity at
			// 0.
			if(isNew)
			{
				this.ucMengeV.WertEinheit = new WertEinheit(0.1M, this.ucTechnologie.Technologie.Losgröße.AktEinheit);
                if (ausbringmengeAG == null || this.ucMengeV.WertEinheit == null)
                {
                    this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit;
                }
                else
                {
                    // The per-output figure is the variable quantity times the step's output
                    // value. For example, 0.1 × 50 gives 5.
                    this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit * ausbringmengeAG.Wert;
                }
				this.ucMengeF.WertEinheit = new WertEinheit(0M, this.ucTechnologie.Technologie.Losgröße.AktEinheit);
			}

            // The stock location is checked again after the technology changes, keeping the
            // current picker selection.
            SetLagerPlatzInGUI(ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID);
		}

		#region Events
		
		/// <summary>
		/// Both radio buttons reuse the quantity handler so the per-output field updates whenever
		/// the basis changes.
		/// </summary>
		private void cbBezugAufDurchführungen_CheckedChanged(object sender, System.EventArgs e)
		{
			ucMengeV_ContentChanged(sender,e);
		}

		private void cbBezugAufAusbringgröße_CheckedChanged(object sender, System.EventArgs e)
		{															     
			ucMengeV_ContentChanged(sender,e);
		}

		/// <summary>
		/// Enables the per-output label and field only when the basis is the output quantity.
		/// During a switch it can run once for each radio button that flips; the result depends
		/// only on the current state, so the calls agree.
		/// </summary>
		private void ucMengeV_ContentChanged(object sender, System.EventArgs e)
		{
			label4.Enabled			= cbBezugAufAusbringgröße.Checked;
			ucMengeVproAG.Enabled	= cbBezugAufAusbringgröße.Checked;
            fenvitoLabel2.Enabled = cbBezugAufAusbringgröße.Checked;
			
			// Quantities based on executions have no per-output figure, so the field is cleared
			// and disabled.
			if(cbBezugAufDurchführungen.Checked)
			{
				ucMengeVproAG.WertEinheit = null;
				return;
			}

            // Without an output quantity, or with no variable quantity, the per-output figure
            // simply mirrors the variable quantity.
            if (ausbringmengeAG == null || this.ucMengeV.WertEinheit == null)
            {
                this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit;
            }
            else
            {
                this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit * ausbringmengeAG.Wert;
            }
		}

		/// <summary>
		/// Unchecking clears the picker, so a chosen location is lost and is not restored when
		/// withdrawal is checked again.
		/// </summary>
		private void cbLager_CheckedChanged(object sender, System.EventArgs e)
		{
            if (!cbLager.Checked)
			{
				ucLager.Lagerplatz = null;
                ucLager.Protected = true;
                cobLager.Protected = true;
			}
			else
			{
                // When withdrawal is allowed, the stock controls follow the protection state of
                // the technology picker.
                ucLager.Protected = ucTechnologie.Protected;
                cobLager.Protected = ucTechnologie.Protected;
			}
		}
        
		#endregion

		

        /// <summary>
        /// Shows the stock location in the picker and protects both stock controls while stock
        /// withdrawal is off. Returns false if withdrawal is off, loading throws, or the location
        /// is not of type Normal; the picker is cleared in each of these cases. An ID that loads to
        /// null returns true and leaves the picker unchanged.
        /// </summary>
        private bool SetLagerPlatzInGUI(int lagerplatzID)
        {
            if (!cbLager.Checked)
            {
                ucLager.Protected = true;
                cobLager.Protected = true;
                ucLager.Lagerplatz = null;
                return false;
            }
            else
            {
                ucLager.Protected = ucTechnologie.Protected;
                cobLager.Protected = ucTechnologie.Protected;
            }

            // Stays null only when the lookup returns null, which leads to the true result without
            // touching the picker.
            LagerPlatz lp = null;

            // Reuses the location already in the picker when the ID matches, so no lookup is made.
            if (ucLager.Lagerplatz != null && ucLager.Lagerplatz.ID == lagerplatzID)
            {
                lp = ucLager.Lagerplatz;
            }
            else
            {
                // Any exception from the lookup is swallowed and treated as an unusable location.
                try
                {
                    lp = LagerManager.GetLagerPlatz(User.Current, lagerplatzID);
                }
                catch
                {
                    ucLager.Lagerplatz = null;
                    return false;
                }
            }

            if (lp != null)
            {
                // Locations in areas of any type other than Normal are rejected.
                if (lp.LagerBereich.LagerTyp != LagerTyp.Normal)
                {
                    ucLager.Lagerplatz = null;
                    return false;
                }

                ucLager.Lagerplatz = lp;
                // The combo shows text only for default locations.
                if (lp.IsDefault == false)
                {
                    // A non-default location stays in the picker while the combo shows an empty
                    // text.
                    cobLager.Text = "";
                }
                else
                {
                    cobLager.Text = lp.ToString();
                }
            }

            return true;
        }

		private void buNächster_Click(object sender, System.EventArgs e)
		{
			// The DialogResult closes the modal dialog (OnClosing checks, stores or keeps it open);
			// under Mono a Close() after it closed it once more, checking every field of the emptied
			// dialog, or closing it where OnClosing had kept it open.
			this.DialogResult = DialogResult.OK;
			return;
		}

		/// <summary>
		/// All checks run when the dialog closes with OK. Any failure sets e.Cancel, which keeps
		/// the dialog open with its input.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Any other result, such as the Cancel button or closing the window, closes without
			// checks and without saving.
			if(this.DialogResult == DialogResult.OK)
			{
				// Eingabefehler runs first, so the later steps can rely on a non-null technology.
				if(Eingabefehler())
				{
					e.Cancel = true;
					return;
				}
				
				// Technologies whose base article is locked cannot be assigned.
				if(ucTechnologie.Technologie != null && ucTechnologie.Technologie.BasisArtikel != null && ucTechnologie.Technologie.BasisArtikel.ArtikelSperre)
				{
					MessageBox.Show("Die ausgewählte Technologie ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden",Sprachtools.Translate("Hinweis"));
					e.Cancel = true;
					return;
				}
				#region NEUE Baugruppe

				if(this.isNew)
				{
					// Matches on technology ID among the step's existing sub-assemblies.
					if(this.eigenleistung.ExistBaugruppenZuordnug(ucTechnologie.Technologie.ID))
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Diese Technologie wurde diesem Arbeitsgang bereits als Baugruppe zugeordnet"));
						e.Cancel = true;
						return;
					}

                    // Rejects a sub-assembly whose technology contains this work step, which would
                    // make the assignment circular.
                    if (BaugruppenCheck.IsAgInTech(this.eigenleistung.Parent, ucTechnologie.Technologie))
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Die ausgewählte Baugruppen enthält diesen Arbeitsgang! Zuweisung nicht möglich!"));
						e.Cancel = true;
						return;
					}

					WertEinheit wertV = ucMengeV.WertEinheit;
					WertEinheit wertF = ucMengeF.WertEinheit;

					// Variable and fixed quantity must share one unit before saving. If one is
					// zero it just takes the other's unit. Otherwise both are converted into the
					// unit of their sum, so e.g. 0.5 kg variable plus 200 g fixed end up in
					// whatever unit the addition yields.
					if(wertV.Wert == 0)
						wertV.AktEinheit = wertF.AktEinheit;
					else if(wertF.Wert == 0)
						wertF.AktEinheit = wertV.AktEinheit;
					else
					{
						WertEinheit wertErgebnis = wertV + wertF;
						wertV.ConvertTo(wertErgebnis.AktEinheit);
						wertF.ConvertTo(wertErgebnis.AktEinheit);
					}

					// A new assignment is saved before it is added to the step's collection.
					this.eigenleistungBaugruppe = new EigenleistungBaugruppe(new PPS.Stammdaten.Baugruppe(ucTechnologie.Technologie),eigenleistung.EigenleistungID);
					this.eigenleistungBaugruppe.MengeVar = wertV;
					this.eigenleistungBaugruppe.MengeFix = wertF;
					this.eigenleistungBaugruppe.Bemerkung = this.tbBemerkung.Text;
					this.eigenleistungBaugruppe.IsOptional = this.cbOptional.Checked;
					this.eigenleistungBaugruppe.CanEigen = this.cbEigen.Checked;
					this.eigenleistungBaugruppe.CanLager = this.cbLager.Checked;

					if(this.cbBezugAufDurchführungen.Checked == true)
					{
						eigenleistungBaugruppe.BaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
					}
					else
					{
						eigenleistungBaugruppe.BaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
					}

					// The stock location is checked again through SetLagerPlatzInGUI, so a
					// location that cannot be loaded, is not of type Normal, or belongs to an
					// unchecked stock withdrawal is stored as 0.
					int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
					// An ID of 0 skips the recheck entirely; otherwise the recheck also refreshes
					// the picker and combo.
					if (lagerplatzID != 0 && SetLagerPlatzInGUI(lagerplatzID))
					{
						eigenleistungBaugruppe.LagerplatzID = lagerplatzID;
					}
					else
					{
						eigenleistungBaugruppe.LagerplatzID = 0;
					}

					// If Save throws, the exception leaves OnClosing before the assignment is
					// added to the step.
					eigenleistungBaugruppe.Save();
					eigenleistung.AddEigenleistungBaugruppe(eigenleistungBaugruppe);
					this.DialogResult = DialogResult.OK;
					// Clears the fields after a new assignment is saved.
					DialogLeeren();
				}
				#endregion NEUE Baugruppe
				#region Änderung Baugruppe
				else
				{
					// The duplicate check is skipped when the technology is unchanged, because the
					// assignment being edited would otherwise match itself.
					if((originalTechnologieID != ucTechnologie.Technologie.ID) && eigenleistung.ExistBaugruppenZuordnug(ucTechnologie.Technologie.ID))
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Die neu ausgewählte Technologie ist diesem Arbeitsgang bereits als Baugruppe zugeordnet!"));
						e.Cancel = true;
						return;
					}
                    
					// Same circularity check as for a new assignment, run even when the technology
					// is unchanged.
					if(BaugruppenCheck.IsAgInTech(this.eigenleistung.Parent, ucTechnologie.Technologie))
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Die ausgewählte Baugruppen enthält diesen Arbeitsgang! Zuweisung nicht möglich!"));
						e.Cancel = true;
						return;
					}
										
					WertEinheit wertV = ucMengeV.WertEinheit;
					WertEinheit wertF = ucMengeF.WertEinheit;

					// Same unit alignment as for a new assignment: a zero quantity adopts the
					// other's unit, otherwise both are converted to the unit of their sum.
					if(wertV.Wert == 0)
						wertV.AktEinheit = wertF.AktEinheit;
					else if(wertF.Wert == 0)
						wertF.AktEinheit = wertV.AktEinheit;
					else
					{
						WertEinheit wertErgebnis = wertV + wertF;
						wertV.ConvertTo(wertErgebnis.AktEinheit);
						wertF.ConvertTo(wertErgebnis.AktEinheit);
					}
					// A new sub-assembly object is built from the current technology even if it
					// matches the original one.
					eigenleistungBaugruppe.Baugruppe = new PPS.Stammdaten.Baugruppe(ucTechnologie.Technologie);
					eigenleistungBaugruppe.MengeVar = wertV;
					eigenleistungBaugruppe.MengeFix = wertF;
					eigenleistungBaugruppe.Bemerkung = this.tbBemerkung.Text;
					eigenleistungBaugruppe.IsOptional = this.cbOptional.Checked;
					eigenleistungBaugruppe.CanEigen = this.cbEigen.Checked;
					eigenleistungBaugruppe.CanLager = this.cbLager.Checked;

					if(this.cbBezugAufDurchführungen.Checked == true)
					{
						eigenleistungBaugruppe.BaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
					}
					else
					{
						eigenleistungBaugruppe.BaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
					}

					int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
                    if (lagerplatzID != 0 && SetLagerPlatzInGUI(lagerplatzID))
                    {
                        eigenleistungBaugruppe.LagerplatzID = lagerplatzID;
                    }
                    else
                    {
						eigenleistungBaugruppe.LagerplatzID = 0;
					}

					// The edited assignment is saved in place and not added to the step's
					// collection again.
					eigenleistungBaugruppe.Save();
					this.DialogResult = DialogResult.OK;
				}
				#endregion Änderung Baugruppe
			}
		}

		/// <summary>
		/// Returns true at the first problem after notifying the user. A technology with no lot
		/// size at all passes here; only a lot size without a unit, or with a unit lacking a
		/// category, fails.
		/// </summary>
		private bool Eingabefehler()
		{
			if(ucTechnologie.Technologie == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben sie eine korrekte Technologienummer ein!"));
				this.ucTechnologie.Focus();
				return true;
			}	
			// If there is a lot size but its unit is missing or has no category, the input is
			// rejected.
			if(ucTechnologie.Technologie.Losgröße != null && (ucTechnologie.Technologie.Losgröße.AktEinheit == null || ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie == null))
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Die Losgröße der Technologie ist nicht konsistent! (Einheit, Wert...)"));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears technology, both quantities and the stock location and resets the basis, which
		/// triggers the quantity handler; remark and checkboxes keep their values.
		/// </summary>
		private void DialogLeeren()
		{
			ucTechnologie.Technologie			= null;	
			this.ucMengeV.WertEinheit			= null;
			this.ucMengeF.WertEinheit			= null;
            this.ucLager.Lagerplatz             = null;
			cbBezugAufAusbringgröße.Checked = true;
		}


		/// <summary>
		/// Disposes the container of designer components when present, then the base dialog.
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

		/// <summary>
		/// Designer layout. The output-quantity radio is checked before its handler is attached, so
		/// no event fires here. Cancel has CausesValidation false, so leaving through it does not
		/// run the technology Validating handler. The "Weiter" caption is replaced by "OK" in edit
		/// mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.cobLager = new WindowsControlLibrary.FenvitoComboBox();
			this.ucLager = new LagerModul.LagerPicker();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucMengeVproAG = new WindowsControlLibrary.EinheitenControl();
			this.cbLager = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbEigen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbOptional = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbBemerkung = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.cbBezugAufAusbringgröße = new WindowsControlLibrary.FenvitoRadioButton();
			this.cbBezugAufDurchführungen = new WindowsControlLibrary.FenvitoRadioButton();
			this.ucMengeV = new WindowsControlLibrary.EinheitenControl();
			this.ucMengeF = new WindowsControlLibrary.EinheitenControl();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.buNächster = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) |
			System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.fenvitoLabel4);
			this.groupBox1.Controls.Add(this.fenvitoLabel3);
			this.groupBox1.Controls.Add(this.cobLager);
			this.groupBox1.Controls.Add(this.ucLager);
			this.groupBox1.Controls.Add(this.fenvitoLabel2);
			this.groupBox1.Controls.Add(this.fenvitoLabel1);
			this.groupBox1.Controls.Add(this.ucMengeVproAG);
			this.groupBox1.Controls.Add(this.cbLager);
			this.groupBox1.Controls.Add(this.cbEigen);
			this.groupBox1.Controls.Add(this.cbOptional);
			this.groupBox1.Controls.Add(this.tbBemerkung);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.cbBezugAufAusbringgröße);
			this.groupBox1.Controls.Add(this.cbBezugAufDurchführungen);
			this.groupBox1.Controls.Add(this.ucMengeV);
			this.groupBox1.Controls.Add(this.ucMengeF);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ucTechnologie);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(580, 360);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.AutoSize = true;
			this.fenvitoLabel4.Location = new System.Drawing.Point(8, 56);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(81, 15);
			this.fenvitoLabel4.TabIndex = 46;
			this.fenvitoLabel4.Text = "Bezug Menge";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new System.Drawing.Point(4, 328);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(92, 15);
			this.fenvitoLabel3.TabIndex = 45;
			this.fenvitoLabel3.Text = "Entnahmelager";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobLager
			// 
			this.cobLager.BackColor = System.Drawing.Color.Beige;
			this.cobLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobLager.Location = new System.Drawing.Point(336, 324);
			this.cobLager.Name = "cobLager";
			this.cobLager.Protected = true;
			this.cobLager.Size = new System.Drawing.Size(236, 23);
			this.cobLager.TabIndex = 44;
			this.cobLager.TabStop = false;
			// 
			// ucLager
			// 
			this.ucLager.LagerAuswahlAusInventur = false;
			this.ucLager.Location = new System.Drawing.Point(104, 324);
			this.ucLager.Name = "ucLager";
			this.ucLager.Protected = true;
			this.ucLager.Size = new System.Drawing.Size(232, 20);
			this.ucLager.TabIndex = 43;
			this.ucLager.TabStop = false;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new System.Drawing.Point(280, 116);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(116, 15);
			this.fenvitoLabel2.TabIndex = 30;
			this.fenvitoLabel2.Text = "pro Ausbringmenge";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(280, 84);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(131, 15);
			this.fenvitoLabel1.TabIndex = 29;
			this.fenvitoLabel1.Text = "pro Produktionseinheit";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMengeVproAG
			// 
			this.ucMengeVproAG.ComboboxProtected = true;
			this.ucMengeVproAG.EinheitenListe = null;
			this.ucMengeVproAG.Location = new System.Drawing.Point(104, 112);
			this.ucMengeVproAG.Name = "ucMengeVproAG";
			this.ucMengeVproAG.Protected = true;
			this.ucMengeVproAG.Size = new System.Drawing.Size(172, 24);
			this.ucMengeVproAG.TabIndex = 27;
			this.ucMengeVproAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeVproAG.TextboxProtected = true;
			this.ucMengeVproAG.TextboxProtectedSperre = false;
			// 
			// cbLager
			// 
			this.cbLager.AutoSize = true;
			this.cbLager.Location = new System.Drawing.Point(264, 296);
			this.cbLager.Name = "cbLager";
			this.cbLager.Size = new System.Drawing.Size(114, 19);
			this.cbLager.TabIndex = 26;
			this.cbLager.Text = "Lagerentnahme";
			this.cbLager.CheckedChanged += new System.EventHandler(this.cbLager_CheckedChanged);
			// 
			// cbEigen
			// 
			this.cbEigen.AutoSize = true;
			this.cbEigen.Location = new System.Drawing.Point(104, 296);
			this.cbEigen.Name = "cbEigen";
			this.cbEigen.Size = new System.Drawing.Size(106, 19);
			this.cbEigen.TabIndex = 25;
			this.cbEigen.Text = "Eigenfertigung";
			// 
			// cbOptional
			// 
			this.cbOptional.AutoSize = true;
			this.cbOptional.Location = new System.Drawing.Point(104, 272);
			this.cbOptional.Name = "cbOptional";
			this.cbOptional.Size = new System.Drawing.Size(141, 19);
			this.cbOptional.TabIndex = 24;
			this.cbOptional.Text = "optionale Baugruppe";
			// 
			// tbBemerkung
			// 
			this.tbBemerkung.AcceptsReturn = true;
			this.tbBemerkung.AcceptsTab = true;
			this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkung.HideSelection = false;
			this.tbBemerkung.Location = new System.Drawing.Point(104, 176);
			this.tbBemerkung.MaxLength = 255;
			this.tbBemerkung.Multiline = true;
			this.tbBemerkung.Name = "tbBemerkung";
			this.tbBemerkung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkung.Size = new System.Drawing.Size(468, 88);
			this.tbBemerkung.TabForwardHandling = false;
			this.tbBemerkung.TabIndex = 23;
			this.tbBemerkung.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 116);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(14, 15);
			this.label4.TabIndex = 22;
			this.label4.Text = "=";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBezugAufAusbringgröße
			// 
			this.cbBezugAufAusbringgröße.Checked = true;
			this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 52);
			this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
			this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(224, 24);
			this.cbBezugAufAusbringgröße.TabIndex = 20;
			this.cbBezugAufAusbringgröße.TabStop = true;
			this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
			this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
			// 
			// cbBezugAufDurchführungen
			// 
			this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(348, 52);
			this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
			this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(224, 24);
			this.cbBezugAufDurchführungen.TabIndex = 21;
			this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
			this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
			// 
			// ucMengeV
			// 
			this.ucMengeV.ComboboxProtected = false;
			this.ucMengeV.EinheitenListe = null;
			this.ucMengeV.Location = new System.Drawing.Point(104, 80);
			this.ucMengeV.Name = "ucMengeV";
			this.ucMengeV.Protected = false;
			this.ucMengeV.Size = new System.Drawing.Size(172, 24);
			this.ucMengeV.TabIndex = 8;
			this.ucMengeV.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeV.TextboxProtected = false;
			this.ucMengeV.TextboxProtectedSperre = false;
			this.ucMengeV.ContentChanged += new System.EventHandler(this.ucMengeV_ContentChanged);
			// 
			// ucMengeF
			// 
			this.ucMengeF.ComboboxProtected = false;
			this.ucMengeF.EinheitenListe = null;
			this.ucMengeF.Location = new System.Drawing.Point(104, 144);
			this.ucMengeF.Name = "ucMengeF";
			this.ucMengeF.Protected = false;
			this.ucMengeF.Size = new System.Drawing.Size(172, 24);
			this.ucMengeF.TabIndex = 10;
			this.ucMengeF.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeF.TextboxProtected = false;
			this.ucMengeF.TextboxProtectedSperre = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 84);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 15);
			this.label2.TabIndex = 9;
			this.label2.Text = "variable Menge";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 148);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 15);
			this.label3.TabIndex = 11;
			this.label3.Text = "fixe Menge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 15);
			this.label1.TabIndex = 7;
			this.label1.Text = "Technologie";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new System.Drawing.Point(104, 24);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Size = new System.Drawing.Size(468, 24);
			this.ucTechnologie.TabIndex = 0;
			this.ucTechnologie.Validating += new System.ComponentModel.CancelEventHandler(this.ucTechnologie_Validating);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 180);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(49, 15);
			this.label6.TabIndex = 20;
			this.label6.Text = "Kurztext";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buNächster
			// 
			this.buNächster.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buNächster.Location = new System.Drawing.Point(412, 364);
			this.buNächster.Name = "buNächster";
			this.buNächster.Size = new System.Drawing.Size(80, 24);
			this.buNächster.TabIndex = 6;
			this.buNächster.Text = "Weiter";
			this.buNächster.Click += new System.EventHandler(this.buNächster_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(499, 364);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 7;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// AGBaugruppenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(583, 392);
			this.Controls.Add(this.buNächster);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buAbbrechen);
			this.Name = "AGBaugruppenDialog";
			this.Text = "Baugruppe hinzufügen";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

	}
}
