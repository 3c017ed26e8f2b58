using System;
using System.IO;

namespace WindowsControlLibrary
{
	/// <summary>A memory stream holding a copy of another stream, which also reads little-endian numbers.</summary>
	public class MemoryStreamEx : MemoryStream
	{
		public MemoryStreamEx(Stream source)
		{
			source.CopyTo(this);
			Position = 0;
		}

		/// <summary>The next count bytes (fewer at the end of the stream).</summary>
		public byte[] ReadBytes(int count)
		{
			byte[] b = new byte[Math.Max(0, Math.Min(count, Length - Position))];
			Read(b, 0, b.Length);
			return b;
		}

		/// <summary>The next four bytes as an Int32 (little-endian).</summary>
		public int ReadInt32()
		{
			byte[] b = new byte[4];
			if (Read(b, 0, 4) != 4)
				throw new EndOfStreamException();
			return BitConverter.ToInt32(b, 0);
		}
	}
}
