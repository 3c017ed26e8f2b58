/*
 * Holds the filter that decides which client numbers, dates and technology numbers an import
 * skips. A value is excluded when it lies outside the inclusive from-to range or matches an entry
 * in the list of single values. MandantenIgnorieren turns the client checks off, and
 * DatenIgnorieren turns off the date and technology checks, in which case they return false.
 * Bounds are set through the Festlegen methods, which swap reversed bounds. Until
 * DatenBereichFestlegen runs, both date bounds hold the default DateTime, so every other date
 * counts as excluded.
 */
using System;
using System.Collections;

namespace Import.FenvitoProjektTechnologieImport{
	public class MandantenDatenBereich{
		
		private DateTime datumvon, datumbis;
		private ArrayList mandanten, daten;
		public ArrayList ausgeschlosseneTechnologien;

		private bool mandantenignorieren, datenignorieren;
		
		/// <summary>
		/// With the defaults, only client 1 passes the range check until a range is set.
		/// </summary>
		private int mandantvon = 1;
		public int MandantVon{
			get{return mandantvon;}
		}
		private int mandantbis = 1;
		public int MandantBis{
			get{return mandantbis;}
		}
		
		public DateTime DatumVon{
			get{return datumvon;}
		}
		public DateTime DatumBis{
			get{return datumbis;}
		}
		public ArrayList Daten{
			get{return daten;}
			// The old list is cleared before it is replaced by a different list. A caller that handed in that list
			// before sees it emptied.
			set{if(daten != value) daten.Clear(); daten = value;}
		}
		
		public ArrayList Mandanten{
			get{return mandanten;}
			set{if(mandanten != value) mandanten.Clear(); mandanten = value;}
		}
		public bool MandantenIgnorieren{
			get{return mandantenignorieren;}
			set{mandantenignorieren = value;}
		}
		public bool DatenIgnorieren{
			get{return datenignorieren;}
			set{datenignorieren = value;}
		}

		public ArrayList AusgeschlosseneTechnologien{
			get{return ausgeschlosseneTechnologien;}
			set{ausgeschlosseneTechnologien = value;}
		}
		
		public MandantenDatenBereich(){
			mandanten = new ArrayList();
			daten = new ArrayList();
			ausgeschlosseneTechnologien = new ArrayList();
			mandantenignorieren = false;
			datenignorieren = false;
		}

		
		/// <summary>
		/// Converts both strings with Convert.ToInt32, which throws on non-numeric text. The order
		/// does not matter: "20" and "5" give the range 5 to 20.
		/// </summary>
		public void MandantenBereichFestlegen(string mandantVon, string mandantBis){
			int mandantenNummerVon = Convert.ToInt32(mandantVon);
			int mandantenNummerBis = Convert.ToInt32(mandantBis);
			if(mandantenNummerVon > mandantenNummerBis){
				TauscheMandanten(ref mandantenNummerVon, ref mandantenNummerBis);
			}
			this.mandantvon = mandantenNummerVon;
			this.mandantbis = mandantenNummerBis;
		}

		public void MandantenBereichFestlegen(int mandantVon, int mandantBis){
			if(mandantVon > mandantBis){
				TauscheMandanten(ref mandantVon, ref mandantBis);
			}
			this.mandantvon = mandantVon;
			this.mandantbis = mandantBis;
		}
		
		public void DatenBereichFestlegen(DateTime datumVon, DateTime datumBis){
			if(datumVon > datumBis){
				TauscheDatum(ref datumVon, ref datumBis);
			}
			datumvon = datumVon;
			datumbis = datumBis;
		}
		
		/// <summary>
		/// Checks the range numerically but compares the single-value list as exact strings, so
		/// "007" falls inside the range 1 to 10 yet does not match a list entry "7".
		/// </summary>
		public bool IstMandantAusgeschlossen(string mandantenNummer){
			if(!mandantenignorieren){
				// 1. Bereichsgrenzen prüfen!
				if(Convert.ToInt32(mandantenNummer) < mandantvon || Convert.ToInt32(mandantenNummer) > mandantbis){
					return true;
				}
				// 2. Einzelmandant prüfen
				foreach(string nummer in mandanten){
					if(mandantenNummer == nummer){
						return true;
					}
				}
			}
			return false;
		}
		

	
		/// <summary>
		/// Converts each list entry with Convert.ToInt32, so here 7 does match an entry "007".
		/// Every entry must be a string, or the cast in the foreach fails.
		/// </summary>
		public bool IstMandantAusgeschlossen(int mandantenNummer){
			if(!mandantenignorieren){
				// 1. Bereichsgrenzen prüfen!
				if(mandantenNummer  < mandantvon || mandantenNummer > mandantbis){
					return true;
				}
				// 2. Einzelmandant prüfen
				foreach(string nummer in mandanten){
					if(mandantenNummer  == Convert.ToInt32(nummer)){
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Both bounds are inclusive and include the time part. List entries are compared with the
		/// culture-dependent ToShortDateString form of the date.
		/// </summary>
		public bool IstDatumAusgeschlossen(DateTime datum){
			
			if(!datenignorieren){
				// 1. Bereichsgrenzen prüfen!
				if(datum  < datumvon || datum > datumbis){
					return true;
				}
				// 2. Einzeldatum prüfen
				foreach(string datumnummer in daten){
					if(datum.ToShortDateString() == datumnummer){
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Strings of nine characters or fewer, including the empty string, are never excluded.
		/// Longer ones are parsed with DateTime.Parse for the range check, while the list is
		/// compared against the raw string.
		/// </summary>
		public bool IstDatumAusgeschlossen(string datum){
			
			if(!datenignorieren && datum.Length > 9){

				// 1. Bereichsgrenzen prüfen!
				DateTime datumAktuell = DateTime.Parse(datum);
				if(datumAktuell  < datumvon || datumAktuell > datumbis){
					return true;
				}
				// 2. Einzeldatum prüfen
				foreach(string datumnummer in daten){
					if(datum == datumnummer){
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// This check is governed by DatenIgnorieren, not by a flag of its own, and matches
		/// technology numbers as exact strings.
		/// </summary>
		public bool IstTechnologieNummerAusgeschlossen(string techNummer){

			if(!datenignorieren){
				foreach(string nummer in ausgeschlosseneTechnologien){
					if(techNummer == nummer){
						return true;
					}
				}
				
			}
			return false;
		}

		private void TauscheMandanten(ref int mandantVon, ref int mandantBis){
			int hilfe = mandantVon;
			mandantVon = mandantBis;
			mandantBis = hilfe;
		}
		
		private void TauscheDatum(ref DateTime datumVon, ref DateTime datumBis){
			DateTime hilfe = datumVon;
			datumVon = datumBis;
			datumBis = hilfe;
		}
		
	}
}
