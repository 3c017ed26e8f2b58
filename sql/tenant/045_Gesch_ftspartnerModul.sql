-- A business partner no orders may be placed with (the calculation skips such suppliers).
ALTER TABLE kunden ADD COLUMN IF NOT EXISTS bAuftragssperre TINYINT(1) NOT NULL DEFAULT 0;

-- The default customer 1 and default supplier 2 (PersonKonto's DefaultKundenID/DefaultLieferantID; KontoPicker refuses
-- the default's account as the null account), whose ratings hold the credit limits a new partner's rating starts from
-- (Bonitaet(GeschäftspartnerTyp), FiBuEinrichtungDialog); birthdays, reminders, the VDA dialog and the WaWi import skip them.
INSERT IGNORE INTO bonitaet (BoniID) VALUES (1), (2);
INSERT IGNORE INTO kunden (KundenID, Nummer, eTyp, aFirm1, aFirmBez1, BoniID) VALUES (1, 0, 1, 'Standardkunde', 'Standardkunde', 1), (2, 0, 2, 'Standardlieferant', 'Standardlieferant', 2);
