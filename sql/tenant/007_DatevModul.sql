-- DATEV export: settings, movement and master data records, and the flags of the exported
-- partners. kunden, ansprechpartner and bankverbindung are the partner tables the master-data
-- export reads (GeschäftspartnerModul, BankenModul).
CREATE TABLE IF NOT EXISTS dateveinrichtung (
  DatevEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  eKontonummern INT NULL,
  BeraterNr INT NOT NULL DEFAULT 0,
  aBeraterName VARCHAR(255) NULL,
  aDFVKennzeichen VARCHAR(255) NULL,
  Primanota INT NOT NULL DEFAULT 0,
  aPasswort VARCHAR(255) NULL,
  MandantenNr INT NOT NULL DEFAULT 0,
  dateDatumVon DATETIME NULL,
  dateDatumBis DATETIME NULL,
  Jahr INT NOT NULL DEFAULT 0,
  aDokumentenPfad VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS datevbewegungsdaten (
  DatevBewegungsdatenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  bAusgelagert TINYINT(1) NOT NULL DEFAULT 0,
  eDatenTyp INT NOT NULL DEFAULT 0,
  aUmsatzKennzeichen VARCHAR(255) NULL,
  fpUmsatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  Buchungsschluessel INT NOT NULL DEFAULT 0,
  Gegenkonto BIGINT NOT NULL DEFAULT 0,
  aBelegfeld1 VARCHAR(255) NULL,
  aBelegfeld2 VARCHAR(255) NULL,
  dateDatum DATETIME NULL,
  dateDatumVon DATETIME NULL,
  dateDatumBis DATETIME NULL,
  Konto BIGINT NOT NULL DEFAULT 0,
  KOST1 VARCHAR(255) NULL,
  KOST2 VARCHAR(255) NULL,
  fpKOSTMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSkonto DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBuchungstext VARCHAR(255) NULL,
  aEULand VARCHAR(255) NULL,
  aUStIdentifikationsNr VARCHAR(255) NULL,
  fpEUSteuersatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  aWaehrungsKZUmsatz VARCHAR(255) NULL,
  fpBasiswaehrungsBetrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  aWaehrungsKZBasiswaehrung VARCHAR(255) NULL,
  fpWaehrungskurs DECIMAL(18,6) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS datevstammdaten (
  DatevStammdatenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Kennzeichen BIGINT NOT NULL DEFAULT 0,
  aKennzeichenBezeichnung VARCHAR(255) NULL,
  aWert VARCHAR(255) NULL,
  bAusgelagert TINYINT(1) NOT NULL DEFAULT 0,
  eDatenTyp INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS kunden (
  KundenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NOT NULL DEFAULT 0,
  eTyp INT NOT NULL DEFAULT 1,
  aEigeneNummer VARCHAR(32) NOT NULL DEFAULT '',
  aFirmBez1 VARCHAR(64) NOT NULL DEFAULT '',
  aFirmBez2 VARCHAR(64) NOT NULL DEFAULT '',
  AnschriftID INT NULL,
  LandID INT NULL,
  BankVerbindungenID INT NULL,
  eZahlungsart INT NOT NULL DEFAULT 0,
  MahnStufe INT NOT NULL DEFAULT 0,
  UST VARCHAR(20) NOT NULL DEFAULT '',
  aEmail VARCHAR(255) NOT NULL DEFAULT '',
  aMobil VARCHAR(32) NOT NULL DEFAULT '',
  aMobilVorw VARCHAR(16) NOT NULL DEFAULT '',
  aFax VARCHAR(32) NOT NULL DEFAULT '',
  aFaxVorw VARCHAR(16) NOT NULL DEFAULT '',
  aTelefon VARCHAR(32) NOT NULL DEFAULT '',
  aTelefonVorw VARCHAR(16) NOT NULL DEFAULT '',
  aWeb VARCHAR(255) NOT NULL DEFAULT '',
  bDatevAusgelagert TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ansprechpartner (
  AnsprechpartnerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KundenID INT NOT NULL,
  aAnrede VARCHAR(32) NOT NULL DEFAULT '',
  aVorname VARCHAR(64) NOT NULL DEFAULT '',
  aNachname VARCHAR(64) NOT NULL DEFAULT '',
  aSprache VARCHAR(32) NOT NULL DEFAULT '',
  bStandard TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bankverbindung (
  BankverbindungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BankverbindungenID INT NOT NULL DEFAULT 0,
  bStandard TINYINT(1) NOT NULL DEFAULT 0,
  aBLZ VARCHAR(11) NOT NULL DEFAULT '',
  aBankname VARCHAR(64) NOT NULL DEFAULT '',
  aKontonummer VARCHAR(34) NOT NULL DEFAULT '',
  aSWIFT VARCHAR(11) NOT NULL DEFAULT '',
  aIBAN VARCHAR(34) NOT NULL DEFAULT '',
  LandID INT NULL
);
