using System;

using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The position's stock withdrawals and the returns of numbered objects, which the withdrawal
	/// slip (Materialentnahmeschein) books and no piece of the first commit holds: the mirror of
	/// ProduktEinlagern/Materialrückgabe.
	/// </summary>
	public partial class FertigungsauftragPosition
	{
		/// <summary>
		/// Takes the quantity (production unit) of the position's material from the place: the
		/// place's stock falls by it in sales units, the position's withdrawn and actual quantity
		/// rise by it and the entry is marked done on the slip.
		/// </summary>
		public void Lagerentnahme(WertEinheit menge, LagerModul.LagerPlatz lagerplatz, Lagerverwaltung.Materialentnahmeschein schein, Lagerverwaltung.EntnahmeEinlagerungZuo zuo)
		{
			if (lagerplatz == null)
				throw new ApplicationException(Sprachtools.Translate("Für die Position {0} ist kein Lagerplatz festgelegt.", PositionsNummer));
			LagerBuchen(-InVkEinheit(menge), lagerplatz.ID);
			Entnommen(menge);
			if (zuo != null)
			{
				zuo.Menge = menge;
				zuo.LagerPlatzID = lagerplatz.ID;
				zuo.Materialschein = schein;
				zuo.IstEntnahme = true;
				zuo.WurdeDurchgeführt = true;
				zuo.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
				zuo.Bearbeiter = User.Current.ToString();
				zuo.Save();
			}
		}

		/// <summary>Customer-supplied material: taken from the place as above; the customer's stock is the place's (true: booked).</summary>
		public bool Lagerentnahme(WertEinheit menge, LagerModul.LagerPlatz lagerplatz, GeschäftspartnerModul.Geschäftspartner kunde, Lagerverwaltung.EntnahmeEinlagerungZuo zuo)
		{
			Lagerentnahme(menge, lagerplatz, zuo == null ? null : zuo.Materialschein, zuo);
			return true;
		}

		/// <summary>
		/// Takes a numbered stock object (the part split off, or the whole object when rest is
		/// null) for the position: the object is tied to the position, its quantity leaves stock
		/// and an entry with its numbers is written on the slip.
		/// </summary>
		public void Lagerentnahme(WertEinheit menge, LagerModul.LagerEinzelobjekt genommen, LagerModul.LagerEinzelobjekt rest, Lagerverwaltung.Materialentnahmeschein schein, int entnahmeVorschlagID)
		{
			int platzID = ObjektPlatz(genommen.ID != 0 ? genommen.ID : (rest == null ? 0 : rest.ID));
			if (platzID != 0)
				LagerBuchen(-InVkEinheit(menge), platzID);
			Entnommen(menge);
			Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new Lagerverwaltung.EntnahmeEinlagerungZuo(this, AuftragID, platzID, menge, schein == null ? 0 : schein.ID);
			zuo.EntnahmeVorschlagID = entnahmeVorschlagID;
			zuo.LagerEinzelobjektID = genommen.ID;
			zuo.Serial = genommen.Serial ?? "";
			zuo.Charge = genommen.Charge ?? "";
			zuo.IstEntnahme = true;
			zuo.WurdeDurchgeführt = true;
			zuo.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
			zuo.Bearbeiter = User.Current.ToString();
			zuo.Save();
		}

		/// <summary>Returns the whole numbered object to stock.</summary>
		public void NummerobjektEinlagern(LagerModul.LagerEinzelobjekt leo)
		{
			NummerobjektEinlagern(leo, leo.Menge);
		}

		/// <summary>Returns this quantity (sales units) of a numbered object to stock: the position's withdrawn quantity falls by it.</summary>
		public void NummerobjektEinlagern(LagerModul.LagerEinzelobjekt leo, decimal vkMenge)
		{
			int platzID = ObjektPlatz(leo.ID);
			if (platzID != 0)
				LagerBuchen(vkMenge, platzID);
			decimal ppsMenge = WaWiArtikel != null && WaWiArtikel.BasisArtikel != null ? WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(vkMenge) : vkMenge;
			Entnommen(new WertEinheit(-ppsMenge, SollMenge.AktEinheit));
		}

		/// <summary>Returns a remnant kept as a numbered object: its object goes back to stock with the remnant's quantity.</summary>
		public void ReststückMitNummernobjektEinlagern(ArtikelModul.Reststückverwaltung.Reststück rs)
		{
			LagerModul.LagerEinzelobjekt leo = new LagerModul.LagerEinzelobjekt(User.Current, rs.LagerEinzelobjektID);
			leo.FertigungsauftragpositionID = 0;
			leo.Save();
			NummerobjektEinlagern(leo, InVkEinheit(rs.MengePPS));
		}

		/// <summary>The quantity in the article's sales units (as the stock keeps it).</summary>
		private decimal InVkEinheit(WertEinheit menge)
		{
			if (WaWiArtikel == null || WaWiArtikel.BasisArtikel == null)
				return menge.Wert;
			return WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(WaWiArtikel.BasisArtikel.PPSEinheit == null ? menge.Wert : menge.ConvertTo(WaWiArtikel.BasisArtikel.PPSEinheit, true).Wert);
		}

		private static void LagerBuchen(decimal vkMenge, int lagerplatzID)
		{
			User.Current.Datenbankverbindung.nonquery("UPDATE lagerplatz SET fpMenge = fpMenge + @m WHERE LagerplatzID = @p",
				new Parameter("m", vkMenge), new Parameter("p", lagerplatzID));
		}

		/// <summary>The place a stock object lies on (0: none).</summary>
		private static int ObjektPlatz(int lagerEinzelobjektID)
		{
			if (lagerEinzelobjektID == 0)
				return 0;
			string platz = User.Current.Datenbankverbindung.gettext("SELECT LagerplatzID FROM lagereinzelobjekte WHERE LagereinzelobjekteID=@id", new Parameter("id", lagerEinzelobjektID));
			int id;
			return int.TryParse(platz, out id) ? id : 0;
		}

		/// <summary>Adds the quantity to the withdrawn and the actual quantity and stores them.</summary>
		private void Entnommen(WertEinheit menge)
		{
			Entnahme = Entnahme == null ? new WertEinheit(menge) : Entnahme + menge;
			IstMenge = IstMenge == null ? new WertEinheit(menge) : IstMenge + menge;
			SichereLagerstand();
		}
	}
}
