using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace InventurModul
{
	public class InventurFormular : FenvitoBaseForm
	{
		public InventurFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Inventur";
		}

		/// <summary>The stock movements are corrected by the counted quantities.</summary>
		public bool LbwKorrigieren;
	}
}
