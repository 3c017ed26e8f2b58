-- The notebook (Notizbuch): private or public notes of the users.
CREATE TABLE IF NOT EXISTS clipboard (
  ClipboardID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nummer INT NOT NULL DEFAULT 0,
  dateDatum DATETIME NULL,
  BearbeiterID INT NOT NULL DEFAULT 0,
  aBetreff VARCHAR(64) NOT NULL DEFAULT '',
  aNotiz LONGTEXT NULL,
  bPrivat TINYINT(1) NOT NULL DEFAULT 0
);
