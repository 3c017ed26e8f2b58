-- LagerModul: storage areas and places, the stock settings, stock items and the stock planning
-- (reservations and goods coming from production) the production orders (022) read and write.
ALTER TABLE LagerOrt ADD COLUMN IF NOT EXISTS aBez VARCHAR(255) NOT NULL DEFAULT '';

CREATE TABLE IF NOT EXISTS lagerbereich (
  LagerbereichID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LagerOrtID INT NULL,
  aBez VARCHAR(255) NOT NULL DEFAULT '',
  eTyp INT NOT NULL DEFAULT 0,
  bBereichsperre TINYINT(1) NOT NULL DEFAULT 0
);

ALTER TABLE lagerplatz ADD COLUMN IF NOT EXISTS LagerbereichID INT NULL;
ALTER TABLE lagerplatz ADD COLUMN IF NOT EXISTS aNummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE lagerplatz ADD COLUMN IF NOT EXISTS aBez VARCHAR(255) NOT NULL DEFAULT '';

CREATE TABLE IF NOT EXISTS lagereinrichtung (
  LagereinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StandardlagerplatzID INT NULL
);
-- The settings row 1, which 012's StammEinrichtung (the running numbers) requires and locks.
INSERT IGNORE INTO lagereinrichtung (LagereinrichtungID) VALUES (1);

ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS FapID INT NULL;
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS aSerial VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS aCharge VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS aZeichnungsnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS aBezeichnung VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS dateEinkauf DATETIME NULL;
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS dateHerstellung DATETIME NULL;

CREATE TABLE IF NOT EXISTS lagerplanung (
  LagerplanungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VariantenID INT NULL,
  LagerplatzID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  iPrioritaet INT NOT NULL DEFAULT 0,
  dateTermin DATETIME NULL,
  dateErstellt DATETIME NULL,
  ePlanungstyp INT NOT NULL DEFAULT 0,
  FertigungsauftragID INT NULL,
  MatPosID INT NULL,
  aGeschaeftspartner VARCHAR(255) NOT NULL DEFAULT '',
  aBelegnummer VARCHAR(255) NOT NULL DEFAULT ''
);

ALTER TABLE varianten ADD COLUMN IF NOT EXISTS fpVerfuegt DECIMAL(18,4) NOT NULL DEFAULT 0;
-- The sales document a planning row belongs to (production proposals net call-offs by it).
ALTER TABLE lagerplanung ADD COLUMN IF NOT EXISTS WaWiBelegID INT NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS TechPosID INT NULL;

-- Open purchase-order positions as production planning's material check reads them: order
-- number, requested and confirmed delivery date, quantity still to come.
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS aBelegnummer VARCHAR(50) NOT NULL DEFAULT '';
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateLieferdatum DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateBestaetigt DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS fpWarenrest DECIMAL(18,4) NOT NULL DEFAULT 0;
-- Storage areas of a location (LagerBereich): kind (LagerTyp), the standard area and the area's
-- default place; a storage place names its area.
CREATE TABLE IF NOT EXISTS lagerbereich (LagerbereichID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LagerOrtID INT NULL, aBez VARCHAR(255) NOT NULL DEFAULT '', eTyp INT NOT NULL DEFAULT 0, bStandard TINYINT(1) NOT NULL DEFAULT 0, DefaultLagerplatzID INT NULL);
-- Stock of a variant on a place (the WaWi stock import and the bookings), the booked movements,
-- and a location's lock.
ALTER TABLE LagerOrt ADD COLUMN IF NOT EXISTS bLagersperre TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE varianten ADD COLUMN IF NOT EXISTS DefaultLagerplatzID INT NULL;
ALTER TABLE lagereinzelobjekte ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL;
CREATE TABLE IF NOT EXISTS lagervariante (
  LagervarianteID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VariantenID INT NULL,
  LagerplatzID INT NULL,
  fpBestand DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpMinbestand DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpMaxbestand DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpNormbestand DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBemerkung VARCHAR(255) NOT NULL DEFAULT '',
  bGesperrt TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Lagerbewegung (LagerbewegungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS VariantenID INT NULL;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS LagerPlatzID INT NULL;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS EKFaktorID INT NULL;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS aBewegung VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS eBereich INT NOT NULL DEFAULT 0;
ALTER TABLE Lagerbewegung ADD COLUMN IF NOT EXISTS dateBuchung DATETIME NULL;
ALTER TABLE lagerbereich ADD COLUMN IF NOT EXISTS bStandard TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE lagerbereich ADD COLUMN IF NOT EXISTS DefaultLagerplatzID INT NULL;

-- Reserved, ordered and committed quantity of a variant on a place (production proposals read them).
ALTER TABLE lagervariante ADD COLUMN IF NOT EXISTS fpReserviert DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE lagervariante ADD COLUMN IF NOT EXISTS fpBestellt DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE lagervariante ADD COLUMN IF NOT EXISTS fpVerfuegt DECIMAL(18,4) NOT NULL DEFAULT 0;
