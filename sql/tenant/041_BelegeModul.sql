-- The document model (041_BelegeModul, 102_VerkaufsModul) as the VDA 4905 import drives it: the
-- lines of sales orders (article, unit, due date, delivery address, the customer's order data,
-- the line they were carried over from), the price list and confirmed delivery date of a
-- document, the article's version and drawing number, and the sales price agreements.
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS ePreisliste INT NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS dateLiefertermin DATETIME NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS ePositionsTyp INT NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS VariantenID INT NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aArtikelNummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aArtikelNummer2 VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aBez1 VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aBez2 VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aVersion VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aZeichnungsnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aEinheit VARCHAR(32) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS dateFaellig DATETIME NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS dateFaellig2 DATETIME NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS LieferanschriftID INT NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aBestellnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aZeichenKunde VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aLagerKunde VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS eVDAverwSchl INT NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aNotizen TEXT NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS VorgaengerPositionID INT NULL;
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aVersion VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE basisartikel ADD COLUMN IF NOT EXISTS aZeichnungsnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS KundenID INT NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpAbMenge DECIMAL(18,4) NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS dateVon DATETIME NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS dateBis DATETIME NULL;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS eWaWiBereich INT NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL1 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL2 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL3 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL4 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL5 DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE rabatte ADD COLUMN IF NOT EXISTS fpPL6 DECIMAL(18,4) NOT NULL DEFAULT 0;
-- The contact title's display flag the VDA 4905 import reads with the unloading points' contacts.
ALTER TABLE titel ADD COLUMN IF NOT EXISTS bAnzeigen TINYINT(1) NOT NULL DEFAULT 0;
-- The document's stored total, tax amount and net/gross flag (read by the project file's list of
-- documents, BelegSuche.ProjektBelegeLaden).
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS fpGesamtwert DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS fpSteuerBetrag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS eBruttoNetto INT NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS dateFaellig2 DATETIME NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS fpRabatt DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS bSkontierbar TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS fpPreisProMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS fpMaxMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS fpEinheitUmrechnungsFaktor DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aKurzText VARCHAR(255) NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS aLangText TEXT NULL;
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS ProjektID INT NULL;
CREATE TABLE IF NOT EXISTS belegtextpositionen (BelegTextPositionenID INT AUTO_INCREMENT PRIMARY KEY, BelegID INT NULL, aBelegPositionsNummer VARCHAR(32) NOT NULL DEFAULT '', aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aRtf TEXT NULL);
ALTER TABLE einkaufartikelpositionen ADD COLUMN IF NOT EXISTS fpAbgerufeneMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
-- The lines of order-type documents (offers, customer orders, purchase orders, inquiries, price
-- requests, call-offs) are kept in bestellungartikelpositionen (BestellungID, ArtikelID), as the
-- first commit's readers read them (ArtikelID, dateLieferfrist): the further columns BasisArtikelPosition writes there.
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS SachkontoID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS KostentraegerID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aVersion VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aEinheit VARCHAR(32) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aBestellnummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aZeichenKunde VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aLagerKunde VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS eVDAverwSchl INT NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aNotizen TEXT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS bSkontierbar TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpPreisProMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpMaxMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpEinheitUmrechnungsFaktor DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aKurzText VARCHAR(255) NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aLangText TEXT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS VorgaengerArtikelPositionenID INT NULL;
-- A document's DATEV export flag: Datev.CreateBewegung sets it when the document goes to DATEV,
-- Datev.Reset clears it on all documents (007_DatevModul).
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS bDatevAusgelagert TINYINT(1) NOT NULL DEFAULT 0;
-- The delivery addresses of documents (Lieferanschrift), which the lines' LieferanschriftID names:
-- the address, contact and partner, the customer's plant and unloading point (VDA), and the three
-- lines it is shown in (the outsourced-orders report reads aBez … aBez3).
CREATE TABLE IF NOT EXISTS bestellunglieferanschriften (
  BestellungLieferanschriftenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BelegID INT NULL,
  AnschriftID INT NULL,
  AnsprechpartnerID INT NULL,
  KundenID INT NULL,
  aVDAwk VARCHAR(8) NULL,
  aVDAas VARCHAR(8) NULL,
  aBez VARCHAR(255) NULL,
  aBez2 VARCHAR(255) NULL,
  aBez3 VARCHAR(255) NULL
);
