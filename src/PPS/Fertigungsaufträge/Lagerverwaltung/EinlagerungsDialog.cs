/*
 * Shows a production order's quantities and books an amount of its main position into storage when
 * the dialog is closed with OK. The constructor sets decimal places from the lazily cached setup,
 * hands the order to the order picker and calls MaskenLaden, which fills the fields and unlocks
 * the booking inputs only for bookable orders. Closing with OK runs Einlagern, which checks
 * location and remaining amount, asks for confirmation, books, corrects the actual quantity, saves
 * and reloads the mask.
 */
using System;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
    /// Kurzbeschreibung für EinlagerungsDialog.
    /// </summary>
    public class EinlagerungsDialog : WindowsControlLibrary.FenvitoBaseDialog
    {

		/// <summary>
		/// Filled on the first read of AktEinrichtung and reused for the rest of the dialog's
		/// lifetime.
		/// </summary>
		private FenvitoEinrichtung aktEinrichtung = null;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Used by Einlagern for the actual-quantity correction and the save, while the position
        /// itself is read through the order picker set from it in the constructor.
        /// </summary>
        private readonly Fertigungsauftrag auftrag;

        /// <summary>
        /// Initialisiert den Einlagerungsdialog
        /// </summary>
        /// <param name="auftrag"></param>
        public EinlagerungsDialog(Fertigungsauftrag auftrag)
        {
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();
            // MaskenLaden dereferences the picker's order without checks, so a null order must be
            // rejected here.
            if (auftrag == null)
            {
                throw new ArgumentNullException();
            }
            this.auftrag = auftrag;

            // The booking quantity and the location picker start locked; only a successful
            // MaskenLaden unlocks them, so a rejected order leaves the dialog read-only.
            this.ucEinlagerungsmenge.MinValue = 0;
            this.ucEinlagerungsmenge.Protected = true;
            this.ucEinlagerungsmenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;

            this.ucBereitsEingelagerteMenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;
            this.ucSollMenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;
            this.ucZusatzMenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;
            this.ucMehrMenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;
            this.ucGesamtMenge.MaxNachkommaStellen = this.AktEinrichtung.MengenAngabenNKS_PPS;

            ((BasePicker)ucLager).Protected = true;

            ucAuftrag.Fertigungsauftrag = auftrag;

            this.MaskenLaden();
        }


		/// <summary>
		/// Holt bzw. setzt aktuelle Einrichtung
		/// </summary>
		protected FenvitoEinrichtung AktEinrichtung
		{
			get
			{
				if (this.aktEinrichtung == null)
					this.aktEinrichtung = FenvitoEinrichtung.GetEinrichtung();
				return this.aktEinrichtung;
			}
		}

        /// <summary>
        /// Laden der Fenstermasken
        /// </summary>
        protected void MaskenLaden()
        {
			// Only orders in the states Eingesteuert, Ausgesteuert or Abgeschlossen can be booked.
			// Otherwise the picker's order is cleared and the method returns before unlocking, so
			// OnClosing later skips Einlagern.
			if (ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Eingesteuert &&
				ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Ausgesteuert &&
				ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(Sprachtools.Translate("Der gewählte Auftrag ist nicht eingesteuert daher können keine Lagerbuchungen\ndurchgeführt werden."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				ucAuftrag.Fertigungsauftrag = null;
				return;
			}
			ucTechnologie.Technologie = ucAuftrag.Fertigungsauftrag.Technologie;
			ucLager.Lagerplatz = ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;

			
            // The target field excludes the additional quantity, while the total adds the extra
            // quantity to the full target. Example: SollMenge 110, Zusatzmenge 10 and Mehrmenge 5
            // show target 100 and total 115; with 40 stored the proposal is 75.
            ucSollMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge - ucAuftrag.Fertigungsauftrag.Zusatzmenge;
			ucZusatzMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.Zusatzmenge;
			ucMehrMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.Mehrmenge;

			ucBereitsEingelagerteMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
			ucGesamtMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + ucAuftrag.Fertigungsauftrag.Mehrmenge;

			WertEinheit einlagerungsMenge = ucGesamtMenge.WertEinheit - ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;

			// When the total is already fully stored, or over-stored, the proposal is raised to
			// 0.1. This keeps the field above its minimum of 0.
			// Example: total 115, stored 115 gives 0, which is shown as 0.1.
			if (einlagerungsMenge.Wert < (decimal)0.1)
			{
				einlagerungsMenge.Wert = (decimal)0.1;
			}
			ucEinlagerungsmenge.WertEinheit = einlagerungsMenge;

			ucEinlagerungsmenge.TextboxProtected = false;
			((BasePicker)ucLager).Protected = false;

            base.ActiveControl = ucEinlagerungsmenge;
        }

        private void Einlagern()
        {
            base.ValidateAllControls(this);

            try
            {
                // Edit mode is entered inside the try, so the finally leaves it after a success, a
                // message, a declined question or a failed save.
                ucAuftrag.Fertigungsauftrag.QueryEditmode();

                // The limit comes from the displayed fields. Example: total 115 and 40 already
                // stored leave 75, so entering 80 is refused with 75 named as the maximum.
                WertEinheit verbleibendeEinlagerungsmenge = ucGesamtMenge.WertEinheit - ucBereitsEingelagerteMenge.WertEinheit;

                // ApplicationException routes the message to the warning branch of the catch
                // rather than the error branch.
                if (ucLager.LagerBereich == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Lagerbereich aus in den Sie einlagern möchten!"));
                }

                if (verbleibendeEinlagerungsmenge < this.ucEinlagerungsmenge.WertEinheit)
                {
                    throw new ApplicationException(Sprachtools.Translate("Es können maximal nur noch {0} eingelagert werden!",verbleibendeEinlagerungsmenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)));
                }
                
                FertigungsauftragPosition position = ucAuftrag.Fertigungsauftrag.HauptPosition;

                // Proposal and location are written to the position before the remaining amount is
                // checked, so they are set even when nothing is booked.
                position.EinlagerVorschlag = ucEinlagerungsmenge.WertEinheit;
                position.Lagerplatz = ucLager.Lagerplatz;

                // When nothing is left to store, no question is asked, nothing is booked and the
                // order is not saved; only the mask is reloaded.
                if (verbleibendeEinlagerungsmenge.Wert > 0)
                {
                    if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Möchten Sie dass die Menge '{0}' in das Lager '{1}' eingelagert werden soll?", position.EinlagerVorschlag.ToString("n" + this.AktEinrichtung.MengenAngabenNKS_PPS), position.Lagerplatz.FullName), Sprachtools.Translate("Einlagerung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                    {
                        // Answering No ends through the warning branch with nothing booked or
                        // saved.
                        throw new ApplicationException("Abbruch der Einlagerung!");
                    }

					// Numbers are assigned when serial numbers are required with a positive serial
					// quantity, or whenever batch numbers are required. Each confirmed entry is
					// booked separately; if the number dialog is not confirmed, nothing is booked,
					// but the correction and save below still run.
					if ((position.IstSeriennummerpflichtig && position.SeriennrMenge != null && position.SeriennrMenge.Wert > 0) || position.IstChargennummerpflichtig)
					{
						NummernvergabeDialog dlg = new NummernvergabeDialog(position);
						if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							foreach (NummernvergabeMenge nvm in dlg.Nummernliste)
							{
								position.ProduktEinlagern(nvm.Menge, nvm.SerienNr, nvm.ChargenNr);
							}
						}
					}
					else
					{
						position.Einlagern(position.EinlagerVorschlag);
					}

					// Stored quantity above actual quantity plus extra work raises the actual
					// quantity. Example: actual 60, extra work 5, stored 70 gives 70 > 65, so
					// actual becomes 70.
					if (auftrag.HauptPosition.Eingelagert > auftrag.HauptPosition.IstMenge+auftrag.HauptPosition.Mehrarbeit)
					{
						auftrag.HauptPosition.IstMenge = auftrag.HauptPosition.Eingelagert;
						auftrag.HauptPosition.KorrigiereIstUndMehrMenge(auftrag.HauptPosition.Eingelagert);
					}
					auftrag.HauptPosition.SetModified();
					auftrag.Save();
                }
                // Reloading refreshes the stored amount and the proposal from the updated order.
                this.MaskenLaden();
            }
            catch (ApplicationException aex)
            {
                // Neither branch rethrows; the message is shown and the method continues.
                MessageBox.Show(aex.Message, Sprachtools.Translate("Achtung!"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler!"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                ucAuftrag.Fertigungsauftrag.LeaveEditmode();
            }

			// Runs after every booking attempt, including failed or cancelled ones.
			LagerModul.Lagerverwaltung.UpdateBelegeLieferbarkeit();
        }

        /// <summary>
        /// Verlassen des Dialoges
        /// </summary>
        private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The closing is never cancelled here, so the dialog closes whether or not the booking
            // succeeded.
            if (base.DialogResult == System.Windows.Forms.DialogResult.OK && ucAuftrag.Fertigungsauftrag != null)
            {
                Einlagern();
            }
        }

        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.gbAuftrag = new System.Windows.Forms.GroupBox();
			this.buAbbruch = new WindowsControlLibrary.FenvitoButton();
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.EinheitenControl();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.ucGesamtMenge = new WindowsControlLibrary.EinheitenControl();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucMehrMenge = new WindowsControlLibrary.EinheitenControl();
			this.ucZusatzMenge = new WindowsControlLibrary.EinheitenControl();
			this.ucSollMenge = new WindowsControlLibrary.EinheitenControl();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucLager = new LagerModul.LagerPicker();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.ucEinlagerungsmenge = new WindowsControlLibrary.EinheitenControl();
			this.laEinlagerungsmenge = new WindowsControlLibrary.FenvitoLabel();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
			this.gbAuftrag.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbAuftrag
			// 
			this.gbAuftrag.Controls.Add(this.buAbbruch);
			this.gbAuftrag.Controls.Add(this.buOK);
			this.gbAuftrag.Controls.Add(this.groupBox1);
			this.gbAuftrag.Controls.Add(this.ucBereitsEingelagerteMenge);
			this.gbAuftrag.Controls.Add(this.label8);
			this.gbAuftrag.Controls.Add(this.ucGesamtMenge);
			this.gbAuftrag.Controls.Add(this.label6);
			this.gbAuftrag.Controls.Add(this.label5);
			this.gbAuftrag.Controls.Add(this.label4);
			this.gbAuftrag.Controls.Add(this.label3);
			this.gbAuftrag.Controls.Add(this.ucMehrMenge);
			this.gbAuftrag.Controls.Add(this.ucZusatzMenge);
			this.gbAuftrag.Controls.Add(this.ucSollMenge);
			this.gbAuftrag.Controls.Add(this.label2);
			this.gbAuftrag.Controls.Add(this.label1);
			this.gbAuftrag.Controls.Add(this.ucLager);
			this.gbAuftrag.Controls.Add(this.ucTechnologie);
			this.gbAuftrag.Controls.Add(this.ucEinlagerungsmenge);
			this.gbAuftrag.Controls.Add(this.laEinlagerungsmenge);
			this.gbAuftrag.Controls.Add(this.ucAuftrag);
			this.gbAuftrag.Controls.Add(this.laAuftrag);
			this.gbAuftrag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAuftrag.Location = new System.Drawing.Point(0, 0);
			this.gbAuftrag.Name = "gbAuftrag";
			this.gbAuftrag.Size = new System.Drawing.Size(752, 177);
			this.gbAuftrag.TabIndex = 1;
			this.gbAuftrag.TabStop = false;
			// 
			// buAbbruch
			// 
			this.buAbbruch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbruch.Location = new System.Drawing.Point(656, 142);
			this.buAbbruch.Name = "buAbbruch";
			this.buAbbruch.Size = new System.Drawing.Size(84, 23);
			this.buAbbruch.TabIndex = 21;
			this.buAbbruch.Text = "Abbrechen";
			this.buAbbruch.UseVisualStyleBackColor = true;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(566, 142);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(84, 23);
			this.buOK.TabIndex = 20;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(425, 98);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(315, 2);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			// 
			// ucBereitsEingelagerteMenge
			// 
			this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
			this.ucBereitsEingelagerteMenge.EinheitenListe = null;
			this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(136, 99);
			this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
			this.ucBereitsEingelagerteMenge.Protected = true;
			this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(271, 21);
			this.ucBereitsEingelagerteMenge.TabIndex = 18;
			this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucBereitsEingelagerteMenge.TextboxProtected = true;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 99);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(127, 20);
			this.label8.TabIndex = 17;
			this.label8.Text = "bereits eingel. Menge";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucGesamtMenge
			// 
			this.ucGesamtMenge.ComboboxProtected = true;
			this.ucGesamtMenge.EinheitenListe = null;
			this.ucGesamtMenge.Location = new System.Drawing.Point(517, 105);
			this.ucGesamtMenge.Name = "ucGesamtMenge";
			this.ucGesamtMenge.Protected = true;
			this.ucGesamtMenge.Size = new System.Drawing.Size(224, 21);
			this.ucGesamtMenge.TabIndex = 16;
			this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGesamtMenge.TextboxProtected = true;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(422, 105);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 20);
			this.label6.TabIndex = 14;
			this.label6.Text = "Gesamtmenge";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(431, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 20);
			this.label5.TabIndex = 13;
			this.label5.Text = "Mehrmenge";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(431, 45);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 20);
			this.label4.TabIndex = 12;
			this.label4.Text = "Zusatzmenge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(431, 17);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 20);
			this.label3.TabIndex = 11;
			this.label3.Text = "Sollmenge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMehrMenge
			// 
			this.ucMehrMenge.ComboboxProtected = true;
			this.ucMehrMenge.EinheitenListe = null;
			this.ucMehrMenge.Location = new System.Drawing.Point(517, 72);
			this.ucMehrMenge.Name = "ucMehrMenge";
			this.ucMehrMenge.Protected = true;
			this.ucMehrMenge.Size = new System.Drawing.Size(224, 21);
			this.ucMehrMenge.TabIndex = 10;
			this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrMenge.TextboxProtected = true;
			// 
			// ucZusatzMenge
			// 
			this.ucZusatzMenge.ComboboxProtected = true;
			this.ucZusatzMenge.EinheitenListe = null;
			this.ucZusatzMenge.Location = new System.Drawing.Point(516, 45);
			this.ucZusatzMenge.Name = "ucZusatzMenge";
			this.ucZusatzMenge.Protected = true;
			this.ucZusatzMenge.Size = new System.Drawing.Size(224, 21);
			this.ucZusatzMenge.TabIndex = 9;
			this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZusatzMenge.TextboxProtected = true;
			// 
			// ucSollMenge
			// 
			this.ucSollMenge.ComboboxProtected = true;
			this.ucSollMenge.EinheitenListe = null;
			this.ucSollMenge.Location = new System.Drawing.Point(517, 18);
			this.ucSollMenge.Name = "ucSollMenge";
			this.ucSollMenge.Protected = true;
			this.ucSollMenge.Size = new System.Drawing.Size(224, 21);
			this.ucSollMenge.TabIndex = 8;
			this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollMenge.TextboxProtected = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "Lager";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "Produktionsartikel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLager
			// 
			this.ucLager.Artikel = null;
			this.ucLager.LagerBereich = null;
			this.ucLager.LagerplatzCombo = null;
			this.ucLager.Location = new System.Drawing.Point(136, 72);
			this.ucLager.Name = "ucLager";
			this.ucLager.Size = new System.Drawing.Size(271, 21);
			this.ucLager.TabIndex = 5;
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new System.Drawing.Point(136, 45);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Protected = true;
			this.ucTechnologie.Size = new System.Drawing.Size(271, 21);
			this.ucTechnologie.TabIndex = 4;
			this.ucTechnologie.TabStop = false;
			// 
			// ucEinlagerungsmenge
			// 
			this.ucEinlagerungsmenge.ComboboxProtected = false;
			this.ucEinlagerungsmenge.EinheitenListe = null;
			this.ucEinlagerungsmenge.Location = new System.Drawing.Point(136, 126);
			this.ucEinlagerungsmenge.Name = "ucEinlagerungsmenge";
			this.ucEinlagerungsmenge.Protected = false;
			this.ucEinlagerungsmenge.Size = new System.Drawing.Size(271, 21);
			this.ucEinlagerungsmenge.TabIndex = 2;
			this.ucEinlagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucEinlagerungsmenge.TextboxProtected = false;
			// 
			// laEinlagerungsmenge
			// 
			this.laEinlagerungsmenge.Location = new System.Drawing.Point(10, 126);
			this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
			this.laEinlagerungsmenge.Size = new System.Drawing.Size(127, 20);
			this.laEinlagerungsmenge.TabIndex = 3;
			this.laEinlagerungsmenge.Text = "Einlagerungsmenge";
			this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(136, 18);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Protected = true;
			this.ucAuftrag.Size = new System.Drawing.Size(271, 21);
			this.ucAuftrag.TabIndex = 1;
			this.ucAuftrag.TabStop = false;
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(10, 17);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(121, 20);
			this.laAuftrag.TabIndex = 0;
			this.laAuftrag.Text = "Fertigungsauftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EinlagerungsDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buAbbruch;
			this.ClientSize = new System.Drawing.Size(752, 177);
			this.Controls.Add(this.gbAuftrag);
			this.Name = "EinlagerungsDialog";
			this.Text = "Einlagerung";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.gbAuftrag.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		private System.Windows.Forms.GroupBox gbAuftrag;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Its displayed value, not the order, feeds the remaining-amount limit in Einlagern.
		/// </summary>
		private WindowsControlLibrary.EinheitenControl ucBereitsEingelagerteMenge;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.EinheitenControl ucGesamtMenge;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.EinheitenControl ucMehrMenge;
		private WindowsControlLibrary.EinheitenControl ucZusatzMenge;
		private WindowsControlLibrary.EinheitenControl ucSollMenge;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label1;
		/// <summary>
		/// A storage area must be selected here before booking; its location becomes the position's
		/// location.
		/// </summary>
		private LagerModul.LagerPicker ucLager;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.EinheitenControl ucEinlagerungsmenge;
		private WindowsControlLibrary.FenvitoLabel laEinlagerungsmenge;
		private FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.FenvitoLabel laAuftrag;
		private FenvitoButton buAbbruch;
		private FenvitoButton buOK;
    }
}
