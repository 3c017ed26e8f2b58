/*
 * Turns the rows of an open-items transfer file into one multi-row insert into offene_posten.
 * ImportVorbereiten must run first: it reads the highest OPID and starts the statement with its
 * column list. Datenbanktransaktion then appends one value group per mapped row, numbering the
 * rows upward from that ID. Any failure while building rolls back dbConn and is rethrown.
 */
namespace Import
{
    using System.Text;
    using System.Windows.Forms;
    using Benutzerverwaltung;

    public class OffenePosten : BasisImport
    {
        private System.Text.StringBuilder Datenbankquery;
        private int OfPosid;
        private int lquery;
        public OffenePosten(User user, string trans, string zuord, string struk, string Mandant, string[] tn)
            : base(user, trans, zuord, struk, Mandant, tn)
        {
        }

        protected override void ImportVorbereiten()
        {
            this.OfPosid = this.GetMaxID("offene_posten", "OPID"); // Max ID in Tabelle Offene_Posten bestimmen
            this.Datenbankquery = new StringBuilder(1000);
            this.Datenbankquery.Append("insert into offene_posten (opid,kundenid,sachkontoid,buchungid,eZahlungsart,fpUmsatzSoll,fpUmsatzHaben,fpRestbetragHaben,fpRestbetragSoll,Kontoart) values (");
            // Length of the fixed insert prefix, before any values are added.
            this.lquery = this.Datenbankquery.Length;
        }


        protected override void Datenbanktransaktion()
        {
			try {
				Info AdrID;
				bool lleer = true;
				for (int i = 0; i < anzdatensaetze; i++)
				{
					// Only rows whose column 3 matches the current tenant are taken.
					if (MDNr == this.list[i, 3])
					{
						// Kundennummer ändern
						if (int.Parse(list[i, 1]) > 69999)
						{
							// Numbers above 69999 map through KU, e.g. 70000; 69999 and below map
							// through L. A non-numeric number throws and rolls back.
							AdrID = Zuordnung("KU", list[i, 1]);
						}
						else
						{
							AdrID = Zuordnung("L", list[i, 1]);
						}
						
						
						// Unmapped rows are skipped and take no OPID.
						if (AdrID.neuID != "NULL")
						{
							this.OfPosid++;
							// Strings zusammenbauen
							if (!lleer) {
								// Groups after the first are separated by a comma; the first one
								// follows the "(" of the prefix.
								Datenbankquery.Append(",");
								Datenbankquery.Append("(");
							}
							lleer = false;
							// OfPosID
							Datenbankquery.Append(this.OfPosid);
							// Kun/Lief-ID
							Datenbankquery.Append(",");
							Datenbankquery.Append(AdrID.neuID);
							Datenbankquery.Append(",");
							// The S mapping of column 41 overwrites AdrID, and its new ID is
							// written for both sachkontoid and buchungid.
							AdrID = Zuordnung("S", list[i, 41]); // Konten-Wirtschaftsjahr-ID
							Datenbankquery.Append(AdrID.neuID);
							Datenbankquery.Append(",");
							Datenbankquery.Append(AdrID.neuID);
							Datenbankquery.Append(",");
							Datenbankquery = FieldContentsAppend(Datenbankquery, 0, i);


						}
					}
				}
				// Statusdialog.Schritt raises the bar maximum to the record count and moves the
				// bar once for the whole loop.
				this.stat.Schritt(anzdatensaetze, 0); // aktualisieren der Fortschrittsanzeige
			} catch {
				dbConn.Rollback();
				throw;
			}
        }
    }
}
