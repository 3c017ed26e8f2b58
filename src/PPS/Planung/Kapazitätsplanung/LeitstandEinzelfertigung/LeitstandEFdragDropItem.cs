/*
 * Carries one drag-and-drop operation: its source, the dragged list view items and assignments,
 * the form, whether the right mouse button was used, the drag mode and the X and Y coordinates,
 * all set once by the constructor.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using System.Windows.Forms;
	using System.Collections.Generic;
	using WindowsControlLibrary;
	using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;


	public class LeitstandEFdragDropItem
	{
		public ILeitstandEFdragable Source;
		public List<ListViewItem> ListViewItems;
		public List<LEFzuordnung> LEFzuordnungen;
		public Form Form;
		public bool RMbutton;
		public int X, Y;
		public LEFdragMode Mode;

		public LeitstandEFdragDropItem(ILeitstandEFdragable source, List<ListViewItem> lvis, List<LEFzuordnung> lefZuordnungen, Form form, bool rightMouseButton, 
			LEFdragMode mode, int x, int y)
		{
			Source = source;
			ListViewItems = lvis;
			LEFzuordnungen = lefZuordnungen;
			Form = form;
			RMbutton = rightMouseButton;
			Mode = mode;
			X = x;
			Y = y;
		}
	}
}
