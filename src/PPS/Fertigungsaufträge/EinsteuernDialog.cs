/*
 * Builds a modal dialog in which the user picks, for a Fertigungsauftrag, how scheduling
 * (Terminierung) and dispatching (Disposition) run: automatic, manual or none. The constructor
 * first calls SetRadioButtonStates, which locks or preselects each group from the order's flags,
 * the license count and the PPS settings. It then calls SetPreferences, which applies the user's
 * stored choice only to groups still active. On closing, SavePreferences turns the checked buttons
 * into the Terminierung and Disposition properties and stores them per user when the setting is
 * QUERY. ShowDialog skips the window when no radio button in either group is enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge
{
	public class EinsteuernDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbTerminierung;
		private System.Windows.Forms.GroupBox gbDisposition;
		private WindowsControlLibrary.FenvitoRadioButton rbDispMan;
		private WindowsControlLibrary.FenvitoRadioButton rbDispAuto;
		private WindowsControlLibrary.FenvitoRadioButton rbTermMan;
		private WindowsControlLibrary.FenvitoRadioButton rbTermAuto;
		private WindowsControlLibrary.FenvitoRadioButton rbKeineTerm;
		private WindowsControlLibrary.FenvitoRadioButton rbKeineDispo;
		/// <summary>
		/// Its Simuliert, Status, WunschStart and Disponiert values decide which choices
		/// SetRadioButtonStates leaves open.
		/// </summary>
		private Fertigungsauftrag fa;

		/// <summary>
		/// Results for the caller, assigned only through SetOutputVars (on closing or in
		/// ShowDialog's shortcut), so they stay null until then.
		/// </summary>
		EinsteuernVoreinstellung terminierung;
		EinsteuernVoreinstellung disposition;

		public EinsteuernVoreinstellung Terminierung
		{
			get{return terminierung;}
		}
		public EinsteuernVoreinstellung Disposition
		{
			get{return disposition;}
		}
		public bool TerminierungAuswählbar
		{
			get{return termActive;}
		}
		public bool DispositionAuswählbar
		{
			get{return dispoActive;}
		}

		/// <summary>
		/// Cleared by DisableTerminierung/DisableDisposition; SetPreferences and SavePreferences
		/// skip an inactive group, so a locked group neither loads nor overwrites the stored user
		/// value.
		/// </summary>
		bool dispoActive = true;
		bool termActive = true;

		/// <summary>
		/// SetRadioButtonStates must run before SetPreferences, because the latter reads the active
		/// flags and Enabled states it sets.
		/// </summary>
		public EinsteuernDialog(Fertigungsauftrag fa)
		{
			this.Text = "Einsteuern";
			this.fa = fa;
			InitializeComponent();
			SetRadioButtonStates();
			SetPreferences();
		}

		#region Defaulteinstellungen

		/// <summary>
		/// Unchecks everything; callers may check one button again afterwards, so a locked group
		/// can still report a fixed choice.
		/// </summary>
		private void DisableTerminierung()
		{
			rbTermAuto.Checked = false;
			rbTermAuto.Enabled = false;
			rbTermMan.Checked = false;
			rbTermMan.Enabled = false;
			rbKeineTerm.Checked = false;
			rbKeineTerm.Enabled = false;
			termActive = false;
		}
		private void DisableDisposition()
		{
			rbDispMan.Checked = false;
			rbDispMan.Enabled = false;
			rbDispAuto.Checked = false;
			rbDispAuto.Enabled = false;
			rbKeineDispo.Checked = false;
			rbKeineDispo.Enabled = false;
			dispoActive = false;
		}
		private void SetRadioButtonStates()
		{
			// Automatic is the starting choice for both groups; later branches and stored
			// preferences may replace it.
			rbTermAuto.Checked = true;
			rbDispAuto.Checked = true;
			// First match wins: simulated or already scheduled, no capacity-planning license, no
			// wished start, or a fixed schema. Only with QUERY and none of the others does the
			// group stay selectable.
			if(fa.Simuliert || fa.Status == Enum.FertigungsauftragStatus.Terminiert)
			{
				// *** Einsteuern nur erlaubt, wenn noch nicht terminiert ***
				DisableTerminierung();
				// With all buttons unchecked, SetOutputVars leaves terminierung at its preset
				// keine, so the first three branches report no scheduling.
				toolTip.SetToolTip(this.gbTerminierung, "Es wurde schon terminiert!");
			}
			// *** kein Button anklickbar wenn keine geeignete Lizenz vorhanden ***
			else if(CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PPS_KpzPlanung) <= 0)
			{
				DisableTerminierung();
				toolTip.SetToolTip(this.gbTerminierung, "Keine Lizenz für die Kapazitätsplanung vorhanden!");
			}
			// *** kein Starttermin vorgesehen -> keine Terminierung ***
			else if(fa.WunschStart == null)
			{
				DisableTerminierung();
				toolTip.SetToolTip(this.gbTerminierung, "Auftrag bestitzt kein Startdatum!");
			}
			// *** manuelle Terminierung in Einrichtung ausgewählt -> manuell wählen ***
			else if(PPS.PPSEinrichtung.GetEinrichtung().TerminierungSchema != PPSEinrichtung.QUERY)
			{
				// Locked first, then the configured button is checked; any schema other than
				// MANUAL counts as automatic.
				DisableTerminierung();
				if(PPSEinrichtung.GetEinrichtung().TerminierungSchema == PPSEinrichtung.MANUAL)
				{
					rbTermMan.Checked = true;
					toolTip.SetToolTip(this.gbTerminierung, "Manuelle Terminierung in PPS-Einrichtung ausgewählt");
				}
				else
				{
					rbTermAuto.Checked = true;
					toolTip.SetToolTip(this.gbTerminierung, "Automatische Terminierung in PPS-Einrichtung ausgewählt");
				}
			}

			// Returning early skips all settings below, so an already dispatched order ends with
			// disposition keine.
			if(fa.Disponiert)
			{
				DisableDisposition();
				toolTip.SetToolTip(this.gbDisposition, "Es wurde schon disponiert");
				return;
			}

			// *** automatisches Auslagern bei BDE in Einrichtung -> automatisch wählen ***
			if (PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE)
			{
				// Einrichtung auf query, oder manuell   
			    if(PPS.PPSEinrichtung.GetEinrichtung().DispositionSchema == PPSEinrichtung.QUERY || PPS.PPSEinrichtung.GetEinrichtung().DispositionSchema == PPSEinrichtung.MANUAL)
				{
					// Only manual is shut off here; automatic (checked above) and keine stay
					// selectable. Both branches return, skipping the general schema check.
					rbDispMan.Enabled = false;
					rbDispMan.Checked = false;
					toolTip.SetToolTip(this.gbDisposition, "Keine manuelle Disposition möglich. PPS-Einrichtung: 'AutomatischAuslagernBeiBDE' aktiviert.");
				}
				else
				{
					DisableDisposition();
					
					// und automatische wählen
					rbDispAuto.Checked = true;
					toolTip.SetToolTip(this.gbDisposition, "Automatische Disposition in PPS-Einrichtung ausgewählt");
				}

				return;
			}
			// *** manuelle Disposition in Einrichtung ausgewählt -> manuell wählen
			if(PPS.PPSEinrichtung.GetEinrichtung().DispositionSchema != PPSEinrichtung.QUERY)
			{
				// As with scheduling, a fixed schema locks the group on the configured choice.
				DisableDisposition();
				
				if(PPSEinrichtung.GetEinrichtung().DispositionSchema == PPSEinrichtung.MANUAL)
				{
					rbDispMan.Checked = true;
					toolTip.SetToolTip(this.gbDisposition, "Manuelle Disposition in PPS-Einrichtung ausgewählt");
				}
				else
				{
					rbDispAuto.Checked = true;
					toolTip.SetToolTip(this.gbDisposition, "Automatische Disposition in PPS-Einrichtung ausgewählt");
				}
			}
		}

		private void SetPreferences()
		{
			// *** Terminiierungsvoreinstellung setzen ***
			if(termActive)
			{
				EinsteuernVoreinstellung tv = EinsteuernVoreinstellung.GetByID(Benutzerverwaltung.User.Current.GetIntValue(this.GetType(), "pps/fa/termauto", 0));
				// A missing setting reads as 0, which is automatisch. Checked = Enabled only
				// checks an enabled button: stored manuell while rbDispMan is disabled leaves
				// automatic checked.
				if(tv == EinsteuernVoreinstellung.automatisch)
					rbTermAuto.Checked = rbTermAuto.Enabled;
				else if(tv == EinsteuernVoreinstellung.manuell)
					rbTermMan.Checked = rbTermMan.Enabled;
				else if(tv == EinsteuernVoreinstellung.keine)
					rbKeineTerm.Checked = rbKeineTerm.Enabled;
			}
			if(dispoActive)
			{
				EinsteuernVoreinstellung dv = EinsteuernVoreinstellung.GetByID(Benutzerverwaltung.User.Current.GetIntValue(this.GetType(), "pps/fa/dispauto", 0));
				if(dv == EinsteuernVoreinstellung.automatisch)
					rbDispAuto.Checked = rbDispAuto.Enabled;
				else if(dv == EinsteuernVoreinstellung.manuell)
					rbDispMan.Checked = rbDispMan.Enabled;
				else if(dv == EinsteuernVoreinstellung.keine)
					rbKeineDispo.Checked = rbKeineDispo.Enabled;
			}
		}
		/// <summary>
		/// Presetting keine covers a group with no checked button; only active groups whose schema
		/// is QUERY write back, so configured or locked groups never overwrite the stored
		/// preference.
		/// </summary>
		private void SavePreferences()
		{
			terminierung = EinsteuernVoreinstellung.keine;
			disposition = EinsteuernVoreinstellung.keine;
			SetOutputVars();
			if(dispoActive && PPSEinrichtung.GetEinrichtung().DispositionSchema == PPSEinrichtung.QUERY)
			{
				Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "pps/fa/dispauto", disposition.ID);
			}
			if(termActive && PPSEinrichtung.GetEinrichtung().TerminierungSchema == PPSEinrichtung.QUERY)
			{
				Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "pps/fa/termauto", terminierung.ID);
			}
		}
		/// <summary>
		/// Per group, the first checked button wins; with none checked the preset value stays.
		/// </summary>
		private void SetOutputVars()
		{
			if(rbTermAuto.Checked)
				terminierung = EinsteuernVoreinstellung.automatisch;
			else if(rbTermMan.Checked)
				terminierung = EinsteuernVoreinstellung.manuell;
			else if(rbKeineTerm.Checked)
				terminierung = EinsteuernVoreinstellung.keine;

			if(rbDispAuto.Checked)
				disposition = EinsteuernVoreinstellung.automatisch;
			else if(rbDispMan.Checked)
				disposition = EinsteuernVoreinstellung.manuell;
			else if(rbKeineDispo.Checked)
				disposition = EinsteuernVoreinstellung.keine;
		}
		#endregion Defaulteinstellungen
		/// <summary>
		/// Results are taken before the base handler, whichever button closed the dialog.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			SavePreferences();
			base.OnClosing (e);
		}
		/// <summary>
		/// Being new, this only runs through an EinsteuernDialog reference. With no enabled button
		/// in either group, the form never shows, OK is returned and, without OnClosing, no
		/// preference is stored.
		/// </summary>
		public new System.Windows.Forms.DialogResult ShowDialog()
		{
			bool cNichtDeaktiv = false;
			foreach(Control c in gbTerminierung.Controls)
			{
				if(c is WindowsControlLibrary.FenvitoRadioButton && c.Enabled == true)
				{
					cNichtDeaktiv = true;
					break;
				}
			}
			if(!cNichtDeaktiv)
			{
				foreach(Control c in gbDisposition.Controls)
				{
					if(c is WindowsControlLibrary.FenvitoRadioButton && c.Enabled == true)
					{
						cNichtDeaktiv = true;
						break;
					}
				}
			}
			if(!cNichtDeaktiv)
			{
				// For example, a scheduled and dispatched order returns keine for both.
				terminierung = EinsteuernVoreinstellung.keine;
				disposition = EinsteuernVoreinstellung.keine;
				SetOutputVars();
				return System.Windows.Forms.DialogResult.OK;
			}
			return base.ShowDialog();
		}
		private void InitializeComponent()
		{
			this.gbTerminierung = new System.Windows.Forms.GroupBox();
			this.rbKeineTerm = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbTermMan = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbTermAuto = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbDispMan = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbDispAuto = new WindowsControlLibrary.FenvitoRadioButton();
			this.gbDisposition = new System.Windows.Forms.GroupBox();
			this.rbKeineDispo = new WindowsControlLibrary.FenvitoRadioButton();
			this.gbTerminierung.SuspendLayout();
			this.gbDisposition.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTerminierung
			// 
			this.gbTerminierung.Controls.Add(this.rbKeineTerm);
			this.gbTerminierung.Controls.Add(this.rbTermMan);
			this.gbTerminierung.Controls.Add(this.rbTermAuto);
			this.gbTerminierung.Location = new System.Drawing.Point(4, 0);
			this.gbTerminierung.Name = "gbTerminierung";
			this.gbTerminierung.Size = new System.Drawing.Size(281, 67);
			this.gbTerminierung.TabIndex = 1004;
			this.gbTerminierung.TabStop = false;
			this.gbTerminierung.Text = "Terminierung";
			// 
			// rbKeineTerm
			// 
			this.rbKeineTerm.AutoSize = true;
			this.rbKeineTerm.Location = new System.Drawing.Point(209, 29);
			this.rbKeineTerm.Name = "rbKeineTerm";
			this.rbKeineTerm.Size = new System.Drawing.Size(55, 19);
			this.rbKeineTerm.TabIndex = 7;
			this.rbKeineTerm.TabStop = true;
			this.rbKeineTerm.Text = "keine";
			this.rbKeineTerm.UseVisualStyleBackColor = true;
			// 
			// rbTermMan
			// 
			this.rbTermMan.AutoSize = true;
			this.rbTermMan.Location = new System.Drawing.Point(121, 29);
			this.rbTermMan.Name = "rbTermMan";
			this.rbTermMan.Size = new System.Drawing.Size(70, 19);
			this.rbTermMan.TabIndex = 3;
			this.rbTermMan.TabStop = true;
			this.rbTermMan.Text = "manuell";
			this.rbTermMan.UseVisualStyleBackColor = true;
			// 
			// rbTermAuto
			// 
			this.rbTermAuto.AutoSize = true;
			this.rbTermAuto.Location = new System.Drawing.Point(16, 29);
			this.rbTermAuto.Name = "rbTermAuto";
			this.rbTermAuto.Size = new System.Drawing.Size(93, 19);
			this.rbTermAuto.TabIndex = 0;
			this.rbTermAuto.TabStop = true;
			this.rbTermAuto.Text = "automatisch";
			this.rbTermAuto.UseVisualStyleBackColor = true;
			// 
			// rbDispMan
			// 
			this.rbDispMan.AutoSize = true;
			this.rbDispMan.Location = new System.Drawing.Point(121, 30);
			this.rbDispMan.Name = "rbDispMan";
			this.rbDispMan.Size = new System.Drawing.Size(70, 19);
			this.rbDispMan.TabIndex = 5;
			this.rbDispMan.TabStop = true;
			this.rbDispMan.Text = "manuell";
			this.rbDispMan.UseVisualStyleBackColor = true;
			// 
			// rbDispAuto
			// 
			this.rbDispAuto.AutoSize = true;
			this.rbDispAuto.Location = new System.Drawing.Point(16, 30);
			this.rbDispAuto.Name = "rbDispAuto";
			this.rbDispAuto.Size = new System.Drawing.Size(93, 19);
			this.rbDispAuto.TabIndex = 4;
			this.rbDispAuto.TabStop = true;
			this.rbDispAuto.Text = "automatisch";
			this.rbDispAuto.UseVisualStyleBackColor = true;
			// 
			// gbDisposition
			// 
			this.gbDisposition.Controls.Add(this.rbKeineDispo);
			this.gbDisposition.Controls.Add(this.rbDispMan);
			this.gbDisposition.Controls.Add(this.rbDispAuto);
			this.gbDisposition.Location = new System.Drawing.Point(4, 73);
			this.gbDisposition.Name = "gbDisposition";
			this.gbDisposition.Size = new System.Drawing.Size(281, 67);
			this.gbDisposition.TabIndex = 1005;
			this.gbDisposition.TabStop = false;
			this.gbDisposition.Text = "Disposition";
			// 
			// rbKeineDispo
			// 
			this.rbKeineDispo.AutoSize = true;
			this.rbKeineDispo.Location = new System.Drawing.Point(209, 30);
			this.rbKeineDispo.Name = "rbKeineDispo";
			this.rbKeineDispo.Size = new System.Drawing.Size(55, 19);
			this.rbKeineDispo.TabIndex = 6;
			this.rbKeineDispo.TabStop = true;
			this.rbKeineDispo.Text = "keine";
			this.rbKeineDispo.UseVisualStyleBackColor = true;
			// 
			// EinsteuernDialog
			// 
			this.ClientSize = new System.Drawing.Size(291, 187);
			this.Controls.Add(this.gbDisposition);
			this.Controls.Add(this.gbTerminierung);
			this.Name = "EinsteuernDialog";
			this.Text = "Einsteuern";
			this.Controls.SetChildIndex(this.gbTerminierung, 0);
			this.Controls.SetChildIndex(this.gbDisposition, 0);
			this.gbTerminierung.ResumeLayout(false);
			this.gbTerminierung.PerformLayout();
			this.gbDisposition.ResumeLayout(false);
			this.gbDisposition.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
