-- Customizing (006): hooks (Synapse), hooks of dynamic controls placed on masks (DynSynapse),
-- extra menu entries of the main window (DynMenu). Their flags are plain TINYINT numbers: the
-- records read them back as the text "1".
CREATE TABLE IF NOT EXISTS Synapse (
  SynapseID INT NOT NULL PRIMARY KEY,
  aModul VARCHAR(255) NOT NULL DEFAULT 'Neu',
  aFormular VARCHAR(255) NOT NULL DEFAULT '',
  aMethode VARCHAR(255) NOT NULL DEFAULT '',
  aPfad VARCHAR(255) NOT NULL DEFAULT '',
  aKlasse VARCHAR(255) NOT NULL DEFAULT '',
  aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  bEnabled TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS DynSynapse (
  DynSynapseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aModul VARCHAR(255) NOT NULL DEFAULT 'Neu',
  aFormular VARCHAR(255) NOT NULL DEFAULT '',
  aKartei VARCHAR(255) NOT NULL DEFAULT '',
  aTyp VARCHAR(255) NOT NULL DEFAULT '',
  aName VARCHAR(255) NOT NULL DEFAULT '',
  aDynControlModul VARCHAR(255) NOT NULL DEFAULT '',
  aDynControlPK VARCHAR(255) NOT NULL DEFAULT '',
  aDynControlDestination VARCHAR(255) NOT NULL DEFAULT '',
  aDynControlSource VARCHAR(255) NOT NULL DEFAULT '',
  aDynControlConfig TEXT NULL,
  TabIndex INT NOT NULL DEFAULT 0,
  bSynapseEnabled TINYINT NOT NULL DEFAULT 0,
  aPfad VARCHAR(255) NOT NULL DEFAULT '',
  aKlasse VARCHAR(255) NOT NULL DEFAULT '',
  aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
  aBeschriftung VARCHAR(255) NOT NULL DEFAULT '',
  -- Where a dynamic field keeps the control: its tab control, position, size, font and colours.
  aTabControlGuid VARCHAR(64) NOT NULL DEFAULT '',
  links INT NOT NULL DEFAULT 0,
  oben INT NOT NULL DEFAULT 0,
  horizontal INT NOT NULL DEFAULT 0,
  vertikal INT NOT NULL DEFAULT 0,
  aSchriftart VARCHAR(255) NOT NULL DEFAULT '',
  aARGBSchrift VARCHAR(32) NOT NULL DEFAULT '',
  aARGBHintergrund VARCHAR(32) NOT NULL DEFAULT ''
);

-- The entries of a dynamic control's own combo box list (ComboBoxID its DynSynapseID).
CREATE TABLE IF NOT EXISTS DynSynapseComboBox (
  ID INT NOT NULL PRIMARY KEY,
  ComboBoxID INT NOT NULL,
  aContent VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS DynMenu (
  DynMenuID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aMenuPath VARCHAR(256) NOT NULL DEFAULT '',
  bUnderneath TINYINT NOT NULL DEFAULT 1,
  aText VARCHAR(256) NOT NULL DEFAULT 'Neu',
  aDll VARCHAR(256) NOT NULL DEFAULT '',
  aClass VARCHAR(256) NOT NULL DEFAULT ''
);

-- The tables whose records may carry the tenant's own columns, and those columns (name with the
-- custom prefix, caption, field type) as the column dialog (DynControlContentEditDialog) adds them.
CREATE TABLE IF NOT EXISTS tabelle (
  TabelleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aTabellenName VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Datenbankfelder (
  DatenbankfelderID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TabelleID INT NOT NULL DEFAULT 0,
  eTyp INT NOT NULL DEFAULT 0,
  aFeld VARCHAR(64) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(255) NOT NULL DEFAULT ''
);
