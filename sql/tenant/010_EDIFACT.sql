-- UN/EDIFACT directories loaded into the database (message, segment and qualifier definitions as XML).
CREATE TABLE IF NOT EXISTS edifactmessage (
  EdifactmessagesID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTyp VARCHAR(16) NULL,
  aVersion VARCHAR(16) NULL,
  bLobmessage LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS edifactsegment (
  EdifactsegmentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTag VARCHAR(16) NULL,
  aVersion VARCHAR(16) NULL,
  bLobsegment LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS edifactqualifier (
  EdifactqualifierID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aCode VARCHAR(16) NULL,
  aVersion VARCHAR(16) NULL,
  bLobqualifier LONGBLOB NULL
);

-- EDIFACT profiles: interchange frames ("rahmen") and messages ("nachricht"), as XML.
CREATE TABLE IF NOT EXISTS edifactprofil (
  EdifactprofilID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aName VARCHAR(255) NULL,
  aTyp VARCHAR(32) NULL,
  bLobprofil LONGBLOB NULL
);

-- Interface paths over document types and their links to message types.
CREATE TABLE IF NOT EXISTS schnittstellendefinition (
  SchnittstellendefinitionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBezeichner VARCHAR(255) NULL,
  aInternebezeichnung VARCHAR(255) NULL,
  aBeschreibung TEXT NULL
);

CREATE TABLE IF NOT EXISTS edifactschnittstelle (
  EdifactschnittstelleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SchnittstellenID INT NULL,
  aNachrichtentyp VARCHAR(16) NULL,
  aNachrichtenversion VARCHAR(16) NULL
);

-- Export transactions and their messages.
CREATE TABLE IF NOT EXISTS edifacttransaktionen (
  EdifacttransaktionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aNummer VARCHAR(32) NULL,
  aBezeichnung VARCHAR(255) NULL,
  dateErstelldatum DATETIME NULL,
  dateExportdatum DATETIME NULL,
  aStatus VARCHAR(1) NULL,
  Profil INT NULL,
  Kunde VARCHAR(32) NULL,
  aDateiname VARCHAR(255) NULL,
  bLobinterchange LONGBLOB NULL,
  aLog TEXT NULL,
  Versionhash INT NULL
);

CREATE TABLE IF NOT EXISTS edifactnachrichten (
  EdifactnachrichtenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Profil INT NULL,
  Transaktion INT NULL,
  aObjekt VARCHAR(64) NULL,
  Nummer VARCHAR(32) NULL,
  Gruppe INT NULL
);

CREATE TABLE IF NOT EXISTS edifactgruppen (
  EdifactgruppenreferenznummernID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

-- VDA 4905 call-off import
CREATE TABLE IF NOT EXISTS einheit (
  EinheitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aKurzzeichen VARCHAR(20) NOT NULL DEFAULT '',
  aBez VARCHAR(255) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO einheit (EinheitID,aKurzzeichen,aBez) VALUES (32,'ST','Stück');

CREATE TABLE IF NOT EXISTS VDA4905uenummer (
  kundeID INT NOT NULL DEFAULT 0,
  letzteNummer INT NOT NULL DEFAULT 0,
  dateLetzteNummer DATETIME NULL
);

CREATE TABLE IF NOT EXISTS VDA4905artikelzuordnung (
  variantenID INT NOT NULL DEFAULT 0,
  kundenID INT NOT NULL DEFAULT 0,
  aSachnummerKunde VARCHAR(255) NOT NULL DEFAULT '',
  letzterAbruf INT NOT NULL DEFAULT 0,
  dateLetzterAbruf DATETIME NULL
);

CREATE TABLE IF NOT EXISTS VDA4905gpzuordnung (
  kundenID INT NOT NULL DEFAULT 0,
  aKundennummer VARCHAR(255) NOT NULL DEFAULT '',
  aLieferantennummer VARCHAR(255) NOT NULL DEFAULT ''
);

ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aBelegPositionsNummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS aVDAcode VARCHAR(255) NOT NULL DEFAULT '';
