-- The ledger (011_FiBuModul): set-up, fiscal years and posting periods, general-ledger and
-- personal accounts with their turnover per period, tax keys, payment terms, cost centres and
-- units, dunning levels, credit ratings and the report structures (BWA, balance sheet, P&L, VAT).

CREATE TABLE IF NOT EXISTS fibuparameter (
  FiBuParameterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  eDatevSchnittstelle INT NULL DEFAULT 0,
  eAufteilung INT NULL DEFAULT 0,
  eMaske INT NULL DEFAULT 0,
  eUSTVoranmeldung INT NULL DEFAULT 0,
  bKSTRechnung TINYINT(1) NULL DEFAULT 0,
  bKTRRechnung TINYINT(1) NULL DEFAULT 0,
  Nachkomma INT NULL DEFAULT 2,
  StSchlVerkaufID INT NULL,
  StSchlEinkaufID INT NULL,
  GeschaeftsJahrID INT NULL,
  eSKR INT NULL DEFAULT 3,
  KontoErloese INT NULL, KontoForderungen INT NULL, KontoHauptkasse INT NULL, KontoKasse INT NULL,
  KontoKosten INT NULL, KontoKuSkonti INT NULL, KontoLiSkonti INT NULL, KontoMwSt INT NULL,
  KontoPosten INT NULL, KontoVerbindlichkeiten INT NULL, KontoVorsteuer INT NULL,
  KontoSaldenvortragKu INT NULL, KontoSaldenvortragLi INT NULL, KontoSaldenvortragSK INT NULL,
  KontoAufwendungenKursdiff INT NULL, KontoErtraegeKursdiff INT NULL,
  eKontonummern INT NULL DEFAULT 4,
  MahnRhythmus INT NULL DEFAULT 0,
  Zahlungsfrist INT NULL DEFAULT 0,
  MaxMahnStufe INT NULL DEFAULT 3,
  fpMinBetrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  ZinsenMahnStufe INT NULL DEFAULT 0,
  bSollBesteuerung TINYINT(1) NULL DEFAULT 1,
  bBelegeEinzeln TINYINT(1) NULL DEFAULT 0,
  bNullBelegeVerbuchen TINYINT(1) NULL DEFAULT 0,
  bEingerichtet TINYINT(1) NULL DEFAULT 0,
  eKennzeichen INT NULL DEFAULT 0,
  kreditlimitJahre SMALLINT NULL DEFAULT 0,
  dateStartFibu DATETIME NULL,
  VersionHash BIGINT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS geschaeftsjahr (
  JahrID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dateBeginn DATETIME NULL,
  dateEnde DATETIME NULL,
  dateAbschluss DATETIME NULL,
  AbschlussBearbeiterID INT NULL,
  LtzBuchungID INT NULL,
  bRumpfJahr TINYINT(1) NULL DEFAULT 0,
  eJahrTyp INT NULL DEFAULT 0,
  eJahresabschluss INT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS buchungsperiode (
  PeriodeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JahrID INT NULL,
  Monat INT NULL DEFAULT 0,
  Jahr INT NULL DEFAULT 0,
  Quartal INT NULL DEFAULT 0,
  Nummer INT NULL DEFAULT 0,
  aBezeichnung VARCHAR(64) NULL,
  bGesperrt TINYINT(1) NULL DEFAULT 0,
  eStatus INT NULL DEFAULT 0,
  eJahresabschluss INT NULL DEFAULT 0,
  dateAbschluss DATETIME NULL,
  EndeBearbeiterID INT NULL,
  LtzBuchungID INT NULL
);

CREATE TABLE IF NOT EXISTS sachkonto (
  SachKontoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NULL DEFAULT 0,
  SKRNummer INT NULL DEFAULT 3,
  aBezeichnung VARCHAR(255) NULL,
  eFunktion INT NULL DEFAULT 0,
  bKassekonto TINYINT(1) NULL DEFAULT 0,
  bDatevAutomatikkonto TINYINT(1) NULL DEFAULT 0,
  bOPKonto TINYINT(1) NULL DEFAULT 0,
  bSaldouebernahme TINYINT(1) NULL DEFAULT 0,
  bKST TINYINT(1) NULL DEFAULT 0,
  bSperre TINYINT(1) NULL DEFAULT 0,
  bUStVA TINYINT(1) NULL DEFAULT 0,
  UStZeile INT NULL, UStSpalte INT NULL, UStEID INT NULL, UStEZeile INT NULL, UStESpalte INT NULL,
  AnlageUN INT NULL, AnlageUR INT NULL,
  GuV INT NULL, StSchl INT NULL, Bilanz1 INT NULL, Bilanz2 INT NULL, BWA INT NULL,
  KategorieID INT NULL,
  KontoKlasse INT NULL DEFAULT 0,
  fpUmsatzSollVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpEroeffnungsWert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanAktJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSaldo2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSoll2VorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHaben2VorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortrag2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortragVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanMonat DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0,
  UNIQUE KEY Index_Nummer (Nummer, SKRNummer)
);

CREATE TABLE IF NOT EXISTS monatsabschluss (
  MonatsabschlussID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SachKontoID INT NOT NULL,
  PeriodeID INT NOT NULL,
  fpUmsatzSollFakt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenFakt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  dateLtzBuchung DATETIME NULL
);

-- The month close (SachKonto.SummenSaldenLaden) writes sub-select sums, NULL for a month without
-- bookings; the turnover the bookings then add to such a row (SachKonto.UmsatzBuchen) needs a
-- number: an empty sum is stored as 0.
CREATE TRIGGER IF NOT EXISTS monatsabschluss_summen BEFORE UPDATE ON monatsabschluss FOR EACH ROW
  SET NEW.fpUmsatzSollFakt = IFNULL(NEW.fpUmsatzSollFakt, 0), NEW.fpUmsatzHabenFakt = IFNULL(NEW.fpUmsatzHabenFakt, 0),
    NEW.fpUmsatzSollJahr = IFNULL(NEW.fpUmsatzSollJahr, 0), NEW.fpUmsatzHabenJahr = IFNULL(NEW.fpUmsatzHabenJahr, 0);

CREATE TABLE IF NOT EXISTS personenkonto (
  PersonenKontoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpUmsatzSollVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpEroeffnungsWert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanAktJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSaldo2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSoll2VorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHaben2VorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortrag2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVortragVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0
);

-- The customers and suppliers (kunden, 007) name their personal account and terms.
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS KontoID INT NULL;
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS aFirm1 VARCHAR(64) NOT NULL DEFAULT '';
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS aFirm2 VARCHAR(64) NOT NULL DEFAULT '';
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS WaehrungID INT NULL;
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS ZBedID INT NULL;
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS BoniID INT NULL;

CREATE TABLE IF NOT EXISTS steuerschluessel (
  SteuerschluesselID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NULL DEFAULT 0,
  NummerOriginal VARCHAR(16) NULL,
  eSchluesselart INT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NULL,
  fpSteuersatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  Kostenkonto INT NULL, Erloeskonto INT NULL, MwStKonto INT NULL, VStKonto INT NULL,
  SkontoKonto INT NULL, MwStNFKonto INT NULL,
  KostenstelleID INT NULL, KostentraegerID INT NULL,
  Datev INT NULL,
  UNIQUE KEY Index_Nummer (Nummer)
);

CREATE TABLE IF NOT EXISTS zahlungsbedingungen (
  ZBedID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aMatchcode VARCHAR(32) NULL,
  aBezeichnung VARCHAR(255) NULL,
  aBeschreibung VARCHAR(255) NULL,
  SkontoTage INT NULL DEFAULT 0,
  NettoTage INT NULL DEFAULT 0,
  fpSkonto DECIMAL(18,4) NOT NULL DEFAULT 0,
  SkontoTage2 INT NULL DEFAULT 0,
  fpSkonto2 DECIMAL(18,4) NOT NULL DEFAULT 0,
  TextID INT NULL,
  bHidden INT NULL DEFAULT 0,
  UNIQUE KEY Index_Matchcode (aMatchcode)
);

CREATE TABLE IF NOT EXISTS kostenbereich (
  KostenbereichID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NULL,
  fpGKF DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS kostenstelle (
  KostenstelleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NULL DEFAULT 0,
  eTyp INT NULL DEFAULT 0,
  aName VARCHAR(255) NULL,
  aBeschreibung VARCHAR(255) NULL,
  bAktiv TINYINT(1) NULL DEFAULT 1,
  KostenbereichID INT NULL,
  fpLohnkostenZuschlagsSatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpEroeffnungsWert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanAktJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSaldo2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0,
  UNIQUE KEY Index_Nummer (Nummer, eTyp)
);

CREATE TABLE IF NOT EXISTS kstkontozuordnung (
  KostenstelleKontoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KostenstelleID INT NOT NULL,
  SachkontoID INT NOT NULL,
  fpUmsatzSollVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenAktPeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenFolgePeriode DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenLMVorJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpEroeffnungsWert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanAktJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPlanVorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSaldo2Vorjahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzHabenGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUmsatzSollGesamt DECIMAL(18,4) NOT NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0,
  UNIQUE KEY Index_Zuordnung (KostenstelleID, SachkontoID)
);

CREATE TABLE IF NOT EXISTS mahnstufe (
  MahnStufeID INT NOT NULL PRIMARY KEY,
  Nummer INT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NULL,
  MahnTextID INT NULL,
  Kulanztage INT NULL DEFAULT 0,
  fpZinssatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpGebuehr DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS mahnweseneinrichtung (
  EinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ArchivierenAb INT NULL DEFAULT 10,
  bAutomatischArchivieren TINYINT(1) NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bonitaet (
  BoniID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dateAnfragedatum DATETIME NULL,
  aBoniIndex VARCHAR(32) NULL,
  ZErfID INT NULL,
  liefererfahrungID INT NULL,
  fpKapital DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBoniInfo VARCHAR(255) NULL,
  aUmsatzJahr VARCHAR(32) NULL,
  MitarbID INT NULL,
  aHandelsRegNr VARCHAR(64) NULL,
  fpKreditAuskunft DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpKreditlimit DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bwaaufbau (
  BWApositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NULL,
  GruppeID1 INT NULL DEFAULT 0, GruppeID2 INT NULL DEFAULT 0, GruppeID3 INT NULL DEFAULT 0,
  GruppeID4 INT NULL DEFAULT 0, GruppeID5 INT NULL DEFAULT 0,
  Nummer INT NULL DEFAULT 0,
  fpWert1 DECIMAL(18,4) NULL,
  fpWert2 DECIMAL(18,4) NULL
);

CREATE TABLE IF NOT EXISTS bilanzaufbau (
  BilanzpositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NULL,
  GruppeID1 INT NULL DEFAULT 0, GruppeID2 INT NULL DEFAULT 0, GruppeID3 INT NULL DEFAULT 0,
  Nummer INT NULL DEFAULT 0,
  eSeite INT NULL DEFAULT 0,
  fpWert1 DECIMAL(18,4) NULL,
  fpWert2 DECIMAL(18,4) NULL
);

-- The accounts of a balance-sheet evaluation with their figures.
CREATE TABLE IF NOT EXISTS kontenauswertung (
  KontenauswertungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NULL,
  PositionID INT NULL,
  aBezeichnung VARCHAR(255) NULL,
  fpWert1 DECIMAL(18,4) NULL,
  fpWert2 DECIMAL(18,4) NULL
);

-- The P&L lines; GuVPosition groups the lines of one position (each with its detail text),
-- as the P&L search (GuVSuchPanel) lists them.
CREATE TABLE IF NOT EXISTS guvpositionen (
  GuVPositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuVPosition INT NULL,
  aGuVZeile VARCHAR(32) NULL,
  aBezeichnung VARCHAR(255) NULL,
  aDetailliert VARCHAR(255) NULL,
  GruppeID1 INT NULL DEFAULT 0, GruppeID2 INT NULL DEFAULT 0, GruppeID3 INT NULL DEFAULT 0,
  GruppeID4 INT NULL DEFAULT 0, GruppeID5 INT NULL DEFAULT 0,
  fpWert1 DECIMAL(18,4) NULL,
  fpWert2 DECIMAL(18,4) NULL
);
-- The P&L lines an account is assigned to (sachkonto.GuV, through GuVPicker and GuVSuchPanel; the
-- P&L refuses booked accounts without one, SachKonto.AuswertungKonsistenzprüfung): GuVRechnung
-- sums the accounts of line 1 to 27 into Z1 to Z19, the items of the P&L by nature of expense
-- (§ 275 (2) HGB), whose names they carry; 22 and 25 (Z14, Z17) are subtotals, no lines.
INSERT IGNORE INTO guvpositionen (GuVPositionID, GuVPosition, aGuVZeile, aBezeichnung, aDetailliert) VALUES
  (1, 1, '1', 'Umsatzerlöse', 'Umsatzerlöse'),
  (2, 2, '2', 'Bestandsveränderungen', 'Erhöhung oder Verminderung des Bestands an fertigen und unfertigen Erzeugnissen'),
  (3, 3, '3', 'andere aktivierte Eigenleistungen', 'andere aktivierte Eigenleistungen'),
  (4, 4, '4', 'sonstige betriebliche Erträge', 'sonstige betriebliche Erträge'),
  (5, 5, '5a', 'Materialaufwand', 'Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren'),
  (6, 5, '5b', 'Materialaufwand', 'Aufwendungen für bezogene Leistungen'),
  (7, 6, '6a', 'Personalaufwand', 'Löhne und Gehälter'),
  (8, 6, '6b', 'Personalaufwand', 'soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung'),
  (9, 6, '6b davon', 'Personalaufwand', 'davon für Altersversorgung'),
  (10, 7, '7a', 'Abschreibungen', 'auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlagen'),
  (11, 7, '7b', 'Abschreibungen', 'auf Vermögensgegenstände des Umlaufvermögens, soweit diese die üblichen Abschreibungen überschreiten'),
  (12, 8, '8', 'sonstige betriebliche Aufwendungen', 'sonstige betriebliche Aufwendungen'),
  (13, 9, '9', 'Erträge aus Beteiligungen', 'Erträge aus Beteiligungen'),
  (14, 9, '9 davon', 'Erträge aus Beteiligungen', 'davon aus verbundenen Unternehmen'),
  (15, 10, '10', 'Erträge aus anderen Wertpapieren', 'Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens'),
  (16, 10, '10 davon', 'Erträge aus anderen Wertpapieren', 'davon aus verbundenen Unternehmen'),
  (17, 11, '11', 'sonstige Zinsen und ähnliche Erträge', 'sonstige Zinsen und ähnliche Erträge'),
  (18, 11, '11 davon', 'sonstige Zinsen und ähnliche Erträge', 'davon aus verbundenen Unternehmen'),
  (19, 12, '12', 'Abschreibungen auf Finanzanlagen', 'Abschreibungen auf Finanzanlagen und auf Wertpapiere des Umlaufvermögens'),
  (20, 13, '13', 'Zinsen und ähnliche Aufwendungen', 'Zinsen und ähnliche Aufwendungen'),
  (21, 13, '13 davon', 'Zinsen und ähnliche Aufwendungen', 'davon an verbundene Unternehmen'),
  (23, 15, '15', 'außerordentliche Erträge', 'außerordentliche Erträge'),
  (24, 16, '16', 'außerordentliche Aufwendungen', 'außerordentliche Aufwendungen'),
  (26, 18, '18', 'Steuern vom Einkommen und vom Ertrag', 'Steuern vom Einkommen und vom Ertrag'),
  (27, 19, '19', 'sonstige Steuern', 'sonstige Steuern');

-- The lines of the VAT returns (eTyp 0 advance return, above 0 annual return) and their ELSTER
-- fields per year.
CREATE TABLE IF NOT EXISTS ustpositionen (
  UStID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NULL,
  aDetailliert VARCHAR(255) NULL,
  UStPosition INT NULL,
  UStZeile INT NULL,
  UStSpalte INT NULL,
  Kennzahl INT NULL,
  eTyp INT NULL DEFAULT 0,
  Jahr INT NULL DEFAULT 0,
  Options INT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS elsternummern (
  ElsternummernID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Zuordnungsnummer INT NULL,
  Jahr INT NULL,
  Zeile INT NULL,
  Feld INT NULL,
  Vordruck VARCHAR(32) NULL,
  Beschreibungstext VARCHAR(255) NULL,
  Format VARCHAR(16) NULL
);
CREATE TABLE IF NOT EXISTS ustvakontozuordnung (
  UStVAKontoZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UStID INT NULL,
  SkID INT NULL
);

-- The null key (ID 0): accounts without a tax key point at it. (An explicit 0 would draw the next
-- automatic key, so the row is renumbered to 0 after the insert.)
INSERT INTO steuerschluessel (Nummer, eSchluesselart, aBezeichnung, fpSteuersatz)
  SELECT 0, 0, 'Nullschlüssel', 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM steuerschluessel WHERE Nummer = 0);
UPDATE steuerschluessel SET SteuerschluesselID = 0 WHERE Nummer = 0;

-- The empty account 0 (ID 0) of the chart SKR03 the first set-up takes: a split posting books its
-- parts against it (Standardbuchung.AufteilenVerbuchen). Renumbered to 0 as the null key is.
INSERT INTO sachkonto (Nummer, SKRNummer, aBezeichnung, StSchl)
  SELECT 0, 3, '', 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM sachkonto WHERE Nummer = 0 AND SKRNummer = 3);
UPDATE sachkonto SET SachKontoID = 0 WHERE Nummer = 0 AND SKRNummer = 3;

-- The lists a credit rating's experience and staff figures are chosen from.
CREATE TABLE IF NOT EXISTS zahlungserfahrung (
  ZahlungserfahrungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBez VARCHAR(64) NULL
);
CREATE TABLE IF NOT EXISTS liefererfahrung (
  LiefererfahrungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBez VARCHAR(64) NULL
);
CREATE TABLE IF NOT EXISTS mitarbeiterzahl (
  MitarbeiterzahlID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aAnzahl VARCHAR(64) NULL
);
-- the year's turnover of each account, kept by the provisional year-end close; emptied by the ledger reset
CREATE TABLE IF NOT EXISTS jahresabschluss (
  JahresabschlussID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JahrID INT NULL,
  SachKontoID INT NULL,
  fpUmsatzSollFakt DECIMAL(18,4) NULL DEFAULT 0,
  fpUmsatzHabenFakt DECIMAL(18,4) NULL DEFAULT 0
);
-- the ledger reset leaves protected documents posted and paid, and clears the others' paid amount
ALTER TABLE EinkaufBeleg ADD COLUMN IF NOT EXISTS bGeschuetzt TINYINT(1) NULL DEFAULT 0;
ALTER TABLE EinkaufBeleg ADD COLUMN IF NOT EXISTS fpBezahlt DECIMAL(18,4) NULL DEFAULT 0;

-- A tax key or payment terms still in use can't be deleted: Steuerschlüssel.Delete reports the
-- refused delete as "already in use", Zahlungsbedingung.Delete hides the terms instead. Accounts
-- without a tax key point at the null key (ID 0, above) or hold NULL.
ALTER TABLE sachkonto ADD CONSTRAINT fk_sachkonto_steuerschluessel FOREIGN KEY IF NOT EXISTS (StSchl) REFERENCES steuerschluessel (SteuerschluesselID);
ALTER TABLE fibuparameter ADD CONSTRAINT fk_fibuparameter_stschleinkauf FOREIGN KEY IF NOT EXISTS (StSchlEinkaufID) REFERENCES steuerschluessel (SteuerschluesselID);
ALTER TABLE fibuparameter ADD CONSTRAINT fk_fibuparameter_stschlverkauf FOREIGN KEY IF NOT EXISTS (StSchlVerkaufID) REFERENCES steuerschluessel (SteuerschluesselID);
ALTER TABLE kunden ADD CONSTRAINT fk_kunden_zbed FOREIGN KEY IF NOT EXISTS (ZBedID) REFERENCES zahlungsbedingungen (ZBedID);
