-- The XML import structures (XSD text in blobXMLSchema) the XML import dialog keeps.
CREATE TABLE IF NOT EXISTS xmlschema (
  XMLSchemaID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID INT NULL,
  dateSchemaDatum DATETIME NULL,
  aSchemaName VARCHAR(255) NULL,
  aModul VARCHAR(255) NULL,
  aArt VARCHAR(255) NULL,
  aBeschreibung TEXT NULL,
  blobXMLSchema LONGBLOB NULL,
  bIsExport TINYINT(1) NOT NULL DEFAULT 0
);

-- The modules and their areas the export offers (Verarbeitung.Module): an area's entry point and
-- its module's library (aDll, the number of WindowsControlLibrary.Interface.Dlls).
CREATE TABLE IF NOT EXISTS awmodule (
  ModulID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aModulName VARCHAR(255) NOT NULL DEFAULT '',
  aDll VARCHAR(16) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS awbereiche (
  ModulID INT NOT NULL,
  aName VARCHAR(255) NOT NULL DEFAULT '',
  aEinstiegspunkt VARCHAR(255) NOT NULL DEFAULT ''
);
