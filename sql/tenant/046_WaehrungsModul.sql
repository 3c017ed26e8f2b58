-- Currencies (WährungsModul.Währung).
CREATE TABLE IF NOT EXISTS waehrung (
  WaehrungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aWKZ VARCHAR(3) NOT NULL DEFAULT '',
  aKuerzel VARCHAR(10) NOT NULL DEFAULT '',
  aBezeichnung VARCHAR(64) NOT NULL DEFAULT '',
  fpKurs DECIMAL(18,6) NOT NULL DEFAULT 1
);
-- The tenant's currency (mandant.WaehrungID, 034), whose code and names the windows show.
INSERT IGNORE INTO waehrung (WaehrungID, aWKZ, aKuerzel, aBezeichnung) VALUES (1, 'EUR', 'EUR', 'Euro');
