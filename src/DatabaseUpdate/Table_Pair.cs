namespace DatabaseUpdate
{
	/// <summary>A table of the new database (N), its counterpart in the old one (A) and their compared parts.</summary>
	public struct Table_Pair
	{
		public TableDef N;
		public TableDef A;
		public StatusTag Tag;
		public Field_Pair[] FP;
		public Key_Pair[] KP;
		public Constraint_Pair[] CP;
		public PairStatus PStat;
	}
}
