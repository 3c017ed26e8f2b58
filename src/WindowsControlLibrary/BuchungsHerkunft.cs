namespace WindowsControlLibrary
{
	/// <summary>
	/// Origins of bookings that the reports single out (column buchung.eHerkunft).
	/// </summary>
	public enum BuchungsHerkunft
	{
		/// <summary>The carry-forward bookings of the year-end close (Herkunft.SV).</summary>
		Jahreswechsel = Herkunft.SV
	}
}
