namespace FormularModul
{
	/// <summary>
	/// The report kernel and viewer a document belongs to: the ActiveX viewer ("A"), the .NET
	/// viewer ("N") or the older .NET kernel ("$"); UnDef for a holder of unknown origin.
	/// </summary>
	public enum CRViewerType
	{
		UnDef = 0,
		ActiveX = 1,
		dotNet = 2,
		Obsolete_dotNet = 3,
		Desktop = dotNet
	}
}
