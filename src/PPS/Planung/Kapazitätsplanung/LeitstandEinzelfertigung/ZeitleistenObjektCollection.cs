using System;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>The cells of the time bar in time order, the whole time line's width, and the cells visible at a scroll position.</summary>
	public class ZeitleistenObjektCollection : List<ZeitleistenObjekt>, IDisposable
	{
		/// <summary>Width of the whole time line in pixels.</summary>
		public int Width { get; set; }

		public int AnzeigeBereichStartIndex { get; private set; }
		public int AnzeigeBereichEndeIndex { get; private set; } = -1;

		/// <summary>Finds the cells that lie (in part) in the visible width from offsetX; false when there are none.</summary>
		public bool ErmittleAnzeigeBereich(int offsetX, int width)
		{
			AnzeigeBereichStartIndex = 0;
			AnzeigeBereichEndeIndex = -1;
			int start = -1;
			for (int i = 0; i < Count; i++)
			{
				ZeitleistenObjekt z = this[i];
				if (z.X + z.Width < offsetX)
					continue;
				if (z.X > offsetX + width)
					break;
				if (start < 0)
					start = i;
				AnzeigeBereichEndeIndex = i;
			}
			if (start < 0)
				return false;
			AnzeigeBereichStartIndex = start;
			return true;
		}

		public void Dispose()
		{
			foreach (ZeitleistenObjekt z in this)
				z.Dispose();
			Clear();
		}
	}
}
