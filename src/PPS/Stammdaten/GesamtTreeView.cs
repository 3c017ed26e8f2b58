using System.Collections.Generic;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PPS.Stammdaten
{
	/// <summary>
	/// The whole resource tree: the work areas, each with the resources assigned to it (their
	/// headers' number and name; a node's Tag holds the work area's or the header's ID). Setting
	/// the user loads it.
	/// </summary>
	public class GesamtTreeView : TreeView
	{
		private User user;

		public User User
		{
			get { return user; }
			set
			{
				user = value;
				Nodes.Clear();
				if (value == null)
					return;
				Dictionary<int, TreeNode> bereiche = new Dictionary<int, TreeNode>();
				using (IDataReaderEx rd = value.Datenbankverbindung.getResultReaderEx("SELECT WerkbereichID, aWerkBereichNummer, aBezeichnung FROM Werkbereich ORDER BY aWerkBereichNummer"))
					while (rd.Read())
					{
						TreeNode n = new TreeNode(rd.GetString("aWerkBereichNummer") + " " + rd.GetString("aBezeichnung"));
						n.Tag = rd.GetInt32("WerkbereichID");
						bereiche[(int)n.Tag] = n;
						Nodes.Add(n);
					}
				using (IDataReaderEx rd = value.Datenbankverbindung.getResultReaderEx("SELECT RessourcenHeaderID, aNummer, aBezeichnung, werkbereichID FROM RessourcenHeader ORDER BY aNummer"))
					while (rd.Read())
					{
						TreeNode bereich;
						if (!bereiche.TryGetValue(rd.GetNullsafeInt("werkbereichID"), out bereich))
							continue;
						TreeNode n = new TreeNode(rd.GetString("aNummer") + " " + rd.GetString("aBezeichnung"));
						n.Tag = rd.GetInt32("RessourcenHeaderID");
						bereich.Nodes.Add(n);
					}
			}
		}
	}
}
