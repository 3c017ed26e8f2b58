-- Banks by bank code (the WaWi bank-details import looks them up and creates missing ones).
CREATE TABLE IF NOT EXISTS bank (
  BankID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aBLZ VARCHAR(255) NOT NULL DEFAULT '',
  aName VARCHAR(255) NOT NULL DEFAULT '',
  aSwift VARCHAR(255) NOT NULL DEFAULT ''
);
-- A bank connection names its bank (the import links it by BankID); a new connection group is a row of bankverbindungen.
ALTER TABLE bankverbindung ADD COLUMN IF NOT EXISTS BankID INT NULL;
CREATE TABLE IF NOT EXISTS bankverbindungen (BankverbindungenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
