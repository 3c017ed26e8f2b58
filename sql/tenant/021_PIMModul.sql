-- Appointments and the appointments sent on to other users.
CREATE TABLE IF NOT EXISTS termine (
  TerminID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID INT NULL,
  AbsenderID INT NULL,
  AnschriftID INT NULL,
  aBetreff VARCHAR(255) NOT NULL DEFAULT '',
  aBemerkungen LONGTEXT NULL,
  bErledigt TINYINT(1) NOT NULL DEFAULT 0,
  bArt TINYINT(1) NOT NULL DEFAULT 0,
  bErinnerung TINYINT(1) NOT NULL DEFAULT 0,
  bSound TINYINT(1) NOT NULL DEFAULT 0,
  dateDatum DATETIME NULL,
  dateUhrzeit DATETIME NULL,
  dateUhrzeitEnde DATETIME NULL,
  dateErinnerungDatum DATETIME NULL,
  dateErinnerungUhrzeit DATETIME NULL,
  bPeriodisch TINYINT(1) NOT NULL DEFAULT 0,
  AnzahlTage INT NOT NULL DEFAULT 0,
  bOhneUhrzeit TINYINT(1) NOT NULL DEFAULT 0,
  ePrioritaet INT NOT NULL DEFAULT 0,
  Dringlichkeit INT NOT NULL DEFAULT 0,
  ProjektID INT NULL,
  AufgabenID INT NULL,
  TeilnehmerID INT NULL,
  eTeilnehmerTyp INT NOT NULL DEFAULT 0,
  AnsprechpartnerID INT NULL,
  bDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS termineversendung (
  SendeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TerminID INT NULL,
  UserID INT NULL,
  AnUserID INT NULL,
  bBestatigt TINYINT(1) NOT NULL DEFAULT 0,
  bAngeschaut TINYINT(1) NOT NULL DEFAULT 0,
  NeueTerminID INT NULL
);

-- Contracts with recurring documents, as the start-up reminder reads them (BelegeModul.Verträge).
CREATE TABLE IF NOT EXISTS vertrag (
  VertragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  eWaWiBereich INT NOT NULL DEFAULT 0,
  bAktiv TINYINT(1) NOT NULL DEFAULT 1,
  dateNaechsteAusfuehrung DATETIME NULL
);

-- The birthday reminder reads contact persons' birthdays and archive flag, and counts them by AnspID.
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS dateGeburtstag DATETIME NULL;
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS bArchiviert TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS AnspID INT AS (AnsprechpartnerID) VIRTUAL;
