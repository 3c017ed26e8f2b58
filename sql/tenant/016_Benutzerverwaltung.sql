-- The tables of a tenant database that the login reads and writes.
CREATE TABLE IF NOT EXISTS mandant (
  aFirma VARCHAR(255) NOT NULL DEFAULT '',
  aFirma1 VARCHAR(255) NOT NULL DEFAULT '',
  bOffline TINYINT(1) NOT NULL DEFAULT 0,
  eEinrichtungsstatus INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS User (
  UserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aUsername VARCHAR(64) NOT NULL UNIQUE,
  aVName VARCHAR(64) NOT NULL DEFAULT '',
  aName VARCHAR(64) NOT NULL DEFAULT '',
  PersID INT NULL,
  eBenutzertyp INT NOT NULL DEFAULT 0,
  eRechte INT NOT NULL DEFAULT 0,
  bEingeloggt TINYINT(1) NOT NULL DEFAULT 0,
  CurrentPort INT NOT NULL DEFAULT 0,
  dateEingeloggt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS DbVerbindungen (
  ConnID INT NOT NULL,
  UserID INT NOT NULL,
  aHost VARCHAR(255) NOT NULL DEFAULT '',
  aIP VARCHAR(64) NOT NULL DEFAULT '',
  KEY (ConnID)
);

-- The roles of a user (two-digit codes) and what each allows (RoleAccess bits).
CREATE TABLE IF NOT EXISTS UserRolle (
  UserID INT NOT NULL,
  aRolle VARCHAR(8) NOT NULL,
  eZugriff INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UserID, aRolle)
);

-- Where each window of a user was left.
CREATE TABLE IF NOT EXISTS Fensterwerte (
  UserID INT NOT NULL,
  aFenster VARCHAR(255) NOT NULL,
  links INT NOT NULL DEFAULT 0,
  oben INT NOT NULL DEFAULT 0,
  breite INT NOT NULL DEFAULT 0,
  hoehe INT NOT NULL DEFAULT 0,
  bMaximiert TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (UserID, aFenster)
);
