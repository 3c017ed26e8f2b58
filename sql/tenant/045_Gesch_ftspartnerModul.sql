-- A business partner no orders may be placed with (the calculation skips such suppliers).
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS bAuftragssperre TINYINT(1) NOT NULL DEFAULT 0;
