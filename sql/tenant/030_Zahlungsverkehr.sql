-- Payment transactions: the payment settings and the open items the payment proposal reads and
-- writes (kunden and bankverbindung come with 007).
CREATE TABLE IF NOT EXISTS zahlverkehreinrichtung (
  ZVEinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VorlaufTage INT NOT NULL DEFAULT 0,
  Zahlrhythmus INT NOT NULL DEFAULT 0,
  bSkontoAbzug TINYINT(1) NOT NULL DEFAULT 0,
  bOPzusammenfassen TINYINT(1) NOT NULL DEFAULT 0,
  eZahlvorschlag INT NOT NULL DEFAULT 0,
  bVZweckAutomatisch TINYINT(1) NOT NULL DEFAULT 0,
  bVZwKundenNr TINYINT(1) NOT NULL DEFAULT 0,
  bVZwBelegNr TINYINT(1) NOT NULL DEFAULT 0,
  bVZwBelegdatum TINYINT(1) NOT NULL DEFAULT 0,
  bVZwBetrag TINYINT(1) NOT NULL DEFAULT 0,
  bVZwSkonto TINYINT(1) NOT NULL DEFAULT 0,
  waehrungID INT NULL,
  fpAWVMeldegrenze DECIMAL(18,4) NOT NULL DEFAULT 0,
  bAWVMeldung TINYINT(1) NOT NULL DEFAULT 0,
  Firmennummer INT NOT NULL DEFAULT 0,
  Bundeslandnummer INT NOT NULL DEFAULT 0
);

