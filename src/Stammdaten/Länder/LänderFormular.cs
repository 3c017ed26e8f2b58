/*
 * A window for countries: it builds its controls, hands the search panel and tab control to the
 * base class and fills the two drop-downs from the database. The record shown is the base class's
 * Datensatz, made as a Land by DatensatzLaden or DatensatzErstellen. TabLandLaden, registered with
 * TabLoader for the tab, copies that record into the fields, and DatenÜbernehmen copies the fields
 * back.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Fenvito.Base;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Mask of the countries: the search panel lists them (and the federal states of the selected
	/// one), the tab shows the selected country.
	/// </summary>
	public class LänderFormular : FenvitoFormular
	{
		private LänderSuchPanel ucSuchPanel;
		private FenvitoTabControl tcLand;
		private TabPage tabLand;
		private FenvitoTextBox tbName;
		private FenvitoTextBox tbKürzel;
		private FenvitoTextBox tbIntrastatKürzel;
		private FenvitoTextBox tbVorwahl;
		private EditableComboBox cbSprache;
		private EditableComboBox cbWährung;
		private FenvitoComboBox cbArt;

		public LänderFormular()
			: base(CallaTia.LizenzTyp.WaWi, "00")
		{
			MaskeAufbauen();
		}

		/// <summary>The window after the licence check: its search panel, list handlers, drop-downs and tab.</summary>
		private void MaskeAufbauen()
		{
			InitializeComponent();
			// Needs the controls that InitializeComponent creates; called before it, the panel and
			// tab control would still be null.
			InitFenvitoBaseClass(ucSuchPanel, tcLand, true);
			// The countries' list is the window's list (ActiveListView); the states' only shows the picked country's.
			ucSuchPanel.grbLänder.Activated = true;
			// Selecting a country goes to the base class's list handler; activating one calls
			// Bearbeiten.
			ucSuchPanel.LänderListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
			ucSuchPanel.LänderListView.ItemActivate += delegate { Bearbeiten(); };
			cbSprache.SetContent("Sprache", dbConn, "Sprache", "glSprachID", "aSprache");
			cbWährung.SetContent("Währung", dbConn, "waehrung", "WaehrungID", "aBezeichnung");
			cbArt.Items.AddRange(LandArt.GetValues());
			TabLoader.Add(tabLand, new MethodInvoker(TabLandLaden));
		}

		private Land land
		{
			get { return (Land)Datensatz; }
		}

		private void TabLandLaden()
		{
			tbName.Text = land.Ländername;
			tbKürzel.Text = land.KurzZeichen;
			tbIntrastatKürzel.Text = land.IntrastatKurzZeichen;
			tbVorwahl.Text = land.Vorwahl;
			cbSprache.SetSelectedValueDBKey(land.SpracheID);
			cbWährung.SetSelectedValueDBKey(land.WährungID);
			// A new country shows no kind; a stored one shows the kind found by its ArtID.
			cbArt.SelectedItem = land.IsNew ? null : LandArt.GetByID(land.ArtID);
			ucSuchPanel.BundesländerAuflisten(land);
		}

		protected override void UpdateListViewItem(ListViewItem item)
		{
			ucSuchPanel.UpdateListViewItem(item, land);
		}

		protected override FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			return new Land(id);
		}

		protected override FenvitoLockableDatenklasse DatensatzErstellen()
		{
			return new Land();
		}

		protected override void AktionenBeiBearbeiten()
		{
			tbName.Focus();
		}

		protected override void AktionenBeiNeu()
		{
			tbName.Focus();
		}

		protected override void DatenÜbernehmen()
		{
			land.Ländername = tbName.Text;
			land.KurzZeichen = tbKürzel.Text;
			land.IntrastatKurzZeichen = tbIntrastatKürzel.Text;
			land.Vorwahl = tbVorwahl.Text;
			land.SpracheID = cbSprache.GetSelectedValueDBKey();
			land.WährungID = cbWährung.GetSelectedValueDBKey();
			// With no kind picked, ArtID keeps the value it had.
			if (cbArt.SelectedItem != null)
				land.ArtID = ((LandArt)cbArt.SelectedItem).ID;
		}

		/// <summary>
		/// The loop pairs labels and fields by index, so both arrays must keep the same length and
		/// order; row i sits at y = 16 + i * 32, so Art (i = 6) lands at 208.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new LänderSuchPanel();
			tcLand = new FenvitoTabControl();
			tabLand = new TabPage("Land");
			tbName = new FenvitoTextBox();
			tbKürzel = new FenvitoTextBox();
			tbIntrastatKürzel = new FenvitoTextBox();
			tbVorwahl = new FenvitoTextBox();
			cbSprache = new EditableComboBox();
			cbWährung = new EditableComboBox();
			cbArt = new FenvitoComboBox();
			SuspendLayout();
			ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			ucSuchPanel.Size = new System.Drawing.Size(400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcLand.Location = new System.Drawing.Point(400, 56);
			tcLand.Size = new System.Drawing.Size(392, 360);
			tcLand.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcLand.Controls.Add(tabLand);
			string[] beschriftungen = { "Name", "Kürzel", "Intrastat-Kürzel", "Vorwahl", "Sprache", "Währung", "Art" };
			Control[] felder = { tbName, tbKürzel, tbIntrastatKürzel, tbVorwahl, cbSprache, cbWährung, cbArt };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = beschriftungen[i];
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 240, 21);
				tabLand.Controls.Add(label);
				tabLand.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcLand);
			Controls.Add(ucSuchPanel);
			Name = "LänderFormular";
			Text = "Länder";
			ResumeLayout(false);
		}
	}
}
