/*
 * Gathers per-customer sums of bookings on two VAT return lines for one year, or for one quarter
 * of it, and exports them as an XML form instance. The constructor finds the two line numbers from
 * ustpositionen and loads the individual bookings into ZM_Positionen. DataTable builds a separate
 * result on first access, with one summed row per counter-account for each line, numbered
 * consecutively across both lines. ExportXML runs the same summed queries again and writes a
 * header block from the current tenant's master data followed by one datarow per customer. Invalid
 * VAT identification numbers abort the export with a translated ApplicationException.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;
using System.Xml.Serialization;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Summary description for ZusammenfassendeMeldung.
	/// </summary>
	public class ZMeldung
	{
		const string xmlns = "http://www.lucom.com/ffw/xml-data-1.0.xsd";

		/// <summary>
		/// Defaults used when ustpositionen has no row for Kennzahl 41 or 42. The constructor may
		/// overwrite them, which readonly allows there.
		/// </summary>
		public readonly int UStZeile_Warenlieferung = 21;
		public readonly int UStZeile_Dreiecksgeschäft = 42;

		/// <summary>
		/// Taken from User.Current when the instance is created, not when queries run.
		/// </summary>
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
		private FenvitoDataTable positionen;

		public string TeilnehmerNr = "";

		private	int			quartal;
		private int			jahr;
		private bool		berichtigung;

		private DataSet	ds;
		private DataTable		dt;
		
		public ZMeldung(int quartal,int jahr, bool berichtigung)
		{
			this.jahr			= jahr;
			this.quartal		= quartal;
			this.berichtigung	= berichtigung;

			//aus UStPositionen die relevanten UStZeilen holen
			using(DataReaderEx rd = dbConn.getResultReaderEx("SELECT UStZeile,Kennzahl FROM ustpositionen WHERE " 
				+ "UStSpalte=1 AND Kennzahl IN (41,42) AND Jahr=(SELECT MAX(Jahr) FROM ustpositionen WHERE Jahr<=" + jahr + ")"))
			{
				while(rd.Read())
				{
					if(rd.GetInt32(1) == 41)
						UStZeile_Warenlieferung = rd.GetInt32(0);
					else
						if(rd.GetInt32(1) == 42)
							UStZeile_Dreiecksgeschäft = rd.GetInt32(0);
				}
			}

			// Selects single bookings as Haben minus Soll. The query excludes entries of origin
			// Auswahlverfahren, is limited to the tenant's SKR and to accounts flagged for the VAT
			// return, and joins the customer only when the counter-account is of kind Kunde.
			string SQL = "select fpUmsatzHaben-fpUmsatzSoll as summ,fpsteuerbetrag1,fpsteuersatz1," +
				"dateBelegdatum,b.aBelegNr1,sk.USTZeile as UStZeile,sk.UStSpalte as UStSpalte,k.* " +
				"from Buchungsvorgang bv " +
				"left join sachkonto sk on bv.Konto=sk.Nummer " +
				"left join buchung b on bv.BUCHUNGid=b.BuchungID " +
				"left join kunden k on bv.gegenKonto=k.nummer and bv.eKontoartGegenkonto = " + KontoArt.Kunde.ID +
				" left join buchungsperiode bp on b.PeriodeID=bp.PeriodeID " +
				" WHERE b.eHerkunft<>" + ((int)enumBuchungsHerkunftWrapper.Auswahlverfahren) +
				" and sk.SKRNummer="+FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
				" and sk.USTZeile<>0 and sk.bUSTVA=1 and bp.jahr=" + jahr;
			// A quartal of 0 means the whole year, so no quarter filter is added.
			if(quartal > 0)
				SQL += " and bp.Quartal =" + quartal;

			SQL +=" and (sk.USTZeile="+UStZeile_Warenlieferung+" or sk.USTZeile="+UStZeile_Dreiecksgeschäft+") and UStSpalte=1 order by bv.gegenKonto,sk.USTZeile";

			positionen = new FenvitoDataTable(dbConn, SQL);
		}

		public FenvitoDataTable ZM_Positionen
		{
			get { return positionen; }
		}

		public DataSet DataSet
		{
			get
			{
				if (this.ds == null)
				{
					// The DataSet is built once and reuses the lazily created table, so both
					// properties return the same DataTable.
					this.ds = new DataSet("ZusammenfassendeMeldung");
					this.ds.Tables.Add(this.DataTable);
				}
				return this.ds;
			}
		}
		
		public DataTable DataTable
		{
			get
			{
				if (this.dt == null)
					this.dt = CreateDataTable();
				return this.dt;
			}
		}

		private DataTable CreateDataTable()
		{
			this.dt = new DataTable("ZusammenfassendeMeldung");

			dt.Columns.Add("Nummer", typeof(int));			// Der Name der Spalte
			dt.Columns.Add("UStIdNr", typeof(string));
			dt.Columns.Add("Betrag", typeof(decimal));
			dt.Columns.Add("DreiecksgeschäftKZ", typeof(int));

			// The counter continues across both queries. For example, three customers on the goods
			// line and one on the triangular line get numbers 1–3 with flag 0 and number 4 with
			// flag 2.
			int Counter = 0;

            string SQL = "select k.UST,sum(fpUmsatzHaben-fpUmsatzSoll) as Betrag "+ 
                "from Buchungsvorgang bv  left join Sachkonto sk on bv.Konto=sk.Nummer "+ 
                "left join Buchung b on bv.BUCHUNGid=b.BuchungID left join kunden k on bv.gegenKonto=k.nummer and bv.eKontoartGegenkonto=" + KontoArt.Kunde.ID + 
                " left join Buchungsperiode bp on b.PeriodeID=bp.PeriodeID  WHERE  b.eHerkunft<>" + ((int)enumBuchungsHerkunftWrapper.Auswahlverfahren) +
                " and sk.SKRNummer=" + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID  +
                " and sk.USTZeile<>0 and sk.bUSTVA=1 and bp.jahr=" + jahr;
            if(quartal > 0)
                SQL += " and bp.Quartal=" + quartal;
            // Grouping by counter-account yields one summed row per customer for the line.
            using(DataReaderEx rd = dbConn.getResultReaderEx(SQL + " and sk.USTZeile=" + UStZeile_Warenlieferung +  " and UStSpalte=1 group by bv.gegenKonto"))
			{
				while(rd.Read())
				{
					Counter++;
					DataRow row = dt.NewRow();
					row["Nummer"]				= Counter;
					row["UStIdNr"]				= rd.GetString("UST");
					row["Betrag"]				= rd.GetDecimal("Betrag");
					row["DreiecksgeschäftKZ"]	= 0;
					dt.Rows.Add(row);
				}
			}
            using(DataReaderEx rd = dbConn.getResultReaderEx(SQL + " and sk.USTZeile=" + UStZeile_Dreiecksgeschäft + 
                " and UStSpalte=1 group by bv.gegenKonto"))
			{
				while(rd.Read())
				{
					Counter++;
					DataRow row = dt.NewRow();
					row["Nummer"]				= Counter;
					row["UStIdNr"]				= rd.GetString("UST");
					row["Betrag"]				= rd.GetDecimal("Betrag");
					row["DreiecksgeschäftKZ"]	= 2;
					dt.Rows.Add(row);
				}
			}
			return this.dt;
		}

		/// <summary>
		/// Trims the input and pads it to at least two characters, takes the first two as the
		/// country code, and keeps only letters and digits of the rest. "DE 123 456 789" gives
		/// LandKrz "DE" and returns "123456789"; null gives two empty strings.
		/// </summary>
		private string GetValidUStID(string UStID,out string LandKrz)
		{
			if (UStID == null)
			{
				LandKrz = "";
				return "";
			}
			string val = UStID.Trim().PadRight(2); //gibt 2 Leerzeichen wenn leer
			LandKrz = val.Substring(0,2);
			val = val.Remove(0,2);
			StringBuilder sb = new StringBuilder();
			foreach (char c in val)
			{
				if (char.IsLetterOrDigit(c))
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Trims first, then truncates to Len characters; null becomes an empty string.
		/// </summary>
		private string CutString(string Value,int Len)
		{
			if(Value == null)
				return "";
			else
			{
				string Ret = Value.Trim();
				if(Ret.Length > Len)
					return Ret.Substring(0,Len);
				return Ret;
			}
		}

		public void ExportXML(string fileName)
		{
			XmlTextWriter xtw = new XmlTextWriter(fileName,Encoding.UTF8);
			try
			{
				xtw.Formatting = Formatting.Indented;
				xtw.WriteStartDocument();
				xtw.WriteStartElement("xml-data");
				xtw.WriteAttributeString("xmlns",null,null,xmlns);

				xtw.WriteElementString("form",@"catalog://Unternehmen/ust/ZM_Formular_online");
				xtw.WriteStartElement("instance");
				//Startdaten für das Formular
				xtw.WriteStartElement("datarow");

				Mandanten.Mandant tMand = User.Current.Mandant;
				WriteElement(xtw,"ID_USER",".anonymous");
				try
				{
					string LndKrz;
					string id = GetValidUStID(tMand.UST_ID,out LndKrz);
					// The tenant's number must give exactly 9 characters after the country code.
					// The ApplicationException thrown here is caught just below and replaced by
					// the translated message.
					if (id.Length != 9)
						throw new ApplicationException();
					WriteElement(xtw,"knri2",id);
				}
				catch (ApplicationException)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie die " +
						"USt-IdNr. im Mandantenstamm.\nEs werden 9 Ziffern nach dem Länderkennzeichen erwartet"));
				}

				WriteElement(xtw,"jahr",jahr.ToString());
				WriteElement(xtw,"datum", dbConn.GetDate().ToShortDateString());
				WriteElement(xtw,"berichtigung",berichtigung.ToString().ToLower());

				Anschrift adr = tMand.Anschrift;

				// Firma1 and Firma2 are joined with a space and trimmed, so an empty Firma2 leaves
				// no trailing blank, and the result is cut to 55 characters.
				string Name = CutString(tMand.Firma1 + " " + tMand.Firma2,55);
				WriteElement(xtw,"Uname",Name);

				if(User.Current.Mandant.Anschrift != null)
				{
					string str = adr.Straße;
					// Splits the street at its last space. "Hauptstraße 12" gives street
					// "Hauptstraße" and, after CutString trims the leading blank, house number
					// "12". A street without a space is written whole with no house number
					// element.
					int iPos = str.LastIndexOf(' ');
					if(iPos > -1)
					{
						WriteElement(xtw,"Ustrasse",CutString(str.Substring(0,iPos),55));
						WriteElement(xtw,"Uhausnr",CutString(str.Substring(iPos,str.Length-iPos),5));
					}
					else
						WriteElement(xtw,"Ustrasse",CutString(str,55));

					WriteElement(xtw,"Uplz",CutString(adr.Plz,5));
					WriteElement(xtw,"Uort",CutString(adr.Ort,30));
				}

				WriteElement(xtw,"knri1",@"DE");
				WriteElement(xtw,"Utelefon",CutString(tMand.Telefon,20));
				WriteElement(xtw,"Uemail",CutString(tMand.Email,45));

				// 0 maps to the whole year with code "5", and 1–4 map to the matching quarter. Any
				// other value writes neither element.
				switch(quartal)
				{
					case 0:
						WriteElement(xtw,"quartal","Kalenderjahr");
						WriteElement(xtw,"quart","5");
						break;
					case 1:
						WriteElement(xtw,"quartal","1. Quartal");
						WriteElement(xtw,"quart","1");
						break;
					case 2:
						WriteElement(xtw,"quartal","2. Quartal");
						WriteElement(xtw,"quart","2");
						break;
					case 3:
						WriteElement(xtw,"quartal","3. Quartal");
						WriteElement(xtw,"quart","3");
						break;
					case 4:
						WriteElement(xtw,"quartal","4. Quartal");
						WriteElement(xtw,"quart","4");
						break;
				}

				WriteElement(xtw,"zlnr",TeilnehmerNr);
				WriteElement(xtw,"anzeige","false");
				WriteElement(xtw,"widerruf","false");
				xtw.WriteEndElement(); //datarow

				// Rows are numbered 1, 2, … across both queries in the same way as in
				// CreateDataTable, and each number is written as zeile_m.
				int Counter = 0;

				xtw.WriteStartElement("dataset");
				xtw.WriteAttributeString("id","tbl_ZM_tabelle");

                string SQL = "select k.UST,sum(fpUmsatzHaben-fpUmsatzSoll) as Betrag "+
                    "from Buchungsvorgang bv  left join Sachkonto sk on bv.Konto=sk.Nummer " +
                    "left join Buchung b on bv.BUCHUNGid=b.BuchungID left join kunden k on bv.gegenKonto=k.nummer and bv.eKontoartGegenkonto=" + KontoArt.Kunde.ID +
                    " left join Buchungsperiode bp on b.PeriodeID=bp.PeriodeID  WHERE b.eHerkunft<>" + ((int)enumBuchungsHerkunftWrapper.Auswahlverfahren) +
                    " and sk.SKRNummer=" + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID  +
                    " and sk.USTZeile<>0 and sk.bUSTVA=1 and bp.jahr=" + jahr;
                if(quartal > 0)
                    SQL += " and bp.Quartal=" + quartal;

                using (IDataReaderEx rd = dbConn.getResultReaderEx(SQL + " and sk.USTZeile=" + this.UStZeile_Warenlieferung +
                         " and UStSpalte=1 group by bv.gegenKonto"))
				{
					while(rd.Read())
					{
						Counter++;
						WriteDataRow(xtw,rd,Counter,false);
					}
				}
                using (IDataReaderEx rd = dbConn.getResultReaderEx(SQL + " and sk.USTZeile=" + UStZeile_Dreiecksgeschäft + 
                    " and UStSpalte=1 group by bv.gegenKonto"))
				{
					while(rd.Read())
					{
						Counter++;
						WriteDataRow(xtw,rd,Counter,true);
					}
				}

				xtw.WriteEndElement(); //dataset

				xtw.WriteEndElement(); //instance
				xtw.WriteEndElement(); //xml
				xtw.WriteEndDocument();
				xtw.Flush();
				// The writer is closed on success here, and in the catch block when an exception
				// occurs, so the file handle is released either way.
				xtw.Close();
			}
			catch(Exception ex)
			{
				if(xtw != null)
					xtw.Close();

				throw ex;
			}
		}

		/// <summary>
		/// Short form writes an element named "element" whose id attribute carries the field name,
		/// for example an element with id "jahr" and the year as text.
		/// </summary>
		private void WriteElement(XmlTextWriter xmlWriter, string valueAttribut, string text)
		{
			this.WriteElement(xmlWriter, "element", "id", valueAttribut, text);

		}

		private void WriteElement(XmlTextWriter xmlWriter, string nameElement, string nameAttribut, string valueAttribut, string text)
		{
			xmlWriter.WriteStartElement(nameElement);
			xmlWriter.WriteAttributeString(nameAttribut, valueAttribut);
			xmlWriter.WriteString(text);
			xmlWriter.WriteEndElement();
		}

		private void WriteDataRow(XmlTextWriter xmlWriter, IDataReaderEx rd, int zähler, bool dreieck)
		{
			xmlWriter.WriteStartElement("datarow");
			try
			{
				string LndKrz;
				string UStID = GetValidUStID(rd.GetString("UST"),out LndKrz);
				// Rejects a customer number whose country code does not have two characters, or
				// whose remaining part is empty or longer than 13. The raw UST value is reported
				// in the translated message.
				if(LndKrz.Length != 2 || UStID.Length == 0 || UStID.Length > 13)
					throw new FormatException();
				WriteElement(xmlWriter,"knre1",LndKrz);
				WriteElement(xmlWriter,"knre2",UStID);
			}
			catch(FormatException)
			{
				throw new ApplicationException(Sprachtools.Translate("Die USt-IdNr. '{0}' ist nicht korrekt.",
					rd.GetString("UST")));
			}

			// "F0" rounds the summed amount to whole units with the current culture.
			WriteElement(xmlWriter,"betrag",rd.GetDecimal("Betrag").ToString("F0"));
			WriteElement(xmlWriter,"zeile_m",zähler.ToString());

			// Maps false to "0" and true to "2", matching the DreiecksgeschäftKZ values 0 and 2 in
			// CreateDataTable.
			string art = dreieck.ToString().ToLower();
			if(art == "false")
				art = "0";
			else if(art == "true")
				art = "2";
			else
				art = "1";
			WriteElement(xmlWriter,"umsatz_art",art);
			xmlWriter.WriteEndElement();
		}

	}
}
