namespace WindowsControlLibrary
{
	/// <summary>Origins of bookings the VAT reports leave out (column buchung.eHerkunft).</summary>
	public enum enumBuchungsHerkunftWrapper
	{
		/// <summary>The carry-forward bookings of the year-end close (Herkunft.SV).</summary>
		Auswahlverfahren = Herkunft.SV
	}
}
