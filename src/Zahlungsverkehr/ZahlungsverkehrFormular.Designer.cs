using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BankenModul;
using Benutzerverwaltung;
using BuchungModul;
using CallaTia;
using FiBuModul;
using WindowsControlLibrary;
using WährungsModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// The payment orders window: the search panel lists the payable open items of a payment
	/// type; the mask shows the selected item's discount and, for foreign transfers, its AWV
	/// data (instruction keys, charges, report records); the DTAZV button writes the order file.
	/// </summary>
	public partial class ZahlungsverkehrFormular
	{
		private const string FILE_NAME_DTAZV = "DTAZV";

		private System.ComponentModel.IContainer components = null;
		private ZahlungsverkehrSuchPanel ucSuchPanel;
		private BankverbindungPicker ucBankverbindung;
		private BetragAnzeigePicker ucZahlungsbetragGesamt;
		private FenvitoCheckBox cbSkontoEinAus1;
		private FenvitoCheckBox cbSkontoEinAus2;
		private CheckedListBox clbWeisungsschlüssel;
		private FenvitoTextBox tbZusatzinfo;
		private FenvitoCheckBox cbAngabenBeschränken;
		private FenvitoRadioButton raEntgelt_00;
		private FenvitoRadioButton raEntgelt_01;
		private FenvitoRadioButton raEntgelt_02;
		private FenvitoTextBox tbAnsprechpartner;
		private FenvitoCheckBox cbIstNichtZahlungspflichtig;
		private DecimalTextBox tbBundeslandnummer;
		private DecimalTextBox tbFirmennummer;
		private DecimalTextBox tbZahlungsart;
		private EditableListView lvTransithandel;
		private EditableListView lvSonstiges;
		private ColumnHeader chNummerT, chBezeichnungE, chBezeichnungV, chFällig, chKapitelNrE, chKapitelNrV, chLandE, chPreisE, chStatus,
			chVerkaufsland, chVerkaufspreis, chAngabenT;
		private ColumnHeader chNummerS, chBelegart, chKennzahl, chGläubigerland, chBetrag, chAnlageland, chAngaben;
		private FenvitoButton buDTAUS;
		private Button buZahlvorschlag;
		private SaveFileDialog saveFileDialog;

		private ZahlParameter aktZahlParameter;
		private OffenePosten aktOP;
		private OffenePosten tmpOP;
		private readonly List<OffenePosten> OPs = new List<OffenePosten>();
		private Zahlung aktZahlung;
		private Zahlungsposition aktPosition;
		private OPZahlungZuordnung opZahlungZuordnung;
		private DatensatzQ Q_Datensatz;
		private DatensatzT T_Datensatz;
		private DatensatzZ Z_Datensatz;
		private bool pageflag;
		private int anzahl;
		private int währungsNKS = 2;
		private bool isFremdwährung;

		/// <summary>
		/// Opens the window under the accounting licence and takes the edit lock of the payment
		/// parameters (released when the window closes).
		/// </summary>
		public ZahlungsverkehrFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			ucBankverbindung.user = user;
			aktZahlParameter = ZahlParameter.GetZahlungsParameter(user);
			aktZahlParameter.QueryEditmode();
			foreach (BuchungModul.Weisungsschlüssel ws in BuchungModul.Weisungsschlüssel.GetValues())
				clbWeisungsschlüssel.Items.Add(ws);
			ucSuchPanel.Init(user, aktZahlParameter.Währung);
			KeinOPAusgewählt();
			Editiermodus(false);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ucSuchPanel = new ZahlungsverkehrSuchPanel();
			ucBankverbindung = new BankverbindungPicker();
			ucZahlungsbetragGesamt = new BetragAnzeigePicker();
			cbSkontoEinAus1 = new FenvitoCheckBox();
			cbSkontoEinAus2 = new FenvitoCheckBox();
			clbWeisungsschlüssel = new CheckedListBox();
			tbZusatzinfo = new FenvitoTextBox();
			cbAngabenBeschränken = new FenvitoCheckBox();
			raEntgelt_00 = new FenvitoRadioButton();
			raEntgelt_01 = new FenvitoRadioButton();
			raEntgelt_02 = new FenvitoRadioButton();
			tbAnsprechpartner = new FenvitoTextBox();
			cbIstNichtZahlungspflichtig = new FenvitoCheckBox();
			tbBundeslandnummer = new DecimalTextBox();
			tbFirmennummer = new DecimalTextBox();
			tbZahlungsart = new DecimalTextBox();
			lvTransithandel = new EditableListView();
			lvSonstiges = new EditableListView();
			buDTAUS = new FenvitoButton();
			buZahlvorschlag = new Button();
			saveFileDialog = new SaveFileDialog();
			SuspendLayout();

			ucSuchPanel.Dock = DockStyle.Left;
			ucSuchPanel.Width = 440;
			ucSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(OPListView_SelectedIndexChanged);
			ucSuchPanel.OPListView.ItemActivate += new EventHandler(OPListView_ItemActivate);

			Feld(ucBankverbindung, 460, 10, 300);
			ucBankverbindung.AuswahlGeändert += new EventHandler(ucBankverbindung_AuswahlGeändert);
			Feld(cbSkontoEinAus1, 460, 40, 140, "Skonto 1");
			cbSkontoEinAus1.CheckedChanged += new EventHandler(cbSkontoEinAus1_CheckedChanged);
			Feld(cbSkontoEinAus2, 620, 40, 140, "Skonto 2");
			cbSkontoEinAus2.CheckedChanged += new EventHandler(cbSkontoEinAus1_CheckedChanged);
			Feld(clbWeisungsschlüssel, 460, 70, 300);
			clbWeisungsschlüssel.Height = 80;
			Feld(tbZusatzinfo, 460, 160, 300);
			tbZusatzinfo.MaxLength = 25;
			Feld(cbAngabenBeschränken, 460, 190, 300, "Angaben beschränken");
			Feld(raEntgelt_00, 460, 220, 90, "Entgelt 00");
			Feld(raEntgelt_01, 560, 220, 90, "Entgelt 01");
			Feld(raEntgelt_02, 660, 220, 90, "Entgelt 02");
			Feld(tbAnsprechpartner, 460, 250, 300);
			tbAnsprechpartner.MaxLength = 35;
			Feld(cbIstNichtZahlungspflichtig, 460, 280, 300, "nicht meldepflichtig");
			cbIstNichtZahlungspflichtig.CheckedChanged += new EventHandler(cbIstNichtZahlungspflichtig_CheckedChanged);
			Feld(tbBundeslandnummer, 460, 310, 90);
			Feld(tbFirmennummer, 560, 310, 90);
			Feld(tbZahlungsart, 660, 310, 90);
			tbBundeslandnummer.Format = tbFirmennummer.Format = tbZahlungsart.Format = "0";

			chNummerT = Spalte(lvTransithandel, "Nr."); chBezeichnungE = Spalte(lvTransithandel, "Ware Einkauf");
			chBezeichnungV = Spalte(lvTransithandel, "Ware Verkauf"); chFällig = Spalte(lvTransithandel, "Fällig");
			chKapitelNrE = Spalte(lvTransithandel, "Kapitel E"); chKapitelNrV = Spalte(lvTransithandel, "Kapitel V");
			chLandE = Spalte(lvTransithandel, "Land E"); chPreisE = Spalte(lvTransithandel, "Preis E");
			chStatus = Spalte(lvTransithandel, "Status"); chVerkaufsland = Spalte(lvTransithandel, "Verkaufsland");
			chVerkaufspreis = Spalte(lvTransithandel, "Verkaufspreis"); chAngabenT = Spalte(lvTransithandel, "Angaben");
			Feld(lvTransithandel, 460, 340, 500);
			lvTransithandel.Height = 100;
			lvTransithandel.SelectedIndexChanged += new EventHandler(lvTransithandel_SelectedIndexChanged);
			lvTransithandel.ItemHinzufügen += new ListViewEditEventHandler(lvTransithandel_ItemHinzufügen);
			lvTransithandel.ItemBearbeiten += new ListViewEditEventHandler(lvTransithandel_ItemBearbeiten);

			chNummerS = Spalte(lvSonstiges, "Nr."); chBelegart = Spalte(lvSonstiges, "Belegart");
			chKennzahl = Spalte(lvSonstiges, "Kennzahl"); chGläubigerland = Spalte(lvSonstiges, "Gläubigerland");
			chBetrag = Spalte(lvSonstiges, "Betrag"); chAnlageland = Spalte(lvSonstiges, "Anlageland");
			chAngaben = Spalte(lvSonstiges, "Angaben");
			Feld(lvSonstiges, 460, 450, 500);
			lvSonstiges.Height = 100;

			// A change in the fields above marks the item shown changed (in edit mode); the total, the
			// buttons and the search panel below are no part of it.
			ChangedHandlerInstallieren(this);
			Feld(ucZahlungsbetragGesamt, 460, 560, 150);
			Feld(buDTAUS, 620, 560, 140, "DTAZV-Datei");
			buDTAUS.Click += new EventHandler(buDTAUS_Click);
			Feld(buZahlvorschlag, 770, 560, 140, "Zahlungsvorschlag");
			buZahlvorschlag.Click += new EventHandler(buZahlvorschlag_Click);
			// a button's usual height: Mono draws no text in one of 21 pixels
			buDTAUS.Height = buZahlvorschlag.Height = 23;
			saveFileDialog.DefaultExt = "txt";

			Controls.Add(ucSuchPanel);
			ClientSize = new System.Drawing.Size(980, 640);
			Name = "ZahlungsverkehrFormular";
			Text = "Zahlungsverkehr";
			ResumeLayout(false);
		}

		/// <summary>A field at its place beside the search panel, beneath the tool bar.</summary>
		private void Feld(Control c, int x, int y, int breite, string text = null)
		{
			c.SetBounds(x, 40 + y, breite, 21);
			if (text != null)
				c.Text = text;
			Controls.Add(c);
		}

		private static ColumnHeader Spalte(ListView lv, string text)
		{
			lv.View = View.Details;
			lv.FullRowSelect = true;
			return lv.Columns.Add(text, 80);
		}

		private void buDTAUS_Click(object sender, EventArgs e)
		{
			DTAZV();
		}

		/// <summary>
		/// The payment proposal: for an order in a foreign currency the bank's rate is asked first
		/// (KursDialog, starting from the currency's rate) and taken as the payment rate; saving the
		/// payment parameters then works out every open item's discount, payment amount, rate and
		/// purpose lines anew, and the list shows them, none picked (the mask emptied).
		/// </summary>
		private void buZahlvorschlag_Click(object sender, EventArgs e)
		{
			if (!Speicherabfrage())
				return;
			Währung währung = ucSuchPanel.Auftragswährung;
			if (währung != null && währung.ID != user.Mandant.WährungID)
			{
				using (KursDialog dlg = new KursDialog(währung.Kurs))
				{
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;
					ZahlParameter.Kurs = dlg.Kurs;
				}
			}
			try
			{
				aktZahlParameter.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			ucSuchPanel.SucheBeginnen();
			KeinOPAusgewählt();
			GesamtsummeAktualisieren();
			UpdateButtons();
		}

		/// <summary>The instruction keys ticked in the mask, as the bit mask of their IDs.</summary>
		private int Weisungsschlüssel
		{
			get
			{
				int maske = 0;
				foreach (BuchungModul.Weisungsschlüssel ws in clbWeisungsschlüssel.CheckedItems)
					maske |= ws.ID;
				return maske;
			}
			set
			{
				for (int i = 0; i < clbWeisungsschlüssel.Items.Count; i++)
					clbWeisungsschlüssel.SetItemChecked(i, (value & ((BuchungModul.Weisungsschlüssel)clbWeisungsschlüssel.Items[i]).ID) != 0);
			}
		}

		/// <summary>At most four instruction keys fit in a DTAZV record.</summary>
		private void WeisungsschlüsselPrüfung()
		{
			if (clbWeisungsschlüssel.CheckedItems.Count > DatensatzHelper.MaxWeisungsschlüssel)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es dürfen höchstens {0} Weisungsschlüssel angegeben werden.", DatensatzHelper.MaxWeisungsschlüssel));
		}

		/// <summary>Loads the open item into the mask.</summary>
		private void OPAusgewählt(int opID)
		{
			aktOP = new OffenePosten(user, opID);
			OPs.Add(aktOP);
			ucBankverbindung.Bankverbindungen = aktOP.Geschäftspartner != null ? aktOP.Geschäftspartner.Bankverbindungen : null;
			cbSkontoEinAus1.Checked = aktOP.SkontoBetrag1 > 0 && aktOP.SkontoAbzug == aktOP.SkontoBetrag1;
			cbSkontoEinAus2.Checked = !cbSkontoEinAus1.Checked && aktOP.SkontoBetrag2 > 0 && aktOP.SkontoAbzug == aktOP.SkontoBetrag2;
			if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
				MaskenLadenAuslandszahlung();
		}

		/// <summary>Empties the mask.</summary>
		private void KeinOPAusgewählt()
		{
			aktOP = null;
			ucBankverbindung.Bankverbindungen = null;
			cbSkontoEinAus1.Checked = false;
			cbSkontoEinAus2.Checked = false;
			lvTransithandel.Empty();
			lvSonstiges.Empty();
		}

		/// <summary>
		/// Takes the ticked discount into the item: its discount and the payment amount (the rest
		/// less the discount, with the rest's sign).
		/// </summary>
		private void MaskeAnpassen()
		{
			if (aktOP == null || !editiermodus)
				return;
			aktOP.SkontoAbzug = cbSkontoEinAus1.Checked ? aktOP.SkontoBetrag1 : cbSkontoEinAus2.Checked ? aktOP.SkontoBetrag2 : 0;
			decimal rest = aktOP.Restbetrag;
			aktOP.ZahlungsBetrag = rest < 0 ? -(Math.Abs(rest) - aktOP.SkontoAbzug) : Math.Abs(rest) - aktOP.SkontoAbzug;
		}

		/// <summary>
		/// Sums the payment amounts of the listed items of the chosen payment type that are not
		/// blocked (in the order currency unless paid as euro equivalent) and counts them.
		/// </summary>
		private void GesamtsummeAktualisieren()
		{
			decimal summe = 0;
			anzahl = 0;
			isFremdwährung = ucSuchPanel.Auftragswährung != null && ucSuchPanel.Auftragswährung.ID != user.Mandant.WährungID;
			foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
			{
				OffenePosten op = new OffenePosten(user, (int)item.Tag);
				if (op.ZahlungsArt == ucSuchPanel.ZahlungsArt && !op.ZahlungGesperrt)
				{
					summe += Math.Abs(op.WertAnzeigen(op.ZahlungsBetrag, währungsNKS, isFremdwährung && !op.AuslandsZV.EURO_Gegenwert));
					anzahl++;
				}
			}
			ucZahlungsbetragGesamt.Betrag = summe;
		}

		protected override IDatensatz Datensatz
		{
			get { return aktOP; }
		}

		/// <summary>Saves the item shown: its discount and payment amount (shown in its row), the account its picker shows and its AWV data.</summary>
		protected override bool Speichern()
		{
			if (aktOP == null)
				return true;
			// the mask's number fields take over their input in their format (the payment-type key
			// "00" as 0, which SpeichernAuslandszahlung stores with its leading zero)
			if (!ValidateAllControls(this))
				return false;
			try
			{
				MaskeAnpassen();
				aktOP.Bankverbindung = ucBankverbindung.Bankverbindungen != null ? ucBankverbindung.Bankverbindungen.DefaultKonto : null;
				if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
					SpeichernAuslandszahlung(aktOP);
				aktOP.Save();
				// The save takes the item's lock (the window takes none to edit it): it is left at once,
				// as DTAZV leaves its items', else it stays after another item is picked.
				aktOP.LeaveEditmode();
				ListViewItem zeile = ucSuchPanel.OPListView.FindByTag(aktOP.ID);
				if (zeile != null)
					zeile.SubItems[3].Text = aktOP.ZahlungsBetrag.ToString("n2");
				return true;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>Drops the changes: the item shown is loaded again, out of edit mode.</summary>
		protected override void Verwerfen()
		{
			BearbeitenVerlassen(true);
			if (aktOP != null)
				OPAusgewählt(aktOP.ID);
		}

		protected override void UpdateButtons()
		{
			buDTAUS.Enabled = ucSuchPanel.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && ucSuchPanel.OPListView.Items.Count > 0;
			lvTransithandel.Protected = lvSonstiges.Protected = !editiermodus || aktOP == null;
		}
	}
}
