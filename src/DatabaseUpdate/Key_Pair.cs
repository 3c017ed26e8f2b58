namespace DatabaseUpdate
{
	/// <summary>A KeyDef of the new database (N) and its counterpart in the old one (A).</summary>
	public struct Key_Pair
	{
		public KeyDef N;
		public KeyDef A;
		public StatusTag Tag;
	}
}
