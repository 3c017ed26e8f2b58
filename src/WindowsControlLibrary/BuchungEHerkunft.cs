namespace WindowsControlLibrary
{
	/// <summary>Origins of bookings the account totals single out (column buchung.eHerkunft).</summary>
	public enum BuchungEHerkunft
	{
		/// <summary>The opening bookings of a fiscal year, carried forward at the year-end close (Herkunft.SV).</summary>
		Jahreseroeffnung = Herkunft.SV
	}
}
