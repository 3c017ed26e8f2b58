-- 019_PeriodenAbschluss: stored VAT returns and their positions, the ELSTER settings, the tax
-- offices, and the archive flags of the documents offered after a month close.
CREATE TABLE IF NOT EXISTS ustva (
  UStVAID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpUStZahllast DECIMAL(18,4) NULL DEFAULT 0,
  dateDatum DATETIME NULL,
  Periode INT NULL DEFAULT 0,
  Jahr INT NULL DEFAULT 0,
  eTyp INT NULL DEFAULT 0,
  bBerichtigt TINYINT(1) NULL DEFAULT 0,
  bBelegeEingereicht TINYINT(1) NULL DEFAULT 0,
  bWiderrufEinzugerm TINYINT(1) NULL DEFAULT 0,
  bVerrechngErstattgsbetrag TINYINT(1) NULL DEFAULT 0,
  fpAnrechnung DECIMAL(18,4) NULL DEFAULT 0
);
-- The return's ELSTER state as the VAT return list reads it (UStVASuchPanel): a reported return's
-- month or quarter is no longer offered, and the list shows the day it was sent.
ALTER TABLE ustva ADD COLUMN IF NOT EXISTS bGemeldet TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE ustva ADD COLUMN IF NOT EXISTS dateGesendet DATETIME NULL;

CREATE TABLE IF NOT EXISTS ustvapositionen (
  UStVAPositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UStVAID INT NULL,
  fpBetrag DECIMAL(18,4) NULL DEFAULT 0,
  Kennzahl INT NULL,
  UStZeile INT NULL,
  UStSpalte INT NULL
);

CREATE TABLE IF NOT EXISTS elstereinrichtung (
  ElsterEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aElsterIP1 VARCHAR(64) NULL DEFAULT '', aElsterIP2 VARCHAR(64) NULL DEFAULT '', aElsterIP3 VARCHAR(64) NULL DEFAULT '',
  aElsterIP4 VARCHAR(64) NULL DEFAULT '', aElsterIP5 VARCHAR(64) NULL DEFAULT '', aMyIP1 VARCHAR(64) NULL DEFAULT '',
  ElsterPort1 INT NULL DEFAULT 0, ElsterPort2 INT NULL DEFAULT 0, ElsterPort3 INT NULL DEFAULT 0,
  ElsterPort4 INT NULL DEFAULT 0, ElsterPort5 INT NULL DEFAULT 0,
  MyPort1 INT NULL DEFAULT 0, MyPort2 INT NULL DEFAULT 0, MyPort3 INT NULL DEFAULT 0, MyPort4 INT NULL DEFAULT 0, MyPort5 INT NULL DEFAULT 0,
  bZeitraumMelden TINYINT(1) NULL DEFAULT 0,
  bIsTestsendung TINYINT(1) NULL DEFAULT 0,
  bBescheidAbholen TINYINT(1) NULL DEFAULT 0,
  bSchluesselErzeugen TINYINT(1) NULL DEFAULT 0,
  aEmail VARCHAR(128) NULL DEFAULT ''
);
INSERT IGNORE INTO elstereinrichtung (ElsterEinrichtungID) VALUES (1);

CREATE TABLE IF NOT EXISTS finanzaemter (
  BUFA_Nr INT NOT NULL PRIMARY KEY,
  finanzamtsname VARCHAR(255) NULL,
  strasse VARCHAR(255) NULL,
  PLZ VARCHAR(10) NULL,
  Ort VARCHAR(64) NULL
);

ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS bAbgeschlossen TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS bArchiviert TINYINT(1) NOT NULL DEFAULT 0;
