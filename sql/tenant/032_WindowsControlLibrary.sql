-- Edit locks of records (WindowsControlLibrary.DataRowLocker).
CREATE TABLE IF NOT EXISTS datensatzsperre (
  aTabelle VARCHAR(64) NOT NULL,
  DatensatzID INT NOT NULL,
  UserID INT NOT NULL,
  PRIMARY KEY (aTabelle, DatensatzID)
);

-- Running numbers of records by kind (WindowsControlLibrary.LaufnummerAlpha).
CREATE TABLE IF NOT EXISTS laufnummer (
  aName VARCHAR(64) NOT NULL PRIMARY KEY,
  aLetzteNummer VARCHAR(64),
  bAlpha TINYINT(1) NOT NULL DEFAULT 0
);
