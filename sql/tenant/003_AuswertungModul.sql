-- 003_AuswertungModul: the shared report settings (one row, key 1), the key figures, the P&L
-- lines and the chart's period selection.
CREATE TABLE IF NOT EXISTS auswertungeinrichtung (
  AuswertungEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  bBWA TINYINT(1) NOT NULL DEFAULT 0,
  bBilanz TINYINT(1) NOT NULL DEFAULT 0,
  bBuchungsjournal TINYINT(1) NOT NULL DEFAULT 0,
  bDeckblatt TINYINT(1) NOT NULL DEFAULT 0,
  bDruckdatum TINYINT(1) NOT NULL DEFAULT 0,
  bDruckzeit TINYINT(1) NOT NULL DEFAULT 0,
  bFortlaufendeNummern TINYINT(1) NOT NULL DEFAULT 0,
  bGuV TINYINT(1) NOT NULL DEFAULT 0,
  bKontennachweis TINYINT(1) NOT NULL DEFAULT 0,
  bKstKtr TINYINT(1) NOT NULL DEFAULT 0,
  bKumuliert TINYINT(1) NOT NULL DEFAULT 0,
  bNullKonten TINYINT(1) NOT NULL DEFAULT 0,
  bNullUnterdruecken TINYINT(1) NOT NULL DEFAULT 0,
  bOPListe TINYINT(1) NOT NULL DEFAULT 0,
  bPersonenkonten TINYINT(1) NOT NULL DEFAULT 0,
  bSchlussbemerkung TINYINT(1) NOT NULL DEFAULT 0,
  bSeiteJeFirma TINYINT(1) NOT NULL DEFAULT 0,
  bSeiteJeKonto TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertBelegdatumK TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertBelegdatumOP TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertKontenBezK TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertKontenBezOP TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertKontenNrK TINYINT(1) NOT NULL DEFAULT 0,
  bSortiertKontenNrOP TINYINT(1) NOT NULL DEFAULT 0,
  bSummenSaldenListe TINYINT(1) NOT NULL DEFAULT 0,
  bUStVA TINYINT(1) NOT NULL DEFAULT 0,
  eAuswertungsArt INT NOT NULL DEFAULT 0,
  eAuswertungsBereich INT NOT NULL DEFAULT 0
);
INSERT IGNORE INTO auswertungeinrichtung (AuswertungEinrichtungID) VALUES (1);

CREATE TABLE IF NOT EXISTS kennzahlen (
  KZID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  aDetailliert VARCHAR(255) NOT NULL DEFAULT '',
  aText TEXT NULL
);

CREATE TABLE IF NOT EXISTS guv (
  GuVID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpBetrag DECIMAL(18,4) NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS diagrammauswahl (
  DiagrammauswahlID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PeriodeID INT NULL,
  dateBeginn DATETIME NULL,
  dateEnde DATETIME NULL
);
