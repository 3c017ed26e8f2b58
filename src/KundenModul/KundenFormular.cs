using System.Windows.Forms;
using GeschäftspartnerModul;

namespace KundenModul
{
	/// <summary>
	/// The customers' mask; opened for a search it returns the customer picked.
	/// </summary>
	public class KundenFormular : Form
	{
		private readonly bool suche;

		/// <summary>The search panel with the customer's contact persons.</summary>
		public GeschäftspartnerSuchPanel ucSuchPanel = new GeschäftspartnerSuchPanel();

		/// <summary>The window opened from the menu, not as a search.</summary>
		public KundenFormular(Benutzerverwaltung.User user) : this(false, "")
		{
		}

		public KundenFormular() : this(false, "")
		{
		}

		public KundenFormular(bool suche, string nummer)
		{
			this.suche = suche;
			Controls.Add(ucSuchPanel);
		}

		/// <summary>The customer picked, or null.</summary>
		public Geschäftspartner AusgewählterKunde { get; set; }
	}
}
