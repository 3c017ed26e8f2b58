using System;
using System.IO;

namespace WindowsControlLibrary.Bzip2
{
	/// <summary>
	/// bzip2 compression of whole buffers (stored print-form templates). The last call's result is
	/// kept per thread: 0 for success, -1 when the data could not be (de)compressed.
	/// </summary>
	public static class BzipStream
	{
		[ThreadStatic] private static int lastError;

		public static int GetLastError()
		{
			return lastError;
		}

		public static byte[] Compress(byte[] buffer, int blockSize)
		{
			try
			{
				using (MemoryStream output = new MemoryStream())
				{
					using (ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream bz = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(output, blockSize))
					{
						bz.IsStreamOwner = false;
						bz.Write(buffer, 0, buffer.Length);
					}
					lastError = 0;
					return output.ToArray();
				}
			}
			catch (Exception)
			{
				lastError = -1;
				return null;
			}
		}

		public static byte[] Decompress(byte[] buffer)
		{
			try
			{
				using (MemoryStream output = new MemoryStream())
				{
					ICSharpCode.SharpZipLib.BZip2.BZip2.Decompress(new MemoryStream(buffer), output, false);
					lastError = 0;
					return output.ToArray();
				}
			}
			catch (Exception)
			{
				lastError = -1;
				return null;
			}
		}
	}
}
