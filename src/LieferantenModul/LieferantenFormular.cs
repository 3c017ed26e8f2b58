using System.Windows.Forms;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace LieferantenModul
{
	/// <summary>
	/// The suppliers' (or manufacturers') mask; opened for a search it returns the supplier picked.
	/// </summary>
	public class LieferantenFormular : Form
	{
		private readonly LieferantenTyp typ;
		private readonly bool suche;

		/// <summary>The search panel with the supplier's contact persons.</summary>
		public GeschäftspartnerSuchPanel ucSuchPanel = new GeschäftspartnerSuchPanel();

		/// <summary>The window opened from the menu, not as a search.</summary>
		public LieferantenFormular(LieferantenTyp typ) : this(typ, false, "")
		{
		}

		public LieferantenFormular(LieferantenTyp typ, bool suche, string nummer)
		{
			this.typ = typ;
			this.suche = suche;
			Controls.Add(ucSuchPanel);
		}

		/// <summary>The supplier picked, or null.</summary>
		public Geschäftspartner AusgewählterLieferant { get; set; }
	}
}
