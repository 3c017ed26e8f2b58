
/*
 * Defines fixed sets of named values on top of EnumWrapper for foreign payments: instruction keys,
 * charge settlement codes and document types. Each constant carries an int ID used for storage and
 * a separate Nummer string. Instruction key IDs are distinct powers of two, so several can be
 * combined into one int, which AuslandsZV stores and tests bit by bit. The other two types use
 * plain sequential IDs.
 */
namespace BuchungModul
{
	public class Weisungsschlüssel : WindowsControlLibrary.EnumWrapper
	{
		public readonly string Nummer;
		/// <summary>
		/// The ID is a bit value, not the key number: WS06 has ID 8 but Nummer 06, and WS91 has ID
		/// 2048.
		/// </summary>
		static public readonly Weisungsschlüssel WS01 = new Weisungsschlüssel(1, "01- Nur an Begünstigten zahlen", "01");
		static public readonly Weisungsschlüssel WS02 = new Weisungsschlüssel(2, "02- Nur mittels Scheck zahlen", "02");
		static public readonly Weisungsschlüssel WS04 = new Weisungsschlüssel(4, "04- Nur nach Identifikation zahlen", "04");
		static public readonly Weisungsschlüssel WS06 = new Weisungsschlüssel(8, "06- Bank des Begünstigten per Telefon avisieren", "06");
		static public readonly Weisungsschlüssel WS07 = new Weisungsschlüssel(16, "07- Bank des Begünstigten auf effektivste Weise per Telekommunikation avisieren", "07");
		static public readonly Weisungsschlüssel WS09 = new Weisungsschlüssel(32, "09- Begünstigten per Telefon avisieren", "09");
		static public readonly Weisungsschlüssel WS10 = new Weisungsschlüssel(64, "10- Begünstigten auf effektivste Weise per Telekommunikation avisieren", "10");
		static public readonly Weisungsschlüssel WS11 = new Weisungsschlüssel(128, "11- Deckung z.B für Devisen- oder Wertpapier-Geschäft", "11");
		static public readonly Weisungsschlüssel WS12 = new Weisungsschlüssel(256, "12- Konzern-interne Zahlung", "12");
		static public readonly Weisungsschlüssel WS13 = new Weisungsschlüssel(512, "13- Zwischengeschaltetes Institut per Telefon avisieren", "13");
		static public readonly Weisungsschlüssel WS14 = new Weisungsschlüssel(1024, "14- Zwischengeschaltetes Institut auf effektivste Weise per Telekommunikation avisieren", "14");
		static public readonly Weisungsschlüssel WS91 = new Weisungsschlüssel(2048, "91- Euro-Gegenwertzahlung", "91");
		static public readonly Weisungsschlüssel WS95 = new Weisungsschlüssel(4096, "95- Beträge in Meldedatensätzen in Auftragswährung (empfohlen)", "95");

		/// <summary>
		/// Named constants pass true for autoAdd to the base constructor, while the int conversion
		/// below passes false.
		/// </summary>
		private Weisungsschlüssel( int id, string bez, string nummer) : this(id, bez, true) 
		{
			Nummer = nummer;
		}

		private Weisungsschlüssel(int id, string bez, bool autoAdd) : base(id, bez, autoAdd)
		{

		}

		static public Weisungsschlüssel GetByID(int val)
		{
			return (Weisungsschlüssel) GetByID(typeof(Weisungsschlüssel), val);
		}

		static public Weisungsschlüssel[] GetValues()
		{
			return (Weisungsschlüssel[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(Weisungsschlüssel));
		}

		/// <summary>
		/// A null key converts to 0, the empty mask; combining works on ints, e.g. WS01 and WS91
		/// OR-ed as ints give 2049.
		/// </summary>
		static public implicit operator int (Weisungsschlüssel a)
		{
			return a==null ? 0 : a.ID;
		}

		static public implicit operator Weisungsschlüssel (int a)
		{
			// Each conversion builds a new object named combined, with the given int as its ID,
			// whatever bits it holds.
			return new Weisungsschlüssel(a, "combined", false);
		}
	}

	public class Kostenverrechnung : WindowsControlLibrary.EnumWrapper
	{
		public readonly string Nummer;
		/// <summary>
		/// Entgelt00, with ID 0, is the default AuslandsZV gives a new record.
		/// </summary>
		static public readonly Kostenverrechnung Entgelt00 = new Kostenverrechnung(0, "Entgelt00", "00");
		static public readonly Kostenverrechnung Entgelt01 = new Kostenverrechnung(1, "Entgelt01", "01");
		static public readonly Kostenverrechnung Entgelt02 = new Kostenverrechnung(2, "Entgelt02", "02");

		private Kostenverrechnung( int id, string bez, string nummer) : base(id, bez) 
		{
			Nummer = nummer;
		}
		
		static public Kostenverrechnung GetByID(int val)
		{
			return (Kostenverrechnung) GetByID(typeof(Kostenverrechnung), val);
		}

	}

	public class Belegart : WindowsControlLibrary.EnumWrapper
	{
		public readonly string Nummer;
		/// <summary>
		/// The ID stored in eBelegart differs from Nummer: Kapital is ID 0 with Nummer 4, and
		/// Sonstige is ID 1 with Nummer 2.
		/// </summary>
		static public readonly Belegart Kapital = new Belegart(0, "Kapitalverkehr und Kapitalerträge", "4");
		static public readonly Belegart Sonstige = new Belegart(1, "Dienstleistungen, Übertragungen, sonstige Ausgaben", "2");

		private Belegart( int id, string bez, string nummer) : base(id, bez) 
		{
			Nummer = nummer;
		}
		
		static public Belegart GetByID(int val)
		{
			return (Belegart) GetByID(typeof(Belegart), val);
		}

		static public Belegart[] GetValues()
		{
			return (Belegart[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(Belegart));
		}

	}
}
