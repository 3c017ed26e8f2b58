-- Open purchase-order positions as production planning's material check reads them: order
-- number, requested and confirmed delivery date, quantity still to come.
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS aBelegnummer VARCHAR(50) NOT NULL DEFAULT '';
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateLieferdatum DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateBestaetigt DATETIME NULL;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS fpWarenrest DECIMAL(18,4) NOT NULL DEFAULT 0;
