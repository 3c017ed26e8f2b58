/*
 * Maps toolbar buttons and function keys on the booking form to the same actions: splitting,
 * value-date booking, payment without OP and showing or hiding the discount panel. F10 switches
 * between the standard and OP tabs. FocusSetzen picks the control to focus from whether a session
 * and a current booking exist.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Stammdaten;
using FiBuModul;

namespace BuchungModul
{
	public partial class BuchungFormular : FenvitoBaseForm
	{
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Beenden is handled before the base call, so closing skips the base toolbar handling.
			if (e.Button == buBeenden)
			{
				this.Close();
				return;
			}

			base.OnToolbarButtonClick(e);
			if (e.Button == buAufteilen)
			{
				Aufteilen();
			}
			else if (e.Button == buValuta)
			{
				ValutaBuchen();
			}
			else if (e.Button == buOhneOP)
			{
				ZahlungOhneOP();
			}
			else if (e.Button == buSkonto)
			{
				SkontoEinAus();
			}
		}

		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			switch (keyData)
			{
				case System.Windows.Forms.Keys.F5: // Valuta buchen
					// F5 and F8 follow their buttons' Enabled state, while F9 and F12 run
					// regardless. Every handled key returns true, so the key is consumed even when
					// nothing runs.
					if (buValuta.Enabled)
						ValutaBuchen();
					return true;
				case System.Windows.Forms.Keys.F8: // Aufteilen / OP-Zuordnung
					if (buAufteilen.Enabled)
						Aufteilen();
					return true;
				case System.Windows.Forms.Keys.F9:  // Buchung ohne OP
					ZahlungOhneOP();
					return true;
				case System.Windows.Forms.Keys.F10: // Seitenwechsel
					if (herkunftBuchung == Herkunft.IstHauptbuch)
						// Umsch-Buchung kann nur direkt im Sachkonto geändert werden
						return true;
					if ( tcFormular.SelectedTab == tabStandard )
						tcFormular.SelectedTab = tabOP;
					else 
						tcFormular.SelectedTab = tabStandard;
					return true;
				case System.Windows.Forms.Keys.F12: // Skonto-Panel aus-/einblenden
					SkontoEinAus();
					return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		
		public void FocusSetzen() 
		{
			if ( tcFormular.SelectedTab == tabStandard )
			{
				// With no session, SitzungSuchen is tried first, and the inner checks read
				// aktSitzung again afterwards. If that lookup fails, focus goes to the session
				// control.
				if (aktSitzung == null && ucSitzung1.SitzungSuchen() || aktSitzung != null)
				{
					if (aktSitzung != null && aktBuchung != null)
						tbBelegdatum.Focus();
					else if (aktSitzung == null && aktBuchung != null)
						ucSitzung1.Focus();
					else
						Editiermodus(false);//leerer Dialog
				}
				else
					ucSitzung1.Focus();
			}
			else
			{
				if (aktSitzung == null && ucSitzung2.SitzungSuchen() || aktSitzung != null)
				{
					if (aktSitzung != null && aktBuchung != null)
						ucPersKonto.Focus();
					else
						ucSitzung2.Focus();
				}
				else if (aktSitzung == null && aktBuchung != null)
					ucSitzung2.Focus();
				else
					Editiermodus(false);//leerer Dialog
			}
		}

		private void StandardbuchungDialog1_Load(object sender, System.EventArgs e)
		{
			// The designer height of the OP search panel is saved before the expand handler is
			// called directly with null sender and arguments.
			originalHeight = opSuchPanel.Height;
			buErweiternOP_Click(null,null);
		}
	}
}
