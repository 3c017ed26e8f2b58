using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>An article variant (table varianten): its purchase price and its master record.</summary>
	public class Artikel
	{
		private decimal ekp;
		private BasisArtikel basisArtikel;

		private Artikel()
		{
		}

		/// <summary>Loads the variant; null when there is none of that ID.</summary>
		public static Artikel Load(int variantenID)
		{
			User user = User.Current;
			IList row = user.Datenbankverbindung.getSingleRow("SELECT BasisArtikelID, fpEKP FROM varianten WHERE VariantenID=" + variantenID);
			if (row == null)
				return null;
			Artikel a = new Artikel();
			a.ekp = row[1] is DBNull ? 0m : Convert.ToDecimal(row[1]);
#pragma warning disable 0618
			a.basisArtikel = new BasisArtikel(user, Convert.ToInt32(row[0]));
#pragma warning restore 0618
			return a;
		}

		/// <summary>The purchase price.</summary>
		public decimal EKP { get { return ekp; } }

		public BasisArtikel BasisArtikel { get { return basisArtikel; } }
	}
}
