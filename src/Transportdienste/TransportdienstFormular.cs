/*
 * Maintains carriers: the search panel on the left lists them, and the tab on the right shows the
 * selected one and its transport types. The current record belongs to the base class, and dienst
 * casts it to Transportdienst. The overrides let the base create or load records, unlock the tab
 * for new or edited records, copy the text boxes back into the record, and refresh a list row.
 * TabDatenLaden fills the tab from the record and clears it when there is none.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;

namespace Transportdienste
{
	/// <summary>
	/// Mask of the carriers: the search panel lists them, the tab shows the selected one (matchcode,
	/// name, phone, fax, e-mail, homepage, tracking links, notes) and its transport types.
	/// </summary>
	public class TransportdienstFormular : FenvitoFormular
	{
		private TransportdienstSuchPanel ucSuchPanel;
		private FenvitoTabControl tcTransportdienst;
		private TabPage tabDaten;
		private FenvitoTextBox tbMatchCode;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbTel;
		private FenvitoTextBox tbFax;
		private FenvitoTextBox tbEmail;
		private FenvitoTextBox tbHomepage;
		private FenvitoTextBox tbPräTrack;
		private FenvitoTextBox tbPostTrack;
		private FenvitoTextBox tbNotizen;
		private FenvitoListView lvTransportarten;

		public TransportdienstFormular(User user)
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "00")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcTransportdienst, false);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
			// Activating a row, by double-click or Enter, starts editing the selected carrier.
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			TabLoader.Add(tabDaten, TabDatenLaden);
			// The tab starts read-only; Editiermodus and the edit hooks unlock it.
			SetEditable(tcTransportdienst, false);
		}

		private Transportdienst dienst
		{
			// Null when no record is loaded, which TabDatenLaden checks for.
			get { return (Transportdienst)Datensatz; }
		}

		private void TabDatenLaden()
		{
			Transportdienst d = dienst;
			tbMatchCode.Text = d == null ? "" : d.MatchCode;
			tbBezeichnung.Text = d == null ? "" : d.Bezeichnung;
			tbTel.Text = d == null ? "" : d.Tel;
			tbFax.Text = d == null ? "" : d.Fax;
			tbEmail.Text = d == null ? "" : d.Email;
			tbHomepage.Text = d == null ? "" : d.Hompage;
			tbPräTrack.Text = d == null ? "" : d.PräTrack;
			tbPostTrack.Text = d == null ? "" : d.PostTrack;
			tbNotizen.Text = d == null ? "" : d.Notizen;
			// Clearing the list first keeps a reload from repeating rows. Each transport type
			// gives one row with its matchcode, name and time.
			lvTransportarten.Items.Clear();
			if (d != null)
				foreach (Transportart art in d.Transportarten)
					lvTransportarten.Items.Add(new ListViewItem(new string[] { art.MatchCode, art.Bezeichnung, art.Zeit.ToString() }));
		}

		protected override void UpdateListViewItem(ListViewItem item)
		{
			ucSuchPanel.UpdateListView(item, dienst);
		}

		protected override FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			return new Transportdienst(id);
		}

		protected override FenvitoLockableDatenklasse DatensatzErstellen()
		{
			return new Transportdienst();
		}

		protected override void AktionenBeiBearbeiten()
		{
			SetEditable(tcTransportdienst, true);
		}

		protected override void AktionenBeiNeu()
		{
			SetEditable(tcTransportdienst, true);
			tbMatchCode.Focus();
		}

		/// <summary>
		/// Only the text boxes are copied back; the transport type list is display only.
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			Transportdienst d = dienst;
			d.MatchCode = tbMatchCode.Text;
			d.Bezeichnung = tbBezeichnung.Text;
			d.Tel = tbTel.Text;
			d.Fax = tbFax.Text;
			d.Email = tbEmail.Text;
			d.Hompage = tbHomepage.Text;
			d.PräTrack = tbPräTrack.Text;
			d.PostTrack = tbPostTrack.Text;
			d.Notizen = tbNotizen.Text;
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// Keeps the tab's editability in step with the base class's edit mode.
			SetEditable(tcTransportdienst, an);
		}

		/// <summary>
		/// Each label and field pair sits 30 pixels below the previous one, starting at y = 16.
		/// With nine fields, the transport type list starts at 16 + 9 × 30 = 286.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new TransportdienstSuchPanel();
			tcTransportdienst = new FenvitoTabControl();
			tabDaten = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Transportdienst"));
			tbMatchCode = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbTel = new FenvitoTextBox();
			tbFax = new FenvitoTextBox();
			tbEmail = new FenvitoTextBox();
			tbHomepage = new FenvitoTextBox();
			tbPräTrack = new FenvitoTextBox();
			tbPostTrack = new FenvitoTextBox();
			tbNotizen = new FenvitoTextBox();
			lvTransportarten = new FenvitoListView();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 460);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcTransportdienst.SetBounds(400, 56, 392, 460);
			tcTransportdienst.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcTransportdienst.Controls.Add(tabDaten);
			string[] beschriftungen = { "Matchcode", "Bezeichnung", "Telefon", "Fax", "E-Mail", "Homepage", "Tracking vor", "Tracking nach", "Notizen" };
			Control[] felder = { tbMatchCode, tbBezeichnung, tbTel, tbFax, tbEmail, tbHomepage, tbPräTrack, tbPostTrack, tbNotizen };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 30, 110, 21);
				felder[i].SetBounds(120, 16 + i * 30, 250, 21);
				tabDaten.Controls.Add(label);
				tabDaten.Controls.Add(felder[i]);
			}
			lvTransportarten.View = View.Details;
			lvTransportarten.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Matchcode"), 90);
			lvTransportarten.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Transportart"), 160);
			lvTransportarten.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Zeit"), 60);
			lvTransportarten.SetBounds(8, 16 + felder.Length * 30, 362, 140);
			tabDaten.Controls.Add(lvTransportarten);
			ClientSize = new System.Drawing.Size(792, 520);
			Controls.Add(tcTransportdienst);
			Controls.Add(ucSuchPanel);
			Name = "TransportdienstFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Transportdienste");
			ResumeLayout(false);
		}
	}
}
