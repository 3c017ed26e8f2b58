namespace DatabaseUpdate
{
	/// <summary>A FieldDef of the new database (N) and its counterpart in the old one (A).</summary>
	public struct Field_Pair
	{
		public FieldDef N;
		public FieldDef A;
		public StatusTag Tag;
	}
}
