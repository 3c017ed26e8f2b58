/*
 * Handles input on the standard booking dialog: toolbar buttons and function keys dispatch to the
 * booking actions, and validated fields push their values into aktBuchung. FocusSetzen picks where
 * input starts from the selected tab and whether a session and a booking exist. The handlers share
 * aktBuchung, aktSitzung and aktOP, and the isLoading flag, which suppresses the date and tax-key
 * reactions while a booking is loaded.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using GeschäftspartnerModul;

namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für StandardbuchungDialog.
	/// </summary>
	public partial class StandardbuchungDialog1 : WindowsControlLibrary.FenvitoBaseForm
	{
		private void tbKursOP_Validated(object sender, System.EventArgs e)
		{
			// An empty rate leaves aktBuchung.Kurs unchanged. A new rate re-runs the open-item
			// selection handler so it works with that rate.
			if ( !String.IsNullOrEmpty(tbKursOP.Text) )
			{
				aktBuchung.Kurs = tbKursOP.Value;
				OPListView_SelectedIndexChanged(sender, e);
			}
		}

		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Closing returns before the base handler runs. Every other button goes through the
			// base handler first and is then dispatched.
			if(e.Button == buBeenden)
			{
				Close();
				return;
			}

			base.OnToolbarButtonClick (e);

			if(e.Button == buAufteilen)
				Aufteilen();
			else if(e.Button == buValuta)
				ValutaBuchen();
			else if(e.Button == buOhneOP)
				ZahlungOhneOP();
			else if(e.Button == buSkonto)
				SkontoEinAus();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				// F5 and F8 fall back to search and list switching when their toolbar buttons are
				// disabled. Every handled key returns true, so it is not processed further.
				case Keys.F5:
					if (buValuta.Enabled)
						ValutaBuchen();
					else
						ucSuchPanel.SucheBeginnen();
					return true;
				case Keys.F8:
					if (buAufteilen.Enabled)
						Aufteilen();
					else
						ucSuchPanel.Listenwechsel();
					return true;
				case Keys.F9:
					ZahlungOhneOP();
					return true;
				case Keys.F10:
					// For goods bookings F10 is consumed without switching tabs.
					if (herkunftBuchung == WindowsControlLibrary.Herkunft.Waren)
						return true;

					if (this.tcFormular.SelectedTab == this.tabStandard)
						this.tcFormular.SelectedTab = this.tabOP;
					else
						this.tcFormular.SelectedTab = this.tabStandard;
					return true;
				case Keys.F12:
					SkontoEinAus();
					return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		public void FocusSetzen()
		{
			if (this.tcFormular.SelectedTab == this.tabStandard)
			{
				// Without a session, the session picker of the active tab gets a chance to find
				// one. The inserting flag is true only while the booking is added to the search
				// list.
				if (((aktSitzung == null) && ucSitzung1.SitzungSuchen()) || aktSitzung != null)
				{
					if (aktSitzung != null && aktBuchung != null)
					{
						ucSuchPanel.SitzungID = aktSitzung.ID;
						ucSuchPanel.SucheBeginnen();

						inserting = true;
						ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
						inserting = false;
						tbBelegdatum.Focus();
					}
					else
					{
						if (aktSitzung == null && aktBuchung != null)
							ucSitzung1.Focus();
						else
						{
							Editiermodus(false);
							ucSuchPanel.SuchfeldFokussieren();
						}
					}
				}
				else
					this.ucSitzung1.Focus();
			}
			else
			{
				// On the open-item tab a failed session search leaves edit mode unless a booking
				// exists. The standard tab in that case simply focuses its session picker.
				if (((aktSitzung == null) && ucSitzung2.SitzungSuchen()) || aktSitzung != null)
				{
					if (aktSitzung != null && aktBuchung != null)
					{
						ucSuchPanel.SitzungID = aktSitzung.ID;
						ucSuchPanel.SucheBeginnen();

						inserting = true;
						ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
						inserting = false;
						this.ucPersKonto.Focus();
					}
					else
						this.ucSitzung2.Focus();
				}
				else
				{
					if (aktSitzung == null && aktBuchung != null)
						this.ucSitzung2.Focus();
					else
					{
						Editiermodus(false);
						ucSuchPanel.SuchfeldFokussieren();
					}
				}
			}
		}

		private void StandardbuchungDialog1_Load(object sender, System.EventArgs e)
		{
			// The panel height is captured before the expand handler runs.
			this.originalHeight = this.opSuchPanel.Height;
			buErweiternOP_Click(null, null);
		}

		private void dateBeleg_Validated(object sender, System.EventArgs e)
		{
			// Cash discount is recomputed only for new bookings and not while loading. A selected
			// open item is then refreshed.
			if (this.aktBuchung != null && this.aktBuchung.IsNew && !this.isLoading)
			{
				OffenePosten.Skontoabzug(this.dateBeleg.FenvitoValue, this.ucPersKonto.Konto);

				if (this.aktOP != null)
					OPListView_SelectedIndexChanged(null, null);
			}
		}

		private void cobDatevSchlüssel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.aktBuchung == null || this.isLoading)
				return;

			if (this.ucKontoHaben.Konto == null || this.ucKontoSoll.Konto == null)
			{
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie Konten ein!"));
				return;
			}

			try
			{
				// The check reads the accounts of aktBuchung, not those of the two pickers. A
				// nonzero DATEV key together with an automatic account only warns and keeps the
				// selection.
				if (this.aktBuchung.KontoSoll.Automatikkonto || this.aktBuchung.KontoHaben.Automatikkonto )
				{
					if (this.cobDatevSchlüssel.GetSelectedValueDBKey() != 0)
						MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Angabe eines Datev - Steuerschlüssels und eines Automatikkontos in einem Buchungssatz ist nicht zulässig."), Fenvito.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
		public static Standardbuchung AktuelleBuchung => statBuchung;
	}
}
