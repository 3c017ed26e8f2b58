/*
 * Builds a user-defined printer command set, either as a new empty database record or by loading a
 * named record from the Steuerbefehle table. When loading, the constructor picks one of four
 * built-in command sets as the base and copies its codes, resolutions, fonts, paper and slot
 * settings. LoadConfig then overrides those defaults with the key/value lines stored in the tCodes
 * column. SaveConfig writes every setting back in the same two-letter-key format so LoadConfig can
 * read it again. Head movement is delegated to the base command set.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace CRXI_PrintLib
{
	public class CC_Custom : CC
	{
		/// <summary>
		/// When bLoad is false, Name becomes the name of a new record. Otherwise Name is parsed,
		/// the matching record and base set are resolved, and the stored codes are applied.
		/// </summary>
		public CC_Custom(string Name, bool bLoad)
		{
			Trace.WriteLine( Name, "CC_Custom" );

			if (bLoad == false) {
				is_new = true;
				modified = true;

				this.Name = Name;
				// WHERE FALSE returns no rows but still supplies the table's columns, so AddRow
				// creates the single row that SaveConfig later fills and Update stores.
				zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "Steuerbefehle", "SELECT * FROM Steuerbefehle WHERE FALSE", null, "CCID");
				zdt.AddRow();
			}
			else
			{
				string CCName = "";

				// At most two parts: "Label; ESC/P2" gives asCC[0] = "Label" and asCC[1] = "
				// ESC/P2", which is trimmed below; further ';' stay in the second part.
				string[] asCC = Name.Trim().Split(new char[] {';'}, 2);

				// With a logged-in user, the base set name comes from the record's aBaseCC, and
				// any text after ';' is ignored. Without one, it comes from Name itself, and no
				// database values are loaded.
				if (Benutzerverwaltung.User.Current != null) {
					zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "Steuerbefehle", "SELECT * FROM Steuerbefehle WHERE aName='" + asCC[0].Replace("'", "''") + "'", null, "CCID");
					if (zdt.RowCount == 0)
						throw new Exception("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #1 (" + Name + ")");
					Comment = zdt.GetString("tBeschreibung");
					CCName = zdt.GetString("aBaseCC");
					AsgPrinter = zdt.GetString("tDruckerzuordnung");
					// Any code page value other than 850 leaves CP850 false; SaveConfig then
					// writes 8859.
					CP850 = zdt.GetInt32("Codepage") == 850;
				} else if (asCC.Length == 1) {
					CCName = asCC[0];
				} else if (asCC.Length > 1) {
					CCName = asCC[1].Trim();
				}

				// An empty base name from a single-part Name ends here with error #2. An empty
				// name from a two-part Name reaches the switch below and fails with #3.
				if ((CCName == "") &&(asCC.Length < 2))
					throw new Exception(Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #2"));

				this.Name = asCC[0];
				// Matching is case-insensitive because of ToUpper, so "esc/p2" selects the same
				// class as "ESC/P2".
				switch (CCName.ToUpper()) {
					case "DPL24C PLUS":
						this.BaseCC = new CC_DPL24C_PLUS();
						break;
					case "EPSON FX/LX":
						this.BaseCC = new CC_Epson_FX_LX();
						break;
					case "PCL III":
						this.BaseCC = new CC_PCL_III();
						break;
					case "ESC/P2":
						this.BaseCC = new CC_ESC_P2();
						break;
					default:
						throw new Exception(Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #3"));
				}

				// These copies must happen before LoadConfig, because LoadConfig only overwrites
				// keys it finds. Every missing key keeps the base set's value.
				this.DpiX			= this.BaseCC.DpiX;
				this.DpiY			= this.BaseCC.DpiY;
				this.Bold_On		= this.BaseCC.Bold_On;
				this.Bold_Off		= this.BaseCC.Bold_Off;
				this.Italic_On		= this.BaseCC.Italic_On;
				this.Italic_Off		= this.BaseCC.Italic_Off;
				this.Underline_On	= this.BaseCC.Underline_On;
				this.Underline_Off	= this.BaseCC.Underline_Off;
				this.LetterQ		= this.BaseCC.LetterQ;
				this.DraftQ			= this.BaseCC.DraftQ;

				// Prolog and Epilog are not taken from the base set. They stay empty unless the
				// stored codes contain PR or EP lines.
				this.Prolog			= "";
				this.Epilog			= "";
				this.Unidir			= this.BaseCC.Unidir;
				this.Bidir			= this.BaseCC.Bidir;

				this.Font1			= this.BaseCC.Font1;
				this.Font2			= this.BaseCC.Font2;
				this.Font3			= this.BaseCC.Font3;
				this.Font4			= this.BaseCC.Font4;
				this.Font5			= this.BaseCC.Font5;

				this.Paper1			= this.BaseCC.Paper1;
				this.Paper2			= this.BaseCC.Paper2;
				this.Paper3			= this.BaseCC.Paper3;

				this.Font1_Scale	= this.BaseCC.Font1_Scale;
				this.Font2_Scale	= this.BaseCC.Font2_Scale;
				this.Font3_Scale	= this.BaseCC.Font3_Scale;
				this.Font4_Scale	= this.BaseCC.Font4_Scale;
				this.Font5_Scale	= this.BaseCC.Font5_Scale;

				this.Slot1			= this.BaseCC.Slot1;
				this.Slot2			= this.BaseCC.Slot2;
				this.Slot3			= this.BaseCC.Slot3;

				this.Cust1			= this.BaseCC.Cust1;
				this.Cust2			= this.BaseCC.Cust2;
				this.Cust3			= this.BaseCC.Cust3;
				this.Cust4			= this.BaseCC.Cust4;
				this.Cust5			= this.BaseCC.Cust5;
				this.Cust6			= this.BaseCC.Cust6;

				// Wir laden nur die DB-Daten, wenn vorhanden
				if (Benutzerverwaltung.User.Current != null) {
					LoadConfig(this.Name);
				}
			}
		}

		/// <summary>
		/// Any text Convert.ToInt32 rejects, such as "abc" or "", yields 0 instead of an exception.
		/// </summary>
		private int To_Int32(string s)
		{
			try {
				return Convert.ToInt32(s);
			} catch {
				return 0;
			}
		}

		/// <summary>
		/// Clamps the value to the range -10 to 10: "12.5" gives 10 and "-20" gives -10. Unparsable
		/// text gives 3. Parsing follows the current culture, matching the culture-dependent "N2"
		/// format written by SaveConfig.
		/// </summary>
		private float To_Float(string s)
		{
			try {
				float f = Convert.ToSingle(s);
				if (f < -10)
					return -10;
				if (f > 10)
					return 10;
				return f;
			} catch {
				return 3;
			}
		}


		/// <summary>
		/// Reads tCodes as UTF-8 text, one setting per line: a two-letter key, one separator
		/// character, then the value. Unknown keys are ignored, and for repeated keys the last line
		/// wins.
		/// </summary>
		public void LoadConfig(string Name)
		{
			MemoryStream ms = zdt.GetStream("tCodes");
			StreamReader sr = new StreamReader(ms, Encoding.UTF8);
			
			for (;;) {
				string a = sr.ReadLine();
				if (a == null)
					break;

				// Lines shorter than four characters carry no value. SaveConfig writes "S1 " for
				// an empty Font1, and that line is skipped here, so Font1 keeps the base set's
				// value rather than becoming empty.
				if (a.Length < 4)
					continue;

				string k = a.Substring(0,2);
				// Removes the key and the separator: "OX 15" gives k = "OX" and v = "15".
				string v = a.Remove(0,3);

				switch(k) {
					case "S1":
						this.Font1 = v;
						break;
					case "S2":
						this.Font2 = v;
						break;
					case "S3":
						this.Font3 = v;
						break;
					case "S4":
						this.Font4 = v;
						break;
					case "S5":
						this.Font5 = v;
						break;

					case "C1":
						this.Font1_Scale = this.To_Float(v);
						break;
					case "C2":
						this.Font2_Scale = this.To_Float(v);
						break;
					case "C3":
						this.Font3_Scale = this.To_Float(v);
						break;
					case "C4":
						this.Font4_Scale = this.To_Float(v);
						break;
					case "C5":
						this.Font5_Scale = this.To_Float(v);
						break;

					case "B1":
						this.Cust1 = v;
						break;
					case "B2":
						this.Cust2 = v;
						break;
					case "B3":
						this.Cust3 = v;
						break;
					case "B4":
						this.Cust4 = v;
						break;
					case "B5":
						this.Cust5 = v;
						break;
					case "B6":
						this.Cust6 = v;
						break;

					case "P1":
						this.Paper1 = v;
						break;
					case "P2":
						this.Paper2 = v;
						break;
					case "P3":
						this.Paper3 = v;
						break;
					case "PR":
						this.Prolog = v;
						break;
					case "EP":
						this.Epilog = v;
						break;
					case "OX":
						this.OffsetX = this.To_Int32(v);
						break;
					case "OY":
						this.OffsetY = this.To_Int32(v);
						break;
					case "DX":
						this.DpiX = this.To_Int32(v);
						break;
					case "DY":
						this.DpiY = this.To_Int32(v);
						break;

					case "F1":
						this.Bold_On = v;
						break;
					case "F0":
						this.Bold_Off = v;
						break;
					case "K1":
						this.Italic_On = v;
						break;
					case "K0":
						this.Italic_Off = v;
						break;
					case "U1":
						this.Underline_On = v;
						break;
					case "U0":
						this.Underline_Off = v;
						break;
					case "BQ":
						this.LetterQ = v;
						break;
					case "EQ":
						this.DraftQ = v;
						break;

					case "UD":
						this.Unidir = v;
						break;
					case "BD":
						this.Bidir = v;
						break;
	
					case "E1":
						this.Slot1 = v;
						break;
					case "E2":
						this.Slot2 = v;
						break;
					case "E3":
						this.Slot3 = v;
						break;
				}
			}

			ms.Close();
			sr.Close();
		}

		public override void Save()
		{
			SaveConfig();
		}

		/// <summary>
		/// Writes every setting, empty ones included, in the key order LoadConfig understands, then
		/// stores the row. For a record created with bLoad false, BaseCC is not set, so aBaseCC is
		/// left unchanged.
		/// </summary>
		public void SaveConfig()
		{
			zdt["aName"] = this.Name;
			if (BaseCC != null) {
				zdt["aBaseCC"] = BaseCC.Name;
			}

			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);

			sw.WriteLine("S1 "+this.Font1);
			sw.WriteLine("S2 "+this.Font2);
			sw.WriteLine("S3 "+this.Font3);
			sw.WriteLine("S4 "+this.Font4);
			sw.WriteLine("S5 "+this.Font5);

			// "N2" rounds to two decimals, so 1.234 is stored as "1.23" (with the current
			// culture's decimal separator).
			sw.WriteLine("C1 "+this.Font1_Scale.ToString("N2"));
			sw.WriteLine("C2 "+this.Font2_Scale.ToString("N2"));
			sw.WriteLine("C3 "+this.Font3_Scale.ToString("N2"));
			sw.WriteLine("C4 "+this.Font4_Scale.ToString("N2"));
			sw.WriteLine("C5 "+this.Font5_Scale.ToString("N2"));

			sw.WriteLine("B1 "+this.Cust1);
			sw.WriteLine("B2 "+this.Cust2);
			sw.WriteLine("B3 "+this.Cust3);
			sw.WriteLine("B4 "+this.Cust4);
			sw.WriteLine("B5 "+this.Cust5);
			sw.WriteLine("B6 "+this.Cust6);

			sw.WriteLine("P1 "+this.Paper1);
			sw.WriteLine("P2 "+this.Paper2);
			sw.WriteLine("P3 "+this.Paper3);
			sw.WriteLine("PR "+this.Prolog);
			sw.WriteLine("EP "+this.Epilog);
			sw.WriteLine("OX "+this.OffsetX.ToString());
			sw.WriteLine("OY "+this.OffsetY.ToString());
			sw.WriteLine("DX "+this.DpiX.ToString());
			sw.WriteLine("DY "+this.DpiY.ToString());

			sw.WriteLine("F1 "+this.Bold_On);
			sw.WriteLine("F0 "+this.Bold_Off);
			sw.WriteLine("K1 "+this.Italic_On);
			sw.WriteLine("K0 "+this.Italic_Off);
			sw.WriteLine("U1 "+this.Underline_On);
			sw.WriteLine("U0 "+this.Underline_Off);
			sw.WriteLine("BQ "+this.LetterQ);
			sw.WriteLine("EQ "+this.DraftQ);

			sw.WriteLine("UD "+this.Unidir);
			sw.WriteLine("BD "+this.Bidir);

			sw.WriteLine("E1 "+this.Slot1);
			sw.WriteLine("E2 "+this.Slot2);
			sw.WriteLine("E3 "+this.Slot3);

			// The description and printer assignment are assigned only when they differ from the
			// row, leaving unchanged columns untouched.
			if (zdt.GetString("tBeschreibung") != this.Comment) {
				zdt["tBeschreibung"] = this.Comment;
			}
			if (zdt.GetString("tDruckerzuordnung") != this.AsgPrinter) {
				zdt["tDruckerzuordnung"] = this.AsgPrinter;
			}

			// Closing the writer flushes its buffer into ms; ToArray still works on a closed
			// MemoryStream, so the stored bytes are complete.
			sw.Close();
			zdt["tCodes"] = ms.ToArray();
			zdt["Codepage"] = this.CP850 ? 850 : 8859;
			zdt.Update();

			// After a successful Update the object counts as stored and unchanged; if Update
			// throws, both flags keep their previous values.
			is_new = false;
			modified = false;
		}

		/// <summary>
		/// The base set chosen in the constructor produces the positioning bytes; custom codes have
		/// no effect on movement.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			return BaseCC.MoveAbs_X(XPos);
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			return BaseCC.MoveRel_Y(YPos);
		}
	}
}
