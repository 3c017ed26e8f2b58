-- 001_AnlagenBuchhaltung: fixed assets, their components and cost changes, write-downs and
-- disposals, the category tree and the module settings.
CREATE TABLE IF NOT EXISTS anlagegut (
  AnlagegutID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KategorieID INT NULL,
  aInventarNr VARCHAR(50) NULL UNIQUE,
  aBezeichnung VARCHAR(255) NULL,
  ArbeitsplatzID INT NULL,
  StandortID INT NULL,
  aNutzer VARCHAR(255) NULL,
  NutzerID INT NULL,
  NutzerTypID INT NULL DEFAULT 0,
  aBemerkung TEXT NULL,
  aRaum VARCHAR(255) NULL,
  fpEinkaufspreis DECIMAL(18,4) NULL DEFAULT 0,
  fpANK DECIMAL(18,4) NULL DEFAULT 0,
  fpPreisnachlass DECIMAL(18,4) NULL DEFAULT 0,
  fpVerkaufspreis DECIMAL(18,4) NULL DEFAULT 0,
  fpAnschaffungskosten DECIMAL(18,4) NULL DEFAULT 0,
  dateKaufdatum DATETIME NULL,
  dateVerkaufsdatum DATETIME NULL,
  Nutzungsdauer INT NULL DEFAULT 0,
  dateBaubeginn DATETIME NULL,
  dateBauende DATETIME NULL,
  bErinnerungswert TINYINT(1) NULL DEFAULT 0,
  BelegNr VARCHAR(50) NULL,
  VersionHash INT NULL DEFAULT 0,
  dateAbschreibung DATETIME NULL,
  dateEndeAbschreibung DATETIME NULL,
  fpAfaSatz DECIMAL(18,4) NULL DEFAULT 0,
  AbschreibungsMethodeID INT NULL DEFAULT 0,
  fpRestwert DECIMAL(18,4) NULL DEFAULT 0,
  fpGesamtleistung DECIMAL(18,4) NULL DEFAULT 0,
  fpLeistungImJahr DECIMAL(18,4) NULL DEFAULT 0,
  bDirekteAbschr TINYINT(1) NULL DEFAULT 0,
  wechseljahrDegNachLin INT NULL DEFAULT 0,
  bKalkulatorisch TINYINT(1) NULL DEFAULT 0,
  fpWiederbeschaffungswert DECIMAL(18,4) NULL DEFAULT 0,
  fpSchrottwert DECIMAL(18,4) NULL DEFAULT 0,
  NutzungsdauerKalkulatorisch INT NULL DEFAULT 0,
  lieferantID INT NULL,
  aSeriennummer VARCHAR(255) NULL,
  aNotizen TEXT NULL
);

CREATE TABLE IF NOT EXISTS anlagegutbild (
  AnlagegutID INT NOT NULL PRIMARY KEY,
  blobAnlagegutBild LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS anlageteile (
  AnlageTeileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AnlagegutID INT NULL,
  ArtAkVeraenderungID INT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NULL,
  BelegNr VARCHAR(50) NULL,
  dateBaubeginn DATETIME NULL,
  dateBauende DATETIME NULL,
  dateKaufdatum DATETIME NULL,
  dateVerkaufdatum DATETIME NULL,
  fpANK DECIMAL(18,4) NULL DEFAULT 0,
  fpEinkaufspreis DECIMAL(18,4) NULL DEFAULT 0,
  fpPreisnachlass DECIMAL(18,4) NULL DEFAULT 0,
  fpVerkaufspreis DECIMAL(18,4) NULL DEFAULT 0,
  lieferantID INT NULL
);

CREATE TABLE IF NOT EXISTS abzuschreibung (
  AbZuschreibungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AnlagegutID INT NULL,
  AbZuschrArtID INT NULL DEFAULT 0,
  fpBetrag DECIMAL(18,4) NULL DEFAULT 0,
  fpProzentsatz DECIMAL(18,4) NULL DEFAULT 0,
  dateAbZuschreibung DATETIME NULL,
  aAbZuschrGrund VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS anlagenkategorien (
  KategorieID INT NOT NULL PRIMARY KEY,
  KategorieNr INT NULL DEFAULT 0,
  aKategorieName VARCHAR(255) NULL,
  bDefault TINYINT(1) NULL DEFAULT 0,
  lft INT NULL DEFAULT 0,
  rgt INT NULL DEFAULT 0,
  root INT NULL DEFAULT 0,
  AnlageKontoID INT NULL,
  AbschrKontoID INT NULL
);

-- The invisible root of the category tree (ID 1), under which KategorieTreeView adds the
-- categories; Kategorie.Delete counts on the database refusing to delete a category that an
-- asset uses.
INSERT IGNORE INTO anlagenkategorien (KategorieID, KategorieNr, aKategorieName, lft, rgt, root) VALUES (1, 1, 'Kategorien', 1, 2, 1);
ALTER TABLE anlagegut ADD CONSTRAINT fkAnlagegutKategorie FOREIGN KEY IF NOT EXISTS (KategorieID) REFERENCES anlagenkategorien (KategorieID);

CREATE TABLE IF NOT EXISTS abuparameter (
  AbuParameterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpAfaDegressiv DECIMAL(18,4) NULL DEFAULT 0,
  bErinnerungswert TINYINT(1) NULL DEFAULT 0,
  fpBetragGwg DECIMAL(18,4) NULL DEFAULT 0,
  fpKalkulatorischerZinssatz DECIMAL(18,4) NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS sondergebaeudeafa (
  SonderGebaeudeAfaID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aAfaArt VARCHAR(255) NULL,
  dateGueltigVon DATETIME NULL,
  dateGueltigBis DATETIME NULL,
  fpSatzMax DECIMAL(18,4) NULL DEFAULT 0,
  zeitraum INT NULL DEFAULT 0,
  mindestverbleib INT NULL DEFAULT 0,
  aZusatzangaben TEXT NULL,
  bSonderAfa TINYINT(1) NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS gebaeudeafastufe (
  GebaeudeAfaStufeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SonderGebaeudeAfaID INT NULL,
  GebaeudeAfaStufeNr INT NULL DEFAULT 0,
  fpAfaProzent DECIMAL(18,4) NULL DEFAULT 0,
  Dauer INT NULL DEFAULT 0
);
