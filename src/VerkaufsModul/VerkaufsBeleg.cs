using System.Collections.Generic;
using Benutzerverwaltung;
using BelegeModul;

namespace VerkaufsModul
{
	/// <summary>
	/// A sales document (order, invoice …) of the given type: a stored document (einkaufbeleg)
	/// with its lines and its delivery addresses (table bestellunglieferanschriften).
	/// </summary>
	public class VerkaufsBeleg : AuftragBase
	{
		/// <summary>A new document of the type, stored at once.</summary>
		public VerkaufsBeleg(User user, BelegTyp belegTyp) : base(user, belegTyp)
		{
		}

		/// <summary>The stored document with this key.</summary>
		public VerkaufsBeleg(User user, int belegID) : base(user, belegID)
		{
		}

		/// <summary>The delivery addresses stored for the document.</summary>
		public List<Lieferanschrift> Lieferanschriften
		{
			get { return Lieferanschrift.LadeAlle(this); }
		}

		/// <summary>
		/// The customer's order with this second number (the customer's order number), or null;
		/// more than one such order is an error.
		/// </summary>
		public static VerkaufsBeleg LadeAuftrag(string belegNummer2, int kundenID)
		{
			User user = User.Current;
			System.Collections.IList ids = user.Datenbankverbindung.getSingleColumn(
				"SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=@typ AND aBelegNummer2=@nr AND GeschaeftspartnerID=@kd ORDER BY BelegID",
				new WindowsControlLibrary.Parameter("typ", (int)BelegTyp.KundenAuftrag),
				new WindowsControlLibrary.Parameter("nr", belegNummer2),
				new WindowsControlLibrary.Parameter("kd", kundenID));
			if (ids.Count == 0)
				return null;
			if (ids.Count > 1)
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Auftragsnummer {0} ist mehreren Aufträgen zugeordnet.", belegNummer2));
			return new VerkaufsBeleg(user, System.Convert.ToInt32(ids[0]));
		}
	}
}
