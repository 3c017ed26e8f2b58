using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Fills the tabs of a mask: each tab's loader runs once per record, when the record is shown
	/// (or when its tab is selected, if it was not filled yet).
	/// </summary>
	public class TabLoader
	{
		private readonly Dictionary<TabPage, MethodInvoker> loaders = new Dictionary<TabPage, MethodInvoker>();
		private readonly List<TabControl> tabControls = new List<TabControl>();
		private readonly HashSet<TabPage> geladen = new HashSet<TabPage>();
		private readonly Func<bool> aktiv;

		/// <param name="aktiv">Whether there is a record to show.</param>
		public TabLoader(Func<bool> aktiv)
		{
			this.aktiv = aktiv;
		}

		public void Add(TabPage tab, MethodInvoker loader)
		{
			loaders[tab] = loader;
			TabControl tc = tab.Parent as TabControl;
			if (tc != null && !tabControls.Contains(tc))
			{
				tabControls.Add(tc);
				tc.SelectedIndexChanged += delegate { Laden(tc.SelectedTab); };
			}
		}

		/// <summary>A new record: every tab is filled again (the mask copies all its tabs' fields into the record).</summary>
		public void NeuLaden()
		{
			geladen.Clear();
			foreach (TabPage tab in new List<TabPage>(loaders.Keys))
				Laden(tab);
		}

		private void Laden(TabPage tab)
		{
			MethodInvoker loader;
			if (tab != null && aktiv() && loaders.TryGetValue(tab, out loader) && geladen.Add(tab))
				loader();
		}
	}
}
