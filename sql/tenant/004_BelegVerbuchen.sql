-- Document posting: the posting texts the offsetting dialog offers (OPVerrechnungDialog's text
-- box reads textID and aText and adds a new text as a row).
CREATE TABLE IF NOT EXISTS buchungstext (
  textID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  aText VARCHAR(255) NULL
);
