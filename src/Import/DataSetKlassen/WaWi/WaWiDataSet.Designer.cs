namespace Import.DataSetKlassen.WaWi {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
		#region KundenDataSet

		public partial class KundenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

			public event KundenRowChangeEventHandler KundenRowChanging;
			
			public event KundenRowChangeEventHandler KundenRowChanged;
			
			public event KundenRowChangeEventHandler KundenRowDeleting;
			
			public event KundenRowChangeEventHandler KundenRowDeleted;

			public global::System.Data.DataColumn Firmenbezeichnung2Column {
				get {
					return this.columnFirmenbezeichnung2;
				}
			}
			
			public global::System.Data.DataColumn FaxvorwahlColumn {
				get {
					return this.columnFaxvorwahl;
				}
			}
			
			public global::System.Data.DataColumn FaxColumn {
				get {
					return this.columnFax;
				}
			}
			
			public global::System.Data.DataColumn TelefonvorwahlColumn {
				get {
					return this.columnTelefonvorwahl;
				}
			}
			
			public global::System.Data.DataColumn TelefonColumn {
				get {
					return this.columnTelefon;
				}
			}
			
			public global::System.Data.DataColumn MatchcodeColumn {
				get {
					return this.columnMatchcode;
				}
			}

			public global::System.Data.DataColumn AnsprechpartnerColumn {
				get {
					return this.columnAnsprechpartner;
				}
			}
			
			public global::System.Data.DataColumn HausnummerColumn {
				get {
					return this.columnHausnummer;
				}
			}
			
			public global::System.Data.DataColumn LandColumn {
				get {
					return this.columnLand;
				}
			}
			
			public global::System.Data.DataColumn WebColumn {
				get {
					return this.columnWeb;
				}
			}
			
			public global::System.Data.DataColumn BLZColumn {
				get {
					return this.columnBLZ;
				}
			}
			
			public global::System.Data.DataColumn BanknameColumn {
				get {
					return this.columnBankname;
				}
			}
			
			public global::System.Data.DataColumn BankSwiftColumn {
				get {
					return this.columnBankSwift;
				}
			}
			
			public global::System.Data.DataColumn IBANColumn {
				get {
					return this.columnIBAN;
				}
			}
			
			public global::System.Data.DataColumn EigeneNummerColumn {
				get {
					return this.columnEigeneNummer;
				}
			}
			
			public global::System.Data.DataColumn USTColumn {
				get {
					return this.columnUST;
				}
			}
			
			public global::System.Data.DataColumn SteuernummerColumn {
				get {
					return this.columnSteuernummer;
				}
			}
			
			public global::System.Data.DataColumn FakturahinweisColumn {
				get {
					return this.columnFakturahinweis;
				}
			}
			
			public global::System.Data.DataColumn KostenstelleColumn {
				get {
					return this.columnKostenstelle;
				}
			}
			
			public global::System.Data.DataColumn KontonummerColumn {
				get {
					return this.columnKontonummer;
				}
			}
			
			public global::System.Data.DataColumn LieferZusatzColumn {
				get {
					return this.columnLieferZusatz;
				}
			}
			
			public global::System.Data.DataColumn LieferTelefonColumn {
				get {
					return this.columnLieferTelefon;
				}
			}
			
			public global::System.Data.DataColumn LieferAnsprechpartnerColumn {
				get {
					return this.columnLieferAnsprechpartner;
				}
			}
			
			public global::System.Data.DataColumn LieferStraßeColumn {
				get {
					return this.columnLieferStraße;
				}
			}
			
			public global::System.Data.DataColumn LieferHausnummerColumn {
				get {
					return this.columnLieferHausnummer;
				}
			}
			
			public global::System.Data.DataColumn LieferPLZColumn {
				get {
					return this.columnLieferPLZ;
				}
			}
			
			public global::System.Data.DataColumn LieferOrtColumn {
				get {
					return this.columnLieferOrt;
				}
			}
			
			public global::System.Data.DataColumn LieferLandColumn {
				get {
					return this.columnLieferLand;
				}
			}
			
			public global::System.Data.DataColumn LieferEmailColumn {
				get {
					return this.columnLieferEmail;
				}
			}
			
			public global::System.Data.DataColumn LieferbedingungColumn {
				get {
					return this.columnLieferbedingung;
				}
			}
			
			public global::System.Data.DataColumn ZahlungsbedingungColumn {
				get {
					return this.columnZahlungsbedingung;
				}
			}
			
			public global::System.Data.DataColumn ZBedNettoColumn {
				get {
					return this.columnZBedNetto;
				}
			}
			
			public global::System.Data.DataColumn ZBedSSatz1Column {
				get {
					return this.columnZBedSSatz1;
				}
			}
			
			public global::System.Data.DataColumn ZBedSSatz2Column {
				get {
					return this.columnZBedSSatz2;
				}
			}
			
			public global::System.Data.DataColumn ZBedSTage1Column {
				get {
					return this.columnZBedSTage1;
				}
			}
			
			public global::System.Data.DataColumn ZBedSTage2Column {
				get {
					return this.columnZBedSTage2;
				}
			}
			
			public global::System.Data.DataColumn NotizenColumn {
				get {
					return this.columnNotizen;
				}
			}
			
			public global::System.Data.DataColumn BetreuerVollnameColumn {
				get {
					return this.columnBetreuerVollname;
				}
			}
			
			public global::System.Data.DataColumn BetreuerVornameColumn {
				get {
					return this.columnBetreuerVorname;
				}
			}
			
			public global::System.Data.DataColumn BetreuerNachnameColumn {
				get {
					return this.columnBetreuerNachname;
				}
			}
			
			public global::System.Data.DataColumn BetreuerPersonalnummerColumn {
				get {
					return this.columnBetreuerPersonalnummer;
				}
			}
			
			public global::System.Data.DataColumn TelefonMobilVorwahlColumn {
				get {
					return this.columnTelefonMobilVorwahl;
				}
			}
			
			public global::System.Data.DataColumn TelefonMobilColumn {
				get {
					return this.columnTelefonMobil;
				}
			}
			
			public global::System.Data.DataColumn PreislisteColumn {
				get {
					return this.columnPreisliste;
				}
			}
			
			public global::System.Data.DataColumn RabattgruppeColumn {
				get {
					return this.columnRabattgruppe;
				}
			}
			
			public global::System.Data.DataColumn GruppeColumn {
				get {
					return this.columnGruppe;
				}
			}
			
			public global::System.Data.DataColumn AnsprechpartnerIDColumn {
				get {
					return this.columnAnsprechpartnerID;
				}
			}
			
			[global::System.ComponentModel.Browsable(false)]
			public int Count {
				get {
					return this.Rows.Count;
				}
			}
			
			public KundenRow this[int index] {
				get {
					return ((KundenRow)(this.Rows[index]));
				}
			}

			public void AddKundenRow(KundenRow row) {
				this.Rows.Add(row);
			}

			public KundenRow AddKundenRow(string Kundennummer, string Matchcode, string Straße, string Postleitzahl, string Hausnummer, string Ort, string Bundesland, string Land, string Email, string Web, string Firmenname, string Firmenbezeichnung1, string Firmenbezeichnung2, string Ansprechpartner, string Faxvorwahl, string Fax, string Telefonvorwahl, string Telefon, string EigeneNummer, string Fakturahinweis, string Kostenstelle, string UST, string Kontonummer, string BLZ, string Bankname, string BankSwift, string IBAN, string LieferAnsprechpartner, string LieferZusatz, string LieferStraße, string LieferHausnummer, string LieferPLZ, string LieferOrt, string LieferLand, string LieferTelefon, string LieferEmail, string Lieferzeit, string Lieferbedingung, string Zahlungsbedingung, string ZBedNetto, string ZBedSSatz1, string ZBedSSatz2, string ZBedSTage1, string ZBedSTage2, string Notizen, string BetreuerVollname, string BetreuerVorname, string BetreuerNachname, int BetreuerPersonalnummer, string Steuernummer, string TelefonMobilVorwahl, string TelefonMobil, int Preisliste, string Rabattgruppe, string Gruppe, int AnsprechpartnerID) {
				KundenRow rowKundenRow = ((KundenRow)(this.NewRow()));
				rowKundenRow.ItemArray = new object[] {
						Kundennummer,
						Matchcode,
						Straße,
						Hausnummer,
						Postleitzahl,
						Ort,
						Bundesland,
						Land,
						Email,
						Web,
						Firmenname,
						Firmenbezeichnung1,
						Firmenbezeichnung2,
						Ansprechpartner,
						Faxvorwahl,
						Fax,
						Telefonvorwahl,
						Telefon,
						EigeneNummer,
						Fakturahinweis,
						Kostenstelle,
						UST,
						Kontonummer,
						BLZ,
						Bankname,
						BankSwift,
						IBAN,
						LieferAnsprechpartner,
						LieferZusatz,
						LieferStraße,
						LieferHausnummer,
						LieferPLZ,
						LieferOrt,
						LieferLand,
						LieferTelefon,
						LieferEmail,
						Lieferbedingung,
						Zahlungsbedingung,
						ZBedNetto,
						ZBedSSatz1,
						ZBedSSatz2,
						ZBedSTage1,
						ZBedSTage2,
						Notizen,
						BetreuerVollname,
						BetreuerVorname,
						BetreuerNachname,
						BetreuerPersonalnummer,
						Steuernummer,
						TelefonMobilVorwahl,
						TelefonMobil,
						Preisliste,
						Rabattgruppe,
						Gruppe,
						AnsprechpartnerID};
				this.Rows.Add(rowKundenRow);
				return rowKundenRow;
            }
			
			public KundenRow FindByKundennummer(int Kundennummer) {
				return ((KundenRow)(this.Rows.Find(new object[] {
							Kundennummer})));
			}

			public virtual global::System.Collections.IEnumerator GetEnumerator() {
				return this.Rows.GetEnumerator();
			}			
			
			public override global::System.Data.DataTable Clone() {
				KundenDataTable cln = ((KundenDataTable)(base.Clone()));
				cln.InitVars();
				return cln;
			}
			
			protected override global::System.Data.DataTable CreateInstance() {
				return new KundenDataTable();
			}
			
			internal void InitVars() {
				this.columnKundennummer = base.Columns["Kundennummer"];
				this.columnMatchcode = base.Columns["Matchcode"];
				this.columnStraße = base.Columns["Straße"];
				this.columnHausnummer = base.Columns["Hausnummer"];
				this.columnPostleitzahl = base.Columns["Postleitzahl"];
				this.columnOrt = base.Columns["Ort"];
				this.columnBundesland = base.Columns["Bundesland"];
				this.columnLand = base.Columns["Land"];
				this.columnEmail = base.Columns["Email"];
				this.columnWeb = base.Columns["Web"];
				this.columnFirmenname = base.Columns["Firmenname"];
				this.columnFirmenbezeichnung1 = base.Columns["Firmenbezeichnung1"];
				this.columnFirmenbezeichnung2 = base.Columns["Firmenbezeichnung2"];
				this.columnAnsprechpartner = base.Columns["Ansprechpartner"];
				this.columnFaxvorwahl = base.Columns["Faxvorwahl"];
				this.columnFax = base.Columns["Fax"];
				this.columnTelefonvorwahl = base.Columns["Telefonvorwahl"];
				this.columnTelefon = base.Columns["Telefon"];
				this.columnEigeneNummer = base.Columns["EigeneNummer"];
				this.columnFakturahinweis = base.Columns["Fakturahinweis"];
				this.columnKostenstelle = base.Columns["Kostenstelle"];
				this.columnUST = base.Columns["UST"];
				this.columnKontonummer = base.Columns["Kontonummer"];
				this.columnBLZ = base.Columns["BLZ"];
				this.columnBankname = base.Columns["Bankbezeichnung"];
				this.columnBankSwift = base.Columns["BIC/Swift"];
				this.columnIBAN = base.Columns["IBAN"];
				this.columnLieferAnsprechpartner = base.Columns["Liefer-Ansprechpartner"];
				this.columnLieferZusatz = base.Columns["Lieferzusatz"];
				this.columnLieferStraße = base.Columns["Liefer-Straße"];
				this.columnLieferHausnummer = base.Columns["Liefer-Hausnummer"];
				this.columnLieferPLZ = base.Columns["Liefer-PLZ"];
				this.columnLieferOrt = base.Columns["Lieferort"];
				this.columnLieferLand = base.Columns["Lieferland"];
				this.columnLieferTelefon = base.Columns["Lieferung Telefon"];
				this.columnLieferEmail = base.Columns["Liefer E-Mail"];
				this.columnLieferbedingung = base.Columns["Lieferbedingung"];
				this.columnZahlungsbedingung = base.Columns["Zahlungsbedingung-ID"];
				this.columnZBedNetto = base.Columns["Netto Tage"];
				this.columnZBedSSatz1 = base.Columns["Skontosatz 1"];
				this.columnZBedSSatz2 = base.Columns["Skontosatz 2"];
				this.columnZBedSTage1 = base.Columns["Skonto Tage 1"];
				this.columnZBedSTage2 = base.Columns["Skonto Tage 2"];
				this.columnNotizen = base.Columns["Notizen"];
				this.columnBetreuerVollname = base.Columns["BetreuerVollname"];
				this.columnBetreuerVorname = base.Columns["BetreuerVorname"];
				this.columnBetreuerNachname = base.Columns["BetreuerNachname"];
				this.columnBetreuerPersonalnummer = base.Columns["BetreuerPersonalnummer"];
				this.columnSteuernummer = base.Columns["Steuernummer"];
				this.columnTelefonMobilVorwahl = base.Columns["Tel. mobil Vorwahl"];
				this.columnTelefonMobil = base.Columns["Tel. mobil "];
				this.columnPreisliste = base.Columns["Preisliste"];
				this.columnRabattgruppe = base.Columns["Rabattgruppe"];
				this.columnGruppe = base.Columns["Gruppe"];
				this.columnAnsprechpartnerID = base.Columns["Standard-Anspr.-ID"];
			}
			
			private void InitClass() {
				this.columnKundennummer = new global::System.Data.DataColumn("Kundennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnKundennummer);
				this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnMatchcode);
				this.columnStraße = new global::System.Data.DataColumn("Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnStraße);
				this.columnHausnummer = new global::System.Data.DataColumn("Hausnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnHausnummer);
				this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnPostleitzahl);
				this.columnOrt = new global::System.Data.DataColumn("Ort", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnOrt);
				this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBundesland);
				this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLand);
				this.columnEmail = new global::System.Data.DataColumn("Email", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnEmail);
				this.columnWeb = new global::System.Data.DataColumn("Web", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnWeb);
				this.columnFirmenname = new global::System.Data.DataColumn("Firmenname", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFirmenname);
				this.columnFirmenbezeichnung1 = new global::System.Data.DataColumn("Firmenbezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFirmenbezeichnung1);
				this.columnFirmenbezeichnung2 = new global::System.Data.DataColumn("Firmenbezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFirmenbezeichnung2);
				this.columnAnsprechpartner = new global::System.Data.DataColumn("Ansprechpartner", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnAnsprechpartner);
				this.columnFaxvorwahl = new global::System.Data.DataColumn("Faxvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFaxvorwahl);
				this.columnFax = new global::System.Data.DataColumn("Fax", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFax);
				this.columnTelefonvorwahl = new global::System.Data.DataColumn("Telefonvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnTelefonvorwahl);
				this.columnTelefon = new global::System.Data.DataColumn("Telefon", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnTelefon);
				this.columnEigeneNummer = new global::System.Data.DataColumn("EigeneNummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnEigeneNummer);
				this.columnFakturahinweis = new global::System.Data.DataColumn("Fakturahinweis", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnFakturahinweis);
				this.columnKostenstelle = new global::System.Data.DataColumn("Kostenstelle", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnKostenstelle);
				this.columnUST = new global::System.Data.DataColumn("UST", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnUST);
				this.columnKontonummer = new global::System.Data.DataColumn("Kontonummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnKontonummer);
				this.columnBLZ = new global::System.Data.DataColumn("BLZ", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBLZ);
				this.columnBankname = new global::System.Data.DataColumn("Bankbezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBankname);
				this.columnBankSwift = new global::System.Data.DataColumn("BIC/Swift", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBankSwift);
				this.columnIBAN = new global::System.Data.DataColumn("IBAN", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnIBAN);
				this.columnLieferAnsprechpartner = new global::System.Data.DataColumn("Liefer-Ansprechpartner", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferAnsprechpartner);
				this.columnLieferZusatz = new global::System.Data.DataColumn("Lieferzusatz", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferZusatz);
				this.columnLieferStraße = new global::System.Data.DataColumn("Liefer-Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferStraße);
				this.columnLieferHausnummer = new global::System.Data.DataColumn("Liefer-Hausnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferHausnummer);
				this.columnLieferPLZ = new global::System.Data.DataColumn("Liefer-PLZ", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferPLZ);
				this.columnLieferOrt = new global::System.Data.DataColumn("Lieferort", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferOrt);
				this.columnLieferLand = new global::System.Data.DataColumn("Lieferland", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferLand);
				this.columnLieferTelefon = new global::System.Data.DataColumn("Lieferung Telefon", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferTelefon);
				this.columnLieferEmail = new global::System.Data.DataColumn("Liefer E-Mail", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferEmail);
				this.columnLieferbedingung = new global::System.Data.DataColumn("Lieferbedingung", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnLieferbedingung);
				this.columnZahlungsbedingung = new global::System.Data.DataColumn("Zahlungsbedingung-ID", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZahlungsbedingung);
				this.columnZBedNetto = new global::System.Data.DataColumn("Netto Tage", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZBedNetto);
				this.columnZBedSSatz1 = new global::System.Data.DataColumn("Skontosatz 1", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZBedSSatz1);
				this.columnZBedSSatz2 = new global::System.Data.DataColumn("Skontosatz 2", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZBedSSatz2);
				this.columnZBedSTage1 = new global::System.Data.DataColumn("Skonto Tage 1", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZBedSTage1);
				this.columnZBedSTage2 = new global::System.Data.DataColumn("Skonto Tage 2", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnZBedSTage2);
				this.columnNotizen = new global::System.Data.DataColumn("Notizen", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnNotizen);
				this.columnBetreuerVollname = new global::System.Data.DataColumn("BetreuerVollname", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBetreuerVollname);
				this.columnBetreuerVorname = new global::System.Data.DataColumn("BetreuerVorname", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBetreuerVorname);
				this.columnBetreuerNachname = new global::System.Data.DataColumn("BetreuerNachname", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBetreuerNachname);
				this.columnBetreuerPersonalnummer = new global::System.Data.DataColumn("BetreuerPersonalnummer", typeof(int), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnBetreuerPersonalnummer);
				this.columnSteuernummer = new global::System.Data.DataColumn("Steuernummer", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnSteuernummer);
				this.columnTelefonMobilVorwahl = new global::System.Data.DataColumn("Tel. mobil Vorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnTelefonMobilVorwahl);
				this.columnTelefonMobil = new global::System.Data.DataColumn("Tel. mobil ", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnTelefonMobil);
				this.columnPreisliste = new global::System.Data.DataColumn("Preisliste", typeof(int), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnPreisliste);
				this.columnRabattgruppe = new global::System.Data.DataColumn("Rabattgruppe", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnRabattgruppe);
				this.columnGruppe = new global::System.Data.DataColumn("Gruppe", typeof(string), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnGruppe);
				this.columnAnsprechpartnerID = new global::System.Data.DataColumn("Standard-Anspr.-ID", typeof(int), null, global::System.Data.MappingType.Attribute);
				base.Columns.Add(this.columnAnsprechpartnerID);
			}
			
			public KundenRow NewKundenRow() {
				return ((KundenRow)(this.NewRow()));
			}
			
			protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
				return new KundenRow(builder);
			}
			
			protected override global::System.Type GetRowType() {
				return typeof(KundenRow);
			}
			
			protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
				base.OnRowChanged(e);
				if ((this.KundenRowChanged != null)) {
					this.KundenRowChanged(this, new KundenRowChangeEvent(((KundenRow)(e.Row)), e.Action));
				}
			}
			
			protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
				base.OnRowChanging(e);
				if ((this.KundenRowChanging != null)) {
					this.KundenRowChanging(this, new KundenRowChangeEvent(((KundenRow)(e.Row)), e.Action));
				}
			}
			
			protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
				base.OnRowDeleted(e);
				if ((this.KundenRowDeleted != null)) {
					this.KundenRowDeleted(this, new KundenRowChangeEvent(((KundenRow)(e.Row)), e.Action));
				}
			}
			
			protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
				base.OnRowDeleting(e);
				if ((this.KundenRowDeleting != null)) {
					this.KundenRowDeleting(this, new KundenRowChangeEvent(((KundenRow)(e.Row)), e.Action));
				}
			}
			
			public void RemoveKundenRow(KundenRow row) {
				this.Rows.Remove(row);
			}
			
			public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
				global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
				global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
				WaWiDataSet ds = new WaWiDataSet();
				if (!xs.Contains(ds.Namespace)) xs.Add(ds.GetSchemaSerializable());
				global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
				any1.Namespace = "http://www.w3.org/2001/XMLSchema";
				any1.MinOccurs = new decimal(0);
				any1.MaxOccurs = decimal.MaxValue;
				any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
				sequence.Items.Add(any1);
				global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
				any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
				any2.MinOccurs = new decimal(1);
				any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
				sequence.Items.Add(any2);
				global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
				attribute1.Name = "namespace";
				attribute1.FixedValue = ds.Namespace;
				type.Attributes.Add(attribute1);
				global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
				attribute2.Name = "tableTypeName";
				attribute2.FixedValue = "KundenDataTable";
				type.Attributes.Add(attribute2);
				type.Particle = sequence;
				return type;
			}
		}
        #endregion

        #region ArtikeltextDataSet

        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class ArtikeltextDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnArtikelnummer1;
            
            private global::System.Data.DataColumn columnSprache;
            
            private global::System.Data.DataColumn columnKurztext1;
            
            private global::System.Data.DataColumn columnKurztext2;
            
            private global::System.Data.DataColumn columnLangtext;
            
            private ArtikeltextRowChangeEventHandler ArtikeltextRowChanging;
            
            private ArtikeltextRowChangeEventHandler ArtikeltextRowChanged;
            
            private ArtikeltextRowChangeEventHandler ArtikeltextRowDeleting;
            
            private ArtikeltextRowChangeEventHandler ArtikeltextRowDeleted;
            
            public ArtikeltextDataTable() {
                this.TableName = "Artikeltext";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal ArtikeltextDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
    		}

            protected ArtikeltextDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public global::System.Data.DataColumn Artikelnummer1Column {
                get {
                    return this.columnArtikelnummer1;
                }
            }
            
            public global::System.Data.DataColumn SpracheColumn {
                get {
                    return this.columnSprache;
                }
            }
            
            public global::System.Data.DataColumn Kurztext1Column {
                get {
                    return this.columnKurztext1;
                }
            }
            
            public global::System.Data.DataColumn Kurztext2Column {
                get {
                    return this.columnKurztext2;
                }
            }
            
            public global::System.Data.DataColumn LangtextColumn {
                get {
                    return this.columnLangtext;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public ArtikeltextRow this[int index] {
                get {
                    return ((ArtikeltextRow)(this.Rows[index]));
                }
            }
        }
        #endregion
    }
}

#pragma warning restore 1591
