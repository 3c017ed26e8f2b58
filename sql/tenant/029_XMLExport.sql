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
