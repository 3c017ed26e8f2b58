using Benutzerverwaltung;
using CallaTia;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>The document folders of the tenant.</summary>
	public class DocPathFormular : FenvitoBaseForm
	{
		public DocPathFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Dokumentenpfade";
		}
	}
}
