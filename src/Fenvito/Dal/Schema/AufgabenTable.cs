/*
 * Describes the aufgaben table with columns bound to the table itself, so each can give a
 * table-qualified name, which is the QualifiedName that QueryFunctions.Sum puts into its SQL text.
 * The constructor creates every column, and the readonly fields stay fixed after that. Unlike the
 * tables that build a fresh Column for their key, the primary key here is the AufgabenID field
 * itself.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table aufgaben: tasks.</summary>
	public class AufgabenTable : Table
	{
		/// <summary>
		/// These are TableColumn rather than plain Column because each one holds a reference to
		/// this table, and a field initializer cannot pass this.
		/// </summary>
		public readonly TableColumn AufgabenID;
		public readonly TableColumn AufgabenNummer;
		public readonly TableColumn HauptAufgabenID;
		public readonly TableColumn ProjektID;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn aBeschreibung;
		public readonly TableColumn AuftraggeberID;
		public readonly TableColumn BearbeiterID;
		public readonly TableColumn ePrioritaet;
		public readonly TableColumn eStatus;
		public readonly TableColumn Fortschritt;
		public readonly TableColumn dateStartGewuenscht;
		public readonly TableColumn dateAbschlussGewuenscht;
		public readonly TableColumn dateStartFruehester;
		public readonly TableColumn dateAbschlussFruehester;
		public readonly TableColumn dateStartSpaetester;
		public readonly TableColumn dateAbschlussSpaetester;
		public readonly TableColumn fpStundenSoll;
		public readonly TableColumn dateStart;
		public readonly TableColumn dateAbschluss;
		public readonly TableColumn dateAngelegtAm;
		public readonly TableColumn KategorienID;
		public readonly TableColumn dateBestaetigt;

		/// <summary>
		/// Returns the same AufgabenID instance on every read, so reference comparisons against the
		/// field hold. Reading it while the base constructor runs would give null, because the
		/// fields are only set in this constructor's body.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return AufgabenID; }
		}

		/// <summary>
		/// base("aufgaben") runs first and then the body creates each column with this. Moving any
		/// column into a field initializer would need this there, which C# rejects.
		/// </summary>
		public AufgabenTable() : base("aufgaben")
		{
			AufgabenID = new TableColumn(this, "AufgabenID");
			AufgabenNummer = new TableColumn(this, "AufgabenNummer");
			HauptAufgabenID = new TableColumn(this, "HauptAufgabenID");
			ProjektID = new TableColumn(this, "ProjektID");
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			aBeschreibung = new TableColumn(this, "aBeschreibung");
			AuftraggeberID = new TableColumn(this, "AuftraggeberID");
			BearbeiterID = new TableColumn(this, "BearbeiterID");
			ePrioritaet = new TableColumn(this, "ePrioritaet");
			eStatus = new TableColumn(this, "eStatus");
			Fortschritt = new TableColumn(this, "Fortschritt");
			dateStartGewuenscht = new TableColumn(this, "dateStartGewuenscht");
			dateAbschlussGewuenscht = new TableColumn(this, "dateAbschlussGewuenscht");
			dateStartFruehester = new TableColumn(this, "dateStartFruehester");
			dateAbschlussFruehester = new TableColumn(this, "dateAbschlussFruehester");
			dateStartSpaetester = new TableColumn(this, "dateStartSpaetester");
			dateAbschlussSpaetester = new TableColumn(this, "dateAbschlussSpaetester");
			fpStundenSoll = new TableColumn(this, "fpStundenSoll");
			dateStart = new TableColumn(this, "dateStart");
			dateAbschluss = new TableColumn(this, "dateAbschluss");
			dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
			KategorienID = new TableColumn(this, "KategorienID");
			dateBestaetigt = new TableColumn(this, "dateBestaetigt");
		}
	}
}
