-- Edit locks of records (WindowsControlLibrary.DataRowLocker).
CREATE TABLE IF NOT EXISTS datensatzsperre (
  aTabelle VARCHAR(64) NOT NULL,
  DatensatzID INT NOT NULL,
  UserID INT NOT NULL,
  PRIMARY KEY (aTabelle, DatensatzID)
);

-- Postal addresses (WindowsControlLibrary.Anschrift).
CREATE TABLE IF NOT EXISTS anschrift (
  AnschriftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aStrasse VARCHAR(255) NOT NULL DEFAULT '',
  aPostfach VARCHAR(255) NOT NULL DEFAULT '',
  aPLZ VARCHAR(32) NOT NULL DEFAULT '',
  aOrt VARCHAR(255) NOT NULL DEFAULT '',
  aBundesland VARCHAR(255) NOT NULL DEFAULT '',
  LandID INT NULL,
  BundID INT NULL
);
