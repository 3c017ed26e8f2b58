using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The command buttons of the special-reports window (new, save, print, delete) that the page
	/// of a report switches; the window hands its own buttons to the page it shows.
	/// </summary>
	public class SpezialBerichtKnöpfe
	{
		public Button BuNeu = new Button();
		public Button BuSpeichern = new Button();
		public Button BuDrucken = new Button();
		public Button BuLöschen = new Button();
	}
}
