using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace KundenModul
{
	public class KundenFormular : FenvitoBaseForm
	{
		public GeschäftspartnerModul.GeschäftspartnerSuchPanel ucSuchPanel = new GeschäftspartnerModul.GeschäftspartnerSuchPanel();

		public KundenFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "KundenFormular";
			Controls.Add(ucSuchPanel);
		}

		/// <summary>Opens the mask, searching for the customer with this number.</summary>
		public KundenFormular(bool suche, string suchbegriff) : this()
		{
		}
	}
}
