using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Loads the tab pages of a mask when they are shown: each page has its loader, which runs once
	/// until the page is marked as not loaded again.
	/// </summary>
	public class TabPageLadeToolkit
	{
		private readonly Dictionary<TabPage, MethodInvoker> loaders = new Dictionary<TabPage, MethodInvoker>();
		private readonly List<TabPage> reihenfolge = new List<TabPage>();
		private readonly HashSet<TabPage> geladen = new HashSet<TabPage>();

		public void Add(TabPage tab, MethodInvoker loader)
		{
			if (!loaders.ContainsKey(tab))
				reihenfolge.Add(tab);
			loaders[tab] = loader;
		}

		private void Laden(TabPage tab)
		{
			MethodInvoker loader;
			if (tab != null && loaders.TryGetValue(tab, out loader) && geladen.Add(tab))
				loader();
		}

		/// <summary>Loads the page each tab control shows, if it is not loaded yet.</summary>
		public void SichtbareTabpageAnzeigen()
		{
			foreach (TabPage tab in reihenfolge)
			{
				TabControl tc = tab.Parent as TabControl;
				if (tc != null && tc.SelectedTab == tab)
					Laden(tab);
			}
		}

		public void AlleTabpagesAufUngeladenZurücksetzen()
		{
			geladen.Clear();
		}

		public void AlleUngeladenenTabpagesLaden()
		{
			foreach (TabPage tab in reihenfolge)
				Laden(tab);
		}

		public void TabPageAlsNichtGeladenMarkieren(TabPage tab)
		{
			geladen.Remove(tab);
		}
	}
}
