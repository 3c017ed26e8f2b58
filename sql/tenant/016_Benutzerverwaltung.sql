-- The tables of a tenant database that the login reads and writes.
CREATE TABLE IF NOT EXISTS mandant (
  aFirma VARCHAR(255) NOT NULL DEFAULT '',
  bOffline TINYINT(1) NOT NULL DEFAULT 0,
  SprachID INT NOT NULL DEFAULT 17
);

CREATE TABLE IF NOT EXISTS User (
  UserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aUsername VARCHAR(64) NOT NULL UNIQUE,
  aVName VARCHAR(64) NOT NULL DEFAULT '',
  aName VARCHAR(64) NOT NULL DEFAULT '',
  PersID INT NULL,
  bEingeloggt TINYINT(1) NOT NULL DEFAULT 0,
  CurrentPort INT NOT NULL DEFAULT 0,
  dateEingeloggt DATETIME NULL,
  eBenutzertyp INT NOT NULL DEFAULT 0,
  eRechte INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS DbVerbindungen (
  ConnID INT NOT NULL,
  UserID INT NOT NULL,
  aHost VARCHAR(255) NOT NULL DEFAULT '',
  aIP VARCHAR(64) NOT NULL DEFAULT '',
  KEY (ConnID)
);

-- The rights a user holds, one row per rights code (two hex characters, e.g. '2B') with its access
-- level eZugriff (CallaTia.RoleAccess: 0 View, 1 Update, 3 New, 4 Delete, 5 Exec, 6 Office,
-- 7 Kopieren_Einrichten, 8 Full). A row also means the user is in the role of that code (User.IsInRole).
-- No row for a code: no right under it.
CREATE TABLE IF NOT EXISTS UserRecht (
  UserID INT NOT NULL,
  aRecht VARCHAR(2) NOT NULL,
  eZugriff INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UserID, aRecht)
);

CREATE TABLE IF NOT EXISTS Benutzereinstellung (
  UserID INT NOT NULL,
  aKlasse VARCHAR(255) NOT NULL,
  aName VARCHAR(255) NOT NULL,
  aWert TEXT NULL,
  PRIMARY KEY (UserID, aKlasse, aName)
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
