-- Contacts (table kontakte, 009/020) as the project file lists them: date, time, kind, subject,
-- notes, and the project they were kept for.
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS ProjektID INT NULL;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS dateDatum DATETIME NULL;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS dateUhrzeit DATETIME NULL;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS aKontaktart VARCHAR(255) NULL;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS aBetreff VARCHAR(255) NULL;
ALTER TABLE kontakte ADD COLUMN IF NOT EXISTS aBemerkungen LONGTEXT NULL;
