-- Edit locks of records (WindowsControlLibrary.DataRowLocker).
CREATE TABLE IF NOT EXISTS datensatzsperre (
  aTabelle VARCHAR(64) NOT NULL,
  DatensatzID INT NOT NULL,
  UserID INT NOT NULL,
  PRIMARY KEY (aTabelle, DatensatzID)
);

-- Texts kept in several languages (WindowsControlLibrary.MehrsprachenText): their numbers, and
-- per language the plain text and its formatted (RTF) form.
CREATE TABLE IF NOT EXISTS textzuordnung (
  TextZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);
ALTER TABLE sprachtext ADD COLUMN IF NOT EXISTS aRtf LONGTEXT NULL;

-- Postal addresses (WindowsControlLibrary.Anschrift).
CREATE TABLE IF NOT EXISTS anschrift (
  AnschriftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aStrasse VARCHAR(255) NOT NULL DEFAULT '',
  aPostfach VARCHAR(255) NOT NULL DEFAULT '',
  aPLZ VARCHAR(32) NOT NULL DEFAULT '',
  aOrt VARCHAR(255) NOT NULL DEFAULT '',
  aBundesland VARCHAR(255) NOT NULL DEFAULT '',
  LandID INT NULL,
  BundID INT NULL
);

-- The federal state of an address (read by 017's Intrastat report).
ALTER TABLE anschrift ADD COLUMN IF NOT EXISTS BundeslandID INT NULL;
-- The empty addresses of 020's temporary-worker template (leiharbeiter 1) and employee template (personal 1).
INSERT IGNORE INTO anschrift (AnschriftID) VALUES (1), (2);

-- The root of the personnel categories (KategorienTyp.PersonalKategorien), under which 020's employees and temp workers are filed.
INSERT IGNORE INTO kategorien (KategorienID, root, lft, rgt, aBezeichnung) VALUES (2, 2, 1, 2, 'Personal');
-- The root of the task categories (KategorienTyp.AufgabenKategorien), which 023's tasks load.
INSERT IGNORE INTO kategorien (KategorienID, root, lft, rgt, aBezeichnung) VALUES (3, 3, 1, 2, 'Aufgaben');
-- The roots of the goods, customer, supplier and prospect categories (KategorienTyp 1, 4, 5, 6), under which 015's WaWi import files the categories of imported articles and the mailing list of imported contact persons.
INSERT IGNORE INTO kategorien (KategorienID, root, lft, rgt, aBezeichnung) VALUES (1, 1, 1, 2, 'Waren'), (4, 4, 1, 2, 'Kunden'), (5, 5, 1, 2, 'Lieferanten'), (6, 6, 1, 2, 'Interessenten');
