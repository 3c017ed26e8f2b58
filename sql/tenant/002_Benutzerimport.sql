-- The tables of the ASCII import (002_Benutzerimport): profiles, their scripts and the scripts'
-- column mappings.
CREATE TABLE IF NOT EXISTS profile (
  ProfilID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aName VARCHAR(255) NULL,
  dateDatum DATETIME NULL,
  aBeschreibung TEXT NULL,
  aBearbeiter VARCHAR(255) NULL,
  bAusProfildatei TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS skripte (
  SkriptID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTransferpfad TEXT NULL,
  aArt VARCHAR(20) NULL,
  aCodierung VARCHAR(20) NULL,
  aDateityp VARCHAR(20) NULL,
  aFunktionen TEXT NULL,
  aKommentar TEXT NULL,
  Startindex INT NOT NULL DEFAULT 0,
  Trennzeichen INT NOT NULL DEFAULT -1,
  Zusatztrennzeichen INT NOT NULL DEFAULT -1,
  ProfilID INT NULL,
  bFunktionAktiviert TINYINT(1) NOT NULL DEFAULT 0,
  aLangtextpfad TEXT NULL,
  bSkriptImportieren TINYINT(1) NOT NULL DEFAULT 1,
  bTrimmen TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS feldzuordnung (
  FeldzuordnungsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Quellfeldindex INT NOT NULL DEFAULT -1,
  aQuellfeldname VARCHAR(255) NULL,
  Zielfeldindex INT NOT NULL DEFAULT -1,
  aZielfeldname VARCHAR(255) NULL,
  SkriptID INT NULL
);
