-- The tables the legacy FiBu transfer import (031_Import) reads and writes.
CREATE TABLE IF NOT EXISTS kategorien (
  KategorienID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  root INT NOT NULL DEFAULT 0,
  lft INT NOT NULL DEFAULT 0,
  rgt INT NOT NULL DEFAULT 0,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT ''
);
