using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Adds a sub-assembly (another technology) to a technology position, or edits one: the
	/// technology, its variable and fixed quantity, and whether it is made in-house or taken from
	/// stock. A technology whose sub-assembly position of this position is marked for deletion is
	/// not added twice: that position is taken again (IgnorierteKollision) with the values entered.
	/// </summary>
	public class TechBaugruppenDialog : FenvitoDialog
	{
		private readonly TechnologiePosition techPos;
		private readonly BaugruppenPosition bgPos;
		private readonly Hashtable zuLöschendeTechPositionen;
		private TechnologiePicker ucTechnologie;
		private EinheitenControl ucMengeVar;
		private EinheitenControl ucMengeFix;
		private CheckBox cbEigenfertigung;
		private CheckBox cbLagerentnahme;
		private TextBox tbBemerkung;

		/// <summary>The position marked for deletion that is taken again instead of adding a new one (null if none).</summary>
		public MatZuordnungBase IgnorierteKollision { get; private set; }

		/// <param name="techPos">The position the sub-assembly goes to.</param>
		/// <param name="zuLöschendeTechPositionen">The position's sub-assembly positions marked for deletion, by their master technology.</param>
		public TechBaugruppenDialog(TechnologiePosition techPos, Hashtable zuLöschendeTechPositionen)
			: this(techPos, null, zuLöschendeTechPositionen)
		{
		}

		/// <param name="bgPos">The sub-assembly position edited (null: a new one).</param>
		public TechBaugruppenDialog(TechnologiePosition techPos, BaugruppenPosition bgPos, Hashtable zuLöschendeTechPositionen)
		{
			this.techPos = techPos;
			this.bgPos = bgPos;
			this.zuLöschendeTechPositionen = zuLöschendeTechPositionen ?? new Hashtable();
			InitializeComponent();
			Text = Sprachtools.Translate(bgPos == null ? "Baugruppe hinzufügen" : "Baugruppe bearbeiten");
			Einheit stück = Einheiten.GetStandardEinheit(EinheitKategorie.Menge);
			ucMengeVar.EinheitKategorie = EinheitKategorie.Menge;
			ucMengeFix.EinheitKategorie = EinheitKategorie.Menge;
			if (bgPos == null)
			{
				ucMengeVar.WertEinheit = new WertEinheit(1, stück);
				ucMengeFix.WertEinheit = new WertEinheit(0, stück);
				cbEigenfertigung.Checked = true;
				cbLagerentnahme.Checked = true;
			}
			else
			{
				ucTechnologie.Technologie = bgPos.Technologie;
				LightELB werte = bgPos.LightELB;
				ucMengeVar.WertEinheit = werte.MengeVar ?? new WertEinheit(0, stück);
				ucMengeFix.WertEinheit = werte.MengeFix ?? new WertEinheit(0, stück);
				cbEigenfertigung.Checked = werte.CanEigen;
				cbLagerentnahme.Checked = werte.CanLager;
				tbBemerkung.Text = werte.Bemerkung;
			}
			Closing += new CancelEventHandler(TechBaugruppenDialog_Closing);
		}

		private void InitializeComponent()
		{
			ucTechnologie = new TechnologiePicker();
			ucMengeVar = new EinheitenControl();
			ucMengeFix = new EinheitenControl();
			cbEigenfertigung = new CheckBox();
			cbLagerentnahme = new CheckBox();
			tbBemerkung = new TextBox();
			SuspendLayout();
			Zeile("Technologie", ucTechnologie, 12, 300);
			Zeile("variable Menge", ucMengeVar, 40, 161);
			Zeile("fixe Menge", ucMengeFix, 68, 161);
			cbEigenfertigung.Text = Sprachtools.Translate("Eigenfertigung");
			cbEigenfertigung.SetBounds(120, 96, 140, 20);
			cbLagerentnahme.Text = Sprachtools.Translate("Lagerentnahme");
			cbLagerentnahme.SetBounds(270, 96, 140, 20);
			Zeile("Bemerkung", tbBemerkung, 122, 300);
			Controls.Add(cbEigenfertigung);
			Controls.Add(cbLagerentnahme);
			ClientSize = new Size(440, 190);
			Name = "TechBaugruppenDialog";
			ResumeLayout(false);
		}

		private void Zeile(string text, Control control, int y, int breite)
		{
			Label label = new Label();
			label.Text = Sprachtools.Translate(text);
			label.SetBounds(12, y + 3, 104, 18);
			control.SetBounds(120, y, breite, 21);
			Controls.Add(label);
			Controls.Add(control);
		}

		private void TechBaugruppenDialog_Closing(object sender, CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !Übernehmen())
				e.Cancel = true;
		}

		/// <summary>
		/// Checks the input and writes it to the position (a new one, the edited one, or the one
		/// marked for deletion that is taken again); false keeps the dialog open.
		/// </summary>
		private bool Übernehmen()
		{
			if (!ValidateAllControls(this))
				return false;
			Technologie gewählt = ucTechnologie.Technologie;
			if (gewählt == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Technologie wählen."));
				return false;
			}
			int stammID = Technologie.StammtechnologieID_DBCached(gewählt.ID);
			if (stammID == Technologie.StammtechnologieID_DBCached(techPos.ParentTechnologieID))
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Eine Technologie kann nicht sich selbst als Baugruppe enthalten."));
				return false;
			}
			WertEinheit mengeVar = ucMengeVar.WertEinheit;
			WertEinheit mengeFix = ucMengeFix.WertEinheit;
			if (mengeVar.AktEinheit == null || mengeFix.AktEinheit == null || (mengeVar.Wert == 0 && mengeFix.Wert == 0))
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Menge mit ihrer Einheit angeben."));
				return false;
			}
			foreach (BaugruppenPosition p in techPos.BaugruppenCollection)
				if ((bgPos == null || p.MatZuOrdnungID != bgPos.MatZuOrdnungID) && p.TechnologieID > 0
					&& p.StammtechnologieID == stammID && !zuLöschendeTechPositionen.ContainsKey(stammID))
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Die Technologie ist dieser Position bereits als Baugruppe zugeordnet."));
					return false;
				}

			LightELB werte = bgPos != null ? bgPos.LightELB : new LightELB();
			werte.MengeVar = mengeVar;
			werte.MengeFix = mengeFix;
			werte.CanEigen = cbEigenfertigung.Checked;
			werte.CanLager = cbLagerentnahme.Checked;
			werte.Bemerkung = tbBemerkung.Text;
			if (bgPos == null)
			{
				werte.EntnommeneMenge = new WertEinheit(0, mengeVar.AktEinheit);
				werte.MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
			}

			if (zuLöschendeTechPositionen.ContainsKey(stammID) && (bgPos == null || bgPos.StammtechnologieID != stammID))
			{
				// The position marked for deletion is taken again: when adding it gets the values,
				// when editing the edited position carries them and the caller moves them across.
				BaugruppenPosition wieder = (BaugruppenPosition)zuLöschendeTechPositionen[stammID];
				if (bgPos == null)
					wieder.LightELB = werte;
				else
				{
					bgPos.LightELB = werte;
					bgPos.TechnologieID = gewählt.ID;
				}
				IgnorierteKollision = wieder;
				return true;
			}
			if (bgPos == null)
				new BaugruppenPosition(techPos, gewählt.ID).LightELB = werte;
			else
			{
				bgPos.LightELB = werte;
				if (bgPos.StammtechnologieID != stammID)
					bgPos.TechnologieID = gewählt.ID;
			}
			return true;
		}
	}
}
