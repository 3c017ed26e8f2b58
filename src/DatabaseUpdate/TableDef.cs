using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using WindowsControlLibrary;

namespace DatabaseUpdate
{
	/// <summary>
	/// The structure of a table, read from SHOW CREATE TABLE: its fields, keys and foreign keys, and
	/// the statements that create, drop, rename or alter it. Field_Mapping: old field name → new one.
	/// </summary>
	public class TableDef
	{
		public readonly string Name;
		public string Old_Name = "";
		public StatusTag Tag;
		public SortedList Field_Mapping = new SortedList();
		public readonly FieldDef[] Fields;
		public readonly KeyDef[] Keys;
		public readonly ConstraintDef[] Constraints;
		public readonly string engine;

		public TableDef(DB_Connection dbc, string name)
		{
			Name = name;
			string create = dbc.getSingleRow("SHOW CREATE TABLE `" + name + "`")[1].ToString();
			List<FieldDef> fields = new List<FieldDef>();
			List<KeyDef> keys = new List<KeyDef>();
			List<ConstraintDef> constraints = new List<ConstraintDef>();
			string[] zeilen = create.Split('\n');
			// The first line is CREATE TABLE, the last one ") ENGINE=…".
			for (int z = 1; z < zeilen.Length - 1; z++)
			{
				string s = zeilen[z].Trim();
				if (s.EndsWith(","))
					s = s.Substring(0, s.Length - 1);
				if (s.StartsWith("`"))
				{
					int e = s.IndexOf('`', 1);
					fields.Add(new FieldDef(s.Substring(1, e - 1), s.Substring(e + 1).Trim()));
				}
				else if (s.StartsWith("PRIMARY KEY"))
					keys.Add(new KeyDef("PRIMARY", "PRIMARY", Columns(s, 0)));
				else if (s.StartsWith("CONSTRAINT"))
				{
					Match m = Regex.Match(s, @"^CONSTRAINT `([^`]*)` FOREIGN KEY \(([^)]*)\) REFERENCES `([^`]*)` \(([^)]*)\)(?: ON DELETE (SET NULL|NO ACTION|SET DEFAULT|\w+))?(?: ON UPDATE (SET NULL|NO ACTION|SET DEFAULT|\w+))?");
					constraints.Add(new ConstraintDef(m.Groups[1].Value, Split(m.Groups[2].Value), m.Groups[3].Value,
						Split(m.Groups[4].Value), m.Groups[5].Value, m.Groups[6].Value));
				}
				else
				{
					Match m = Regex.Match(s, @"^(?:(UNIQUE|FULLTEXT|SPATIAL) )?KEY `([^`]*)`");
					if (m.Success)
						keys.Add(new KeyDef(m.Groups[2].Value, m.Groups[1].Success ? m.Groups[1].Value : "INDEX", Columns(s, m.Length)));
				}
			}
			Fields = fields.ToArray();
			Keys = keys.ToArray();
			Constraints = constraints.ToArray();
			Match en = Regex.Match(zeilen[zeilen.Length - 1], @"ENGINE=(\w+)");
			engine = en.Success ? en.Groups[1].Value : "";
		}

		/// <summary>The column list in the parentheses after position start.</summary>
		private static string[] Columns(string s, int start)
		{
			int a = s.IndexOf('(', start);
			int e = TokenEnd(s, a);
			return Split(s.Substring(a + 1, e - a - 2));
		}

		/// <summary>Splits a column list at the commas outside parentheses.</summary>
		private static string[] Split(string list)
		{
			List<string> res = new List<string>();
			int i = 0;
			while (i < list.Length)
			{
				int e = i;
				while (e < list.Length && list[e] != ',')
					e = list[e] == '(' || list[e] == '\'' || list[e] == '`' ? TokenEnd(list, e) : e + 1;
				res.Add(list.Substring(i, e - i).Trim());
				i = e + 1;
			}
			return res.ToArray();
		}

		/// <summary>
		/// End of the token at start: a quoted text, a parenthesised list, or up to the next blank
		/// outside quotes and parentheses.
		/// </summary>
		internal static int TokenEnd(string s, int start)
		{
			int tiefe = 0;
			int i = start;
			while (i < s.Length)
			{
				char c = s[i];
				if (c == '\'' || c == '`' || c == '"')
				{
					i++;
					while (i < s.Length)
					{
						if (s[i] == '\\')
							i += 2;
						else if (s[i] == c && i + 1 < s.Length && s[i + 1] == c)
							i += 2;
						else if (s[i] == c)
						{
							i++;
							break;
						}
						else
							i++;
					}
					if (tiefe == 0 && s[start] == c)
						return i;
					continue;
				}
				if (c == '(')
					tiefe++;
				else if (c == ')')
				{
					tiefe--;
					if (tiefe == 0 && s[start] == '(')
						return i + 1;
				}
				else if (c == ' ' && tiefe == 0)
					return i;
				i++;
			}
			return i;
		}

		/// <summary>Sets all marks back to Default, for another comparison.</summary>
		public void Reset()
		{
			Tag = StatusTag.Default;
			foreach (FieldDef fd in Fields)
			{
				fd.Tag = StatusTag.Default;
				fd.stat = ' ';
			}
			foreach (KeyDef kd in Keys)
				kd.Tag = StatusTag.Default;
			foreach (ConstraintDef cd in Constraints)
				cd.Tag = StatusTag.Default;
		}

		/// <summary>CREATE TABLE with the fields and keys (foreign keys come later); the keys are then marked Checked.</summary>
		public string Create_Script()
		{
			StringBuilder sb = new StringBuilder("CREATE TABLE `" + Name + "` (");
			string sep = "\r\n  ";
			foreach (FieldDef fd in Fields)
			{
				sb.Append(sep).Append('`').Append(fd.Name).Append("` ").Append(fd.Definition);
				sep = ",\r\n  ";
			}
			foreach (KeyDef kd in Keys)
			{
				sb.Append(sep).Append(kd.Definition());
				kd.Tag = StatusTag.Checked;
			}
			sb.Append("\r\n)");
			if (engine != "")
				sb.Append(" ENGINE=").Append(engine);
			return sb.Append(';').ToString();
		}

		public string Drop_Script()
		{
			return "DROP TABLE `" + Name + "`;";
		}

		public string Rename_Script()
		{
			return "RENAME TABLE `" + Old_Name + "` TO `" + Name + "`;";
		}

		public string Alter_Script()
		{
			return "ALTER TABLE `" + Name + "` ENGINE=" + engine + ";";
		}
	}
}
