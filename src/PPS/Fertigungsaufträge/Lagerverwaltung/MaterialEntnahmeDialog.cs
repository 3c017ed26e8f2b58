/*
 * Windows Forms dialog that books material out of stock for a production order position, or books
 * it back, depending on which constructor is used. Each constructor loads an Entnahmevorschlag or
 * creates one through AutoDispo, then fills the controls and the list of earlier bookings. It runs
 * with isLoading set so that the change handlers stay quiet. While the dialog is open, the user
 * picks a store, a quantity and optionally individual objects in ucReststückAnzeige, whose check
 * events keep entnahmeEinzelobjekte, ecEntnahmeMenge and entnahmeRs in step. On closing, OnClosing
 * checks the input and builds an EntnahmeEinlagerungZuo that callers read through
 * EntnahmeZuordnung. A third constructor adds an automatic mode with its own button panel, and
 * WndProc and the SizeChanged handler rearrange the layout when the window is maximized or
 * restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using Benutzerverwaltung;
using LagerModul;
using CallaTia;
using ArtikelModul;
using ArtikelModul.Reststückverwaltung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Dialog zur Materialentnahme und Materialrückgabe einer Fertigungsauftragsposition.
	/// </summary>
	public class MaterialEntnahmeDialog : FenvitoBaseDialog
	{
		#region Felder

		private readonly FenvitoEinrichtung aktEinrichtung;
		private readonly Fertigungsauftrag aktAuftrag;
		private readonly FertigungsauftragPosition aktFertigunsauftragPosition;
		private readonly Materialentnahmeschein aktMaterialSchein;
		private readonly MatZuordnungBase aktMaterial;
		private readonly Entnahmevorschlag aktVorschlag;
		/// <summary>
		/// Result built by GenerateEntnahme, GenerateTMPEntnahme or GenerateRückgabe when the
		/// dialog closes; it stays null if closing built nothing, and it is what EntnahmeZuordnung
		/// returns.
		/// </summary>
		private EntnahmeEinlagerungZuo aktEntnahme;
		/// <summary>
		/// Earlier bookings of this order and material, loaded by the constructors and shown row by
		/// row by FillListView.
		/// </summary>
		private ArrayList entnommenesMaterial;
		/// <summary>
		/// Individual objects (Reststück or LagerEinzelobjekt) the user has checked; kept up to
		/// date by ucReststückAnzeige_ItemChecked and rebuilt from the checked rows by
		/// GenerateTMPEntnahme. OnClosing turns the result into Cancel when this list is empty for
		/// articles with NummernverwaltungInLager.
		/// </summary>
		private ArrayList entnahmeEinzelobjekte = new ArrayList();
		/// <summary>
		/// Sum of the matching proposal quantities, set only by the entnahme constructor.
		/// </summary>
		private WertEinheit mengeVorschlag;
		/// <summary>
		/// Expand state saved when maximizing, so that MaterialEntnahmeDialog_SizeChanged can
		/// restore it when the window returns to Normal.
		/// </summary>
		private bool expandModeBefore_Maximizing = false;
		/// <summary>
		/// Starts as Minimized, so the first hit on the maximize area in WndProc passes its state
		/// check even when WindowState is not Normal.
		/// </summary>
		private FormWindowState lastWindowState = FormWindowState.Minimized;
		/// <summary>
		/// Heights for the expanded and collapsed layout used by ExpandDialog;
		/// InitReststückAnzeigeControl raises them to 606 and 461 when the object panel is shown.
		/// In both pairs the expanded height is 145 pixels larger, which leaves room for
		/// gbPositionen.
		/// </summary>
		private int maxHeight = 366;
		private int minHeight = 221;
		/// <summary>
		/// True only in the return constructor; it keeps ucReststückAnzeige_ItemChecked from
		/// restoring the open quantity when the last object is unchecked.
		/// </summary>
		private bool rückgabeDlg = false;
		/// <summary>
		/// Button panel of the automatic mode; it is null unless the automatic constructor ran, so
		/// every use checks for null.
		/// </summary>
		private MaterialEntnahmeDialogButtonPanel MEDBP;
		/// <summary>
		/// Menge der ausgewählten Reststücke.
		/// </summary>
		private WertEinheit entnahmeRs;
		private Artikel artikel;
		/// <summary>
		/// isLoading silences the change, validation, check and window-message handlers while code
		/// fills the controls. isExpanding and isDialogSizing block reentry from layout changes.
		/// entnahme is true only in the entnahme constructors and selects the entnahme or return
		/// path in OnClosing and InitReststückAnzeigeControl.
		/// </summary>
		private bool bDirektArtikel, bBestandsführung, isLoading = false,
			isExpanding = false, isDialogSizing = false, entnahme;

		#endregion

		#region Komponenten

		private System.Windows.Forms.GroupBox groupBox1;
		private EinheitenControl ecEntnommenMenge;
		private FenvitoLabel fenvitoLabel3;
		private FenvitoComboBox cbLagerplatz;
		private FenvitoLabel fenvitoLabel2;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoLabel label2;
		private LagerPicker lpLager;
		private FenvitoLabel lbEntnahmemenge;
		private EinheitenControl ecEntnahmeMenge;
		private System.Windows.Forms.GroupBox gbPositionen;
		private FenvitoListView lvPositionen;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chEntnommen;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chSeriennr;
		private System.Windows.Forms.ColumnHeader chChargennr;
		private System.Windows.Forms.ColumnHeader chReststücknr;
		private EinheitenControl ecVerfügbareMenge;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.GroupBox gbLeo;
		private ArtikelModul.Reststückverwaltung.ReststückAnzeigeControl ucReststückAnzeige;
		/// <summary>
		/// Eine Variable, in die der abzubuchende Button_Text kommt
		/// </summary>
		private string Button_Text = "";
		private FenvitoTextBox tbArtikelnummer;
		private FenvitoLabel laArtikelnummer;
		private FenvitoButton buExpand;
		private FenvitoButton buOK;
		private FenvitoButton buAbbruch;
		private IContainer components;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Konstruktor für die Materialrückgabe
		/// </summary>
		/// <param name="fap">Die FertigungsauftragsPosition, auf das man sich bezieht</param>
		/// <param name="ev">Der Entnahmevorschlag bzw. <code>null</code>, 
		/// wenn kein Entnahmevorschlag existiert</param>
		public MaterialEntnahmeDialog(FertigungsauftragPosition fap, Entnahmevorschlag ev)
		{
			//
			// Für die Unterstützung des Windows Form-Designers erforderlich
			//
			InitializeComponent();

			// Without a current user the constructor stops right after InitializeComponent, so no
			// data is loaded and the fields stay unset.
			if (User.Current == null)
				return;
			#region Fehlerbehandlung.
			if (fap == null)
				throw new ArgumentNullException(
					"Fertigungsauftragsposition ist beim Aufrufen " +
					"des Materialentnahmedialoges null!!!");
			#endregion Fehlerbehandlung.
			// Set before any control is filled, so that ecEntnahmeMenge_ContentChanged,
			// OnEntnahmemenge_Validating, the ItemChecked handler and WndProc ignore the setup; it
			// is cleared at the end of the constructor.
			this.isLoading = true;
			HandBuchTyp = HandBuchTyp.PPS;
			this.aktFertigunsauftragPosition = fap;
			this.aktAuftrag = fap.FEAuftrag;
			// artikel must be set before the first GetMatPos call, which matches positions by
			// this.artikel.VariantenID.
			this.artikel = fap.WaWiArtikel;
			this.aktVorschlag = ev;
			this.aktEinrichtung = FenvitoEinrichtung.GetEinrichtung();
			// Needs aktAuftrag, which is set above; if the order has no Materialentnahmeschein
			// yet, a new one is created and saved.
			this.aktMaterialSchein = this.CheckMaterialschein();

			#region Überprüfung auf Kundenbeistellung
			// A customer-supplied position in a stock order is refused: the message is shown and
			// the dialog is closed before anything else is loaded.
			if (this.aktFertigunsauftragPosition.IsKundenbeistellung
				&& this.aktAuftrag.Art == FertigungsauftragArt.Lagerauftrag)
			{
				MessageBox.Show(Sprachtools.Translate(
					"Kundenbeistellungen können nur innerhalb von Kundenaufträgen verwendet werden."),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Return stops the constructor after Close.
				this.Close();
				return;
			}
			#endregion
			#region Vorschlag ermitteln
			// When no proposal is passed in, the first stored one for the material assignment is
			// used. If there is none, AutoDispo.Disponieren runs and the proposals are loaded
			// again; a failed disposition aborts construction with an exception.
			if (this.aktVorschlag == null)
			{
				EntnahmevorschlagCollection evc = EntnahmevorschlagCollection.Load(GetMatPos());
				if (evc.Count > 0)
				{
					this.aktVorschlag = evc[0];
				}
				else
				{
					if (!AutoDispo.Disponieren(this.aktAuftrag, this.aktFertigunsauftragPosition, this, false))
						throw new Exception(Sprachtools.Translate(
							"Es existiert kein gültiger Entnahmevorschlag!"));
					evc = EntnahmevorschlagCollection.Load(GetMatPos());
					this.aktVorschlag = evc[0];
				}
			}
			#endregion

			this.entnommenesMaterial = EntnahmeEinlagerungZuo.GetEntnommenesMaterial(
				this.aktAuftrag, this.GetMatPos());

			// Must follow the loading of entnommenesMaterial, since FillListView throws when that
			// list is null.
			this.FillListView();

			// Dialog init.
			this.Text = "Materialrückgabe";
			// Marks the dialog as a return dialog; the entnahme flag stays false, so OnClosing
			// takes the return path and checks the quantity against what was taken.
			this.rückgabeDlg = true;
			this.lbEntnahmemenge.Text = "Rückgabemenge";
			this.gbLeo.Text = "Rückgabe von Einzelobjekten";
			this.lpLager.Artikel = this.artikel;
			this.tbArtikelnummer.Text = GetMatPos().IsDirektArtikel
				? "" : this.aktFertigunsauftragPosition.WaWiArtikel.Artikelnummer;
			this.tbBezeichnung.Text = GetMatPos().Bezeichnung;
			// For a return, the taken quantity is the position's IstMenge, and it also becomes the
			// upper limit of ecEntnahmeMenge below.
			this.ecEntnommenMenge.WertEinheit = this.FertigungsauftragPosition.IstMenge;
			this.ecEntnommenMenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			// bDirektArtikel is true when the article ID is 1; together with bBestandsführung it
			// decides in SetLager whether store and stock are shown or the pickers are locked.
			this.bDirektArtikel = (this.FertigungsauftragPosition.WaWiArtikel.ID == 1) ? true : false;
			this.bBestandsführung = this.FertigungsauftragPosition.WaWiArtikel.BasisArtikel.Bestandführung;
			this.SetLager();
			
			// The running sum of selected Reststück quantities starts at zero, in the position's
			// Soll unit for bDirektArtikel and in the PPS unit otherwise.
			WertEinheit vEntnahmeRs = this.bDirektArtikel ? 
				new WertEinheit(0, this.FertigungsauftragPosition.SollMenge.AktEinheit) :
				new WertEinheit(0, this.artikel.BasisArtikel.PPSEinheit);

			this.entnahmeRs = vEntnahmeRs;
			
			this.ecEntnahmeMenge.WertEinheit = vEntnahmeRs;
			this.ecEntnahmeMenge.MinValue = 0;
			// Example: with 10 taken, the return field accepts values from 0 to 10.
			this.ecEntnahmeMenge.MaxValue = this.ecEntnommenMenge.Wert;
			// The object panel is shown when the position holds Reststücke or LagerEinzelObjekte;
			// the second argument is true only when LagerEinzelObjekte exist.
			if (this.aktFertigunsauftragPosition.Reststücke.Count != 0
				|| this.aktFertigunsauftragPosition.LagerEinzelObjekte.Count != 0)
			{
				this.InitReststückAnzeigeControl(true, this.aktFertigunsauftragPosition.LagerEinzelObjekte.Count == 0 ? false : true);
			}
			else
			{
				this.InitReststückAnzeigeControl(false, this.aktFertigunsauftragPosition.LagerEinzelObjekte.Count == 0 ? false : true);
			}
			// When batch numbers are tracked through store and sale but serial numbers are not,
			// the label presents the value as a maximum.
			if (this.artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf &&
				this.artikel.BasisArtikel.SerienNrVerw != SerienNrVerw.LagerPlusVerkauf)
			{
				this.lbEntnahmemenge.Text = Sprachtools.Translate("max. Rückgabemenge");
			}
			// Runs after InitReststückAnzeigeControl, so any heights it raised are already in
			// place when the dialog collapses.
			this.ExpandDialog(false);
			this.ecEntnahmeMenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;

			this.isLoading = false;
		}

		/// <summary>
		/// Konstruktor für die Materialentnahme, wenn die Materialzuordnung bekannt ist.
		/// </summary>
		/// <param name="auftrag"></param>
		/// <param name="fap"></param>
		/// <param name="matPos"></param>
		/// <param name="vorschlag"></param>
		public MaterialEntnahmeDialog(Fertigungsauftrag auftrag, FertigungsauftragPosition fap,
			MatZuordnungBase matPos, Entnahmevorschlag vorschlag)
		{
			//
			// Für die Unterstützung des Windows Form-Designers erforderlich
			//
			InitializeComponent();

			if (User.Current == null)
				return;
			#region Fehlerbehandlung.
			if (auftrag == null || matPos == null)
				throw new ArgumentNullException(
					"Fertigungsauftrag oder Materialposition ist beim Aufruf " +
					"des Materialentnahmedialoges null!!!");
			// The assignment inside the test stores fap in the field and rejects null in one step.
			if ((this.aktFertigunsauftragPosition = fap) == null)
				throw new ArgumentNullException(
					"Fertigungsauftragsposition ist beim Aufrufen des " +
					"Materialentnahmedialoges null!!!");
			#endregion Fehlerbehandlung.
			this.Text = Sprachtools.Translate("Materialentnahme");
			this.isLoading = true;
			this.entnahme = true;
			HandBuchTyp = HandBuchTyp.PPS;
			this.aktAuftrag = auftrag;
			this.aktMaterial = matPos;
			// For a MaterialPosition the article is taken directly; any other MatZuordnungBase is
			// cast to BaugruppenPosition and uses the default variant of its technology's base
			// article.
			if (this.aktMaterial is MaterialPosition)
				this.artikel = ((MaterialPosition)this.aktMaterial).Artikel;
			else
				this.artikel = ((BaugruppenPosition)this.aktMaterial).Technologie.BasisArtikel.DefaultVariante;

			#region Überprüfung auf Kundenbeistellung
			if (this.aktFertigunsauftragPosition.IsKundenbeistellung
				&& auftrag.Art == FertigungsauftragArt.Lagerauftrag)
			{
				MessageBox.Show(Sprachtools.Translate(
					"Kundenbeistellungen können nur innerhalb von Kundenaufträgen verwendet werden."),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.Close();
				return;
			}
			#endregion

			// Here bDirektArtikel is decided by the base article ID; Init overwrites it from the
			// MaterialPosition where there is one.
			this.bDirektArtikel = (artikel.BasisArtikel.ID == 1) ? true : false;
			WertEinheit vEntnahmeRs = this.bDirektArtikel ?
				new WertEinheit(0, this.FertigungsauftragPosition.SollMenge.AktEinheit) :
				new WertEinheit(0, this.artikel.BasisArtikel.PPSEinheit);

			this.entnahmeRs = vEntnahmeRs;
			this.aktVorschlag = vorschlag;
			this.aktEinrichtung = FenvitoEinrichtung.GetEinrichtung();
			// Starts at zero in the position's Soll unit and collects the matching proposal
			// quantities below.
			this.mengeVorschlag = new WertEinheit(0,
				fap.SollMenge.AktEinheit);
			this.aktMaterialSchein = this.CheckMaterialschein();

			// Every proposal for this material assignment is summed, and the first match becomes
			// aktVorschlag unless a proposal was passed in. Example: matching proposals of 4 and 6
			// give mengeVorschlag 10.
			EntnahmevorschlagCollection k = EntnahmevorschlagCollection.Load(this.aktMaterial);
			foreach (Entnahmevorschlag ent in k)
			{
				if (ent.MatPosID == matPos.MatZuOrdnungID)
				{
					if (aktVorschlag == null)
						aktVorschlag = ent;
					this.mengeVorschlag += ent.Menge;
				}
			}
			// When the proposals cover exactly the Soll quantity, the amount is scaled by the
			// parent position's overrun. Example: parent Soll 10, Ist 9, Mehrarbeit 2 and
			// Ausschuss 1 give a factor of 1.2, so 10 becomes 12; a factor of 1 or less leaves it
			// unchanged.
			if (this.mengeVorschlag == fap.SollMenge)
			{
				FertigungsauftragPosition ober = fap.OberPosition;
				if (ober.SollMenge.Wert > 0)
				{
					WertEinheit f = (ober.IstMenge + ober.Mehrarbeit + ober.Ausschuss) / ober.SollMenge;
					if (f.Wert > 1)
						this.mengeVorschlag *= f.Wert;
				}
			}
			// With no proposal found, the disposition runs and the proposals are collected again
			// in the same way; a failed disposition throws.
			if (this.aktVorschlag == null)
			{
				if (!AutoDispo.Disponieren(auftrag, fap, this, false))
					throw new Exception(Sprachtools.Translate(
						"Es existiert kein gültiger Entnahmevorschlag!"));
				k = EntnahmevorschlagCollection.Load(this.aktMaterial);
				foreach (Entnahmevorschlag ent in k)
				{
					if (ent.MatPosID == matPos.MatZuOrdnungID)
					{
						if (aktVorschlag == null)
							aktVorschlag = ent;
						this.mengeVorschlag += ent.Menge;
					}
				}
			}
			this.entnommenesMaterial = EntnahmeEinlagerungZuo.GetEntnommenesMaterial(
				this.aktAuftrag, this.aktMaterial);
			// Must be set before Init, which shows this value in ecEntnommenMenge.
			this.aktVorschlag.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(
				this.aktAuftrag, this.aktMaterial);
			this.Init();
			// Here the object panel depends on the article: it is shown when the article has
			// Reststücke or keeps numbers in store, and keeping numbers also locks the quantity
			// field.
			if (this.artikel.Reststücke.Count != 0
				|| this.artikel.NummernverwaltungInLager)
			{
				this.InitReststückAnzeigeControl(true, this.artikel.NummernverwaltungInLager);
			}
			else
			{
				this.InitReststückAnzeigeControl(false, this.artikel.NummernverwaltungInLager);
			}
			if (this.artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf &&
				this.artikel.BasisArtikel.SerienNrVerw != SerienNrVerw.LagerPlusVerkauf)
			{
				this.lbEntnahmemenge.Text = Sprachtools.Translate("max. Entnahmemenge");
			}
			this.ExpandDialog(false);
			this.isLoading = false;
		}

		/// <summary>
		/// Konstruktor für den Automatikmodus, der zusätzlich die Schaltflächenleiste aufbaut
		/// und bereits gewählte Einzelobjekte vorbelegt.
		/// </summary>
		/// <param name="auftrag"></param>
		/// <param name="fap"></param>
		/// <param name="matPos"></param>
		/// <param name="vorschlag"></param>
		/// <param name="AGFertig">Sind bereits alle Abfragen gemacht worden?</param>
		/// <param name="gesamtindex"></param>
		/// <param name="matindex"></param>
		/// <param name="eezuo"></param>
		/// <param name="zuos"></param>
		/// <param name="maxi">Soll der Dialog maximiert angezeigt werden?</param>
		/// <param name="expand">Soll der Dialog erweitert angezeigt werden?</param>
		public MaterialEntnahmeDialog(Fertigungsauftrag auftrag, FertigungsauftragPosition fap,
			MatZuordnungBase matPos, Entnahmevorschlag vorschlag, bool AGFertig, int gesamtindex, int matindex,
			EntnahmeEinlagerungZuo eezuo, ArrayList zuos, bool maxi, bool expand) :
			this(auftrag, fap, matPos, vorschlag)
		{
			// Builds the button panel after the chained constructor has loaded all data; the
			// current Button_Text goes into it.
			this.InitMEDBP(gesamtindex, matindex);
			// From here on, OnClosing builds a temporary entnahme for any result except Abort, and
			// the maximize and restore handlers adjust MEDBP instead of the dialog's own expand
			// button.
			this.isAutoFinishing = true;
			if(eezuo != null)
			{
				// Rows that match objects of an earlier temporary entnahme are checked again with
				// isLoading set. The ItemChecked handler, if raised, then only updates Button_Text
				// and neither adds the objects to entnahmeEinzelobjekte nor changes the quantity;
				// GenerateTMPEntnahme collects them from the checked rows at closing.
				this.isLoading = true;
				foreach (LagerEinzelobjekt item in eezuo.EntnahmeEinzelobjekte)
				{
					foreach (ListViewItem subitem in this.ucReststückAnzeige.LVReststücke.Items)
					{
						if (((LagerEinzelobjekt)subitem.Tag).ID == item.ID)
						{
							subitem.Checked = true;
						}
					}
				}
				this.isLoading = false;
			}
			// Replaces the collapsed start state left by the chained constructor.
			this.ExpandDialog(expand);

			if(maxi)
			{
				// isCorCalling lets WndProc handle the resulting messages while the dialog is not
				// yet visible.
				this.isCorCalling = true;
				this.WindowState = FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// Maps the cancel, OK and expand buttons to ButtonZuordnung entries for
		/// MaterialEntnahmeDialogButtonPanel. Cancel and OK are flagged OnlyUnAble, while the
		/// expand entry gets a new Button named buExpand as its ControlButton. The panel receives
		/// this dialog and the two indices passed to the automatic constructor.
		/// </summary>
		private void InitMEDBP(int gesamtindex, int matindex)
		{
			ArrayList buttons = new ArrayList();
			ButtonZuordnung b = new ButtonZuordnung();
			b.ParentButton = this.buAbbruch;
			b.OnlyUnAble = true;
			buttons.Add(b);
			ButtonZuordnung weiter = new ButtonZuordnung();
			weiter.ParentButton = this.buOK;
			weiter.OnlyUnAble = true;
			buttons.Add(weiter);
			ButtonZuordnung expand = new ButtonZuordnung();
			expand.ParentButton = this.buExpand;
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Name = "buExpand";
			expand.ControlButton = button;
			buttons.Add(expand);
			this.MEDBP = new MaterialEntnahmeDialogButtonPanel(buttons, this,
				gesamtindex, matindex, this.Button_Text);
		}

		#endregion

		/// <summary>
		/// Fills the entnahme controls from aktMaterial and aktVorschlag; it needs artikel and
		/// aktEinrichtung set and throws ArgumentNullException without a proposal. It ends with
		/// SetLager and FillListView, which read the flags and lists set before them.
		/// </summary>
		private void Init()
		{
			if (this.aktVorschlag == null)
				throw new ArgumentNullException();
			if (this.aktMaterial is MaterialPosition)
			{
				MaterialPosition mp = (MaterialPosition)this.aktMaterial;
				// bBestandsführung is read only for articles that are not bDirektArtikel;
				// otherwise it keeps its default of false, so SetLager locks the store pickers.
				if (!(this.bDirektArtikel = mp.IsDirektArtikel))
					this.bBestandsführung = mp.Artikel.BasisArtikel.Bestandführung;
				this.tbBezeichnung.Text = mp.PrintBezeichnung;
				this.tbArtikelnummer.Text = mp.IsDirektArtikel ? ""
					: this.aktFertigunsauftragPosition.WaWiArtikel.Artikelnummer;
			}
			else
			{
				this.bDirektArtikel = false;
				BaugruppenPosition m = aktMaterial as BaugruppenPosition;
				if (m != null)
				{
					this.artikel = m.Technologie.BasisArtikel.DefaultVariante;
					this.bBestandsführung = m.Technologie.BasisArtikel.Bestandführung;
				}
				this.tbBezeichnung.Text = this.aktMaterial.Bezeichnung;
				// When no assignment matches the article, the article number comes from the
				// position's article, except that a VariantenID of 1 shows an empty number.
				if (this.aktFertigunsauftragPosition.WaWiArtikel != null &&
					this.GetMatPos() == null)
				{
					if (aktFertigunsauftragPosition.WaWiArtikel.VariantenID == 1)
						this.tbArtikelnummer.Text = "";
					else
						this.tbArtikelnummer.Text =
							aktFertigunsauftragPosition.WaWiArtikel.Artikelnummer;
				}
				else
					this.tbArtikelnummer.Text = GetMatPos().IsDirektArtikel ? ""
						: this.aktFertigunsauftragPosition.WaWiArtikel.Artikelnummer;
			}
			this.lpLager.Artikel = this.artikel;
			// Missing quantities on the proposal are replaced by zero in the position's Soll unit,
			// so later arithmetic and display always have a value.
			if (this.aktVorschlag.BereitsEntnommeneMenge == null)
				this.aktVorschlag.BereitsEntnommeneMenge = new WertEinheit(
                    new decimal(0.0),
                    this.aktFertigunsauftragPosition.SollMenge.AktEinheit);
			if (this.aktVorschlag.ZuEntnehmendeMenge == null)
				this.aktVorschlag.ZuEntnehmendeMenge = new WertEinheit(
                    new decimal(0.0),
                    this.aktFertigunsauftragPosition.SollMenge.AktEinheit);
			// The default entnahme quantity is the amount still open, clamped at zero. Example:
			// Soll 10 and Ist 12 give -2, which is shown as 0.
			WertEinheit neu = this.FertigungsauftragPosition.SollMenge -
				this.FertigungsauftragPosition.IstMenge;
			if (neu.Wert < new decimal(0.0))
				neu.Wert = new decimal(0.0);

			this.ecEntnommenMenge.WertEinheit = this.aktVorschlag.BereitsEntnommeneMenge;
			this.ecEntnommenMenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;

			this.ecEntnahmeMenge.MinValue = 0;
			this.ecEntnahmeMenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ecEntnahmeMenge.WertEinheit = neu;

			this.SetLager();
			this.FillListView();
		}

		/// <summary>
		/// Appends one row per earlier booking to lvPositionen without clearing it first; each
		/// row's Tag keeps its EntnahmeEinlagerungZuo.
		/// </summary>
		private void FillListView()
		{
			#region Fehlerbehandlung
			if (this.entnommenesMaterial == null)
				throw new ArgumentNullException();
			#endregion
			foreach (EntnahmeEinlagerungZuo eez in this.entnommenesMaterial)
			{
				ListViewItem lvi = new ListViewItem(
					new string[this.lvPositionen.Columns.Count]);
				// Image 0 of imageList1 marks a completed booking; -1 shows no image.
				if (eez.WurdeDurchgeführt)
					lvi.ImageIndex = 0;
				else
					lvi.ImageIndex = -1;
				// Quantities use the PPS decimal places, so with 3 places the format string is n3;
				// a missing quantity shows as 0.
				lvi.SubItems[this.chMenge.Index].Text = eez.Menge != null ?
					eez.Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().
						MengenAngabenNKS_PPS) : "0";
                lvi.SubItems[this.chLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
                lvi.SubItems[this.chDatum.Index].Text = eez.Eintrag != null ? 
					eez.Eintrag.Date.ToShortDateString() + " " + eez.Eintrag.Date.ToShortTimeString() : "";
				lvi.SubItems[this.chSeriennr.Index].Text = eez.Serial;
				lvi.SubItems[this.chChargennr.Index].Text = eez.Charge;
				lvi.SubItems[this.chReststücknr.Index].Text = eez.Reststücknummer;
				lvi.Tag = eez;
				this.lvPositionen.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Switches between the collapsed and the expanded layout. isExpanding is held during the
		/// change so that MaterialEntnahmeDialog_SizeChanged and WndProc skip the resize it causes.
		/// </summary>
		private void ExpandDialog(bool bExpand)
		{
			this.isExpanding = true;
			if (bExpand)
			{
				// The positions list is pinned 2 pixels above the bottom edge of the client area.
				this.gbPositionen.Location = new Point(
					2, this.ClientSize.Height - this.gbPositionen.Height - 2);
				this.gbPositionen.Visible = true;
				base.Height = this.maxHeight;
				this.buExpand.Text = Sprachtools.Translate("verringern");
				this.buExpand.ImageIndex = 2;
				// Tag 0 or 1 and image 1 or 2 record the state: OnExpand reads the Tag and WndProc
				// reads the image index, so both must change together.
				this.buExpand.Tag = 1;
			}
			else
			{
				this.gbPositionen.Visible = false;
				base.Height = this.minHeight;
				this.buExpand.Text = Sprachtools.Translate("erweitern");
				this.buExpand.ImageIndex = 1;
				this.buExpand.Tag = 0;
			}
			this.isExpanding = false;
			MSShow = bExpand;
		}

		/// <summary>
		/// Überprüft die Existenz eines Materialscheines
		/// </summary>
		/// <returns>der durchgeführte Materialschein</returns>
		private Materialentnahmeschein CheckMaterialschein()
		{
			if (this.aktAuftrag.MaterialEntnahmeSchein == null)
			{
				Materialentnahmeschein neu = new Materialentnahmeschein();
				neu.Fertigungsauftrag = this.aktAuftrag;
				neu.Save();
				return neu;
			}
			else
				return this.aktAuftrag.MaterialEntnahmeSchein;
		}

		/// <summary>
		/// Shows or hides the object panel gbLeo and prepares ucReststückAnzeige for entnahme with
		/// InitFürME or for return with InitFürMR.
		/// </summary>
		private void InitReststückAnzeigeControl(bool show, bool nummernpflicht)
		{
			// Without a Reststückverwaltung license, the panel is shown only when numbers are
			// mandatory.
			if (Lizenzen.GetLicenseCount(LizenzTyp.Reststückverwaltung) == 0)
			{
				show &= nummernpflicht;
			}
			MatZuordnungBase mzb = this.GetMatPos();
			bool fertigungsAbschluss = false;
			if (mzb == null)
				fertigungsAbschluss = true;//Der FertigungsAbschluss sendet hierher bei nur 
			//einmal Entnahmeabgeschlossen diesen Dialog auf. Diese Entnahme ist aber noch 
			//nicht abgeschlossen, denn sie existiert in PPS noch nicht.

			if (show)
			{
				this.gbLeo.Visible = true;
				if (this.entnahme)
				{
					// The quantity per unit comes from the material assignment, or from the
					// technology position when no assignment matches.
					if(!fertigungsAbschluss)
						this.ucReststückAnzeige.InitFürME(this.artikel, mzb.MengeVar);
					else
						this.ucReststückAnzeige.InitFürME(this.artikel,
							new WertEinheit(this.aktFertigunsauftragPosition.TechPosition.MengeVar, 
							this.aktFertigunsauftragPosition.SollMenge.AktEinheit));
				}
				else
				{
					this.ucReststückAnzeige.InitFürMR(
						this.aktFertigunsauftragPosition.Reststücke,
						this.aktFertigunsauftragPosition.LagerEinzelObjekte,
						this.aktFertigunsauftragPosition.WaWiArtikel);
				}
				// The larger heights make room for the panel; entnahmeRs restarts at zero in the
				// PPS unit before it is passed to the control.
				this.maxHeight = 606;
				this.minHeight = 461;

				this.entnahmeRs = new WertEinheit(0, artikel.BasisArtikel.PPSEinheit);
				this.ucReststückAnzeige.SetEntnahmeMenge(this.entnahmeRs, this.ecEntnahmeMenge.WertEinheit);
			}
			else
			{
				this.gbLeo.Visible = false;
				// With the panel hidden, the buttons and the positions list move up into its
				// place, inside SuspendLayout and ResumeLayout.
				this.SuspendLayout();
				this.buExpand.Location = new Point(360, 164);
				this.buOK.Location = new Point(451, 164);
				this.buAbbruch.Location = new Point(541, 164);
				this.gbPositionen.Location = new Point(2, 193);
				this.ResumeLayout();
			}
			// When numbers are kept in store, the quantity can't be typed and is built only from
			// the checked objects.
			if (this.artikel.NummernverwaltungInLager)
			{
				this.ecEntnahmeMenge.Protected = true;
			}
		}

		/// <summary>
		/// Ermittelt die Materialzuordnung der Technologieposition zum aktuellen Artikel.
		/// </summary>
		private MatZuordnungBase GetMatPos()
		{
			// MaterialPosition entries are searched before BaugruppenPosition entries, so a
			// variant present in both resolves to the material; null means no match.
			foreach(MaterialPosition m in this.aktFertigunsauftragPosition.TechPosition.MaterialCollection)
			{
				if (m.VariantenID == this.artikel.VariantenID)
					return m;
			}
			foreach (BaugruppenPosition m in this.aktFertigunsauftragPosition.TechPosition.BaugruppenCollection)
			{
				if (m.VariantenID == this.artikel.VariantenID)
					return m;
			}
			return null;
		}

		/// <summary>
		/// Sets the store picker and the available stock from the proposal's storage place, but
		/// only for stock-managed articles that are not bDirektArtikel. All other articles get an
		/// empty stock field and locked pickers.
		/// </summary>
		private void SetLager()
		{
			if (!this.bDirektArtikel && this.bBestandsführung)
			{
				LagerPlatz lp = LagerManager.GetLagerPlatz(
					User.Current, this.aktVorschlag.LagerPlatzID);
				// If the proposal's place is a Kundenbeistelllager while the position is not a
				// customer supply, or the other way round, the place is taken from the position's
				// material assignment instead.
				if (lp != null && lp.LagerBereich != null && (lp.LagerBereich.LagerTyp ==
					LagerTyp.Kundenbeistelllager) != this.FertigungsauftragPosition.IsKundenbeistellung)
				{
                    MatZuordnungBase mzb = FertigungsauftragUtils.GetMatZuordnungsBase(this.FertigungsauftragPosition);
                    lp = LagerManager.GetLagerPlatz(User.Current, mzb.LagerplatzIDVerifizieren());
				}
				if (lp != null && artikel != null)
				{
					if (lp.LagerBereich != null)
					{
						// A customer-supply store limits the picker to that store type.
						if (lp.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager)
						{
							this.lpLager.ZulässigeLagerTypen.Clear();
							this.lpLager.ZulässigeLagerTypen.Add(LagerTyp.Kundenbeistelllager);
						}
						this.lpLager.LagerBereich = lp.LagerBereich;
						LagerVariante lv = new LagerVariante(artikel, lp);
						// Stock is held in the sales unit and is converted into the PPS unit for
						// display.
						this.ecVerfügbareMenge.WertEinheit =
							new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(
							lv.Bestand), artikel.BasisArtikel.PPSEinheit);
					}
					else
					{
						//Ohne Lagerbereich wird das Standardlager verwendet.
						this.lpLager.Lagerplatz =
							LagerEinrichtung.GetEinrichtung().Standardlager;
						this.ecVerfügbareMenge.WertEinheit = new WertEinheit(0,
							this.artikel.BasisArtikel.PPSEinheit);
					}
					this.ecVerfügbareMenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
				}
			}
			else
			{
				this.ecVerfügbareMenge.ResetText();
				this.lpLager.Protected = true;
				this.cbLagerplatz.Protected = true;
			}
		}

		#region Properties

		/// <summary>
		/// Null until closing has built an entnahme or a return.
		/// </summary>
		public EntnahmeEinlagerungZuo EntnahmeZuordnung
		{
			get
			{
				return this.aktEntnahme;
			}
		}

		public Materialentnahmeschein MaterialEntnahmeSchein
		{
			get
			{
				return this.aktMaterialSchein;
			}
		}

		public FertigungsauftragPosition FertigungsauftragPosition
		{
			get
			{
				return this.aktFertigunsauftragPosition;
			}
		}

		#endregion

		/// <summary>
		/// Builds aktEntnahme from the entered quantity and the chosen store; with a quantity of
		/// zero it builds nothing unless the article has Reststückverwaltung. The entered quantity
		/// is first written back into the proposal, and when a store is picked, its default place
		/// replaces the proposal's place.
		/// </summary>
		private void GenerateEntnahme()
		{
			if (this.ecEntnahmeMenge.Wert != new decimal(0)
				|| this.artikel.Reststückverwaltung)
			{
				if (this.ecEntnahmeMenge.WertEinheit != null)
				{
					this.aktVorschlag.ZuEntnehmendeMenge = this.ecEntnahmeMenge.WertEinheit;
				}
				else
				{
					// A null quantity is replaced by zero in the proposal's unit, so the new
					// entnahme has a value.
					this.ecEntnahmeMenge.WertEinheit = new WertEinheit(0,
						this.aktVorschlag.ZuEntnehmendeMenge.AktEinheit);
				}
				if (this.lpLager.LagerBereich != null)
				{
					this.aktVorschlag.LagerPlatzID =
						this.lpLager.LagerBereich.DefaultLagerPlatz.ID;
				}
				if (this.aktFertigunsauftragPosition != null)
				{
					this.aktEntnahme = new EntnahmeEinlagerungZuo(this.aktFertigunsauftragPosition,
						this.aktAuftrag.ID, this.aktVorschlag.LagerPlatzID,
						this.ecEntnahmeMenge.WertEinheit);
					this.aktEntnahme.Materialschein = this.aktMaterialSchein;
					this.aktEntnahme.Bezeichnung = this.aktFertigunsauftragPosition.Bezeichnung;
					this.aktEntnahme.Positionsnummer = this.aktFertigunsauftragPosition.PositionsNummer;
					this.aktEntnahme.Auftragsposition = this.aktFertigunsauftragPosition;
					this.aktEntnahme.EntnahmeVorschlagID = this.aktVorschlag.ID;
					// Marked as an entnahme only for a positive quantity; a quantity of zero,
					// possible with Reststückverwaltung, gives false.
					this.aktEntnahme.IstEntnahme = this.aktVorschlag.ZuEntnehmendeMenge.Wert > 0 ? true : false;
					this.aktEntnahme.EntnahmeEinzelobjekte = this.entnahmeEinzelobjekte;
				}
			}
		}

		/// <summary>
		/// Erzeugt die Entnahme und sammelt die markierten Einzelobjekte in einer temporären Liste.
		/// </summary>
		private void GenerateTMPEntnahme()
		{
			// GenerateEntnahme runs first; afterwards the object list is cleared and refilled from
			// the rows checked at this moment, which includes rows checked again under isLoading.
			this.GenerateEntnahme();

			this.entnahmeEinzelobjekte.Clear();

			foreach (ListViewItem lvi in this.ucReststückAnzeige.LVReststücke.Items)
			{
				if (lvi.Checked)
					entnahmeEinzelobjekte.Add((LagerEinzelobjekt)lvi.Tag);
			}
		}

		/// <summary>
		/// Method for generating Rückgabe-Information.
		/// </summary>
		private void GenerateRückgabe()
		{
			// The proposal's place is the default; when a store is picked, its default place
			// replaces it.
			int iLagerPlatzID = this.aktVorschlag.LagerPlatzID;
			if (this.lpLager.LagerBereich != null)
			{
				iLagerPlatzID = this.lpLager.LagerBereich.DefaultLagerPlatz.ID;
			}
			MatZuordnungBase mzb = GetMatPos();
			this.aktEntnahme = new EntnahmeEinlagerungZuo
				(this.aktFertigunsauftragPosition, this.aktAuftrag.ID,
				iLagerPlatzID, this.ecEntnahmeMenge.WertEinheit);
			this.aktEntnahme.Materialschein = this.aktMaterialSchein;
			this.aktEntnahme.Bezeichnung = this.aktFertigunsauftragPosition.Bezeichnung;
			this.aktEntnahme.Positionsnummer = this.aktFertigunsauftragPosition.PositionsNummer;
			this.aktEntnahme.Auftragsposition = this.aktFertigunsauftragPosition;
			this.aktEntnahme.IstEntnahme = true;
			this.aktEntnahme.EntnahmeEinzelobjekte = this.entnahmeEinzelobjekte;
			// The booking refers to a new Entnahmevorschlag built from the article variant, the
			// place, the position, the quantity and the material assignment's ID.
			this.aktEntnahme.EntnahmeVorschlagID = new Entnahmevorschlag(
				this.artikel.VariantenID, iLagerPlatzID,
				this.aktFertigunsauftragPosition.ID, this.ecEntnahmeMenge.WertEinheit,
				mzb.MatZuOrdnungID).ID;
		}

		#region EventHandler, überschrieben

		/// <summary>
		/// A Tag of 0 (collapsed) expands the dialog; any other value collapses it.
		/// </summary>
		private void OnExpand(object sender, EventArgs e)
		{
			this.ExpandDialog((int)this.buExpand.Tag == 0 ? true : false);
		}

		/// <summary>
		/// In normal mode the result is checked first and may become Cancel before anything is
		/// built: for numbered articles without chosen objects, or for an OK with quantity 0 on
		/// articles without Reststückverwaltung. Only an OK that survives these checks builds an
		/// entnahme or a return.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!isAutoFinishing)
			{
				if (this.artikel.NummernverwaltungInLager &&
					this.entnahmeEinzelobjekte.Count == 0)
				{
					this.DialogResult = DialogResult.Cancel;
				}

				if (this.DialogResult == DialogResult.OK)
				{
					if (this.ecEntnahmeMenge.Wert == 0 &&
						!this.artikel.Reststückverwaltung)
					{
						this.DialogResult = DialogResult.Cancel;
					}
				}
				if (this.entnahme)
				{
					if (this.DialogResult == DialogResult.OK)
						GenerateEntnahme();
				}
				else
				{
					// A return may not exceed the taken quantity, with both sides converted into
					// the unit of the entered quantity. Example: 10 taken, 8 entered and
					// Reststücke worth 3 selected give 11 > 10, so the message appears and the
					// close is cancelled.
					if (this.DialogResult == DialogResult.OK && (this.ecEntnahmeMenge.Wert +
						this.entnahmeRs.GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert) > 
						this.ecEntnommenMenge.WertEinheit.
						GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert)
					{
						MessageBox.Show("Es kann nicht mehr zurückgegeben werden als entnommen wurde!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						e.Cancel = true;
						return;
					}
					if (this.DialogResult == DialogResult.OK)
						GenerateRückgabe();
				}
				
			}
			else
			{
				// In automatic mode, any result except Abort builds the temporary entnahme, and
				// the close always goes ahead.
				if (this.DialogResult != DialogResult.Abort)
					this.GenerateTMPEntnahme();
				e.Cancel = false;
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Recomputes the shown stock for the picked place whenever the picker's content changes
		/// and a store is set.
		/// </summary>
		private void OnLagerChanged(object sender, EventArgs e)
		{
			if (this.lpLager.LagerBereich != null && this.artikel != null)
			{
				LagerVariante lv = new LagerVariante(artikel, this.lpLager.Lagerplatz);
				LagerPlatz p = lv.LagerPlatz;
				WertEinheit m = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(
					lv.Bestand), artikel.BasisArtikel.PPSEinheit);

				this.ecVerfügbareMenge.WertEinheit = m;
			}
		}

		/// <summary>
		/// A negative quantity shows an error and disables OK, but validation is never cancelled,
		/// so focus can still leave the field. A valid value clears the error and enables OK again.
		/// </summary>
		private void OnEntnahmemenge_Validating(object sender, CancelEventArgs e)
		{
			if (this.isLoading)
				return;
			if (this.ecEntnahmeMenge.Wert < 0)
			{
				this.errorProvider1.SetError(this.ecEntnahmeMenge,
					"Es dürfen keine negativen Mengen eingetragen werden!");
				e.Cancel = false;
				this.buOK.Enabled = false;
				return;
			}
			this.errorProvider1.SetError(this.ecEntnahmeMenge, "");
			e.Cancel = false;
			this.buOK.Enabled = true;
		}

		/// <summary>
		/// Any edit re-enables OK; for stock-managed articles that are not bDirektArtikel, the new
		/// quantity is also passed to ucReststückAnzeige together with the current Reststück sum.
		/// </summary>
		private void ecEntnahmeMenge_ContentChanged(object sender, EventArgs e)
		{
			if (this.isLoading)
				return;
			this.buOK.Enabled = true;
			if (!this.bDirektArtikel && this.bBestandsführung)
			{
				this.ucReststückAnzeige.SetEntnahmeMenge(this.entnahmeRs, this.ecEntnahmeMenge.WertEinheit);
			}
		}

		/// <summary>
		/// After the picker loses focus, the chosen store must be one of the article's
		/// LagerVarianten; otherwise the user is told, the store is cleared and focus returns. The
		/// stock field then shows the stock of the picked place, or 0 when no place is set.
		/// </summary>
		private void lpLager_Validated(object sender, System.EventArgs e)
		{
			if (lpLager.LagerBereich != null)
			{
				bool akzeptiert = false;
				foreach (LagerVariante lv in artikel.LagerVarianten)
				{
					if (lv.LagerBereich.ID == lpLager.LagerBereich.ID)
						akzeptiert = true;
				}

				if (!akzeptiert)
				{
					MessageBox.Show("Dieses Lager führt den Artikel nicht!");
					lpLager.LagerBereich = null;
					lpLager.Focus();
				}
			}

			if (this.lpLager.Lagerplatz != null)
			{
				LagerVariante lv = new LagerVariante(artikel, lpLager.Lagerplatz);
				this.ecVerfügbareMenge.WertEinheit =
					new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(lv.Bestand),
					artikel.BasisArtikel.PPSEinheit);
			}
			else
			{
				this.ecVerfügbareMenge.WertEinheit =
					new WertEinheit(0.0M, artikel.BasisArtikel.PPSEinheit);
			}
		}

		#endregion

		#region Tastatur und Dialogschüßbehandlung
		/// <summary>
		/// The close key cancels and closes the dialog, and the Neu key toggles expand only when
		/// the button is visible and enabled. Both keys are consumed; every other key goes to the
		/// base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref  Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Close))
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Neu))
			{
				if (this.buExpand.Visible && this.buExpand.Enabled)
				{
					this.OnExpand(null, null);
				}
				return true;
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Prüft, ob sich der Mauszeiger über dem Maximieren-Symbol des nicht
		/// maximierten Dialoges befindet.
		/// </summary>
		/// <param name="x">Die Koordinate für x.</param>
		/// <param name="y">Die Koordinate für y.</param>
		/// <returns>Ob sich der Mauszeiger momentan über dem Maximize-Symbol des Dialoges
		/// befindet.</returns>
		private bool Check_If_Message_Source_Is_Maximize_Button(int x, int y)
		{
			// The hit area is a 14 by 11 pixel box measured from the window's top left corner: x
			// from Width - 38 to Width - 25 and y from 6 to 16. Example: with Width 640, screen x
			// from Left + 602 to Left + 615 counts. Only a window in Normal or Minimized state
			// reports a hit.
			int mouse_Dialog_Distance_For_X = x - this.Left;
			int mouse_Dialog_Distance_For_Y = y - this.Top;
			int Button_Posision_X_On_Dialog = this.Width - 38;
			int Button_Posision_Y_On_Dialog =  6;
			if (Button_Posision_X_On_Dialog <= mouse_Dialog_Distance_For_X && mouse_Dialog_Distance_For_X <= Button_Posision_X_On_Dialog + 13)
				if (Button_Posision_Y_On_Dialog <= mouse_Dialog_Distance_For_Y && mouse_Dialog_Distance_For_Y <= Button_Posision_Y_On_Dialog + 10)
					if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Minimized)
						return true;
			return false;
		}
		#endregion

		/// <summary>
		/// Keeps the chosen objects, the quantity field and the Reststück sum in step with the
		/// check boxes of ucReststückAnzeige.
		/// </summary>
		private void ucReststückAnzeige_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Becomes true when any row is checked; the button text then reads Entnahme, otherwise
			// Weiter.
			bool allechecked = false;
			foreach (ListViewItem il in this.ucReststückAnzeige.LVReststücke.Items)
			{
				if (il.Checked) allechecked = true;
			}
			if (allechecked)
			{
				Button_Text = "Entnahme";

			}
			else
			{
				Button_Text = "Weiter";
			}
			// Button_Text is updated even while loading; the panel text and the lists are updated
			// only outside of loading.
			if (this.isLoading)
				return;
			if (this.MEDBP != null)
			{
				if (allechecked)
				{
					MEDBP.Weiter.Text = "Entnahme";
				}
				else
				{
					MEDBP.Weiter.Text = "Weiter";
				}
			}
			// A Reststück without a number can't be chosen, so its check is undone at once.
			if (e.Item.Tag is Reststück && string.IsNullOrEmpty(((Reststück)e.Item.Tag).Reststücknummer))
			{
                e.Item.Checked = false;
                return;

			}
			else
			{
				//aufsammeln der Einzelobjekte in der entnahmeEinzelobjekte-Liste.
				WertEinheit weLeo;
				if (e.Item.Checked)
				{
					// With a locked quantity field, the first chosen object starts the sum from 0
					// instead of the default quantity.
					if (this.entnahmeEinzelobjekte.Count == 0 && ecEntnahmeMenge.Protected == true)
						this.ecEntnahmeMenge.Wert = 0;
					if (e.Item.Tag is Reststück)
					{
						this.entnahmeEinzelobjekte.Add((Reststück)e.Item.Tag);
						// With a locked field, the Reststück quantity is added to the field
						// itself. With an unlocked field, it is added to entnahmeRs in the PPS
						// unit, and the typed quantity stays as it is.
						if (this.ecEntnahmeMenge.Protected == true)
						{
							this.ecEntnahmeMenge.Wert +=
								this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(((Reststück)e.Item.Tag)
								.MengePPS.GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert);
						}
						else
						{
							WertEinheit Bestand_Tmp = new WertEinheit(((Reststück)e.Item.Tag).MengePPS.Wert, ((Reststück)e.Item.Tag).MengePPS.AktEinheit);
							Bestand_Tmp.ConvertTo(this.artikel.BasisArtikel.PPSEinheit);
							this.entnahmeRs += Bestand_Tmp;
						}
					}
					else if (e.Item.Tag is LagerEinzelobjekt)
					{
						// A LagerEinzelobjekt always adds to the quantity field, converted from
						// the sales unit into the PPS unit and then into the field's unit.
						// Example: objects of 2.5 and 1.5 give 4.0; unchecking the first leaves
						// 1.5.
						weLeo = new WertEinheit(
							this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(
							((LagerEinzelobjekt)e.Item.Tag).Menge),
							this.artikel.BasisArtikel.PPSEinheit);
						this.entnahmeEinzelobjekte.Add(e.Item.Tag as LagerEinzelobjekt);
						this.ecEntnahmeMenge.Wert +=
							weLeo.GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert;
					}
				}
				else
				{
					//Rausschmeißen aus der entnahmeEinzelobjekte-Liste bei Abwahl
					//des jeweiligen Items.
					if (e.Item.Tag is Reststück)
					{
						this.entnahmeEinzelobjekte.Remove(e.Item.Tag as Reststück);
						if (this.ecEntnahmeMenge.Protected == true)
						{
							this.ecEntnahmeMenge.Wert -=
								this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(((Reststück)e.Item.Tag)
								.MengePPS.GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert);
						}
						else
						{
							WertEinheit Bestand_Tmp = new WertEinheit(((Reststück)e.Item.Tag).MengePPS.Wert, ((Reststück)e.Item.Tag).MengePPS.AktEinheit);
							Bestand_Tmp.ConvertTo(this.artikel.BasisArtikel.PPSEinheit);
							this.entnahmeRs -= Bestand_Tmp;
						}

					}
					else if (e.Item.Tag is LagerEinzelobjekt)
					{
						weLeo = new WertEinheit(
							this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(
							((LagerEinzelobjekt)e.Item.Tag).Menge),
							this.artikel.BasisArtikel.PPSEinheit);
						this.entnahmeEinzelobjekte.Remove(e.Item.Tag as LagerEinzelobjekt);
						this.ecEntnahmeMenge.Wert -=
							weLeo.GetConverted(this.ecEntnahmeMenge.WertEinheit.AktEinheit).Wert;
					}
					// When the last object is unchecked in an entnahme, a locked field returns to
					// the open quantity, Soll minus Entnahme; a negative value in a locked field
					// is clamped at 0.
					if (this.entnahmeEinzelobjekte.Count == 0 && this.ecEntnahmeMenge.Protected == true && !this.rückgabeDlg)
						this.ecEntnahmeMenge.WertEinheit = this.FertigungsauftragPosition.SollMenge - this.FertigungsauftragPosition.Entnahme;

					if (this.ecEntnahmeMenge.Wert < 0 && this.ecEntnahmeMenge.Protected == true)
						this.ecEntnahmeMenge.Wert = 0;
				}
				// The control receives the new sums when objects remain or no Reststück sum is
				// open, and only for base article IDs above 1.
				if (this.entnahmeEinzelobjekte.Count > 0 || this.entnahmeRs.Wert == 0)
				{
					if (this.artikel.BasisArtikel.ID > 1)
						this.ucReststückAnzeige.SetEntnahmeMenge(this.entnahmeRs, this.ecEntnahmeMenge.WertEinheit);
				}
				// With no objects left, the Reststück sum restarts at zero.
				if (this.entnahmeEinzelobjekte.Count == 0)
				{
					this.entnahmeRs.Wert = 0;
				}
			}
		}

		#region Automatikmodus

		/// <summary>
		/// Steuernde Methode zum Aktualisieren der Maximieren-Buttons. Kann auch auf externen 
		/// Trigger die Informationen aktualisieren.
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// Message 0x24 is handled here only when the dialog is loaded, is visible or is being
			// maximized from the constructor, and is not already expanding or sizing;
			// isDialogSizing blocks reentry while the message is handled. Outside this block a
			// 0x24 message is dropped, and inside it reaches base.WndProc only on the maximize
			// path. Every other message goes to the base class.
			if (this.isLoading == false)
			{
				if (Visible || this.isCorCalling == true)
				{
					if (this.isExpanding == false && this.isDialogSizing == false)
					{
						// isCorCalling serves for a single pass and is reset here.
						this.isCorCalling = false;
						this.isDialogSizing = true;
						if (m.Msg == 0x24)
						{
							if (m.Msg == 0x24)
							{
								//Prüfe, ob Max-Button gedrückt wurde, 
								//wenn ja, dann muss verifiziert werden, ob
								//expanded oder nicht, 
								//wenn noch nicht expanded, dann expanded.
								if (this.Check_If_Message_Source_Is_Maximize_Button
									(Control.MousePosition.X, Control.MousePosition.Y))
								{
									if (this.WindowState == FormWindowState.Normal
										|| this.lastWindowState == FormWindowState.Minimized
										|| this.isCorCalling == true)
									{
										// Manual mode reads the state from the expand button's
										// image and hides that button; automatic mode reads it
										// from the button text and anchors and hides the expand
										// button of MEDBP instead.
										if (this.isAutoFinishing == false)
										{
											//Expandzuständigkeit und Maximizingzustand werden gegeneinander geprüft
											if (this.buExpand.ImageIndex == 1)
												this.expandModeBefore_Maximizing = false;
											else
												this.expandModeBefore_Maximizing = true;

											//bereite den ersten Stand im Maximizingstatus vor, der da ist:
											//skaliere in das Dock-Panel rein, wenn nicht schon abhängig Anchor-selektiert.
											this.ExpandDialog(true);
											this.gbLeo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top;
											this.buAbbruch.Anchor = this.buOK.Anchor = this.buExpand.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
											this.buExpand.Visible = false;
											this.lastWindowState = FormWindowState.Maximized;
											//Information, dass MaterialEntnahmeDialog maximized ist.
											Maximized = true;
										}
										else
										{
											if (this.buExpand.Text == Sprachtools.Translate("verringern"))
												this.expandModeBefore_Maximizing = true;
											else
												this.expandModeBefore_Maximizing = false;

											//bereite den ersten Stand im Maximizingstatus vor, der da ist:
											//skaliere in das Dock-Panel rein, wenn nicht schon abhängig Anchor-selektiert.
											this.ExpandDialog(true);
											this.gbLeo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top;
											if (this.MEDBP != null)
											{
												this.MEDBP.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
												this.MEDBP.Expand.Visible = false;
											}
											this.lastWindowState = FormWindowState.Maximized;
											//Information, dass MaterialEntnahmeDialog maximized ist.
											Maximized = true;
										}
										
										//force Maximize
										base.WndProc(ref m);
										this.isDialogSizing = false;
										return;
									}
									// A hit while the window is already maximized only records
									// Normal as the last state.
									if (base.WindowState == FormWindowState.Maximized)
									{
										this.lastWindowState = FormWindowState.Normal;
									}
									this.isDialogSizing = false;
									return;
								}
							}
							// Any other 0x24 message is traced and not passed on.
							Trace.WriteLine(m);
							this.isDialogSizing = false;
							return;
						}
						this.isDialogSizing = false;
					}
				}
			}
			if (m.Msg != 0x24)
			{
				//Object-Overriding-Prozess
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// Stellt nach dem Verlassen des maximierten Zustandes die Anordnung
		/// der Benutzerschnittstelle wieder her.
		/// </summary>
		private void MaterialEntnahmeDialog_SizeChanged(object sender, EventArgs e)
		{
			// Runs when the window returns to Normal outside ExpandDialog: it puts the anchors
			// back to top left, shows the expand button again (the dialog's own or MEDBP's) and
			// restores the expand state saved before maximizing.
			if (this.isExpanding == false && this.WindowState == FormWindowState.Normal)
			{
				if (this.isAutoFinishing == false)
				{
					this.buExpand.Visible = true;
					this.gbLeo.Anchor = AnchorStyles.Left | AnchorStyles.Top;
					this.buAbbruch.Anchor = this.buOK.Anchor = this.buExpand.Anchor = AnchorStyles.Left | AnchorStyles.Top;
					this.ExpandDialog(expandModeBefore_Maximizing);
					//doppelt wichtig
					this.ExpandDialog(expandModeBefore_Maximizing);
					//Information, dass MaterialEntnahmeDialog nicht mehr maximized ist.
					Maximized = false;
				}
				else
				{
					if (this.MEDBP != null)
					{
						this.MEDBP.Expand.Visible = true;
						this.MEDBP.Anchor = AnchorStyles.Left | AnchorStyles.Top;
					}
					this.gbLeo.Anchor = AnchorStyles.Left | AnchorStyles.Top;
					this.ExpandDialog(expandModeBefore_Maximizing);
					//doppelt wichtig
					this.ExpandDialog(expandModeBefore_Maximizing);
					//Information, dass MaterialEntnahmeDialog nicht mehr maximized ist.
					Maximized = false;
				}
			}
		}
		#endregion

		#region Data
		/// <summary>
		/// Ist der Dialog erweitert?
		/// </summary>
		public bool MSShow = false;
		/// <summary>
		/// Ist der Dialog maximiert?
		/// </summary>
		public bool Maximized = false;
		/// <summary>
		/// Wird das Maximieren vom Konstruktor angestoßen?
		/// </summary>
		private bool isCorCalling = false;
		/// <summary>
		/// Wird der Dialog im Automatikmodus verwendet?
		/// </summary>
		private bool isAutoFinishing = false;

		#endregion

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the designer container also disposes imageList1 and errorProvider1, which
			// were created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Designer layout. The handlers wired here for lpLager, ecEntnahmeMenge,
		/// ucReststückAnzeige, buExpand and SizeChanged are the entry points of the dialog's
		/// runtime logic, while buOK and buAbbruch close the dialog through their DialogResult
		/// values, which OnClosing then checks.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialEntnahmeDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbArtikelnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.laArtikelnummer = new WindowsControlLibrary.FenvitoLabel();
			this.ecVerfügbareMenge = new WindowsControlLibrary.EinheitenControl();
			this.label3 = new System.Windows.Forms.Label();
			this.ecEntnommenMenge = new WindowsControlLibrary.EinheitenControl();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.cbLagerplatz = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.lpLager = new LagerModul.LagerPicker();
			this.lbEntnahmemenge = new WindowsControlLibrary.FenvitoLabel();
			this.ecEntnahmeMenge = new WindowsControlLibrary.EinheitenControl();
			this.gbPositionen = new System.Windows.Forms.GroupBox();
			this.lvPositionen = new WindowsControlLibrary.FenvitoListView();
			this.chEntnommen = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chSeriennr = new System.Windows.Forms.ColumnHeader();
			this.chChargennr = new System.Windows.Forms.ColumnHeader();
			this.chReststücknr = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbLeo = new System.Windows.Forms.GroupBox();
			this.ucReststückAnzeige = new ArtikelModul.Reststückverwaltung.ReststückAnzeigeControl();
			this.buExpand = new WindowsControlLibrary.FenvitoButton();
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buAbbruch = new WindowsControlLibrary.FenvitoButton();
			this.groupBox1.SuspendLayout();
			this.gbPositionen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.gbLeo.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbArtikelnummer);
			this.groupBox1.Controls.Add(this.laArtikelnummer);
			this.groupBox1.Controls.Add(this.ecVerfügbareMenge);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ecEntnommenMenge);
			this.groupBox1.Controls.Add(this.fenvitoLabel3);
			this.groupBox1.Controls.Add(this.cbLagerplatz);
			this.groupBox1.Controls.Add(this.fenvitoLabel2);
			this.groupBox1.Controls.Add(this.fenvitoLabel1);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.lpLager);
			this.groupBox1.Controls.Add(this.lbEntnahmemenge);
			this.groupBox1.Controls.Add(this.ecEntnahmeMenge);
			this.groupBox1.Location = new System.Drawing.Point(2, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(626, 149);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Entnahme";
			// 
			// tbArtikelnummer
			// 
			this.tbArtikelnummer.BackColor = System.Drawing.Color.Beige;
			this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelnummer.Location = new System.Drawing.Point(140, 17);
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbArtikelnummer.Protected = true;
			this.tbArtikelnummer.ReadOnly = true;
			this.tbArtikelnummer.Size = new System.Drawing.Size(178, 21);
			this.tbArtikelnummer.TabIndex = 25;
			this.tbArtikelnummer.TabStop = false;
			// 
			// laArtikelnummer
			// 
			this.laArtikelnummer.AutoSize = true;
			this.laArtikelnummer.Location = new System.Drawing.Point(8, 20);
			this.laArtikelnummer.Name = "laArtikelnummer";
			this.laArtikelnummer.Size = new System.Drawing.Size(87, 15);
			this.laArtikelnummer.TabIndex = 24;
			this.laArtikelnummer.Text = "Artikelnummer";
			this.laArtikelnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ecVerfügbareMenge
			// 
			this.ecVerfügbareMenge.ComboboxProtected = true;
			this.ecVerfügbareMenge.EinheitenListe = null;
			this.ecVerfügbareMenge.Location = new System.Drawing.Point(403, 113);
			this.ecVerfügbareMenge.Name = "ecVerfügbareMenge";
			this.ecVerfügbareMenge.Protected = true;
			this.ecVerfügbareMenge.ShowBerechnenButton = false;
			this.ecVerfügbareMenge.Size = new System.Drawing.Size(211, 23);
			this.ecVerfügbareMenge.TabIndex = 23;
			this.ecVerfügbareMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecVerfügbareMenge.TextboxProtected = true;
			this.ecVerfügbareMenge.TextboxProtectedSperre = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(328, 116);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 15);
			this.label3.TabIndex = 22;
			this.label3.Text = "Bestand";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ecEntnommenMenge
			// 
			this.ecEntnommenMenge.ComboboxProtected = true;
			this.ecEntnommenMenge.EinheitenListe = null;
			this.ecEntnommenMenge.Location = new System.Drawing.Point(140, 113);
			this.ecEntnommenMenge.Name = "ecEntnommenMenge";
			this.ecEntnommenMenge.Protected = true;
			this.ecEntnommenMenge.ShowBerechnenButton = false;
			this.ecEntnommenMenge.Size = new System.Drawing.Size(178, 23);
			this.ecEntnommenMenge.TabIndex = 21;
			this.ecEntnommenMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecEntnommenMenge.TextboxProtected = true;
			this.ecEntnommenMenge.TextboxProtectedSperre = false;
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new System.Drawing.Point(8, 116);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(122, 15);
			this.fenvitoLabel3.TabIndex = 20;
			this.fenvitoLabel3.Text = "Entnommene Menge";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLagerplatz
			// 
			this.cbLagerplatz.BackColor = System.Drawing.Color.Beige;
			this.cbLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbLagerplatz.FormattingEnabled = true;
			this.cbLagerplatz.Location = new System.Drawing.Point(403, 78);
			this.cbLagerplatz.Name = "cbLagerplatz";
			this.cbLagerplatz.Protected = true;
			this.cbLagerplatz.Size = new System.Drawing.Size(211, 23);
			this.cbLagerplatz.TabIndex = 3;
			this.cbLagerplatz.TabStop = false;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new System.Drawing.Point(328, 84);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(64, 15);
			this.fenvitoLabel2.TabIndex = 18;
			this.fenvitoLabel2.Text = "Lagerplatz";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(328, 52);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(39, 15);
			this.fenvitoLabel1.TabIndex = 17;
			this.fenvitoLabel1.Text = "Lager";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(140, 48);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Protected = true;
			this.tbBezeichnung.ReadOnly = true;
			this.tbBezeichnung.Size = new System.Drawing.Size(178, 21);
			this.tbBezeichnung.TabIndex = 16;
			this.tbBezeichnung.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 15);
			this.label2.TabIndex = 15;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lpLager
			// 
			this.lpLager.LagerAuswahlAusInventur = false;
			this.lpLager.Location = new System.Drawing.Point(403, 49);
			this.lpLager.Name = "lpLager";
			this.lpLager.Size = new System.Drawing.Size(211, 20);
			this.lpLager.TabIndex = 2;
			this.lpLager.ContentChanged += new System.EventHandler(this.OnLagerChanged);
			this.lpLager.Validated += new System.EventHandler(this.lpLager_Validated);
			// 
			// lbEntnahmemenge
			// 
			this.lbEntnahmemenge.AutoSize = true;
			this.lbEntnahmemenge.Location = new System.Drawing.Point(8, 84);
			this.lbEntnahmemenge.Name = "lbEntnahmemenge";
			this.lbEntnahmemenge.Size = new System.Drawing.Size(103, 15);
			this.lbEntnahmemenge.TabIndex = 13;
			this.lbEntnahmemenge.Text = "Entnahmemenge";
			this.lbEntnahmemenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ecEntnahmeMenge
			// 
			this.ecEntnahmeMenge.ComboboxProtected = false;
			this.ecEntnahmeMenge.EinheitenListe = null;
			this.ecEntnahmeMenge.Location = new System.Drawing.Point(140, 78);
			this.ecEntnahmeMenge.Name = "ecEntnahmeMenge";
			this.ecEntnahmeMenge.Protected = false;
			this.ecEntnahmeMenge.ShowBerechnenButton = false;
			this.ecEntnahmeMenge.Size = new System.Drawing.Size(178, 23);
			this.ecEntnahmeMenge.TabIndex = 1;
			this.ecEntnahmeMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecEntnahmeMenge.TextboxProtected = false;
			this.ecEntnahmeMenge.TextboxProtectedSperre = false;
			this.ecEntnahmeMenge.Validating += new System.ComponentModel.CancelEventHandler(this.OnEntnahmemenge_Validating);
			this.ecEntnahmeMenge.ContentChanged += new System.EventHandler(this.ecEntnahmeMenge_ContentChanged);
			// 
			// gbPositionen
			// 
			this.gbPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbPositionen.Controls.Add(this.lvPositionen);
			this.gbPositionen.Location = new System.Drawing.Point(2, 433);
			this.gbPositionen.Name = "gbPositionen";
			this.gbPositionen.Size = new System.Drawing.Size(626, 144);
			this.gbPositionen.TabIndex = 11;
			this.gbPositionen.TabStop = false;
			this.gbPositionen.Text = "Materialschein";
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.BackColor = System.Drawing.Color.Beige;
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chEntnommen,
				this.chMenge,
				this.chLager,
				this.chDatum,
				this.chSeriennr,
				this.chChargennr,
				this.chReststücknr});
			this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(3, 17);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = true;
			this.lvPositionen.Size = new System.Drawing.Size(620, 124);
			this.lvPositionen.SmallImageList = this.imageList1;
			this.lvPositionen.TabIndex = 0;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			// 
			// chEntnommen
			// 
			this.chEntnommen.Text = "Durchgeführt";
			this.chEntnommen.Width = 84;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 128;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 268;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Durchführungsdatum";
			this.chDatum.Width = 131;
			// 
			// chSeriennr
			// 
			this.chSeriennr.Text = "Seriennr.";
			this.chSeriennr.Width = 120;
			// 
			// chChargennr
			// 
			this.chChargennr.Text = "Chargennr.";
			this.chChargennr.Width = 120;
			// 
			// chReststücknr
			// 
			this.chReststücknr.Text = "Reststücknr.";
			this.chReststücknr.Width = 120;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "überführt.bmp");
			this.imageList1.Images.SetKeyName(1, "down.gif");
			this.imageList1.Images.SetKeyName(2, "up.gif");
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// gbLeo
			// 
			this.gbLeo.Controls.Add(this.ucReststückAnzeige);
			this.gbLeo.Location = new System.Drawing.Point(2, 158);
			this.gbLeo.Name = "gbLeo";
			this.gbLeo.Size = new System.Drawing.Size(626, 240);
			this.gbLeo.TabIndex = 14;
			this.gbLeo.TabStop = false;
			this.gbLeo.Text = "Entnahme von Einzelobjekten";
			// 
			// ucReststückAnzeige
			// 
			this.ucReststückAnzeige.Location = new System.Drawing.Point(5, 17);
			this.ucReststückAnzeige.Name = "ucReststückAnzeige";
			this.ucReststückAnzeige.Size = new System.Drawing.Size(616, 219);
			this.ucReststückAnzeige.TabIndex = 0;
			this.ucReststückAnzeige.ItemChecked += new System.EventHandler<System.Windows.Forms.ItemCheckedEventArgs>(this.ucReststückAnzeige_ItemChecked);
			// 
			// buExpand
			// 
			this.buExpand.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buExpand.ImageIndex = 1;
			this.buExpand.ImageList = this.imageList1;
			this.buExpand.Location = new System.Drawing.Point(361, 403);
			this.buExpand.Name = "buExpand";
			this.buExpand.Size = new System.Drawing.Size(85, 23);
			this.buExpand.TabIndex = 20;
			this.buExpand.Text = "erweitern";
			this.buExpand.UseVisualStyleBackColor = true;
			this.buExpand.Click += new System.EventHandler(this.OnExpand);
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(451, 403);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(84, 23);
			this.buOK.TabIndex = 21;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			// 
			// buAbbruch
			// 
			this.buAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbruch.Location = new System.Drawing.Point(542, 403);
			this.buAbbruch.Name = "buAbbruch";
			this.buAbbruch.Size = new System.Drawing.Size(84, 23);
			this.buAbbruch.TabIndex = 22;
			this.buAbbruch.Text = "Abbrechen";
			this.buAbbruch.UseVisualStyleBackColor = true;
			// 
			// MaterialEntnahmeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(631, 579);
			this.Controls.Add(this.buExpand);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbruch);
			this.Controls.Add(this.gbLeo);
			this.Controls.Add(this.gbPositionen);
			this.Controls.Add(this.groupBox1);
			this.DoubleBuffered = true;
			this.MaximizeBox = true;
			this.Name = "MaterialEntnahmeDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Materialentnahme";
			this.SizeChanged += new System.EventHandler(this.MaterialEntnahmeDialog_SizeChanged);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbPositionen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.gbLeo.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
