using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// The lines of a document shown for carrying them over into a target document; one item a line.
	/// </summary>
	public class ÜberführungsListView : FenvitoListView
	{
		/// <summary>The document whose lines are listed.</summary>
		public IBeleg CurrentBeleg { get; set; }

		/// <summary>The document the lines are carried into.</summary>
		public IBeleg Zielbeleg { get; set; }

		public bool EnablePositionsTextBoxen { get; set; }

		/// <summary>Lists the lines of the document (none for null).</summary>
		public void SetAktuellerBeleg(IBeleg beleg)
		{
			CurrentBeleg = beleg;
			BeginUpdate();
			try
			{
				Items.Clear();
				if (beleg == null)
					return;
				for (int i = 0; i < beleg.Positionen.Count; i++)
				{
					IPosition p = beleg.Positionen[i];
					ListViewItem lvi = new ListViewItem(p.ToString());
					lvi.Tag = p;
					Items.Add(lvi);
				}
			}
			finally
			{
				EndUpdate();
			}
		}
	}
}
