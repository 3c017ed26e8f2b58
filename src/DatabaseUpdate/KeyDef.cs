namespace DatabaseUpdate
{
	/// <summary>An index of a table (KeyType PRIMARY, UNIQUE, INDEX, FULLTEXT, SPATIAL), or the column list of a constraint.</summary>
	public class KeyDef
	{
		public readonly string Name;
		public readonly string Name_UC;
		public readonly string KeyType;
		/// <summary>The columns as written in the index, e.g. `aName`(20).</summary>
		public readonly string[] Columns;
		public readonly string Columns_Str;
		public StatusTag Tag;

		public KeyDef(string name, string keyType, string[] columns)
		{
			Name = name;
			Name_UC = name.ToUpper();
			KeyType = keyType;
			Columns = columns;
			Columns_Str = string.Join(",", columns).ToUpper();
		}

		private string Column_List()
		{
			return "(" + string.Join(",", Columns) + ")";
		}

		/// <summary>The index as it stands in CREATE TABLE.</summary>
		public string Definition()
		{
			if (KeyType == "PRIMARY")
				return "PRIMARY KEY " + Column_List();
			return (KeyType == "INDEX" ? "" : KeyType + " ") + "KEY `" + Name + "` " + Column_List();
		}

		public string Add_Script()
		{
			if (KeyType == "PRIMARY")
				return "  ADD PRIMARY KEY " + Column_List() + ",\r\n";
			return "  ADD " + (KeyType == "INDEX" ? "" : KeyType + " ") + "INDEX `" + Name + "` " + Column_List() + ",\r\n";
		}

		public string Drop_Script()
		{
			if (KeyType == "PRIMARY")
				return "  DROP PRIMARY KEY,\r\n";
			return "  DROP INDEX `" + Name + "`,\r\n";
		}
	}
}
