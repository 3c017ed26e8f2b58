-- The print forms (014_FormularModul): stored report templates, each user's preferred form and
-- printer settings, the Formulartor's subreports and their objects, dot-matrix control codes.
CREATE TABLE IF NOT EXISTS formulare (
  FormularID INT NOT NULL PRIMARY KEY,
  FormularGrpID INT NULL,
  aName VARCHAR(255) NULL,
  aFilename VARCHAR(255) NULL,
  aMatchcode VARCHAR(255) NULL,
  aFormcodes TEXT NULL,
  bGesperrt TINYINT(1) NOT NULL DEFAULT 0,
  blobDaten LONGBLOB NULL,
  Timestamp DATETIME NULL,
  Version INT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS formular_pref (
  FormularID INT NOT NULL,
  UserID INT NOT NULL,
  aParamName VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS FormularParam (
  FormMainID INT NOT NULL,
  aParamName VARCHAR(64) NOT NULL
);

CREATE TABLE IF NOT EXISTS DruckerParam (
  DruckerParamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FormularID INT NOT NULL DEFAULT 0,
  UserID INT NULL,
  aParamName VARCHAR(64) NULL,
  aDruckerName VARCHAR(255) NULL,
  aPapierName VARCHAR(255) NULL,
  aPapierQuelle VARCHAR(255) NULL,
  bCustomFormat TINYINT(1) NOT NULL DEFAULT 0,
  bQuerformat TINYINT(1) NOT NULL DEFAULT 0,
  eDuplex INT NOT NULL DEFAULT 1,
  Kopien INT NOT NULL DEFAULT 1,
  bSortierung TINYINT(1) NOT NULL DEFAULT 1,
  bQuick TINYINT(1) NOT NULL DEFAULT 0,
  RandOben INT NOT NULL DEFAULT 100,
  RandUnten INT NOT NULL DEFAULT 100,
  RandLinks INT NOT NULL DEFAULT 100,
  RandRechts INT NOT NULL DEFAULT 100
);

CREATE TABLE IF NOT EXISTS formulartor_subrpt (
  SubRptID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aName VARCHAR(64) NULL,
  aFilename VARCHAR(255) NULL,
  blobDaten LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS formulartor_obj (
  ObjectID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SubRptID INT NOT NULL,
  aName VARCHAR(64) NULL,
  ROKind TINYINT NOT NULL DEFAULT 0,
  blobFormat LONGBLOB NULL,
  blobDaten LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS Steuerbefehle (
  CCID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aName VARCHAR(64) NOT NULL,
  aBaseCC VARCHAR(64) NULL,
  tBeschreibung TEXT NULL,
  tDruckerzuordnung TEXT NULL,
  Codepage INT NOT NULL DEFAULT 8859,
  tCodes BLOB NULL
);

-- The mail recipients the address list (EMailListenDialog) offers: contact persons, customers and
-- suppliers (kunden.aEMail, aFirm1), active staff and active temporary staff. Personnel and temporary
-- staff get only the columns the list reads here; their part adds its own with ALTER TABLE.
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS aEMail VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE ansprechpartner ADD COLUMN IF NOT EXISTS aFirmBez1 VARCHAR(255) NOT NULL DEFAULT '';

CREATE TABLE IF NOT EXISTS personal (
  PersID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aVName VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aName VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE personal ADD COLUMN IF NOT EXISTS aEmail VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE personal ADD COLUMN IF NOT EXISTS bMitarbeiternochaktiv TINYINT(1) NOT NULL DEFAULT 1;

CREATE TABLE IF NOT EXISTS leiharbeiter (
  LeihArbID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aVName VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aName VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS aEmail VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE leiharbeiter ADD COLUMN IF NOT EXISTS bNochaktiv TINYINT(1) NOT NULL DEFAULT 1;
