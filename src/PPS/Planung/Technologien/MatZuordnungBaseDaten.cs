/*
 * Holds one techposmatzuordnung row as plain fields. Load reads it by ID and returns null when no
 * row exists, while BaugruppenPosition.GetMatZuordnungBaseDaten fills the same fields from a
 * position in memory.
 */
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary;
using Benutzerverwaltung;
using ArtikelModul;
using System.Data;
using System.Data.Common;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Technologien
{
	public class MatZuordnungBaseDaten
	{
		public int TechPosMatZuordungID;
		public decimal EKP;
		public WertEinheit Lieferzeit;
		public int LieferantenID;
		public int TechnologieID;
		public int VariantenID;
		public bool IstTechPosition;
		public string Bezeichnung;
		public string Bemerkung;
		public WertEinheit MengeFix;
		public WertEinheit MengeVar;
		public PPS.Enumerations.MatBgBezug Bezug;
		public int OberTechnologieID;
		public bool IsKundenbeistellung;
		public int LagerplatzID;

		public static MatZuordnungBaseDaten Load(int id)
		{
			IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM techposmatzuordnung WHERE techposmatzuordnungid = " + id);
			try
			{
			
			if (!dr.Read())
				return null;

			MatZuordnungBaseDaten zddr = new MatZuordnungBaseDaten();

			zddr.TechPosMatZuordungID = id;
			
			zddr.EKP = dr.GetDecimal("fpEKP");
			zddr.Lieferzeit = dr.GetWertEinheit("fpLieferzeit");
			zddr.TechnologieID = dr.GetNullsafeInt("TechnologieID");
			zddr.VariantenID = dr.GetNullsafeInt("VariantenID");
			// A row without a variant counts as a technology position, which is why
			// BaugruppenPosition writes VariantenID 0.
			zddr.IstTechPosition = zddr.VariantenID == 0;
			zddr.Bezeichnung = dr.GetNullsafeString("aArtikelbezeichnung");
			zddr.Bemerkung = dr.GetNullsafeString("aBemerkung");
			zddr.MengeFix = dr.GetWertEinheit("fpMengeFix");
			zddr.MengeVar = dr.GetWertEinheit("fpMengeVar");
			zddr.Bezug = MatBgBezug.GetByID(dr.GetInt32("eBezug"));

			zddr.OberTechnologieID = dr.GetNullsafeInt("ObertechnologieID");
			// Only the stored value 1 counts as customer-supplied.
			zddr.IsKundenbeistellung = dr.GetInt16("bKundenbeistellung") == 1;

			zddr.LagerplatzID = dr.GetNullsafeInt("LagerPlatzID");

			return zddr;
			}
			finally
			{
				// Closing in finally also covers the early null return and any read error.
				dr.Close();
			}
		}
	}
}
