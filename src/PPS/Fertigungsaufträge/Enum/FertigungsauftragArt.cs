using System;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Kind of a production order (column fertigungsauftrag.eArt) with the short sign shown before
	/// its number: 0 customer order "FA", 1 stock order "LA", 2 sub-order "UA" (as the reports
	/// spell them out). No part of the first commit holds it.
	/// </summary>
	public class FertigungsauftragArt : EnumWrapper
	{
		private string kürzel;

		private FertigungsauftragArt(int val, string bez, string kürzel) : base(val, bez) { this.kürzel = kürzel; }

		public string Kürzel { get { return kürzel; } }

		public static FertigungsauftragArt[] GetValues()
		{
			return (FertigungsauftragArt[]) GetValues(typeof(FertigungsauftragArt));
		}

		public static FertigungsauftragArt GetByID(int val)
		{
			return (FertigungsauftragArt) GetByID(typeof(FertigungsauftragArt), val);
		}

		public static string GetAuftragArtKürzel(int val)
		{
			FertigungsauftragArt art = GetByID(val);
			return art == null ? "" : art.Kürzel;
		}

		public static readonly FertigungsauftragArt Kundenauftrag = new FertigungsauftragArt(0, "Kundenauftrag", "FA");
		public static readonly FertigungsauftragArt Lagerauftrag = new FertigungsauftragArt(1, "Lagerauftrag", "LA");
		public static readonly FertigungsauftragArt Unterauftrag = new FertigungsauftragArt(2, "Unterauftrag", "UA");
	}
}
