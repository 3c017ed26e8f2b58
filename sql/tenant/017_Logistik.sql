-- The tables of logistics (017_Logistik): the fleet and its
-- cost events and reminders, the vehicle log book with its routes and trip templates, Intrastat
-- commodity numbers and reports, delivery terms (their multilingual text: 032), carriers and
-- their transport types, the logistics settings. The log book's and the vehicle's flags are short
-- numbers (SMALLINT): the code reads them with GetInt16 and compares their text with "0".
CREATE TABLE IF NOT EXISTS Fahrzeug (
  FahrzeugID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FahrzeugNr VARCHAR(32) NOT NULL DEFAULT '',
  aMarke VARCHAR(64) NOT NULL DEFAULT '',
  aTyp VARCHAR(64) NOT NULL DEFAULT '',
  aKennzeichen VARCHAR(32) NOT NULL DEFAULT '',
  aHalterName VARCHAR(128) NOT NULL DEFAULT '',
  HalterAnschriftID INT NULL,
  aVersicherungsnehmer VARCHAR(128) NOT NULL DEFAULT '',
  aKFZBriefnummer VARCHAR(64) NOT NULL DEFAULT '',
  aFahrgestellnummer VARCHAR(64) NOT NULL DEFAULT '',
  aMotornummer VARCHAR(64) NOT NULL DEFAULT '',
  aReifengroesse VARCHAR(64) NOT NULL DEFAULT '',
  LeistungPs INT NOT NULL DEFAULT 0,
  HubraumCcm INT NOT NULL DEFAULT 0,
  eKraftstoff INT NOT NULL DEFAULT 0,
  StdNutzung INT NOT NULL DEFAULT 0,
  fpAnfangsKm DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpAnschaffungspreis DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpListenpreis DECIMAL(18,4) NOT NULL DEFAULT 0,
  BlobBild LONGBLOB NULL,
  aDocText TEXT NULL,
  fpUST DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUSTVorabzug DECIMAL(18,4) NOT NULL DEFAULT 0,
  bIsLeasing SMALLINT NOT NULL DEFAULT 0,
  dateBeginnAfA DATETIME NULL,
  DauerAfA INT NOT NULL DEFAULT 0,
  KundenID INT NULL,
  AnlagegutID INT NULL,
  PersID INT NULL,
  LeihArbID INT NULL,
  KategorieID INT NULL
);

CREATE TABLE IF NOT EXISTS Fahrzeugereignisse (
  FahrzeugEreignisseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FahrzeugID INT NOT NULL DEFAULT 0,
  DatetimeDatum DATETIME NULL,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  aBearbeiterName VARCHAR(64) NOT NULL DEFAULT '',
  aBearbeiterVorname VARCHAR(64) NOT NULL DEFAULT '',
  fpKosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpUST DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBelegNr VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Fahrzeugerinnerung (
  FahrzeugErinnerungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FahrzeugID INT NOT NULL DEFAULT 0,
  aErinnerung TEXT NULL,
  dateErinnerungsdatum DATETIME NULL,
  fpKmStand DECIMAL(18,4) NOT NULL DEFAULT 0,
  eAnzeigen INT NOT NULL DEFAULT 0,
  eArt INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Fahrzeugdokumente (
  FahrzeugdokumenteID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FahrzeugID INT NOT NULL DEFAULT 0,
  DokumentenID INT NOT NULL DEFAULT 0,
  aUser VARCHAR(16) NOT NULL DEFAULT '0'
);

CREATE TABLE IF NOT EXISTS Fahrtenbuch (
  FahrtenbuchID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FahrzeugID INT NOT NULL DEFAULT 0,
  NutzungsID INT NOT NULL DEFAULT 0,
  aNutzung VARCHAR(255) NOT NULL DEFAULT '',
  KategorieID INT NULL,
  aVonOrt VARCHAR(64) NOT NULL DEFAULT '',
  aRoute VARCHAR(255) NOT NULL DEFAULT '',
  aNachOrt VARCHAR(64) NOT NULL DEFAULT '',
  AnschriftVonID INT NOT NULL DEFAULT 0,
  AnschriftNachID INT NOT NULL DEFAULT 0,
  PersID INT NULL,
  LeihArbID INT NULL,
  ReiseID INT NOT NULL DEFAULT -1,
  bStorniert SMALLINT NOT NULL DEFAULT 0,
  bVerbucht SMALLINT NOT NULL DEFAULT 0,
  fpKmStandAnfang DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpKmStandEnde DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpEntfernung DECIMAL(18,4) NOT NULL DEFAULT 0,
  DatetimeAbfahrt DATETIME NULL,
  DatetimeAnkunft DATETIME NULL,
  aFahrerName VARCHAR(64) NOT NULL DEFAULT '',
  aFahrerVorname VARCHAR(64) NOT NULL DEFAULT '',
  aBemerkungen TEXT NULL
);

-- The log book's vehicle last picked, one row a user (FahrtenbuchFormular: read as it opens,
-- written as it closes).
CREATE TABLE IF NOT EXISTS UserKonfig (
  UserID INT NOT NULL PRIMARY KEY,
  LetztesFbFahrzeug INT NOT NULL DEFAULT -1
);

CREATE TABLE IF NOT EXISTS Fahrzeugroute (
  FahrzeugRouteID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpEntfernung DECIMAL(18,4) NOT NULL DEFAULT 0,
  aVonOrt VARCHAR(64) NOT NULL DEFAULT '',
  aVonPLZ VARCHAR(10) NOT NULL DEFAULT '',
  aNachOrt VARCHAR(64) NOT NULL DEFAULT '',
  aNachPLZ VARCHAR(10) NOT NULL DEFAULT '',
  aRoute VARCHAR(255) NOT NULL DEFAULT '',
  aVonStrasse VARCHAR(64) NOT NULL DEFAULT '',
  aNachStrasse VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Fahrtenbuchreise (
  ReiseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aNummer VARCHAR(32) NOT NULL DEFAULT '',
  aReiseName VARCHAR(128) NOT NULL DEFAULT '',
  DatetimeAufschlag DATETIME NULL
);

CREATE TABLE IF NOT EXISTS Fahrtenbuchreisezuordnung (
  FahrtenbuchReiseZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ReiseID INT NOT NULL DEFAULT 0,
  Sequence INT NOT NULL DEFAULT 0,
  NutzungsID INT NOT NULL DEFAULT 0,
  aRoute VARCHAR(255) NOT NULL DEFAULT '',
  AnschriftVonID INT NOT NULL DEFAULT 0,
  AnschriftNachID INT NOT NULL DEFAULT 0,
  DatetimeFahrtzeit DATETIME NULL,
  fpEntfernung DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBemerkungen TEXT NULL
);

CREATE TABLE IF NOT EXISTS IntrastatWarenNummern (
  WarenNummernID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aWarenNummer VARCHAR(16) NOT NULL DEFAULT '',
  aBeschreibung TEXT NULL,
  aBesMasseinheit VARCHAR(32) NULL,
  bEigenmasse TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Lieferbedingung (
  LieferbedingungID INT NOT NULL PRIMARY KEY,
  aCode VARCHAR(16) NOT NULL DEFAULT '',
  aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  TexteID INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Transportdienste (
  glTransportdienstID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aMatchCode VARCHAR(32) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(128) NOT NULL DEFAULT '',
  glAnschriftID INT NULL,
  aVorw VARCHAR(16) NOT NULL DEFAULT '',
  aTel VARCHAR(32) NOT NULL DEFAULT '',
  aFaxVorw VARCHAR(16) NOT NULL DEFAULT '',
  aFax VARCHAR(32) NOT NULL DEFAULT '',
  aEmail VARCHAR(128) NOT NULL DEFAULT '',
  aHomepage VARCHAR(128) NOT NULL DEFAULT '',
  aNotizen TEXT NULL,
  aPreTrack VARCHAR(255) NOT NULL DEFAULT '',
  aPostTrack VARCHAR(255) NOT NULL DEFAULT '',
  TransportSoftwareID INT NULL
);

CREATE TABLE IF NOT EXISTS Transportarten (
  glTransportartenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  glTransportdienstID INT NOT NULL DEFAULT 0,
  aBezeichnung VARCHAR(128) NOT NULL DEFAULT '',
  Zeit INT NOT NULL DEFAULT 0,
  aMatchCode VARCHAR(32) NOT NULL DEFAULT '',
  aGewicht VARCHAR(64) NOT NULL DEFAULT '',
  bWarenrueckgabe TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS TransportSoftware (
  TransportSoftwareID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(128) NOT NULL DEFAULT '',
  aProgrammPfad VARCHAR(255) NOT NULL DEFAULT '',
  aImportVerzeichnis VARCHAR(255) NOT NULL DEFAULT '',
  aTableName VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS LogistikEinrichtung (
  TransportdienstID INT NULL,
  TransportArtID INT NULL,
  PackerID INT NULL,
  aDatenbank VARCHAR(255) NOT NULL DEFAULT '',
  Direktversand TINYINT(1) NOT NULL DEFAULT 0,
  WrTransportArtID INT NULL
);

CREATE TABLE IF NOT EXISTS IntrastatMeldungen (
  IntraMeldungsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Datum DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  aBemerkungen TEXT NULL,
  bAbgeschlossen TINYINT(1) NOT NULL DEFAULT 0,
  dateMeldungVon DATETIME NULL,
  dateMeldungBis DATETIME NULL
);

CREATE TABLE IF NOT EXISTS IntrastatMeldungsPositionen (
  MeldungsPositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IntraMeldungsID INT NOT NULL DEFAULT 0,
  aWarenNummer VARCHAR(16) NOT NULL DEFAULT '',
  aWarenBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  VersendungsBestimmungsLandID INT NULL,
  BestimmungsUrsprungsRegionID INT NULL,
  UrsprungsLandID INT NULL,
  GeschaeftsArtID INT NULL,
  Eigenmasse DECIMAL(18,4) NOT NULL DEFAULT 0,
  Menge DECIMAL(18,4) NOT NULL DEFAULT 0,
  RechnungsBetrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  StatistischerWarenwert DECIMAL(18,4) NOT NULL DEFAULT 0,
  BelegTyp INT NOT NULL DEFAULT 0,
  VariantenID INT NULL,
  EinkaufArtikelPositionenID INT NULL,
  InventurLagerBuchungID INT NULL,
  fpGewicht DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpGewichtWE INT NULL
);

CREATE TABLE IF NOT EXISTS IntrastatGeschaftsArt (
  IntraGeschArtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GeschArtNr INT NOT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT ''
);

-- What the Intrastat report reads beside its own tables: the purchase documents' partner address,
-- quantity, amount and "reported" flag, the stock movements and transfers with their storage
-- sites (the storage places, the articles' weight and commodity number: 040_ArtikelModul.sql, the
-- regions' Intrastat code: 026_Stammdaten.sql).
ALTER TABLE EinkaufBeleg ADD COLUMN IF NOT EXISTS AnschriftID INT NULL;
ALTER TABLE EinkaufArtikelPositionen ADD COLUMN IF NOT EXISTS fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EinkaufArtikelPositionen ADD COLUMN IF NOT EXISTS fpGesamtpreis DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EinkaufArtikelPositionen ADD COLUMN IF NOT EXISTS bIntraGemeldet TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS aBez1 VARCHAR(255) NULL;

CREATE TABLE IF NOT EXISTS Lagerbewegung (
  LagerbewegungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BelegID INT NULL,
  LagerPlatzID INT NULL
);

CREATE TABLE IF NOT EXISTS LagerOrt (
  LagerOrtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AnschriftID INT NULL
);

-- The PPS units are the units of table einheit (010), the match code the technology search reads
-- being their short sign (Einheit.MatchCode).
CREATE OR REPLACE VIEW PPSEinheit AS SELECT EinheitID, aKurzzeichen AS aMatchCode FROM einheit;

CREATE TABLE IF NOT EXISTS InventurLagerBuchung (
  InventurLagerBuchungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VariantenID INT NULL,
  AusgangsLagerOrtID INT NULL,
  ZielLagerOrtID INT NULL,
  fpUmlagerungsMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  dateEingang DATETIME NULL,
  dateAusgang DATETIME NULL,
  bIntraGemeldet TINYINT(1) NOT NULL DEFAULT 0
);
