using System;
using CallaTia;

namespace WindowsControlLibrary
{
	/// <summary>The permissions on a mask's records: the rights code (role) under a licence.</summary>
	public class DatensatzPermSet : IDisposable
	{
		private readonly string rolle;
		private readonly LizenzTyp lizenzTyp;
		private readonly bool nurLesen;

		public DatensatzPermSet(string rolle, LizenzTyp lizenzTyp, bool nurLesen)
		{
			this.rolle = rolle;
			this.lizenzTyp = lizenzTyp;
			this.nurLesen = nurLesen;
		}

		/// <summary>New records may be created (not a read-only rights code).</summary>
		public bool New { get { return !nurLesen; } }

		/// <summary>The records may be shown (the mask is open under its rights code).</summary>
		public bool Read { get { return true; } }

		public bool Edit { get { return !nurLesen; } }

		public bool Delete { get { return !nurLesen; } }

		public void Dispose()
		{
		}
	}
}
