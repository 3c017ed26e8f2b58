using System;
using System.Windows.Forms;
using ArtikelModul;
using Benutzerverwaltung;
using Fenvito.Globalization;
using PPS.Enumerations;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Enters a material of an operation's in-house part (table EigenLeistungBmZuO): the article
	/// (or a free text), the variable and fixed quantity, what the quantity refers to, optional,
	/// and a remark. "OK" hands the material to the caller through AddEigenleistungHandler.
	/// </summary>
	public class AGMaterialDialog : FenvitoDialog
	{
		public delegate void AddEigenleistungEventHandler(object sender, EventArgs e);

		/// <summary>The material is ready (EigenMaterial) to be added or updated.</summary>
		public event AddEigenleistungEventHandler AddEigenleistungHandler;

		private readonly Arbeitsgang arbeitsgang;
		private EigenleistungMaterial eigenMaterial;
		private readonly ArtikelPicker ucArtikel = new ArtikelPicker();
		private readonly FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		private readonly EinheitenControl ucMengeV = new EinheitenControl();
		private readonly EinheitenControl ucMengeF = new EinheitenControl();
		private readonly CheckBox cbDurchführungen = new CheckBox();
		private readonly CheckBox cbOptional = new CheckBox();
		private readonly FenvitoTextBox tbBemerkung = new FenvitoTextBox();
		private readonly PPS.Planung.Technologien.MaterialPosition materialPosition;

		/// <summary>A new material of the operation.</summary>
		public AGMaterialDialog(Arbeitsgang arbeitsgang) : this(arbeitsgang, null)
		{
		}

		/// <summary>Edits the material of the operation (null: a new one).</summary>
		public AGMaterialDialog(Arbeitsgang arbeitsgang, EigenleistungMaterial material)
		{
			this.arbeitsgang = arbeitsgang;
			eigenMaterial = material;
			Text = Sprachtools.Translate(material == null ? "Material hinzufügen" : "Material bearbeiten");
			ClientSize = new System.Drawing.Size(400, 250);
			ucArtikel.User = User.Current;
			ucArtikel.ArtikelValidieren = true;
			ucArtikel.AllowEmpty = true;
			ucArtikel.SetBounds(120, 12, 260, 20);
			tbBezeichnung.SetBounds(120, 38, 260, 20);
			ucMengeV.SetBounds(120, 64, 161, 21);
			ucMengeF.SetBounds(120, 90, 161, 21);
			cbDurchführungen.Text = Sprachtools.Translate("Bezug auf die Anzahl der Durchführungen");
			cbDurchführungen.SetBounds(120, 116, 270, 20);
			cbOptional.Text = Sprachtools.Translate("Optional");
			cbOptional.SetBounds(120, 140, 270, 20);
			tbBemerkung.SetBounds(120, 166, 260, 20);
			buOK.DialogResult = DialogResult.None;
			buOK.Click += buOK_Click;
			Controls.AddRange(new Control[] { Beschriftung("Artikel", 12), ucArtikel, Beschriftung("Bezeichnung", 38), tbBezeichnung,
				Beschriftung("Menge variabel", 64), ucMengeV, Beschriftung("Menge fix", 90), ucMengeF, cbDurchführungen, cbOptional,
				Beschriftung("Bemerkung", 166), tbBemerkung });
			ucMengeV.EinheitKategorie = EinheitKategorie.Menge;
			ucMengeF.EinheitKategorie = EinheitKategorie.Menge;
			// The quantities are in the standard quantity unit, or in a picked article's production
			// unit (as InitArtikel gives them), until another one is chosen.
			ucMengeV.Einheit = ucMengeF.Einheit = Einheiten.GetStandardEinheit(EinheitKategorie.Menge);
			ucArtikel.AuswahlGeändert += delegate { if (ucArtikel.Artikel != null && ucArtikel.Artikel.BasisArtikel.PPSEinheit != null) ucMengeV.Einheit = ucMengeF.Einheit = ucArtikel.Artikel.BasisArtikel.PPSEinheit; };
			if (material != null)
			{
				if (!material.IsDirektArtikel && material.Artikel != null)
					ucArtikel.Artikel = material.Artikel;
				ucArtikel.Protected = true;
				tbBezeichnung.Text = material.DirektArtikelBezeichnung;
				if (material.MengeVar != null)
					ucMengeV.WertEinheit = material.MengeVar;
				if (material.MengeFix != null)
					ucMengeF.WertEinheit = material.MengeFix;
				cbDurchführungen.Checked = material.MaterialBezug == MatBgBezug.BezugAufDurchführungen;
				cbOptional.Checked = material.IsOptional;
				tbBemerkung.Text = material.Bemerkung;
			}
		}

		/// <summary>
		/// Edits a material of a technology position: OK writes the article, the quantities, what
		/// they refer to, optional and the remark back to it. The caller takes a position marked for
		/// deletion (zuLöschendeMatPositionen) again when the article is changed to its article.
		/// </summary>
		public AGMaterialDialog(Arbeitsgang arbeitsgang, PPS.Planung.Technologien.MaterialPosition materialPosition, System.Collections.Hashtable zuLöschendeMatPositionen)
			: this(arbeitsgang, null)
		{
			this.materialPosition = materialPosition;
			Text = Sprachtools.Translate("Material bearbeiten");
			if (!materialPosition.IsDirektArtikel && materialPosition.Artikel != null)
				ucArtikel.Artikel = materialPosition.Artikel;
			tbBezeichnung.Text = materialPosition.DirektArtikelBezeichnung;
			ucMengeV.WertEinheit = materialPosition.MengeVar;
			ucMengeF.WertEinheit = materialPosition.MengeFix;
			cbDurchführungen.Checked = materialPosition.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
			cbOptional.Checked = materialPosition.OptionalSelected != PPS.Planung.Technologien.OptionalSelected.NonOptional;
			tbBemerkung.Text = materialPosition.Bemerkung;
		}

		/// <summary>The technology position whose material the dialog enters (null for an operation's own material).</summary>
		public PPS.Planung.Technologien.TechnologiePosition TechPos { get; set; }

		/// <summary>The material entered (null until OK).</summary>
		public EigenleistungMaterial EigenMaterial
		{
			get { return eigenMaterial; }
		}

		private static Label Beschriftung(string text, int y)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.SetBounds(12, y + 3, 105, 16);
			return l;
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (!ValidateAllControls(this))
				return;
			MatBgBezug bezug = cbDurchführungen.Checked ? MatBgBezug.BezugAufDurchführungen : MatBgBezug.BezugAufAusbringgröße;
			if (materialPosition != null)
			{
				if (ucArtikel.Artikel != null)
					materialPosition.VariantenID = ucArtikel.Artikel.VariantenID;
				if (ucMengeV.Einheit != null)
					materialPosition.MengeVar = ucMengeV.WertEinheit;
				if (ucMengeF.Einheit != null)
					materialPosition.MengeFix = ucMengeF.WertEinheit;
				materialPosition.MaterialBaugruppenBezug = bezug;
				materialPosition.OptionalSelected = cbOptional.Checked ? PPS.Planung.Technologien.OptionalSelected.OptionalAndNonSelected : PPS.Planung.Technologien.OptionalSelected.NonOptional;
				materialPosition.Bemerkung = tbBemerkung.Text;
				DialogResult = DialogResult.OK;
				return;
			}
			if (eigenMaterial == null)
			{
				if (ucArtikel.Artikel == null && tbBezeichnung.Text.Trim() == "")
				{
					MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Artikel oder geben Sie eine Bezeichnung ein."), Text);
					return;
				}
				eigenMaterial = new EigenleistungMaterial();
				eigenMaterial.EigenleistungID = arbeitsgang.Eigenleistung.EigenleistungID;
				if (ucArtikel.Artikel != null)
					eigenMaterial.InitArtikel(ucArtikel.Artikel, bezug, cbOptional.Checked);
				else
					eigenMaterial.IsDirektArtikel = true;
			}
			if (tbBezeichnung.Text.Trim() != "")
				eigenMaterial.DirektArtikelBezeichnung = tbBezeichnung.Text;
			if (ucMengeV.Einheit != null)
				eigenMaterial.MengeVar = ucMengeV.WertEinheit;
			if (ucMengeF.Einheit != null)
				eigenMaterial.MengeFix = ucMengeF.WertEinheit;
			eigenMaterial.MaterialBezug = bezug;
			eigenMaterial.IsOptional = cbOptional.Checked;
			eigenMaterial.Bemerkung = tbBemerkung.Text;
			if (AddEigenleistungHandler != null)
				AddEigenleistungHandler(this, EventArgs.Empty);
			DialogResult = DialogResult.OK;
		}
	}
}
