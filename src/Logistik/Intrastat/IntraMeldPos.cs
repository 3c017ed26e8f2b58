using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Logistik.Intrastat
{
	/// <summary>
	/// One position of an Intrastat report: a row of IntrastatMeldungsPositionen, taken from a
	/// purchase invoice or return or from a stock transfer, or loaded with the report. A new one is
	/// inserted by the report's save (its row is marked new), or here by Save.
	/// </summary>
	public class IntraMeldPos
	{
		/// <summary>The columns of IntrastatMeldungsPositionen a position writes.</summary>
		private static readonly string[] spalten =
		{
			"IntraMeldungsID", "aWarenNummer", "aWarenBezeichnung", "VersendungsBestimmungsLandID",
			"BestimmungsUrsprungsRegionID", "UrsprungsLandID", "GeschaeftsArtID", "Eigenmasse", "Menge",
			"RechnungsBetrag", "StatistischerWarenwert", "BelegTyp", "VariantenID", "EinkaufArtikelPositionenID",
			"InventurLagerBuchungID", "fpGewicht", "fpGewichtWE"
		};

		private readonly FenvitoDataRow row;
		private bool aktualisiertePos;

		/// <param name="row">The position's row.</param>
		/// <param name="neu">The position is new to the report: its row is to be inserted.</param>
		/// <param name="intraMeldungsID">The report it belongs to.</param>
		public IntraMeldPos(FenvitoDataRow row, bool neu, int intraMeldungsID)
		{
			this.row = row;
			if (neu)
				row.SetAdded();
			if (row["IntraMeldungsID"] == null)
				row["IntraMeldungsID"] = intraMeldungsID;
		}

		private decimal Zahl(string spalte)
		{
			object v = row[spalte];
			return v == null ? 0 : Convert.ToDecimal(v);
		}

		public int MeldungsPositionenID
		{
			get { return row.GetInt32("MeldungsPositionenID"); }
		}

		public string WarenBezeichnung
		{
			get { return row.GetString("aWarenBezeichnung"); }
		}

		/// <summary>The number of the business type.</summary>
		public int GeschaeftsArt
		{
			get { return row.GetInt32("GeschaeftsArtNr"); }
		}

		/// <summary>The Intrastat code of the country of dispatch or destination.</summary>
		public string VersendungsBestimmungsLand
		{
			get { return row.GetString("aVersendungsBestimmungsLand"); }
		}

		/// <summary>The Intrastat code of the country of origin.</summary>
		public string UrsprungsLand
		{
			get { return row.GetString("aUrsprungsLand"); }
		}

		/// <summary>The Intrastat code of the region of destination or origin.</summary>
		public string BestimmungsUrsprungsRegion
		{
			get { return row.GetString("aBestimmungsUrsprungsRegion"); }
		}

		public string WarenNummer
		{
			get { return row.GetString("aWarenNummer"); }
		}

		public decimal EigenMasse
		{
			get { return Zahl("Eigenmasse"); }
		}

		public decimal Menge
		{
			get { return Zahl("Menge"); }
		}

		public decimal RechnungsBetrag
		{
			get { return Zahl("RechnungsBetrag"); }
		}

		public decimal StatistischerWarenwert
		{
			get { return Zahl("StatistischerWarenwert"); }
		}

		/// <summary>The kind of the source document (an inbound stock transfer counts as a purchase invoice).</summary>
		public int BelegTyp
		{
			get { return row.GetInt32("BelegTyp"); }
		}

		/// <summary>Added to the report by its last update (the mask shows it highlighted).</summary>
		public bool AktualisiertePos
		{
			get { return aktualisiertePos; }
			set { aktualisiertePos = value; }
		}

		/// <summary>
		/// What the position was taken from: the purchase position ("E" + its ID) or the stock
		/// transfer ("U" + its ID); one source gives one position.
		/// </summary>
		public string Positionsschlüssel
		{
			get
			{
				if (row.GetInt32("EinkaufArtikelPositionenID") != 0)
					return "E" + row.GetInt32("EinkaufArtikelPositionenID");
				return "U" + row.GetInt32("InventurLagerBuchungID");
			}
		}

		/// <summary>Writes the position to IntrastatMeldungsPositionen (a new one gets its ID).</summary>
		/// <param name="eigeneTransaktion">Write it in a transaction of its own.</param>
		public void Save(bool eigeneTransaktion)
		{
			System.Collections.Generic.List<Parameter> werte = new System.Collections.Generic.List<Parameter>();
			foreach (string spalte in spalten)
				if (row.HasColumn(spalte) && row[spalte] != null)
					werte.Add(new Parameter(spalte, row[spalte]));
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			if (eigeneTransaktion)
				db.BeginTransaction();
			if (MeldungsPositionenID == 0)
				row["MeldungsPositionenID"] = db.InsertValues_ID("IntrastatMeldungsPositionen", werte.ToArray());
			else
				db.UpdateValues("IntrastatMeldungsPositionen", "MeldungsPositionenID=" + MeldungsPositionenID, werte.ToArray());
			if (eigeneTransaktion)
				db.Commit();
		}
	}
}
