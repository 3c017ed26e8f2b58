namespace LagerModul
{
	/// <summary>The kind of stock items asked for among an item's relatives.</summary>
	public enum LEOTyp
	{
		/// <summary>Items still in stock.</summary>
		LagerEinzelobjekt
	}
}
