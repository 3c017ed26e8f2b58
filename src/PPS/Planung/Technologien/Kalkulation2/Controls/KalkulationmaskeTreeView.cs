/*
 * Tree view that derives from PPSComponentTreeView; its only member is an empty constructor, so it
 * behaves exactly like its base.
 */
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;
using Benutzerverwaltung;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	public class KalkulationmaskeTreeView : PPSComponentTreeView
	{
		public KalkulationmaskeTreeView()
		{
		}
	}
}
