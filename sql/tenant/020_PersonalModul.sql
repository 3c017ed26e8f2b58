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
  FAbezahlt TINYINT(1) NOT NULL DEFAULT 0,
  FAentschuldigt TINYINT(1) NOT NULL DEFAULT 0,
  bGebucht TINYINT(1) NOT NULL DEFAULT 0,
  Buchungsjahr INT,
  AnschriftID INT,
  aName VARCHAR(100),
  aTelefon VARCHAR(50),
  aBemerkungen TEXT
);
