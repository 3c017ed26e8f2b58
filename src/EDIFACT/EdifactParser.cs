/*
 * Builds, fills and writes out EDIFACT message structures shown in a TreeListView, using XML
 * profile, message, segment and qualifier definitions loaded from database blobs. Profiles become
 * rows through EdifactStrukturAusProfil and the Add…ToStruktur methods. Each row keeps its values
 * in sub-item columns addressed via TreeListViewColumnIndex and its kind ("segment",
 * "segmentgroup", "composite", "field") in Tag, which every later step switches on. Mapping texts
 * carry #LS#, #PS#, #IS# and #FS# markers that Zuordnung_Liste, Zuordnung_Pfad and
 * Zuordnung_Funktion resolve against a business object by reflection; CleanEdifactStruktur prunes
 * empty rows, EdifactNachrichtErzeugen writes the interchange text and SaveNodes/XMLProfilErzeugen
 * turn the tree back into profile XML. The static Trennzeichen array is shared state:
 * TrennzeichenSetzen overwrites it from the UNA rows, the constructor resets it, and the checking,
 * conversion and output methods read it.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

using System.Reflection;
using System.ComponentModel;

using Fenvito.Base;
using static Fenvito.Dal.Schema.Tables;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using BelegeModul;
using static EDIFACT.EdifactEnums;

namespace EDIFACT
{
	/// <summary>
	/// Summary description for EdifactParser.
	/// </summary>
	public class EdifactParser
	{
		public EdifactParser()
		{
			// Because Trennzeichen is static, this resets the separators for all code in the
			// process and discards values stored by an earlier TrennzeichenSetzen call; the six
			// defaults are the standard UNA service characters in UNA order.
			Trennzeichen = new char[]{':', '+', '.', '?', ' ', '\''};
		}

		#region Static Methods
		#region boolean Methods
		/// <summary>
		/// Scans the siblings of xNode in document order, starting with xNode itself, and returns
		/// true at the first non-composite sibling whose seventh child node has text. In the field
		/// layout SaveNodes writes, that seventh child is the mapping element. Siblings before
		/// xNode are ignored, and false means no sibling from xNode on carries a value.
		/// </summary>
		public static bool ÜbersprungendeElemente(XmlNode xNode)
		{
			bool itemGefunden = false;
			foreach(XmlNode xNd in xNode.ParentNode.ChildNodes)
			{
				if(xNd.Equals(xNode))
				{
					itemGefunden = true;
				}
				if(itemGefunden && !xNd.Name.Equals("composite") && !xNd.ChildNodes[6].InnerText.Equals(""))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region XmlDocument Methods

		/// <summary>
		/// Reads the profile XML blob for a numeric profile ID and parses it. ID must be an integer
		/// string, or int.Parse throws, and must name an existing profile: the reader is advanced
		/// once and the column stream is taken from that row.
		/// </summary>
		public static XmlDocument ProfilLaden(DB_Connection dbConn, string ID)
		{
			string cmd = "SELECT " + Edifactprofil.bLobprofil.ColumnName + " FROM " + Edifactprofil.TableName + " WHERE " + Edifactprofil.EdifactprofilID.ColumnName + " = @param1";
			Parameter[] p = new Parameter[]{new Parameter("@param1", int.Parse(ID), SqlDbType.Int)};
			IDataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);
				xDataReader.Read();
			StreamReader sReader = new StreamReader(xDataReader.GetStream(Edifactprofil.bLobprofil.ColumnName));
				xDataReader.Close();

			sReader.BaseStream.Position = 0;

			XmlDocument xManager = new XmlDocument();
				xManager.Load(sReader.BaseStream);

			return xManager;
		}
		/// <summary>
		/// Same steps as the one-argument overload, but the row must also match Typ, so a profile
		/// ID of another type finds no row.
		/// </summary>
		public static XmlDocument ProfilLaden(DB_Connection dbConn, string ID, string Typ)
		{
			string cmd = "SELECT " + Edifactprofil.bLobprofil.ColumnName + 
				" FROM " + Edifactprofil.TableName + 
				" WHERE " + Edifactprofil.EdifactprofilID.ColumnName + " = @param1" +
				" AND " + Edifactprofil.aTyp.ColumnName + " = @param2";
			Parameter[] p = new Parameter[]{new Parameter("@param1", int.Parse(ID), SqlDbType.Int),
											   new Parameter("@param2", Typ, SqlDbType.VarChar)};

			IDataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);
			xDataReader.Read();
			StreamReader sReader = new StreamReader(xDataReader.GetStream(Edifactprofil.bLobprofil.ColumnName));
				xDataReader.Close();

			sReader.BaseStream.Position = 0;

			XmlDocument xManager = new XmlDocument();
				xManager.Load(sReader.BaseStream);

			return xManager;

		}
		/// <summary>
		/// Loads a message definition by message type and version. The blob is decoded as ASCII and
		/// parsed from a string rather than from the stream, which lets the text be edited before
		/// parsing.
		/// </summary>
		public static XmlDocument NachrichtLaden(DB_Connection dbConn, string msgType, string msgVersion)
		{
			string cmd = "SELECT " + Edifactmessage.bLobmessage.ColumnName + 
				" FROM " + Edifactmessage.TableName + 
				" WHERE " + Edifactmessage.aTyp + " = @param1 " +
				"AND " + Edifactmessage.aVersion + " = @param2";
			Parameter[] p = new Parameter[]{new Parameter("@param1", msgType, SqlDbType.VarChar),
											   new Parameter("@param2", msgVersion, SqlDbType.VarChar)};
				
			IDataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);
			xDataReader.Read();
			StreamReader sReader = new StreamReader(xDataReader.GetStream(Edifactmessage.bLobmessage.ColumnName), Encoding.ASCII);
	
			string text = sReader.ReadToEnd();
				// Every occurrence of "ISO-8859-15" in the text, including one in the XML
				// declaration, becomes "UTF-8" before parsing; the bytes have already been decoded
				// as ASCII at this point.
				text = text.Replace("ISO-8859-15", "UTF-8");
			StringReader tReader = new StringReader(text);
				xDataReader.Close();

			sReader.BaseStream.Position = 0;

			XmlDocument xManager = new XmlDocument();
				xManager.Load(tReader);

			return xManager;
		}
		/// <summary>
		/// Loads the XML definition of a service segment by its tag, with the same read-then-parse
		/// steps as ProfilLaden.
		/// </summary>
		public static XmlDocument ServiceSegmentLaden(DB_Connection dbConn, string Tag)
		{
			string cmd = "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName + 
				" WHERE " + Edifactsegment.aTag.ColumnName + " = @param1";
			Parameter[] p = new Parameter[]{new Parameter("@param1", Tag, SqlDbType.VarChar)};

			IDataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);
				xDataReader.Read();
			StreamReader sReader = new StreamReader(xDataReader.GetStream(Edifactsegment.bLobsegment.ColumnName));
				xDataReader.Close();

			sReader.BaseStream.Position = 0;

			XmlDocument xManager = new XmlDocument();
				xManager.Load(sReader.BaseStream);

			return xManager;
		}
		#endregion

		#region string Methods
		/// <summary>
		/// Methode um den Wert zum angegebenen Pfad aus dem Objekt zu ermitteln
		/// </summary>
		/// <param name="pfad"></param>
		/// <param name="obj"></param>
		/// <param name="posNummer"></param>
		/// <returns></returns>
		public static string WertSetzen(string pfad, object obj, int posNummer)
		{
			// Resolves a stored path against obj and returns the value as text; posNummer selects
			// the list entry when the path runs through a collection and is ignored otherwise. The
			// original path is returned when the lookup signals failure, which Zuordnung_Pfad
			// relies on to leave a mapping unresolved.
			string exPfad = pfad;
			string result = "";

			// Drops everything up to the first backslash and turns the remaining backslashes into
			// dots, e.g. "A\B\Item\C" becomes "B.Item.C".
			pfad = pfad.Substring(pfad.IndexOf("\\") + 1).Replace("\\", ".");

			// Any path containing "Item" anywhere is treated as a list path: the part before the
			// first dot names a collection property on obj and the part after "Item." names a
			// property of the selected entry, e.g. "B.Item.C" reads C of entry posNummer in
			// collection B.
			if(pfad.IndexOf("Item") != -1)
			{
				string listenName = pfad.Substring(0, pfad.IndexOf("."));

				FenvitoBaseCollection col = (FenvitoBaseCollection) obj.GetType().GetProperty(listenName).GetValue(obj, null);

				// Entries are counted in enumeration order from 0; when posNummer is -1 or past
				// the last entry, nothing matches and the result stays empty.
				int posCount = -1;
				foreach(object col_item in col)
				{
					posCount++;
					if(posCount == posNummer)
					{
						string eigenschaftsName = pfad.Substring(pfad.IndexOf("Item.") + 5);

						result = col_item.GetType().GetProperty(eigenschaftsName).GetValue(col_item, null).ToString();
					}
				}
			}
			else if(pfad.IndexOf(".") >= 0)
			{
				// Nested path without a list: GetObjectByPath walks it member by member. A null
				// result leaves the value empty, while a caught exception comes back as the path
				// string itself.
				object wert = GetObjectByPath(obj, pfad);
				if(wert != null)
				{
					result = wert.ToString();
				}
			}
			else
			{
				// Single property name, read directly: a missing property or a null value throws
				// here instead of giving an empty result.
				result = obj.GetType().GetProperty(pfad).GetValue(obj, null).ToString();
			}

			// Wenn der Wert mit dem Pfad identisch ist
			if(result.Equals(pfad))
			{
				// A result equal to the converted path is treated as GetObjectByPath's failure
				// return, so the unconverted input is handed back and the caller's comparison with
				// its own path detects the failure.
				return exPfad;
			}
			else
			{
				return result;
			}
		}

		/// <summary>
		/// Follows a dot-separated member chain from o, trying a TypeDescriptor property first and
		/// a public field second at each step. Returns the final value, null when a step names
		/// neither, and the unchanged path string when any step throws. Example: "B.C" reads
		/// property or field B of o, then C of that result.
		/// </summary>
		public static object GetObjectByPath(object o, string path)
		{
			string[] props = path.Split('.');

			// Die Eigenschaften bzw. Variablen des Objektes werden durchnagelt
			for (int i=0; i<props.Length; i++)
			{
				try
				{
					// Zunächst wird versucht die aktuelle Eigenschaft bzw. Variable des Objektes zu ermitteln
					PropertyDescriptor property = TypeDescriptor.GetProperties(o)[props[i]];
					if (property != null)
					{
						o = property.GetValue(o);
					}
					else
					{
						FieldInfo field = o.GetType().GetField(props[i]);
						if(field != null)
						{
							o = field.GetValue(o);
						}
						else
						{
							return null;
						}
					}
				}
				catch(Exception)
				{
					// Im Fehlerfall wird der Pfad zurück gegeben
					return path;
				}
			}
			return o;
		}

		/// <summary>
		/// Turns a numeric interface-definition ID from a mapping text into its stored internal
		/// name, which WertSetzen and Zuordnung_Liste use as a backslash-separated path; s must be
		/// an integer string.
		/// </summary>
		public static string PfadErzeugen(DB_Connection dbConn, string s)
		{
			string strCmd = "SELECT " + Schnittstellendefinition.aInternebezeichnung.ColumnName + 
							" FROM " + Schnittstellendefinition.TableName +
							" WHERE " + Schnittstellendefinition.SchnittstellendefinitionID.ColumnName + " = @param1";
			Parameter[] p = new Parameter[]{new Parameter("@param1", int.Parse(s), SqlDbType.Int)};

			return dbConn.gettext(strCmd, p);
		}
		#endregion

		#region void Methods
		/* Globaler Zuordnungstext in den Feldern:
		 * #LS#  - Startpunkt für Listen
		 * #LE#  - Endpunkt für Listen
		 * #PS#  - Startpunkt für Pfad
		 * #PE#  - Endpunkt für Pfad
		 * #FS#  - Startpunkt für Funktionen
		 * #FE#  - End punkt für Funktionen
		 * #IS#  - Startpunkt für bestimmtes ListenElement
		 * #IE#  - Endpunkt für bestimmtes ListenElement
		 */

		/// <summary>
		/// Funktion zur Zuordnung der Listeninhalte bzw. letzte Wiederholung
		/// </summary>
		/// <param name="zuordnung"></param>
		/// <param name="dbConn"></param>
		/// <param name="obj"></param>

		public static void Zuordnung_Liste(DB_Connection dbConn, string zuordnung, object obj, TreeListView tlv, TreeListViewColumnIndex tlvCI)
		{
			// Expands a list mapping: the segment or segment group holding the focused row is
			// repeated once per entry in the referenced collection, and each copy's markers are
			// rewritten to address its own entry. The focused row of tlv must lie inside that
			// segment; the #LE# position is measured from #LS#, not from the start of the text.
			int lsPos = zuordnung.IndexOf("#LS#");
			int lePos = zuordnung.Substring(lsPos).IndexOf("#LE#");

			// Skips the eight characters "#LS##PS#" and reads up to #LE#, so for
			// "#LS##PS#12#LE#..." the ID "12" goes to PfadErzeugen.
			string pfad = PfadErzeugen(dbConn, zuordnung.Substring(lsPos+8, lePos-8));
			// The second backslash component of the stored path names the collection, e.g.
			// "A\B\Item\C" gives "B"; the path needs at least three components, otherwise IndexOf
			// returns -1 and Substring throws.
			string extrPath = pfad.Substring(pfad.IndexOf("\\") + 1);
			extrPath = extrPath.Substring(0, extrPath.IndexOf("\\"));

			FenvitoBaseCollection colRow = (FenvitoBaseCollection) obj.GetType().GetProperty(extrPath).GetValue(obj, null);
			int count = ((int) colRow.GetType().GetProperty("Count").GetValue(colRow, null));

			// Walks the selection upward until the focused row is a segment, the segment that
			// holds the mapped field.
			while(!tlv.FocusedItem.Tag.Equals("segment"))
			{
				tlv.SelectPrevItem();
			}
			// When that segment sits inside a group, the walk continues to the group row, so the
			// whole group is repeated rather than the single segment.
			if(tlv.FocusedItem.Parent.Tag.Equals("segmentgroup"))
			{
				while(!tlv.FocusedItem.Tag.Equals("segmentgroup"))
				{
					tlv.SelectPrevItem();
				}
			}
			
			// rowIndex is the flat index of the repeated block's head, and ChildrenCount + 1 is
			// used as the row distance between copies, e.g. a head at 10 with 4 descendants puts
			// the blocks at 10, 15 and 20.
			int rowIndex = tlv.FocusedItem.Index;
			int ChildrenCount = tlv.FocusedItem.ChildrenCount + 1;

			// The existing block already serves entry 0, so count - 1 copies are inserted; an
			// empty collection inserts nothing and the loop below does no work.
			lsPos = 1;
			for(; lsPos < count; lsPos++)
			{
				ElementWiederholen(tlv.FocusedItem.Parent, tlv.FocusedItem, null, tlvCI);
			}
			// Reselects the original head row by its saved index, since SelectPrevItem moved the
			// selection during the upward walk.
			tlv.Items[0].ListView.GetTreeListViewItemFromIndex(rowIndex).Selected = true;
			tlv.Select();
			lsPos = 0;
			for(; lsPos < count; lsPos++)
			{
				// Collapsing then expanding each block makes all its descendants visible, so the
				// flat indexes of the following blocks line up with the stride computed above.
				tlv.Items[0].ListView.GetTreeListViewItemFromIndex(rowIndex+(lsPos*ChildrenCount)).CollapseAll();
				tlv.Items[0].ListView.GetTreeListViewItemFromIndex(rowIndex+(lsPos*ChildrenCount)).ExpandAll();
				foreach(TreeListViewItem item in tlv.Items[0].ListView.GetTreeListViewItemFromIndex(rowIndex+(lsPos*ChildrenCount)).Items)
				{
					// Rewrites each leaf's list markers for block lsPos, e.g. "#LS##PS#12#LE##PE#"
					// becomes "#PS##IS#2#IE#12#PE#" in the third block, which Zuordnung_Pfad then
					// reads as path 12 of entry 2.
					ReplaceInZuordnung(item, tlvCI, new string[]{"#LS##PS#", "#LE#"}, new string[]{"#PS##IS#" + lsPos + "#IE#", ""});
				}
			}
		}

		/// <summary>
		/// Applies the replacement pairs, matched by index and in array order, to the mapping
		/// column of every leaf below item, recursing through rows that have children; rows with
		/// children keep their own text.
		/// </summary>
		public static void ReplaceInZuordnung(TreeListViewItem item, TreeListViewColumnIndex tlvCI, string[] zeichen, string[] neuesZeichen)
		{
			if(item.ChildrenCount > 0)
			{
				foreach(TreeListViewItem subItem in item.Items)
				{
					ReplaceInZuordnung(subItem, tlvCI, zeichen, neuesZeichen);
				}
			}
			else
			{
				for(int i=0; i<zeichen.Length; i++)
				{
					item.SubItems[tlvCI.Zuordnung].Text = item.SubItems[tlvCI.Zuordnung].Text.Replace(zeichen[i], neuesZeichen[i]);
				}
			}
		}

		/// <summary>
		/// Copies focusedItem's columns, image and Tag into a new row. With item null the copy is
		/// the head of a repeat: it is numbered and inserted directly behind focusedItem under
		/// rootItem. With item set, the copy is a descendant appended under item and keeps its
		/// number. Children are copied recursively before the new row is attached.
		/// </summary>
		public static void ElementWiederholen(System.Windows.Forms.TreeListViewItem rootItem, System.Windows.Forms.TreeListViewItem focusedItem, System.Windows.Forms.TreeListViewItem item, TreeListViewColumnIndex tlvCI)
		{
			System.Windows.Forms.TreeListViewItem listItem = new TreeListViewItem(new string[focusedItem.SubItems.Count]);
				listItem.Items.Sortable = false;
			listItem.ImageIndex = focusedItem.ImageIndex;
			listItem.Tag = focusedItem.Tag;

			listItem.SubItems[tlvCI.struktur].Text = focusedItem.SubItems[tlvCI.struktur].Text;
			listItem.SubItems[tlvCI.muss_kann].Text = focusedItem.SubItems[tlvCI.muss_kann].Text;
			listItem.SubItems[tlvCI.wiederholung].Text = focusedItem.SubItems[tlvCI.wiederholung].Text;
			listItem.SubItems[tlvCI.Typ].Text = focusedItem.SubItems[tlvCI.Typ].Text;
			listItem.SubItems[tlvCI.Min].Text = focusedItem.SubItems[tlvCI.Min].Text;
			listItem.SubItems[tlvCI.Max].Text = focusedItem.SubItems[tlvCI.Max].Text;
			listItem.SubItems[tlvCI.Beschreibung].Text = focusedItem.SubItems[tlvCI.Beschreibung].Text;
			listItem.SubItems[tlvCI.Zuordnung].Text = focusedItem.SubItems[tlvCI.Zuordnung].Text;
			listItem.SubItems[tlvCI.Nummer].Text = focusedItem.SubItems[tlvCI.Nummer].Text;

			if(item == null)
			{
				// An unnumbered original becomes occurrence 0 and its copy 1; otherwise the copy
				// takes the original's number plus one, so the original's Nummer text must be an
				// integer.
				if(focusedItem.SubItems[tlvCI.Nummer].Text.Equals(""))
				{
					focusedItem.SubItems[tlvCI.Nummer].Text = Sprachtools.Translate("0");
					listItem.SubItems[tlvCI.Nummer].Text = Sprachtools.Translate("1");
				}
				else
				{
					int i = int.Parse(focusedItem.SubItems[tlvCI.Nummer].Text);
					i++;
					listItem.SubItems[tlvCI.Nummer].Text = i.ToString();
				}

				if(focusedItem.Items.Count > 0)
				{
					foreach(TreeListViewItem subItem in focusedItem.Items)
					{
						ElementWiederholen(rootItem, subItem, listItem, tlvCI);
					}
				}
				// Insertion right behind focusedItem means repeated calls with the same
				// focusedItem place each new copy above the copies made earlier.
				rootItem.Items.InsertBehind(focusedItem, listItem);
			}
			else
			{
				if(focusedItem.Items.Count > 0)
				{
					foreach(TreeListViewItem subItem in focusedItem.Items)
					{
						ElementWiederholen(rootItem, subItem, listItem, tlvCI);
					}
				}

				item.Items.Add(listItem);
			}
		}
		#endregion

		#region string Zuordnung
		/// <summary>
		/// Replaces each #PS#id#PE# marker with the value found for that path on obj, left to right
		/// until no #PS# remains. If any lookup fails, the untouched input text is returned and
		/// replacements already made in this call are discarded.
		/// </summary>
		public static string Zuordnung_Pfad(DB_Connection dbConn, string zuordnung, object obj)
		{
			string originalZuordnung = zuordnung;

			int position = 0;
			while((position = zuordnung.IndexOf("#PS#")) != -1)
			{
				int positionPfadEnde = zuordnung.Substring(position).IndexOf("#PE#");
				int nummer = -1;
				string meinPfad = zuordnung.Substring(position+4, positionPfadEnde - 4);

				// An index prefix such as "#IS#2#IE#15", as Zuordnung_Liste writes it, selects
				// list entry 2 and leaves "15" as the path ID; the number is read on the basis
				// that #IS# opens the path text.
				if(meinPfad.IndexOf("#IS#") != -1)
				{
					int posI = meinPfad.IndexOf("#IS#");
					int posE = meinPfad.IndexOf("#IE#");
					nummer = int.Parse(meinPfad.Substring(posI+4, posE-4));
					meinPfad = meinPfad.Substring(posE+4);
				}

				string pfad = PfadErzeugen(dbConn, meinPfad);

				string wert = WertSetzen(pfad, obj, nummer);

				// WertSetzen returns its input path on failure, so equality here means the value
				// could not be resolved.
				if(wert.Equals(pfad))
				{
					return originalZuordnung;
				}

				// Bei der WertSetzung der Indizierung von Listen die Nummerierung löschen
				if(nummer != -1)
				{
					// The index marker is removed first so the remaining text matches
					// "#PS#id#PE#"; Replace acts on every identical occurrence, so repeated
					// markers are filled at once.
					zuordnung = zuordnung.Replace("#IS#" + nummer + "#IE#", "");
				}
				// Pfade im Zuordnungstext mit dafür vorgesehenen Wert ersetzen
				zuordnung = zuordnung.Replace("#PS#" + meinPfad + "#PE#", wert);
			}

			return zuordnung;
		}

		/// <summary>
		/// Replaces each #FS#name(args)#FE# marker with the string returned by the same-named
		/// method of a new EdifactFunktionen instance whose Objekt is obj. The first failing call
		/// shows a message and stops the loop, so the text comes back with that marker and all
		/// later ones still in place.
		/// </summary>
		public static string Zuordnung_Funktion(DB_Connection dbConn, string zuordnung, object obj, TreeListView tlv)
		{
			int position = 0;
			while((position = zuordnung.IndexOf("#FS#")) != -1)
			{
				int positionFktEnde = zuordnung.Substring(position).IndexOf("#FE#");
				string meineFunktion = zuordnung.Substring(position+4, positionFktEnde - 4);
				string wert = "";

				// Extrahieren der Argumente aus der Funktion
				int posKS = meineFunktion.IndexOf("(") + 1;
				// Arguments are the text between the first "(" and the first ")", split on commas
				// without trimming, e.g. "F(a,b)" calls F with "a" and "b"; the marker must
				// contain both parentheses or the Substring calls throw.
				int posKE = meineFunktion.IndexOf(")") - posKS;

				string[] Parameter = meineFunktion.Substring(posKS, posKE).Split(new char[]{','});
				string methodName = meineFunktion.Substring(0, meineFunktion.IndexOf("("));

				// keine Argumente übergeben, falls die Funktion keine Argumente hat
				if(Enum.IsDefined(typeof(FunktionenOhneArgumente), methodName))
				{
					// Methods listed in FunktionenOhneArgumente are invoked with no arguments,
					// even if the parentheses held text.
					Parameter = null;
				}

				try
				{
					Type thisType = typeof(EdifactFunktionen);
					object theClass = Activator.CreateInstance(thisType);
					((EdifactFunktionen) theClass).Objekt = obj;

					// Invoked by name through reflection with the raw argument strings; the result
					// is cast to string, so a method returning another type throws
					// InvalidCastException, which the filter below does not catch.
					theClass = thisType.InvokeMember(methodName, BindingFlags.InvokeMethod, null, theClass, Parameter);

					wert = (string) theClass;
					zuordnung = zuordnung.Replace("#FS#" + meineFunktion + "#FE#", wert);
				}
				catch(Exception e) when (e is TargetInvocationException || e is MissingMethodException)
				{
					// Only a missing method or an exception thrown inside the called method
					// reaches this handler; the message names the method and the loop ends.
					string meldung = "Beim Aufruf der Funktion {0} ist ein Fehler aufgetreten\nDer Vorgang wurde abgebrochen!";
					MessageBox.Show(Sprachtools.Translate(meldung, methodName));
					break;
				}
			}
			return zuordnung;
		}
		#endregion

		#region ReadDataFromDatabase

		/// <summary>
		/// For a code starting with "beleg", every "beleg" is removed, the next two characters are
		/// skipped and the rest is parsed as the document number, e.g. "belegXY42" loads number 42.
		/// Any other code returns null.
		/// </summary>
		public static object GetObjektFromCode(User user, string code)
		{
			object objekt = null;
			if(code.StartsWith("beleg"))
			{
				code = code.Replace("beleg", "");
				int belegNummer = int.Parse(code.Substring(2));
				IBeleg beleg = Belege.BelegLaden(user, belegNummer);
				objekt = beleg;
			}
			return objekt;
		}

		/// <summary>
		/// Looks up a profile's name by numeric ID; profilID must be an integer string.
		/// </summary>
		public static string GetProfilName(DB_Connection dbConn, string profilID)
		{
			string cmd = "SELECT " + Edifactprofil.aName.ColumnName +
				" FROM " + Edifactprofil.TableName +
				" WHERE " + Edifactprofil.EdifactprofilID + " = @param1";
			Parameter[] p = new Parameter[]{new Parameter("@param1", int.Parse(profilID), SqlDbType.Int)};

			return dbConn.gettext(cmd, p);
		}

		/// <summary>
		/// Lists the object column of all messages for a profile and a transaction. The array is
		/// sized from the reader's Rows count before reading; if either ID is empty, a one-element
		/// array holding an empty string is returned instead of an empty array.
		/// </summary>
		public static string[] GetObjectZuordnung(DB_Connection dbConn, string profilID, string taID)
		{
			if(!profilID.Equals("") && !taID.Equals(""))
			{
				string cmd = "SELECT " + Edifactnachrichten.aObjekt.ColumnName +
					" FROM " + Edifactnachrichten.TableName +
					" WHERE " + Edifactnachrichten.Profil.ColumnName + " = @param1" +
					" AND " + Edifactnachrichten.Transaktion + " = @param2";
				Parameter[] p = new Parameter[]{new Parameter("@param1", int.Parse(profilID), SqlDbType.Int),
												   new Parameter("@param2", int.Parse(taID), SqlDbType.Int)};

				DataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);

				string[] objekte = new string[xDataReader.Rows];

				int count = 0;
				while(xDataReader.Read())
				{
					objekte[count] = xDataReader.GetString(0);
					count++;
				}
				return objekte;
			}
			return new string[]{""};
		}

		/// <summary>
		/// Builds a list view with one row per "Nachricht" segment in the profile: running index,
		/// occurrence, description split into two columns, and the referenced profile's name with
		/// its ID kept in Tag. Returns null for an empty ID, for any Nachricht segment without a
		/// mapping, and on any exception.
		/// </summary>
		public static WindowsControlLibrary.FenvitoListView GetNachrichtenImProfil(DB_Connection dbConn, string profilID)
		{
			try
			{
				if(profilID != "")
				{
					XmlDocument xDocument = ProfilLaden(dbConn, profilID);

					XPathNavigator xpn = xDocument.CreateNavigator();
					XPathNodeIterator xpni = xpn.Select("//segment[@tag=\"Nachricht\"]");
					FenvitoListView lv = new FenvitoListView();

					int count = 0;
					while(xpni.MoveNext())
					{
						ListViewItem item = new ListViewItem(new string[]{"","","","",""});
							item.SubItems[0].Text = count.ToString();
							item.SubItems[1].Text = (string) xpni.Current.Evaluate("string(occurrence/text())");
							// Character 6 of the description is skipped as the divider, e.g.
							// "AAAAAA BBB" gives "AAAAAA" and "BBB"; a description shorter than
							// seven characters throws and the catch returns null.
							item.SubItems[2].Text = ((string) xpni.Current.Evaluate("string(description/text())")).Substring(0,6);
							item.SubItems[3].Text = ((string) xpni.Current.Evaluate("string(description/text())")).Substring(7).Trim();
						
						string profil = (string) xpni.Current.Evaluate("string(mapping/text())");

						if(!profil.Equals(""))
						{
							string profilName = GetProfilName(dbConn, profil);

							item.SubItems[4].Text = profilName;
							item.Tag = profil;
						}
						else
						{
							return null;
						}

						lv.Items.Add(item);
						
						count++;
					}
					return lv;
				}
				return null;
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Reads the mapping values of fields 0001 and 0002 from composite S001 of the UNB segment,
		/// plus field 00076 when the first digit of the 0002 value is 4 or higher. If several such
		/// composites exist the last one wins; if none exists, an array of three nulls is returned.
		/// </summary>
		public static string[] GetInterchangeIdentifikation(DB_Connection dbConn, string profilID)
		{

			if(profilID != "")
			{
				XmlDocument xDocument = ProfilLaden(dbConn, profilID);
					
				XPathNavigator xpn = xDocument.CreateNavigator();
				XPathNodeIterator xpni = xpn.Select("//segment[@tag=\"UNB\"]/composite[@id=\"S001\"]");
				string[] SyntaxID = new string[3];

				while(xpni.MoveNext())
				{
					SyntaxID[0] = (string) xpni.Current.Evaluate("string(field[@id=\"0001\"]/mapping/text())");
					SyntaxID[1] = (string) xpni.Current.Evaluate("string(field[@id=\"0002\"]/mapping/text())");
					// The 0002 value must start with a digit; an empty value makes Substring or
					// int.Parse throw.
					if(int.Parse(SyntaxID[1].Substring(0,1)) >= 4)
					{
						SyntaxID[2] = (string) xpni.Current.Evaluate("string(field[@id=\"00076\"]/mapping/text())");
					}
				}
				return SyntaxID;
			}
			return null;
		}

		/// <summary>
		/// Collects the trimmed mappings of UNH composite S009 fields 0065, 0052, 0054 and 0051
		/// into slots 0 to 3 and the UNH segment's own mapping into slot 4, using only the first
		/// match of each query. Returns null when the profile has no UNH segment, even if S009 data
		/// was read.
		/// </summary>
		public static string[] GetNachrichtenInfo(DB_Connection dbConn, string profilID)
		{
			if(profilID != "")
			{
				XmlDocument xDocument = ProfilLaden(dbConn, profilID);
								
				XPathNavigator xpn = xDocument.CreateNavigator();
				XPathNodeIterator xpni = xpn.Select("//segment[@tag=\"UNH\"]/composite[@id=\"S009\"]");
				string[] SG9data = new string[5];

				if(xpni.MoveNext())
				{
					SG9data[0] = ((string) xpni.Current.Evaluate("string(field[@id=\"0065\"]/mapping/text())")).Trim();
					SG9data[1] = ((string) xpni.Current.Evaluate("string(field[@id=\"0052\"]/mapping/text())")).Trim();
					SG9data[2] = ((string) xpni.Current.Evaluate("string(field[@id=\"0054\"]/mapping/text())")).Trim();
					SG9data[3] = ((string) xpni.Current.Evaluate("string(field[@id=\"0051\"]/mapping/text())")).Trim();
				}

				xpni = xpn.Select("//segment[@tag=\"UNH\"]");
				if(xpni.MoveNext())
				{
					SG9data[4] = ((string) xpni.Current.Evaluate("string(mapping/text())")).Trim();
					return SG9data;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the trimmed description of value code in the qualifier list stored for this
		/// qualifier and version. An empty qualifier, no stored row, no values element or an
		/// unknown code each yield an empty string; code is placed inside the XPath literal as
		/// given.
		/// </summary>
		public static string GetQualifierWert(DB_Connection dbConn, string qualifier, string code, string version)
		{
			if(qualifier != "")
			{
				string cmd = "SELECT " + Edifactqualifier.bLobqualifier.ColumnName + 
					" FROM " + Edifactqualifier.TableName +
					" WHERE " + Edifactqualifier.aCode.ColumnName + " = @param1 AND " + 
					Edifactqualifier.aVersion.ColumnName + " = @param2";
				Parameter[] p = new Parameter[]{new Parameter("@param1", qualifier, SqlDbType.VarChar),
												   new Parameter("@param2", version, SqlDbType.VarChar)};

				IDataReaderEx xDataReader = dbConn.getResultReaderEx(cmd, p);

				if(xDataReader.Read())
				{
					StreamReader sReader = new StreamReader(xDataReader.GetStream(Edifactqualifier.bLobqualifier.ColumnName));
						xDataReader.Close();

					sReader.BaseStream.Position = 0;

					XmlDocument xManager = new XmlDocument();
						xManager.Load(sReader.BaseStream);

					XPathNavigator xpn = xManager.CreateNavigator();
					XPathNodeIterator xpni = xpn.Select("//values");

					string description = "";
					if(xpni.MoveNext())
					{
						description = ((string) xpni.Current.Evaluate("string(value[@id=\"" + code + "\"]/description/text())")).Trim();
						return description;
					}
				}
				return "";
			}
			return "";
		}

		/// <summary>
		/// Reads the receiver number from UNB composite S003 field 0010 and looks up that
		/// customer's first firm name. Slot 0 holds the number, slot 1 the name; an empty or "0"
		/// number returns "0" with a fixed no-entry text and skips the database query.
		/// </summary>
		public static string[] GetEmpfängerIdentifikation(DB_Connection dbConn, string profilID)
		{
			if(profilID != "")
			{
				XmlDocument xDocument = ProfilLaden(dbConn, profilID);

				XPathNavigator xpn = xDocument.CreateNavigator();
				string[] empfängerIdent = new string[2];
				empfängerIdent[0] = (string) xpn.Evaluate("string(//segment[@tag=\"UNB\"]/composite[@id=\"S003\"]/field[@id=\"0010\"]/mapping/text())");

				if(empfängerIdent[0].Equals("") || empfängerIdent[0].Equals("0"))
				{
					empfängerIdent[0] = "0";
					empfängerIdent[1] = "Kein Eintrag vorhanden";
					return empfängerIdent;
				}

				string cmd = "SELECT " + Kunden.aFirm1.ColumnName +
							" FROM " + Kunden.TableName +
							" WHERE " + Kunden.Nummer.ColumnName + " = @param1";
				Parameter[] p = new Parameter[]{new Parameter("@param1", empfängerIdent[0].Trim(), SqlDbType.VarChar)};

				empfängerIdent[1] = dbConn.gettext(cmd, p);

				// An unknown customer is reported to the user, but the array is still returned
				// with null in slot 1.
				if(empfängerIdent[1] == null)
				{
					string meldung = "Der Empfänger mit der Kundennummer {0} existiert nicht!";
					MessageBox.Show(Sprachtools.Translate(meldung, empfängerIdent[0]));
				}

				return empfängerIdent;
			}

			return null;
		}

		/// <summary>
		/// Returns the IDs of all messages in a transaction, in an array sized from the reader's
		/// Rows count; taID is an int and is concatenated into the SQL text.
		/// </summary>
		public static int[] GetNachrichtenIDs(DB_Connection dbConn, int taID)
		{
			string cmd = "SELECT " + Edifactnachrichten.EdifactnachrichtenID.ColumnName + 
							" FROM " + Edifactnachrichten.TableName + 
							" WHERE " + Edifactnachrichten.Transaktion.ColumnName + " = " + taID;

			DataReaderEx xDataReader = dbConn.getResultReaderEx(cmd);

			int[] nachrichtenIDs = new int[xDataReader.Rows];

			int count = 0;
			while(xDataReader.Read())
			{
				nachrichtenIDs[count] = xDataReader.GetInt32(Edifactnachrichten.EdifactnachrichtenID.ColumnName);
				count++;
			}

			return nachrichtenIDs;
		}

		/// <summary>
		/// Counts the messages of a transaction by parsing the COUNT(*) result text as an integer.
		/// </summary>
		public static int GetAnzahlNachrichtenInTransaktion(DB_Connection dbConn, int taID)
		{
			string cmd = "SELECT COUNT(*) FROM " + Edifactnachrichten.TableName + " WHERE " + Edifactnachrichten.Transaktion.ColumnName + " = " + taID;

			return int.Parse(dbConn.gettext(cmd));
		}
		#endregion

		#region Fills Tree by method parameter
		public static void AddCompositeToStruktur(TreeListViewItem parent, XmlNode xNode, TreeListViewColumnIndex tlvCI, bool nachrichtErzeugen)
		{
			XPathNodeIterator xIt = xNode.CreateNavigator().Select("/*");

			while(xIt.MoveNext())
			{
				if(xIt.Current.Name.Equals("field") || xIt.Current.Name.Equals("qualifier"))
				{
					// New rows get as many columns as the parent row, so every column index in
					// tlvCI must fit within the parent's width.
					TreeListViewItem item = new TreeListViewItem(new string[parent.SubItems.Count]);
					item.Items.Sortable = false;
					item.SubItems[tlvCI.struktur].Text = (string) xIt.Current.Evaluate("string(@id)");
					item.SubItems[tlvCI.Beschreibung].Text = (string) xIt.Current.Evaluate("string(description)");
					item.SubItems[tlvCI.muss_kann].Text = (string) xIt.Current.Evaluate("string(condition)");
					item.SubItems[tlvCI.wiederholung].Text = (string) xIt.Current.Evaluate("string(repeatition)");
					item.SubItems[tlvCI.Typ].Text = (string) xIt.Current.Evaluate("string(type)");
					item.SubItems[tlvCI.Min].Text = (string) xIt.Current.Evaluate("string(minlength)");
					item.SubItems[tlvCI.Max].Text = (string) xIt.Current.Evaluate("string(maxlength)");
					item.SubItems[tlvCI.Zuordnung].Text = (string) xIt.Current.Evaluate("string(mapping)");
					item.SubItems[tlvCI.Nummer].Text = (string) xIt.Current.Evaluate("string(occurrence)");

					item.ImageIndex = 3;
					item.Tag = "field";
					parent.Items.Add(item);

					parent = item.Parent;
				}
			}
		}

		/// <summary>
		/// Adds the children of a segment node: fields and qualifiers become leaf rows with image
		/// 3, composites become rows with image 2 whose fields are added by AddCompositeToStruktur
		/// before the composite row is attached.
		/// </summary>
		public static void AddSegmentToStruktur(TreeListViewItem parent, XmlNode xNode, TreeListViewColumnIndex tlvCI, bool nachrichtErzeugen)
		{
			XPathNodeIterator xIt = xNode.CreateNavigator().Select("/*");

			while(xIt.MoveNext())
			{
				if(xIt.Current.Name.Equals("field") || xIt.Current.Name.Equals("qualifier"))
				{
					TreeListViewItem item = new TreeListViewItem(new string[parent.SubItems.Count]);
					item.Items.Sortable = false;
					item.SubItems[tlvCI.struktur].Text = (string) xIt.Current.Evaluate("string(@id)");
					item.SubItems[tlvCI.Beschreibung].Text = (string) xIt.Current.Evaluate("string(description)");
					item.SubItems[tlvCI.muss_kann].Text = (string) xIt.Current.Evaluate("string(condition)");
					item.SubItems[tlvCI.wiederholung].Text = (string) xIt.Current.Evaluate("string(repeatition)");
					item.SubItems[tlvCI.Typ].Text = (string) xIt.Current.Evaluate("string(type)");
					item.SubItems[tlvCI.Min].Text = (string) xIt.Current.Evaluate("string(minlength)");
					item.SubItems[tlvCI.Max].Text = (string) xIt.Current.Evaluate("string(maxlength)");
					item.SubItems[tlvCI.Zuordnung].Text = (string) xIt.Current.Evaluate("string(mapping)");
					item.SubItems[tlvCI.Nummer].Text = (string) xIt.Current.Evaluate("string(occurrence)");

					item.ImageIndex = 3;
					item.Tag = "field";
					parent.Items.Add(item);

					parent = item.Parent;
				}
				else if(xIt.Current.Name.Equals("composite"))
				{
					TreeListViewItem item = new TreeListViewItem(new string[parent.SubItems.Count]);
					item.Items.Sortable = false;
					item.SubItems[tlvCI.struktur].Text = (string) xIt.Current.Evaluate("string(@id)");
					item.SubItems[tlvCI.Beschreibung].Text = (string) xIt.Current.Evaluate("string(description)");
					item.SubItems[tlvCI.muss_kann].Text = (string) xIt.Current.Evaluate("string(condition)");
					item.SubItems[tlvCI.wiederholung].Text = (string) xIt.Current.Evaluate("string(repeatition)");
					item.SubItems[tlvCI.Nummer].Text = (string) xIt.Current.Evaluate("string(occurrence)");

					xNode = ((IHasXmlNode) xIt.Current).GetNode().CloneNode(true);

					AddCompositeToStruktur(item, xNode, tlvCI, nachrichtErzeugen);

					item.ImageIndex = 2;
					item.Tag = "composite";
					parent.Items.Add(item);

					parent = item.Parent;
				}
			}
		}

		/// <summary>
		/// Adds a segment group's children: segments become rows filled by AddSegmentToStruktur,
		/// nested groups become "SEG GROUP n" rows filled by a recursive call. Segment and group
		/// rows are created with nine columns whatever the parent's width.
		/// </summary>
		public static void AddSegmentgroupToStruktur(TreeListViewItem parent, XmlNode xNode, TreeListViewColumnIndex tlvCI, bool nachrichtErzeugen)
		{
			XPathNodeIterator xIt = xNode.CreateNavigator().Select("/*");

			while(xIt.MoveNext())
			{
				if(xIt.Current.Name.Equals("segment"))
				{
					TreeListViewItem item = new TreeListViewItem(new string[9]);
					item.Items.Sortable = false;

					item.SubItems[tlvCI.struktur].Text = (string) xIt.Current.Evaluate("string(@tag)");
					item.SubItems[tlvCI.Beschreibung].Text = (string) xIt.Current.Evaluate("string(description)");
					item.SubItems[tlvCI.muss_kann].Text = (string) xIt.Current.Evaluate("string(condition)");
					item.SubItems[tlvCI.Zuordnung].Text = (string) xIt.Current.Evaluate("string(mapping)");
					item.SubItems[tlvCI.Nummer].Text = (string) xIt.Current.Evaluate("string(occurrence)");

					item.ImageIndex = 0;
					item.Tag = "segment";

					xNode = ((IHasXmlNode) xIt.Current).GetNode().CloneNode(true);

					AddSegmentToStruktur(item, xNode, tlvCI, nachrichtErzeugen);
					parent.Items.Add(item);

					parent = item.Parent;
				}
				else if(xIt.Current.Name.Equals("segmentgroup"))
				{
					TreeListViewItem sg = new TreeListViewItem(new string[9]);
					sg.Items.Sortable = false;

					// The label is built from the trimmed number attribute; SaveNodes later reads
					// the number back out of this label text.
					sg.SubItems[tlvCI.struktur].Text = Sprachtools.Translate("SEG GROUP {0}", ((string) xIt.Current.Evaluate("string(@number)")).Trim());
					sg.SubItems[tlvCI.Beschreibung].Text = (string) xIt.Current.Evaluate("string(description)");
					sg.SubItems[tlvCI.muss_kann].Text = (string) xIt.Current.Evaluate("string(condition)");
					sg.SubItems[tlvCI.Nummer].Text = (string) xIt.Current.Evaluate("string(occurrence)");

					sg.ImageIndex = 1;
					sg.Tag = "segmentgroup";

					xNode = ((IHasXmlNode) xIt.Current).GetNode().CloneNode(true);

					AddSegmentgroupToStruktur(sg, xNode, tlvCI, nachrichtErzeugen);
					parent.Items.Add(sg);
					parent = sg.Parent;
				}
			}			
		}

		/// <summary>
		/// Builds a detached root row for a profile or message document and fills it from every
		/// child of any structure element. "Nachricht" segments either stay as placeholder rows
		/// with image 4 or, with nachrichtErzeugen set, are replaced by the rows of the message
		/// profile whose ID is in their mapping. aktNaNr carries the message occurrence into that
		/// nested build.
		/// </summary>
		public static TreeListViewItem EdifactStrukturAusProfil(DB_Connection dbConn, XmlDocument xProfil, TreeListViewColumnIndex tlvCI, bool nachrichtErzeugen, string aktNaNr)
		{
			TreeListViewItem parent = new TreeListViewItem(new string[9]);
				parent.Items.Sortable = false;

			XPathNavigator xpn = xProfil.CreateNavigator();

			// Name and version are joined with no separator for the root label; the root's mapping
			// column holds the document's text element.
			parent.SubItems[tlvCI.struktur].Text	 = Sprachtools.Translate("{0}{1}", (string) xpn.Evaluate("string(name)"), (string) xpn.Evaluate("string(version)"));
			parent.SubItems[tlvCI.Beschreibung].Text = (string) xpn.Evaluate("string(description)");
			parent.SubItems[tlvCI.Zuordnung].Text    = (string) xpn.Evaluate("string(text)");

			XPathNodeIterator xpni = xpn.Select("//structure/*");

			TreeListViewItem item, sg, newParent, pa;
				newParent = parent;
				newParent.Items.Sortable = false;
			while(xpni.MoveNext())
			{
				// Erzeugung von Segmenten und Segmentgruppen
				if(xpni.Current.Name.Equals("segment"))
				{
					item = new TreeListViewItem(new string[]{"","","","","","","","",""});
					item.Items.Sortable = false;

					if(((string) xpni.Current.Evaluate("string(@tag)")).Equals("Nachricht"))
					{
						if(nachrichtErzeugen)
						{
							XmlDocument xNachr = ProfilLaden(dbConn, (string) xpni.Current.Evaluate("string(mapping)"));
							aktNaNr = (string) xpni.Current.Evaluate("string(occurrence)");

							pa = EdifactStrukturAusProfil(dbConn, xNachr, tlvCI, nachrichtErzeugen, aktNaNr);
							pa.Items.Sortable = false;

							// Only the nested build's top-level rows are moved under this parent;
							// its own label row is dropped.
							newParent.Items.AddRange(pa.Items);
						}
						else
						{
							item.SubItems[tlvCI.struktur].Text = (string) xpni.Current.Evaluate("string(@tag)");
							item.SubItems[tlvCI.Beschreibung].Text = (string) xpni.Current.Evaluate("string(description)");
							item.SubItems[tlvCI.muss_kann].Text = (string) xpni.Current.Evaluate("string(condition)");
							item.SubItems[tlvCI.Zuordnung].Text = (string) xpni.Current.Evaluate("string(mapping)");
							item.SubItems[tlvCI.Nummer].Text = (string) xpni.Current.Evaluate("string(occurrence)");

							item.ImageIndex = 4;
							item.Tag = "segment";

							XmlNode xNode = ((IHasXmlNode) xpni.Current).GetNode().CloneNode(true);

							AddSegmentToStruktur(item, xNode, tlvCI, nachrichtErzeugen);
							newParent.Items.Add(item);
							newParent = item.Parent;
						}
					}
					else
					{
						item.SubItems[tlvCI.struktur].Text = (string) xpni.Current.Evaluate("string(@tag)");
						item.SubItems[tlvCI.Beschreibung].Text = (string) xpni.Current.Evaluate("string(description)");
						item.SubItems[tlvCI.muss_kann].Text = (string) xpni.Current.Evaluate("string(condition)");
						item.SubItems[tlvCI.Zuordnung].Text = (string) xpni.Current.Evaluate("string(mapping)");
						// Inside an expanded message, UNH and UNT rows take the occurrence of the
						// Nachricht segment that pulled the message in, instead of their own
						// occurrence.
						if(nachrichtErzeugen && (item.SubItems[tlvCI.struktur].Text.StartsWith("UNH") || item.SubItems[tlvCI.struktur].Text.StartsWith("UNT")))
						{
							item.SubItems[tlvCI.Nummer].Text = aktNaNr;
						}
						else
						{
							item.SubItems[tlvCI.Nummer].Text = (string) xpni.Current.Evaluate("string(occurrence)");
						}
						item.ImageIndex = 0;
						item.Tag = "segment";

						XmlNode xNode = ((IHasXmlNode) xpni.Current).GetNode().CloneNode(true);

						AddSegmentToStruktur(item, xNode, tlvCI, nachrichtErzeugen);
						newParent.Items.Add(item);
						newParent = item.Parent;
					}
				}
				else if(xpni.Current.Name.Equals("segmentgroup"))
				{
					sg = new TreeListViewItem(new string[9]);
					sg.Items.Sortable = false;
					
					sg.SubItems[tlvCI.struktur].Text = Sprachtools.Translate("SEG GROUP {0}", ((string) xpni.Current.Evaluate("string(@number)")).Trim());
					sg.SubItems[tlvCI.Beschreibung].Text = (string) xpni.Current.Evaluate("string(description)");
					sg.SubItems[tlvCI.muss_kann].Text = (string) xpni.Current.Evaluate("string(condition)");
					sg.SubItems[tlvCI.Nummer].Text = (string) xpni.Current.Evaluate("string(occurrence)");

					sg.ImageIndex = 1;
					sg.Tag = "segmentgroup";

					XmlNode xNode = ((IHasXmlNode) xpni.Current).GetNode().CloneNode(true);

					AddSegmentgroupToStruktur(sg, xNode, tlvCI, nachrichtErzeugen);

					newParent.Items.Add(sg);
					newParent = sg.Parent;
				}
			} 
			return parent;
		}
		#endregion

		#region Prüfung Pflichtelemente
		/// <summary>
		/// Expands item, steps through the visible rows after it and returns true at the first one
		/// with a non-empty mapping. Stepping continues only while the current row is on item's
		/// level, so the first row on another level is checked and then ends the walk; running past
		/// the last visible row returns false.
		/// </summary>
		public static bool ÜbersprungeneElemente(TreeListViewItem item, TreeListViewColumnIndex tlvCI)
		{
			item.ExpandAll();
			int itStartLevel = item.Level;
			while(item.Level == itStartLevel)
			{
				if(item.NextVisibleItem != null)
				{
					item = item.NextVisibleItem;
					if(!item.SubItems[tlvCI.Zuordnung].Text.Equals(""))
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
			return false;
		}
		#endregion

		#region Trennzeichenzuordnung und Prüfung
		/// <summary>
		/// Compares the UNA segment's child rows in order with the current Trennzeichen entries,
		/// treating an empty mapping as a match, and returns false at the first difference; more
		/// than six children would index past the array.
		/// </summary>
		public static bool TrennzeichenTest(TreeListViewItem una, TreeListViewColumnIndex tlvCI)
		{
			int trennzeichenPos = 0;
			foreach(TreeListViewItem item in una.Items)
			{
				if(!item.SubItems[tlvCI.Zuordnung].Text.Equals(Trennzeichen[trennzeichenPos].ToString()) && !item.SubItems[tlvCI.Zuordnung].Text.Equals(""))
				{
					return false;
				}
				trennzeichenPos++;
			}
			return true;
		}
		#endregion

		#region System Element Methods
		/// <summary>
		/// Prunes a filled tree from the bottom up: the last row is selected, then the selection
		/// moves upward, removing empty mapping rows and emptied container rows, until the top is
		/// reached or the UNA segment's children are met.
		/// </summary>
		public static void CleanEdifactStruktur(TreeListView tlv, TreeListViewColumnIndex tlvCI)
		{
			// SelectNextItem repeats until it returns false, leaving the last visible row of the
			// fully expanded tree selected as the starting point.
			tlv.ExpandAll();
			while(tlv.SelectNextItem());
			
			bool ebeneHatInhalt = false;
			// itStartLevel holds the level of the previously visited row, so a difference shows
			// that the walk crossed into another branch.
			int itLevel=tlv.SelectedItems[0].Level, itStartLevel=tlv.SelectedItems[0].Level;
			while(tlv.SelectedItems[0].PrevVisibleItem != null)
			{
				// On reaching a UNA child, the UNA segment is removed and the method returns when
				// its separators add nothing beyond the current Trennzeichen; otherwise the loop
				// ends and UNA stays. Rows above it are not visited in either case.
				if(tlv.SelectedItems[0].Parent.Text.Substring(0,3).Equals("UNA"))
				{
					if(!TrennzeichenTest(tlv.SelectedItems[0].Parent, tlvCI))
					{
						break;
					}
					tlv.SelectedItems[0].Parent.Remove();
					return;
				}
				
				itLevel = tlv.SelectedItems[0].Level;
				if(itStartLevel != itLevel)
				{
					if(tlv.SelectedItems[0].ChildrenCount > 0)
					{
						ebeneHatInhalt = true;
					}
					else
					{
						ebeneHatInhalt = false;
					}
					// After stepping up into a deeper row, the row below it is the container just
					// left; it is removed when all its children were pruned and it is not a field.
					if(itLevel > itStartLevel && (tlv.GetTreeListViewItemFromIndex(tlv.SelectedIndices[0] + 1).ChildrenCount == 0 && !tlv.GetTreeListViewItemFromIndex(tlv.SelectedIndices[0] + 1).Tag.Equals("field")))
					{
						tlv.GetTreeListViewItemFromIndex(tlv.SelectedIndices[0] + 1).Remove();
					}
					itStartLevel = itLevel;
				}
				// ebeneHatInhalt marks that the current level still holds content, so an empty row is only
				// dropped when nothing below it at that position carries a value.
				if(tlv.SelectedItems[0].SubItems[tlvCI.Zuordnung].Text.Equals("") && !ebeneHatInhalt && tlv.GetTreeListViewItemFromIndex(tlv.SelectedIndices[0] + 1).Level != tlv.SelectedItems[0].Level)
				{
					// Selecting the previous row first makes index + 1 point at the empty row
					// being left, which is then removed while the selection stays on a surviving
					// row.
					tlv.SelectPrevItem();
					tlv.GetTreeListViewItemFromIndex(tlv.SelectedIndices[0] + 1).Remove();
				}
				else
				{
					// A kept row marks the level as having content, so the rows above it on that
					// level are kept until the level changes.
					tlv.SelectPrevItem();
					ebeneHatInhalt = true;
				}
			}
		}

		/// <summary>
		/// rekursiver Aufruf der aktuell wählbaren TreeListViewItems
		/// </summary>
		/// <param name="edifactNachricht"></param>
		/// <param name="tlvItem"></param>
		/// <returns></returns>
		public static string EdifactNachrichtErzeugen(string edifactNachricht, TreeListViewItem tlvItem, TreeListViewColumnIndex tlvCI, char[] trennzeichen)
		{
			// Appends the EDIFACT text for tlvItem's children in tree order and returns the
			// extended string. Groups and composites add nothing of their own; segments add their
			// three-letter tag, their content, the segment terminator and a newline.
			if(tlvItem.Items.Count > 0)
			{
				foreach(TreeListViewItem item in tlvItem.Items)
				{
					if(item.Tag.Equals("segmentgroup"))
					{
						edifactNachricht = EdifactNachrichtErzeugen(edifactNachricht, item, tlvCI, trennzeichen);
					}
					else if(item.Tag.Equals("segment"))
					{
						edifactNachricht = edifactNachricht + item.SubItems[tlvCI.struktur].Text.Substring(0,3);
						// UNA writes the six static Trennzeichen characters right after its tag,
						// not the trennzeichen argument, and ends with a newline but no
						// terminator.
						if(item.SubItems[tlvCI.struktur].Text.Substring(0,3).Equals("UNA"))
						{
							foreach(char tz in Trennzeichen)
							{
								edifactNachricht  = edifactNachricht + tz;
							}
							edifactNachricht = edifactNachricht + "\n";
						}
						else 
						{
							edifactNachricht = EdifactNachrichtErzeugen(edifactNachricht, item, tlvCI, trennzeichen);
							edifactNachricht = edifactNachricht + trennzeichen[tzPos.SEG] + "\n";
						}
					}
					else if(item.Tag.Equals("composite"))
					{
						edifactNachricht = EdifactNachrichtErzeugen(edifactNachricht, item, tlvCI, trennzeichen);
					}
					else if(item.Tag.Equals("field"))
					{
						// Within a composite, the first field is prefixed with
						// trennzeichen[tzPos.CDE] and later ones with trennzeichen[tzPos.DE];
						// fields directly under a segment always take tzPos.CDE. Empty fields
						// still write their separator, e.g. fields "A" and "" followed by a
						// composite "B","C" give tag, CDE A, CDE, CDE B, DE C, then SEG.
						if(item.Parent.Tag.Equals("composite") && !item.Parent.Items[0].Equals(item))
						{
							edifactNachricht = edifactNachricht + trennzeichen[tzPos.DE] + item.SubItems[tlvCI.Zuordnung].Text;
						}
						else
						{
							edifactNachricht = edifactNachricht + trennzeichen[tzPos.CDE] + item.SubItems[tlvCI.Zuordnung].Text;
						}
					}
				}
			}
			return edifactNachricht;
		}

		public static string Zeichenkonvertierung(string text, string destCode)
		{
			Encoding utf8 = new UTF8Encoding();
			byte[] bText = utf8.GetBytes(text);
			text = utf8.GetString(bText);

			return text;
		}

		/// <summary>
		/// zunächst Prüfung auf Länge, dann Prüfung auf Zeichensatz für den Typen n.
		/// Datentyp wird durch EdifactDataTyp festgelegt.
		/// Im Fehlerfall wird der jeweilige Ergebnis-Code zurück gegeben
		/// </summary>
		/// <param name="text"></param>
		/// <param name="datatyp"></param>
		/// <returns></returns>
		public static int DatentypTest(string text, EdifactDataTyp datatyp)
		{
			// Before the length check the decimal mark is removed and each doubled escape
			// character is collapsed to one, so five characters containing one decimal mark count
			// as four.
			text = text.Replace(Trennzeichen[tzPos.DEZ].ToString(), "");
			text = text.Replace(Trennzeichen[tzPos.ESC].ToString() + Trennzeichen[tzPos.ESC].ToString(), Trennzeichen[tzPos.ESC].ToString());

			// Result codes: -1 shorter than minLength, -2 longer than maxLength, -3 a non-digit in
			// a type "n" value, 0 valid; length is checked before content.
			if(text.Length < datatyp.minLength)
			{
				return -1; //"Das Element ist zu kurz");
			}
			else if(text.Length > datatyp.maxLength)
			{
				return -2; //"Das Element ist zu lang");
			}

			if(datatyp.typ.Equals("n"))
			{
				char[] zeichen = text.ToCharArray();
				foreach(char c in zeichen)
				{
					if(c < '0' || c > '9')
					{
						return -3; //"Das Element enthält ungültige Zeichen";
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Checks each character of text against the character set named by syntax. result has one
		/// slot per character: allowed characters are cleared to "" and disallowed ones keep their
		/// text. Returns null when every slot is empty, otherwise the array, e.g. "Ab" under UNOA
		/// gives {"", "b"} and under UNOB null.
		/// </summary>
		public static string[] SyntaxTest(string text, string syntax, EdifactDataTyp datentyp)
		{
			string[] result = new string[text.Length];
			int count = 0;
			if(!syntax.Equals(""))
			{
				char[] zeichenfolge = text.ToCharArray();
				for(int i=0; i<zeichenfolge.Length; count++, i++)
				{
					char zeichen = zeichenfolge[i];
					result[count] = zeichen.ToString();
					bool TrennzeichenTest = false;
					foreach(char controlC in Trennzeichen)
					{
						// Service characters other than space and the decimal mark are never
						// cleared here, so an unescaped separator in text is reported;
						// ZeichenKonvertierung escapes them instead.
						if(controlC == zeichen && controlC != ' ' && controlC != Trennzeichen[tzPos.DEZ])
						{
							TrennzeichenTest = true;
						}
					}
					// For type "n", comma and period are also kept as reported;
					// ZeichenKonvertierung turns them into the decimal mark.
					if(datentyp.typ.Equals("n"))
					{
						if(zeichen == ',' || zeichen == '.')
						{
							TrennzeichenTest = true;
						}
					}
					if(!TrennzeichenTest)
					{
						// The sets build on each other: UNOA, UNOB and UNOC all accept upper-case
						// letters, digits and the listed punctuation, UNOB and UNOC add lower-case
						// letters, and UNOC adds the characters in its own switch.
						if(syntax.Equals("UNOA") || syntax.Equals("UNOB") || syntax.Equals("UNOC"))
						{
							if(zeichen >= 'A' && zeichen <= 'Z')
							{
								result[count] = "";
							}

							if(zeichen >= '0' && zeichen <= '9')
							{
								result[count] = "";
							}
				
							switch(zeichen)
							{
								case ' ':
									result[count] = "";
									break;
								case '!':
									result[count] = "";
									break;
								case '"':
									result[count] = "";
									break;
								case '%':
									result[count] = "";
									break;
								case '&':
									result[count] = "";
									break;
								case '\'':
									result[count] = "";
									break;
								case '(':
									result[count] = "";
									break;
								case ')':
									result[count] = "";
									break;
								case '*':
									result[count] = "";
									break;
								case '+':
									result[count] = "";
									break;
								case '-':
									result[count] = "";
									break;
								case '/':
									result[count] = "";
									break;
								case '?':
									result[count] = "";
									break;
								case '>':
									result[count] = "";
									break;
								case '=':
									result[count] = "";
									break;
								case '<':
									result[count] = "";
									break;
								case ':':
									result[count] = "";
									break;
								case ';':
									result[count] = "";
									break;
							}
						}
				
						if(syntax.Equals("UNOB") || syntax.Equals("UNOC"))
						{
							if(zeichen >= 'a' && zeichen <= 'z')
							{
								result[count] = "";
							}
						}
				
						if(syntax.Equals("UNOC"))
						{
							UnicodeEncoding encod = new UnicodeEncoding();
							byte[] byteArray = encod.GetBytes(zeichen.ToString());
							
							if(Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding("ISO_646.irv:1991"), byteArray).ToString().Equals(zeichen))
							{
								result[count] = "";
							}
				
							// UNOC also accepts $, §, the German umlauts and ß.
							switch(zeichen)
							{
								case '$':
									result[count] = "";
									break;
								case '§':
									result[count] = "";
									break;
								case 'Ä':
									result[count] = "";
									break;
								case 'Ö':
									result[count] = "";
									break;
								case 'Ü':
									result[count] = "";
									break;
								case 'ä':
									result[count] = "";
									break;
								case 'ö':
									result[count] = "";
									break;
								case 'ü':
									result[count] = "";
									break;
								case 'ß':
									result[count] = "";
									break;
							}
						}
					}
				}
			}

			// Ausgelassene Positionen im Feld //
			count = 0;
			// Slots whose text is the escape character are swapped into position 0; isText records
			// whether any slot still holds a disallowed character.
			bool isText = false;
			foreach(string zeichen in result)
			{
				if(zeichen.Equals(Trennzeichen[tzPos.ESC].ToString()))
				{
					result[count] = result[0];
					result[0] = zeichen;
				}
				if(zeichen.Length > 0)
				{
					isText = true;
				}
				count++;
			}

			if(isText)
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Diese Methode ersetzt Zeichen, die nur im einem Syntax erlaubt sind,
		/// durch diejenigen, die zwar erlaubt sind, aber Ähnlichkeit mit den
		/// ausgeschlossenen Zeichen haben.
		/// </summary>
		public static string ZeichenKonvertierung(string zeichen, string syntax, EdifactDataTyp datatyp)
		{
			// Converts the first character of zeichen into a form the syntax allows. Service
			// characters other than space and the decimal mark get the escape character in front,
			// and for type "n" a comma or period becomes the decimal mark; both rules take
			// precedence over the syntax rules. zeichen must not be empty.
			string thisZeichen = zeichen;
			char zeich = zeichen.ToCharArray()[0];
			foreach(char c in Trennzeichen)
			{
				if(c == zeich && c != ' ' && c != Trennzeichen[tzPos.DEZ])
				{
					return Trennzeichen[tzPos.ESC].ToString() + zeichen;
				}
			}
			if(datatyp.typ.Equals("n"))
			{
				if(zeichen == "," || zeichen == ".")
				{
					return Trennzeichen[tzPos.DEZ].ToString();
				}
			}
			// UNOA has no lower case: the upper-case form is returned when SyntaxTest accepts it,
			// otherwise umlauts and ß are spelled out in capitals, e.g. 'ü' gives "UE" and 'ß'
			// gives "SS".
			if(syntax.Equals("UNOA"))
			{
				if(SyntaxTest(zeichen.ToUpper(), syntax, datatyp) == null)
				{
					return zeichen.ToUpper();
				}
				else if(zeich  == 'ü')
				{
					thisZeichen = "UE";
				}
				else if(zeich  == 'Ü')
				{
					thisZeichen = "UE";
				}
				else if(zeich  == 'ä')
				{
					thisZeichen = "AE";
				}
				else if(zeich  == 'Ä')
				{
					thisZeichen = "AE";
				}
				else if(zeich  == 'ö')
				{
					thisZeichen = "OE";
				}
				else if(zeich  == 'Ö')
				{
					thisZeichen = "OE";
				}
				else if(zeich  == 'ß')
				{
					thisZeichen = "SS";
				}
			}
			// UNOB keeps the case of umlauts when spelling them out, e.g. 'ä' gives "ae" and 'Ä'
			// gives "AE".
			if(syntax.Equals("UNOB"))
			{
				if(zeich  == 'ü')
				{
					thisZeichen = "ue";
				}
				else if(zeich  == 'Ü')
				{
					thisZeichen = "UE";
				}
				else if(zeich  == 'ä')
				{
					thisZeichen = "ae";
				}
				else if(zeich  == 'Ä')
				{
					thisZeichen = "AE";
				}
				else if(zeich  == 'ö')
				{
					thisZeichen = "oe";
				}
				else if(zeich  == 'Ö')
				{
					thisZeichen = "OE";
				}
				else if(zeich  == 'ß')
				{
					thisZeichen = "ss";
				}
			}
			if(syntax.Equals("UNOC"))
			{
				UnicodeEncoding encod = new UnicodeEncoding();
				byte[] byteArray = encod.GetBytes(zeichen);

				thisZeichen    = Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding("ISO_646.irv:1991"), byteArray).ToString();
				if(thisZeichen.Equals("?"))
				{
					return zeichen;
				}
			}
			// A character that no branch changed is returned as given.
			return thisZeichen;
		}

		/// <summary>
		/// Serializes the rows under tlvItem into profile XML and returns it as UTF-8 bytes. typ
		/// "rahmen" writes an empty name and version, "transaktion" takes the name from the first
		/// child row, and any other typ writes a message whose name and version are split from the
		/// first child's text at the same positions GetNachrichtenImProfil uses.
		/// </summary>
		public static byte[] XMLProfilErzeugen(DB_Connection dbConn, string typ, TreeListViewItem tlvItem, TreeListViewColumnIndex tlvCI)
		{
			XmlDocument xDocument = new XmlDocument();
			XmlNode xRoot;

			if(typ.Equals("rahmen"))
			{
				xRoot = xDocument.CreateElement("rahmen");
				xRoot.AppendChild(xDocument.CreateElement("name"));
				xRoot.AppendChild(xDocument.CreateElement("version"));
			}
			else if(typ.Equals("transaktion"))
			{
				xRoot = xDocument.CreateElement("transaktion");
				xRoot.AppendChild(xDocument.CreateElement("name"));
				xRoot.LastChild.InnerText = tlvItem.Items[0].Text;
			}
			else
			{
				xRoot = xDocument.CreateElement("message");
				xRoot.AppendChild(xDocument.CreateElement("name"));
				xRoot.LastChild.InnerText = tlvItem.Items[0].Text.Substring(0,6);
				xRoot.AppendChild(xDocument.CreateElement("version"));
				xRoot.LastChild.InnerText = tlvItem.Items[0].Text.Substring(7);
			}
			xRoot.AppendChild(xDocument.CreateElement("description"));
			xRoot.AppendChild(xDocument.CreateElement("text"));
			xRoot.AppendChild(xDocument.CreateElement("structure"));
			xDocument.AppendChild(xRoot);

			// The structure element was appended last, so it is the root's last child and receives
			// the rows.
			SaveNodes(xDocument.DocumentElement.LastChild, tlvItem.Items, tlvCI);

			// Flush pushes the writer's buffered output, starting with the XML declaration, into
			// mStream before ToArray copies the bytes.
			MemoryStream mStream = new MemoryStream();
			XmlTextWriter xWriter = new XmlTextWriter(mStream, Encoding.UTF8);
				xWriter.WriteStartDocument();
				xDocument.WriteTo(xWriter);
				xWriter.Flush();

			return mStream.ToArray();
		}

		/// <summary>
		/// Writes each row under xNode, recursing into child rows. Rows with children, or titled
		/// "Nachricht", become segment, segmentgroup or composite elements by Tag, and such a row
		/// with any other Tag writes nothing; childless rows become field elements with all
		/// columns. The child order written here is what InsertNachrichtenInProfil and
		/// ÜbersprungendeElemente index by position.
		/// </summary>
		public static void SaveNodes(XmlNode xNode, TreeListViewItemCollection CurrentNodes, TreeListViewColumnIndex tlvCI)
		{
			XmlDocument xDoc = xNode.OwnerDocument;

			foreach(TreeListViewItem item in CurrentNodes)
			{
				if(item.ChildrenCount > 0 || item.Text.Equals("Nachricht"))
				{
					if(item.Tag.Equals("segment"))
					{
						XmlNode xSegment = xDoc.CreateElement("segment");
						xSegment.Attributes.Append(xDoc.CreateAttribute("tag"));
						xSegment.Attributes["tag"].Value = item.Text;

						xSegment.AppendChild(xDoc.CreateElement("description"));
						xSegment.LastChild.InnerText = item.SubItems[tlvCI.Beschreibung].Text;
						xSegment.AppendChild(xDoc.CreateElement("condition"));
						xSegment.LastChild.InnerText = item.SubItems[tlvCI.muss_kann].Text;
						xSegment.AppendChild(xDoc.CreateElement("repeatition"));
						xSegment.LastChild.InnerText = item.SubItems[tlvCI.wiederholung].Text;
						xSegment.AppendChild(xDoc.CreateElement("mapping"));
						xSegment.LastChild.InnerText = item.SubItems[tlvCI.Zuordnung].Text;
						xSegment.AppendChild(xDoc.CreateElement("occurrence"));
						xSegment.LastChild.InnerText = item.SubItems[tlvCI.Nummer].Text;

						SaveNodes(xNode.AppendChild(xSegment), item.Items, tlvCI);
					}
					else if(item.Tag.Equals("segmentgroup"))
					{
						XmlNode xGroup = xDoc.CreateElement("segmentgroup");
						xGroup.Attributes.Append(xDoc.CreateAttribute("keysegment"));
						// keysegment is the first child's text, so a group row must have at least
						// one child.
						xGroup.Attributes["keysegment"].Value = item.Items[0].Text;
						xGroup.Attributes.Append(xDoc.CreateAttribute("number"));
						// Substring(9) keeps the space before the number, e.g. "SEG GROUP 3" gives
						// " 3"; readers trim the number attribute.
						xGroup.Attributes["number"].Value = item.Text.Substring(9);

						xGroup.AppendChild(xDoc.CreateElement("condition"));
						xGroup.LastChild.InnerText = item.SubItems[tlvCI.muss_kann].Text;
						xGroup.AppendChild(xDoc.CreateElement("repeatition"));
						xGroup.LastChild.InnerText = item.SubItems[tlvCI.wiederholung].Text;
						xGroup.AppendChild(xDoc.CreateElement("title"));
						xGroup.AppendChild(xDoc.CreateElement("description"));
						xGroup.LastChild.InnerText = item.SubItems[tlvCI.Beschreibung].Text;
						xGroup.AppendChild(xDoc.CreateElement("occurrence"));
						xGroup.LastChild.InnerText = item.SubItems[tlvCI.Nummer].Text;

						SaveNodes(xNode.AppendChild(xGroup), item.Items, tlvCI);
					}
					else if(item.Tag.Equals("composite"))
					{
						XmlNode xComposite = xDoc.CreateElement("composite");
						xComposite.Attributes.Append(xDoc.CreateAttribute("id"));
						xComposite.Attributes["id"].Value = item.Text;

						xComposite.AppendChild(xDoc.CreateElement("description"));
						xComposite.LastChild.InnerText = item.SubItems[tlvCI.Beschreibung].Text;
						xComposite.AppendChild(xDoc.CreateElement("condition"));
						xComposite.LastChild.InnerText = item.SubItems[tlvCI.muss_kann].Text;
						xComposite.AppendChild(xDoc.CreateElement("repeatition"));
						xComposite.LastChild.InnerText = item.SubItems[tlvCI.wiederholung].Text;
						xComposite.AppendChild(xDoc.CreateElement("occurrence"));
						xComposite.LastChild.InnerText = item.SubItems[tlvCI.Nummer].Text;

						SaveNodes(xNode.AppendChild(xComposite), item.Items, tlvCI);
					}
				}
				else
				{
					XmlNode xField = xDoc.CreateElement("field");
					xField.Attributes.Append(xDoc.CreateAttribute("id"));
					xField.Attributes["id"].Value = item.Text;

					xField.AppendChild(xDoc.CreateElement("description"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Beschreibung].Text;
					xField.AppendChild(xDoc.CreateElement("condition"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.muss_kann].Text;
					xField.AppendChild(xDoc.CreateElement("repeatition"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.wiederholung].Text;
					xField.AppendChild(xDoc.CreateElement("type"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Typ].Text;
					xField.AppendChild(xDoc.CreateElement("minlength"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Min].Text;
					xField.AppendChild(xDoc.CreateElement("maxlength"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Max].Text;
					xField.AppendChild(xDoc.CreateElement("mapping"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Zuordnung].Text;
					xField.AppendChild(xDoc.CreateElement("occurrence"));
					xField.LastChild.InnerText = item.SubItems[tlvCI.Nummer].Text;

					xNode.AppendChild(xField);
				}
			}
		}

		/// <summary>
		/// Deletes a transaction's message groups and messages in one database transaction and
		/// returns false after a rollback on any exception. The groups go first because they are
		/// found through the message rows' Gruppe column, which the second statement deletes.
		/// </summary>
		public static bool LöscheTransaktionsDaten(DB_Connection dbConn, int taID)
		{
			try
			{
				dbConn.BeginTransaction();

				string cmd;
				cmd = "DELETE FROM " + Edifactgruppen.TableName + " USING " +
					Edifactgruppen.TableName + ", " + Edifactnachrichten.TableName +
					" WHERE " + Edifactnachrichten.TableName + "." + Edifactnachrichten.Transaktion.ColumnName + " = " + taID +
					" AND " + Edifactnachrichten.TableName + "." + Edifactnachrichten.Gruppe.ColumnName + 
					" = " + Edifactgruppen.TableName +"." + Edifactgruppen.EdifactgruppenreferenznummernID;

				dbConn.nonquery(cmd);
				dbConn.DeleteMultipleRows(Edifactnachrichten.TableName, Edifactnachrichten.Transaktion.ColumnName + " = " + taID);

				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds anzahl copies of the last "Nachricht" segment whose mapping equals nachrichtID,
		/// each with its occurrence raised by its copy number. A matching segment must exist and be
		/// a direct child of the first structure element, since InsertAfter is called on that
		/// element.
		/// </summary>
		public static XmlDocument InsertNachrichtenInProfil(XmlDocument profil, string nachrichtID, int anzahl, TreeListViewColumnIndex tlvCI)
		{
			string xPath = "//segment[@tag=\"Nachricht\"][mapping=\"" + nachrichtID + "\"][last()]";
			XmlNode xN = profil.SelectSingleNode(xPath);

			for(int i = 1; i <= anzahl; i++)
			{
				XmlNode xN2 = xN.CloneNode(true);
				// Child 4 is the occurrence element in the segment layout SaveNodes writes, and it
				// must hold an integer.
				xN2.ChildNodes[4].InnerText = (int.Parse(xN2.ChildNodes[4].InnerText) + i).ToString();
				// Each copy is inserted directly after the original, so the copies end up in
				// descending order, e.g. occurrence 2 with anzahl 3 gives 2, 5, 4, 3.
				profil.SelectSingleNode("//structure").InsertAfter(xN2, xN);
			}
			return profil;
		}
		#endregion

		/// <summary>
		/// Reads the six rows following the focused UNA row and stores each non-empty mapping in
		/// the static Trennzeichen array in the slot order DE, CDE, DEZ, ESC, notimplemented, SEG.
		/// Empty mappings keep the current character, except the notimplemented slot, which falls
		/// back to a space. Each mapping must be exactly one character, or char.Parse throws.
		/// </summary>
		public static void TrennzeichenSetzen(TreeListView tlvEdifactStruktur, TreeListViewColumnIndex tlvColInd)
		{
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.DE] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.CDE] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.DEZ] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.ESC] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.notimplemented] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
			else
			{
				Trennzeichen[tzPos.notimplemented] = ' ';
			}
			tlvEdifactStruktur.SelectNextItem();
			if(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
			{
				Trennzeichen[tzPos.SEG] = char.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text);
			}
		}
		#endregion System Methods

		/// <summary>
		/// Shared service characters read by TrennzeichenTest, EdifactNachrichtErzeugen for UNA,
		/// DatentypTest, SyntaxTest and ZeichenKonvertierung; slots are addressed through tzPos,
		/// and TrennzeichenSetzen and the constructor overwrite them for every caller.
		/// </summary>
		public static char[] Trennzeichen = new char[]{':', '+', '.', '?', ' ', '\''};
	}
}
