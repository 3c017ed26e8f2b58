using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegVerbuchen
{
	/// <summary>
	/// The screen that posts the finished documents of one trade area (purchase or sales): the
	/// list of documents (BelegeSuchPanel) restricted to that area.
	/// </summary>
	public class BelegVerbuchenFormBase : FenvitoBaseForm
	{
		protected readonly WaWiBereich bereich;
		protected BelegeSuchPanel ucSuchPanel;

		public BelegVerbuchenFormBase(User user, WaWiBereich bereich)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			this.bereich = bereich;
			ucSuchPanel = new BelegeSuchPanel();
			ucSuchPanel.Bereich = bereich;
			ucSuchPanel.Dock = DockStyle.Fill;
			Controls.Add(ucSuchPanel);
		}

		/// <summary>Puts the focus into the document list's search field.</summary>
		public void FocusSetzen()
		{
			ucSuchPanel.SuchfeldFokussieren();
		}
	}
}
