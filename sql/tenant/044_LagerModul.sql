-- Open purchase-order positions as production planning's material check reads them: order
-- number, requested and confirmed delivery date, quantity still to come.
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS aBelegnummer VARCHAR(50) NOT NULL DEFAULT '';
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateLieferdatum DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateBestaetigt DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS fpWarenrest DECIMAL(18,4) NOT NULL DEFAULT 0;
-- Storage areas of a location (LagerBereich): kind (LagerTyp), the standard area and the area's
-- default place; a storage place names its area.
CREATE TABLE IF NOT EXISTS lagerbereich (LagerbereichID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LagerOrtID INT NULL, aBez VARCHAR(255) NOT NULL DEFAULT '', eTyp INT NOT NULL DEFAULT 0, bStandard TINYINT(1) NOT NULL DEFAULT 0, DefaultLagerplatzID INT NULL);
ALTER TABLE lagerplatz ADD COLUMN IF NOT EXISTS LagerbereichID INT NULL;
