using Benutzerverwaltung;
using BelegeModul;
using WindowsControlLibrary;

namespace VerkaufsModul
{
	/// <summary>
	/// A stored document of the order kind (einkaufbeleg) with the delivery date confirmed to the
	/// customer (dateLiefertermin).
	/// </summary>
	public abstract class AuftragBase : Beleg_aus_DB
	{
		protected AuftragBase(User user, int belegID) : base(user, belegID)
		{
		}

		protected AuftragBase(User user, BelegTyp typ) : base(user, typ)
		{
		}

		/// <summary>The confirmed delivery date; while none is stored, the document's date.</summary>
		public FenvitoDate LiefertermIstAuftragsbestätigungsdatum
		{
			get
			{
				FenvitoDate d = null;
				using (IDataReaderEx rd = Bearbeiter.Datenbankverbindung.getResultReaderEx(
					"SELECT dateLiefertermin FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", ID)))
					if (rd.Read())
						d = rd.GetFenvitoDate("dateLiefertermin");
				return d ?? BelegDatum;
			}
		}
	}
}
