using System.Windows.Forms;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Summary description for Technologiegroessemaschine.
	/// </summary>
	public class TechnologiegrößenMaschinen
	{
		public TechnologiegrößenMaschinen()
		{	
		}
	}
}
