/*
 * Splits a column definition into its type and flags, and renders the ALTER TABLE column clauses
 * built from it.
 */
namespace DatabaseUpdate
{
	/// <summary>A column as SHOW CREATE TABLE gives it, e.g. `aName` varchar(64) NOT NULL DEFAULT ''.</summary>
	public class FieldDef
	{
		public readonly string Name;
		public readonly string Name_UC;
		public string Old_Name = "";
		public StatusTag Tag;
		public char stat = ' ';

		/// <summary>Everything after the name.</summary>
		public readonly string Definition;
		public readonly string Type;
		public readonly bool Binary;
		public readonly string Default;
		public readonly bool Zerofill;
		public readonly bool Auto_Inc;
		public readonly bool Not_Null;
		public readonly bool Unsigned;

		public FieldDef(string name, string definition)
		{
			Name = name;
			Name_UC = name.ToUpper();
			Definition = definition;
			// TokenEnd stops at the first blank outside quotes and parentheses, so for varchar(64)
			// NOT NULL the type is varchar(64).
			int i = TableDef.TokenEnd(definition, 0);
			Type = definition.Substring(0, i).ToLower();
			// Padding with blanks makes each flag match only as a whole word, even at either end;
			// upper-casing ignores case.
			string rest = " " + definition.Substring(i).ToUpper() + " ";
			Binary = rest.Contains(" BINARY ");
			Zerofill = rest.Contains(" ZEROFILL ");
			Unsigned = rest.Contains(" UNSIGNED ");
			Auto_Inc = rest.Contains(" AUTO_INCREMENT ");
			Not_Null = rest.Contains(" NOT NULL ");
			int d = definition.ToUpper().IndexOf(" DEFAULT ");
			if (d != -1)
			{
				// Nine is the length of " DEFAULT ", so d points at the value, and TokenEnd takes
				// one quoted or bare token; without DEFAULT, Default stays null.
				d += 9;
				Default = definition.Substring(d, TableDef.TokenEnd(definition, d) - d);
			}
		}

		public string Add_Script()
		{
			return "  ADD COLUMN `" + Name + "` " + Definition + ",\r\n";
		}

		public string Modify_Script()
		{
			return "  MODIFY COLUMN `" + Name + "` " + Definition + ",\r\n";
		}

		public string Rename_Script()
		{
			return "  CHANGE COLUMN `" + Old_Name + "` `" + Name + "` " + Definition + ",\r\n";
		}

		public string Drop_Script()
		{
			return "  DROP COLUMN `" + Name + "`,\r\n";
		}
	}
}
