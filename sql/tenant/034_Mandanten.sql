-- The tenant's company record (table mandant, created with the login's tables): its currency and home country.
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS WaehrungID INT NOT NULL DEFAULT 0;
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS LandID INT NOT NULL DEFAULT 0;
