using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LieferantenModul
{
	public class LieferantenFormular : FenvitoBaseForm
	{
		public GeschäftspartnerModul.GeschäftspartnerSuchPanel ucSuchPanel = new GeschäftspartnerModul.GeschäftspartnerSuchPanel();

		public LieferantenFormular(LieferantenTyp lieferantenTyp) : base(LizenzTyp.WaWi, "")
		{
			Text = "LieferantenFormular";
			Controls.Add(ucSuchPanel);
		}

		/// <summary>Opens the mask, searching for the supplier with this number.</summary>
		public LieferantenFormular(LieferantenTyp lieferantenTyp, bool suche, string suchbegriff) : this(lieferantenTyp)
		{
		}
	}
}
