-- The tables of the UI-text translation (018_Mehrsprachigkeit): the languages, the tenant's
-- languages, the text keys and the text of each key in each tenant language.
CREATE TABLE IF NOT EXISTS Sprache (
  glSprachID INT NOT NULL PRIMARY KEY,
  aSprache VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS MandantenSprache (
  MandantenspracheID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SprachID INT NOT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS StringKey (
  StringKeyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aKey TEXT NOT NULL,
  Version INT NOT NULL DEFAULT 0,
  MaxPixelBreite INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS SprachString (
  SprachStringID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MandantenspracheID INT NOT NULL,
  StringKeyID INT NOT NULL,
  aText TEXT NOT NULL,
  aTextupdate VARCHAR(1) NOT NULL DEFAULT '0',
  KEY (StringKeyID, MandantenspracheID)
);

-- The languages the new-language dialog offers: German 17 (mandant.SprachID) and English 20, as the code numbers them.
INSERT IGNORE INTO Sprache (glSprachID, aSprache) VALUES (17, 'Deutsch'), (20, 'Englisch');
