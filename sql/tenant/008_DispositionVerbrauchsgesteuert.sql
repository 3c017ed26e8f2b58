-- The tables of consumption-driven planning (008_DispositionVerbrauchsgesteuert): goods-in
-- receipts (purchase documents, their positions and the order positions they come from), bills of
-- materials, the articles' categories, production withdrawals,
-- the purchase proposals it writes and the general settings it reads.
CREATE TABLE IF NOT EXISTS EinkaufBeleg (
  BelegID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BelegTyp INT NOT NULL DEFAULT 0,
  dateAusgang DATETIME NULL
);

CREATE TABLE IF NOT EXISTS EinkaufArtikelPositionen (
  EinkaufArtikelPositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BelegID INT NOT NULL DEFAULT 0,
  BestellungArtikelPositionenID INT NULL
);

CREATE TABLE IF NOT EXISTS BestellungArtikelPositionen (
  BestellungArtikelPositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ArtikelID INT NULL,
  StuecklisteID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  eAlternativPosition INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Stuecklisten (
  StuecklistenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Stklst_Positionen (
  Stklst_PositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StuecklistenID INT NULL
);

CREATE TABLE IF NOT EXISTS ArtikelKategorienZuordnung (
  ArtikelKategorienZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BasisArtikelID INT NULL,
  KategorienID INT NULL
);

CREATE TABLE IF NOT EXISTS Fertigungsauftragsposition (
  PositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KomponentenID INT NULL,
  eTyp INT NOT NULL DEFAULT 0,
  fapgeloeschtid INT NULL
);

CREATE TABLE IF NOT EXISTS EntnahmeEinlagerungZuo (
  ZuoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  dateEintrag DATETIME NULL
);

CREATE TABLE IF NOT EXISTS Einkaufsvorschlag (
  EinkaufsvorschlagID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ArtikelID INT NULL,
  aBez1 VARCHAR(255) NOT NULL DEFAULT '',
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  dateLieferfrist DATETIME NULL,
  UserID INT NULL
);

CREATE TABLE IF NOT EXISTS FenvitoEinrichtung (
  FenvitoEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MengenangabenNKS INT NOT NULL DEFAULT 2
);
