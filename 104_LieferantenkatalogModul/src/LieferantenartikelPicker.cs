using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	/// <summary>Picks an item of a supplier's catalogue.</summary>
	public class LieferantenartikelPicker : FenvitoUserControl
	{
		/// <summary>The supplier whose catalogue is offered.</summary>
		public string Lieferant { get; set; }

		/// <summary>The chosen item, null when none is chosen.</summary>
		public Lieferantenartikel Lieferantenartikel { get; set; }
	}
}
