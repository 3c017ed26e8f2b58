using System.Collections;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Base;
using FormularModul;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Data class for one text key, its German text and its text in the selected language;
	/// persistence and locking come from FenvitoLockableDatenklasse.
	/// </summary>
	public class Sprachverwaltung : FenvitoLockableDatenklasse
	{
		private int	iStringKeyID;
		private ArrayList sprachen = new ArrayList();
		private ArrayList formular = new ArrayList();
		private ArrayList schlüssel = new ArrayList();
		private ArrayList kundenSprachen = new ArrayList();
		private ArrayList standardSprachen = new ArrayList();
		private ArrayList aktuelleSprache = new ArrayList();
		public ArrayList texte = new ArrayList();
		private string sSchlüssel = "";
		private string sDeutsch = "";
		private string sAusgeSprache = "";
		private StringkeyTable table = Tables.Stringkey;
		private SprachstringTable table2 = Tables.Sprachstring;
		private int deutschID;
		private int mandantenSpracheID;

		public Sprachverwaltung()
		{
		}

		public Sprachverwaltung(int id)
			: base(id)
		{

		}

		/// <summary>
		/// Loads the key with its texts in German and in the selected language (their
		/// MandantenspracheIDs); saving writes each text back to its language.
		/// </summary>
		public Sprachverwaltung(int id, int deutschID, int mandantenSpracheID)
			: base(id)
		{
			this.deutschID = deutschID;
			this.mandantenSpracheID = mandantenSpracheID;
			sDeutsch = Text(deutschID);
			sAusgeSprache = Text(mandantenSpracheID);
		}

		#region Eigenschaften

		public string AusgeSprache
		{
			get{ return sAusgeSprache; }
			set{ sAusgeSprache = value; }
		}
		
		public string Schlüssel
		{
			get{ return sSchlüssel; }
			set{ sSchlüssel = value; }
		}

		public string Deutsch
		{
			get{ return sDeutsch; }
			set{ sDeutsch = value; }
		}

		public int StringKeyID
		{
			get { return iStringKeyID; }
			set { iStringKeyID = value; }
		}
		#endregion
		#region Methoden

		protected override void CreateEntityParameter(Fenvito.Base.EntityParams parms)
		{
			parms.Tabelle = Tables.Stringkey;
			parms.EntityBezeichnung = "Schlüssel";
			parms.EntityGeschlecht = Fenvito.Base.Geschlecht.Maskulin;
		}
		
		/// <summary>
		/// Both text parameters use the same column table2.aText, so the German and the
		/// selected-language text are passed under one column name; order is key, key ID, German,
		/// selected language. Update writes each text to its language's row.
		/// </summary>
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			WindowsControlLibrary.Parameter[] parmArray = new WindowsControlLibrary.Parameter[4];
			parmArray[0] = new WindowsControlLibrary.Parameter(table.aKey, sSchlüssel);
			parmArray[1] = new WindowsControlLibrary.Parameter(table.StringKeyID, iStringKeyID); 
			parmArray[2] = new WindowsControlLibrary.Parameter(table2.aText, sDeutsch);
			parmArray[3] = new WindowsControlLibrary.Parameter(table2.aText, sAusgeSprache);
			return parmArray;
		}

		/// <summary>
		/// The key goes to StringKey, each text to its language's row in SprachString; a text that
		/// differs from the stored one is marked as changed by the user (aTextupdate 1), which an
		/// import then leaves as it is.
		/// </summary>
		protected override void Update()
		{
			WindowsControlLibrary.Parameter[] parms = GetSaveFields();
			Db.nonquery("UPDATE StringKey SET aKey=? WHERE StringKeyID=?", parms[0], parms[1]);
			TextSpeichern(deutschID, parms[2]);
			TextSpeichern(mandantenSpracheID, parms[3]);
		}

		private void TextSpeichern(int sprache, WindowsControlLibrary.Parameter text)
		{
			Db.nonquery("UPDATE SprachString SET aTextupdate=IF(aText=BINARY @aText,aTextupdate,'1'), aText=@aText WHERE StringKeyID=@StringKeyID AND MandantenspracheID=@MandantenspracheID",
				text, new WindowsControlLibrary.Parameter("StringKeyID", ID), new WindowsControlLibrary.Parameter("MandantenspracheID", sprache));
		}

		private string Text(int sprache)
		{
			return Db.gettext("SELECT aText FROM SprachString WHERE StringKeyID=? AND MandantenspracheID=?",
				new WindowsControlLibrary.Parameter("StringKeyID", ID), new WindowsControlLibrary.Parameter("MandantenspracheID", sprache)) ?? "";
		}

		#endregion
		#region ValidationAndLoading
		/// <summary>
		/// Zero and -1 both count as "no key chosen", so a record without a real StringKeyID is
		/// refused before anything is written.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			if(iStringKeyID == -1 || iStringKeyID == 0)
					throw new WindowsControlLibrary.FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("falsche Eingabe"));
		}

		/// <summary>
		/// Selects the columns LoadFields reads; any change to one must keep the other in step.
		/// </summary>
		protected override string SelectQuery
		{
			get
			{
				return @"
					SELECT k.aKey, s.aText, k.StringKeyID 
					FROM StringKey k
					left join SprachString s on k.StringKeyID=s.StringKeyID 
					WHERE k.StringKeyID=" +base.ID;
			}
		}

		/// <summary>
		/// German and selected-language text are read from the same column name, so both fields end
		/// up with the same value; the constructor with the languages then reads each from its own.
		/// </summary>
		protected override void LoadFields(WindowsControlLibrary.IDataReaderEx rd)
		{
			sSchlüssel = rd.GetString(table.aKey.ColumnName);
			sDeutsch = rd.GetString(table2.aText.ColumnName);
			sAusgeSprache = rd.GetString(table2.aText.ColumnName);
			iStringKeyID = rd.GetInt32(table.StringKeyID.ColumnName);
		}
		#endregion
	}
}
