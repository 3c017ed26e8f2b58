/*
 * Holds one foreign key read from a table definition and renders the ALTER TABLE clauses that add
 * or drop it. The constructor wraps the local and referenced column lists in KeyDef objects and
 * derives upper-case and unquoted forms of the referenced table and columns.
 */
namespace DatabaseUpdate
{
	/// <summary>A foreign key: CONSTRAINT `Name` FOREIGN KEY (...) REFERENCES `RefTable` (...) ON DELETE … ON UPDATE ….</summary>
	public class ConstraintDef
	{
		public readonly string Name;
		public readonly KeyDef foreignKey;
		public readonly KeyDef referenceKey;
		public readonly string RefTable;
		public readonly string RefTable_UC;
		/// <summary>The referenced columns, without quotes.</summary>
		public readonly string[] RefColumns;
		public readonly string RefColumns_Str;
		/// <summary>ON DELETE / ON UPDATE action, "" when not given.</summary>
		public readonly string Delete;
		public readonly string Update;
		public StatusTag Tag;

		public ConstraintDef(string name, string[] columns, string refTable, string[] refColumns, string delete, string update)
		{
			Name = name;
			foreignKey = new KeyDef(name, "FOREIGN", columns);
			referenceKey = new KeyDef(name, "REFERENCES", refColumns);
			RefTable = refTable;
			RefTable_UC = refTable.ToUpper();
			RefColumns = new string[refColumns.Length];
			for (int i = 0; i < refColumns.Length; i++)
				RefColumns[i] = refColumns[i].Trim('`');
			RefColumns_Str = referenceKey.Columns_Str;
			Delete = delete;
			Update = update;
		}

		public string Add_Script()
		{
			// Each clause ends with a comma and CRLF so several can follow one ALTER TABLE; an
			// empty Delete or Update leaves its ON clause out.
			return "  ADD CONSTRAINT `" + Name + "` FOREIGN KEY (" + string.Join(",", foreignKey.Columns) + ") REFERENCES `"
				+ RefTable + "` (" + string.Join(",", referenceKey.Columns) + ")"
				+ (Delete != "" ? " ON DELETE " + Delete : "") + (Update != "" ? " ON UPDATE " + Update : "") + ",\r\n";
		}

		public string Drop_Script()
		{
			return "  DROP FOREIGN KEY `" + Name + "`,\r\n";
		}
	}
}
