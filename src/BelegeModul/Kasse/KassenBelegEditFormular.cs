/*
 * Cash-register variant of the sales document edit form, bound to a Kassenblatt session that must
 * not be null. The constructor puts the session into edit mode and rearranges the toolbar: the
 * print button becomes "close receipt", and a new session-close button is inserted. Closing a
 * receipt books the document into the session, prints the result and closes the form with
 * NeuenBonErstellen set. Closing the session is allowed only while the current document totals
 * zero. OnClosing asks before discarding entered items and leaves edit mode once the close is not
 * cancelled.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;
using BuchungModul;
using WaWi;
using Stammdaten;
using FormularModul;
using VerkaufsModul;

namespace BelegeModul.Kasse
{
	/// <summary>
	/// Die Maske, in der Kassenbelege erfasst werden
	/// </summary>
	public class KassenBelegEditFormular : VerkaufsBelegEditFormular
    {
		#region Membervariablen

		private Kassenblatt sitzung;
		/// <summary>
		/// Set only after a receipt was booked and printed; it also suppresses the discard prompt
		/// in OnClosing.
		/// </summary>
		private bool neuenBonErstellen = false;
		private ToolBarButton buSitzungAbschließen;
		#endregion

		#region Eigenschaften

		public bool NeuenBonErstellen
            { get { return this.neuenBonErstellen; } }

		#endregion

		#region Konstruktoren

		public KassenBelegEditFormular(IBeleg beleg, Kassenblatt sitzung)
			: base (beleg)
		{
			if (sitzung == null)
				throw new ArgumentNullException(Sprachtools.Translate("sitzung"));

			this.sitzung = sitzung;

			// Paired with LeaveEditmode in OnClosing, which runs only when the close is not
			// cancelled.
			this.sitzung.QueryEditmode();

			//Optische Änderungen:
			this.buAbschließen.Visible = false;
			this.buÜberführen.Visible = false;
			this.buÜbernehmen.Visible = false;
			this.buDrucken.Text = Sprachtools.Translate("Bon abschl.");
			this.buDrucken.ToolTipText = Sprachtools.Translate("Schließt den Kassenbon ab");
			this.buSitzungAbschließen = new ToolBarButton("Sitzung abschl.");
			this.buSitzungAbschließen.ToolTipText = Sprachtools.Translate("Schließt die Kassensitzung ab");
			this.buSitzungAbschließen.ImageIndex = this.buAbschließen.ImageIndex;
			// Inserted at the help button's index, so the new button sits directly before it.
			this.toolBar.Buttons.Insert(
				this.toolBar.Buttons.IndexOf(this.buHilfe),
				this.buSitzungAbschließen);
		}
		#endregion

		#region Methoden
		protected override string MakeWindowTitle (IBeleg beleg)
		{
			return "Kasse - " +
				base.MakeWindowTitle(beleg);
		}

		protected override void Drucken()
		{
			// Documents whose total is zero are rejected before the dialog opens; the dialog
			// itself receives the gross total.
			if(this.beleg.Gesamtwert == 0)
			{
                FenvitoEvents.Notification(Sprachtools.Translate("Beleg mit 0 Euro kann nicht abgeschlossen werden"));
                return;
			}

			BonAbschließenDialog dlg = 
				new BonAbschließenDialog(this.sitzung, this.beleg.BruttoGesamtWert);
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				// The printout uses the booking returned by the session, not the editable
				// document.
				IBeleg buchung = this.sitzung.BelegInKasseBuchen(this.Beleg);
				Belegdruck drucker = new Belegdruck();
				drucker.Drucken(this, buchung, true, "Kassenbon");
				// Must be set before Close so that OnClosing skips the discard prompt.
				this.neuenBonErstellen = true;
                this.Close();
			}
			// Runs whether or not the dialog was confirmed.
			dlg.Dispose();
		}
		
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == this.buSitzungAbschließen)
				Sitzungsabschluss();
			else
				base.OnToolbarButtonClick (e);
		}

		private void Sitzungsabschluss()
		{
			if(this.beleg.Gesamtwert != 0)
                FenvitoEvents.Notification(Sprachtools.Translate("Aktueller Beleg muss zuerst abgeschlossen werden."));
			else
			{
				KassensitzungAbschlußDlg dlg = new KassensitzungAbschlußDlg(this.sitzung);
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					// Removes the zero-total current document before the form closes.
					this.beleg.Delete();
					this.Close();
				}
				dlg.Dispose();
			}

		}
        
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Prompts only when items exist and no receipt was just completed; any answer but Yes
			// cancels the close.
			if (this.beleg.ArtikelPositionen.Count > 0 && !this.neuenBonErstellen)
			{
				if(MessageBox.Show(Sprachtools.Translate("Wollen Sie den aktuellen Beleg wirklich stornieren?"),
					Sprachtools.Translate("Belegerstellung beenden"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					e.Cancel = true;
			}
			base.OnClosing (e);
			// Edit mode is left only when the form actually closes.
			if (!e.Cancel)
				sitzung.LeaveEditmode();
		}
		#endregion
    }
}
