namespace DatabaseUpdate
{
	/// <summary>A ConstraintDef of the new database (N) and its counterpart in the old one (A).</summary>
	public struct Constraint_Pair
	{
		public ConstraintDef N;
		public ConstraintDef A;
		public StatusTag Tag;
	}
}
