using System;

namespace VDA
{
	/// <summary>One delivery date and quantity of a call-off.</summary>
	public interface IVDAabrufdatum
	{
		DateTime LieferVon { get; }
		DateTime LieferBis { get; }
		int Menge { get; }
		VDAdatumSchlüssel DatumSchlüssel { get; }
		string Meldung { get; set; }
		IVDA4905Ordnungssatz Satz { get; }
		BelegeModul.IArtikelPosition BelegPos { get; set; }
	}
}
