using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Collections;
using Fenvito.Globalization;
using XMLExport.Komponenten;
using WindowsControlLibrary;
using Fenvito.Error;
using Fenvito.Base;
using System.Xml;

namespace XMLExport.Verarbeitung
{
    /// <summary>
    /// Writes the selected tree fields of business objects into an XML file via reflection, or
    /// loads an existing XML file. An instance is used either as a writer or as a loaded document,
    /// never both.
    /// </summary>
    public class XMLNeu
    {
        private XmlTextWriter _xmlWriter;
        private XmlDocument _xmldocument;

        public XMLNeu(string comment, string name, string ziel, string xsdziel)
        {
            // The target file is opened here and stays open until BeendeDokument closes it. An
            // existing file at ziel is overwritten.
            _xmlWriter = new XmlTextWriter(ziel, Encoding.UTF8);
            _xmlWriter.Formatting = Formatting.Indented;

            _xmlWriter.WriteStartDocument(true);
            _xmlWriter.WriteComment(comment);
            // The root element is left open here. CloseDocument later writes exactly one end
            // element to close it.
            WriteStartElement(name);
            // Declares the xsi prefix on the root, so every later xsi:nil and the schema location
            // resolve against it.
            _xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            // With a null xsdziel, no schema location is written, but the xsi namespace is still
            // declared.
            if (xsdziel != null)
            {
                _xmlWriter.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, xsdziel);
            }
        }
   
        /// <summary>
        /// Konstruktor für eine bestehende XML
        /// </summary>
        public XMLNeu(string quelle)
        {
            try
            {
                _xmldocument = new XmlDocument();
                // Only XmlException is rewrapped with a translated message. File and IO errors
                // pass through unchanged.
                _xmldocument.Load(quelle);
            }
            catch(XmlException e)
            {
                throw new Exception(Sprachtools.Translate("Dokument nicht wohlgeformt: {0}", e.Message));
            }
        }

        /// <summary>
        /// Liefert das geladene XML-Dokument
        /// </summary>
        public XmlDocument XmlDokument
        {
            get
            {
                return _xmldocument;
            }
        }

        /// <summary>
        /// Löscht das entsprechende Zielarchiv
        /// </summary>
        /// <param name="ziel"></param>
        public void DeleteFile(string ziel)
        {
            File.Delete(ziel);
        }

        /// <summary>
        /// Schreibt ein neue Elementgruppe in das XML-Dokument.
        /// </summary>
        /// <param name="instanz">Instanz des Datentyps der Elementgruppe</param>
        /// <param name="objectName">Name der Elementgruppe</param>
        public void BuildXMLElement(object instanz, Type t, ExportTreeNode[] fields, string objectName)
        {
            if (t == null)
            {
                WriteStartElement(objectName);
                WriteEmptyHierarchy(fields);
                WriteEndElement();
                return;
            }

            Metadaten struktur = new Metadaten(t, null);
            WriteStartElement(objectName);

            //Fall der typed Collection => nicht in Unterelement
            if (t.BaseType == typeof(FenvitoBaseCollection))
                BuildTypedList((FenvitoBaseCollection)instanz, objectName, fields[0]);
            else
            {
                foreach (ExportTreeNode field in fields)
                    WriteSubElement(field, instanz, struktur);
            }
            WriteEndElement();
        }

        /// <summary>
        /// damit kein XML-FIlehandle zusaätzlich unnötig offen bleibt
        /// </summary>
        public void BeendeDokument()
        {
            //xml NIE geöffnet => daher beende jetzt
            if (_xmlWriter == null)
                return;
            // Closes only the root element, so every element opened below it must already be
            // closed at this point.
            CloseDocument();
        }

        /// <summary>
        /// Schreibt einen Kommentar in die XML
        /// </summary>
        private void WriteComment(string comment)
        {
            _xmlWriter.WriteComment(comment);
        }

        /// <summary>
        /// Schreibt den Anfang eines Elements in die XML
        /// </summary>
        private void WriteStartElement(string elementName)
        {
            // Element names are written with spaces removed, since XML names may not contain
            // spaces. Tree text such as "Artikel Nr" becomes "ArtikelNr".
            elementName = RemoveWhitespace(elementName);
            _xmlWriter.WriteStartElement(elementName);
        }

        /// <summary>
        /// Initiiert Schreiben von mehreren leeren Elementen
        /// </summary>
        private void WriteEmptyHierarchy(ExportTreeNode[] fields)
        {
            foreach (ExportTreeNode node in fields)
            {
                WriteStartElement(node.Text);
                if (node.Nodes.Count > 0)
                {
                    int j = 0;
                    ExportTreeNode[] subfields = new ExportTreeNode[node.Nodes.Count];
                    foreach (ExportTreeNode subnode in node.Nodes)
                    {
                        subfields[j] = subnode;
                        j++;
                    }
                    WriteEmptyHierarchy(subfields);
                }
                WriteEndElement();
            }
        }

        /// <summary>
        /// Schreibt das Ende eines Elements in die XML
        /// </summary>
        private void WriteEndElement()
        {
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Schreibt das Ende des Dokumentes
        /// </summary>
        private void WriteEndDocument()
        {
            _xmlWriter.WriteEndDocument();
        }

        /// <summary>
        /// Schließt XMLDokument
        /// </summary>
        private void CloseDocument()
        {
            try
            {
                WriteEndElement();
                _xmlWriter.Flush();
            }
            finally
            {
                _xmlWriter.Close();
            }
        }


        /// <summary>
        /// Closes the file before deleting it, because deleting a file that is still open would
        /// fail.
        /// </summary>
        public void BeendeDokumentWithException(string ziel)
        {
            try
            {
                BeendeDokument();
            }
            finally
            {
                DeleteFile(ziel);
            }
        }

        /// <summary>
        /// Erstellt ein Subelement und trägt die Daten darin ein.
        /// </summary>
        /// <param name="field">Subelement(Node)</param>
        /// <param name="instanz">Datenobjekt in dem die Daten stehen</param>
        /// <param name="struktur">Struktur des Datenobjektes für Reflection</param>
        private void WriteSubElement(ExportTreeNode field, object instanz, Metadaten struktur)
        {
            // ImageData fields are never exported, even when they are selected.
            if (field.Text.Equals("ImageData"))
                return;

            //einfach
            if (field.type == Datentypart.Simple)
            {
                if (instanz != null)
                {       
                    //es ist ein dummy-element einer collection, wenn die instanz ein array ist
                    if (instanz.GetType().BaseType == typeof(System.Array))
                    {
                        BuildArrayElements((Array)instanz, field.Text);
                        return;
                    }
           
                    else
                    {                       
                        WriteStartElement(field.Text);
                        string inhalt = GetFieldContent(field.Text, instanz, struktur);
                        // An empty content string covers both a null value and a member that was
                        // not found, and both are marked xsi:nil.
                        if (inhalt.Length < 1)
                            _xmlWriter.WriteAttributeString("xsi", "nil", null, "true");
                        _xmlWriter.WriteString(inhalt);
                        _xmlWriter.WriteEndElement();
                    }
                }
                else
                {
                    WriteStartElement(field.Text);
                    _xmlWriter.WriteAttributeString("xsi", "nil", null, "true");
                    _xmlWriter.WriteEndElement();
                }
            }
            //komplex
            else
            {
                ExportTreeNode[] subfields = new ExportTreeNode[field.Nodes.Count];

                int i = 0;
                foreach (ExportTreeNode subnode in field.Nodes)
                {
                    subfields[i] = subnode;
                    i++;
                }

                object shadowinstanz = null;
                if(instanz!=null)
                    shadowinstanz = GetInstanz(field.Text, struktur, instanz);
                if (shadowinstanz != null)
                {
                    BuildXMLElement(shadowinstanz, shadowinstanz.GetType(), subfields, field.Text);
                    return;
                }
                else
                {
                    // When the member value is null or cannot be resolved, the declared node type
                    // drives an empty skeleton instead.
                    BuildXMLElement(null, field.dataType, subfields, field.Text);
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one element per array entry. Entries of non-primitive element types produce empty
        /// elements without nil.
        /// </summary>
        private void BuildArrayElements(Array instanz, string objectName)
        {
            for (int i = 0; i < instanz.Length;i++ )
            {
                WriteStartElement(objectName);// so hacken weils neues element wird

                Type elementType = instanz.GetType().GetElementType();
                if (MappingNetToXMLDatatype.TypeIsPrimitive(elementType))
                {
                    object o = instanz.GetValue(i);
                    string nodeContent = MappingNetToXMLDatatype.XMLTypBestimmung(o);
                    // XMLTypBestimmung returns an empty string for null, never null, so a null
                    // entry is written as an empty element and not as nil.
                    if (nodeContent != null)
                        _xmlWriter.WriteString(nodeContent);
                    else
                        _xmlWriter.WriteAttributeString("xsi", "nil", null, "true");
                }
                _xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one element per collection entry. An empty collection still yields one element
        /// whose fields are all nil, but a null collection yields nothing.
        /// </summary>
        private void BuildTypedList(FenvitoBaseCollection instanz, string objectName, ExportTreeNode node)
        {
            if (instanz == null)
                return;

            if (instanz.Count > 0)
            {
                foreach (object instobj in instanz)
                {
                    WriteStartElement(node.Text);
                    Metadaten struktur = new Metadaten(instobj.GetType(), null);
                    foreach (ExportTreeNode subnode in node.Nodes)
                    {
                        WriteSubElement(subnode, instobj,struktur);
                    }
                    WriteEndElement();
                }
            }
            else
            {
                WriteStartElement(node.Text);
                foreach (ExportTreeNode subnode in node.Nodes)
                {
                    // With a null instance, WriteSubElement writes nil or empty skeletons and
                    // never touches the null struktur.
                    WriteSubElement(subnode, null, null);
                }
                WriteEndElement();
            }
        }

        /// <summary>
        /// Prüft, ob der _Wert des Elements ein Indexer ist 
        /// </summary>
        /// <param name="info">Element, von dem geprüft werden soll, ob es ein Indexer ist</param>
        /// <returns></returns>
        private bool ElementIsIndexer(System.Reflection.MemberInfo info)
        {
            // Matches by name only, so any member named Item is treated as an indexer.
            if (info.Name.Equals("Item"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Entferne Leerzeichen im String
        /// </summary>
        /// <param name="s">Text</param>
        private String RemoveWhitespace(String s)
        {
            // i is decremented after each removal so the character that shifts into position i is
            // checked as well. For "a  b", both spaces are removed.
            for (int i = 0; i < s.Length; i++)
                if (s[i].Equals(' '))
                    s = s.Remove(i--, 1);
            return s;
        }

        /// <summary>
        /// Liefert den Inhalt eines Felds
        /// </summary>
        /// <param name="nodetext">Element, dessen Inhalt geliefert werden soll</param>
        /// <param name="instanz">Instanz mit den Daten</param>
        /// <returns></returns>
        private String GetFieldContent(string nodetext, object instanz, Metadaten struktur)
        {
            // Properties are searched before fields, so a property wins when both share the same
            // name. Members marked FenvitoNonSerialisable are skipped.
            foreach (System.Reflection.PropertyInfo info in struktur.properties)
            {
                if (!info.IsDefined(typeof(FenvitoNonSerialisableAttribute), true) && !this.ElementIsIndexer(info))
                {
                    if (info.Name.Equals(nodetext))
                    {
                        object o = info.GetValue(instanz, null);
                        return MappingNetToXMLDatatype.XMLTypBestimmung(o);
                    }
                }
            }

            foreach (System.Reflection.FieldInfo info in struktur.fields)
            {
                if (!info.IsDefined(typeof(FenvitoNonSerialisableAttribute), true) && !this.ElementIsIndexer(info))
                {
                    if (info.Name.Equals(nodetext))
                    {
                        object o = info.GetValue(instanz);
                        return MappingNetToXMLDatatype.XMLTypBestimmung(o);
                    }
                }
            }
            return "";
        }

        //#####Reflection 

        /// <summary>
        /// Liefert die Instanz als Objekt zurück.
        /// </summary>
        /// <param name="fieldName">Exportelement, für das die Instanz gesucht werden soll</param>
        /// <param name="struktur">Struktur des _Wert-Objektes</param>
        /// <param name="instanz">_Wert-Objekt, dem das Element gehört</param>
        /// <returns></returns>
        private object GetInstanz(string fieldName, Metadaten struktur, object instanz)
        {
            object value = null;

            foreach (System.Reflection.PropertyInfo info in struktur.properties)
            {
                if (info.Name.Equals(fieldName))
                {
                   // A continue inside this try skips the member; the search then goes on and, if
                   // nothing else matches, returns null.
                   try
                   {
                       //ein element ist tpye safe collection und wird erst bearbeitet, wenn die full enumerated wird
                       //ist das der fall, muss eine list als property geliefert werden.
                      if (info.DeclaringType.BaseType == typeof(FenvitoBaseCollection))
                         continue;
                      if (info.PropertyType == typeof(System.Collections.IList))
                          continue;
                      if (info.PropertyType.DeclaringType == typeof(ArrayList))
                      {
                         continue;
                      }
                      value = info.GetValue(instanz, null);
                   }
                   catch (Exception e)
                   {
                      // Only the message is kept. The original exception type and stack trace are
                      // lost.
                      throw new Exception(e.Message);
                   }
                   return value;
                }
            }
            foreach (System.Reflection.FieldInfo info in struktur.fields)
            {
                if (info.Name.Equals(fieldName))
                {
                    try
                    {
                        if (info.DeclaringType.BaseType == typeof(FenvitoBaseCollection))
                            continue;

                        if (info.FieldType == typeof(System.Collections.IList))
                            continue;

                        if (info.FieldType.DeclaringType == typeof(ArrayList))
                           continue;

                        
                        value = info.GetValue(instanz);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    return value;
                }
            }
            // Returns null when no member matches, and the caller then writes an empty skeleton.
            return value;
        }
    }
}
