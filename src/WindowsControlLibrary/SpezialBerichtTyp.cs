namespace WindowsControlLibrary
{
	/// <summary>The kinds of stored special reports (PPSBericht.eTyp).</summary>
	public enum SpezialBerichtTyp
	{
		ArbeitsgangBericht = 1,
		NullFixkostenAGBericht = 2,
		FLBestellungenBericht = 3
	}
}
