-- The mandanten database: the tenant list, the licence counts and the licences in use.
CREATE DATABASE IF NOT EXISTS mandanten;
USE mandanten;

CREATE TABLE IF NOT EXISTS mandant (
  aName VARCHAR(64) NOT NULL PRIMARY KEY,
  aDbName VARCHAR(64) NOT NULL,
  aHostname_IP VARCHAR(255) NOT NULL,
  Port INT NOT NULL,
  eInterface VARCHAR(32) NOT NULL,
  aFenvitoVersion VARCHAR(32) NOT NULL DEFAULT '',
  aClientVersion VARCHAR(32) NOT NULL DEFAULT '',
  aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  bSperre TINYINT(1) NOT NULL DEFAULT 0,
  aUpdatePfad VARCHAR(255) NOT NULL DEFAULT ''
);
-- A tenant registered without a version is at the level of the tenant schema sql/tenant creates
-- (the program reads the version's parts: PPSEinrichtung.NotizInDB, BerichtArbeitsgang.V2_3_8).
ALTER TABLE mandant ALTER COLUMN aFenvitoVersion SET DEFAULT '2.13.0';

CREATE TABLE IF NOT EXISTS Lizenzen (
  LizenzCode INT NOT NULL,
  Programm INT NOT NULL,
  Lizenzen INT NOT NULL DEFAULT 0,
  Gesperrt TINYINT(1) NOT NULL DEFAULT 0,
  aBezeichnung VARCHAR(64) NOT NULL DEFAULT '',
  Aktiv TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (LizenzCode, Programm)
);

CREATE TABLE IF NOT EXISTS Aktive_Lizenzen (
  LizenzCode INT NOT NULL,
  UID VARCHAR(40) NOT NULL,
  aMandant VARCHAR(64) NOT NULL,
  UserID INT NOT NULL,
  aUser VARCHAR(64) NOT NULL DEFAULT '',
  dateAktiviert DATETIME NULL,
  MandConnID INT NOT NULL DEFAULT 0,
  Programm INT NOT NULL DEFAULT 0,
  dateAlive DATETIME NULL
);

-- The licence connection of every station (Lizenzen opens it with this login).
CREATE USER IF NOT EXISTS 'client'@'%' IDENTIFIED BY 'YOUR_DB_PASSWORD';
GRANT SELECT, INSERT, UPDATE, DELETE ON mandanten.* TO 'client'@'%';
