-- Edit locks of records (WindowsControlLibrary.DataRowLocker).
CREATE TABLE IF NOT EXISTS datensatzsperre (
  aTabelle VARCHAR(64) NOT NULL,
  DatensatzID INT NOT NULL,
  UserID INT NOT NULL,
  PRIMARY KEY (aTabelle, DatensatzID)
);
