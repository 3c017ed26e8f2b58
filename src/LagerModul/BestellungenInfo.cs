using System;

namespace LagerModul
{
	/// <summary>One open purchase-order position of an article: its order number, delivery dates and the quantity still to come (sales units).</summary>
	public class BestellungenInfo
	{
		public string Belegnummer = "";
		public DateTime DateLieferdatum;
		/// <summary>Confirmed delivery date; DateTime's default when not confirmed.</summary>
		public DateTime DateBestätigt;
		public decimal WarenrestVKE;

		/// <summary>The confirmed date where there is one, else the requested delivery date.</summary>
		public DateTime DateLieferOderBestätigt
		{
			get { return DateBestätigt == new DateTime() ? DateLieferdatum : DateBestätigt; }
		}
	}
}
