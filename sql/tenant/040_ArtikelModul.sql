-- Articles and their variants.
CREATE TABLE IF NOT EXISTS basisartikel (
  BasisArtikelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID INT NULL,
  aVKEinheit VARCHAR(255) NOT NULL DEFAULT '',
  kurzbeschrid INT NULL,
  langbeschrid INT NULL,
  fpEKMenge DECIMAL(18,4) NOT NULL DEFAULT 1,
  aEKEinheit VARCHAR(16) NOT NULL DEFAULT '',
  fpFaktorEKzuVK DECIMAL(18,4) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS varianten (
  VariantenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BasisArtikelID INT NULL,
  aArtikelNummer VARCHAR(255) NULL,
  aBez VARCHAR(255) NULL,
  eDispositionsTyp INT NOT NULL DEFAULT 0,
  aZeichnungsnummer VARCHAR(255) NULL,
  pruefplanID INT NULL,
  fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0
);

-- Purchase factors: quantity, unit and purchase-to-sales factor an article is bought with.
CREATE TABLE IF NOT EXISTS einkauffaktor (
  EKFaktorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpEKMenge DECIMAL(18,4) NOT NULL DEFAULT 1,
  aEKEinheit VARCHAR(16) NOT NULL DEFAULT '',
  fpFaktorEKzuVK DECIMAL(18,4) NOT NULL DEFAULT 1
);

-- Stock of an article at a storage place of a storage location.
CREATE TABLE IF NOT EXISTS lagerplatz (
  LagerplatzID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LagerOrtID INT NULL,
  ArtikelID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0
);

-- Maker, main supplier, matchcode and creation date of an article; second number, description
-- and six sales prices of a variant (the duplicate finder, 009, shows and merges them).
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS HerstellerID INT NULL;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS LieferantID INT NULL;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aMatchcode VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS dateErstellt DATETIME NULL;

ALTER TABLE varianten ADD COLUMN IF NOT EXISTS aArtikelNummer2 VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS aBeschreibung VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis1 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis2 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis3 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis4 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis5 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpPreis6 DECIMAL(18,4) NOT NULL DEFAULT 0;


-- Weight, inventory value, commodity number and country of origin of the articles (read by
-- 017's Intrastat report).
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpGewicht DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpGewichtWE INT NULL;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpInventurWert DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aWarenNr VARCHAR(16) NULL;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS IntraLandID INT NULL;

-- Block, stock keeping, serial/batch number keeping, drawing number, version and default storage
-- place of an article (read by 022's production orders).
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS bArtikelSperre TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS bBestandfuehrung TINYINT(1) NOT NULL DEFAULT 1;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS eSerienNrVerw INT NOT NULL DEFAULT 0;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS eChargenNrVerw INT NOT NULL DEFAULT 0;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS eZeichnungsNrVerw INT NOT NULL DEFAULT 0;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aZeichnungsnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aVersion VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS dateVersionVon DATETIME NULL;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL;

-- Remnants of articles left from production orders (022 lists them per order position).
CREATE TABLE IF NOT EXISTS reststuecke (
  ReststueckID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aReststuecknummer VARCHAR(255) NOT NULL DEFAULT '',
  VariantenID INT NULL,
  LagerEinzelobjektID INT NULL,
  FapID INT NULL,
  fpMengePPS DECIMAL(18,4) NOT NULL DEFAULT 0
);

-- Graduated purchase prices as production planning reads them: supplier and delivery lead
-- time (value and unit).
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS LieferantID INT NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpLieferzeit DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpLieferzeitWE INT NULL;
