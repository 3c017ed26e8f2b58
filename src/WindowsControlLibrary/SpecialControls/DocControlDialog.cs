/*
 * A document window that hands the base form its user and the WaWi licence type, and is titled
 * "Dokumente".
 */
using Benutzerverwaltung;
using CallaTia;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The document management window.</summary>
	public class DocControlDialog : FenvitoBaseForm
	{
		public DocControlDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Dokumente";
		}
	}
}
