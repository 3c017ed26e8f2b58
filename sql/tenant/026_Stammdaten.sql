-- Shared master data: salutations, contact addresses, countries, federal states, places, raw-material prices.
CREATE TABLE IF NOT EXISTS Anrede (
  AnredeID INT NOT NULL PRIMARY KEY,
  aAnrede VARCHAR(255) NOT NULL DEFAULT '',
  eGeschlecht INT NOT NULL DEFAULT 3,
  aBriefanrede VARCHAR(255) NOT NULL DEFAULT '',
  aTextanrede VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS kontaktadressen (
  KontakteID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  AnschriftID INT NOT NULL,
  AnredeID INT NULL,
  TitelID INT NULL,
  bPrivat TINYINT(1) NOT NULL DEFAULT 1,
  aName VARCHAR(255) NOT NULL DEFAULT '',
  aVorname VARCHAR(255) NOT NULL DEFAULT '',
  aFirma VARCHAR(255) NOT NULL DEFAULT '',
  aTelefonVorw VARCHAR(32) NOT NULL DEFAULT '',
  aTelefon VARCHAR(64) NOT NULL DEFAULT '',
  aFaxVorw VARCHAR(32) NOT NULL DEFAULT '',
  aFax VARCHAR(64) NOT NULL DEFAULT '',
  aMobilVorw VARCHAR(32) NOT NULL DEFAULT '',
  aMobil VARCHAR(64) NOT NULL DEFAULT '',
  aEmail VARCHAR(255) NOT NULL DEFAULT '',
  aWeb VARCHAR(255) NOT NULL DEFAULT '',
  aNotizen TEXT NULL,
  dateGeburtstag DATETIME NULL
);

CREATE TABLE IF NOT EXISTS kontaktadressenbild (
  KontakteID INT NOT NULL PRIMARY KEY,
  blobBild LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS land (
  LandID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SprachID INT NOT NULL DEFAULT 0,
  aLandname VARCHAR(255) NULL,
  aVorwahl VARCHAR(32) NULL,
  aKrzZeichen VARCHAR(16) NULL,
  aIntrastatKrzZeichen VARCHAR(16) NULL,
  WaehrungID INT NOT NULL DEFAULT 0,
  LandArtID INT NOT NULL DEFAULT 0,
  LandRegionID INT NOT NULL DEFAULT 0,
  BundeslandBezeichnungID INT NULL,
  BlobFlagge LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS landart (
  LandArtID INT NOT NULL PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS landregion (
  LandRegionID INT NOT NULL PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS bundesland (
  BundID INT NOT NULL PRIMARY KEY,
  aBundName VARCHAR(255) NOT NULL DEFAULT '',
  LandID INT NOT NULL
);

CREATE TABLE IF NOT EXISTS ort (
  OrtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aOrt VARCHAR(255) NOT NULL DEFAULT '',
  aPLZ VARCHAR(32) NOT NULL DEFAULT '',
  aVorwahl VARCHAR(32) NOT NULL DEFAULT '',
  BundID INT NOT NULL DEFAULT 0,
  LandID INT NOT NULL DEFAULT 0,
  bBenutzerdefiniert TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Rohstoffpreise (
  RohstoffpreisID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NULL,
  fpWert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpProKilogramm DECIMAL(18,4) NOT NULL DEFAULT 1,
  dateLetzteAenderung DATETIME NULL
);

-- The Intrastat code of a federal state (read by 017's Intrastat report).
ALTER TABLE bundesland ADD COLUMN IF NOT EXISTS aIntrastatKuerzel VARCHAR(16) NULL;

-- The salutations the personnel and contact windows offer (Herr is 020's temporary-worker template's).
INSERT IGNORE INTO Anrede (AnredeID, aAnrede, eGeschlecht, aBriefanrede, aTextanrede) VALUES
  (1, 'Herr', 0, 'Sehr geehrter Herr', 'Herrn'), (2, 'Frau', 1, 'Sehr geehrte Frau', 'Frau');
-- The German states (official keys, also Intrastat's) of the tenant's country 0: Betriebskalendarformular's state box, Intrastat.
INSERT IGNORE INTO bundesland (BundID, aBundName, LandID, aIntrastatKuerzel) VALUES
  (1, 'Schleswig-Holstein', 0, '01'), (2, 'Hamburg', 0, '02'), (3, 'Niedersachsen', 0, '03'), (4, 'Bremen', 0, '04'),
  (5, 'Nordrhein-Westfalen', 0, '05'), (6, 'Hessen', 0, '06'), (7, 'Rheinland-Pfalz', 0, '07'),
  (8, 'Baden-Württemberg', 0, '08'), (9, 'Bayern', 0, '09'), (10, 'Saarland', 0, '10'), (11, 'Berlin', 0, '11'),
  (12, 'Brandenburg', 0, '12'), (13, 'Mecklenburg-Vorpommern', 0, '13'), (14, 'Sachsen', 0, '14'),
  (15, 'Sachsen-Anhalt', 0, '15'), (16, 'Thüringen', 0, '16');
