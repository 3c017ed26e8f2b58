using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The workplaces window; opened to pick (suche) it hands back the chosen workplace. Its
	/// designer part is not in the checkout.
	/// </summary>
	public class ArbeitsplatzFormular : FenvitoBaseForm
	{
		private Arbeitsplatz gewaehlterArbeitsplatz;

		public ArbeitsplatzFormular(User user) : base(user, LizenzTyp.WaWi_Personal)
		{
		}

		public ArbeitsplatzFormular(bool suche, string nummer) : base(User.Current, LizenzTyp.WaWi_Personal)
		{
		}

		/// <summary>The workplace picked in the search mode.</summary>
		public Arbeitsplatz GewaehlterArbeitsplatz
		{
			get { return gewaehlterArbeitsplatz; }
		}
	}
}
