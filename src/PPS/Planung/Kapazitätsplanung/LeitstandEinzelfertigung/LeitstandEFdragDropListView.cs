/*
 * A list view that, as a drag source, removes dragged items from itself on request.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using WindowsControlLibrary;
	using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

	public class LeitstandEFdragDropListView : FenvitoListView, ILeitstandEFdragable
	{
		public void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
		{
			if (item.ListViewItems != null)
			{
				// Runs backwards so RemoveAt leaves unvisited indices intact; with a null lefz all
				// of this view's items go, otherwise only those tagged with an assignment of
				// lefz's ID.
				for (int i = item.ListViewItems.Count - 1; i >= 0; i--)
				{
					if (item.ListViewItems[i].ListView == this)
					{
						if (lefz == null || (item.ListViewItems[i].Tag is LEFzuordnung && lefz.ID == ((LEFzuordnung)item.ListViewItems[i].Tag).ID))
						{
							this.Items.Remove(item.ListViewItems[i]);
							item.ListViewItems.RemoveAt(i);
						}
					}
				}
			}
		}
	}
}
