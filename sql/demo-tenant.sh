#!/bin/bash
# Creates the demo tenant "Demo" (database fenvito_demo) with the login demo / demo, and lists it
# in the mandanten database, so the program can be started and logged in to (see README).
set -euo pipefail
dir="$(dirname "$0")"
mysql < "$dir/mandanten.sql"
mysql -e "DROP DATABASE IF EXISTS fenvito_demo; CREATE DATABASE fenvito_demo;"
cat "$dir"/tenant/*.sql | mysql fenvito_demo
mysql fenvito_demo <<'SQL'
INSERT INTO mandant (aFirma) VALUES ('Demo GmbH');
INSERT INTO User (aUsername, aVName, aName) VALUES ('demo', 'Demo', 'Benutzer');
-- The demo login's staff record (User.PersID, which no window sets), the employee "Demo Benutzer" as
-- the employee window stores one (020 Personal): an empty address and a shift-model set of its own,
-- the set's row (shift model 1 from the entry date, start shift 1), personnel number 1.
INSERT INTO anschrift () VALUES ();
SET @anschrift = LAST_INSERT_ID();
INSERT INTO SchichtModellSet () VALUES ();
SET @schichtmodellset = LAST_INSERT_ID();
INSERT INTO SchichtModellHistorySet (SchichtModellSetID, SchichtModellID, Eintrittsdatum, AnfangsschichtID) VALUES (@schichtmodellset, 1, CURDATE(), 1);
INSERT INTO personal (Nummer, aVName, aName, anschriftID, SchichtModellSetID, dateEintritt) VALUES (1, 'Demo', 'Benutzer', @anschrift, @schichtmodellset, CURDATE());
UPDATE User SET PersID = LAST_INSERT_ID() WHERE aUsername = 'demo';
-- The demo login holds every right (Full) under every rights code 00..FF.
INSERT INTO UserRecht (UserID, aRecht, eZugriff) SELECT UserID, LPAD(HEX(seq), 2, '0'), 8 FROM User, seq_0_to_255 WHERE aUsername='demo';
CREATE USER IF NOT EXISTS 'demo'@'%' IDENTIFIED BY 'demo';
CREATE USER IF NOT EXISTS 'demo'@'localhost' IDENTIFIED BY 'demo';
GRANT ALL ON fenvito_demo.* TO 'demo'@'%';
GRANT ALL ON fenvito_demo.* TO 'demo'@'localhost';
GRANT SELECT, INSERT, UPDATE, DELETE ON mandanten.* TO 'demo'@'%';
GRANT SELECT, INSERT, UPDATE, DELETE ON mandanten.* TO 'demo'@'localhost';
GRANT PROCESS ON *.* TO 'demo'@'%';
GRANT PROCESS ON *.* TO 'demo'@'localhost';
SQL
mysql mandanten -e "DELETE FROM mandant WHERE aName='Demo'; INSERT INTO mandant (aName, aDbName, aHostname_IP, Port, eInterface) VALUES ('Demo', 'fenvito_demo', 'localhost', 3306, 'MySQL_Direct');"
