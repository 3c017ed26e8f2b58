namespace WindowsControlLibrary
{
	/// <summary>The extended licence features (CallaTia.Lizenzen.CheckExtendedFeature) the masks ask for by name.</summary>
	public static class FenvitoExtendedFeature
	{
		/// <summary>The extended technology options (the transfer text and its options, feature 2).</summary>
		public const int Total = 2;
	}
}
