using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>The graduated prices (table rabatte) of an article.</summary>
	public class RabattCollection
	{
		private readonly ArrayList rabatte = new ArrayList();

		public ArrayList Rabatte
		{
			get { return rabatte; }
		}

		/// <summary>The purchase prices of the variant whose from-quantity is reached by menge, of every supplier.</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool nurHauptlieferant)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, nurHauptlieferant, 0);
		}

		/// <summary>The same of one supplier (0: every supplier).</summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool nurHauptlieferant, int lieferantID)
		{
			RabattCollection rc = new RabattCollection();
			string sql = "SELECT RabatteID, LieferantID, fpMenge, fpLieferzeit, fpLieferzeitWE FROM rabatte WHERE VariantenID=@v AND fpMenge<=@m";
			if (lieferantID != 0)
				sql += " AND LieferantID=@l";
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY fpMenge",
				new Parameter("v", artikel.VariantenID), new Parameter("m", menge), new Parameter("l", lieferantID)))
			{
				while (rd.Read())
				{
					Rabatt r = new Rabatt();
					r.ID = rd.GetInt32("RabatteID");
					r.LieferantID = rd.GetNullsafeInt("LieferantID");
					r.Menge = rd.GetDecimal("fpMenge");
					r.Lieferzeit = WE.GetWertEinheit((IDataReaderEx)rd, "fpLieferzeit");
					rc.rabatte.Add(r);
				}
			}
			return rc;
		}
	}
}
