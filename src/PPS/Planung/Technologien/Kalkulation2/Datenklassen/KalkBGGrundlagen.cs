/*
 * Two persisted calculation records, each attached to a KalkAGGrundlagen parent. One holds a
 * resource's setup and run cost rates plus a fixed cost. The other holds an assembly's variable
 * and fixed quantity, purchase price, supply kind and supplier and catalog links. Each writes its
 * fields to columns in GetSaveFields and reads them back under the same names in LoadFields, so
 * the two lists must stay in step when a column is added. The assembly record loads its
 * KalkAGGrundlagen children by its own ID on first use. Both offer a ToString overload that builds
 * a formula line from quantities the caller passes in, with decimal places taken from
 * FenvitoEinrichtung settings.
 */
using System;
using System.Text;
using System.Collections;

using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using Fenvito.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary.SpecialControls;

using PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
	#region KalkResGrundlagen

	/// <summary>
	/// Only the fields listed in GetSaveFields are persisted, so KostenRüsten, KostenBearbeiten,
	/// AnzahlRessourcen and Nachkalkuliert are neither stored nor read by LoadFields and hold only
	/// what a caller sets in memory.
	/// </summary>
	public class KalkResGrundlagen: FenvitoDatenklasse
	{
		private StrukturTyp resTyp;
		private bool isRüster;
		private bool isBearbeiter;
		/// <summary>
		/// Setup cost rate from column fpKostenTaMin; ToString divides it by 60 and labels the
		/// result €/s.
		/// </summary>
		private decimal kostenTA; // €
		private decimal kostenTS; // €
		/// <summary>
		/// Added once to the run line in ToString, not multiplied by the number of runs.
		/// </summary>
		private decimal kostenFix; // pro Ausbringung
		private int anzahlRessourcen;
		private int kalkAGGrundlagenID;
		private decimal kostenRüsten;
		private decimal kostenBearbeiten;

        //Bestimmt ob erhobene Betriebskosten pro Ressource
        //Bestandteil der Nachkalkulation sind (nur über Zeit erhoben!, d.h. keine Fixkosten)
        public bool Nachkalkuliert = false;

		public decimal KostenRüsten
		{
			get{ return kostenRüsten; }
			set{ kostenRüsten = value; }
		}

		public decimal KostenBearbeiten
		{
			get{ return kostenBearbeiten; }
			set{ kostenBearbeiten = value; }
		}

		public string Bezeichnung
		{
			get{ return bezeichnung; }
			set{ bezeichnung = value; }
		}

		public string Nummer
		{
			get{ return nummer; }
			set{ nummer = value; }
		}

		public StrukturTyp RessourcenTyp
		{
			get{ return resTyp; }
			set{ resTyp = value; }
		}

		public bool IsRüster
		{
			get{ return isRüster; }
			set{ isRüster = value; }
		}

		public bool IsBearbeiter
		{
			get{ return isBearbeiter; }
			set{ isBearbeiter = value; }
		}

		public decimal KostenTA
		{
			get{ return kostenTA; }
			set{ kostenTA = value; }
		}

		public decimal KostenTS
		{
			get{ return kostenTS; }
			set{ kostenTS = value; }
		}

		public decimal KostenFix
		{
			get{ return kostenFix; }
			set{ kostenFix = value; }
		}

		public int AnzahlRessourcen
		{
			get{ return anzahlRessourcen; }
			set{ anzahlRessourcen = value; }
		}

		public int KalkAGGrundlagenID
		{
			get{ return kalkAGGrundlagenID; }
			set{ kalkAGGrundlagenID = value; }
		}

		private string bezeichnung = "";
		private string nummer = "";


		public KalkResGrundlagen(KalkAGGrundlagen parent): base(parent)
		{
		}

		public KalkResGrundlagen(KalkAGGrundlagen parent, int ID): base(parent, ID)
		{
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkresgrundlagen;
			parms.EntityBezeichnung = "Ressourcenkalkulationgrundlage";
			parms.EntityGeschlecht = Geschlecht.Männlich;
		}

		/// <summary>
		/// Each name here must match the one read in LoadFields; StrukturTyp is written as its int
		/// value and cast back on load.
		/// </summary>
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			return new Parameter[]
				{
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("aNummer", nummer),
					new Parameter("eTyp", (int)resTyp),
					new Parameter("bRuesten", isRüster),
					new Parameter("bBearbeitung", isBearbeiter),
					new Parameter("fpKostenTaMin", kostenTA),
					new Parameter("fpKostenTsMin", kostenTS),
					new Parameter("fpKostenFix", kostenFix),
					new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
				};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			Bezeichnung = rd.GetString("aBezeichnung");
			Nummer = rd.GetString("aNummer");
			RessourcenTyp = (StrukturTyp)rd.GetInt32("eTyp");
			IsRüster = rd.GetBoolean("bRuesten");
			IsBearbeiter = rd.GetBoolean("bBearbeitung");
			KostenTA = rd.GetDecimal("fpKostenTaMin");
			KostenTS = rd.GetDecimal("fpKostenTsMin");
			KostenFix = rd.GetDecimal("fpKostenFix");
			KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
		}

		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
		}

		/// <summary>
		/// Picks enough decimals that a small nonzero amount isn't printed as zero. It starts at
		/// four places with the bound 0.0001, and each pass adds a place and moves the bound one
		/// digit right while the absolute value is still below it. For 0.00003 the loop runs once
		/// and formats with n5; for zero or anything of at least 0.0001 it stays at n4.
		/// </summary>
		private static string print_currency_value(decimal wert)
		{
			int NKS = 4;
			for (decimal b = new decimal(1, 0, 0, false, 4);
				(wert != 0) && (System.Math.Abs(wert) < b); b /= 10)
			{
				NKS++;
			}
			return wert.ToString("n" + NKS);
		}


		/// <summary>
		/// Builds a readable cost formula for one resource: rüst true gives the setup line from
		/// KostenTA, false gives the run line from KostenTS times mengeAGSoll plus KostenFix, and
		/// taORts is the matching time supplied by the caller.
		/// </summary>
		public string ToString(WertEinheit taORts, bool rüst, decimal mengeAGSoll)
		{
			if (rüst)
			{
				// The time is converted to the unit with ID 11 and printed with four decimals in
				// front of the per-second rate.
				return "Kosten TA: " + taORts.ConvertTo(Einheiten.GetEinheitByID(11), true).ToString("n4") + " * " +
					print_currency_value(kostenTA / 60) + " €/s";
			}
			else
			{
				// Decimals for the run count and the fixed cost come from the FenvitoEinrichtung
				// settings for quantities and unit prices.
				return "Kosten TS: " + taORts.ConvertTo(Einheiten.GetEinheitByID(11), true).ToString("n4") + " * " +
					print_currency_value(KostenTS / 60) + " €/s * " +
					mengeAGSoll.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " Durchläufe + " +
					KostenFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
			}
		}
	}
	#endregion KalkResGrundlagen


	#region KalkBgGrundlagen

	/// <summary>
	/// Material or assembly cost basis of a work step. The needed amount is a variable part scaled
	/// by GetMengeVar plus a fixed part MengeFix. Baugruppenbezugsart decides whether ToString
	/// prints it as a manufactured quantity or as a stock withdrawal priced at EK.
	/// </summary>
	public class KalkBgGrundlagen: FenvitoDatenklasse
	{
		private WertEinheit mengeVar;
		private WertEinheit mengeFix;
		private decimal ek;
		private int kalkAGGrundlagenID;
		/// <summary>
		/// Null until KalkArbeitsgänge is first read; after that the kept list is returned without
		/// another query.
		/// </summary>
		private ArrayList kalkArbeitsgänge;
		private decimal kosten;
		private int rabattID; // Rabattgruppe
		private BaugruppenBezugsArt bba;
		private int variantenID;
		private WertEinheit losgroesse;
		/// <summary>
		/// Selects the scaling rule in GetMengeVar; saved as its ID and restored through
		/// MatBgBezug.GetByID.
		/// </summary>
		private MatBgBezug baugruppenBezug;
		private int lieferantID;
		private int katalogartikelID;
		private int techposmatzuordnungid;
		

		//Bestimmt ob erhobene Betriebskosten pro Ressource
		//Bestandteil der Nachkalkulation sind (nur über Zeit erhoben!, d.h. keine Fixkosten)
		public bool Nachkalkuliert = false;

		public int TechPosMatZuOrdnungID
		{
			get { return techposmatzuordnungid; }
			set { techposmatzuordnungid = value; }
		}

		public MatBgBezug BaugruppenBezug
		{
			get{ return baugruppenBezug; }
			set{ baugruppenBezug = value; }
		}

		public WertEinheit Losgroesse
		{
			get{ return losgroesse; }
			set{ losgroesse = value; }
		}

		/// <summary>
		/// Supplier name shown by ToString; it is not among the saved or loaded fields, so it stays
		/// empty unless a caller sets it.
		/// </summary>
		public string Lieferant
		{
			get { return lieferant; }
			set { lieferant = value; }
		}

		public int LieferantID
		{
			get { return lieferantID; }
			set { lieferantID = value; }
		}

		public int KatalogartikelID
		{
			get { return katalogartikelID; }
			set { katalogartikelID = value; }
		}

		public int VariantenID
		{
			get{ return variantenID; }
			set{ variantenID = value; }
		}

		public BaugruppenBezugsArt Baugruppenbezugsart
		{
			get{ return bba; }
			set{ bba = value; }
		}

		public decimal Kosten
		{
			get{ return kosten; }
			set{ kosten = value; }
		}

		public int RabattID
		{
			get{ return this.rabattID; }
			set{ this.rabattID = value; }
		}

		/// <summary>
		/// On first access, loads every kalkAGGrundlagen row whose kalkBGGrundlagenID equals this
		/// record's ID, in ascending key order, and wraps each as a KalkAGGrundlagen with this
		/// record as parent. Because the list is kept, rows added to the database later don't
		/// appear until a new instance is built.
		/// </summary>
		public ArrayList KalkArbeitsgänge
		{
			get
			{
				if(kalkArbeitsgänge == null)
				{
					kalkArbeitsgänge = new ArrayList();
					string q = "SELECT kalkAGGrundlagenID FROM kalkAGGrundlagen WHERE kalkBGGrundlagenID = " + ID + " ";
					q += "ORDER BY kalkAGGrundlagenID ASC";
					FenvitoDataTable tabelle = new FenvitoDataTable(Db, q);
					while(! tabelle.EOF)
					{
						kalkArbeitsgänge.Add(new KalkAGGrundlagen(this, tabelle.GetInt32("kalkAGGrundlagenID")));
						tabelle.Next();
					}
				}
				return kalkArbeitsgänge;
			}
		}

		public string Bezeichnung
		{
			get{ return bezeichnung; }
			set{ bezeichnung = value; }
		}

		public string Zeichnungsnummer
		{
			get { return zeichnungsnummer; }
			set { zeichnungsnummer = value; }
		}

		public string Nummer
		{
			get{ return nummer; }
			set{ nummer = value; }
		}


		/// <summary>
		/// Variable quantity for the given context. With BezugAufLosgröße the parent quantity is
		/// converted into the lot size's unit, divided by that lot size and multiplied by MengeVar:
		/// 250 pieces over a lot of 50 gives 5, and 5 times 2 kg gives 10 kg. With
		/// BezugAufAusbringgröße or BezugAufDurchführungen it is mengeAGSoll times MengeVar, so 12
		/// times 2 kg gives 24 kg; any other reference throws. The losgroesse parameter hides the
		/// field of the same name, so the Losgroesse property is not used here.
		/// </summary>
		public WertEinheit GetMengeVar(WertEinheit losgroesse, WertEinheit oberMenge, decimal mengeAGSoll)
		{
			if(baugruppenBezug == MatBgBezug.BezugAufLosgröße)
			{
				decimal menge = WindowsControlLibrary.WertEinheit.Dividieren(
					oberMenge.ConvertTo(losgroesse.AktEinheit, true), losgroesse, false, false);

				return menge * mengeVar;
			}
			else if(baugruppenBezug == MatBgBezug.BezugAufAusbringgröße || baugruppenBezug == MatBgBezug.BezugAufDurchführungen)
			{
				return mengeAGSoll * mengeVar;
			}
			else
				throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
		}

		public WertEinheit MengeVar
		{
			get{ return mengeVar; }
			set{ mengeVar = value; }
		}

		public WertEinheit MengeFix
		{
			get{ return mengeFix; }
			set{ mengeFix = value; }
		}

		public decimal EK
		{
			get{ return ek; }
			set{ ek = value; }
		}

		public int KalkAGGrundlagenID
		{
			get{ return kalkAGGrundlagenID; }
			set{ kalkAGGrundlagenID = value; }
		}

		private string bezeichnung = "";
		private string nummer = "";
		private string lieferant = "";
		private string zeichnungsnummer = "";


		public KalkBgGrundlagen(KalkAGGrundlagen parent): base(parent)
		{
		}

		public KalkBgGrundlagen(KalkAGGrundlagen parent, int id): base(parent, id)
		{
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkbggrundlagen;
			parms.EntityBezeichnung = "Baugruppenkalkulationgrundlage";
			parms.EntityGeschlecht = Geschlecht.Männlich;
		}

		/// <summary>
		/// Each WertEinheit is written as two columns, its value under the base name and its unit
		/// under the name with a WE suffix, and LoadFields reads it back through WE.GetWertEinheit
		/// under the base name; names must match on both sides.
		/// </summary>
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			return new Parameter[]
				{
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("aNummer", nummer),
					new WindowsControlLibrary.WertParameter("mengeVar", mengeVar),
					new WindowsControlLibrary.EinheitParameter("mengeVarWE", mengeVar),
					new WindowsControlLibrary.WertParameter("mengeFix", mengeFix),
					new WindowsControlLibrary.EinheitParameter("mengeFixWE", mengeFix),
					new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
					new Parameter("eBezugsart", (int)bba),
					new Parameter("variantenID", variantenID),
                    new WindowsControlLibrary.WertParameter("losgroesse", losgroesse),
					new WindowsControlLibrary.EinheitParameter("losgroesseWE", losgroesse),
					new Parameter("eBezug", baugruppenBezug.ID),
					new Parameter("LieferantID", lieferantID),
					new Parameter("TechPosMatZuordnungID", techposmatzuordnungid),
					new Parameter("aZeichnungsnummer", zeichnungsnummer),
					new Parameter("RabattID", rabattID),
					new Parameter("KatalogartikelID", katalogartikelID)
				};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			Bezeichnung = rd.GetString("aBezeichnung");
			Nummer = rd.GetString("aNummer");
			MengeVar = WE.GetWertEinheit(rd, "mengeVar");

			MengeFix = WE.GetWertEinheit(rd, "mengeFix");
			KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
			Baugruppenbezugsart = (BaugruppenBezugsArt)rd.GetInt32("eBezugsart");
			VariantenID = rd.GetInt32("variantenID");
            Losgroesse = WE.GetWertEinheit(rd, "losgroesse");
			BaugruppenBezug = MatBgBezug.GetByID(rd.GetInt32("eBezug"));
			lieferantID = rd.GetInt32("LieferantID");
			techposmatzuordnungid = rd.GetInt32("TechPosMatZuordnungID");
			Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
			this.rabattID = rd.GetInt32("RabattID");
			katalogartikelID = rd.GetInt32("KatalogartikelID");
		}

		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
		}

		/// <summary>
		/// Adds the fixed part to GetMengeVar's result, so an unknown MatBgBezug throws there
		/// before the Bezugsart check. Fertigung prints only the quantity; Lagerentnahme prints
		/// supplier, quantity and EK; any other Bezugsart throws.
		/// </summary>
		public string ToString(WertEinheit losgröße, WertEinheit oberMenge, decimal mengeAGSoll)
		{
			WertEinheit detailMenge = GetMengeVar(losgröße, oberMenge, mengeAGSoll) + MengeFix;

			if(this.Baugruppenbezugsart == BaugruppenBezugsArt.Fertigung)
			{
				return "benötigte Menge: " + detailMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}
			else if(Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
			{
				return "Lieferant: " + Lieferant + " - " + detailMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
					" * " + EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
			}
			else
				throw new System.ApplicationException(Sprachtools.Translate("Die Baugruppe besitzt eine ungültige Bezugsart!"));
		}
	}
	#endregion KalkBGGrundlagen
}
