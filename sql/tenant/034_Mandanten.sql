-- The tenant's company record (table mandant, created with the login's tables): its currency.
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS WaehrungID INT NOT NULL DEFAULT 0;
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS BundID INT NOT NULL DEFAULT 0;
