using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Data;

namespace DatevModul
{
	/// <summary>
	/// Posting entry for the accountancy export. The id constructor creates the row locker; a new
	/// record gets it with its first Save.
	/// </summary>
	public class DatevBewegungsdaten: ILockableDatensatz
	{
		private Int32 id; 
		private string umsatzKZ;
		private decimal umsatz;
		private int buchungsschlüssel;
		private Int64 gegenkonto;
		private string belegFeld1;
		private string belegFeld2;
		private FenvitoDate datum;
		private long konto;
		private string kost1;
		private string kost2; 
		private decimal kostMenge;
		private decimal skonto; 
		private string buchungstext; 
		private string euLand;
		private string ustIDNr;
		private decimal euSteuersatz; 
		private string währungsKZUmsatz;
		private decimal basisWährungsBetrag;
		private string währungsKZBasiswährung; 
		private decimal währungsKurs;
		private DatevSchema typ; 
		private bool ausgelagert;
		
		

		// workstation-related infos: 
		User user;
		DB_Connection dbConn; 

		
		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		private DataRowLocker rowVersionInfo;

		#region Klasseninterne Funktionen
		/// <summary>
		/// ID des Datensatzes
		/// </summary>
		public int ID  {get { return id; } }

		/// <summary>
		/// Umsatzkennzeichen (leer, S für Soll, H für Haben)
		/// </summary>
		public string Umsatzkennzeichen { get { return umsatzKZ; } set { umsatzKZ=value;} }

		/// <summary>
		/// Umsatz
		/// </summary>
		public decimal Umsatz { get { return umsatz; } set { umsatz=value;} }

		/// <summary>
		/// Buchungsschlüssel
		/// </summary>
		public int Buchungsschlüssel { get { return buchungsschlüssel; } set { buchungsschlüssel=value;} }

		/// <summary>
		/// Gegenkonto
		/// </summary>
		public Int64 Gegenkonto { get { return gegenkonto; } set { gegenkonto=value;} }

		/// <summary>
		/// Belegfeld 1
		/// </summary>
		public string Belegfeld1 { get { return belegFeld1; } set { belegFeld1=FeldPrüfen(value);} }

		/// <summary>
		/// Belegfeld 2
		/// </summary>
		public string Belegfeld2 { get { return belegFeld2; } set { belegFeld2=FeldPrüfen(value);} }

		/// <summary>
		/// Buchungsdatum
		/// </summary>
		public FenvitoDate Datum { get { return datum; } set { datum=value;} }

		/// <summary>
		/// Konto
		/// </summary>
		public Int64 Konto { get { return konto; } set { konto=value;} }

		/// <summary>
		/// Kostenstelle
		/// </summary>
		public string KOST1 { get { return kost1; } set { kost1=value;} }

		/// <summary>
		/// Kostenträger-Nr
		/// </summary>
		public string KOST2 { get { return kost2; } set { kost2=value;} }

		/// <summary>
		/// Standardfeld: KOSt-Menge
		/// </summary>
		public decimal KOSTMenge { get { return kostMenge; } set { kostMenge=value;} }

		/// <summary>
		/// Standardfeld: Skonto
		/// </summary>
		public decimal Skonto { get { return skonto; } set { skonto=value;} }

		/// <summary>
		/// Buchungstext
		/// </summary>
		public string Buchungstext { get { return buchungstext; } set { buchungstext=value;} }

		/// <summary>
		/// Standardfeld: EU-Land
		/// </summary>
		public string EULand { get { return euLand; } set { euLand=value;} }

		/// <summary>
		/// Standardfeld: UStID
		/// </summary>
		public string UStIDNummer { get { return ustIDNr; } set { ustIDNr=value;} }

		/// <summary>
		/// Standardfeld: EU-Steuersatz
		/// </summary>
		public decimal EuSteuersatz { get { return euSteuersatz; } set { euSteuersatz=value;} }

		/// <summary>
		/// Waehrungskennzeichen Umsatz
		/// </summary>
		public string WährungsKZUmsatz { get { return währungsKZUmsatz; } set { währungsKZUmsatz=value;} }

		/// <summary>
		/// Basiswaehrungsbetrag
		/// </summary>
		public decimal Basiswährungsbetrag { get { return basisWährungsBetrag; } set { basisWährungsBetrag=value;} }

		/// <summary>
		/// Waehrungskennzeichen Basiswaehrung
		/// </summary>
		public string WährungsKZBasiswährung { get { return währungsKZBasiswährung; } set { währungsKZBasiswährung=value;} }

		/// <summary>
		/// Waehrungskurs
		/// </summary>
		public decimal Währungskurs { get { return währungsKurs; } set { währungsKurs=value;} }

		/// <summary>
		/// Typ der Tabelle, aus dem diese Bewegungsdaten stammen (Bewegungsdaten, DebitorenAlt, KreditorenAlt)
		/// </summary>
		public DatevSchema Typ{ get { return typ; } set { typ=value;} }

		/// <summary>
		/// Flag, ob diese Daten bereits read-only ins Archive gesichert wurden
		/// </summary>
		public bool Ausgelagert{ get { return ausgelagert; } set { ausgelagert=value;} }

		/// <summary>
		/// Datensatz liegt erst im Arbeitsspeicher, noch nicht in der Datenbank
		/// </summary>
		public bool IsNew{ get { return isNew; } }

		/// <summary>
		/// Datensatz ist bereitgelöscht, der Arbeitsspeicher kann freigegeben werden
		/// </summary>
		public bool IsDeleted{ get { return isDeleted; } }

		/// <summary>
		/// Datensatz ist geändert, noch nicht in der Datenbank gespeichert
		/// </summary>
		public bool Modified{ get { return isModified; } }
		#endregion


		#region Konstruktoren
		/// <summary>
		/// Konstruktor für einen neuen Datensatz
		/// </summary>
		public DatevBewegungsdaten()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			this.umsatzKZ="";
			this.umsatz=0;
			this.buchungsschlüssel  =0;
			this.gegenkonto=0;
			this.belegFeld1="";
			this.belegFeld2="";
			// The default booking date comes from the database connection's date, not the local
			// clock.
			this.datum= new FenvitoDate(dbConn.GetDate());
			this.konto=0;
			this.kost1="";
			this.kost2="";
			this.kostMenge=0;
			this.skonto=0;
			this.buchungstext="";
			this.euLand="";
			this.ustIDNr="";
			this.euSteuersatz=0;
			this.währungsKZUmsatz="";
			this.basisWährungsBetrag=0;
			this.währungsKZBasiswährung="";
			this.währungsKurs=0;
			this.typ=DatevSchema.Bewegungsdaten;
			this.ausgelagert=false;

			// A new record counts as modified from the start, so it is saved even if no field was
			// touched.
			isNew=true;
			isModified=true;
		}

		/// <summary>
		/// Konstruktor zur Anzeige des Datensatzes über seine ID
		/// </summary>
		/// <param name="id"><b>ID</b> der anzuzeigenden Datevbewegung</param> 
		/// <value>Erwartet wird die <b>ID</b> des gewünschten Datensatzes</value>
		public DatevBewegungsdaten(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// The id must be set first because CreateDataRowLocker reads ID.
			this.id=id;

			// The locker is created before Load so the record is tied to its row before any
			// editing.
			rowVersionInfo=CreateDataRowLocker();
			Load();
		}
		#endregion

		/// <summary>
		/// Speichern des Datensatzes
		/// </summary>
		public void Save() 
		{
			try
			{
				dbConn.BeginTransaction();

				
				// dateDatum, dateDatumVon and dateDatumBis all receive the same booking date.
				Parameter[] parameters=new Parameter[24];
				parameters[0]=new Parameter("bAusgelagert",ausgelagert);
				parameters[1]=new Parameter("eDAtenTyp",typ);
				parameters[2]=new Parameter("aUmsatzKennzeichen",umsatzKZ);
				parameters[3]=new Parameter("fpUmsatz",umsatz);
				parameters[4]=new Parameter("Buchungsschluessel",buchungsschlüssel);
				parameters[5]=new Parameter("Gegenkonto",gegenkonto);
				parameters[6]=new Parameter("aBelegfeld1",belegFeld1);
				parameters[7]=new Parameter("aBelegfeld2",belegFeld2);
				parameters[8]=new Parameter("dateDatum",datum); 
				parameters[9]=new Parameter("dateDatumVon",datum);
				parameters[10]=new Parameter("dateDatumBis",datum);
				parameters[11]=new Parameter("Konto",konto);
				parameters[12]=new Parameter("KOST1",kost1);
				parameters[13]=new Parameter("KOST2",kost2);
				parameters[14]=new Parameter("fpKOSTMenge",kostMenge);
				parameters[15]=new Parameter("fpSkonto",skonto);
				parameters[16]=new Parameter("aBuchungstext",buchungstext);
				parameters[17]=new Parameter("aEULand",euLand);
				parameters[18]=new Parameter("aUStIdentifikationsNr",ustIDNr);
				parameters[19]=new Parameter("fpEUSteuersatz",euSteuersatz);
				parameters[20]=new Parameter("aWaehrungsKZUmsatz",währungsKZUmsatz);
				parameters[21]=new Parameter("fpBasiswaehrungsBetrag",basisWährungsBetrag);
				parameters[22]=new Parameter("aWaehrungsKZBasiswaehrung",währungsKZBasiswährung);
				parameters[23]=new Parameter("fpWaehrungskurs",währungsKurs);

				// The insert returns the new ID, which later updates, deletes and loads use as
				// their key.
				if (isNew)
				{
					this.id=dbConn.InsertValues_ID("DatevBewegungsdaten",parameters); 
					rowVersionInfo=CreateDataRowLocker();
				}
				else
					dbConn.UpdateValues("DatevBewegungsdaten","DatevBewegungsdatenID="+this.ID,parameters); 

				dbConn.Commit();
				// The flags are cleared only after the commit. After a failure the record stays
				// new, so the next Save inserts again.
				isNew=false;
				isModified=false;
			}
			catch(Exception ex)
			{
				// The rollback undoes the insert or update. Callers receive an
				// ApplicationException that carries only the original message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Speichern des Datensatzes nur im Feld 'Ausgelagert'
		/// </summary>
		public void Save_Ausgelagert() 
		{
			try
			{
				// A new record has no row yet, so the full Save inserts every field, including
				// ausgelagert.
				if (isNew)
					this.Save();
				else
				{
					// This update runs outside a transaction and leaves all other columns as they
					// are in the database.
					Parameter[] parameters=new Parameter[1];
					parameters[0]=new Parameter("bAusgelagert",ausgelagert);
					dbConn.UpdateValues("DatevBewegungsdaten","DatevBewegungsdatenID="+this.ID,parameters); 

					isModified=false;
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		
		private void Load() 
		{
			string strSql="SELECT * FROM DatevBewegungsdaten WHERE DatevBewegungsdatenID="+id;

			using(IDataReaderEx reader = dbConn.getResultReaderEx(strSql))
			{
				// A missing row is reported as an error rather than leaving the fields at their
				// defaults. Load changes neither isNew nor isModified.
				if(!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Die gewünschten Datevbewegungsdaten konnten nicht gefunden werden."));

				umsatzKZ=reader.GetString("aUmsatzKennzeichen");
				umsatz=reader.GetDecimal("fpUmsatz");
				buchungsschlüssel=reader.GetInt32("Buchungsschluessel");
				gegenkonto=reader.GetInt64("Gegenkonto");
				belegFeld1=reader.GetString("aBelegfeld1");
				belegFeld2=reader.GetString("aBelegfeld2");
				datum=reader.GetFenvitoDate("dateDatum");
				konto=reader.GetInt64("Konto");
				kost1=reader.GetString("KOST1");
				kost2=reader.GetString("KOST2");
				kostMenge=reader.GetDecimal("fpKOSTMenge");
				skonto=reader.GetDecimal("fpSkonto");
				buchungstext=reader.GetString("aBuchungstext");
				euLand=reader.GetString("aEULand");
				ustIDNr=reader.GetString("aUStIdentifikationsNr");
				euSteuersatz=reader.GetDecimal("fpEUSteuersatz");
				währungsKZUmsatz=reader.GetString("aWaehrungsKZUmsatz");
				basisWährungsBetrag=reader.GetDecimal("fpBasiswaehrungsBetrag");
				währungsKZBasiswährung=reader.GetString("aWaehrungsKZBasiswaehrung");
				währungsKurs=reader.GetDecimal("fpWaehrungskurs");
				typ=DatevSchema.GetByID(reader.GetInt32("eDatenTyp"));
				ausgelagert=reader.GetBoolean("bAusgelagert");

			}
		}

		
		/// <summary>
		/// Datensatz löschen
		/// </summary>
		public void Delete()
		{
			try
			{
				// This takes the edit lock and reloads the row first. Any failure, including a
				// lock held by another user, is reported with the "still in use" message.
				if (!this.QueryEditmode())
					throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht gelöscht werden da sie noch verwendet werden."));

				dbConn.DeleteRow("DatevBewegungsdaten","DatevBewegungsdatenID="+this.ID);
				isDeleted=true;
				isModified=false;
				LeaveEditmode();
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht gelöscht werden da sie noch verwendet werden."));
			}
		}

		
		/// <summary>
		/// Verweigert Änderungen
		/// </summary>
		public void  Reject()
		{
			// Field values keep their edits. They are only overwritten when QueryEditmode succeeds
			// and reloads the row.
			isModified=false;
			LeaveEditmode();
		}
		
		/// <summary>
		/// setzt das Flag "Modified"
		/// </summary>
		public void SetModified()
		{
			isModified=true;
		}


		/// <summary>
		/// Prüft, ob alle Pflichtfelder gefüllt wurden
		/// Es müssen gefüllt sein: 'Konto'; 'Gegenkonto'; 'Datum' und 'Umsatz' und Umsatz_Waehrungskennzeichen
		/// </summary>
		/// <param name="bewegung">zu prüfender Bewegungsdatensatz</param>
		public static bool PflichtFelderPrüfen(DatevBewegungsdaten bewegung)
		{
			// Das Datum wird in seiner Klasse geprüft !!
			return (bewegung.Konto>0 && bewegung.gegenkonto>0 &&
				bewegung.datum != null && bewegung.umsatz != 0  && bewegung.währungsKZUmsatz!=""
				);
		}

		
		/// <summary>
		/// Prüft, ob alle Felder die richtige Länge haben 
		/// Gibt "" zurück, wenn alles i.O. ist, ansonsten einen String mit den Fehlermeldungen.
		/// </summary>
		public static string FelderLängenPrüfen(DatevBewegungsdaten bewegung)
		{
			string strMeldung="";

			// The check uses the current culture. With a comma separator, 1234.5 becomes
			// "1234,50", then "123450", which has 6 characters. A minus sign also counts, and a
			// point separator is not removed.
			if(bewegung.umsatz.ToString("F2").Replace(",","").Length>13)
			{
				strMeldung+= "\nDer Betrag ist zu groß (max. 12 - stellig).";
			}

			if(bewegung.buchungsschlüssel.ToString().Length>2)
			{
				strMeldung+= "\nDer Buchungsschlüssel ist zu lang (max. 2 - stellig).";
			}

			if(bewegung.konto.ToString().Length>9)
			{
				strMeldung+= "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
			}

			if(bewegung.gegenkonto.ToString().Length>9)
			{
				strMeldung+= "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
			}


			if(bewegung.belegFeld1.Length>12)
			{
				strMeldung+= "\nDie Rechnungsnummer ist zu lang (max. 12 - stellig).";
			}
			if(bewegung.belegFeld2.Length>12)
			{
				strMeldung+= "\nDas Belegfeld2 ist zu lang (max. 12 - stellig).";
			}

			if(bewegung.KOST1.Length>8)
			{
				strMeldung+= "\nDie Kostenstelle-Nr. ist zu lang (max. 8 - stellig).";
			}
			if(bewegung.KOST2.Length>8)
			{
				strMeldung+= "\nDie Kostenträger-Nr. ist zu lang (max. 8 - stellig).";
			}

			// With a comma separator, 12.5 gives "1250", 4 characters. The limit of 11 allows up
			// to 9 digits before the decimal separator.
			if(bewegung.kostMenge.ToString("F2").Replace(",","").Length>11)
			{
				strMeldung+= "\nDer KOST-Mengebetrag ist zu groß (max. 11 - stellig).";
			}

			if(bewegung.skonto.ToString("F2").Replace(",","").Length>10)
			{
				strMeldung+= "\nDer Skontobetrag ist zu groß (max. 10 - stellig).";
			}
			if(bewegung.buchungstext.Length>30)
			{
				strMeldung+= "\nDer Buchungstext ist zu lang (max. 30 - stellig).";
			}

			if(bewegung.euLand.Length>2)
			{
				strMeldung+= "\nDas Länderkürzel ist zu lang (max. 2 - stellig).";
			}
			// With a comma separator, 19 gives "1900", 4 characters, so 100 ("10000", 5
			// characters) is already reported.
			if(bewegung.euSteuersatz.ToString("F2").Replace(",","").Length>4)
			{
				strMeldung+= "\nDer Steuersatzbetrag ist zu groß (max. 4 - stellig).";
			}
			if(bewegung.ustIDNr.Length>13)
			{
				strMeldung+= "\nDie USt-Identifikationsnummer ist zu lang (max. 13 - stellig).";
			}
			if(bewegung.WährungsKZBasiswährung.Length>3)
			{
				strMeldung+= "\nDie Währungs-KZ Basiswährung ist zu lang (max. 3 - stellig).";
			}
			if(bewegung.WährungsKZUmsatz.Length>3)
			{
				strMeldung+= "\nDie Währungs-KZ Umsatz ist zu lang (max. 3 - stellig).";
			}
			// The rate is formatted with six decimals: 1.5 gives "1,500000", then "1500000", 7
			// characters. That leaves at most 5 digits before the separator.
			if(bewegung.Währungskurs.ToString("F6").Replace(",","").Length>11)
			{
				strMeldung+= "\nDer Währungskurs ist zu groß (max. 11 - stellig).";
			}
			if(bewegung.basisWährungsBetrag.ToString("F2").Replace(",","").Length>12)
			{
				strMeldung+= "\nDer Basiswährungsbetrag ist zu groß (max. 12 - stellig).";
			}
			// A non-empty result ends with a yes/no question. The caller shows it and saves only
			// if the user agrees.
			if(strMeldung!="")
			{
				strMeldung+="\n\nEin zu großer Inhalt wird auf Feldlänge gekürzt;\nNumerische Felder werden links abgeschnitten, alphanumerische Felder werden rechts abgesschnitten.\n\nWollen Sie trotzdem speichern?";
			}

			return strMeldung;
		}


		/// <summary>
		/// Belegfelder dürfen keine Umlaute oder Sonderzeichen beinhalten
		/// </summary>
		private string FeldPrüfen(string str)
		{
			// Any character outside A–Z, a–z, 0–9 and $ % & * + - / empties the whole value rather
			// than being stripped. "AB-12/3" is kept, while "AB 12" and anything with an umlaut
			// become "". A null value throws on str.Length.
			for(int i=0;i<str.Length;i++)
				if( (str[i]>='a' && str[i]<='z') ||
					(str[i]>='A' && str[i]<='Z') ||
					(str[i]>='0' && str[i]<='9') ||
					str[i]=='$' || str[i]=='%' || str[i]=='&' || str[i]=='*' || str[i]=='&' || str[i]=='*' || str[i]=='+' || str[i]=='-' || str[i]=='/')
				{
					// ok, mach weiter
				}
				else
					return "";

			return str;
		}


		#region IDatensatz Member

		/// <summary>
		/// Datensatz in den Edit-Modus versetzen und zugleich aktualisieren (bei Abbruch in den View-Modus)
		/// </summary>
		/// <returns>true wenn der Datensatz erfolgreich in den Edit-Modus versetzt werden konnte, ansonsten false</returns>
		public bool QueryEditmode()
		{
			try
			{
				// The row is reloaded after the lock is taken, so editing starts from the current
				// database values and any unsaved in-memory changes are replaced.
				if (this.rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else return false;
			}
			catch(EditmodeFailedException ex)
			{
				// A lock held by someone else is turned into a message naming that user. If the
				// lock cannot be taken without an exception, the method returns false.
				throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.",ex.User.VollName));
			}
		}

		public bool Editiermodus 
		{
			get 
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		/// <summary>
		/// Rückkehr in den View-Modus (speichert nicht)
		/// </summary>
		public void LeaveEditmode()
		{
			// The null check lets Reject and LeaveEditmode run on a new record that has no locker.
			if (this.rowVersionInfo!=null) this.rowVersionInfo.LeaveEditmode(); 
		}
		private DataRowLocker CreateDataRowLocker() 
		{
			// The lock is keyed by table, key column and record ID, so a new record's lock refers
			// to ID 0.
			return new DataRowLocker(this.user,"DatevBewegungsdaten","DatevBewegungsdatenID",this.ID);
		}
		#endregion

	}
}
