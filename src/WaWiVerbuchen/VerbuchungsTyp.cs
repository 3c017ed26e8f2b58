namespace WaWiVerbuchen
{
	/// <summary>Which invoices are posted: incoming or outgoing.</summary>
	public enum VerbuchungsTyp
	{
		REEingang,
		REAusgang
	}
}
