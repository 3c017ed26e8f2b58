using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>The search panel of the customer and supplier masks, with the list of contact persons.</summary>
	public class GeschäftspartnerSuchPanel : SuchPanel
	{
		public FenvitoListView lvAnsp = new FenvitoListView();

		public GeschäftspartnerSuchPanel()
		{
			lvAnsp.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(lvAnsp);
		}
	}
}
