-- Quality management (024_QMModul): test equipment, inspection plans and their instructions,
-- inspection orders, samples and measured values.
CREATE TABLE IF NOT EXISTS pruefmittel (
  pruefmittelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aNummer VARCHAR(255) NULL,
  aBez VARCHAR(255) NULL,
  dateAngelegtAm DATETIME NULL,
  dateGeaendertAm DATETIME NULL,
  aZeichnNummer VARCHAR(255) NULL,
  typID INT NOT NULL DEFAULT 0,
  ressID INT NULL,
  pruefplanID INT NULL
);

CREATE TABLE IF NOT EXISTS pruefplan (
  pruefplanID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aPruefplanNummer VARCHAR(255) NULL,
  aBezeichnung VARCHAR(255) NULL,
  eStatus INT NOT NULL DEFAULT 0,
  bearbeiter INT NULL,
  dateAngelegtAm DATETIME NULL,
  dateGeaendertAm DATETIME NULL,
  dateGueltigVon DATETIME NULL,
  dateGueltigBis DATETIME NULL,
  vers INT NOT NULL DEFAULT 0,
  fpPpmRate DECIMAL(18,4) NOT NULL DEFAULT 0,
  kopienNummer INT NOT NULL DEFAULT 0,
  originalPlanID INT NULL
);

CREATE TABLE IF NOT EXISTS pruefanweisung (
  pruefAnwID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  pruefplanID INT NULL,
  posnummer INT NOT NULL DEFAULT 0,
  aPruefMerkmal VARCHAR(255) NULL,
  fpSollwert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpToleranzMin DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpToleranzMax DECIMAL(18,4) NOT NULL DEFAULT 0,
  einheit VARCHAR(255) NULL,
  fpUGW DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpOGW DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPruefUmfang DECIMAL(18,4) NOT NULL DEFAULT 0,
  dokuArtID INT NOT NULL DEFAULT 0,
  frequenz VARCHAR(255) NULL,
  bAttributiv TINYINT(1) NOT NULL DEFAULT 0,
  aSollwertAttr VARCHAR(255) NULL,
  pruefortID INT NULL,
  pruefmittelID INT NULL
);

CREATE TABLE IF NOT EXISTS pruefanw_bild (
  bildID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  pruefAnwID INT NULL,
  blobBild LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS pruefauftrag (
  pruefauftragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aPruefauftragNummer VARCHAR(255) NULL,
  pruefplanID INT NULL,
  aBezeichnung VARCHAR(255) NULL,
  dateAngelegtAm DATETIME NULL,
  dateGeaendertAm DATETIME NULL,
  dateGueltigVon DATETIME NULL,
  dateGueltigBis DATETIME NULL,
  eStatus INT NOT NULL DEFAULT 0,
  eTyp INT NOT NULL DEFAULT 0,
  prueflingID INT NOT NULL DEFAULT 0,
  prueferID INT NULL,
  vers INT NOT NULL DEFAULT 0,
  bearbeiter INT NULL
);

CREATE TABLE IF NOT EXISTS stichprobe (
  stichprobenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aNummer VARCHAR(255) NULL,
  dateDatum DATETIME NULL,
  anweisungID INT NULL,
  prueferID INT NULL
);

CREATE TABLE IF NOT EXISTS messwert (
  messwertID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aNummer VARCHAR(255) NULL,
  fpIstVar DECIMAL(18,4) NOT NULL DEFAULT 0,
  aIstAttr VARCHAR(255) NULL,
  eErgebnis INT NOT NULL DEFAULT 0,
  stichprobenID INT NULL
);

CREATE TABLE IF NOT EXISTS qmeinrichtung (
  einrichtungID INT NOT NULL PRIMARY KEY,
  prueflagerID INT NOT NULL DEFAULT 0
);
-- The settings row that QmEinrichtung loads and saves (the inspection store).
INSERT IGNORE INTO qmeinrichtung (einrichtungID) VALUES (1);
-- A test equipment's number and an inspection order's are taken once (Prüfmittel.Save and
-- Prüfauftrag.Save report a taken number by the duplicate key). A plan's number has no key: every
-- order keeps a plan of its own without number (Prüfplan(true): '' under copy number 1).
ALTER TABLE pruefmittel ADD UNIQUE KEY IF NOT EXISTS uk_pruefmittel_nummer (aNummer);
ALTER TABLE pruefauftrag ADD UNIQUE KEY IF NOT EXISTS uk_pruefauftrag_nummer (aPruefauftragNummer);
