-- The tables the start (login, MainWindow_Init up to the licence check) and the shell's jobs use.
CREATE TABLE IF NOT EXISTS dbwartung (
  wartungid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  eTyp INT NOT NULL DEFAULT 0,
  Zeitpunkt DATETIME NULL,
  aVersion VARCHAR(32) NOT NULL DEFAULT '',
  aBemerkung VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS laufendenummern (
  aBez VARCHAR(64) NOT NULL DEFAULT '',
  aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  aWert VARCHAR(64) NOT NULL DEFAULT '',
  eKategorie INT NOT NULL,
  Nummernindex INT NOT NULL,
  PRIMARY KEY (eKategorie, Nummernindex)
);

CREATE TABLE IF NOT EXISTS Dokumentenpfade (
  ID INT NOT NULL PRIMARY KEY,
  Allgemein VARCHAR(255), Import VARCHAR(255), Mandanten VARCHAR(255), Kunden VARCHAR(255),
  Artikel VARCHAR(255), Projekte VARCHAR(255), Lieferanten VARCHAR(255), Personal VARCHAR(255),
  Leiharbeiter VARCHAR(255), Briefe VARCHAR(255), Postbuch VARCHAR(255), Aktionen VARCHAR(255),
  Planung VARCHAR(255), PPS_AG VARCHAR(255), PPS_Fertigung VARCHAR(255), PPS_Ressourcen VARCHAR(255),
  Anlagengut VARCHAR(255), Vertraege_Einkauf VARCHAR(255), Vertraege_Verkauf VARCHAR(255)
);
-- The tenant's document folders, as the main window's first start writes them (MainWindow_Init, the
-- settings' Path C:\Temp); the program takes the first row.
INSERT IGNORE INTO Dokumentenpfade VALUES (1, 'C:\\Temp\\FENVITO_GmbH_Dok\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\Import\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\Mandant\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Kunden\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Artikel\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Projekte\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Lieferanten\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\Personal\\Personal\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\Personal\\Leihpersonal\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\Post\\Briefe\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\Post\\Postbücher\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\Marketing\\Aktionen\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\PPS\\Planungen\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\PPS\\Arbeitsgänge\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\PPS\\Fertigung\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\PPS\\Ressourcen\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\Anlagenbuchhaltung\\Anlagengüter\\',
  'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Verträge_Einkauf\\', 'C:\\Temp\\FENVITO_GmbH_Dok\\WaWi\\Verträge_Verkauf\\');

-- Documents a user has checked out (aUser = his UserID); released when he quits.
CREATE TABLE IF NOT EXISTS aktionsdokumente (DokumentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aUser VARCHAR(16) NOT NULL DEFAULT '0');
CREATE TABLE IF NOT EXISTS anlagengutdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS arbeitsgangdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS artikeldokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS fertigungsdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS kundendokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS leiharbeiterdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS mandantendokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS personaldokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS postbuchdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS ppsressourcendokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS projektdokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS technologiedokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS vertraege_einkauf_dokumente LIKE aktionsdokumente;
CREATE TABLE IF NOT EXISTS vertraege_verkauf_dokumente LIKE aktionsdokumente;

-- Supplier catalogues, as far as the price copy (Stamm2Katalog) reads and writes them.
CREATE TABLE IF NOT EXISTS lieferantenartikelstamm (
  LieferantenartikelstammID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LieferantID INT NULL,
  VariantenID INT NULL,
  aBestellnummer VARCHAR(64) NOT NULL DEFAULT '',
  fpPreis DECIMAL(18,4) NOT NULL DEFAULT 0,
  EKFaktorID INT NULL
);

-- The document tables and the catalogue that other parts created before: the columns the shell uses.
ALTER TABLE aktionsdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE anlagengutdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE arbeitsgangdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE artikeldokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE fertigungsdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE kundendokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE leiharbeiterdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE mandantendokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE personaldokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE postbuchdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE ppsressourcendokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE projektdokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE technologiedokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE vertraege_einkauf_dokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE vertraege_verkauf_dokumente ADD COLUMN IF NOT EXISTS aUser VARCHAR(16) NOT NULL DEFAULT '0';
ALTER TABLE lieferantenartikelstamm ADD COLUMN IF NOT EXISTS EKFaktorID INT NULL;
ALTER TABLE stuecklisten ADD COLUMN IF NOT EXISTS TexteID INT NULL;
