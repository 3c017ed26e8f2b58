namespace WindowsControlLibrary
{
	/// <summary>
	/// What a printed barcode stands for: the barcode is the member's name followed by the
	/// record's ID (e.g. "PPS_Arbeitsgang17").
	/// </summary>
	public enum BarcodeEnum
	{
		/// <summary>A production order on its wage slip.</summary>
		PPS_FEAuftragLohn,
		/// <summary>An operation.</summary>
		PPS_Arbeitsgang
	}
}
