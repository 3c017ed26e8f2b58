-- Change history of records (Fenvito.Änderungsverfolgung); each entity links its rows through its own mapping table.
CREATE TABLE IF NOT EXISTS History (
  HistoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aEntity VARCHAR(64) NOT NULL DEFAULT '',
  aFeld VARCHAR(255) NOT NULL DEFAULT '',
  aAlterWert LONGTEXT NULL,
  aNeuerWert LONGTEXT NULL,
  dateZeit DATETIME NULL,
  aBenutzer VARCHAR(64) NOT NULL DEFAULT ''
);
