// Scaffold: the classes of 025_BuchungModul that joined code names, until that part joins.
using System;
using WindowsControlLibrary;
using GeschäftspartnerModul;

namespace BuchungModul
{
	public class OffenePosten
	{
		public OffenePosten(Benutzerverwaltung.User user, int opID) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public Geschäftspartner Geschäftspartner { get { throw new NotImplementedException(); } }
		public string BelegnummerFürVerwendungszweck { get { throw new NotImplementedException(); } }
		public FenvitoDate DatumBeleg { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal SkontoAbzug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal ZahlungsBetrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck3 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck4 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
