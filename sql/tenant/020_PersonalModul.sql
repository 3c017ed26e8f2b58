-- Personnel: holidays, sick notes and absences.
CREATE TABLE IF NOT EXISTS urlaub (
  UrlaubID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  UArtID INT,
  dateVon DATETIME,
  dateBis DATETIME,
  bHalbVon TINYINT(1) NOT NULL DEFAULT 0,
  bHalbBis TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  Urlaubsjahr INT,
  VertretungID INT,
  AnschriftID INT,
  aTelefon VARCHAR(50),
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS krankmeldungen (
  KrankmeldID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  KrankmeldungsartID INT,
  dateKrankVon DATETIME,
  dateKrankBis DATETIME,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  jahr INT,
  AnschriftArztID INT,
  aArztName VARCHAR(100),
  aArztTel VARCHAR(50),
  aArztVorw VARCHAR(20),
  aArztFax VARCHAR(50),
  aArztVorwFax VARCHAR(20),
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS fehlzeit (
  FehlzeitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  FArtID INT,
  dateVon DATETIME,
  dateBis DATETIME,
  timeVon DATETIME,
  timeBis DATETIME,
  FAbezahlt TINYINT(1) NOT NULL DEFAULT 0,
  FAentschuldigt TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  Buchungsjahr INT,
  AnschriftID INT,
  aName VARCHAR(100),
  aTelefon VARCHAR(50),
  aBemerkungen TEXT
);

-- Employees and applicants; PersID 1 is the template new records copy.
CREATE TABLE IF NOT EXISTS personal (
  PersID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NOT NULL DEFAULT 0,
  Matchcode VARCHAR(100),
  aName VARCHAR(100),
  aVName VARCHAR(100),
  anschriftID INT,
  AnredeID INT,
  TitelID INT,
  AbtID INT,
  FunkID INT,
  PersGrupID INT,
  FamID INT,
  KrankenkasseID INT,
  LohnGruppeID INT,
  GehaltsGruppeID INT,
  SteuerklasseID INT,
  AusGrundId INT,
  BankVerbindungenID INT,
  BereichID INT,
  KostenstelleID INT,
  KostentraegerID INT,
  SchichtModellID INT,
  SchichtModellSetID INT,
  BetriebskalenderID INT,
  UJahresabschlussID INT NOT NULL DEFAULT 0,
  PMonatsabschlussID INT NOT NULL DEFAULT 0,
  dateEintritt DATETIME,
  dateAustritt DATETIME,
  dateGeburtstag DATETIME,
  dateAenderung DATETIME,
  aGeburtsort VARCHAR(100),
  rentenvers_nr VARCHAR(50),
  sozialvers_nr VARCHAR(50),
  aGefahrtarifstelle VARCHAR(50),
  aVorw VARCHAR(20), aTel VARCHAR(50),
  aFaxVorw VARCHAR(20), aFax VARCHAR(50),
  aHandyVorw VARCHAR(20), aHandy VARCHAR(50),
  aPagerVorw VARCHAR(20), aPager VARCHAR(50),
  aEmail VARCHAR(100), aWeb VARCHAR(100),
  aPrivTelVorw VARCHAR(20), aPrivTel VARCHAR(50),
  aPrivFaxVorw VARCHAR(20), aPrivFax VARCHAR(50),
  aPrivHandyVorw VARCHAR(20), aPrivHandy VARCHAR(50),
  aPrivPagerVorw VARCHAR(20), aPrivPager VARCHAR(50),
  aPrivEmail VARCHAR(100),
  aText TEXT,
  bMitarbeiternochaktiv TINYINT(1) NOT NULL DEFAULT 1,
  bBewerber TINYINT(1) NOT NULL DEFAULT 0,
  bPPS TINYINT(1) NOT NULL DEFAULT 0,
  bKinderVorhanden TINYINT(1) NOT NULL DEFAULT 0,
  fpAnzUtage DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpRestVJ DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpZusatzurl DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVerfallenerUrl DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUeberstunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpKinderfreibetrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  Stundenlohn DECIMAL(18,4) NOT NULL DEFAULT 0,
  Verrechnung DECIMAL(18,4) NOT NULL DEFAULT 0,
  Vwl_monat DECIMAL(18,4) NOT NULL DEFAULT 0,
  Vwl_monat2 DECIMAL(18,4) NOT NULL DEFAULT 0,
  faktor_vk_kalk DECIMAL(18,4) NOT NULL DEFAULT 0,
  Lohnkosten_min DECIMAL(18,4) NOT NULL DEFAULT 0,
  krankAkt INT NOT NULL DEFAULT 0,
  krankVJ INT NOT NULL DEFAULT 0,
  krankVortrag INT NOT NULL DEFAULT 0
);

-- Temporary (external) workers; LeihArbID 1 is the template.
CREATE TABLE IF NOT EXISTS leiharbeiter (
  LeihArbID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NOT NULL DEFAULT 0,
  Matchcode VARCHAR(100),
  aName VARCHAR(100),
  aVName VARCHAR(100),
  AnschriftID INT, AnredeID INT, TitelID INT, AbtID INT, FunkID INT, PersGrupID INT, AusGrundId INT,
  BereichID INT, KostenstelleID INT, KostentraegerID INT, LieferantID INT, KSatzEinheitID INT,
  SchichtModellID INT, SchichtModellSetID INT, BetriebskalenderID INT,
  UJahresabschlussID INT NOT NULL DEFAULT 0,
  PMonatsabschlussID INT NOT NULL DEFAULT 0,
  dateEintritt DATETIME, dateAustritt DATETIME, dateAenderung DATETIME,
  sozialvers_nr VARCHAR(50),
  aLieferantNummer VARCHAR(50),
  aAustrittsgrund VARCHAR(100), aPersGrup VARCHAR(100), aTitel VARCHAR(100), aAbtname VARCHAR(100),
  aFunktion VARCHAR(100), aAnrede VARCHAR(100),
  aVorw VARCHAR(20), aTel VARCHAR(50),
  aFaxVorw VARCHAR(20), aFax VARCHAR(50),
  aHandyVorw VARCHAR(20), aHandy VARCHAR(50),
  aPagerVorw VARCHAR(20), aPager VARCHAR(50),
  aEmail VARCHAR(100), aWeb VARCHAR(100),
  aPrivTelVorw VARCHAR(20), aPrivTel VARCHAR(50),
  aPrivFaxVorw VARCHAR(20), aPrivFax VARCHAR(50),
  aPrivHandyVorw VARCHAR(20), aPrivHandy VARCHAR(50),
  aPrivPagerVorw VARCHAR(20), aPrivPager VARCHAR(50),
  aPrivEmail VARCHAR(100),
  aText TEXT,
  bNochaktiv TINYINT(1) NOT NULL DEFAULT 1,
  bPPS TINYINT(1) NOT NULL DEFAULT 0,
  fpKostensatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUeberstunden DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS pers_bild (
  PersID INT,
  LeihArbID INT,
  blobPassbild LONGBLOB
);

CREATE TABLE IF NOT EXISTS PersonalKategorienZuordnung (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KategorienID INT,
  PersID INT,
  LeihArbID INT
);

CREATE TABLE IF NOT EXISTS alternativeLohnkosten (
  ALohnkostenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  ArbeitskraftID INT,
  aBezeichnung VARCHAR(100),
  eTyp INT NOT NULL DEFAULT 0,
  fpLohnkosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVKFaktor DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVKPreis DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS krankenkasse (KrankenkasseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aKrankenkasse VARCHAR(100));
CREATE TABLE IF NOT EXISTS lohngruppe (LohnGruppeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aLohngruppe VARCHAR(100));
CREATE TABLE IF NOT EXISTS gehaltsgruppe (GehaltsGruppeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aGehaltsgruppe VARCHAR(100));
CREATE TABLE IF NOT EXISTS steuerklasse (SteuerklasseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aSteuerklasse VARCHAR(100));
CREATE TABLE IF NOT EXISTS austrittsgrund (AusGrundID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aAustrittsgrund VARCHAR(100));
CREATE TABLE IF NOT EXISTS Abteilung (AbtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aAbtName VARCHAR(100));
CREATE TABLE IF NOT EXISTS Funktion (FunkID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aFunktion VARCHAR(100));
CREATE TABLE IF NOT EXISTS Personengruppe (PersGrupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aPersGrup VARCHAR(100));
CREATE TABLE IF NOT EXISTS Familienstand (FamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aFamilienstand VARCHAR(100));
CREATE TABLE IF NOT EXISTS Titel (TitelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aTitel VARCHAR(100));

CREATE TABLE IF NOT EXISTS angehoerige (
  AngehoerID INT NOT NULL PRIMARY KEY,
  PersID INT,
  AnschriftID INT,
  aNachname VARCHAR(100),
  aVorname VARCHAR(100),
  aStatus VARCHAR(100),
  aTelefon VARCHAR(50),
  aEmail VARCHAR(100),
  aAnmerkungen TEXT,
  dateGebDat DATETIME
);

CREATE TABLE IF NOT EXISTS anwesenheit (
  AnwesenheitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  dateDatum DATETIME,
  timeVon DATETIME,
  timeBis DATETIME,
  bAusserHaus TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  bFeiertag TINYINT(1) NOT NULL DEFAULT 0,
  Pause INT NOT NULL DEFAULT 0,
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS urlaubsarten (UArtID INT NOT NULL PRIMARY KEY, aArt VARCHAR(100), aBeschreibung TEXT,
  bAbgezogen TINYINT(1) NOT NULL DEFAULT 1, bBezahlt TINYINT(1) NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS krankmeldungsart (KrankmeldungsartID INT NOT NULL PRIMARY KEY, aArt VARCHAR(100));
CREATE TABLE IF NOT EXISTS fehlzeitarten (FArtID INT NOT NULL PRIMARY KEY, aName VARCHAR(100), aBemerkungen TEXT,
  bBezahlt TINYINT(1) NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS PersonalEinrichtung (
  EinrichtungID INT NOT NULL PRIMARY KEY,
  bautoloeschen INT NOT NULL DEFAULT 0,
  alterdaten INT NOT NULL DEFAULT 0,
  bRest TINYINT(1) NOT NULL DEFAULT 0,
  bVerfallRest TINYINT(1) NOT NULL DEFAULT 0,
  dateVerfall DATETIME
);

CREATE TABLE IF NOT EXISTS UJahresabschluss (
  UJahresabschlussID INT NOT NULL PRIMARY KEY,
  Jahr INT,
  bVerfallen TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS PMonatsabschluss (
  PMonatsabschlussID INT NOT NULL PRIMARY KEY,
  Jahr INT,
  Monat INT
);

CREATE TABLE IF NOT EXISTS pvortragsdaten (
  PVortragsdatenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  fpstundenvortrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpurlaubsvortrag DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS arbeitszeitkonto (
  ArbeitszeitkontoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  Jahr INT,
  Monat INT,
  bJahresabschluss TINYINT(1) NOT NULL DEFAULT 0,
  fpsollstundenmonat DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpiststundenmonat DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpfehlstundenmonat DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpstundendifferenz DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpueberstundenvortrag DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS qualifikation (
  QualifikationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT, LeihArbID INT,
  aQualifikationsart VARCHAR(100),
  aQualifikationstyp VARCHAR(100),
  aBezeichnung VARCHAR(100),
  aAbschluss VARCHAR(100),
  aBewertung VARCHAR(100),
  aDauer VARCHAR(100),
  aBemerkung TEXT,
  dateVon DATETIME, dateBis DATETIME
);

-- Organisation areas (nested set in lft/rgt) and workplaces.
CREATE TABLE IF NOT EXISTS Bereiche (
  BereicheID INT NOT NULL PRIMARY KEY,
  aBez VARCHAR(100),
  aBemerkung TEXT,
  lft INT NOT NULL DEFAULT 0,
  rgt INT NOT NULL DEFAULT 0,
  level INT NOT NULL DEFAULT 0,
  root INT NOT NULL DEFAULT 0,
  typID INT,
  leiterID INT
);

CREATE TABLE IF NOT EXISTS BereicheTyp (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aBezeichnung VARCHAR(100));

CREATE TABLE IF NOT EXISTS Arbeitsplaetze (
  ArbeitsplatzID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer VARCHAR(50),
  aBezeichnung VARCHAR(100),
  aMatchCode VARCHAR(100),
  aRaum VARCHAR(100),
  aBemerkung TEXT,
  BereicheID INT,
  bMehrfachBelegbar TINYINT(1) NOT NULL DEFAULT 0,
  eStatus INT NOT NULL DEFAULT 0
);

-- Equipment lent to staff.
CREATE TABLE IF NOT EXISTS Ausstattung (
  AusstattungID INT NOT NULL PRIMARY KEY,
  aBezeichnung VARCHAR(100),
  aBeschreibung TEXT,
  aInventarnummer VARCHAR(50),
  aSeriennummer VARCHAR(50),
  dateKauf DATETIME,
  fpGesamtmenge DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Ausleihe (
  AusleiheID INT NOT NULL PRIMARY KEY,
  AusstattungsID INT,
  PersID INT,
  LeihArbID INT,
  dateAusleihe DATETIME,
  dateRueckgabe DATETIME,
  dateRueckgabefrist DATETIME,
  fpAusgebucht DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpRestmenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBemerkungen TEXT
);
