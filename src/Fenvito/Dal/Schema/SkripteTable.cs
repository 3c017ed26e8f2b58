/*
 * Names the columns of table skripte as unqualified Column objects; ProfilID carries the name of
 * ProfileTable's key column.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table skripte: the scripts of an ASCII import profile.</summary>
	public class SkripteTable : Table
	{
		public readonly Column SkriptID = new Column("SkriptID");
		public readonly Column aTransferpfad = new Column("aTransferpfad");
		public readonly Column aArt = new Column("aArt");
		public readonly Column aCodierung = new Column("aCodierung");
		public readonly Column aDateityp = new Column("aDateityp");
		public readonly Column aFunktionen = new Column("aFunktionen");
		public readonly Column aKommentar = new Column("aKommentar");
		public readonly Column Startindex = new Column("Startindex");
		public readonly Column Trennzeichen = new Column("Trennzeichen");
		public readonly Column Zusatztrennzeichen = new Column("Zusatztrennzeichen");
		public readonly Column ProfilID = new Column("ProfilID");
		public readonly Column bFunktionAktiviert = new Column("bFunktionAktiviert");
		public readonly Column aLangtextpfad = new Column("aLangtextpfad");
		public readonly Column bSkriptImportieren = new Column("bSkriptImportieren");
		public readonly Column bTrimmen = new Column("bTrimmen");

		/// <summary>
		/// Returns the field SkriptID, so every read gives the same instance, unlike the tables
		/// that build a new key Column per read; the base default would be "skripteID".
		/// </summary>
		public override Column PrimaryKey
		{
			get { return SkriptID; }
		}

		public SkripteTable() : base("skripte")
		{
		}
	}
}
