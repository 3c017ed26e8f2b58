/*
 * Supplies the values used when building EDIFACT output for one document: dates in formats named
 * by qualifier codes, partner numbers, document totals, predecessor document numbers and the
 * interchange, group and message counters. The date methods first call QualifierLaden, which reads
 * a code-to-format list for a qualifier and message version from the database into qualifierListe,
 * and then pass the chosen format to DatumFormatieren(DateTime, string). The document methods cast
 * Objekt to IBeleg, so Objekt must hold a document before they run. The reference numbers and
 * counters are static and so are shared by every instance. KonstanteDialog is a separate form with
 * one text box for a constant value.
 */
using Schema = Fenvito.Dal.Schema;
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using System.Xml.XPath;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;
using Fenvito.Globalization;

using BelegeModul;

namespace EDIFACT
{
   public class EdifactFunktionen
   {
      protected User user;
      protected DB_Connection dbConn;

      /// <summary>
      /// Current document; the IBeleg-based methods cast it without checking, so they throw if it
      /// holds anything else.
      /// </summary>
      private object objekt;

      /// <summary>
      /// Static, so one value is shared by all instances; this class only reads these, through the
      /// string getters below.
      /// </summary>
      public static string interchangeReferenceNumber = "";
      public static string nachrichtenReferenceNumber = "";
      public static string gruppenReferenceNummer = "";
      /// <summary>
      /// Starts at -1, which SegmentAnzahlInNachricht returns as "-1" until something assigns a
      /// count.
      /// </summary>
      public static int anzahlSegmenteInNachricht = -1;

      public static int anzahlNachrichten = 0;
      public static int anzahlNachrichtenInGruppe = 0;
      public static int anzahlGruppen = 0;
      public static int aktuellePosition = 0;
      /// <summary>
      /// Holds the result of the latest QualifierLaden call; each call replaces it, and it is null
      /// when no row matched.
      /// </summary>
      private StringDictionary qualifierListe;

      #region prop
      public object Objekt
      {
         get{return objekt;}
         set{objekt = value;}
      }

      public StringDictionary QualifierListe
      {
          get { return qualifierListe; }
      }
      #endregion
   
      #region Konstruktor
      /// <summary>
      /// With no current user both fields stay null; only methods that neither query the database
      /// nor load documents can work then.
      /// </summary>
      public EdifactFunktionen()
      {
          if (User.Current == null)
              return;
         user = User.Current;
         dbConn = User.Current.Datenbankverbindung;
      }

      #endregion
      
      #region Funktionen

      /// <summary>
      /// Builds the query by concatenation, doubling single quotes in both arguments so they stay
      /// inside the SQL string literals; only the first matching row is read.
      /// </summary>
      public void QualifierLaden(string qualifier,string msgVersion)
      {
         string sql = @"SELECT " + Schema.Tables.Edifactqualifier.bLobqualifier.ColumnName + 
            @" FROM " + Schema.Tables.Edifactqualifier.TableName +
            @" WHERE " +  Schema.Tables.Edifactqualifier.aCode.ColumnName +
            @" = '" + qualifier.Trim().Replace("'", "''") + "'" +
            @" AND " + Schema.Tables.Edifactqualifier.aVersion.ColumnName +
            @" = '" + msgVersion.Trim().Replace("'", "''") + "'";

         IDataReaderEx reader = dbConn.getResultReaderEx(sql);
         if(reader.Read())
         {
            // The blob holds XML of the form qualifier/values/value, where each value element
            // carries an id attribute and its text is the format.
            StreamReader sR = new System.IO.StreamReader(reader.GetStream("blobQualifier"));
            sR.BaseStream.Position = 0;
            XPathDocument xDoc = new XPathDocument(sR.BaseStream);
            XPathNavigator nav;
            XPathNodeIterator iterator, cIt;
            // Create navigator and select all value elements.
            nav = xDoc.CreateNavigator();
            // StringDictionary lowercases its keys, and Add throws if two value elements share an
            // id.
            iterator = nav.Select("/qualifier/values/value");
            qualifierListe = new System.Collections.Specialized.StringDictionary();
            // Iterate on the node set
            while (iterator.MoveNext())
            {
               // A second navigator is placed on the current value element and moved to its first
               // child, the text node, so the element's text is read without moving the iterator.
               cIt = nav.Select("/");            // oberste node bewegen 
               cIt.Current.MoveTo(iterator.Current);       // von da an zum aktuellen platzieren
               cIt.Current.MoveToFirstChild();             // erstes child ist text.
               // get the value of the id attribute from the value tag
               string code = iterator.Current.GetAttribute("id",""); 
               // get the value from the underlying text
               string cValue = cIt.Current.Value;
               // add both values to the list
               qualifierListe.Add(code,cValue);
            }
            sR.Close();
         }
         else
         {
            // Callers check for null and fall back to the CCYYMMDD format.
            qualifierListe = null;
         }
         reader.Close();
      }

      /// <summary>
      /// Formats the current time with the format the code names; a missing qualifier row or an
      /// unknown code gives a null format and thus CCYYMMDD.
      /// </summary>
      public string AktuellesDatum(string code,string qualifier,string msgVersion)
      {
         QualifierLaden(qualifier,msgVersion);
         return AktuellesDatum(qualifierListe != null ? qualifierListe[code] : null);
      }

      public string AktuellesDatum(string format)
      {
         string newDate = format;
         DateTime now = DateTime.Now;
         return DatumFormatieren(now,newDate);
      }

      /// <summary>
      /// Replaces the placeholders CC, YY, MM, DD, HH, MM and SS in the format with two-digit parts
      /// of the date; e.g. 2024-03-07 14:05 with "CCYYMMDDHHMM" gives "202403071405".
      /// </summary>
      public string DatumFormatieren(DateTime newDate,string datum)
      {
         if(datum == null)
            datum = "CCYYMMDD";
                   
         string formatCC, formatCY, formatMM, formatDD, formatHH, formatMI, formatSS;
         formatCC = newDate.Year.ToString();
         // The year is split into century and two-digit year: 2024 gives formatCY "20" and
         // formatCC "24".
         formatCY = formatCC.Substring(0,2);
         formatCC = formatCC.Substring(2);
         if(formatCC.Length == 1)
            formatCC = "0" + formatCC;

         formatMM = newDate.Month.ToString();
         if(formatMM.Length == 1)
            formatMM = "0" + formatMM;

         formatDD = newDate.Day.ToString();
         if(formatDD.Length == 1)
            formatDD = "0" + formatDD;

         formatHH = newDate.Hour.ToString();
         if(formatHH.Length == 1)
            formatHH = "0" + formatHH;

         formatMI = newDate.Minute.ToString();
         if(formatMI.Length == 1)
            formatMI = "0" + formatMI;
   
         formatSS = newDate.Second.ToString();
         if(formatSS.Length == 1)
            formatSS = "0" + formatSS;
   
         // MM stands for month only next to D or Y; those occurrences are filled with the month
         // first, so any MM left over is read as minutes at the later step. For "CCYYMMDDHHMM" the
         // MMD match yields "CCYY03DDHHMM", leaving HHMM for the time.
         if((datum.IndexOf("MMD") != -1) ||  (datum.IndexOf("DMM") != -1)  || (datum.IndexOf("MMY") != -1) || (datum.IndexOf("YMM") != -1))
         {
            datum = datum.Replace("MMD","" + formatMM + "D");
            datum = datum.Replace("MMY","" + formatMM + "Y");
            datum = datum.Replace("DMM","D" + formatMM);
            datum = datum.Replace("YMM","Y" + formatMM);
         }

         // Order matters: CC and YY go before DD, and month MM was already replaced, so the
         // remaining MM gets the minutes.
         datum = datum.Replace("CC",formatCY);
         datum = datum.Replace("YY",formatCC);
         datum = datum.Replace("DD",formatDD);
         datum = datum.Replace("HH",formatHH);
         datum = datum.Replace("MM",formatMI);
         datum = datum.Replace("SS",formatSS);

         // Any character left that is not a digit, such as an unknown placeholder letter or a
         // separator, raises a notification per character; the string is returned anyway.
         foreach(char datCh in datum.ToCharArray())
         {
            if(datCh <'0' || datCh >'9')
            {
               FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Datumsformat nicht implementiert!"));
            }
         }
      
         return datum;
      }

      /// <summary>
      /// DateTime.Parse reads the text with the current culture and throws on text it cannot parse.
      /// </summary>
      public string DatumFormatieren(string newDate, string code,string qualifier,string msgVersion)
      {
         QualifierLaden(qualifier,msgVersion);
         DateTime newNewDate = new DateTime();
         newNewDate = DateTime.Parse(newDate);
         
         if(qualifierListe != null)
            newDate = DatumFormatieren(newNewDate,qualifierListe[code]);
         else
            newDate = DatumFormatieren(newNewDate, null);            
         return newDate;
      }

      /// <summary>
      /// The document's date (today's without a document) in the format the qualifier code names;
      /// CCYYMMDD if it names none.
      /// </summary>
      public string DatumFormatieren(string code, string qualifier, string msgVersion)
      {
         QualifierLaden(qualifier, msgVersion);
         DateTime datum = Objekt is IBeleg ? ((IBeleg)Objekt).BelegDatum.Date : DateTime.Now;
         return DatumFormatieren(datum, qualifierListe != null ? qualifierListe[code.Trim()] : null);
      }

      /// <summary>Our customer number at the document's partner (the number the supplier knows us by).</summary>
      public string KundenID()
      {
         return ((IBeleg)Objekt).Geschäftspartner.EigeneNummer;
      }

      /// <summary>The number of the document's partner.</summary>
      public string LieferantenID()
      {
         return ((IBeleg)Objekt).Geschäftspartner.Nummer.ToString();
      }

      public string IdentificationCode(string code, string id)
      {
         return "";
      }

      public string InterchangeReferenzNummer()
      {
         return interchangeReferenceNumber;
      }

      /// <summary>
      /// Returns the message count if it is positive, otherwise the group count; 0 messages and 3
      /// groups give "3".
      /// </summary>
      public string AnzahlNachrichtenOderGruppen()
      {
         if(anzahlNachrichten > 0)
            return anzahlNachrichten.ToString();
         return anzahlGruppen.ToString();
      }

      public string GruppenReferenzNummer()
      {
         return gruppenReferenceNummer;
      }

      public string AnzahlNachrichtenInGruppe()
      {
         return anzahlNachrichtenInGruppe.ToString();
      }

      public string NachrichtenReferenzNummer()
      {
         return nachrichtenReferenceNumber;
      }

      public string Positionsliste(string pfad)
      {    
         return pfad;
      }

      /// <summary>
      /// Walks back from aktBelegID one predecessor at a time until it reaches a document of type
      /// gesBelegTyp, returning its ID, or -1 when the chain ends first.
      /// </summary>
      public int VorgängerBelegID(BelegTyp gesBelegTyp, int aktBelegID)
      {
         int returnValue = -1;
          // zuerst wird geschaut, ob ein Einkaufsbeleg vorliegt
         string sql = @"SELECT DISTINCT a."+Schema.Tables.Einkaufartikelpositionen.BelegID.ColumnName+@" FROM "+Schema.Tables.Einkaufartikelpositionen.TableName+@" a, "
             +Schema.Tables.Einkaufartikelpositionen.TableName+@" b  WHERE b."+Schema.Tables.Einkaufartikelpositionen.BelegID.ColumnName+@" = "+aktBelegID.ToString()+
             @" AND a."+Schema.Tables.Einkaufartikelpositionen.EinkaufArtikelPositionenID.ColumnName+@" = b."+Schema.Tables.Einkaufartikelpositionen.VorgaengerPositionID.ColumnName;
         IDataReaderEx reader = dbConn.getResultReaderEx(sql);
         // The first query finds the document whose positions are named as predecessors of this
         // document's positions; with DISTINCT and only the first row read, one predecessor is
         // followed even if positions point to several.
         if(reader.Read())
         {
            returnValue = reader.GetInt32(0);   
            reader.Close();
         }
         else
         {  // wenn der Einkaufsbeleg nicht von einer Bestellung kommt (es könnte auch vorher de Abnahme gewesen sein)
             reader.Close();
             // With no direct predecessor, the second query looks for the order whose positions
             // this document's positions reference.
             sql = @"SELECT DISTINCT bap."+Schema.Tables.Bestellungartikelpositionen.BestellungID.ColumnName+@" FROM "+Schema.Tables.Einkaufartikelpositionen.TableName+@" eap, "
                 + Schema.Tables.Bestellungartikelpositionen +@" bap WHERE eap." + Schema.Tables.Einkaufartikelpositionen.BelegID.ColumnName +@" = "+aktBelegID.ToString()
                 +@" AND eap."+Schema.Tables.Einkaufartikelpositionen.BestellungArtikelPositionenID.ColumnName+
                 @" = bap."+Schema.Tables.Bestellungartikelpositionen.BestellungArtikelPositionenID.ColumnName;
            reader = dbConn.getResultReaderEx(sql);
            if(reader.Read())
            {
               returnValue = reader.GetInt32(0);   
               reader.Close();
            }
            else
            {
               reader.Close();
               return -1;
            }
         }

         // Loading the found document decides the next step: a matching type ends the search,
         // otherwise the search recurses from that document.
         IBeleg wBeleg = Belege.BelegLaden(user,returnValue);
         if(wBeleg.BelegTyp == gesBelegTyp)
            return returnValue;
         else
         {
            return VorgängerBelegID(gesBelegTyp,returnValue);
         }

      }

      public string VorgängerBelegNummer(string belegTyp)
      {
         // Enum.Parse takes the enum member's name and throws for a name not defined in BelegTyp.
         BelegTyp suchtyp = (BelegTyp)Enum.Parse(typeof(BelegTyp), belegTyp);
         int id = VorgängerBelegID(suchtyp,((IBeleg)objekt).ID);
         IBeleg beleg = Belege.BelegLaden(user,id);
         return beleg.BelegNummer.ToString();
      }

      public string BruttoGesamtWert()
      {
         return ((IBeleg)Objekt).WertAnzeigen(((IBeleg)Objekt).BruttoGesamtWert,((IBeleg)Objekt).Währung).ToString();
      }

      public string NettoGesamtWert()
      {
         return ((IBeleg)Objekt).WertAnzeigen(((IBeleg)Objekt).NettoGesamtWert,((IBeleg)Objekt).Währung).ToString();
      }

      public string MwStGesamtWert()
      {
         // Parses the displayed gross and net values back with the current culture and formats
         // their difference; gross 119.00 and net 100.00 give 19.00.
         decimal mwstGesamt = decimal.Parse(BruttoGesamtWert()) - decimal.Parse(NettoGesamtWert());
         return ((IBeleg)Objekt).WertAnzeigen(mwstGesamt,((IBeleg)Objekt).Währung).ToString();
      }

      public string SegmentAnzahlInNachricht()
      {
         return anzahlSegmenteInNachricht.ToString();
      }
      #endregion

   }

	/// <summary>
	/// Form with a label and one text box for entering a constant value; it has no logic beyond its
	/// layout.
	/// </summary>
	public class KonstanteDialog : FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoTextBox tbKonstante;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.ComponentModel.Container components = null;

		public KonstanteDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbKonstante = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// tbKonstante
			// 
			this.tbKonstante.Location = new System.Drawing.Point(24, 104);
			this.tbKonstante.Name = "tbKonstante";
            this.tbKonstante.TabIndex = 0;
            this.tbKonstante.Size = new System.Drawing.Size(312, 21);
			this.tbKonstante.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 72);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1002;
			this.label1.Text = "Konstante";
			// 
			// KonstanteDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 247);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbKonstante);
			this.Name = "KonstanteDialog";
			this.Text = "Konstanten Wert eintragen";
			this.Controls.SetChildIndex(this.tbKonstante, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
