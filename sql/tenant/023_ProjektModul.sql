-- Projects, their yearly budget plan, diary and plan steps; the staff booked on them.
CREATE TABLE IF NOT EXISTS Projekte (
  ProjektID INT NOT NULL PRIMARY KEY,
  Nummer VARCHAR(64) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(255) NULL,
  aBeschreibung LONGTEXT NULL,
  aText LONGTEXT NULL,
  dateStart DATETIME NULL,
  dateAbschluss DATETIME NULL,
  BearbeiterID INT NULL,
  bSperre TINYINT(1) NOT NULL DEFAULT 0,
  fpSollstunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  eStatus INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS projektPlanung (
  projektPlanungID INT NOT NULL PRIMARY KEY,
  projektID INT NOT NULL,
  Jahr INT NULL,
  fpMaterialkosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPersonalkosten DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ProjektTagebuchEintragTyp (
  ProjektTagebuchEintragTypID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTyp VARCHAR(255) NOT NULL DEFAULT ''
);
-- The entry type the diary's Neu offers (no window makes types).
INSERT IGNORE INTO ProjektTagebuchEintragTyp (ProjektTagebuchEintragTypID, aTyp) VALUES (1, 'Standardeintrag');

CREATE TABLE IF NOT EXISTS ProjektTagebuchEintrag (
  ProjektTagebuchEintragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProjektID INT NOT NULL,
  aName VARCHAR(255) NULL,
  aBeschreibung LONGTEXT NULL,
  dateDatum DATETIME NULL,
  ProjektTagebuchEintragTypID INT NULL,
  UserID INT NULL
);

CREATE TABLE IF NOT EXISTS ProjektPlan (
  SchrittID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProjektplanID INT NOT NULL,
  Schrittnummer VARCHAR(32) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(255) NULL,
  bBearbeiterTyp INT NOT NULL DEFAULT 0,
  BearbeiterID INT NULL,
  bZuarbeiterTyp INT NOT NULL DEFAULT 0,
  ZuarbeiterID INT NULL,
  Start DATETIME NULL,
  Ende DATETIME NULL,
  aBemerkung LONGTEXT NULL,
  Status INT NOT NULL DEFAULT 0,
  aStatus VARCHAR(32) NULL
);

-- Staff (020) as far as the project costs read them.
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aName VARCHAR(255) NULL;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aVName VARCHAR(255) NULL;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Verrechnung DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bMitarbeiternochaktiv TINYINT(1) NOT NULL DEFAULT 1;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS dateGeburtstag DATETIME NULL;

ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aName VARCHAR(255) NULL;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aVName VARCHAR(255) NULL;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS fpKostensatz DECIMAL(18,4) NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS projektressourcen (
  ProjektRessourcenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProjektID INT NULL,
  AufgabenID INT NULL,
  PersID INT NULL,
  LeihArbID INT NULL,
  fpSollstunden DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS projektstunden (
  ProjektstundenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProjektRessourcenID INT NOT NULL,
  dateDatum DATETIME NULL,
  fpStunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBemerkungen LONGTEXT NULL
);

-- Tasks (with sub-tasks one level deep) and their attachments.
CREATE TABLE IF NOT EXISTS aufgaben (
  AufgabenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AufgabenNummer INT NOT NULL DEFAULT 0,
  HauptAufgabenID INT NULL,
  ProjektID INT NULL,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  aBeschreibung LONGTEXT NULL,
  AuftraggeberID INT NULL,
  BearbeiterID INT NULL,
  ePrioritaet INT NOT NULL DEFAULT 0,
  eStatus INT NOT NULL DEFAULT 0,
  Fortschritt INT NOT NULL DEFAULT 0,
  dateStartGewuenscht DATETIME NULL,
  dateAbschlussGewuenscht DATETIME NULL,
  dateStartFruehester DATETIME NULL,
  dateAbschlussFruehester DATETIME NULL,
  dateStartSpaetester DATETIME NULL,
  dateAbschlussSpaetester DATETIME NULL,
  fpStundenSoll DECIMAL(18,4) NOT NULL DEFAULT 0,
  dateStart DATETIME NULL,
  dateAbschluss DATETIME NULL,
  dateAngelegtAm DATETIME NULL,
  KategorienID INT NULL,
  dateBestaetigt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS aufgabenanhang (
  AufgabenAnhangID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AufgabenID INT NOT NULL,
  eObjektTyp INT NOT NULL DEFAULT 0,
  ObjektID INT NOT NULL DEFAULT 0,
  aBemerkungen LONGTEXT NULL,
  eStatus INT NOT NULL DEFAULT 0
);

-- Links of projects and tasks to their change history.
CREATE TABLE IF NOT EXISTS Projekthistoriezuordnung (
  ProjektID INT NOT NULL,
  HistoryID INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Aufgabenhistoryzuordnung (
  AufgabenID INT NOT NULL,
  HistoryID INT NOT NULL
);

-- The folder of the projects' documents beside the other document folders.
ALTER TABLE Dokumentenpfade ADD COLUMN IF NOT EXISTS Projekte VARCHAR(255) NOT NULL DEFAULT '';

-- The project an order line is booked on and its total price (material costs, the project's
-- documents).
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS ProjektID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpGesamtpreis DECIMAL(18,4) NOT NULL DEFAULT 0;
