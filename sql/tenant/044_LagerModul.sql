-- Kind of a store (0 normal, 1 customer-supplied material), the standard store and a store's default place.
ALTER TABLE LagerOrt ADD COLUMN IF NOT EXISTS eLagerTyp INT NOT NULL DEFAULT 0;
ALTER TABLE LagerOrt ADD COLUMN IF NOT EXISTS bStandard TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE LagerOrt ADD COLUMN IF NOT EXISTS DefaultLagerplatzID INT NULL;
