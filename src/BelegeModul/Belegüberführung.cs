using System.Windows.Forms;
using Benutzerverwaltung;

namespace BelegeModul
{
	/// <summary>
	/// Carries a document over into another (e.g. a receipt into a cash receipt): the target takes
	/// the source's partner, terms, currency, cost centres and a copy of each line.
	/// </summary>
	public class Belegüberführung
	{
		/// <summary>A new document of the type given, holding all of the source.</summary>
		/// <param name="owner">Window to ask in (none here: nothing is asked).</param>
		public IBeleg Komplettüberführung(Form owner, IBeleg quelle, BelegTyp zielTyp, bool alle, bool stillschweigend)
		{
			IBeleg ziel = Belege.BelegErzeugen(User.Current, zielTyp);
			ziel.QueryEditmode();
			ÜberführungStarten(owner, quelle, ÜberführungsTyp.Komplett, ziel, alle, stillschweigend);
			return ziel;
		}

		/// <summary>Takes header and lines of the source over into the target.</summary>
		public void ÜberführungStarten(Form owner, IBeleg quelle, ÜberführungsTyp typ, IBeleg ziel, bool alle, bool stillschweigend)
		{
			Beleg_aus_DB z = (Beleg_aus_DB)ziel;
			z.KopfÜbernehmen(quelle);
			foreach (IArtikelPosition p in quelle.ArtikelPositionen)
				z.PositionÜbernehmen(p);
		}
	}
}
