/*
 * Holds one XML export or import schema with its stored metadata and keeps it in the xmlschema
 * table. The constructors start an empty new schema, read one from a file through LoadSchemaExt,
 * or load the row with a given ID, including user name and schema blob. Callers build the schema
 * with InsertRootNode, AddComplexTypeToElem, AddSequenceToCType and AddElementToSeq or
 * InsertSchemaElement, each linking new XmlSchema objects to the ones they are given or return.
 * Save writes the schema as indented XML text and inserts a row when IsModified is false,
 * otherwise updates the row with ID; SaveSchemaExt and LoadSchemaExt exchange it with files.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;
using System.Xml;
using System.Xml.Schema;
using Fenvito.Globalization;
using System.Reflection;
using Benutzerverwaltung;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Repräsentiert ein XMLExportSchema
	/// </summary>
	public class XSDNeu : IDatensatz, IDatabaseRow
	{
		private int _XMLSchemaID;
		private string _Name;
		private DateTime _Datum;
		private string _Bereich;
		private string _Art;
		private string _Beschreibung;
		private string _Speicherort;
		private bool _IsExport;
		private string _Ersteller;
		private bool isnew;
		/// <summary>
		/// Chooses update instead of insert in Save; set by the ID constructor or by callers
		/// through IsModified.
		/// </summary>
		private bool ismodified;
		private DB_Connection dbConn;
		public readonly User User;
		/// <summary>
		/// Starts empty and is replaced when a schema is loaded from the database or a file.
		/// </summary>
		private XmlSchema _exportSchema = new XmlSchema();
		/// <summary>
		/// One annotation reused by every SetSchemaDoku call, so repeated calls add further
		/// documentation entries to it and add it to the schema items again.
		/// </summary>
		private XmlSchemaAnnotation doku = new XmlSchemaAnnotation();

		/// <summary>
		/// Initialisiert Instanz anhand von Benutzeridentifikation und Schemainformation.
		/// </summary>
		public XSDNeu(User user, bool isExport)
		{
			this.User = user;
			dbConn = user.Datenbankverbindung;
			this.Datum = System.DateTime.Now;
			// A new schema has ID 0 and IsModified false, so Save inserts it.
			this.IsNew = true;
			this._IsExport = isExport;
		}
		/// <summary>
		/// Initialisiert Instanz anhand von Schemainformation
		/// </summary>
		/// <param name="user">
		/// aktueller benutzer
		/// </param>
		/// <param name="location">
		/// Speicherort
		/// </param>
		public XSDNeu(User user, string location, bool isExport)
		{
			this.User = user;
			dbConn = user.Datenbankverbindung;
			this.Datum = System.DateTime.Now;
			this.IsNew = true;
			// LoadSchemaExt reports read errors as a notification instead of throwing, so the
			// schema stays empty when the file cannot be read.
			this.LoadSchemaExt(location);
			this._IsExport = isExport;
		}
		/// <summary>
		/// Initialisiert Instanz anhand von Benutzer- und Schemainformation.
		/// </summary>
		public XSDNeu(User user,int schemaID, bool isExport)
		{
			this.User = user;
			this.dbConn = user.Datenbankverbindung;
			this._XMLSchemaID = schemaID;
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// The row must match both the ID and the export flag; if none matches, the metadata
			// stays null and the schema empty, yet the instance still counts as stored under that
			// ID. The query runs on User.Current's connection, not on the passed user's.
			using(WindowsControlLibrary.IDataReaderEx reader = dbConn.getResultReaderEx("Select s.XMLSchemaID, s.dateSchemaDatum, s.aSchemaName, s.aModul, s.aArt, s.aBeschreibung, s.blobXMLSchema, u.aUserName from xmlschema s, user u where s.XMLSchemaID = " + schemaID + " and s.bIsExport="+  isExport + " and s.UserID = u.UserID"))
			{//build query
				if(reader.Read())
				{
					_Datum = reader.GetDateTime("dateSchemaDatum");
					_Name = reader.GetString("aSchemaName");
					_Bereich = reader.GetString("aModul");
					_Art = reader.GetString("aArt");
					_Beschreibung = reader.GetString("aBeschreibung");
					_Ersteller = reader.GetString("aUserName");
					// The blob is decoded as code page 1252 before it is parsed.
					System.IO.StreamReader sreader = new System.IO.StreamReader(reader.GetStream("blobXMLSchema"), System.Text.Encoding.GetEncoding(1252));
					this._exportSchema = XmlSchema.Read(sreader,null);
				}
			}
			// IsModified true makes Save update the row with this ID instead of inserting a new
			// one.
			IsModified = true;
			IsNew = false;
			this._IsExport = isExport;
			IsNew = false;
		}

		public string Name
		{
			get 
			{
				return _Name;
			}
			set 
			{
				_Name = value;
			}
		}
		public System.DateTime Datum
		{
			get 
			{
				return _Datum;
			}
			set 
			{
				if (value.Equals("")) { this._Datum = System.DateTime.Now; }
				else
				{
					this._Datum = value;
				}
			}
		}
		public XmlSchema exportschema
		{
			get{
				return _exportSchema;
			}
		}
		public string Bereich
		{
			get 
			{
				return _Bereich;
			}
			set 
			{
				// Bereich can be set only while it is null; later assignments are ignored, and the
				// same holds for Art below.
				if(_Bereich == null) { _Bereich = value; }
			}
		}
		public string Art
		{
			get 
			{
				return _Art;
			}
			set 
			{
				if(_Art == null) 
				{ 
					_Art = value;
				}
			}
		}
		public string Beschreibung
		{
			get 
			{
				return _Beschreibung;
			}
			set 
			{
				_Beschreibung = value;
			}
		}
		public string Speicherort
		{
			get 
			{
				return _Speicherort;
			}
			set 
			{
				_Speicherort = value;
			}
		}
		public string Ersteller
		{
			get 
			{
				return _Ersteller;
			}
		}
		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}  
		}
		public bool IsModified
		{
			get
			{
				return ismodified;
			}
			set
			{
				ismodified = value;
			}
		}

		/// <summary>
		/// 0 for a new schema until Save inserts it and stores the returned key.
		/// </summary>
		public int ID
		{
			get
			{
				return _XMLSchemaID;
			}
		}

		public void SetSchemaName(string schemaName)
		{
			// Example: "Mein Export" becomes "MeinExport" before it is used as the schema Id.
			schemaName = this.RemoveWhitespace(schemaName);
			try
			{
				this._exportSchema.Id = schemaName;
			}
			catch
			{
				// Any failure while setting the Id is reported as a missing name.
				throw new Exception(Sprachtools.Translate("Der Name der Exportstruktur fehlt. Bitte einen Namen angeben."));
			}
		}

		/// <summary>
		/// Entfernt alle Elemente, die sich im Schema befinden. 
		/// </summary>
		public void ClearSchema()
		{
			this.exportschema.Items.Clear();
		}
		/// <summary>
		/// Fügt XmlDocumentation-Info ins XMLExportSchema ein.
		/// </summary>
		/// <param name="info"></param>
		public void SetSchemaDoku(string info)
		{
			// A null text adds nothing to the schema.
			if( info == null) { return; }
			try
			{
				XmlSchemaDocumentation docu = new XmlSchemaDocumentation();
				docu.Markup = TextToNodeArray(info);
				doku.Items.Add(docu);
				doku.Id = "test";
				this._exportSchema.Items.Add(doku);
			}
			catch(Exception ee)
			{
				throw new Exception(ee.Message);
			}
		}
		/// <summary>
		/// Erstellt neuen Root-Knoten für XMLExportSchema
		/// </summary>
		/// <param name="name"></param>
		public XmlSchemaElement InsertRootNode(string name)
		{
			name = this.RemoveWhitespace(name);
			XmlSchemaElement root = new XmlSchemaElement();
			root.Name = name;
			_exportSchema.Items.Add(root);
			return root;
		}
		/// <summary>
		/// Entfernt Leerzeichen aus einem String.
		/// </summary>
		/// <param name="s"></param>
		private string RemoveWhitespace(string s)
		{
			// Only space characters are removed; tabs and other whitespace stay. The i--
			// re-examines the character shifted into position i: "a  b" loses both spaces and
			// becomes "ab".
			for(int i = 0; i < s.Length; i++)
			{
				if(s[i].Equals(' '))
				{
					s = s.Remove(i, 1);
					i--;
				}
			}
			return s;
		}
		public XmlSchemaSequence AddSequenceToCType(XmlSchemaComplexType t)
		{
			XmlSchemaSequence seq = new XmlSchemaSequence();
			// Replaces any particle the complex type already had.
			t.Particle = seq;
			return seq;
		}
		public void AddElementToSeq(string name, string fullName, Type t, XmlSchemaSequence seq, bool intern, bool multiline)
		{
			XmlSchemaElement newElem = new XmlSchemaElement();
			// Elements are nillable; internal ones carry fullName as Id, multiline ones allow
			// unbounded occurrences, and typed ones get the XSD built-in type mapped from the .NET
			// type.
			newElem.IsNillable = true;
			newElem.Name = name;
			if(intern)
			{
				newElem.Id = fullName;
			}
			if(multiline)
			{
				newElem.MaxOccursString = "unbounded";
			}
			if(t != null)
			{
				newElem.SchemaTypeName = new XmlQualifiedName(MappingNetToXMLDatatype.getXMLTypefromNET(t), "http://www.w3.org/2001/XMLSchema");
			}
			seq.Items.Add(newElem);
		}
		public XmlSchemaComplexType AddComplexTypeToElem(XmlSchemaElement elem)
		{
			if(elem == null)
			{
				// A null element yields null instead of an exception.
				return null;
			}
			XmlSchemaComplexType complexType = new XmlSchemaComplexType();
			elem.SchemaType = complexType;
			return complexType;
		}
		public XmlSchemaElement InsertSchemaElement(string elementName, string fullName, Type type, XmlSchemaSequence parent, Datentypart art, bool intern, bool multiline)
		{
			XmlSchemaElement element = new XmlSchemaElement();
			if(intern)
			{
				element.Id = fullName;
			}
			if(multiline)
			{
				element.MaxOccursString = "unbounded";
			}
			element.IsNillable = true;
			element.Name = elementName;
			if(type != null)
			{
				// Complex types are named after the .NET type; an array such as Position[] keeps
				// its name "Position[]" in the XSD namespace, other types get a name without
				// namespace.
				if(art == Datentypart.Complex)
				{
					if(type.IsArray)
					{
						element.SchemaTypeName = new XmlQualifiedName(type.Name, "http://www.w3.org/2001/XMLSchema");
						type = type.GetElementType();
					}
					else
					{
						element.SchemaTypeName = new XmlQualifiedName(type.Name);
					}

				}
				else
				{
					element.SchemaTypeName = new XmlQualifiedName(MappingNetToXMLDatatype.getXMLTypefromNET(type), "http://www.w3.org/2001/XMLSchema");
				}
			}
			parent.Items.Add(element);
			return element;
		}
		public FieldInfo[] GetFieldInfos(Type complexType)
		{
			return complexType.GetFields(BindingFlags.Public | BindingFlags.Instance);
		}
		/// <summary>
		/// Löscht XMLExportSchema aus XSDNeu-Datenbankhaltung (xmlschema).
		/// </summary>
		public void Delete()
		{
			// Deletes through User.Current's connection, using this instance's ID.
			string query = "delete from xmlschema where XMLSchemaID=" + ID;
			User.Current.Datenbankverbindung.nonquery(query);
		}

		#region IDatensatz-Member
		public bool Modified
		{
			get{throw new NotSupportedException();}
		}
	
		public void SetModified()
		{
			throw new NotSupportedException();
		}
	
		public void Reject()
		{
			// The stored row is removed only while the instance still counts as new.
			if(isnew)
			{Delete();}
		}
	
		public void Save()
		{
			System.IO.StringWriter sww = new System.IO.StringWriter();
			// The schema is serialized with indentation into an in-memory string, which is stored
			// in blobXMLSchema.
			System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter  (sww);
			xtw.Formatting = System.Xml.Formatting.Indented;
			_exportSchema.Write(xtw);
			if(!IsModified)
			{
				_XMLSchemaID = dbConn.InsertValues_ID("xmlschema",
					new Parameter("UserID",User.UserID),
					new Parameter("dateSchemaDatum", _Datum),
					new Parameter("aSchemaName", _Name),
					new Parameter("aModul", _Bereich),
					new Parameter("aArt", _Art),
					new Parameter("aBeschreibung", _Beschreibung),
					new Parameter("blobXMLSchema", sww.ToString()),
					new Parameter("bIsExport", _IsExport)
					);
				// The key returned by the insert becomes this instance's ID.
				isnew = false;
			}
			else
			{
				dbConn.UpdateValues("xmlschema","XMLSchemaID=" + ID,
					new Parameter("UserID",User.UserID),
					new Parameter("dateSchemaDatum", _Datum),
					new Parameter("aSchemaName", _Name),
					new Parameter("aModul", _Bereich),
					new Parameter("aArt", _Art),
					new Parameter("aBeschreibung", _Beschreibung),
					new Parameter("blobXMLSchema", sww.ToString()),
					new Parameter("bIsExport", _IsExport)
					);
			}
		}
		#endregion

		#region XMLExportSchema.xsd-Im- und Exportmethoden
		/// <summary>
		/// Exportiert XMLExportSchema nach Dateisystem
		/// </summary>
		public void SaveSchemaExt(string ziel)
		{
			// The file is written as UTF-8; the finally block flushes and closes it even after an
			// error, which is rethrown with a translated "Fehler" prefix.
			XmlTextWriter writer = new XmlTextWriter(ziel, System.Text.Encoding.UTF8);
			try
			{
				writer.Formatting = System.Xml.Formatting.Indented;
				_exportSchema.Write(writer);
			}
			catch(Exception e)
			{
				throw new Exception(Sprachtools.Translate("Fehler: {0}", e.Message));
			}
			finally
			{
				writer.Flush();
				writer.Close();
			}
		}
		/// <summary>
		/// Importiert XMLExportSchema aus Dateisystem
		/// </summary>
		public void LoadSchemaExt(string quelle)
		{
			XmlTextReader quellschemaReader = new XmlTextReader(quelle);
			// With no resolver, external references in the file are not fetched.
			quellschemaReader.XmlResolver = null;
			try
			{
				this._exportSchema = System.Xml.Schema.XmlSchema.Read(quellschemaReader, null); 
			}
			catch(Exception e)
			{ FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler: Externe Importstruktur ist nicht wohlgeformt")); }
			finally
			{
				quellschemaReader.Close();
			}
		}
		#endregion

		/// <summary>
		/// Wandelt einen String in einen XmlNode-Array.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static XmlNode[] TextToNodeArray(string text)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode[] mixedContent = new XmlNode[1];
			// The text becomes a single text node, so markup characters in it are escaped when
			// written instead of being parsed as XML.
			mixedContent[0] = doc.CreateTextNode(text);
			return mixedContent;
		}
	}
}
