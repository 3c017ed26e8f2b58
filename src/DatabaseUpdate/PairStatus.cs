using System;

namespace DatabaseUpdate
{
	/// <summary>Which parts of a table pair are equal in both databases; Full: all of them.</summary>
	[Flags]
	public enum PairStatus
	{
		None = 0,
		Table = 1,
		Fields = 2,
		KeyIdx = 4,
		Constr = 8,
		Full = Table | Fields | KeyIdx | Constr
	}
}
