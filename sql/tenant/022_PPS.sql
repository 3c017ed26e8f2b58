-- Production planning (022_PPS), resource half: structure types, resource headers and details,
-- machines with maintenance and shift models, machine messages, work areas, the change log and
-- the PPS settings.

-- The structure nodes: the resources' types (their TypID) and the sub-types below them. RootID is
-- the root of the node's tree (a root's own ID); eStrukturTyp the kind (StrukturTyp) whose pickers
-- offer it: the machine window's PlanungMaschinen 21, the worker window's Arbeitskraft 4, the pool
-- window's Bereich 23 (wage pools) and A_Plan 25 (machine pools).
CREATE TABLE IF NOT EXISTS StrukturTyp (
  StrukturTypID INT NOT NULL PRIMARY KEY,
  aBezeichnung VARCHAR(255) NULL,
  RootID INT NULL,
  eStrukturTyp INT NULL
);
INSERT IGNORE INTO StrukturTyp (StrukturTypID, aBezeichnung, RootID, eStrukturTyp) VALUES (2, 'Werkzeug', 2, NULL), (3, 'Maschine', 3, 21), (4, 'Mitarbeiter', 4, 4), (7, 'Lohnpool', 7, 23), (8, 'Maschinenpool', 8, 25);

-- 005 creates the header with fewer columns; the resources need these too.
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS aNummer VARCHAR(255) NULL;
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS aMatchCode VARCHAR(255) NULL;
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS dateAngelegtAm DATETIME NULL;
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS eStatus INT NOT NULL DEFAULT 0;
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS werkbereichID INT NULL;
ALTER TABLE RessourcenHeader ADD COLUMN IF NOT EXISTS VersionHash BIGINT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS RessourcenDetailDatensatz (
  RessourcenDetailID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fpKostenFix DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpRuestkosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpStueckkosten DECIMAL(18,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Maschine (
  MaschinenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RessourcenHeaderID INT NULL,
  DetailID INT NULL,
  WartungID INT NULL,
  SchichtModellSetID INT NULL,
  aSerienNummer VARCHAR(255) NULL,
  UnterTypID INT NULL,
  KostenstelleID INT NULL,
  KostentraegerID INT NULL,
  aBemerkung TEXT NULL,
  aBemerkungHistory TEXT NULL,
  dateLetzteAenderung DATETIME NULL,
  fpLaufzeitTageProJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpRuestenStundenProTag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpBearbeitenStundenProTag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpFlaechenBedarf DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpStromRuesten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpStromBearbeiten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSonstKostenStundeRuesten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSonstKostenStundeBearbeiten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSonstKostenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpInstandhaltungKostenJahr DECIMAL(18,4) NOT NULL DEFAULT 0,
  anlagenGutID INT NULL,
  bArchiv TINYINT(1) NOT NULL DEFAULT 0,
  dateStillgelegt DATETIME NULL,
  NutzungsdauerKalkulatorisch INT NOT NULL DEFAULT 0,
  NutzungsdauerBilanziell INT NOT NULL DEFAULT 0,
  Anschaffungsjahr INT NOT NULL DEFAULT 0,
  fpAnschaffungskosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpWiederbeschaffungskosten DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpSchrottwert DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpZinssatz DECIMAL(18,4) NOT NULL DEFAULT 0,
  LangtextID INT NULL,
  Bild LONGBLOB NULL
);

-- A machine's picture, one row a machine (Maschine.ImageData: read on first use, so also when a
-- machine is copied, and written by Save).
CREATE TABLE IF NOT EXISTS Maschine_Bild (
  MaschineID INT NOT NULL PRIMARY KEY,
  blobBild LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS Wartungsdaten (
  WartungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  datelastInspektion DATETIME NULL,
  dateNextInspektion DATETIME NULL,
  datelastPrueflauf DATETIME NULL,
  dateNextPrueflauf DATETIME NULL,
  datelastWartung DATETIME NULL,
  dateNextWartung DATETIME NULL,
  fpInspektNachMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpInspektNachWochen DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPruefNachMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpPruefNachWochen DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpWartNachMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpWartNachWochen DECIMAL(18,4) NOT NULL DEFAULT 0,
  aWartungText TEXT NULL,
  aBeanstandungInspektion TEXT NULL,
  aBeanstandungPrueflauf TEXT NULL
);

-- 005 creates it keyed MaschinenmeldungID (a name no code reads); the messages read MeldungsID
-- and the editor's PersID.
ALTER TABLE MaschinenMeldung CHANGE COLUMN IF EXISTS MaschinenmeldungID MeldungsID INT NOT NULL AUTO_INCREMENT;
ALTER TABLE MaschinenMeldung ADD COLUMN IF NOT EXISTS PersID INT NULL;

-- The staff table (created by 014 with its own key); the messages join it by PersID.
ALTER TABLE personal ADD COLUMN IF NOT EXISTS PersID INT NULL;

CREATE TABLE IF NOT EXISTS poolZuo (
  poolZuoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PoolID INT NULL,
  RessourcenHeaderID INT NULL
);

CREATE TABLE IF NOT EXISTS Werkbereich (
  WerkbereichID INT NOT NULL PRIMARY KEY,
  aWerkBereichNummer VARCHAR(255) NULL UNIQUE,
  aBezeichnung VARCHAR(255) NULL,
  aBeschreibung TEXT NULL,
  aMatchCode VARCHAR(255) NULL,
  dateErstelltAm DATETIME NULL,
  dateLetzteAenderung DATETIME NULL,
  KostenstelleID INT NULL,
  KostentraegerID INT NULL,
  fpFlaechenKostenProQm DECIMAL(18,4) NOT NULL DEFAULT 0,
  VersionHash BIGINT NULL DEFAULT 0
);

-- The standard work area (ID 1) that new resources are put in.
INSERT IGNORE INTO Werkbereich (WerkbereichID, aWerkBereichNummer, aBezeichnung) VALUES (1, '1', 'Standard');

CREATE TABLE IF NOT EXISTS LoggingTabelle (
  LoggingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TabellenID INT NULL,
  DatensatzID INT NULL,
  aBemerkung TEXT NULL,
  aUserName VARCHAR(255) NULL,
  dateDatum DATETIME NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS PPSEinrichtung (
  PPSEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FarbeRes INT NOT NULL DEFAULT 0,
  FarbeMat INT NOT NULL DEFAULT 0,
  FarbeBG INT NOT NULL DEFAULT 0,
  FarbeTech INT NOT NULL DEFAULT 0,
  FarbeArb INT NOT NULL DEFAULT 0,
  FarbeEntMat INT NOT NULL DEFAULT 0,
  bautoEinlagern TINYINT(1) NOT NULL DEFAULT 0,
  bautoEinlagernBDE TINYINT(1) NOT NULL DEFAULT 0,
  bautoAuslagern TINYINT(1) NOT NULL DEFAULT 0,
  greenHigh TINYINT UNSIGNED NOT NULL DEFAULT 0,
  greenMedium TINYINT UNSIGNED NOT NULL DEFAULT 0,
  redMedium TINYINT UNSIGNED NOT NULL DEFAULT 0,
  bTermDel TINYINT(1) NOT NULL DEFAULT 0,
  bDispoDel TINYINT(1) NOT NULL DEFAULT 0,
  ablaufAngebot DECIMAL(18,4) NOT NULL DEFAULT 0,
  ablaufAngebotWE INT NOT NULL DEFAULT 0,
  ablaufWunschende DECIMAL(18,4) NOT NULL DEFAULT 0,
  ablaufWunschendeWE INT NOT NULL DEFAULT 0,
  technologieStartStatus INT NOT NULL DEFAULT 0,
  produktionslistenAnzeigestart INT NOT NULL DEFAULT 0,
  xDruckOption INT NOT NULL DEFAULT 0,
  xTechDruckOption INT NOT NULL DEFAULT 0,
  fpMaterialZuschlag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpMaschineZuschlag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpLohnZuschlag DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpFremdleistungZuschlag DECIMAL(18,4) NOT NULL DEFAULT 0,
  bArchivToArtikelstamm TINYINT(1) NOT NULL DEFAULT 0,
  Staffelnummer VARCHAR(64) NOT NULL DEFAULT '',
  Optionen INT NOT NULL DEFAULT 0,
  Optionen2 INT NOT NULL DEFAULT 0,
  xFADruckOption INT NOT NULL DEFAULT 0,
  MaxZeitEinheit INT NOT NULL DEFAULT 0,
  eBezugInProdListe INT NOT NULL DEFAULT 0,
  eTerminierungSchema INT NOT NULL DEFAULT 0,
  eDispositionSchema INT NOT NULL DEFAULT 0,
  eFaSchnellDruck INT NOT NULL DEFAULT 0,
  aFLnotiz TEXT NULL
);

ALTER TABLE FenvitoEinrichtung ADD COLUMN IF NOT EXISTS MengenAngabenNKS_PPS INT NOT NULL DEFAULT 2;
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS fpEnergieTarif DECIMAL(18,4) NOT NULL DEFAULT 0;

-- Operations and the resources their own work uses (the where-used list reads them; Planung
-- writes them).
CREATE TABLE IF NOT EXISTS Arbeitsgang (
  ArbeitsgangID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aArbeitsgangnummer VARCHAR(255) NULL,
  aBezeichnung VARCHAR(255) NULL,
  KopieNummer INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Eigenleistung (
  EigenleistungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ArbeitsgangID INT NULL
);

CREATE TABLE IF NOT EXISTS EigenLeistungRessZuO (
  EigenLeistZuOID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  EigenleistungID INT NULL,
  RessourcenHeaderID INT NULL
);
-- An operation's resources with their roles and costs (the scheduler plans on the setup and run ones).
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS aKurztext TEXT NULL;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS fpKostenTSLohn DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS fpKostenTSMasch DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS fpKostenTA DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS fpKostenFix DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS bEinrichter TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS bBearbeiter TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS AnzahlRessourcen INT NOT NULL DEFAULT 1;
ALTER TABLE EigenLeistungRessZuO ADD COLUMN IF NOT EXISTS eAttrib INT NOT NULL DEFAULT 0;

-- The workers (005 creates the table with its keys only).
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS DetailID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS RessourcenHeaderID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS UntertypID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS aBemerkungHistory TEXT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS aBemerkung TEXT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS TeamID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS LieferantID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS EinheitLohnID INT NULL;
ALTER TABLE Arbeitskraft ADD COLUMN IF NOT EXISTS dateLetzteAenderung DATETIME NULL;
ALTER TABLE RessourcenDetailDatensatz ADD COLUMN IF NOT EXISTS KostenstelleID INT NULL;
ALTER TABLE RessourcenDetailDatensatz ADD COLUMN IF NOT EXISTS KostentraegerID INT NULL;
ALTER TABLE RessourcenDetailDatensatz ADD COLUMN IF NOT EXISTS eStatus INT NOT NULL DEFAULT 0;
ALTER TABLE FenvitoEinrichtung ADD COLUMN IF NOT EXISTS EinzelpreiseNKS_PPS INT NOT NULL DEFAULT 2;
ALTER TABLE FenvitoEinrichtung ADD COLUMN IF NOT EXISTS ZeitangabenNKS INT NOT NULL DEFAULT 2;
ALTER TABLE einheit ADD COLUMN IF NOT EXISTS eKategorie INT NOT NULL DEFAULT 0;
ALTER TABLE einheit ADD COLUMN IF NOT EXISTS bStandard TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS beistellartikel (
  BeistellartikelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ArbeitsgangID INT NOT NULL DEFAULT 0,
  iKopieNummer INT NOT NULL DEFAULT 0,
  VariantenID INT NOT NULL DEFAULT 0,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpZuschlag DECIMAL(18,4) NOT NULL DEFAULT 0,
  eZuschlagEinheit INT NOT NULL DEFAULT 0
);
-- The supplied article's own text and the storage place it is taken from (the operation's supplied-material list).
ALTER TABLE beistellartikel ADD COLUMN IF NOT EXISTS aBezeichnung VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE beistellartikel ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL;
-- The operation's own columns (Planung's Arbeitsgang).
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS KategorieID INT NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS aBeschreibung TEXT NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bStatus TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bTeilbar TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bEigenleistbar TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bFremd TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bWerteAusStamm TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS AGHash VARCHAR(255) NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS ArbeitsganggruppeID INT NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS fpBearbeitungMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS fpBearbeitungMengeWE INT NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS fpFixeKosten DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS xUeberfuehrungsFlag INT NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS eFixVariabel INT NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS fremdleistungArtikelID INT NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS LangtextID INT NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS wert DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS bBerechnen TINYINT(1) NOT NULL DEFAULT 0;
-- The operation's own work (Eigenleistung): times as value + unit column, scrap, net ratios.
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpruestzeit DECIMAL(18,4) NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpruestzeitWE INT NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpdurchlaufzeit DECIMAL(18,4) NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpdurchlaufzeitWE INT NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpDurchlaufzeitMasch DECIMAL(18,4) NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpDurchlaufzeitMaschWE INT NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpLiegezeit DECIMAL(18,4) NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpLiegezeitWE INT NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fptransportzeit DECIMAL(18,4) NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fptransportzeitWE INT NULL;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpAusschuss DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS fpAusschussFaktor DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS faktorLohnTS DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS tsmaschNettoRatioFeiertag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS tsmaschNettoRatioSamstag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS tsmaschNettoRatioSonntag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS tsmaschNettoRatioWerktag DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Eigenleistung ADD COLUMN IF NOT EXISTS bTsMaschNetto TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS EigenLeistungBmZuO (BetriebsmittelZuOID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, EigenleistungID INT NULL, VariantenID INT NULL, fpMengeFix DECIMAL(18,4) NULL, fpMengeFixWE INT NULL, fpMengeVar DECIMAL(18,4) NULL, fpMengeVarWE INT NULL, aBemerkung TEXT NULL, bIsOptional TINYINT(1) NOT NULL DEFAULT 0, eBezug INT NOT NULL DEFAULT 0, aArtikelBezeichnung VARCHAR(255) NULL, LieferantID INT NULL, fpLieferzeit DECIMAL(18,4) NULL, fpLieferzeitWE INT NULL, bDirektArtikel TINYINT(1) NOT NULL DEFAULT 0, fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0, fpMaterialfaktor DECIMAL(18,4) NOT NULL DEFAULT 0, fpAusschuss DECIMAL(18,4) NOT NULL DEFAULT 0, fpAusschussfaktor DECIMAL(18,4) NOT NULL DEFAULT 0, lagerplatzid INT NULL);
CREATE TABLE IF NOT EXISTS EigenLeistungBgZuO (BaugruppenZuOID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, EigenleistungID INT NULL);
-- Whether a running number is alphanumeric (the operation search sorts numeric ones as numbers).
ALTER TABLE laufendenummern ADD COLUMN IF NOT EXISTS bAlpha TINYINT(1) NOT NULL DEFAULT 1;
-- An operation's materials (customer-supplied) and sub-assemblies (the technology, quantities, reference, remark, own production or stock).
ALTER TABLE EigenLeistungBmZuO ADD COLUMN IF NOT EXISTS bKundenbeistellung TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS technologieID INT NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS fpMengeFix DECIMAL(18,4) NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS fpMengeFixWE INT NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS fpMengeVar DECIMAL(18,4) NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS fpMengeVarWE INT NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS aBemerkung TEXT NULL;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS bIsOptional TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS eBezug INT NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS bEigenfertigung TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS bLagerentnahme TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE EigenLeistungBgZuO ADD COLUMN IF NOT EXISTS lagerplatzID INT NULL;
ALTER TABLE Arbeitsgang ADD COLUMN IF NOT EXISTS VersionHash BIGINT UNSIGNED NOT NULL DEFAULT 0;

-- Production orders: the order, its positions (operations, materials, resources,
-- sub-assemblies), the BDE history, deleted positions' data, withdrawal proposals, outsourced
-- operations and the links to customer-order positions.
CREATE TABLE IF NOT EXISTS Fertigungsauftrag (
  AuftragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VersionHash BIGINT NOT NULL DEFAULT 0,
  TechnologieID INT NOT NULL DEFAULT 0, OriginalTechnologieID INT NULL,
  fpSollmenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpSollmengeWE INT NULL,
  fpZusatzmenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpZusatzmengeWE INT NULL,
  fpMinSollmenge DECIMAL(18,4) NULL, fpMinSollmengeWE INT NULL,
  eArt INT NOT NULL DEFAULT 0, eStatus INT NOT NULL DEFAULT 0,
  aAuftragNummer INT NOT NULL DEFAULT 0,
  dateAngelegt DATETIME NULL, dateEinzusteuernBis DATETIME NULL, dateEingesteuert DATETIME NULL,
  dateFruehester DATETIME NULL, dateSpaetester DATETIME NULL, dateWunschStart DATETIME NULL,
  dateWunschFertig DATETIME NULL, dateFertiggestellt DATETIME NULL, dateVersionVon DATETIME NULL,
  bLohnschein TINYINT(1) NOT NULL DEFAULT 0, bMaterialschein TINYINT(1) NOT NULL DEFAULT 0,
  bKooperation TINYINT(1) NOT NULL DEFAULT 0, bDurchlauf TINYINT(1) NOT NULL DEFAULT 0,
  bArchiv TINYINT(1) NOT NULL DEFAULT 0, bFertigungsauftragTyp INT NOT NULL DEFAULT 1,
  Bearbeiter INT NOT NULL DEFAULT 0, ErstelltVon INT NOT NULL DEFAULT 0,
  aVersion VARCHAR(255) NOT NULL DEFAULT '', aBez2 VARCHAR(255) NOT NULL DEFAULT '',
  aZeichnungsNummer VARCHAR(255) NOT NULL DEFAULT '',
  vorkalkulationID INT NULL, LangtextID INT NULL, eAusschussStrategie INT NOT NULL DEFAULT 0,
  xDruckoption INT NOT NULL DEFAULT 0, Optionen INT NOT NULL DEFAULT 0,
  ParentFAPID INT NULL, ParentFAP INT NULL, root INT NULL,
  lft INT NOT NULL DEFAULT 0, rgt INT NOT NULL DEFAULT 0
);

ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS VersionHash BIGINT NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS AuftragID INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS OberPositionID INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS eStatus INT NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS bArchiv TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fixeKosten DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpMengeAGSoll DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpIstMenge DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpIstMengeWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSollMenge DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpSollMengeWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSollMengeOhneAusschuss DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpSollMengeOhneAusschussWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpNacharbeit DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpNacharbeitWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpAusschuss DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpAusschussWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpMehrarbeit DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpMehrarbeitWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSollZeit DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpSollzeitWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpIstZeit DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpIstZeitWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSollzeitMaschine DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpSollzeitMaschineWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpIstzeitMaschine DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpIstzeitMaschineWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpRuestzeitIst DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpRuestzeitIstWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpRuestzeitSoll DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpRuestzeitSollWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSollKosten DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpIstKosten DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpMengeEF DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpMengeEFWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpMengeFF DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpMengeFFWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpMengeLager DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpMengeLagerWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpEingelagert DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpEingelagertWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpEntnahme DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpEntnahmeWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS fpSeriennrMenge DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpSeriennrMengeWE INT NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS aPositionsNummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS dateBestellung DATETIME NULL;
ALTER TABLE Fertigungsauftragsposition ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL, ADD COLUMN IF NOT EXISTS TechPosID INT NULL, ADD COLUMN IF NOT EXISTS LieferantenID INT NULL, ADD COLUMN IF NOT EXISTS TechPosMatID INT NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS ArbeitsgangStatus (
  ArbeitsgangStatusID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionID INT NULL, arbeitskraftID INT NULL, MaschinenID INT NULL, eStatus INT NOT NULL DEFAULT 0,
  dateEintrag DATETIME NULL,
  Positionen DECIMAL(18,4) NOT NULL DEFAULT 0, PositionenWE INT NULL,
  Istmenge DECIMAL(18,4) NOT NULL DEFAULT 0, IstmengeWE INT NULL,
  Sollmenge DECIMAL(18,4) NOT NULL DEFAULT 0, SollmengeWE INT NULL,
  Ausschuss DECIMAL(18,4) NOT NULL DEFAULT 0, AusschussWE INT NULL,
  Nacharbeit DECIMAL(18,4) NOT NULL DEFAULT 0, NacharbeitWE INT NULL,
  Mehrarbeit DECIMAL(18,4) NOT NULL DEFAULT 0, MehrarbeitWE INT NULL,
  PoolSize INT NOT NULL DEFAULT 1, bBDEEingabe TINYINT(1) NOT NULL DEFAULT 0
);

-- A BDE report on an order position, one per worker or machine (BDE_Meldung, saved by the BDE
-- dialogs; deleted when an operation's BDE is reset, FertigungsauftragPosition.BDELöschen). Each
-- value with unit is two columns, its unit in the one ending in WE; an unset value is NULL.
CREATE TABLE IF NOT EXISTS fertigungsauftragspositionsrueckmeldung (
  RueckmeldungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionID INT NULL, RessourcenHeaderID INT NULL, RessourcenHeaderIDSoll INT NULL,
  RuckmeldungsDatum DATETIME NULL,
  Menge DECIMAL(18,4) NULL, MengeWE INT NULL,
  Nacharbeit DECIMAL(18,4) NULL, NacharbeitWE INT NULL,
  Ausschuss DECIMAL(18,4) NULL, AusschussWE INT NULL,
  Mehrarbeit DECIMAL(18,4) NULL, MehrarbeitWE INT NULL,
  IstZeit DECIMAL(18,4) NULL, IstZeitWE INT NULL,
  IstZeitMaschine DECIMAL(18,4) NULL, IstZeitMaschineWE INT NULL,
  Ruestzeit DECIMAL(18,4) NULL, RuestzeitWE INT NULL
);

CREATE TABLE IF NOT EXISTS fapgeloescht (
  PositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AuftragID INT NULL,
  ArbeitsgangID INT NULL, ressourcenHeaderID INT NULL, variantenID INT NULL, technologieID INT NULL, lieferantID INT NULL,
  aNummer VARCHAR(255) NOT NULL DEFAULT '', aBezeichnung1 VARCHAR(255) NOT NULL DEFAULT '', aBezeichnung2 VARCHAR(255) NOT NULL DEFAULT '',
  EigenleistungTAinSekunden DECIMAL(18,4) NOT NULL DEFAULT 0, EigenleistungTSBearbinSekunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  EigenleistungTSMaschinSekunden DECIMAL(18,4) NOT NULL DEFAULT 0, EigenleistungTWinSekunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  EigenleistungTTinSekunden DECIMAL(18,4) NOT NULL DEFAULT 0,
  tsmaschNettoRatioWerktag INT NOT NULL DEFAULT 1000000, tsmaschNettoRatioSamstag INT NOT NULL DEFAULT 1000000,
  tsmaschNettoRatioSonntag INT NOT NULL DEFAULT 1000000, tsmaschNettoRatioFeiertag INT NOT NULL DEFAULT 1000000,
  ResPoolFaktor DECIMAL(18,4) NOT NULL DEFAULT 1, ReseIstPersonal INT NOT NULL DEFAULT 0, ReseIstEinrichter INT NOT NULL DEFAULT 0,
  ReseIstBearbeiter INT NOT NULL DEFAULT 0, eAttrib INT NOT NULL DEFAULT 0, MatEKPproPPSEinheit DECIMAL(18,4) NOT NULL DEFAULT 0,
  MateIstBaugruppe INT NOT NULL DEFAULT 0, ageIstEL INT NOT NULL DEFAULT 0,
  fpKostenFix DECIMAL(18,4) NOT NULL DEFAULT 0, fpKostenVarBearb DECIMAL(18,4) NOT NULL DEFAULT 0, fpKostenVarRuest DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpMengeVar DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeVarWE INT NULL, fpMengeFix DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeFixWE INT NULL,
  fpAusschussFix DECIMAL(18,4) NOT NULL DEFAULT 0, fpAusschussFixWE INT NULL, fpAusschuss DECIMAL(18,4) NOT NULL DEFAULT 0,
  fpAG DECIMAL(18,4) NOT NULL DEFAULT 0, fpAGWE INT NULL, MatBgBezug INT NOT NULL DEFAULT 0, fpMaterialfaktor DECIMAL(18,4) NOT NULL DEFAULT 1,
  fpLieferzeit DECIMAL(18,4) NOT NULL DEFAULT 0, fpLieferzeitWE INT NULL, aKurztext TEXT NULL, lagerplatzid INT NULL
);

CREATE TABLE IF NOT EXISTS fremdleistungrabattearchiv (
  RabatteArchivID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FAPID INT NULL, VariantenID INT NULL, LieferantID INT NULL, LieferantenArtikelID INT NULL,
  Lieferzeit DECIMAL(18,4) NOT NULL DEFAULT 0, LieferzeitWE INT NULL, fpPreis DECIMAL(18,4) NOT NULL DEFAULT 0, Rabatttyp INT NOT NULL DEFAULT 0,
  dateVon DATETIME NULL, dateBis DATETIME NULL,
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aBeschreibung VARCHAR(255) NOT NULL DEFAULT '', aKurztext TEXT NULL
);

CREATE TABLE IF NOT EXISTS EntnahmeVorschlag (
  EntnahmeVorschlagID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VARID INT NULL, LagerplatzID INT NULL, FAPID INT NULL, matPosID INT NULL, reservID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeWE INT NULL
);

ALTER TABLE EntnahmeEinlagerungZuo ADD COLUMN IF NOT EXISTS AuftragID INT NULL, ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL,
  ADD COLUMN IF NOT EXISTS LagerEinzelobjektID INT NULL, ADD COLUMN IF NOT EXISTS MaterialentnahmescheinID INT NULL,
  ADD COLUMN IF NOT EXISTS entnahmeVorschlagID INT NULL, ADD COLUMN IF NOT EXISTS fpMengeWE INT NULL,
  ADD COLUMN IF NOT EXISTS aBearbeiter VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aChargennummer VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS aReststuecknummer VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aSeriennummer VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS bDurchgefuehrt TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS bEntnahme TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS dateHerstellung DATETIME NULL;

CREATE TABLE IF NOT EXISTS Fremdleistung (FLID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FAPID INT NULL);
CREATE TABLE IF NOT EXISTS TechPosition (PositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PosNummer INT NOT NULL DEFAULT 0, Bemerkung TEXT NULL);
CREATE TABLE IF NOT EXISTS TechPosMatZuordnung (TechPosMatZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aArtikelBezeichnung VARCHAR(255) NULL, bDirektArtikel TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS FeAuftragBelegzuordnung (
  FeAuftragBelegzuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FeAuftragID INT NULL, BestellungArtikelPositionenID INT NULL, WaWiBelegID INT NULL, VariantenID INT NULL, KundenID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeWE INT NULL, fpMengeZusatz DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeZusatzWE INT NULL
);
ALTER TABLE EinkaufBeleg ADD COLUMN IF NOT EXISTS BelegNummer BIGINT NOT NULL DEFAULT 0;
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS dateLieferfrist DATETIME NULL, ADD COLUMN IF NOT EXISTS dateFaellig2 DATETIME NULL, ADD COLUMN IF NOT EXISTS BestellungID INT NULL;
CREATE TABLE IF NOT EXISTS fertigungsauftragpositionzeiterfassung (
  FapzID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionID INT NULL, Mitarbeiter INT NULL, Maschine INT NULL,
  DatetimeStartTA DATETIME NULL, DatetimeStartTSLohn DATETIME NULL, DatetimeStartTSMaschine DATETIME NULL,
  TASec INT NOT NULL DEFAULT 0, TSLohnSec INT NOT NULL DEFAULT 0, TSMaschSec INT NOT NULL DEFAULT 0,
  bTArunning TINYINT(1) NOT NULL DEFAULT 0, bTSLohnrunning TINYINT(1) NOT NULL DEFAULT 0, bTSMaschinerunning TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Technologie (TechnologieID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aTechnologieNummer VARCHAR(255) NOT NULL DEFAULT '', aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', KopieNummer INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS EntnahmeEinlagerungZuoArchiv (
  ZuoArchivID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionID INT NULL, LagerplatzID INT NULL, LagerEinzelobjektID INT NULL, MaterialentnahmescheinID INT NULL,
  entnahmeVorschlagArchivID INT NULL, fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeWE INT NULL,
  aBearbeiter VARCHAR(255) NOT NULL DEFAULT '', aChargennummer VARCHAR(255) NOT NULL DEFAULT '',
  aReststuecknummer VARCHAR(255) NOT NULL DEFAULT '', aSeriennummer VARCHAR(255) NOT NULL DEFAULT '',
  bDurchgefuehrt TINYINT(1) NOT NULL DEFAULT 0, bEntnahme TINYINT(1) NOT NULL DEFAULT 0,
  dateEintrag DATETIME NULL, dateHerstellung DATETIME NULL
);
-- The withdrawal proposals of a deleted order position, kept to restore it (Entnahmevorschlag.InArchiviertenEintragUmwandeln, EintragAusArchivWiederherstellen).
CREATE TABLE IF NOT EXISTS EntnahmeVorschlagArchiv (
  EntnahmeVorschlagArchivID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  EntnahmeVorschlagID INT NULL, VARID INT NULL, LagerplatzID INT NULL, FAPID INT NULL,
  fpMenge DECIMAL(18,4) NOT NULL DEFAULT 0, fpMengeWE INT NULL, aBezeichnung VARCHAR(255) NULL
);
-- A tool's own data on its header row (PPS.Ressourcen.Werkzeug; the tool import writes them).
ALTER TABLE RessourcenHeader
  ADD COLUMN IF NOT EXISTS aBemerkung TEXT NULL,
  ADD COLUMN IF NOT EXISTS fpKostenTA DECIMAL(18,4) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS fpKostenTSMasch DECIMAL(18,4) NOT NULL DEFAULT 0;
-- A tool's row (PPS.Ressourcen.Werkzeug): its header's RessourcenID is its WerkzeugID, the ID an
-- order position of a tool carries; the order's tool positions and the order search by a tool read
-- the tool through it.
CREATE TABLE IF NOT EXISTS Werkzeug (WerkzeugID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, RessourcenHeaderID INT NULL);
-- Resource bookings of capacity planning and the resources each one occupies; read when a machine is saved (RessourcenChecker).
CREATE TABLE IF NOT EXISTS ressourcenbelegung (ressourcenBelegungsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FeAuID INT NULL, PosID INT NULL, eBearbeitungstyp INT NOT NULL DEFAULT 0, efertigungsauftragtyp INT NOT NULL DEFAULT 0, datevon DATETIME NULL, datebis DATETIME NULL);
CREATE TABLE IF NOT EXISTS ressourcenzuordnung (ressourcenzuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ressourcenBelegungsID INT NULL, ressourcenHeaderID INT NULL);
-- Heads of the stored special reports (WindowsControlLibrary.SpezialBericht).
CREATE TABLE IF NOT EXISTS PPSBericht (PPSBerichtID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, eTyp INT NOT NULL DEFAULT 0, dateErstellt DATETIME NULL, aBezeichnung VARCHAR(255) NULL);
-- The operation report's rows (BerichtArbeitsgang): its operations, cost centre and period, and its table lines.
CREATE TABLE IF NOT EXISTS ArbeitsgangBericht (PPSBerichtID INT NOT NULL, ArbeitsgangID INT NOT NULL DEFAULT 0, KostenstelleID INT NOT NULL DEFAULT 0, dateVon DATETIME NULL, dateBis DATETIME NULL, eignorefix INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ArbeitsgangBerichtTabelle (PPSBerichtID INT NOT NULL, LaufendeNummer INT NOT NULL DEFAULT 0, Formatierung INT NOT NULL DEFAULT 0, aSpalte1 TEXT NULL, aSpalte2 TEXT NULL, aSpalte3 TEXT NULL, aSpalte4 TEXT NULL, Wert DECIMAL(18,4) NOT NULL DEFAULT 0);
-- Resource pools (machine or worker pools) and their members.
CREATE TABLE IF NOT EXISTS PoolRessourcen (PoolID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, RessourcenHeaderID INT NULL, eTyp INT NOT NULL DEFAULT 0, aBemerkung TEXT NULL, dateLetzteAenderung DATETIME NULL, eBerechnung INT NOT NULL DEFAULT 0, ePlanung INT NOT NULL DEFAULT 0, eResTyp INT NOT NULL DEFAULT 0, eResUnterTyp INT NULL);
CREATE TABLE IF NOT EXISTS poolZuo (poolZuoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, poolID INT NULL, ressourcenHeaderID INT NULL);
-- Teams of workers (ArbeitskraftGruppe); a worker names its team in Arbeitskraft.TeamID.
CREATE TABLE IF NOT EXISTS Arbeitskraftgruppe (ArbeitskraftGruppenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, RessourcenHeaderID INT NULL, aBemerkung TEXT NULL, aBemerkungHistory TEXT NULL, eStatus INT NOT NULL DEFAULT 0, dateletzteAenderung DATETIME NULL);
-- The team search panel (TeamSuchPanel) lists a team's number, name and match code from the team's
-- own row; ArbeitskraftGruppe keeps them in its header, so they are the header's, copied when the
-- row is inserted (after its header) and whenever the header changes.
ALTER TABLE Arbeitskraftgruppe ADD COLUMN IF NOT EXISTS aGruppenNummer VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aBezeichnung VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aMatchCode VARCHAR(255) NULL;
CREATE TRIGGER IF NOT EXISTS arbeitskraftgruppe_kopf BEFORE INSERT ON Arbeitskraftgruppe FOR EACH ROW
  SET NEW.aGruppenNummer = (SELECT aNummer FROM RessourcenHeader WHERE RessourcenHeaderID = NEW.RessourcenHeaderID),
    NEW.aBezeichnung = (SELECT aBezeichnung FROM RessourcenHeader WHERE RessourcenHeaderID = NEW.RessourcenHeaderID),
    NEW.aMatchCode = (SELECT aMatchCode FROM RessourcenHeader WHERE RessourcenHeaderID = NEW.RessourcenHeaderID);
CREATE TRIGGER IF NOT EXISTS ressourcenheader_arbeitskraftgruppe AFTER UPDATE ON RessourcenHeader FOR EACH ROW
  UPDATE Arbeitskraftgruppe SET aGruppenNummer = NEW.aNummer, aBezeichnung = NEW.aBezeichnung, aMatchCode = NEW.aMatchCode
    WHERE RessourcenHeaderID = NEW.RessourcenHeaderID;
-- A resource's number is taken once per kind (TypID): the resources' Save reports a taken number by
-- the duplicate key ('Die Teamnummer ist bereits vergeben!', 'Die Werkzeugnummer ist bereits vergeben!', ...).
ALTER TABLE RessourcenHeader ADD UNIQUE KEY IF NOT EXISTS uk_ressourcenheader_nummer (TypID, aNummer);

-- Capacity planning: a booking's bar text and colour; the order columns the bookings'
-- loader reads (the order itself joins with the production orders above) and the sales documents linked to it.
ALTER TABLE ressourcenbelegung ADD COLUMN IF NOT EXISTS color INT NOT NULL DEFAULT 0;
ALTER TABLE ressourcenbelegung ADD COLUMN IF NOT EXISTS aBezeichnung VARCHAR(255) NULL;
ALTER TABLE ressourcenbelegung ADD COLUMN IF NOT EXISTS aLabelBezeichnung VARCHAR(255) NULL;
-- The order search kept per user (FertigungsauftragSuchPanel: status boxes, kind, completion range, dates).
CREATE TABLE IF NOT EXISTS fertigungsauftragsucheinstellungen (UserID INT NOT NULL, erstellt INT NULL, terminiert INT NULL, disponiert INT NULL, eingesteuert INT NULL, ausgesteuert INT NULL, abgeschlossen INT NULL, archiviert INT NULL, art INT NULL, aMin VARCHAR(32) NULL, aMax VARCHAR(32) NULL, dateLiefernbis DATETIME NULL, dateEinsteuernbis DATETIME NULL, dateFertigbis DATETIME NULL);
CREATE TABLE IF NOT EXISTS fertigungsauftrag (AuftragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
ALTER TABLE fertigungsauftrag ADD COLUMN IF NOT EXISTS bFertigungsauftragTyp INT NOT NULL DEFAULT 0;
ALTER TABLE fertigungsauftrag ADD COLUMN IF NOT EXISTS eStatus INT NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS FeAuftragBelegzuordnung (FeAuftragBelegzuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FeAuftragID INT NULL, BestellungArtikelPositionenID INT NULL);
-- Rough-cut planning of an order (Grobplanung) and its positions.
CREATE TABLE IF NOT EXISTS grobplanung (GrPlID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AuftragID INT NULL, eTyp INT NOT NULL DEFAULT 0, dateVon DATETIME NULL, dateBis DATETIME NULL, dateErstelltAn DATETIME NULL, dateGeandertAn DATETIME NULL);
CREATE TABLE IF NOT EXISTS GrobplanungPositionen (PosID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PosNr INT NOT NULL DEFAULT 0, GrPlID INT NULL, techPosID INT NULL, dateStart DATETIME NULL, dateEnde DATETIME NULL, dateRZEnde DATETIME NULL, dateDZStart DATETIME NULL, techPosKomponentenID INT NULL);
CREATE TABLE IF NOT EXISTS GrobplanungAbhaengigePositionen (GrobplanungAbhaengigePositionenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PosID INT NULL, TechPosID INT NULL);
-- Manual control centre: user and global settings, machine time recording.
CREATE TABLE IF NOT EXISTS lefnutzereinstellungen (UserID INT NOT NULL PRIMARY KEY, warnmeldungen INT NOT NULL DEFAULT 0, anzeigeoptionen INT NOT NULL DEFAULT 0, scroll INT NOT NULL DEFAULT 2);
CREATE TABLE IF NOT EXISTS lefglobaleeinstellungen (optionen INT NOT NULL DEFAULT 0, timer INT NOT NULL DEFAULT 10);
CREATE TABLE IF NOT EXISTS LEFmaschZeiterfassung (LEFmaschZeiterfassungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FAPagID INT NULL, MaschineID INT NULL, ArbeitskraftID INT NULL, bBearbTyp TINYINT(1) NOT NULL DEFAULT 0, dateStartUTC DATETIME NULL, dateEndeUTC DATETIME NULL);
-- Target time and cost of a control-centre machine per month.
CREATE TABLE IF NOT EXISTS lefmaschinenmonat (lefmaschinenmonatID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, lefmaschineid INT NULL, dateMonat DATETIME NULL, fpSollkosten DECIMAL(18,4) NOT NULL DEFAULT 0, fpSollzeit DECIMAL(18,4) NOT NULL DEFAULT 0, fpSollzeitWE INT NULL);
-- The machines of the manual control centre (one a machine) and their order and visibility.
CREATE TABLE IF NOT EXISTS lefmaschine (LEFmaschineID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, MaschineID INT NULL, RessourcenHeaderID INT NULL, aBeschreibung VARCHAR(255) NULL, Position INT NOT NULL DEFAULT 0, eSichtbarAdmin INT NOT NULL DEFAULT 0, eSichtbarReadonly INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS LEFzeitmodell (LEFzeitmodellID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', dateTag DATETIME NULL, eTyp INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS LEFzeitmodellEintrag (LEFzeitmodellEintragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LEFzeitmodellID INT NULL, anfangMinute INT NOT NULL DEFAULT 0, endeMinute INT NOT NULL DEFAULT 0, anzahl INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS LEFzeitmodellGueltigkeit (LEFzeitmodellGueltigkeitID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aLEFzeitmodellBezeichnung VARCHAR(255) NOT NULL DEFAULT '', dateVon DATETIME NULL, dateBis DATETIME NULL);
CREATE TABLE IF NOT EXISTS lefarbeitskraft (LEFarbeitskraftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ArbeitskraftID INT NULL, eSichtbar INT NOT NULL DEFAULT 1);
-- The control centre's hidden warnings: per operation (a bit mask), and days with too few workers.
CREATE TABLE IF NOT EXISTS LEFfehler (LEFfehlerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FAPagID INT NULL, BestellungArtikelPositionID INT NULL, optionen INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS LEFfehlerZuWenigAK (dateValue DATETIME NULL);
-- The control centre's placement areas (store, outsourcer, shipper) and their order and visibility.
CREATE TABLE IF NOT EXISTS LEFablage (LEFablageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, eTyp INT NOT NULL DEFAULT 0, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aKommentar TEXT NULL, position INT NOT NULL DEFAULT 0, eSichtbarAdmin INT NOT NULL DEFAULT 0, eSichtbarReadonly INT NOT NULL DEFAULT 0);

-- Technologies (routings): header, positions with their texts, materials and
-- sub-assemblies, precedence conditions and outsourcing data.
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS aTechnologienummer VARCHAR(64) NOT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS KopieNummer INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS aSuchbegriff VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS aBeschreibung TEXT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS aBezeichnung VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS fpLosgroesse DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS fpLosgroesseWE INT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS Version INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS dateGueltigAb DATETIME NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS dateGueltigBis DATETIME NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS eStatus INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS bMengeTeilbar TINYINT(1) NOT NULL DEFAULT 1;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS Bearbeiter INT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS kurztextID INT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS LangtextID INT NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS xDruckOption INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS dateAngelegtAm DATETIME NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS dateVeraendertAm DATETIME NULL;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS bArchiv TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS xUeberfuehrungsFlag INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS eAusschussStrategie INT NOT NULL DEFAULT 0;
ALTER TABLE technologie ADD COLUMN IF NOT EXISTS bGehoertZuFA TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS TechnologieID INT NULL;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS PosNummer INT NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS fpMengeFix DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS fpMengeVar DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS fpBenoetigteMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS Bemerkung TEXT NULL;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS bCanEigen TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS bCanFremd TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS bKalkSperre TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS KomponentID INT NULL;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS bIsOptional TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposition ADD COLUMN IF NOT EXISTS xUeberfuehrungsflag INT NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS techpostext (TextID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PositionID INT NULL, aLangtext TEXT NULL, aKurztext TEXT NULL);
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS TechPosID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS LagerplanungID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS TechnologieID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS ObertechnologieID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS VariantenID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpMengeFix DECIMAL(18,4) NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpMengeFixWE INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpMengeVar DECIMAL(18,4) NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpMengeVarWE INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS aBemerkung TEXT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS aArtikelBezeichnung VARCHAR(255) NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS eBezug INT NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS eOptionalSelected INT NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS bDirektArtikel TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS bEigenfertigung TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS bKundenbeistellung TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS bLagerentnahme TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpEntnommen DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpEntnommenWE INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpLieferzeit DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpLieferzeitWE INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS fpMaterialFaktor DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS LieferantID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS ppseinheitID INT NULL;
ALTER TABLE techposmatzuordnung ADD COLUMN IF NOT EXISTS vonAG INT NULL;
CREATE TABLE IF NOT EXISTS techpositionbedienung (TPBedienungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PositionID INT NULL, AktPositionID INT NULL, eBedienungsTyp INT NOT NULL DEFAULT 0, BedienungWert DECIMAL(18,4) NOT NULL DEFAULT 0, BedienungWertWE INT NULL, MaxTransport DECIMAL(18,4) NOT NULL DEFAULT 0, MaxTransportWE INT NULL, UebergabeMenge DECIMAL(18,4) NOT NULL DEFAULT 0, UebergabeMengeWE INT NULL);
CREATE TABLE IF NOT EXISTS fremdleistungtechposzuo (ZuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, techPosID INT NULL, aArtikelNummer VARCHAR(255) NULL, aArtikelBezeichnung VARCHAR(255) NULL, aArtikelBezeichnung2 VARCHAR(255) NULL, aArtikelBemerkung TEXT NULL, Beistellwert DECIMAL(18,4) NOT NULL DEFAULT 0);
-- Deleting a technology (Technologie.Delete) deletes its row and operations only; its positions go
-- with it, and with a position its material and sub-assembly assignments, outsourcing article and
-- operating conditions. Deleting an order deletes its main position only; the positions below a
-- position go with it.
ALTER TABLE techposition ADD CONSTRAINT fk_techposition_technologie FOREIGN KEY IF NOT EXISTS (TechnologieID) REFERENCES technologie (TechnologieID) ON DELETE CASCADE;
ALTER TABLE techposmatzuordnung ADD CONSTRAINT fk_techposmatzuordnung_techposition FOREIGN KEY IF NOT EXISTS (TechPosID) REFERENCES techposition (PositionID) ON DELETE CASCADE;
ALTER TABLE fremdleistungtechposzuo ADD CONSTRAINT fk_fremdleistungtechposzuo_techposition FOREIGN KEY IF NOT EXISTS (techPosID) REFERENCES techposition (PositionID) ON DELETE CASCADE;
ALTER TABLE techpositionbedienung ADD CONSTRAINT fk_techpositionbedienung_techposition FOREIGN KEY IF NOT EXISTS (PositionID) REFERENCES techposition (PositionID) ON DELETE CASCADE;
ALTER TABLE Fertigungsauftragsposition ADD CONSTRAINT fk_fertigungsauftragsposition_oberposition FOREIGN KEY IF NOT EXISTS (OberPositionID) REFERENCES Fertigungsauftragsposition (PositionID) ON DELETE CASCADE;
-- A work area that resources are in can't be deleted (Werkbereich.Delete reports the refusal as
-- 'Datensatz wird noch verwendet!').
ALTER TABLE RessourcenHeader ADD CONSTRAINT fk_ressourcenheader_werkbereich FOREIGN KEY IF NOT EXISTS (werkbereichID) REFERENCES Werkbereich (WerkbereichID);
-- A technology's number is taken once per copy number (Technologie.Save reports a taken number by
-- the duplicate key; a new technology holds a GUID until it gets its number).
ALTER TABLE technologie ADD UNIQUE KEY IF NOT EXISTS uk_technologie_nummer (aTechnologieNummer, KopieNummer);
-- An operation's number is taken once per copy number (Arbeitsgang.Save reports a taken number by
-- the duplicate key; the copies a technology makes of its operations, CopyForAuftrag, keep the
-- master's number under the next copy number).
ALTER TABLE Arbeitsgang ADD UNIQUE KEY IF NOT EXISTS uk_arbeitsgang_nummer (aArbeitsgangnummer, KopieNummer);
CREATE TABLE IF NOT EXISTS fremdleistungpreisanfrage (FremdleistungPreisanfrageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, bapid INT NULL, techposid INT NULL);

-- Cost calculations of technologies: header, quantity breaks, the calculation bases per operation,
-- resource, material, sub-assembly and outsourcing, and the purchase prices of a break.
CREATE TABLE IF NOT EXISTS kalkulation (KalkulationsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TechnologieID INT NULL, Nummer INT NOT NULL DEFAULT 0, Staffelnummer VARCHAR(64) NOT NULL DEFAULT '', aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', bAktuell TINYINT(1) NOT NULL DEFAULT 0, BearbeiterID INT NULL, dateLetzteKalk DATETIME NULL, dateZuletztInWaWi DATETIME NULL, fpFremdFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, fpMaschinenFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, fpMaterialFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, fpPersonalFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, KostenOptionen INT NOT NULL DEFAULT 0, LangTextID INT NULL, losgroesse DECIMAL(18,4) NULL DEFAULT 0, losgroesseWE INT NULL, xDruckoption INT NOT NULL DEFAULT 0, eEKPStrategie INT NOT NULL DEFAULT 0, bAusschussNachProduktionsmenge TINYINT(1) NOT NULL DEFAULT 0, bDefault TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS kalkmengenstaffel (KalkMengenStaffelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, KalkulationsID INT NULL, MengeAb DECIMAL(18,4) NOT NULL DEFAULT 0, MengeAbWE INT NULL, Staffelnummer VARCHAR(64) NOT NULL DEFAULT '', fpGesamtDurchlaufzeit DECIMAL(18,4) NOT NULL DEFAULT 0, DurchlaufzeitNetto DECIMAL(18,4) NOT NULL DEFAULT 0, DurchlaufzeitNurFL DECIMAL(18,4) NOT NULL DEFAULT 0, fpGesamtKostenFremdleistung DECIMAL(18,4) NOT NULL DEFAULT 0, fpGesamtKostenLohn DECIMAL(18,4) NOT NULL DEFAULT 0, fpGesamtKostenMaschine DECIMAL(18,4) NOT NULL DEFAULT 0, fpGesamtKostenMaterial DECIMAL(18,4) NOT NULL DEFAULT 0, fpKalkVKFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, fpSelbstkosten DECIMAL(18,4) NOT NULL DEFAULT 0, fpVK DECIMAL(18,4) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS kalkaggrundlagen (KalkAGGrundlagenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TechPosID INT NULL, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aNummer VARCHAR(255) NOT NULL DEFAULT '', ta DECIMAL(18,4) NOT NULL DEFAULT 0, taWE INT NULL, tsLohn DECIMAL(18,4) NOT NULL DEFAULT 0, tsLohnWE INT NULL, tsMasch DECIMAL(18,4) NOT NULL DEFAULT 0, tsMaschWE INT NULL, wartezeit DECIMAL(18,4) NOT NULL DEFAULT 0, wartezeitWE INT NULL, transportzeit DECIMAL(18,4) NOT NULL DEFAULT 0, transportzeitWE INT NULL, mengeVar DECIMAL(18,4) NOT NULL DEFAULT 0, mengeFix DECIMAL(18,4) NOT NULL DEFAULT 0, ausschuss DECIMAL(18,4) NOT NULL DEFAULT 0, ausschussWE INT NULL, ausschussquote DECIMAL(18,4) NOT NULL DEFAULT 0, kalkulationID INT NULL, kalkBgGrundlagenID INT NULL, fpFixeKosten DECIMAL(18,4) NOT NULL DEFAULT 0, Kalkulationssperre TINYINT(1) NOT NULL DEFAULT 0, aPositionsnummer VARCHAR(32) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS kalkresgrundlagen (KalkResGrundlagenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kalkAGGrundlagenID INT NULL, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aNummer VARCHAR(255) NOT NULL DEFAULT '', eTyp INT NOT NULL DEFAULT 0, bRuesten TINYINT(1) NOT NULL DEFAULT 0, bBearbeitung TINYINT(1) NOT NULL DEFAULT 0, fpKostenTaMin DECIMAL(18,4) NOT NULL DEFAULT 0, fpKostenTsMin DECIMAL(18,4) NOT NULL DEFAULT 0, fpKostenFix DECIMAL(18,4) NOT NULL DEFAULT 0, AnzahlRessourcen INT NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS kalkbggrundlagen (KalkBGGrundlagenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kalkAGGrundlagenID INT NULL, TechPosMatZuordnungID INT NULL, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aNummer VARCHAR(255) NOT NULL DEFAULT '', aZeichnungsnummer VARCHAR(255) NOT NULL DEFAULT '', eBezug INT NOT NULL DEFAULT 0, eBezugsart INT NOT NULL DEFAULT 0, losgroesse DECIMAL(18,4) NOT NULL DEFAULT 0, losgroesseWE INT NULL, mengeFix DECIMAL(18,4) NOT NULL DEFAULT 0, mengeFixWE INT NULL, mengeVar DECIMAL(18,4) NOT NULL DEFAULT 0, mengeVarWE INT NULL, variantenID INT NULL, LieferantID INT NULL, KatalogartikelID INT NULL, RabattID INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS kalkmatgrundlagen (KalkMatGrundlagenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kalkAGGrundlagenID INT NULL, TechPosID INT NULL, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', aNummer VARCHAR(255) NOT NULL DEFAULT '', eBezug INT NOT NULL DEFAULT 0, fpEKP DECIMAL(18,4) NOT NULL DEFAULT 0, fpfaktorekzuvk DECIMAL(18,4) NOT NULL DEFAULT 1, fpMaterialFaktor DECIMAL(18,4) NOT NULL DEFAULT 0, mengeFix DECIMAL(18,4) NOT NULL DEFAULT 0, mengeFixWE INT NULL, mengeVar DECIMAL(18,4) NOT NULL DEFAULT 0, mengeVarWE INT NULL, variantenID INT NULL, LieferantID INT NULL, KatalogartikelID INT NULL, RabattID INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS kalkflgrundlagen (KalkFLGrundlagenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kalkAGGrundlagenID INT NULL, aArtikelnummer VARCHAR(255) NULL, aArtikelbezeichnung VARCHAR(255) NOT NULL DEFAULT '', variantenID INT NULL, lieferantenID INT NULL, RabattID INT NOT NULL DEFAULT 0, Beistellwert DECIMAL(18,4) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS kalkekp (KalkEKPID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, KalkMengenStaffelID INT NULL, KalkBGGundlagenID INT NULL, KalkMatGrundlagenID INT NULL, KalkFLGrundlagenID INT NULL, KatalogartikelID INT NULL, fpEK DECIMAL(18,4) NOT NULL DEFAULT 0, aLieferant VARCHAR(255) NOT NULL DEFAULT '', Lieferzeit DECIMAL(18,4) NOT NULL DEFAULT 0, LieferzeitWE INT NULL);
-- The supplier last chosen in the calculation per outsourced article and per material variant, by
-- user (UserID -1: for every user).
CREATE TABLE IF NOT EXISTS fremdleistercache (UserID INT NOT NULL, LieferantID INT NOT NULL, aFremdleistungID VARCHAR(255) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS materialcache (UserID INT NOT NULL, LieferantID INT NOT NULL, VariantenID INT NOT NULL);

-- Responsibility areas of technologies: who (a user or a company area) does what on a technology.
CREATE TABLE IF NOT EXISTS verantwortungsbereich (VerantwortBereichID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TechnologieID INT NULL, BereicheID INT NULL, BearbeiterID INT NULL, aTaetigkeit VARCHAR(255) NOT NULL DEFAULT '', eStatus INT NOT NULL DEFAULT 0, eArt INT NOT NULL DEFAULT 0);
-- An organisation area a technology's responsibility names is refused deleting (Bereich.Delete: in use).
ALTER TABLE verantwortungsbereich ADD CONSTRAINT fk_verantwortungsbereich_Bereiche FOREIGN KEY IF NOT EXISTS (BereicheID) REFERENCES Bereiche (BereicheID);

-- The units the operations' times and the technologies' quantities are kept in (minutes 12, pieces 32).
INSERT IGNORE INTO einheit (EinheitID, aKurzzeichen, aBez, eKategorie) VALUES (12, 'min', 'Minute', 2);
-- The other time units the plan board writes durations in (second 11 … year 15; the PPS setting
-- MaxZeitEinheit, day 14 by default, names the largest).
INSERT IGNORE INTO einheit (EinheitID, aKurzzeichen, aBez, eKategorie) VALUES (11, 's', 'Sekunde', 2), (13, 'h', 'Stunde', 2), (14, 'd', 'Tag', 2), (15, 'a', 'Jahr', 2);
UPDATE einheit SET eKategorie = 1 WHERE EinheitID = 32 AND eKategorie = 0;
-- A unit's size in its kind's base unit (times in seconds), by which values are converted.
ALTER TABLE einheit ADD COLUMN IF NOT EXISTS fpFaktor DECIMAL(18,4) NOT NULL DEFAULT 1;
UPDATE einheit SET fpFaktor = CASE EinheitID WHEN 12 THEN 60 WHEN 13 THEN 3600 WHEN 14 THEN 86400 ELSE 31536000 END WHERE EinheitID IN (12, 13, 14, 15);

-- Outsourcing price requests read the purchase order line they point at: its order, purchase
-- factor, prices, discount and delivery date, and the order's number and payment terms.
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS BestellungID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS EKFaktorID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpEinzelpreis DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpGesamtpreis DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpRabatt DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS ZahlungsbedID INT NULL;
ALTER TABLE einkaufbeleg ADD CONSTRAINT fk_einkaufbeleg_zahlungsbed FOREIGN KEY IF NOT EXISTS (ZahlungsbedID) REFERENCES zahlungsbedingungen (ZBedID);

-- The manual control centre's assignments (an operation of an order or offer placed on a machine
-- or in an area) and their per-day net minutes.
CREATE TABLE IF NOT EXISTS lefzuordnung (LEFzuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, VariantenID INT NULL, FAPagID INT NULL, FAID INT NULL, BestellungArtikelPositionID INT NULL, LEFmaschineID INT NULL, LEFablageID INT NULL, ArbeitsgangID INT NULL, aBezeichnung VARCHAR(255) NOT NULL DEFAULT '', akommentar TEXT NULL, bBearbTyp TINYINT(1) NOT NULL DEFAULT 0, bEigenleistung TINYINT(1) NOT NULL DEFAULT 0, eTyp INT NOT NULL DEFAULT 0, anzahlMitarbeiter INT NOT NULL DEFAULT 0, apositionAGinFA VARCHAR(64) NOT NULL DEFAULT '', dateStartUTC DATETIME NULL, dateEndeUTC DATETIME NULL, dauerNettoVorab INT NOT NULL DEFAULT 0, dauerNettoAGorig INT NOT NULL DEFAULT 0, tsMaschNettoRatioWerktag INT NOT NULL DEFAULT 1000000, tsMaschNettoRatioSamstag INT NOT NULL DEFAULT 1000000, tsMaschNettoRatioSonntag INT NOT NULL DEFAULT 1000000, tsMaschNettoRatioFeiertag INT NOT NULL DEFAULT 1000000, eZeiterfassungAbgesschossen INT NOT NULL DEFAULT 0, fpPreis DECIMAL(18,4) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lefzuordnungtag (LEFzuordnungTagID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LEFzuordnungID INT NULL, nettoMinutenProTag INT NOT NULL DEFAULT 0, dateDatum DATETIME NULL, bWarnungAnzeigen TINYINT(1) NOT NULL DEFAULT 0);
-- What the assignments' loader reads of the document tables.
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS kundennummer VARCHAR(64) NOT NULL DEFAULT '';
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS aBelegPositionsnummer VARCHAR(64) NOT NULL DEFAULT '';
ALTER TABLE BestellungArtikelPositionen ADD COLUMN IF NOT EXISTS SteuerschluesselID INT NULL;
ALTER TABLE BestellungArtikelPositionen ADD CONSTRAINT fk_bestellungartikelpositionen_steuerschluessel FOREIGN KEY IF NOT EXISTS (SteuerschluesselID) REFERENCES steuerschluessel (SteuerschluesselID);
-- The control centre names an order's document link by zuordnungid.
ALTER TABLE feauftragbelegzuordnung ADD COLUMN IF NOT EXISTS zuordnungid INT AS (FeAuftragBelegzuordnungID) VIRTUAL;
-- Actual net times of an operation on a machine per month (the control centre's evaluation).
CREATE TABLE IF NOT EXISTS lefistnettozeiten (lefistnettozeitenID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FAPagID INT NULL, MaschineID INT NULL, bBearbTyp TINYINT(1) NOT NULL DEFAULT 0, dateMonat DATETIME NULL, istzeitSekunden INT NOT NULL DEFAULT 0);
-- The control centre's colours of orders and master operations.
CREATE TABLE IF NOT EXISTS leffarbtabelle (farbwert INT NOT NULL DEFAULT 0, fertigungsauftragid INT NULL, arbeitsgangid INT NULL);
-- the scheduled operations of the orders (capacity planning's TerminierterArbeitsgang; an order's delete clears them)
CREATE TABLE IF NOT EXISTS terminierterag (
  terminierteragID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  auftragID INT NULL, fapID INT NULL, dateStart DATETIME NULL, dateEnde DATETIME NULL
);

-- The tenant's short name, printed on the order papers.
ALTER TABLE mandant ADD COLUMN IF NOT EXISTS aFirmenkurzbez VARCHAR(255) NOT NULL DEFAULT '';
-- the outsourced-orders report (BerichtFLBestellungenPanel): order lines of outsourced work with their delivery address (041: bestellunglieferanschriften)
ALTER TABLE Fremdleistung ADD COLUMN IF NOT EXISTS BAPID INT NULL;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS dateBestFaellig DATETIME NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aArtikelNummer VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aArtikelNummer2 VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aBez2 VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aZeichnungsnummer VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS aLieferantennummer VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS fpAbgerufeneMenge DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS fpInRechnung DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS LieferanschriftID INT NULL, ADD COLUMN IF NOT EXISTS KostenstelleID INT NULL;

-- Withdrawal slips of production orders: number, order, date and who made it; its
-- entries are EntnahmeEinlagerungZuo rows (MaterialentnahmescheinID).
CREATE TABLE IF NOT EXISTS Materialentnahmeschein (
  MaterialentnahmescheinID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aMaterialentnahmescheinnummer VARCHAR(255) NOT NULL DEFAULT '',
  AuftragID INT NULL,
  dateAngelegt DATETIME NULL,
  Bearbeiter INT NULL
);

-- Production proposals (VerfügtArtikelFinder): the open order positions and the stock
-- figures it reads, and whether a production article is listed in the production list.
CREATE TABLE IF NOT EXISTS produktionsartikelzuordnung (ProduktionsartikelzuordnungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, variantenID INT NULL, bPPSArtikelInProduktionsliste TINYINT(1) NOT NULL DEFAULT 0);
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS chance INT NULL;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS bArchiv TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE einkaufbeleg ADD COLUMN IF NOT EXISTS bWareErhalten TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS LagerplatzID INT NULL;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aZeichnungsNummer VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS aBez2 VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS fpAbgerufeneMenge DECIMAL(18,4) NOT NULL DEFAULT 0;
ALTER TABLE bestellungartikelpositionen ADD COLUMN IF NOT EXISTS ePositionsTyp INT NOT NULL DEFAULT 0;
-- An outsourced operation's purchase order: the document and its text line (Fremdleistung).
ALTER TABLE Fremdleistung ADD COLUMN IF NOT EXISTS BestellBelegID INT NULL;
ALTER TABLE Fremdleistung ADD COLUMN IF NOT EXISTS BTPID INT NULL;
-- A technology's documents, which a new production order copies to its own (Fertigungsauftrag.CopyDoks;
-- the calculation files its print there, KalkulationForm.InsertFileToDocumentTable).
ALTER TABLE technologiedokumente ADD COLUMN IF NOT EXISTS DokumentenID INT NULL, ADD COLUMN IF NOT EXISTS aPfad VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS aDateiname VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aVerzeichnis VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS aTyp VARCHAR(16) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS dateErstellt DATETIME NULL, ADD COLUMN IF NOT EXISTS dateGeaendert DATETIME NULL,
  ADD COLUMN IF NOT EXISTS fpGroesse DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS bMove TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS aQuelle VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS dateRunAt DATETIME NULL, ADD COLUMN IF NOT EXISTS dateRunTo DATETIME NULL,
  ADD COLUMN IF NOT EXISTS aZielVerzeichnis VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aPcName VARCHAR(64) NOT NULL DEFAULT '';
ALTER TABLE fertigungsdokumente ADD COLUMN IF NOT EXISTS DokumentenID INT NULL, ADD COLUMN IF NOT EXISTS aPfad VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS aDateiname VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aVerzeichnis VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS aTyp VARCHAR(16) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS dateErstellt DATETIME NULL, ADD COLUMN IF NOT EXISTS dateGeaendert DATETIME NULL,
  ADD COLUMN IF NOT EXISTS fpGroesse DECIMAL(18,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS bMove TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS aQuelle VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS dateRunAt DATETIME NULL, ADD COLUMN IF NOT EXISTS dateRunTo DATETIME NULL,
  ADD COLUMN IF NOT EXISTS aZielVerzeichnis VARCHAR(255) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS aPcName VARCHAR(64) NOT NULL DEFAULT '';
