-- The database of the schema-update tool (031_Import DatabaseUpdate): per update version the
-- script pieces and the renamed tables and fields.
CREATE DATABASE IF NOT EXISTS db_updates;
USE db_updates;

CREATE TABLE IF NOT EXISTS Updates (
  UpdateID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aVersion VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Scripts (
  ScriptID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UpdateID INT NOT NULL,
  Position INT NOT NULL DEFAULT 0,
  Statements TEXT
);

CREATE TABLE IF NOT EXISTS Tabellen (
  TabelleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UpdateID INT NOT NULL,
  aName VARCHAR(64) NOT NULL DEFAULT '',
  aName_Neu VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Felder (
  FeldID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TabelleID INT NOT NULL,
  aName VARCHAR(64) NOT NULL DEFAULT '',
  aName_Neu VARCHAR(64) NOT NULL DEFAULT ''
);
