using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AusstattungsModul
{
	/// <summary>
	/// The equipment window (rights code "34", under the personnel add-on); its mask is not part
	/// of the sources, so only the constructors its callers use stand here.
	/// </summary>
	public class AusstattungsFormular : FenvitoBaseForm
	{
		public AusstattungsFormular(User user) : base(user, LizenzTyp.WaWi_Personal, "34")
		{
		}

		/// <summary>Opens the window on the loan with this AusleiheID.</summary>
		public AusstattungsFormular(User user, int ausleiheID) : this(user)
		{
		}
	}
}
