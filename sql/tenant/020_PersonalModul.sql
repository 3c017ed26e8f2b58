-- Personnel: holidays, sick notes and absences.
CREATE TABLE IF NOT EXISTS urlaub (
  UrlaubID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  UArtID INT,
  dateVon DATETIME,
  dateBis DATETIME,
  bHalbVon TINYINT(1) NOT NULL DEFAULT 0,
  bHalbBis TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  Urlaubsjahr INT,
  VertretungID INT,
  AnschriftID INT,
  aTelefon VARCHAR(50),
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS krankmeldungen (
  KrankmeldID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  KrankmeldungsartID INT,
  dateKrankVon DATETIME,
  dateKrankBis DATETIME,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  jahr INT,
  AnschriftArztID INT,
  aArztName VARCHAR(100),
  aArztTel VARCHAR(50),
  aArztVorw VARCHAR(20),
  aArztFax VARCHAR(50),
  aArztVorwFax VARCHAR(20),
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS fehlzeit (
  FehlzeitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  FArtID INT,
  dateVon DATETIME,
  dateBis DATETIME,
  timeVon DATETIME,
  timeBis DATETIME,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  Buchungsjahr INT,
  AnschriftID INT,
  aName VARCHAR(100),
  aTelefon VARCHAR(50),
  aBemerkungen TEXT
);

-- Employees and applicants; PersID 1 is the template new records copy.
-- 014 makes the table first with the columns its mail list reads.
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Nummer INT NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Matchcode VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aName VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aVName VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS anschriftID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS AnredeID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS TitelID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS AbtID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS FunkID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS PersGrupID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS FamID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS KrankenkasseID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS LohnGruppeID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS GehaltsGruppeID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS SteuerklasseID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS AusGrundId INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS BankVerbindungenID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS BereichID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS KostenstelleID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS KostentraegerID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS SchichtModellID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS SchichtModellSetID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS BetriebskalenderID INT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS UJahresabschlussID INT NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS PMonatsabschlussID INT NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS dateEintritt DATETIME;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS dateAustritt DATETIME;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS dateGeburtstag DATETIME;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS dateAenderung DATETIME;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aGeburtsort VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS rentenvers_nr VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS sozialvers_nr VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aGefahrtarifstelle VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aTel VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aFaxVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aFax VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aHandyVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aHandy VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPagerVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPager VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aEmail VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aWeb VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivTelVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivTel VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivFaxVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivFax VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivHandyVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivHandy VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivPagerVorw VARCHAR(20);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivPager VARCHAR(50);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aPrivEmail VARCHAR(100);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aText TEXT;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bMitarbeiternochaktiv TINYINT(1) NOT NULL DEFAULT 1;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bBewerber TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bPPS TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bKinderVorhanden TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpAnzUtage DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpRestVJ DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpZusatzurl DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpVerfallenerUrl DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpUeberstunden DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS fpKinderfreibetrag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Stundenlohn DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Verrechnung DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Vwl_monat DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Vwl_monat2 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS faktor_vk_kalk DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS Lohnkosten_min DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS krankAkt INT NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS krankVJ INT NOT NULL DEFAULT 0;
ALTER TABLE personal ADD COLUMN IF NOT EXISTS krankVortrag INT NOT NULL DEFAULT 0;
ALTER TABLE personal MODIFY COLUMN aVName VARCHAR(255) NULL;
ALTER TABLE personal MODIFY COLUMN aName VARCHAR(255) NULL;
ALTER TABLE personal MODIFY COLUMN aEmail VARCHAR(255) NULL;

-- Temporary (external) workers; LeihArbID 1 is the template.
-- 014 makes the table first with the columns its mail list reads.
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS Nummer INT NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS Matchcode VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aName VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aVName VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS AnschriftID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS AnredeID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS TitelID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS AbtID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS FunkID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS PersGrupID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS AusGrundId INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS BereichID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS KostenstelleID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS KostentraegerID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS LieferantID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS KSatzEinheitID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS SchichtModellID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS SchichtModellSetID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS BetriebskalenderID INT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS UJahresabschlussID INT NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS PMonatsabschlussID INT NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS dateEintritt DATETIME;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS dateAustritt DATETIME;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS dateAenderung DATETIME;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS sozialvers_nr VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aLieferantNummer VARCHAR(50);
-- No aFunktion, aPersGrup, aAustrittsgrund here: Leiharbeiter.Laden reads those names joined from their tables beside l.*.
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aTitel VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aAbtname VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aAnrede VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aTel VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aFaxVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aFax VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aHandyVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aHandy VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPagerVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPager VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aEmail VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aWeb VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivTelVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivTel VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivFaxVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivFax VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivHandyVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivHandy VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivPagerVorw VARCHAR(20);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivPager VARCHAR(50);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aPrivEmail VARCHAR(100);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aText TEXT;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS bNochaktiv TINYINT(1) NOT NULL DEFAULT 1;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS bPPS TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS fpKostensatz DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS fpUeberstunden DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE leiharbeiter MODIFY COLUMN aVName VARCHAR(255) NULL;
ALTER TABLE leiharbeiter MODIFY COLUMN aName VARCHAR(255) NULL;
ALTER TABLE leiharbeiter MODIFY COLUMN aEmail VARCHAR(255) NULL;

CREATE TABLE IF NOT EXISTS pers_bild (
  PersID INT,
  LeihArbID INT,
  blobPassbild LONGBLOB
);

CREATE TABLE IF NOT EXISTS PersonalKategorienZuordnung (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  KategorienID INT,
  PersID INT,
  LeihArbID INT
);

CREATE TABLE IF NOT EXISTS alternativeLohnkosten (
  ALohnkostenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  ArbeitskraftID INT,
  aBezeichnung VARCHAR(100),
  eTyp INT NOT NULL DEFAULT 0,
  fpLohnkosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVKFaktor DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpVKPreis DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS krankenkasse (KrankenkasseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aKrankenkasse VARCHAR(100));
CREATE TABLE IF NOT EXISTS lohngruppe (LohnGruppeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aLohngruppe VARCHAR(100));
CREATE TABLE IF NOT EXISTS gehaltsgruppe (GehaltsGruppeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aGehaltsgruppe VARCHAR(100));
CREATE TABLE IF NOT EXISTS steuerklasse (SteuerklasseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aSteuerklasse VARCHAR(100));
CREATE TABLE IF NOT EXISTS austrittsgrund (AusGrundID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aAustrittsgrund VARCHAR(100));
CREATE TABLE IF NOT EXISTS Abteilung (AbtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aAbtName VARCHAR(100));
CREATE TABLE IF NOT EXISTS Funktion (FunkID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aFunktion VARCHAR(100));
CREATE TABLE IF NOT EXISTS Personengruppe (PersGrupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aPersGrup VARCHAR(100));
CREATE TABLE IF NOT EXISTS Familienstand (FamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aFamilienstand VARCHAR(100));
CREATE TABLE IF NOT EXISTS Titel (TitelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aTitel VARCHAR(100));
-- The pager prefixes the employee and temp-worker masks offer.
CREATE TABLE IF NOT EXISTS Pager (PagerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aVorwahl VARCHAR(20));

CREATE TABLE IF NOT EXISTS angehoerige (
  AngehoerID INT NOT NULL PRIMARY KEY,
  PersID INT,
  AnschriftID INT,
  aNachname VARCHAR(100),
  aVorname VARCHAR(100),
  aStatus VARCHAR(100),
  aTelefon VARCHAR(50),
  aEmail VARCHAR(100),
  aAnmerkungen TEXT,
  dateGebDat DATETIME
);

CREATE TABLE IF NOT EXISTS anwesenheit (
  AnwesenheitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  dateDatum DATETIME,
  timeVon DATETIME,
  timeBis DATETIME,
  bAusserHaus TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  bFeiertag TINYINT(1) NOT NULL DEFAULT 0,
  Pause INT NOT NULL DEFAULT 0,
  aBemerkungen TEXT
);

CREATE TABLE IF NOT EXISTS urlaubsarten (UArtID INT NOT NULL PRIMARY KEY, aArt VARCHAR(100), aBeschreibung TEXT,
  bAbgezogen TINYINT(1) NOT NULL DEFAULT 1, bBezahlt TINYINT(1) NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS krankmeldungsart (KrankmeldungsartID INT NOT NULL PRIMARY KEY, aArt VARCHAR(100));
CREATE TABLE IF NOT EXISTS fehlzeitarten (FArtID INT NOT NULL PRIMARY KEY, aName VARCHAR(100), aBemerkungen TEXT,
  bBezahlt TINYINT(1) NOT NULL DEFAULT 0);
-- The type's name as Krankmeldung reads it, and whether an absence of the type is excused (Fehlzeitart).
ALTER TABLE krankmeldungsart ADD COLUMN IF NOT EXISTS Krankmeldungsart VARCHAR(100);
ALTER TABLE fehlzeitarten ADD COLUMN IF NOT EXISTS bEntschuldigt TINYINT(1) NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS PersonalEinrichtung (
  EinrichtungID INT NOT NULL PRIMARY KEY,
  bautoloeschen INT NOT NULL DEFAULT 0,
  alterdaten INT NOT NULL DEFAULT 0,
  bRest TINYINT(1) NOT NULL DEFAULT 0,
  bVerfallRest TINYINT(1) NOT NULL DEFAULT 0,
  dateVerfall DATETIME
);

CREATE TABLE IF NOT EXISTS UJahresabschluss (
  UJahresabschlussID INT NOT NULL PRIMARY KEY,
  Jahr INT,
  bVerfallen TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS PMonatsabschluss (
  PMonatsabschlussID INT NOT NULL PRIMARY KEY,
  Jahr INT,
  Monat INT
);

CREATE TABLE IF NOT EXISTS pvortragsdaten (
  PVortragsdatenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  fpstundenvortrag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpurlaubsvortrag DECIMAL(18,4) NOT NULL DEFAULT 0
);

-- Working-time accounts of a month (Monat 0: the year row). The hours are hours,minutes in two
-- places, as Zeitkonto writes them and reads the minutes back from their text.
CREATE TABLE IF NOT EXISTS arbeitszeitkonto (
  ArbeitszeitkontoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT,
  LeihArbID INT,
  Jahr INT,
  Monat INT,
  bJahresabschluss TINYINT(1) NOT NULL DEFAULT 0,
  fpsollstundenmonat DECIMAL(18,2) NOT NULL DEFAULT 0,
  fpiststundenmonat DECIMAL(18,2) NOT NULL DEFAULT 0,
  fpfehlstundenmonat DECIMAL(18,2) NOT NULL DEFAULT 0,
  fpstundendifferenz DECIMAL(18,2) NOT NULL DEFAULT 0,
  fpueberstundenvortrag DECIMAL(18,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS qualifikation (
  QualifikationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PersID INT, LeihArbID INT,
  aQualifikationsart VARCHAR(100),
  aQualifikationstyp VARCHAR(100),
  aBezeichnung VARCHAR(100),
  aAbschluss VARCHAR(100),
  aBewertung VARCHAR(100),
  aDauer VARCHAR(100),
  aBemerkung TEXT,
  dateVon DATETIME, dateBis DATETIME
);

-- The choice lists of the qualification dialog (kinds; types, titles and degrees of a kind;
-- ratings) and of the relative dialog (relations), named as the dialogs fill their boxes.
CREATE TABLE IF NOT EXISTS Qualifikationsart (QualiArtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aArt VARCHAR(100));
CREATE TABLE IF NOT EXISTS Qualifikationstyp (QualiTypID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, QualiArtID INT, aTyp VARCHAR(100));
CREATE TABLE IF NOT EXISTS Qualifikationsbezeichnung (QualiBezID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, QualiArtID INT, aBezeichnung VARCHAR(100));
CREATE TABLE IF NOT EXISTS Qualifikationsabschluss (QualiAbschlussID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, QualiArtID INT, aAbschluss VARCHAR(100));
CREATE TABLE IF NOT EXISTS Qualifikationsbewertung (QualiBewertungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aBewertung VARCHAR(100));
CREATE TABLE IF NOT EXISTS Angehoerstatus (AngehoerStatusID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aStatus VARCHAR(100));

-- Organisation areas (nested set in lft/rgt) and workplaces (a workplace number is given once:
-- Arbeitsplatz.Save reports a repeated one).
CREATE TABLE IF NOT EXISTS Bereiche (
  BereicheID INT NOT NULL PRIMARY KEY,
  aBez VARCHAR(100),
  aBemerkung TEXT,
  lft INT NOT NULL DEFAULT 0,
  rgt INT NOT NULL DEFAULT 0,
  level INT NOT NULL DEFAULT 0,
  root INT NOT NULL DEFAULT 0,
  typID INT,
  leiterID INT
);

CREATE TABLE IF NOT EXISTS BereicheTyp (BereicheTypID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aBezeichnung VARCHAR(100));

CREATE TABLE IF NOT EXISTS Arbeitsplaetze (
  ArbeitsplatzID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer VARCHAR(50) UNIQUE,
  aBezeichnung VARCHAR(100),
  aMatchCode VARCHAR(100),
  aRaum VARCHAR(100),
  aBemerkung TEXT,
  BereicheID INT,
  bMehrfachBelegbar TINYINT(1) NOT NULL DEFAULT 0,
  eStatus INT NOT NULL DEFAULT 0
);

-- The root of the area tree (ID 0, without a name: an area's path starts below it) that the tree
-- loads and new top areas go under, and the type 0 of an area without a chosen type (Bereich.Save
-- writes 0; the employee windows read its name). An explicit 0 would draw the next automatic key,
-- so the type row is renumbered to 0 after the insert.
INSERT IGNORE INTO Bereiche (BereicheID, aBez, lft, rgt) VALUES (0, '', 1, 2);
INSERT INTO BereicheTyp (aBezeichnung) SELECT 'Bereich' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM BereicheTyp WHERE BereicheTypID = 0);
UPDATE BereicheTyp SET BereicheTypID = 0 WHERE aBezeichnung = 'Bereich' AND NOT EXISTS (SELECT 1 FROM (SELECT BereicheTypID FROM BereicheTyp WHERE BereicheTypID = 0) t);
-- An area that staff or a workplace belong to is refused deleting (Bereich.Delete reports it as
-- in use).
ALTER TABLE personal ADD CONSTRAINT fk_personal_Bereiche FOREIGN KEY IF NOT EXISTS (BereichID) REFERENCES Bereiche (BereicheID);
ALTER TABLE leiharbeiter ADD CONSTRAINT fk_leiharbeiter_Bereiche FOREIGN KEY IF NOT EXISTS (BereichID) REFERENCES Bereiche (BereicheID);
ALTER TABLE Arbeitsplaetze ADD CONSTRAINT fk_Arbeitsplaetze_Bereiche FOREIGN KEY IF NOT EXISTS (BereicheID) REFERENCES Bereiche (BereicheID);

-- Equipment lent to staff.
CREATE TABLE IF NOT EXISTS Ausstattung (
  AusstattungID INT NOT NULL PRIMARY KEY,
  aBezeichnung VARCHAR(100),
  aBeschreibung TEXT,
  aInventarnummer VARCHAR(50),
  aSeriennummer VARCHAR(50),
  dateKauf DATETIME,
  fpGesamtmenge DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Ausleihe (
  AusleiheID INT NOT NULL PRIMARY KEY,
  AusstattungsID INT,
  PersID INT,
  LeihArbID INT,
  aNachname VARCHAR(100),
  aVorname VARCHAR(100),
  fpGesamtmenge DECIMAL(18,4) NOT NULL DEFAULT 1,
  dateAusleihe DATETIME,
  dateRueckgabe DATETIME,
  dateRueckgabefrist DATETIME,
  fpAusgebucht DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpRestmenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  aBemerkungen TEXT
);
ALTER TABLE FenvitoEinrichtung ADD COLUMN IF NOT EXISTS WaehrungsangabenNKS INT NOT NULL DEFAULT 2;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS eTeilnehmerTyp INT NOT NULL DEFAULT 0;

-- The templates Personal() and Leiharbeiter() copy (Personal.Save writes its address: an empty one,
-- 032's anschrift 2, as Personal() gives each employee; Leiharbeiter.Laden needs a salutation: 026's Herr;
-- Leiharbeiter.Load its address: an empty one, 032's anschrift 1, as Leiharbeiter() gives each worker;
-- no supplier as LeiharbeiterFormular stores none, -1, its picker's value for none).
INSERT IGNORE INTO personal (PersID, aName, SchichtModellSetID, AnschriftID) VALUES (1, 'Vorlage', 1, 2);
INSERT IGNORE INTO leiharbeiter (LeihArbID, aName, SchichtModellSetID, AnredeID, AnschriftID, LieferantID) VALUES (1, 'Vorlage', 1, 1, 1, -1);
-- A personnel number is taken once among employees and once among applicants (CheckPersonalNummer
-- checks a number per group; Personal.Save reports a taken one by the duplicate key), a temporary
-- worker's once (Leiharbeiter.Save); the templates hold 0, new records the next number.
ALTER TABLE personal ADD UNIQUE KEY IF NOT EXISTS uk_personal_nummer (Nummer, bBewerber);
ALTER TABLE leiharbeiter ADD UNIQUE KEY IF NOT EXISTS uk_leiharbeiter_nummer (Nummer);
-- The vacation type a new holiday starts with (Urlaub(Personal) loads Urlaubsart 0).
INSERT IGNORE INTO urlaubsarten (UArtID, aArt, aBeschreibung) VALUES (0, 'Urlaub', '');
-- The closing rows 0 of records not yet closed, 0 until a first closing is set (Personal.Laden parses the year).
INSERT IGNORE INTO UJahresabschluss (UJahresabschlussID, Jahr) VALUES (0, 0);
INSERT IGNORE INTO PMonatsabschluss (PMonatsabschlussID, Jahr, Monat) VALUES (0, 0, 0);
-- The settings row that PersonalEinrichtung loads and saves (its dialog only updates it).
INSERT IGNORE INTO PersonalEinrichtung (EinrichtungID) VALUES (1);
-- The titles the personnel and contact windows offer.
INSERT IGNORE INTO Titel (TitelID, aTitel) VALUES (1, 'Dr.'), (2, 'Prof.');
-- The absence type the hours account counts against overtime (Zeitkonto reads it by name).
INSERT IGNORE INTO fehlzeitarten (FArtID, aName, aBemerkungen, bEntschuldigt) VALUES (1, 'Stundenabbau', '', 1);
