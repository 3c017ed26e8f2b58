using System.IO;
using System.Text;

namespace WindowsControlLibrary
{
	/// <summary>Helpers for file names.</summary>
	public static class FileSupport
	{
		/// <summary>The name with every character a file name can't hold replaced by <paramref name="replacement"/>.</summary>
		public static string GetValidFilename(string name, char replacement)
		{
			StringBuilder sb = new StringBuilder(name);
			foreach (char c in Path.GetInvalidFileNameChars())
				sb.Replace(c, replacement);
			foreach (char c in new char[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' })
				sb.Replace(c, replacement);
			return sb.ToString();
		}
	}
}
