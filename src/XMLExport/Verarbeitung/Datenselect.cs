/*
 * Loads the id, number and name of the records of one area into a three-column DataTable. The
 * constructor runs the query at once for area 0 (article variants), 1 (supplier catalogue) or 2
 * (orders); any other value leaves the table without columns or rows. Each query returns its id in
 * column 0, the number in column 2 and the name in column 3, and only these three are copied.
 * Errors go to FenvitoEvents.Notification, so the caller may receive a partly filled table.
 */
using System;
using System.Data;
using WindowsControlLibrary;
using System.Windows.Forms;
using Benutzerverwaltung;
using WaWi.Datenbank;
using BelegeModul;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Zusaenmmenfassende Beschreibung von Datenselect.
	/// </summary>
	public class DatenSelect
	{
		private DB_Connection dbConn;
		/// <summary>
		/// Filled once by InitSelectErg; Ergebnis returns this same instance.
		/// </summary>
		private DataTable selectErg = new DataTable();

		public DatenSelect(int bereich)
		{
			this.InitSelectErg(bereich);
		}

		public DataTable Ergebnis
		{
			get{return this.selectErg;}
		}

		/// <summary>
		/// Führt Datenbankabfrage aus und mapt Ergebnisse in DataTable
		/// </summary>
		/// <param name="bereich"></param>
		private void InitSelectErg(int bereich)
		{
			string objectSelect = null;
			switch(bereich)
			{
				case 0:
					// Variants with VariantenID 1 are left out.
					objectSelect = "Select v.BasisArtikelID, v.VariantenID, v.aArtikelNummer, v.aBez, ba.BasisArtikelID from varianten v, basisartikel ba where ba.BasisArtikelID = v.BasisArtikelID and v.VariantenID <> 1";	// Grundartikel
					break;
				case 1:
					objectSelect = "Select lk.LieferantenArtikelstammID, lk.LieferantenArtikelstammID, lk.aBestellnummer,lk.aBezeichnung1  FROM lieferantenartikelstamm lk";	// Lieferantenkatalog
					break;
				case 2:
					// The order type is compared as the integer value of BelegTyp.Bestellung; the
					// partner name comes from kunden.
					objectSelect = "Select best.BelegID, k.KundenID,best.BelegNummer, k.aFirm1, best.GeschaeftspartnerID from einkaufbeleg best, kunden k where best.GeschaeftspartnerID = k.KundenID and best.BelegTyp="+(int)BelegTyp.Bestellung;	// Bestellung
					break;
			}

			try
			{
				if(objectSelect != null)
				{
					this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
					// Columns are added only when a query exists, so an unknown area yields a
					// table with no columns.
					DataColumn col_id = new DataColumn("id", typeof(int));
					this.selectErg.Columns.Add(col_id);
					DataColumn col_nr = new DataColumn("nr", typeof(string));
					this.selectErg.Columns.Add(col_nr);
					DataColumn col_name = new DataColumn("name", typeof(string));
					this.selectErg.Columns.Add(col_name);

					using(IDataReaderEx objectReader = this.dbConn.getResultReaderEx(objectSelect))
					{
						while(objectReader.Read())
						{
							DataRow datarow = this.selectErg.NewRow();
							// The id column is typed int; a value that cannot be stored there
							// throws, which ends reading at that row through the catch below.
							datarow["id"] = objectReader[0];
							datarow["nr"] = objectReader[2];
							datarow["name"] = objectReader[3];
							this.selectErg.Rows.Add(datarow);
						}
					}
				}
			}
			catch(Exception ee)
			{
				FenvitoEvents.Notification(ee);
			}
		}	
	}
}
