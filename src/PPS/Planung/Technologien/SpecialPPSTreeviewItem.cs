/*
 * Builds a tree-list row for a technology position and colours it by its kind (material, assembly,
 * resource, technology or operation). The colours come from a PPSEinrichtung that each item
 * fetches lazily and keeps. The constructor stores the position in Tag, adds an empty child, and
 * colours the row and all of its sub-items. A material row also gets a nested assembly row with
 * the same texts and position. Because that nested row is an assembly, the nesting goes only one
 * level deep.
 */
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	public class SpecialPPSTreeviewItem : TechnologieTreeListViewItem
	{
		private PPSItemKennzeichen kennzeichnung;
		/// <summary>
		/// Caches the PPSEinrichtung for this item only; AktEinrichtung fills it.
		/// </summary>
		private PPSEinrichtung einrichtung;

		#region Accessor public PPSItemKennzeichen Kennzeichnung { get; set; }
		public PPSItemKennzeichen Kennzeichnung
		{
			get
			{
				return kennzeichnung;
			}
			set
			{
				kennzeichnung = value;
				// Only the row's own BackColor changes here. For any kind not listed, the colour
				// it already has stays.
				if (value == PPSItemKennzeichen.MaterialItem)
					this.BackColor = this.AktEinrichtung.FarbeMaterial;
				else if (value == PPSItemKennzeichen.BaugruppenItem)
					this.BackColor = this.AktEinrichtung.FarbeBaugruppen;
				else if (value == PPSItemKennzeichen.RessourcenItem)
					this.BackColor = this.AktEinrichtung.FarbeRessourcen;
				else if (value == PPSItemKennzeichen.TechnologieItem)
					this.BackColor = this.AktEinrichtung.FarbeTechnologie;
				else if (value == PPSItemKennzeichen.ArbeitsgangItem)
					this.BackColor = this.AktEinrichtung.FarbeArbeitsgang;
			}
		}
		#endregion

		#region AktEinrichtung
		private PPSEinrichtung AktEinrichtung
		{
			get
			{
				if (einrichtung != null)
					return einrichtung;
				// Fetched on the first access and reused afterwards. If GetEinrichtung returns
				// null, every later access fetches it again.
				return einrichtung = PPSEinrichtung.GetEinrichtung();
			}
		}
		#endregion

		#region public string TypBezeichnung { get; }
		public string TypBezeichnung
		{
			get
			{
				if (this.kennzeichnung == PPSItemKennzeichen.MaterialItem)
					return "Material";
				if (this.kennzeichnung == PPSItemKennzeichen.BaugruppenItem)
					return "Baugruppen";
				if (this.kennzeichnung == PPSItemKennzeichen.RessourcenItem)
					return "Ressourcen";
				if (this.kennzeichnung == PPSItemKennzeichen.TechnologieItem)
					return "Technologie";
				if (this.kennzeichnung == PPSItemKennzeichen.ArbeitsgangItem)
					return "Arbeitsgang";
				// Any other kind gets an empty label.
				return "";
			}
		}
		#endregion

        #region SpecialPPSTreeviewItem(string[] stringArr, PPSItemKennzeichen kennzeichen, TechnologiePosition techPos, ImageList images)
		public SpecialPPSTreeviewItem(
            string[] stringArr,
            PPSItemKennzeichen kennzeichen,
            TechnologiePosition techPos,
            ImageList images
            )
			: base(stringArr)
		{
			this.UseItemStyleForSubItems = true;  //ist die Fabrkbe des Items auch die Farbe der SubItems
			this.Kennzeichnung = kennzeichen;
			this.Tag = techPos;
			// This empty-text child is added before any assembly child, so a material row ends up
			// with two children.
			base.Items.Add("");

			// This repeats the colouring done by the setter and also paints every sub-item; a kind
			// that is not listed gets white here.
			this.SetColor(this, kennzeichen);  //die Zeile einfärben

			// The nested row is built as BaugruppenItem, so it never takes this branch again,
			// which stops the recursion.
			if (kennzeichen == PPSItemKennzeichen.MaterialItem)
			{
				//Wenn das zugehörige Material auch eine Baugruppe ist wird ein
				//Unterknoten für den Baugruppen-Ressourcenteil hinzugefügt.
				base.Items.Add((TreeListViewItem)(new SpecialPPSTreeviewItem(
					stringArr,
					PPSItemKennzeichen.BaugruppenItem,
					techPos,
					images)));
			}
		}
		#endregion


		#region private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
		private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
		{
			Color col = Color.White;
			if (kennz == PPSItemKennzeichen.RessourcenItem)
			{
				col = this.AktEinrichtung.FarbeRessourcen;
			}
			else if (kennz == PPSItemKennzeichen.BaugruppenItem)
			{
				col = this.AktEinrichtung.FarbeBaugruppen;
			}
			else if (kennz == PPSItemKennzeichen.MaterialItem)
			{
				col = this.AktEinrichtung.FarbeMaterial;
			}
			else if (kennz == PPSItemKennzeichen.TechnologieItem)
			{
				col = this.AktEinrichtung.FarbeTechnologie;
			}
			else if (kennz == PPSItemKennzeichen.ArbeitsgangItem)
			{
				col = this.AktEinrichtung.FarbeArbeitsgang;
			}

			tlvi.BackColor = col;
			// Each sub-item gets the colour explicitly, in addition to UseItemStyleForSubItems.
			for (int subItemCounter = 0; subItemCounter < tlvi.SubItems.Count; subItemCounter++)
			{
				tlvi.SubItems[subItemCounter].BackColor = col;
			}
		}
		#endregion
	}
}
