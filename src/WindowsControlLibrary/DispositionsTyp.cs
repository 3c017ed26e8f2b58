namespace WindowsControlLibrary
{
	/// <summary>How an article's demand is planned (column eDispositionsTyp of table varianten).</summary>
	public enum DispositionsTyp
	{
		Bestelldisposition = 1
	}
}
