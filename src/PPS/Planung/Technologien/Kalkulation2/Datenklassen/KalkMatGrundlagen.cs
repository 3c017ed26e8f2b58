/*
 * Holds the costing basis of one material under an operation basis: variable and fixed quantity,
 * purchase price, material factor, and supplier, discount, catalogue item, variant and position
 * IDs. GetSaveFields and LoadFields map these fields to the columns of the Kalkmatgrundlagen
 * table. GetMengeVar turns the variable quantity into the quantity needed, either from the run
 * count or from the operation's target quantity, and hands it to MengeMitMaterialfaktor when a
 * factor is set. ToString adds the fixed quantity to that result for display, and GetEKLzuVK reads
 * the fpfaktorekzuvk factor of the record's catalogue item from the database.
 */
using System;
using System.Data;
using WindowsControlLibrary;
using PPS.Enumerations;
using Benutzerverwaltung;
using Fenvito.Base;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
	/// <summary>
	/// Summary description for KalkMatGrundlagen.
	/// </summary>
	public class KalkMatGrundlagen : Fenvito.Base.FenvitoDatenklasse
	{
		private WertEinheit mengeVar;
		private WertEinheit mengeFix;
		private decimal ek;
		private int kalkAGGrundlagenID;
		private decimal kosten;
		private int variantenID;
		private string lieferant;
		private int lieferantID;
		private int	rabattID;
		private int katalogartikelID;

		/// <summary>
		/// Decides which branch GetMengeVar takes; it is saved as its ID in eBezug.
		/// </summary>
		private MatBgBezug materialBezug;
		/// <summary>
		/// A value of 0 means no factor, and GetMengeVar then multiplies the variable quantity
		/// directly.
		/// </summary>
		private decimal materialfaktor;
		private int techPosID;

		/// <summary>
		/// Appears in neither GetSaveFields nor LoadFields, so its value only lasts as long as the
		/// object.
		/// </summary>
		public bool Nachkalkuliert;

		#region Properties

		public MatBgBezug MaterialBezug
		{
			get
			{
				return this.materialBezug;
			}
			set
			{
				this.materialBezug = value;
			}
		}

		public string Lieferant
		{
			get
			{
				return this.lieferant;
			}
			set
			{
				this.lieferant = value;
			}
		}

		public int LieferantID
		{
			get
			{
				return this.lieferantID;
			}
			set
			{
				this.lieferantID = value;
			}
		}

		public int KatalogartikelID
		{
			get
			{
				return this.katalogartikelID;
			}
			set
			{
				this.katalogartikelID = value;
			}
		}

		public int RabattID
		{
			get
			{
				return this.rabattID;
			}
			set
			{
				this.rabattID = value;
			}
		}

		public int VariantenID
		{
			get
			{
				return this.variantenID;
			}
			set
			{
				this.variantenID = value;
			}
		}

		public int TechPosID
		{
			get
			{
				return this.techPosID;
			}
			set
			{
				this.techPosID = value;
			}
		}

		public decimal Kosten
		{
			get { return this.kosten; }
			set { this.kosten = value; }
		}

		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}

		public string Nummer
		{
			get { return this.nummer; }
			set { this.nummer = value; }
		}

		public decimal MaterialFaktor
		{
			get { return this.materialfaktor; }
			set { this.materialfaktor = value; }
		}

		/// <summary>
		/// losgroesse and oberMenge are used only for the reference to runs; mengeAGSoll is used
		/// only for output size and lot size.
		/// </summary>
		public WertEinheit GetMengeVar(WertEinheit losgroesse,  WertEinheit oberMenge, decimal mengeAGSoll)
		{
			DB_Connection db = User.Current.Datenbankverbindung;

			// E.g. a parent quantity of 500 pieces with a lot size of 100 pieces gives 5 runs, and
			// a variable quantity of 2 kg then gives 10 kg.
			if (materialBezug == MatBgBezug.BezugAufDurchführungen)
			{
				// Number of runs: the parent quantity in lot units divided by the lot size.
				decimal menge = oberMenge.ConvertTo(losgroesse.AktEinheit,true) / losgroesse;

				if (this.MaterialFaktor != 0.0M)
				{
					return MengeMitMaterialfaktor(menge);
				}
				else
				{
					return (menge * this.mengeVar);
				}
			}
			else if (materialBezug == MatBgBezug.BezugAufAusbringgröße  || materialBezug == MatBgBezug.BezugAufLosgröße)
			{
				if (this.MaterialFaktor != 0.0M)
				{
					return MengeMitMaterialfaktor(mengeAGSoll);
				}
				else
				{
					return (mengeAGSoll  * this.mengeVar);
				}
			}
			else
			{
				// Any other reference type throws a translated ApplicationException, which
				// ToString also passes on.
				throw (new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug")));
			}
		}

		/// <summary>
		/// The whole number of units for a quantity when a material factor is set: the quantity
		/// divided by the integer part of factor/variable quantity, rounded up.
		/// </summary>
		private WertEinheit MengeMitMaterialfaktor(decimal menge)
		{
			// The result keeps the unit of the variable quantity, whose value must be non-zero
			// because it is the divisor below; decimal division by zero throws
			// DivideByZeroException.
			WertEinheit giveBack = new WertEinheit(mengeVar.AktEinheit);

			// Only the integer part of factor/quantity is used as the divisor; e.g. factor
			// 10 with quantity 3 gives 3.
			decimal division = this.materialfaktor / this.mengeVar.Wert;
			int ttrennung = (int)division;

			// E.g. factor 2 with a variable quantity of 3 gives 0.67, whose integer part 0 takes
			// the else branch.
			if (ttrennung != 0)
			{
				// Worked case: factor 10 and quantity 3 give the divisor 3, so a quantity of 22
				// gives 7.333, which is floored to 7 and then raised to 8.
				giveBack.Wert = menge / (ttrennung);
			}
			else
			{
				// Below a divisor of 1 the value 0.1 is used, which the rounding below
				// turns into 1.
				giveBack.Wert = 0.1M;
			}

			// The unrounded value is kept so its fraction can be tested after Math.Floor, which
			// works here through a conversion to double.
			decimal tesstOriginal = giveBack.Wert;
			giveBack.Wert = Convert.ToDecimal(Math.Floor(Convert.ToDouble(giveBack.Wert)));

			// Rounds up to whole units: 7.2 becomes 8, while 7.0000005 stays 7.
			if(  tesstOriginal - (int)tesstOriginal > 0.000001M)
			{
				giveBack.Wert = giveBack.Wert + 1;
			}

			return (giveBack);
		}

		public WertEinheit MengeVar
		{
			get { return this.mengeVar;}
			set { this.mengeVar = value; }
		}

		public WertEinheit MengeFix
		{
			get { return this.mengeFix; }
			set { this.mengeFix = value; }
		}

		public decimal EK
		{
			get { return this.ek; }
			set { this.ek = value; }
		}

		public int KalkAGGrundlagenID
		{
			get { return this.kalkAGGrundlagenID; }
			set { this.kalkAGGrundlagenID = value; }
		}

		#endregion

		private string bezeichnung = "";
		private string nummer = "";

		public KalkMatGrundlagen(KalkAGGrundlagen parent)
			: base(parent)
		{	
		}

		public KalkMatGrundlagen(KalkAGGrundlagen parent, int id)
			: base(parent, id)
		{	
		}

		public KalkMatGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd)
			: base(parent, id, rd)
		{	
		}
		
		/// <summary>
		/// Binds this entity to the Kalkmatgrundlagen table, with the description and neuter gender
		/// handed to the base class.
		/// </summary>
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkmatgrundlagen;
			parms.EntityBezeichnung = "Materialkalkulationgrundlage";
			parms.EntityGeschlecht  = Geschlecht.Neuter;
		}

		/// <summary>
		/// Each WertEinheit is written as two parameters, a value and a unit (e.g. mengeVar and
		/// mengeVarWE); eBezug takes materialBezug.ID, so a null reference throws
		/// NullReferenceException here. Kosten and Lieferant are not saved.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] 
				{
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("aNummer", nummer),
					new WertParameter("mengeVar", mengeVar),
					new EinheitParameter("mengeVarWE", mengeVar),
					new WertParameter("mengeFix", mengeFix),
					new EinheitParameter("mengeFixWE", mengeFix),
					new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
					new Parameter("variantenID", variantenID),
					new Parameter("eBezug", materialBezug.ID),
					new Parameter("fpEKP", ek),
					new Parameter("fpMaterialFaktor", materialfaktor),
					new Parameter("LieferantID", lieferantID),
					new Parameter("RabattID", rabattID),
					new Parameter("TechPosID", techPosID),
					new Parameter("KatalogartikelID", katalogartikelID),
				};
		}

		/// <summary>
		/// Reads back the same column names that GetSaveFields writes; eBezug is turned back into a
		/// reference object through MatBgBezug.GetByID.
		/// </summary>
		protected override void LoadFields(IDataReaderEx rd)
		{
			this.Bezeichnung             = rd.GetString("aBezeichnung");
			this.Nummer                  = rd.GetString("aNummer");
			this.MengeVar                = rd.GetWertEinheit("mengeVar");
			this.MengeFix                = rd.GetWertEinheit("mengeFix");
			this.KalkAGGrundlagenID	     = rd.GetInt32("kalkAGGrundlagenID");
			this.VariantenID             = rd.GetInt32("variantenID");
			this.MaterialBezug           = MatBgBezug.GetByID(rd.GetInt32("eBezug"));
			this.EK                      = rd.GetDecimal("fpEKP");
			this.MaterialFaktor          = rd.GetDecimal("fpMaterialFaktor");
			this.lieferantID             = rd.GetInt32("LieferantID");
			this.rabattID                = rd.GetInt32("RabattID");
			this.TechPosID               = rd.GetInt32("TechPosID");
			this.katalogartikelID        = rd.GetInt32("KatalogartikelID");
		}
		
		/// <summary>
		/// Adds no checks of its own beyond the base class.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave ();
		}

		/// <summary>
		/// E.g. a variable quantity of 10 kg plus a fixed 2 kg at a price of 3.5, with two decimal
		/// places, gives "Lieferant: X - 12.00 * 3.50 €".
		/// </summary>
		public string ToString(WertEinheit losgröße,  WertEinheit oberMenge, decimal mengeAGSoll)
		{
			// Adds the variable quantity for the given quantities to the fixed quantity, formatted
			// with the configured quantity and price decimal places.
			return "Lieferant: " + Lieferant + " - " +
				(this.GetMengeVar(losgröße, oberMenge, mengeAGSoll) + this.MengeFix).ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " +
				this.EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
		}
		#region EK-Wert-Ermittlung

		/// <summary>
		/// found is true only when a factor row exists for this record's catalogue item; the value
		/// returned is never below or equal to 0.
		/// </summary>
		public decimal GetEKLzuVK(out bool found)
		{
			// These defaults stand when the join finds no row.
			found = false;
			decimal Faktor = 1;
			
			// Werte ab Lieferant
			string sql = "SELECT ekf.fpfaktorekzuvk "
				+ "FROM kalkekp k JOIN lieferantenartikelstamm las ON las.lieferantenartikelstammid=k.katalogartikelid AND k.kalkMatGrundlagenID=" + ID + " "  
				+ "JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid";

			// Only the first row is read, so if the joins return several rows, the first one the
			// database returns decides the factor.
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (rd.Read())
				{
					Faktor = rd.GetNullsafeDecimal("fpfaktorekzuvk");
					found = true;
				}
			}

			// Faktor für die Umrechnung kann auch 0 sein bei Abzuege, dann gilt adr = 1!
			if (Faktor <= 0) Faktor = 1;

			return Faktor;
		}
		#endregion
		
	}
}
