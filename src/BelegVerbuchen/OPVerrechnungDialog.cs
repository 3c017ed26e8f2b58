/*
 * Lets a user settle the open items (OPs) of one document against a cash account and post the
 * result. The constructor wires the controls and list events, creates a fresh booking, then fills
 * the mask from the document and preselects a matching item. Each change of selection in the item
 * list rebuilds the booking's item IDs, totals the remaining amounts and discounts of the selected
 * items, and recomputes the remainder against the payment amount. The Buchen button checks the
 * input, copies the mask into the shared booking object and posts it, either in full or keeping a
 * non-zero remainder open. The booking, the current item, the totals, the payment type and the
 * remainder choice are all fields shared between these steps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

#region Fenvito
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using BuchungModul;
using BelegeModul;
using FiBuModul;
using Benutzerverwaltung;
#endregion

namespace BelegVerbuchen
{
	/// <summary>
	/// Holds one Standardbuchung for its whole lifetime; the list handlers and the posting methods
	/// all write into it, so it must exist before any row of the item list gets selected.
	/// </summary>
	public class OPVerrechnungDialog :  FenvitoBaseDialog
	{
		#region private fields

		/// <summary>
		/// aktOP is the item behind the first selected row and is what the ZVSammel checks look at;
		/// tmpOP is reused for each row while several items are totalled.
		/// </summary>
		private OffenePosten aktOP, tmpOP;
		/// <summary>
		/// The document supplies the person account, numbers, dates and gross amount shown in the
		/// mask, and its ID becomes the booking's UrBelegID.
		/// </summary>
		private IBeleg aktBeleg;
		/// <summary>
		/// Set in DatenfürBuchung from the direction and the payment amount, then passed to
		/// OPBuchung.
		/// </summary>
		private ZahlungsArt zahlungsart;
		private ErrorProvider errorProvider1;
		private Standardbuchung aktBuchung;
		private Sitzung aktSitzung;
		/// <summary>
		/// The order is relied on everywhere: SelectedIndex 0 means "Z" and 1 means "G".
		/// </summary>
		public string[] ZahlungGutschrift = new string[]{"Z","G"}; 
		/// <summary>
		/// Not reassigned in this class; it is passed as it stands to every OPBuchung call.
		/// </summary>
		private bool bezahlt = true ;
		/// <summary>
		/// Stays null when loading fails in the constructor; the Buchen button is then disabled.
		/// </summary>
		private FiBuParameter fibuParameter;


		/// <summary>
		/// Signed discount total of the current selection; reset to 0 whenever the selection is
		/// rebuilt or cleared.
		/// </summary>
		private decimal skonto;
		/// <summary>
		/// Signed sum of the remaining amounts of the selected items, read by RestbetragAusrechnen.
		/// </summary>
		private decimal opBetrag;
		/// <summary>
		/// Chosen in buOPBuchen_Click before either posting path runs: Closed for a full
		/// settlement, Bezahlt when a remainder stays open.
		/// </summary>
		private RestbetragDialogResult opBuchungDialogResult;

		private User user;

		#endregion

		#region Designer fields

		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.GroupBox gbEingabe;
		private FenvitoComboBox cobZahlungsart;
		private BuchungModul.OffenePostenSuchPanel opSuchPanel;
		private System.Windows.Forms.GroupBox gbOPInfo;
		private SteuerschlüsselPicker ucStSchl2;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label56;
		private WindowsControlLibrary.FenvitoDatePicker dateFällig;
		private WindowsControlLibrary.DecimalTextBox tbSkonto;
		private WindowsControlLibrary.FenvitoLabel label39;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.EditableComboBox cobBuText;
		private WindowsControlLibrary.FenvitoLabel label41;
		private WindowsControlLibrary.FenvitoLabel label49;
		private FiBuModul.BetragAnzeigePicker tbRestbetrag;
		private WindowsControlLibrary.FenvitoLabel label30;
		private WindowsControlLibrary.FenvitoLabel label38;
		private WindowsControlLibrary.FenvitoDatePicker dateBeleg;
		private WindowsControlLibrary.DecimalTextBox tbZahlungsbetrag;
		private KontoPicker ucPersKonto;
		private SachKontoPicker ucSachkonto;
		private WindowsControlLibrary.FenvitoLabel label42;
		private WindowsControlLibrary.FenvitoLabel label43;
		private WindowsControlLibrary.FenvitoLabel label44;
		private System.Windows.Forms.Button buOPBuchen;
		private System.ComponentModel.Container components=null;
		private WindowsControlLibrary.FenvitoTextBox tbBelegNr2;
		private WindowsControlLibrary.FenvitoTextBox tbBelegNr1;
		#endregion

		

		/// <summary>
		/// The order matters: pickers get the user before they are configured, events are wired
		/// before the mask is loaded, and NeueBuchung runs before MaskenLaden, since preselecting a
		/// row fires the list handler, which needs the booking.
		/// </summary>
		public OPVerrechnungDialog(User user, IBeleg aktBeleg, Sitzung aktSitzung)
		{
			this.InitializeComponent();
			this.user = user;
			this.ucPersKonto.user = user;
			this.ucSachkonto.User = user;
			this.ucStSchl2.User = user;
            ucStSchl2.BezeichnungVisible = false;
			ucStSchl2.NullZulässig = true;
			errorProvider1 = new ErrorProvider();

			// Limits the cash account picker to accounts with the Geldkonto function.
			this.ucSachkonto.Funktion = KontoFunktion.Geldkonto;
			this.ucPersKonto.SetKontoArt();
			this.ucPersKonto.NurPersonKonto = true;
			this.ucPersKonto.user = user;
			this.ucSachkonto.User = user;
			this.opSuchPanel.DataBase = user.Datenbankverbindung;
			// Fills the posting text choices from the Buchungstext table, ordered by text.
			this.cobBuText.SetContent("Buchungstext", user.Datenbankverbindung, "Buchungstext", "textID", "aText", "order by aText");
			cobBuText.FragenObHinzufügen = false;
			// Adds "Z" before "G" so the indices match the checks in the rest of the class.
			cobZahlungsart.Items.AddRange(ZahlungGutschrift);
			
			
			opSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(OPListView_SelectedIndexChanged);
			opSuchPanel.OPListView.ItemActivate += new EventHandler(OPListView_ItemActivate);
			ucPersKonto.AuswahlGeändert +=new EventHandler(PersKontoAusgewählt);
			ucSachkonto.AuswahlGeändert +=new EventHandler(SachKontoAusgewählt);
			this.aktBeleg = aktBeleg;
			this.aktSitzung = aktSitzung;
			// If the accounting parameters cannot be read, the message is shown and only booking
			// is blocked; the dialog still opens.
			try
			{
				this.fibuParameter = FiBuParameter.GetFibuParameter(user);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.buOPBuchen.Enabled = false;
			}
			
			
			// Creates the booking and clears all amounts before the document values are loaded.
			NeueBuchung();
			MaskenLaden();
		}

		
		/// <summary>
		/// Fills the mask from the document, selects the item whose amount matches the document and
		/// locks the fields taken from it; buOPBuchen_Click also calls it to reset the mask after a
		/// failed booking.
		/// </summary>
		private void MaskenLaden()
		{
			
			this.ucPersKonto.Konto = aktBeleg.Geschäftspartner.PersonKonto;
			// The value is overwritten a few lines below by the document date.
			dateBeleg.Value = user.Datenbankverbindung.GetDateTime();
			this.tbBelegNr1.Text = aktBeleg.BelegNummer.ToString();
			this.tbBelegNr2.Text = aktBeleg.BelegNummer2.ToString();
			dateBeleg.Value = aktBeleg.BelegDatum.Date;
			dateFällig.Value = aktBeleg.FälligkeitsDatum.Date;
			// The payment starts at 0, so at first the remainder comes only from the selected
			// items.
			this.tbZahlungsbetrag.Value = 0;
			this.cobZahlungsart.SelectedItem = "Z";
			// The item is searched by the document's gross amount, net value plus tax. The payment
			// type must already be "Z" and the person account set, since OPSuchen reads both.
			OPSuchen(this.aktBeleg.Gesamtwert + this.aktBeleg.SteuerBetrag);
			// These fields are locked so the amount, discount, type and account taken from the
			// document cannot be changed by hand.
			tbSkonto.Protected = true;
			tbZahlungsbetrag.Protected = true;
			cobZahlungsart.Protected = true;
			ucPersKonto.Protected = true;
			// The cash account is the key field not taken from the document and not locked, so the
			// user continues there.
			ucSachkonto.Focus();
		}
		/// <summary>
		/// Rebuilds the booking's item list, the discount and the item total from the rows selected
		/// now, writes the chosen discount back to each item not flagged ZVSammel or ZVEinzel,
		/// builds the posting text and then recomputes the remainder.
		/// </summary>
		private void MaskenLaden(OffenePosten aktOP)
		{
			skonto = 0;
			opBetrag=0;
			// Picks the leading word of the posting text from the payment direction.
			string ausgang = cobZahlungsart.SelectedIndex == 0 ? "Zahlung " : "Gutschrift ";
			// The booking's item list is rebuilt from the current selection each time, so a change
			// of selection never leaves stale IDs.
			this.aktBuchung.OPs.Clear();
			// A single selection uses the item already loaded into aktOP; several selected rows
			// are each loaded again from their Tag.
			if(opSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				#region try Auswahl nur 1 OP
				try
				{
					// Each item is put into edit mode before changing its discount and always left
					// again in finally, also when saving throws.
					aktOP.QueryEditmode();
					this.aktBuchung.OPs.Add(this.aktOP.ID);
					// The posting text for one item carries direction, account number, the item's
					// document number and the unsigned payment amount.
					this.cobBuText.Text = Sprachtools.Translate("{0}{1}/RNr.{2}/ZB {3}", ausgang,aktOP.KontoNr,aktOP.BelegnummerFürVerwendungszweck,Math.Abs(tbZahlungsbetrag.Value));

					// Same tier rule as for several items, but the single item's discount is taken
					// unsigned and shown as its absolute value.
					if(!aktOP.ZVSammel && !aktOP.ZVEinzel)
					{
						// A document date on or before the first discount date gives the first
						// discount amount; a later date on or before the second date gives the
						// second; otherwise 0.
						if(this.dateBeleg.Value <= this.aktOP.DatumMitSkonto1)
						{
							skonto = this.aktOP.SkontoBetrag1;
						}
						else if(this.dateBeleg.Value <= this.aktOP.DatumMitSkonto2)
						{
							skonto = this.aktOP.SkontoBetrag2;
						}
						else
						{
							skonto = 0;
						}
						aktOP.SkontoAbzug = skonto;
						aktOP.Save();
					}
					else
					{
						skonto = aktOP.SkontoAbzug;
					}
					// For one item the total is simply its remaining amount, with its sign.
					opBetrag = aktOP.Restbetrag;
					tbSkonto.Value = Math.Abs(skonto);
				}
				catch(System.ApplicationException ex)
				{
					throw ex;
				}
				finally
				{
					// Edit mode is left even when saving throws, so the item is not left in edit
					// mode.
					if(aktOP !=null)
					{
						aktOP.LeaveEditmode();
					}
				}
				#endregion
			}
			else
			{
				// The posting text starts with "Zahlung " or "Gutschrift ", the account number and
				// then one "/RNr." per selected item, ending with the payment amount.
				this.cobBuText.Text = ausgang+aktOP.KontoNr;
				foreach(ListViewItem lvi in this.opSuchPanel.OPListView.SelectedItems)
				{
					#region try Auswahl mehr als 1 OP
					try
					{
						// Each row's Tag must hold the item's integer ID; a row without one makes
						// the cast throw.
						this.tmpOP = new OffenePosten(this.user, (int)lvi.Tag);
						this.tmpOP.QueryEditmode();
						this.aktBuchung.OPs.Add(this.tmpOP.ID);

						// Remaining amounts add with their signs. Example: invoice 119.00 plus
						// credit -50.00 gives an item total of 69.00.
						opBetrag += this.tmpOP.Restbetrag;
						// Items flagged ZVSammel or ZVEinzel keep their stored discount and are
						// not saved again.
						if(!tmpOP.ZVSammel && !tmpOP.ZVEinzel)
						{
							// Discount tiers are checked in order: up to the first discount date
							// the first amount applies, up to the second the second, after that
							// none. The chosen amount is written back to the item.
							if(this.dateBeleg.Value <= this.tmpOP.DatumMitSkonto1)
							{
								// Across several items the discount is summed with the sign of
								// each item's remaining amount, so credits (negative rest) reduce
								// the total discount. Example: invoice with discount 3.00 plus
								// credit with discount 1.00 gives 2.00.
								skonto = (this.tmpOP.Restbetrag < 0)?skonto - this.tmpOP.SkontoBetrag1:skonto + this.tmpOP.SkontoBetrag1;
								tmpOP.SkontoAbzug = tmpOP.SkontoBetrag1;
							}
							else if(this.dateBeleg.Value <= this.tmpOP.DatumMitSkonto2)
							{
								skonto = (this.tmpOP.Restbetrag < 0)?skonto - this.tmpOP.SkontoBetrag2:skonto + this.tmpOP.SkontoBetrag2;
								tmpOP.SkontoAbzug = tmpOP.SkontoBetrag2;
							}
							else
							{
								// Past both discount dates the stored discount is reset to 0, and
								// nothing is added to the total.
								tmpOP.SkontoAbzug = 0;
							}
							tmpOP.Save();
						}
						else
						{
							// Flagged items keep their stored discount, which still counts towards
							// the total with the sign rule above.
							skonto = (this.tmpOP.Restbetrag < 0)?skonto - this.tmpOP.SkontoAbzug:skonto + this.tmpOP.SkontoAbzug;
						}
						// Each item appends its own "/RNr." part in the order the rows are
						// selected.
						this.cobBuText.Text = Sprachtools.Translate("{0}/RNr.{1}",cobBuText.Text,tmpOP.BelegnummerFürVerwendungszweck);
					}
					catch(System.ApplicationException ex)
					{
						throw ex;
					}
					finally
					{
						if(tmpOP !=null)
						{
							tmpOP.LeaveEditmode();
						}
					}
					#endregion
				}
				// The payment amount is appended last, unsigned; right after loading it is still
				// 0.
				this.cobBuText.Text = Sprachtools.Translate("{0}/ZB {1}",cobBuText.Text,Math.Abs(tbZahlungsbetrag.Value));
				// Unlike the single case, the multi-item discount is shown with its sign.
				tbSkonto.Value = skonto;
			}
			// Always runs last, after the discount and item total for this selection are final.
			RestbetragAusrechnen();
		}

		/// <summary>
		/// Computes the remainder from the payment amount and the item total, less the discount
		/// when one is shown, and marks the remainder field when the result is not 0. Without a
		/// person account it returns and the previous remainder stays.
		/// </summary>
		public void RestbetragAusrechnen()
		{
			if(ucPersKonto.Konto == null)
			{
				return;
			}
			try
			{
				// With no discount shown, the item total is used as it stands, so these branches
				// must stay in step with the discounted ones above.
				if(this.tbSkonto.Value != 0)
				{
					decimal tmpBetrag = 0;
					if(this.opBetrag < 0)
					{
						// The discount reduces the item amount in magnitude while keeping the
						// item's sign. Example: item -119.00 with discount 2.38 gives -116.62;
						// item 119.00 gives 116.62.
						tmpBetrag = -1*(Math.Abs(this.opBetrag)-Math.Abs(this.skonto));
					}
					else
					{
						tmpBetrag = 1*(Math.Abs(this.opBetrag)-Math.Abs(this.skonto));
					}
					// Suppliers and customers are mirrored: for a supplier, index 0 ("Z")
					// subtracts the net item from the payment, while for a customer index 1 ("G")
					// does. Example, customer with "Z", payment 0, net item 116.62: remainder
					// 116.62.
					if(this.ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
					{
						// Example, supplier with "Z", payment 0, net item 116.62: the remainder is
						// -116.62.
						if(this.cobZahlungsart.SelectedIndex == 0)
						{
							this.tbRestbetrag.Betrag = this.tbZahlungsbetrag.Value - tmpBetrag;
						}
						else
						{
							this.tbRestbetrag.Betrag = tmpBetrag + this.tbZahlungsbetrag.Value;
						}
					}
					else
					{
						if(this.cobZahlungsart.SelectedIndex == 1)
						{
							this.tbRestbetrag.Betrag = this.tbZahlungsbetrag.Value - tmpBetrag;
						}
						else
						{
							this.tbRestbetrag.Betrag = tmpBetrag + this.tbZahlungsbetrag.Value;
						}
					}

					// Any non-zero remainder only marks the field; it does not block booking here.
					// The Buchen click decides what happens to it.
					if(this.tbRestbetrag.Betrag != 0)
					{
						this.errorProvider1.SetError(this.tbRestbetrag, Sprachtools.Translate("Restbetrag") );
					}
					else
					{
						this.errorProvider1.SetError(this.tbRestbetrag, Sprachtools.Translate("") );
					}
				}
				else
				{
					if(this.ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
					{
						if(this.cobZahlungsart.SelectedIndex == 0)
						{
							// Without discount the full item total is used. Example, supplier with
							// "Z", payment 100.00, items 119.00: the remainder is -19.00.
							this.tbRestbetrag.Betrag = this.tbZahlungsbetrag.Value - this.opBetrag;
						}
						else
						{
							this.tbRestbetrag.Betrag = this.opBetrag + this.tbZahlungsbetrag.Value;
						}
					}
					else
					{
						if(this.cobZahlungsart.SelectedIndex == 1)
						{
							this.tbRestbetrag.Betrag = this.tbZahlungsbetrag.Value - this.opBetrag;
						}
						else
						{
							this.tbRestbetrag.Betrag = this.opBetrag + this.tbZahlungsbetrag.Value;
						}
					}

					if(this.tbRestbetrag.Betrag != 0)
					{
						this.errorProvider1.SetError(this.tbRestbetrag, Sprachtools.Translate("Restbetrag") );
					}
					else
					{
						this.errorProvider1.SetError(this.tbRestbetrag, Sprachtools.Translate("") );
					}
				}
			}
			catch(Exception ex)
			{
				// Errors only raise a notification; the remainder field keeps whatever it had.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Selects the first row, scanning from the top, whose amount column equals the given
		/// amount; the column depends on account type and direction. Cells are read with
		/// decimal.Parse, so a cell that is not a number throws a FormatException to the caller.
		/// </summary>
		public void OPSuchen(decimal betrag)
		{
			// Nothing is selected when the list is empty or no person account is set.
			if(opSuchPanel.OPListView.Items.Count == 0 || ucPersKonto.Konto == null)
			{
				return;
			}
			this.opSuchPanel.OPListView.Focus();
			for(int i=0;i<opSuchPanel.OPListView.Items.Count;i++)
			{
				if(this.cobZahlungsart.SelectedIndex == 0)
				{
					// The amount to match is looked for in column 4 or 5 of the list depending on
					// account type and direction; customer with "Z" and supplier with "G" use
					// column 4, the other two cases column 5. If nothing matches, the first row is
					// selected.
					if((ucPersKonto.Konto.KontoArt == KontoArt.Kunde && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[4].Text) == betrag) || (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[5].Text) == betrag))
					{
						opSuchPanel.OPListView.Items[i].Focused = true;
						// Setting Selected raises the list's SelectedIndexChanged, which loads the
						// item and recomputes the amounts.
						this.opSuchPanel.OPListView.Items[i].Selected = true;
						return;
					}
				}
				else
				{
					if((ucPersKonto.Konto.KontoArt == KontoArt.Kunde && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[5].Text) == betrag) || (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant && decimal.Parse(opSuchPanel.OPListView.Items[i].SubItems[4].Text) == betrag))
					{
						opSuchPanel.OPListView.Items[i].Focused = true;
						this.opSuchPanel.OPListView.Items[i].Selected = true;
						return;
					}
				}
			}
			// Fallback when no amount matches: the first row is selected, which also triggers the
			// recalculation.
			opSuchPanel.OPListView.Items[0].Focused = true;
			this.opSuchPanel.OPListView.Items[0].Selected = true;
		}

		/// <summary>
		/// Clears everything derived from a selection, so the mask shows only the payment amount.
		/// </summary>
		private void KeinOPAusgewählt()
		{
			skonto=0;
			opBetrag=0;
			// With no item selected, the remainder equals the payment amount entered.
			tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
			// With no current item, the ZVSammel checks in BuchenPrüfen and on double-click are
			// skipped.
			aktOP = null;
			gbOPInfo.ForeColor = Color.Black;
			// The booking is checked for null because this method only clears its item list if one
			// exists.
			if(aktBuchung != null)
			{
				this.aktBuchung.OPs.Clear();
			}
		}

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

		#region Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.gbEingabe = new System.Windows.Forms.GroupBox();
			this.cobZahlungsart = new WindowsControlLibrary.FenvitoComboBox();
			this.opSuchPanel = new BuchungModul.OffenePostenSuchPanel();
			this.gbOPInfo = new System.Windows.Forms.GroupBox();
			this.ucStSchl2 = new FiBuModul.SteuerschlüsselPicker();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label56 = new WindowsControlLibrary.FenvitoLabel();
			this.dateFällig = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbSkonto = new WindowsControlLibrary.DecimalTextBox();
			this.label39 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBelegNr2 = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.cobBuText = new WindowsControlLibrary.EditableComboBox();
			this.label41 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBelegNr1 = new WindowsControlLibrary.FenvitoTextBox();
			this.label49 = new WindowsControlLibrary.FenvitoLabel();
			this.tbRestbetrag = new FiBuModul.BetragAnzeigePicker();
			this.label30 = new WindowsControlLibrary.FenvitoLabel();
			this.label38 = new WindowsControlLibrary.FenvitoLabel();
			this.dateBeleg = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbZahlungsbetrag = new WindowsControlLibrary.DecimalTextBox();
			this.ucPersKonto = new FiBuModul.KontoPicker();
			this.ucSachkonto = new BuchungModul.SachKontoPicker();
			this.label42 = new WindowsControlLibrary.FenvitoLabel();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.label44 = new WindowsControlLibrary.FenvitoLabel();
			this.buOPBuchen = new System.Windows.Forms.Button();
			this.gbEingabe.SuspendLayout();
			this.gbOPInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(536, 504);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// gbEingabe
			// 
			this.gbEingabe.Controls.Add(this.cobZahlungsart);
			this.gbEingabe.Controls.Add(this.opSuchPanel);
			this.gbEingabe.Controls.Add(this.gbOPInfo);
			this.gbEingabe.Controls.Add(this.tbRestbetrag);
			this.gbEingabe.Controls.Add(this.label30);
			this.gbEingabe.Controls.Add(this.label38);
			this.gbEingabe.Controls.Add(this.dateBeleg);
			this.gbEingabe.Controls.Add(this.tbZahlungsbetrag);
			this.gbEingabe.Controls.Add(this.ucPersKonto);
			this.gbEingabe.Controls.Add(this.ucSachkonto);
			this.gbEingabe.Controls.Add(this.label42);
			this.gbEingabe.Controls.Add(this.label43);
			this.gbEingabe.Controls.Add(this.label44);
			this.gbEingabe.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbEingabe.Location = new System.Drawing.Point(0, 0);
			this.gbEingabe.Name = "gbEingabe";
			this.gbEingabe.Size = new System.Drawing.Size(634, 496);
			this.gbEingabe.TabIndex = 0;
			this.gbEingabe.TabStop = false;
			this.gbEingabe.Text = "Buchung";
			// 
			// cobZahlungsart
			// 
			this.cobZahlungsart.BackColor = System.Drawing.SystemColors.Window;
			this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZahlungsart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobZahlungsart.Location = new System.Drawing.Point(88, 56);
			this.cobZahlungsart.Name = "cobZahlungsart";
			this.cobZahlungsart.Protected = false;
			this.cobZahlungsart.Size = new System.Drawing.Size(32, 23);
			this.cobZahlungsart.TabIndex = 3;
			// 
			// opSuchPanel
			// 
			this.opSuchPanel.AutoScroll = true;
			this.opSuchPanel.DisplayMax = 5000;
			this.opSuchPanel.Konto = null;
			this.opSuchPanel.Location = new System.Drawing.Point(0, 88);
			this.opSuchPanel.Name = "opSuchPanel";
			this.opSuchPanel.Size = new System.Drawing.Size(632, 264);
			this.opSuchPanel.TabIndex = 6;
			// 
			// gbOPInfo
			// 
			this.gbOPInfo.Controls.Add(this.ucStSchl2);
			this.gbOPInfo.Controls.Add(this.label4);
			this.gbOPInfo.Controls.Add(this.label56);
			this.gbOPInfo.Controls.Add(this.dateFällig);
			this.gbOPInfo.Controls.Add(this.tbSkonto);
			this.gbOPInfo.Controls.Add(this.label39);
			this.gbOPInfo.Controls.Add(this.tbBelegNr2);
			this.gbOPInfo.Controls.Add(this.label5);
			this.gbOPInfo.Controls.Add(this.cobBuText);
			this.gbOPInfo.Controls.Add(this.label41);
			this.gbOPInfo.Controls.Add(this.tbBelegNr1);
			this.gbOPInfo.Controls.Add(this.label49);
			this.gbOPInfo.Location = new System.Drawing.Point(0, 352);
			this.gbOPInfo.Name = "gbOPInfo";
			this.gbOPInfo.Size = new System.Drawing.Size(632, 144);
			this.gbOPInfo.TabIndex = 7;
			this.gbOPInfo.TabStop = false;
			// 
			// ucStSchl2
			// 
			this.ucStSchl2.AllowEmpty = true;
			this.ucStSchl2.BezeichnungVisible = true;
			this.ucStSchl2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucStSchl2.Location = new System.Drawing.Point(528, 48);
			this.ucStSchl2.Name = "ucStSchl2";
			this.ucStSchl2.NullZulässig = false;
			this.ucStSchl2.Protected = false;
			this.ucStSchl2.Size = new System.Drawing.Size(88, 24);
			this.ucStSchl2.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(416, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(86, 22);
			this.label4.TabIndex = 111;
			this.label4.Text = "St.Schlüssel";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(416, 80);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(72, 21);
			this.label56.TabIndex = 110;
			this.label56.Text = "Fällig am";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFällig
			// 
			this.dateFällig.AllowEmpty = true;
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateFällig.LeftAllign = false;
			this.dateFällig.Location = new System.Drawing.Point(528, 80);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Protected = false;
			this.dateFällig.Size = new System.Drawing.Size(88, 21);
			this.dateFällig.TabIndex = 5;
			// 
			// tbSkonto
			// 
			this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto.Format = "n2";
			this.tbSkonto.Location = new System.Drawing.Point(88, 17);
			this.tbSkonto.MaxLength = 19;
			this.tbSkonto.MaxValue = new decimal(new int[] {
															   -727379969,
															   232,
															   0,
															   0});
			this.tbSkonto.MinValue = new decimal(new int[] {
															   -727379969,
															   232,
															   0,
															   -2147483648});
			this.tbSkonto.Name = "tbSkonto";
			this.tbSkonto.Protected = false;
			this.tbSkonto.Size = new System.Drawing.Size(88, 21);
			this.tbSkonto.TabForwardHandling = true;
			this.tbSkonto.TabIndex = 0;
			this.tbSkonto.Text = "0,00";
			this.tbSkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbSkonto.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(8, 16);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(67, 21);
			this.label39.TabIndex = 106;
			this.label39.Text = "Skonto";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr2
			// 
			this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr2.Location = new System.Drawing.Point(88, 80);
			this.tbBelegNr2.Name = "tbBelegNr2";
			this.tbBelegNr2.Protected = false;
			this.tbBelegNr2.Size = new System.Drawing.Size(168, 21);
			this.tbBelegNr2.TabForwardHandling = true;
			this.tbBelegNr2.TabIndex = 2;
			this.tbBelegNr2.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(77, 21);
			this.label5.TabIndex = 96;
			this.label5.Text = "Belegnr. 2";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBuText
			// 
			this.cobBuText.AllowEmpty = true;
			this.cobBuText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuText.FragenObHinzufügen = true;
			this.cobBuText.HinzufügenOhneFrage = false;
			this.cobBuText.Location = new System.Drawing.Point(88, 112);
			this.cobBuText.Name = "cobBuText";
			this.cobBuText.Protected = false;
			this.cobBuText.Size = new System.Drawing.Size(283, 23);
			this.cobBuText.Sorted = true;
			this.cobBuText.SortInteger = false;
			this.cobBuText.TabIndex = 3;
			// 
			// label41
			// 
			this.label41.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label41.Location = new System.Drawing.Point(8, 112);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(72, 21);
			this.label41.TabIndex = 94;
			this.label41.Text = "BuchText";
			this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr1
			// 
			this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr1.Location = new System.Drawing.Point(88, 48);
			this.tbBelegNr1.Name = "tbBelegNr1";
			this.tbBelegNr1.Protected = false;
			this.tbBelegNr1.Size = new System.Drawing.Size(168, 21);
			this.tbBelegNr1.TabForwardHandling = true;
			this.tbBelegNr1.TabIndex = 1;
			this.tbBelegNr1.Text = "";
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(8, 48);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(77, 22);
			this.label49.TabIndex = 92;
			this.label49.Text = "Belegnr. 1";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRestbetrag
			// 
			this.tbRestbetrag.Betrag = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.tbRestbetrag.Location = new System.Drawing.Point(344, 56);
			this.tbRestbetrag.Name = "tbRestbetrag";
			this.tbRestbetrag.Protected = false;
			this.tbRestbetrag.Size = new System.Drawing.Size(153, 24);
			this.tbRestbetrag.TabIndex = 5;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(264, 56);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(77, 17);
			this.label30.TabIndex = 47;
			this.label30.Text = "Restbetrag";
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(456, 24);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(72, 21);
			this.label38.TabIndex = 45;
			this.label38.Text = "Belegdatum";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBeleg
			// 
			this.dateBeleg.AllowEmpty = true;
			this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBeleg.LeftAllign = false;
			this.dateBeleg.Location = new System.Drawing.Point(536, 24);
			this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.Name = "dateBeleg";
			this.dateBeleg.Protected = false;
			this.dateBeleg.Size = new System.Drawing.Size(88, 21);
			this.dateBeleg.TabIndex = 2;
			// 
			// tbZahlungsbetrag
			// 
			this.tbZahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlungsbetrag.Format = "n2";
			this.tbZahlungsbetrag.Location = new System.Drawing.Point(120, 56);
			this.tbZahlungsbetrag.MaxLength = 19;
			this.tbZahlungsbetrag.MaxValue = new decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   0});
			this.tbZahlungsbetrag.MinValue = new decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   -2147483648});
			this.tbZahlungsbetrag.Name = "tbZahlungsbetrag";
			this.tbZahlungsbetrag.Protected = false;
			this.tbZahlungsbetrag.Size = new System.Drawing.Size(135, 21);
			this.tbZahlungsbetrag.TabForwardHandling = true;
			this.tbZahlungsbetrag.TabIndex = 4;
			this.tbZahlungsbetrag.Text = "0,00";
			this.tbZahlungsbetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbZahlungsbetrag.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			// 
			// ucPersKonto
			// 
			this.ucPersKonto.AllowEmpty = true;
			this.ucPersKonto.BezeichnungVisible = true;
			this.ucPersKonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucPersKonto.Konto = null;
			this.ucPersKonto.Location = new System.Drawing.Point(88, 24);
			this.ucPersKonto.Name = "ucPersKonto";
			this.ucPersKonto.NurPersonKonto = true;
			this.ucPersKonto.Protected = false;
			this.ucPersKonto.ShowComboBox = true;
			this.ucPersKonto.Sichtbar = true;
			this.ucPersKonto.Size = new System.Drawing.Size(120, 24);
			this.ucPersKonto.TabIndex = 0;
			this.ucPersKonto.TabStop = false;
			// 
			// ucSachkonto
			// 
			this.ucSachkonto.AllowEmpty = true;
			this.ucSachkonto.BezeichnungVisible = true;
			this.ucSachkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSachkonto.Funktion = null;
			this.ucSachkonto.Konto = null;
			this.ucSachkonto.KontoID = -1;
			this.ucSachkonto.Location = new System.Drawing.Point(344, 24);
			this.ucSachkonto.Name = "ucSachkonto";
			this.ucSachkonto.Protected = false;
			this.ucSachkonto.Size = new System.Drawing.Size(88, 21);
			this.ucSachkonto.TabIndex = 1;
			this.ucSachkonto.TextBoxVisible = false;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(8, 56);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(72, 22);
			this.label42.TabIndex = 27;
			this.label42.Text = "Betrag";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(264, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(77, 21);
			this.label43.TabIndex = 23;
			this.label43.Text = "Sachkonto";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(10, 24);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(96, 21);
			this.label44.TabIndex = 21;
			this.label44.Text = "Pers.-Konto";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOPBuchen
			// 
			this.buOPBuchen.Location = new System.Drawing.Point(416, 504);
			this.buOPBuchen.Name = "buOPBuchen";
			this.buOPBuchen.Size = new System.Drawing.Size(96, 24);
			this.buOPBuchen.TabIndex = 1;
			this.buOPBuchen.Text = "Buchen";
			this.buOPBuchen.Click += new System.EventHandler(this.buOPBuchen_Click);
			// 
			// OPVerrechnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(634, 535);
			this.Controls.Add(this.buOPBuchen);
			this.Controls.Add(this.gbEingabe);
			this.Controls.Add(this.buAbbrechen);
			this.Name = "OPVerrechnungDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Offene Posten Ausziffern";
			this.gbEingabe.ResumeLayout(false);
			this.gbOPInfo.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		#endregion

		#region private fuctions

		/// <summary>
		/// Returns false as soon as any control in the tree rejects its value; true only when every
		/// nested control validated.
		/// </summary>
		private bool ValidateAllControlsError(Control c)
		{
			// Walks all child controls depth-first and stops at the first one that fails
			// validation; cleared errors are reset along the way. It walks a copy of the list, as
			// setting an error may add the error's icon to the parent's controls.
			foreach (Control ctrl in new System.Collections.ArrayList(c.Controls))
			{
				if(ctrl is IValidatableControl)
				{
					if(!((IValidatableControl)ctrl).ValidateAndAcceptChanges())
					{
						return false;	
					}
					else
					{
						this.errorProvider1.SetError(ctrl, Sprachtools.Translate("") );
					}
				}
				else
				{
					errorProvider1.SetError(ctrl, Sprachtools.Translate("") );
				}
				
				// Recursing reaches controls nested in group boxes and panels inside c.
				if(!ValidateAllControlsError(ctrl))
				{
					return false;	
				}
				else
				{
					this.errorProvider1.SetError(ctrl, Sprachtools.Translate("") );
				}
			}
			return true;
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel; 	
			Close();
		}
		
		/// <summary>
		/// Runs when the person account changes: for a new booking it points the item search at
		/// that account, sets debit and credit by account type, then sets the tax key from the
		/// booking or locks it at 0.
		/// </summary>
		private void PersKontoAusgewählt(object sender, EventArgs e)
		{
			try
			{
				
				if(aktBuchung!=null && ucPersKonto.Konto != null)
				{
					if(aktBuchung.IsNew)
					{
						// Only a new booking re-points the item search, so the item list follows
						// the chosen account.
						opSuchPanel.Konto = ucPersKonto.Konto;
					}

					#region Zuweisung des Personen Konto
					// Customer payments credit the person account and debit the cash account;
					// supplier payments do the opposite. Any other account type is cleared and the
					// focus returns to it.
					if(ucPersKonto.Konto.KontoArt == KontoArt.Kunde )
					{
						this.aktBuchung.KontoHaben = this.ucPersKonto.Konto;
						this.aktBuchung.KontoSoll = this.ucSachkonto.Konto;
					}
					else if(ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
					{
						this.aktBuchung.KontoSoll = this.ucPersKonto.Konto;
						this.aktBuchung.KontoHaben = this.ucSachkonto.Konto;
					}
					else
					{
						ucPersKonto.Konto  = null;
						ucPersKonto.Focus();
					}
					#endregion
					// The tax key check runs after debit and credit are set; its result is then
					// read from tmpSteuerschlüssel.
					this.aktBuchung.SteuerschlüsselPrüfen();
					// With accrual-based taxation (SollBesteuerung) no tax key is used at payment
					// time, so it is set to 0 and locked.
					if(fibuParameter.SollBesteuerung)
					{
						ucStSchl2.StSchlID = 0;
						ucStSchl2.Protected = true;
					}
					else
					{
						ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
						ucStSchl2.Protected = false;
					}
				}
			}
			catch(InvalidOperationException ex)
			{
				FenvitoEvents.Notification(ex);	
			}
		}

		/// <summary>
		/// Runs when the cash account changes and mirrors PersKontoAusgewählt: debit and credit are
		/// assigned only when the new account is a Geldkonto and the person account is a customer
		/// or supplier.
		/// </summary>
		private void SachKontoAusgewählt(object sender, EventArgs e)
		{
			try
			{
				// If the cash account comes first, focus moves to the person account, because
				// debit and credit can only be assigned once both are known.
				if(aktBuchung != null && ucPersKonto.Konto == null && ucSachkonto.Konto !=null)
				{
					ucPersKonto.Focus();
				}
				else if(aktBuchung != null && ucSachkonto.Konto != null)
				{
					if(ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto )
					{
						if(ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
						{
							this.aktBuchung.KontoSoll = this.ucSachkonto.Konto;
							this.aktBuchung.KontoHaben = this.ucPersKonto.Konto;
						}
						else if(ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
						{
							this.aktBuchung.KontoHaben = this.ucSachkonto.Konto;
							this.aktBuchung.KontoSoll = this.ucPersKonto.Konto;
						}
						else if(ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Sachkonto)
						{
							// A plain ledger account in the person field assigns nothing; focus
							// goes back there for a new choice.
							this.ucPersKonto.Focus();
						}

						this.aktBuchung.SteuerschlüsselPrüfen();
						if(fibuParameter.SollBesteuerung)
						{
							ucStSchl2.StSchlID = 0;
							ucStSchl2.Protected = true;
						}
						else
						{
							ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
							ucStSchl2.Protected = false;
						}
					}
					else
					{
						// A cash account that is not a Geldkonto leaves debit and credit unchanged
						// and asks for another account.
						FenvitoEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
						ucSachkonto.Focus();
					}
					
				}

			}
			catch(InvalidOperationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}	
		}
		
		private void OPListView_SelectedIndexChanged(object sender, EventArgs e)
		{

			try
			{
				// The list is cleared before the null check, so this handler relies on aktBuchung
				// already being set by NeueBuchung in the constructor.
				aktBuchung.OPs.Clear();
				
				// Selecting items only reloads discount and amounts while the booking is still
				// new.
				if(aktBuchung !=null && aktBuchung.IsNew)
				{
					if(opSuchPanel.OPListView.SelectedItems.Count != 0 )
					{
						// Only the first selected row becomes aktOP; any further rows are read by
						// MaskenLaden straight from the list.
						int opID = (int)opSuchPanel.OPListView.Items[ opSuchPanel.OPListView.SelectedIndices[ 0 ] ].Tag;
						aktOP = new OffenePosten(user,opID);
						MaskenLaden(aktOP);
						
						// Scrolls so the first selected row stays visible after reloading.
						opSuchPanel.OPListView.EnsureVisible(opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0] ].Index);
					}
					else
					{
						KeinOPAusgewählt();
					}
				}
			}
			catch(ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Double-clicking a row books right away, through the same path as the Buchen button.
		/// </summary>
		private void OPListView_ItemActivate(object sender, EventArgs e)
		{
			if(tbZahlungsbetrag.ValidateAndAcceptChanges())
			{
				// Double-click books directly after the amount field validates, except for
				// ZVSammel items, which must go through 'Zahlungen buchen'.
				if(aktOP !=null && aktOP.ZVSammel)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
					return;
				}
				// The click handler does not read sender or arguments, so null is passed.
				buOPBuchen_Click(null,null);
			}

		}

		#region Methoden für Verbuchung

		/// <summary>
		/// Checks in a fixed order and stops at the first failure: button state, both booking
		/// accounts, user confirmation, control validation, payment text, document date, required
		/// fields, then the ZVSammel flag. Returns true only when booking may go on.
		/// </summary>
		private bool BuchenPrüfen()
		{
			// With the Buchen button disabled, because the accounting parameters could not be
			// loaded, nothing is booked and false is returned.
			if(!this.buOPBuchen.Enabled)
			{
				return false;
			}
			#region prüfen ob alle nötigen Felder ausgefüllt sind
			
			if(aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!") );
				return false;
			}
			#endregion
			// Answering No returns false before any validation runs.
			DialogResult dr = MessageBox.Show(this,Sprachtools.Translate("Buchung starten?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(dr != DialogResult.Yes)
			{
				return false;
			}
			try
			{
				// Controls are validated only after the user confirmed.
				if(!ValidateAllControlsError(this.gbEingabe))
				{
					return false;
				}
				if(!ValidateAllControlsError(gbOPInfo))
				{
					return false;
				}

                // An empty payment text marks the amount field and blocks booking.
                if (buOPBuchen.Enabled && this.tbZahlungsbetrag.Text != "")
				{
					
					
					if(this.dateBeleg.FenvitoValue == null)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie das Belegdatum ein"));
						return false;
					}
					else
					{
						// A document date after today or outside the session period only shows a
						// notice; the booking still goes on.
						if(this.dateBeleg.Value > this.user.Datenbankverbindung.GetDateTime())
						{
							FenvitoEvents.Notification(Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
						}
						else
						{
							// Only month and year are compared. Example: a document date in month
							// 3 with session period month 2 raises the notice.
							if(aktSitzung !=null
								&& (this.dateBeleg.Value.Month != aktSitzung.AktPeriode.Monat
								|| this.dateBeleg.Value.Year != aktSitzung.AktPeriode.Jahr))
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
							}
							else
							{
								this.errorProvider1.SetError(this.dateBeleg, Sprachtools.Translate("") );
							}
						}
					}
					#region Kontentypen prüfen
					// FeldCheck marks every missing field at once; focus then goes to the person
					// account.
					if(this.FeldCheck() == true)
					{
						if(aktOP !=null)
						{
							// A ZVSammel item triggers a notice here and the method returns
							// false.
							if(this.aktOP.ZVSammel)
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
								return false;
							}
							else
							{
								return true;
							}
						}
						else
						{
							return true;
						}
					}
					else
					{
						this.ucPersKonto.Focus();
						return false;
					}
				}
				else
				{
					this.errorProvider1.SetError(this.tbZahlungsbetrag, Sprachtools.Translate("Bitte geben Sie einen Wert ein.") );
					return false;
				}
			}
			catch(Exception ex)
			{
				// Any exception during the checks is shown as a notification and booking is
				// refused.
				FenvitoEvents.Notification(ex);
				return false;
			}
			#endregion
		}
		

		/// <summary>
		/// Copies the mask into the booking and posts it with the remainder and the shared
		/// settings; returns false when either step fails.
		/// </summary>
		private bool Verbuchen()
		{
			if(!DatenfürBuchung())
			{
				return false;
			}
			return aktBuchung.OPBuchung(opBuchungDialogResult,zahlungsart,tbRestbetrag.Betrag,bezahlt);
		}

		/// <summary>
		/// Sets debit and credit from direction and account type, copies numbers, dates, amount,
		/// text, discount and tax key into the booking, and refuses collective accounts. It writes
		/// only to the booking, so it may run again before a repeat post.
		/// </summary>
		private bool DatenfürBuchung()
		{
			// Booking needs an active session whose current period is not locked; otherwise
			// nothing is posted.
			if( this.aktSitzung != null && this.aktSitzung.Aktiv && !this.aktSitzung.AktPeriode.Gesperrt)
			{
                #region try um zu verbuchen
			
				try
				{
                    #region Überweisung/Lastschrift aufgrund der Kontoart setzen
					// For a credit ("G") debit and credit sides are swapped against a payment: for
					// a supplier the cash account is debited, for a customer the person account. A
					// payment amount of 0 books with no payment type.
					if(cobZahlungsart.SelectedIndex == 1)
					{
						aktBuchung.KontoSoll =(ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)? ucSachkonto.Konto :ucPersKonto.Konto;
						aktBuchung.KontoHaben = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)? ucPersKonto.Konto :ucSachkonto.Konto;
						zahlungsart = ZahlungsArt.Überweisung;
					}
					else
					{
						aktBuchung.KontoSoll = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)? ucPersKonto.Konto :ucSachkonto.Konto;
						aktBuchung.KontoHaben = (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)? ucSachkonto.Konto :ucPersKonto.Konto;
						zahlungsart = ZahlungsArt.Lastschrift;
					}
					// A payment of 0 overrides the direction's type and books with type Kein.
					if(tbZahlungsbetrag.Value == 0)
					{
						zahlungsart = ZahlungsArt.Kein;
					}
                    #endregion

                    #region Daten dem Beleg übergeben

                    if (aktBeleg != null)
					{
						// The booking is tied to the document it was opened for; without one the
						// ID is 0.
						aktBuchung.UrBelegID = aktBeleg.ID;
					}
					else
					{
						aktBuchung.UrBelegID = 0;
					}
					aktBuchung.Belegnummer1 = tbBelegNr1.Text;
					aktBuchung.Belegnummer2 = tbBelegNr2.Text;
					// The booking date comes from the database clock; the document date comes from
					// the mask.
					aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDateTime();
					aktBuchung.Betrag = tbZahlungsbetrag.Value;
					aktBuchung.AusgangBuchText = cobBuText.Text;
					aktBuchung.BuchungText = cobBuText.Text;
					aktBuchung.Belegdatum = dateBeleg.Value;
					aktBuchung.SitzungID = this.aktSitzung.SitzungID;
					aktBuchung.Herkunft = Herkunft.StandardBuchung;
					aktBuchung.AktPeriode = aktSitzung.AktPeriode;
					// The discount flag and amount follow the shown discount, so a signed total
					// from several items is passed as it stands.
					aktBuchung.SkontoEin = (tbSkonto.Value != 0);
					aktBuchung.SkontoBetrag = tbSkonto.Value;
					aktBuchung.AktStSchl = ucStSchl2.Steuerschlüssel;

                    #endregion
                    // Collective accounts may not be booked directly; the exception is shown as a
                    // message and the booking is stopped.
                    if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Sammelkonto || aktBuchung.KontoHaben.Funktion == KontoFunktion.Sammelkonto)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
                    }
					return true;
				}
				catch(FormatException)
				{
					// Format errors get their own message; any other exception, including the
					// collective account one, shows its text.
					MessageBox.Show(Sprachtools.Translate("Eingabe hat falsche Format"),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return false;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message,Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return false;
				}
			#endregion
			}
			else
			{
				MessageBox.Show(Sprachtools.Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
		}

		/// <summary>
		/// Posts without copying the mask again; the caller must have run DatenfürBuchung just
		/// before.
		/// </summary>
		private bool RestbetragVerbuchen()
		{
			return aktBuchung.OPBuchung(opBuchungDialogResult,zahlungsart,tbRestbetrag.Betrag,bezahlt);
		}


	

		#endregion

		#region Check Felder auf korrekte Werte
		/// <summary>
		/// Checks all three required fields without stopping at the first, so every missing one is
		/// marked.
		/// </summary>
		public bool FeldCheck()
		{
			bool gesamtCheck = true;
			if(ucPersKonto.Konto == null)
			{
				this.errorProvider1.SetError(this.ucPersKonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				gesamtCheck = false;
			}
			if(ucSachkonto.Konto == null)
			{
				this.errorProvider1.SetError(this.ucSachkonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
				gesamtCheck = false;
			}
			if(this.cobBuText.Text == "")
			{
				this.errorProvider1.SetError(this.cobBuText, Sprachtools.Translate("Bitte geben Sie einen Wert ein.") );
				gesamtCheck = false;
			}
			return gesamtCheck;
		} 
		#endregion
		
	


		/// <summary>
		/// A fresh booking starts with no item selected, so the amounts and the item list are
		/// reset.
		/// </summary>
		private void NeueBuchung()
		{
			this.Editiermodus(true);
			aktBuchung = new Standardbuchung(this.user);
			KeinOPAusgewählt();	
		}
		

		#endregion

		

		private void buOPBuchen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only an exact 0 counts as settled; any other remainder leads to the question
				// below.
				if(tbRestbetrag.Betrag == 0)
				{
					// Remainder 0 means the items are settled in full and booked without asking.
					opBuchungDialogResult = RestbetragDialogResult.Closed;
					if(BuchenPrüfen() && Verbuchen())
					{
						this.DialogResult = DialogResult.OK;
						Close();
					}
				}
				else
				{
					// A non-zero remainder asks whether it stays open as an OP; on Yes the payment
					// amount is replaced by the absolute remainder and the direction follows its
					// sign, e.g. remainder -12.50 books 12.50 as "G". On No nothing is booked and
					// the dialog stays open.
					DialogResult DioRes = MessageBox.Show(Sprachtools.Translate("Soll der Restbetrag wirklich weiterhin als OP bestehen bleiben?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(DioRes == DialogResult.Yes)
					{
						opBuchungDialogResult = RestbetragDialogResult.Bezahlt;
						// Example: remainder 20.00 sets payment 20.00 and "Z". This class wires no
						// handler to these fields, so the remainder passed to OPBuchung stays the
						// one shown before.
						tbZahlungsbetrag.Value = Math.Abs(tbRestbetrag.Betrag);
						cobZahlungsart.SelectedItem = (tbRestbetrag.Betrag > 0)?"Z":"G";
						// DatenfürBuchung runs here so that the accounts and payment type are set
						// again after the amount and direction were just changed; if any step
						// fails the mask is reloaded from the document.
						if(BuchenPrüfen() && DatenfürBuchung() && RestbetragVerbuchen())
						{
							this.DialogResult = DialogResult.OK;
							Close();
						}
						else
						{
							// Resets the mask from the document, including payment 0 and "Z", and
							// reselects the matching item.
							MaskenLaden();
						}
					}
					else
					{
						return;
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception in the booking path is shown and the dialog stays open.
				System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		
		}
		
	}
}
