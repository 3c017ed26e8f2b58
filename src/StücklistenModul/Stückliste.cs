using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>A bill of materials (table stuecklisten) with its positions (table Stklst_Positionen); locked while it is edited.</summary>
	public class Stückliste : IEnumerable
	{
		private DataRowLocker locker;
		private int id;
		private readonly ArrayList positionen = new ArrayList();
		private StücklistenPositionenTabelle tabelle;

		/// <summary>A new list, not stored yet, made today.</summary>
		public Stückliste(DB_Connection db)
		{
			SL_Datum = DateTime.Today;
		}

		/// <summary>The stored list with this key and its positions.</summary>
		public Stückliste(DB_Connection db, int id)
		{
			this.id = id;
			locker = new DataRowLocker(User.Current, "Stuecklisten", "StuecklistenID", id);
			using (IDataReaderEx rd = db.getResultReaderEx("SELECT * FROM stuecklisten WHERE StuecklistenID=@id", new Parameter("id", id)))
			{
				if (rd.Read())
				{
					SL_Nummer = rd.GetString("aNummer");
					SL_Bezeichnung = rd.GetString("aBezeichnung");
					SL_Bemerkung = rd.GetString("aBemerkung");
					SL_LangtextID = rd.GetNullsafeInt("LangtextID");
					SL_StSchl_VK = rd.GetNullsafeInt("StSchl_VK");
					SL_PreislisteID = rd.GetInt32("PreislisteID");
					SL_Netto = rd.GetDecimal("fpNetto");
					SL_EkPreis = rd.GetDecimal("fpEkPreis");
					SL_LohnminutenSumme = rd.GetDecimal("fpLohnminutenSumme");
					SL_Lohnkostensatz = rd.GetDecimal("fpLohnkostensatz");
					SL_GsLohnkosten = rd.GetDecimal("fpGsLohnkosten");
					SL_Datum = rd.IsDBNull("dateDatum") ? DateTime.MinValue : rd.GetDateTime("dateDatum");
					SL_KostenstelleID = rd.GetNullsafeInt("KostenstelleID");
					SL_KostenträgerID = rd.GetNullsafeInt("KostentraegerID");
				}
			}
			using (IDataReaderEx rd = db.getResultReaderEx("SELECT * FROM Stklst_Positionen WHERE StuecklistenID=@id ORDER BY iPosition", new Parameter("id", id)))
				while (rd.Read())
					positionen.Add(new StücklistenPosition(this, rd));
		}

		public int ID { get { return id; } }

		public string SL_Nummer { get; set; } = "";
		public string SL_Bezeichnung { get; set; } = "";
		public string SL_Bemerkung { get; set; } = "";
		/// <summary>The long text (textzuordnung, 0: none).</summary>
		public int SL_LangtextID { get; set; }
		/// <summary>The sales tax key the positions start with.</summary>
		public int SL_StSchl_VK { get; set; }
		/// <summary>Which of an article's six prices (0-5) the positions take.</summary>
		public int SL_PreislisteID { get; set; }
		/// <summary>The net value and the purchase value of the positions.</summary>
		public decimal SL_Netto { get; set; }
		public decimal SL_EkPreis { get; set; }
		/// <summary>The labour minutes of all positions, the labour cost rate (per hour) and the labour costs.</summary>
		public decimal SL_LohnminutenSumme { get; set; }
		public decimal SL_Lohnkostensatz { get; set; }
		public decimal SL_GsLohnkosten { get; set; }
		/// <summary>The day the list was made (MinValue: none).</summary>
		public DateTime SL_Datum { get; set; }
		public int SL_KostenstelleID { get; set; }
		public int SL_KostenträgerID { get; set; }

		/// <summary>
		/// The list's articles with the quantities for mengeVar (variable) and mengeFix (fixed) lists:
		/// the position's quantity times these, in sales units and in the article's production unit.
		/// Text and free-text positions are left out; with unterstücklisten the articles of the lists
		/// in the list are taken too (their quantities times the position's).
		/// </summary>
		public System.Collections.Generic.List<ArtikelMenge> ZuStammartikelliste(decimal mengeVar, decimal mengeFix, bool istKundenbeistellung, bool unterstücklisten)
		{
			System.Collections.Generic.List<ArtikelMenge> liste = new System.Collections.Generic.List<ArtikelMenge>();
			foreach (StücklistenPosition p in positionen)
			{
				if (p.Art == BelegeModul.PositionsTyp.Stückliste && unterstücklisten && p.ArtikelID > 0)
					liste.AddRange(new Stückliste(User.Current.Datenbankverbindung, p.ArtikelID).ZuStammartikelliste(mengeVar * p.Menge, mengeFix * p.Menge, istKundenbeistellung, true));
				if (p.Art != BelegeModul.PositionsTyp.Artikel || p.ArtikelID <= 0)
					continue;
				ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(p.ArtikelID);
				ArtikelMenge am = new ArtikelMenge();
				am.Artikel = artikel;
				am.Bemerkung = p.Beschreibung;
				am.IstKundenbeistellung = istKundenbeistellung;
				am.Meldungspräfix = Fenvito.Globalization.Sprachtools.Translate("Position {0} ({1}): ", p.Position, artikel.Artikelnummer);
				am.MengeVarVKE = p.Menge * mengeVar;
				am.MengeFixVKE = p.Menge * mengeFix;
				ArtikelModul.BasisArtikel ba = artikel.BasisArtikel;
				am.MengeVarPPS = new WertEinheit(ba.VkEinheitZuPpsEinheit(am.MengeVarVKE), ba.PPSEinheit);
				am.MengeFixPPS = new WertEinheit(ba.VkEinheitZuPpsEinheit(am.MengeFixVKE), ba.PPSEinheit);
				liste.Add(am);
			}
			return liste;
		}

		/// <summary>Takes a new position into the list (its constructor calls this).</summary>
		internal void Hinzufügen(StücklistenPosition position)
		{
			positionen.Add(position);
		}

		/// <summary>The cursor over the positions, and the position under it.</summary>
		public StücklistenPositionenTabelle DataTable
		{
			get { return tabelle ?? (tabelle = new StücklistenPositionenTabelle(positionen)); }
		}

		public StücklistenPosition Current { get { return DataTable.Current; } }

		public IEnumerator GetEnumerator()
		{
			return positionen.GetEnumerator();
		}

		public bool QueryEditmode()
		{
			return locker == null || locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			if (locker != null)
				locker.LeaveEditmode();
		}

		/// <summary>Writes the list (a new one gets its row) and its positions.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("aNummer", SL_Nummer), new Parameter("aBezeichnung", SL_Bezeichnung), new Parameter("aBemerkung", SL_Bemerkung),
				new Parameter("LangtextID", DB_Connection.NullsafeInt(SL_LangtextID)), new Parameter("StSchl_VK", DB_Connection.NullsafeInt(SL_StSchl_VK)),
				new Parameter("PreislisteID", SL_PreislisteID), new Parameter("fpNetto", SL_Netto), new Parameter("fpEkPreis", SL_EkPreis),
				new Parameter("fpLohnminutenSumme", SL_LohnminutenSumme), new Parameter("fpLohnkostensatz", SL_Lohnkostensatz), new Parameter("fpGsLohnkosten", SL_GsLohnkosten),
				new Parameter("dateDatum", SL_Datum == DateTime.MinValue ? (object)DBNull.Value : SL_Datum),
				new Parameter("KostenstelleID", DB_Connection.NullsafeInt(SL_KostenstelleID)), new Parameter("KostentraegerID", DB_Connection.NullsafeInt(SL_KostenträgerID)) };
			if (id == 0)
			{
				id = db.InsertValues_ID("stuecklisten", werte);
				locker = new DataRowLocker(User.Current, "Stuecklisten", "StuecklistenID", id);
			}
			else
				db.UpdateValues("stuecklisten", "StuecklistenID=" + id, werte);
			foreach (StücklistenPosition p in positionen)
				p.Save(id);
		}
	}
}
