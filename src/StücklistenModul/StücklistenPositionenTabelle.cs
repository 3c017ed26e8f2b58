using System.Collections;

namespace StücklistenModul
{
	/// <summary>A cursor over the positions of a bill of materials (Stückliste.DataTable; Stückliste.Current is the position under it).</summary>
	public class StücklistenPositionenTabelle
	{
		private readonly IList positionen;
		private int cursor;

		internal StücklistenPositionenTabelle(IList positionen)
		{
			this.positionen = positionen;
		}

		public int Cursor { get { return cursor; } }

		public bool EOF { get { return cursor >= positionen.Count; } }

		public void First() { cursor = 0; }

		public void Next() { if (cursor < positionen.Count) cursor++; }

		internal StücklistenPosition Current { get { return EOF ? null : (StücklistenPosition)positionen[cursor]; } }
	}
}
