-- Text blocks and the texts kept in several languages.
CREATE TABLE IF NOT EXISTS Textmodul (
  glTextModulID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTextNr VARCHAR(32) NOT NULL DEFAULT '',
  aCode VARCHAR(32) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '',
  TexteID INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS SprachText (
  TexteID INT NOT NULL,
  SprachID INT NOT NULL,
  aText LONGTEXT NULL,
  PRIMARY KEY (TexteID, SprachID)
);
