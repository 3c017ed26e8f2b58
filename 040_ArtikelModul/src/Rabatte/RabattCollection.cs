using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>The graduated prices (table rabatte) of an article or a technology position, as their row keys.</summary>
	public class RabattCollection : ArrayList
	{
		/// <summary>The graduated prices stored for the technology position (an outsourced operation's prices).</summary>
		public static RabattCollection TechnologiePositionStaffelpreise(int techPosID)
		{
			RabattCollection rc = new RabattCollection();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT RabatteID FROM rabatte WHERE TechPosID=@t ORDER BY RabatteID", new Parameter("t", techPosID)))
			{
				while (rd.Read())
					rc.Add(rd.GetInt32("RabatteID"));
			}
			return rc;
		}
	}
}
