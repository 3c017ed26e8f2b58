using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The window of the organisation-area tree; opened to pick (suche) it hands back the chosen
	/// area (aktBereich). Its designer part is not in the checkout.
	/// </summary>
	public class UnternehmensstrukturFormular : FenvitoBaseForm
	{
		public Bereich aktBereich;

		public UnternehmensstrukturFormular(User user) : this(user, false)
		{
		}

		public UnternehmensstrukturFormular(User user, bool suche) : base(user, LizenzTyp.WaWi_Personal)
		{
		}
	}
}
