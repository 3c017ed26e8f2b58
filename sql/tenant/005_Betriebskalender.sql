-- Company calendar: shifts, shift models (weekly rota), their history per resource, holidays.
CREATE TABLE IF NOT EXISTS Betriebskalender (
  BetriebskalendarID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(100),
  UnterTypID INT,
  dateVon DATETIME,
  dateBis DATETIME,
  datePauseVon DATETIME,
  datePauseBis DATETIME,
  ArbeitFeiertag TINYINT(1) NOT NULL DEFAULT 0,
  1_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  2_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  3_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  4_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  5_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  6_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0,
  7_Arbeitstag TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS SchichtModell (
  SchichtModellID INT NOT NULL PRIMARY KEY,
  aModellNummer VARCHAR(50),
  aBezeichnung VARCHAR(100),
  aBemerkung TEXT,
  aMatchCode VARCHAR(100),
  WoAnzahl INT,
  ChangeNummer INT NOT NULL DEFAULT 0,
  aAlteBezeichnung VARCHAR(100),
  Aktiv TINYINT(1) NOT NULL DEFAULT 1,
  eStatus INT NOT NULL DEFAULT 0,
  dateErstelltAm DATETIME,
  dateletzteAenderung DATETIME
);

CREATE TABLE IF NOT EXISTS ModellAufbau (
  ModellAufbauID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SchichtModellID INT,
  WochenNummer INT,
  WochenTag INT,
  SchichtID INT
);

CREATE TABLE IF NOT EXISTS SchichtModellSet (
  SchichtModellSetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Dummy INT
);

CREATE TABLE IF NOT EXISTS SchichtModellHistorySet (
  SchichtModellHistorySetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SchichtModellSetID INT,
  SchichtModellID INT,
  Eintrittsdatum DATETIME,
  Austrittsdatum DATETIME,
  ArbeitsplatzID INT,
  AnfangsschichtID INT,
  dateAenderung DATETIME,
  Color INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS feiertage (
  FeiertagID INT NOT NULL PRIMARY KEY,
  BLandID INT,
  aFeiertage VARCHAR(100),
  Tage INT NOT NULL DEFAULT 0,
  dateFeiertag DATETIME,
  bBenutzerdef TINYINT(1) NOT NULL DEFAULT 0,
  bbasiertauf TINYINT(1) NOT NULL DEFAULT 0,
  basiertFeiertagID INT NOT NULL DEFAULT 0,
  basiertBeweglFeiertagID INT NOT NULL DEFAULT 0,
  bJaehrlich TINYINT(1) NOT NULL DEFAULT 1
);

-- Resources of production planning whose absences the plan and PPS read.
CREATE TABLE IF NOT EXISTS arbeitskraft (
  ArbeitskraftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeiharbeiterID INT
);

CREATE TABLE IF NOT EXISTS ressourcenheader (
  RessourcenHeaderID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TypID INT,
  RessourcenID INT,
  aBezeichnung VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS maschinenmeldung (
  MaschinenmeldungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RessourcenHeaderID INT,
  datetimeVon DATETIME,
  datetimeBis DATETIME,
  eTyp INT,
  aBeschreibung TEXT
);

-- Deviations from a shift (capacity planning): extra work (eStatus 0) or time off (1) from
-- VonInMinuten to BisInMinuten after midnight, on the days dateVon..dateBis (open when NULL).
CREATE TABLE IF NOT EXISTS abweichung (
  AbweichungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BetriebskalendarID INT,
  eStatus INT NOT NULL DEFAULT 0,
  dateVon DATETIME,
  dateBis DATETIME,
  VonInMinuten INT NOT NULL DEFAULT 0,
  BisInMinuten INT NOT NULL DEFAULT 0
);

-- The standard shift model (ID 1) that new employees, temporary workers and machines start with
-- (their first history row names it), and the key that refuses deleting a model a history row
-- still uses: SchichtModell.Delete reports that refusal as "in use". It holds what SchichtModell()
-- and Save write of a model (its number, which the window keeps for model 1, the creation time it
-- shows, the name a new version of it is named after).
INSERT IGNORE INTO SchichtModell (SchichtModellID, aModellNummer, aBezeichnung, aAlteBezeichnung, WoAnzahl, dateErstelltAm)
  VALUES (1, '1', 'Standard', 'Standard', 1, NOW());
ALTER TABLE SchichtModellHistorySet ADD CONSTRAINT fk_SchichtModellHistorySet_SchichtModell
  FOREIGN KEY IF NOT EXISTS (SchichtModellID) REFERENCES SchichtModell (SchichtModellID);
-- A model's number is taken once (SchichtModell.Save reports a taken number by the duplicate key;
-- a copy and a new version of a model get a number of their own).
ALTER TABLE SchichtModell ADD UNIQUE KEY IF NOT EXISTS uk_schichtmodell_nummer (aModellNummer);

-- The standard shift (ID 1), the start shift (AnfangsschichtID) of that first history row, worked
-- Monday to Friday 07:00–15:30, and the standard model's rota of it: capacity planning reads a
-- resource's days from them.
INSERT IGNORE INTO Betriebskalender (BetriebskalendarID, aBezeichnung, dateVon, dateBis, 1_Arbeitstag, 2_Arbeitstag, 3_Arbeitstag, 4_Arbeitstag, 5_Arbeitstag)
  VALUES (1, 'Standard', '2000-01-01 07:00', '2000-01-01 15:30', 1, 1, 1, 1, 1);
INSERT IGNORE INTO ModellAufbau (ModellAufbauID, SchichtModellID, WochenNummer, WochenTag, SchichtID)
  VALUES (1, 1, 1, 1, 1), (2, 1, 1, 2, 1), (3, 1, 1, 3, 1), (4, 1, 1, 4, 1), (5, 1, 1, 5, 1);
-- The shift-model set of 020's templates, whose history rows Personal() and Leiharbeiter() copy.
INSERT IGNORE INTO SchichtModellSet (SchichtModellSetID) VALUES (1);
