using System;
using System.IO;
using Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The folders the documents of a tenant are kept in.</summary>
	public class DocPfad
	{
		private readonly string wurzel;

		public DocPfad(User user)
		{
			wurzel = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Fenvito"),
				user == null ? "" : user.Database);
		}

		/// <summary>The folder of the documents that belong to no module of their own.</summary>
		public string Allgemein
		{
			get { return Path.Combine(wurzel, "Allgemein"); }
		}
	}
}
