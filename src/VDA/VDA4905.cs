/*
 * Parses a text file of fixed records that start with '5' plus a two-digit type: a 511 header,
 * groups led by 512 with 513, 514, 515, 517 and 518 records, and a closing 519 trailer. Each group
 * is kept in two indexes, one keyed by material number and one by order number, and the counts per
 * record type are checked against the trailer. After a load, ArtikelDatenLaden sets the customer
 * ID and fills in contacts, article assignments and the last stored numbers from the database.
 * Meldungen then reports missing assignments and stale numbers, and SpeichereDFÜnummer stores the
 * header's new transmission number. Lists of delivery dates can be re-sorted by several keys with
 * recursive three-way quicksorts.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using ArtikelModul;
using LieferantenModul;
using BelegeModul;
using GeschäftspartnerModul;

namespace VDA
{
	/// <summary>
	/// Holds the result of the latest load together with the database values added to it by
	/// ArtikelDatenLaden. Both loaders replace the parsed records, while kundenID and the contact
	/// list change only through ArtikelDatenLaden.
	/// </summary>
	public class VDA4905:IVDAreader
	{

		/// <summary>
		/// Keyed by the WerkAbSt value of each record. Only ArtikelDatenLaden clears and refills
		/// it; a new load leaves it as it was.
		/// </summary>
		private SortedList<string,AnsprechpartnerContainer> ansprechpartnerListe = new SortedList<string,AnsprechpartnerContainer>();
		/// <summary>
		/// Each key is a MatNr, and its list holds every 512-led record with that MatNr in file
		/// order. Iteration runs in key order, not file order.
		/// </summary>
		private SortedList<string,List<IVDA4905Ordnungssatz>> ordnungssätze = new SortedList<string,List<IVDA4905Ordnungssatz>>();
		/// <summary>
		/// Holds the same record objects as ordnungssätze, grouped by AuftrNr, so a change made
		/// through one index shows up in the other.
		/// </summary>
		private SortedList<UInt64,List<IVDA4905Ordnungssatz>> aufträge = new SortedList<UInt64,List<IVDA4905Ordnungssatz>>();
		private Satz511 vorsatz;
		private Satz519 nachsatz;
		/// <summary>
		/// Set to true only when a 519 trailer was read and every count matched it.
		/// </summary>
		private bool ok;
		/// <summary>
		/// Taken from VDA4905uenummer; it stays 0 when no customer is set or no row exists.
		/// </summary>
		private int übertragungsnummerAltLautDB;
		private DateTime übertragungsdatumAltLautDB=DateTime.MinValue;
		private int kundenID;
		private string importmeldungen="";
		
		internal string filename="";

		public SortedList<string,AnsprechpartnerContainer> AnsprechpartnerListe
		{
			get
			{
				// With no header loaded, each call returns a new empty list, so anything a caller
				// adds to it is not kept.
				return this.vorsatz==null?new SortedList<string,AnsprechpartnerContainer>():this.ansprechpartnerListe;
			}
		}

		public string Kundennummer
		{
			get
			{
				return this.vorsatz==null?"":this.vorsatz.kundennummer;
			}
		}

		public int KundenID
		{
			get
			{
				return this.kundenID;
			}
		}

		public string Lieferantennummer
		{
			get
			{
				return this.vorsatz==null?"":this.vorsatz.lieferantennummer;
			}
		}

		public int ÜbertragungsnummerNeu
		{
			get
			{
				// Returns -1 when no header has been read, which makes it clear that the value did
				// not come from a file.
				return this.vorsatz==null?-1:this.vorsatz.ünummerNeu;
			}
		}

		public DateTime ÜbertragungsdatumNeu
		{
			get
			{
				return this.vorsatz==null?DateTime.MinValue:this.vorsatz.üdatum;
			}
		}

		public int ÜbertragungsnummerAlt
		{
			get
			{
				return this.vorsatz==null?-1:this.vorsatz.ünummerAlt;
			}
		}

		public DateTime ÜbertragungsdatumAltLautDB
		{
			get
			{
				return this.übertragungsdatumAltLautDB;
			}
		}

		public int ÜbertragungsnummerAltLautDB
		{
			get
			{
				return this.übertragungsnummerAltLautDB;
			}
		}

		public List<IVDA4905Ordnungssatz> Daten
		{
			get
			{
				// Builds a new flat list on every call, in MatNr key order, but the record objects
				// in it are shared with the indexes.
				List<IVDA4905Ordnungssatz> r=new List<IVDA4905Ordnungssatz>();
				foreach(List<IVDA4905Ordnungssatz> l in this.ordnungssätze.Values)
					r.AddRange(l);
				return r;
			}
		}

		public SortedList<string,List<IVDA4905Ordnungssatz>> DatenOriginalReihenfolge
		{
			get
			{
				// Returns the live internal list, so changes made by callers alter this object's
				// data until the next load replaces it.
				return this.ordnungssätze;
			}
		}

		public SortedList<UInt64,List<IVDA4905Ordnungssatz>> DatenSortiertNachAuftrag
		{
			get
			{
				return this.aufträge;
			}
		}

		public string Importmeldungen
		{
			get
			{
				return this.importmeldungen;
			}
			set
			{
				this.importmeldungen=value;
			}
		}

		public bool IsOK
		{
			get
			{
				return this.ok;
			}
		}

		public List<IVDAabrufdatum> Unsortiert()
		{
			// Gathers the Liefertermine of every record, grouped by MatNr key order. Each entry is
			// cast to VDA4905Ordnungssatz.
			List<IVDAabrufdatum> r=new List<IVDAabrufdatum>();
			foreach(List<IVDA4905Ordnungssatz> l1 in this.ordnungssätze.Values)
				foreach(VDA4905Ordnungssatz os in l1)
					r.AddRange(os.Liefertermine);
			return r;
		}

		public List<IVDAabrufdatum> SortiertNach(VDAsortierung sortierung,bool aufsteigend,List<IVDAabrufdatum> alteSortierung)
		{
			// Passing the result of an earlier call as alteSortierung lets a caller sort the same
			// entries again by another key. Lists with fewer than two entries come back as the
			// same instance.
			List<IVDAabrufdatum> r=alteSortierung==null?this.Unsortiert():alteSortierung;
			if(r.Count<2)
				return r;
			else
			{
				// A sort value without a case here returns the list in its current order.
				switch(sortierung)
				{
					case VDAsortierung.Artikelbezeichnung:
						return this.QSArtikelbezeichnung(r,aufsteigend);
					case VDAsortierung.Artikelnummer:
						return this.QSArtikelnummer(r,aufsteigend);
					case VDAsortierung.Auftragsnummer:
						return this.QSAuftragsnummer(r,aufsteigend);
					case VDAsortierung.Belegnummer:
						return this.QSBelegnummer(r,aufsteigend);
					case VDAsortierung.Importiert:
						return this.QSImportiert(r,aufsteigend);
					case VDAsortierung.Liefertermin:
						return this.QSLiefertermin(r,aufsteigend);
					case VDAsortierung.Materialnummer:
						return this.QSMatNr(r,aufsteigend);
					case VDAsortierung.Menge:
						return this.QSMenge(r,aufsteigend);
					case VDAsortierung.Positionsnummer:
						return this.QSPositionsnummer(r,aufsteigend);
					case VDAsortierung.WerkAbSt:
						return this.QSWerkAbSt(r,aufsteigend);
					default:
						return r;
				}
			}
		}

		/// <summary>
		/// Three-way quicksort on the article's Bezeichnung that uses the middle element as pivot.
		/// Entries with no Artikel count as greater than any with one. Example: Bezeichnungen [B,
		/// null, A] take the null as pivot, so A and B go to lv and the null goes to ll. lv then
		/// sorts to [A, B], and the ascending result is [A, B, null].
		/// </summary>
		private List<IVDAabrufdatum> QSArtikelbezeichnung(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			// Half the count is only the starting capacity; the lists grow as needed.
			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			Artikel pArt=pivot.Satz.Artikel;
			int v=0;

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].Satz.Artikel==null)
				{
					if(pArt==null)
						ll.Add(l[i]);
					else
						lg.Add(l[i]);
				}
				else if(pArt==null)
					lv.Add(l[i]);
				else
				{
					// String.Compare is culture-sensitive, and a null Bezeichnung sorts before any
					// string.
					v=String.Compare(l[i].Satz.Artikel.Bezeichnung,pArt.Bezeichnung);
					if(v<0)
						lv.Add(l[i]);
					else if(v>0)
						lg.Add(l[i]);
					else
						ll.Add(l[i]);
				}
			}
			if(lv.Count>1)
				lv=this.QSArtikelbezeichnung(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSArtikelbezeichnung(lg,aufsteigend);

			// For descending order the three partitions are joined in reverse. Entries with equal
			// keys keep the order they had inside their partition.
			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Works the same way as the Bezeichnung sort but uses Artikelnummer as the key, so records
		/// without an Artikel still come last in ascending order.
		/// </summary>
		private List<IVDAabrufdatum> QSArtikelnummer(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			Artikel pArt=pivot.Satz.Artikel;
			int v=0;

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].Satz.Artikel==null)
				{
					if(pArt==null)
						ll.Add(l[i]);
					else
						lg.Add(l[i]);
				}
				else if(pArt==null)
					lv.Add(l[i]);
				else
				{
					v=String.Compare(l[i].Satz.Artikel.Artikelnummer,pArt.Artikelnummer);
					if(v<0)
						lv.Add(l[i]);
					else if(v>0)
						lg.Add(l[i]);
					else
						ll.Add(l[i]);
				}
			}
			if(lv.Count>1)
				lv=this.QSArtikelnummer(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSArtikelnummer(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Compares the record's UInt64 AuftrNr as a number, so "9" sorts before "10". No null
		/// handling is needed here.
		/// </summary>
		private List<IVDAabrufdatum> QSAuftragsnummer(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			UInt64 pv=pivot.Satz.AuftrNr;

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].Satz.AuftrNr<pv)
					lv.Add(l[i]);
				else if(l[i].Satz.AuftrNr>pv)
					lg.Add(l[i]);
				else
					ll.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSAuftragsnummer(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSAuftragsnummer(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Entries without a BelegPos or Beleg count as greater than any with one. BelegNummer
		/// strings go through long.Parse, so a non-numeric or empty number throws and stops the
		/// sort.
		/// </summary>
		private List<IVDAabrufdatum> QSBelegnummer(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			long pv=0;

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].BelegPos==null || l[i].BelegPos.Beleg==null)
				{
					if(pivot.BelegPos==null || pivot.BelegPos.Beleg==null)
						ll.Add(l[i]);
					else
						lg.Add(l[i]);
				}
				else if(pivot.BelegPos==null || pivot.BelegPos.Beleg==null)
					lv.Add(l[i]);
				else
				{
					// Only the sign of the difference is used, to put the entry into the less,
					// equal or greater partition.
					pv=long.Parse(l[i].BelegPos.Beleg.BelegNummer)-long.Parse(pivot.BelegPos.Beleg.BelegNummer);
					if(pv<0)
						lv.Add(l[i]);
					else if(pv>0)
						lg.Add(l[i]);
					else
						ll.Add(l[i]);
				}
			}
			if(lv.Count>1)
				lv=this.QSBelegnummer(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSBelegnummer(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Sorts on BelegPositionsNummer parsed as int. Entries without a BelegPos come last when
		/// sorting ascending.
		/// </summary>
		private List<IVDAabrufdatum> QSPositionsnummer(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];

			int a=0;
			int b=0;

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].BelegPos==null)
				{
					if(pivot.BelegPos==null)
						ll.Add(l[i]);
					else
						lg.Add(l[i]);
				}
				else if(pivot.BelegPos==null)
					lv.Add(l[i]);
				else
				{
					// A position that cannot be parsed counts as 999999, so "A" sorts after "12"
					// and ties with any other unparsable value.
					if(!int.TryParse(l[i].BelegPos.BelegPositionsNummer,out a))
						a=999999;
					if(!int.TryParse(pivot.BelegPos.BelegPositionsNummer,out b))
						b=999999;
					if(a<b)
						lv.Add(l[i]);
					else if(a>b)
						lg.Add(l[i]);
					else
						ll.Add(l[i]);
				}
			}
			if(lv.Count>1)
				lv=this.QSPositionsnummer(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSPositionsnummer(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// The key is the record's MatNr string, compared with culture-sensitive String.Compare.
		/// </summary>
		private List<IVDAabrufdatum> QSMatNr(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			int v=0;

			for(int i=0;i<l.Count;i++)
			{
				v=String.Compare(l[i].Satz.MatNr,pivot.Satz.MatNr);
				if(v<0)
					lv.Add(l[i]);
				else if(v>0)
					lg.Add(l[i]);
				else
					ll.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSMatNr(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSMatNr(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Partitions by Menge compared with &lt; and &gt;. Equal amounts go to ll, so they stay in
		/// input order.
		/// </summary>
		private List<IVDAabrufdatum> QSMenge(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].Menge<pivot.Menge)
					lv.Add(l[i]);
				else if(l[i].Menge>pivot.Menge)
					lg.Add(l[i]);
				else
					ll.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSMenge(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSMenge(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Sorts by the LieferBis date of each delivery entry.
		/// </summary>
		private List<IVDAabrufdatum> QSLiefertermin(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];

			for(int i=0;i<l.Count;i++)
			{
				if(l[i].LieferBis<pivot.LieferBis)
					lv.Add(l[i]);
				else if(l[i].LieferBis>pivot.LieferBis)
					lg.Add(l[i]);
				else
					ll.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSLiefertermin(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSLiefertermin(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// Uses WerkAbSt as a string key, and equal values stay together in ll.
		/// </summary>
		private List<IVDAabrufdatum> QSWerkAbSt(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			int v=0;

			for(int i=0;i<l.Count;i++)
			{
				v=String.Compare(l[i].Satz.WerkAbSt,pivot.Satz.WerkAbSt);
				if(v<0)
					lv.Add(l[i]);
				else if(v>0)
					lg.Add(l[i]);
				else
					ll.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSWerkAbSt(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSWerkAbSt(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// The key is only whether a BelegPos exists. Entries that have one count as smaller, so
		/// ascending order lists them first. After one partition, lv and lg each hold a single key
		/// value, so the recursion ends one level down.
		/// </summary>
		private List<IVDAabrufdatum> QSImportiert(List<IVDAabrufdatum> l,bool aufsteigend)
		{
			if(l.Count<2)
				return l;

			List<IVDAabrufdatum> lv=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> ll=new List<IVDAabrufdatum>(l.Count>>1);
			List<IVDAabrufdatum> lg=new List<IVDAabrufdatum>(l.Count>>1);
			
			IVDAabrufdatum pivot=l[l.Count>>1];
			bool pv=pivot.BelegPos!=null;

			for(int i=0;i<l.Count;i++)
			{
				if((l[i].BelegPos!=null)==pv)
					ll.Add(l[i]);
				else if(pv)
					lg.Add(l[i]);
				else
					lv.Add(l[i]);
			}
			if(lv.Count>1)
				lv=this.QSImportiert(lv,aufsteigend);
			if(lg.Count>1)
				lg=this.QSImportiert(lg,aufsteigend);

			if(aufsteigend)
			{
				lv.AddRange(ll);
				lv.AddRange(lg);
				return lv;
			}
			else
			{
				lg.AddRange(ll);
				lg.AddRange(lv);
				return lg;
			}
		}

		/// <summary>
		/// The import object is built on this reader, so it sees the records and database values
		/// loaded here.
		/// </summary>
		public IVDA4905import CreateImport()
		{
			return new VDA4905import(this);
		}

		/// <summary>
		/// Reads the file as ISO-8859-1. If the file is missing, it returns a message and keeps the
		/// state of the previous load. The return value is the collected message text, which is
		/// empty when nothing was reported.
		/// </summary>
		public string LoadFile(string filename)
		{
			if(File.Exists(filename))
			{
				this.filename=filename;
				StreamReader sr=new StreamReader(filename,System.Text.Encoding.GetEncoding("iso-8859-1"));
				try
				{
					return this.LoadFromReader(sr);
				}
				finally
				{
					// LoadFromReader already closes the reader; closing it here as well covers the
					// case where it throws.
					sr.Close();
				}
			}
			else
				return Sprachtools.Translate("Datei {0} konnte nicht zum Lesen geöffnet werden.",filename);
		}

		public string LoadString(string text)
		{
			// Encoding.ASCII turns every non-ASCII character into '?', so text loaded this way
			// never contains the characters that CharArray2String maps to umlauts.
			MemoryStream ms=new MemoryStream(System.Text.Encoding.ASCII.GetBytes(text));
			string r=this.LoadFromReader(new StreamReader(ms));
			ms.Close();
			return r;
		}

		/// <summary>
		/// Reads one record per pass: it skips to the next '5', reads the two-digit type, checks
		/// the type against the previous one and lets the matching Satz class read the rest of the
		/// record from the stream. Any rule violation or failed read leaves the loop with ok false.
		/// Reading stops after the 519 trailer.
		/// </summary>
		private string LoadFromReader(StreamReader sr)
		{
			// Resets state so an object can load several files in turn.
			this.vorsatz=null;
			this.ordnungssätze=new SortedList<string,List<IVDA4905Ordnungssatz>>();
			this.aufträge=new SortedList<UInt64,List<IVDA4905Ordnungssatz>>();
			this.nachsatz=null;
			this.ok=false;
			string meldungen="";
			// A value of 0 means no record has been read yet. Otherwise it holds the two-digit
			// type of the last accepted record and drives the sequence checks.
			int letztSatzart=0;
			int satzart=0;
			// Counts only the newline characters passed while skipping to the next '5'.
			int zeile=1;
			// Cleared when the scan for '5' fails, so the final "Fehler in Zeile" message is not
			// added on top of the format message.
			bool weiterlesen=true;
			bool unbekannt=false;

			VDA4905Ordnungssatz os=null;

			int i=0;
			int anzSatzart511=0;
			int anzSatzart512=0;
			int anzSatzart513=0;
			int anzSatzart514=0;
			int anzSatzart515=0;
			int anzSatzart517=0;
			int anzSatzart518=0;
			int anzSatzart519=0;
			int c=0;
			char[] satzartchars=new char[2];
			List<IVDA4905Ordnungssatz> al;

			while(!sr.EndOfStream)
			{
				c=0;
				try
				{
					char cread;
					while((cread=(char) sr.Read())!='5' && c<100)
					{
						if(cread=='\n')
							zeile++;
						c++;
					}
					if(c==100)
					{
						meldungen+=Sprachtools.Translate("Ungültiges Dateiformat oder unerwartetes Dateiende.")+"\r\n";
						weiterlesen=false;
						break;
					}
				}
				catch(IOException)
				{
					meldungen+=Sprachtools.Translate("Ungültiges Dateiformat oder unerwartetes Dateiende.")+"\r\n";
					weiterlesen=false;
					break;
				}
				
				// Fewer than two characters means the stream ended inside a record type. The
				// message is added and the while condition then ends the loop with ok still false.
				i=sr.Read(satzartchars,0,satzartchars.Length);
				if(i==2)
				{
					// Only digits are kept, so two letters parse to 0 and land in the unknown-type
					// case.
					satzart=VDA4905.ParseNatural(satzartchars);
					switch(satzart)
					{
						case 11:
							anzSatzart511++;
							break;
						case 12:
							anzSatzart512++;
							break;
						case 13:
							anzSatzart513++;
							break;
						case 14:
							anzSatzart514++;
							break;
						case 15:
							anzSatzart515++;
							break;
						case 17:
							anzSatzart517++;
							break;
						case 18:
							anzSatzart518++;
							break;
						case 19:
							anzSatzart519++;
							break;
						default:
							meldungen+=Sprachtools.Translate("Unbekannte Satzart : 5"+satzart)+"\r\n";
							unbekannt=true;
							break;
					}
					// The break in the switch default only leaves the switch, so this flag is what
					// ends the while loop for an unknown type.
					if(unbekannt)
						break;
				
					// Allowed sequences: the first record must be 511, 511 is followed by 512 and
					// 512 by 513. 513 or 514 may be followed by 512, 514, 515, 517, 518 or 519.
					// 515 or 517 may be followed by 512, 517, 518 or 519, and 518 by 512, 518 or
					// 519. Each break below leaves the read loop.
					if(letztSatzart==0)
					{
						if(satzart!=11)
						{
							meldungen+=Sprachtools.Translate("Kein Initialsatz 511 gefunden.")+"\r\n";
							break;
						}
						else
						{	
							this.vorsatz=new Satz511();
							if(!this.vorsatz.ReadStream(sr,ref meldungen))
								break;
						}
					}
					else if(letztSatzart==11)
					{
						if(satzart!=12)
						{
							meldungen+=Sprachtools.Translate("Satzart 512 nicht gefunden (muss auf Satzart 511 folgen).")+"\r\n";
							break;
						}
					}
					else if(letztSatzart==12)
					{
						if(satzart!=13)
						{
							meldungen+=Sprachtools.Translate("Satzart 513 nicht gefunden (muss auf Satzart 512 folgen).")+"\r\n";
							break;
						}
						else
						{
							// os is the group created by the preceding 512, which the rules above
							// require. The 513 receives its owning group.
							os.abgrenzungsdaten=new Satz513(os);
							if(!os.abgrenzungsdaten.ReadStream(sr,ref meldungen))
								break;
						}
					}
					else if(letztSatzart==13 || letztSatzart==14)
					{
						if(satzart==14 || satzart==15 || satzart==12 || satzart==17 || satzart==18 || satzart==19)
						{
						}
						else
						{
							meldungen+=Sprachtools.Translate("Satzart 5"+satzart+" darf nicht Satzart 5"+letztSatzart+" folgen.")+"\r\n";
							break;
						}
					}
					else if(letztSatzart==15 || letztSatzart==17)
					{
						if(satzart==17 || satzart==18 || satzart==19 || satzart==12)
						{
						}
						else
						{
							meldungen+=Sprachtools.Translate("Satzart 5"+satzart+" darf nicht Satzart 5"+letztSatzart+" folgen.")+"\r\n";
							break;
						}
					}
					else if(letztSatzart==18 && satzart!=18 && satzart!=19 && satzart!=12)
					{
						meldungen+=Sprachtools.Translate("Satzart 5"+satzart+" darf nicht Satzart 5"+letztSatzart+"" +
							" folgen.")+"\r\n";
						break;
					}

					// After the checks above, a 512 always follows 511 or one of 513 to 518, so
					// each 512 starts a new group. The group is stored under its MatNr and its
					// AuftrNr, so one object sits in both indexes.
					if(satzart==12)
					{
						if(letztSatzart==11 || (letztSatzart>12 && letztSatzart<19))
						{
							os=new VDA4905Ordnungssatz();
							os.hauptdaten=new Satz512();
							if(!os.hauptdaten.ReadStream(sr,ref meldungen))
								break;
							
							if(this.ordnungssätze.ContainsKey(os.MatNr))
								al=this.ordnungssätze[os.MatNr];
							else
							{
								al=new List<IVDA4905Ordnungssatz>();
								this.ordnungssätze.Add(os.MatNr,al);
							}
							al.Add(os);
							if(this.aufträge.ContainsKey(os.AuftrNr))
								al=this.aufträge[os.AuftrNr];
							else
							{
								al=new List<IVDA4905Ordnungssatz>();
								this.aufträge.Add(os.AuftrNr,al);
							}
							al.Add(os);
						}
					}
					else if(satzart==14)
					{
						if(letztSatzart==13 || letztSatzart==14)
						{
							// A 514 adds to the 513 data already attached to the current group
							// instead of creating a new object.
							if(!os.abgrenzungsdaten.ReadStream514(sr,ref meldungen))
								break;
						}
					}
					else if(satzart==15)
					{
						if(letztSatzart==13 || letztSatzart==14)
						{
							os.labinformationen=new Satz515();
							if(!os.labinformationen.ReadStream(sr,ref meldungen))
								break;
						}
					}
					else if(satzart==17 && (letztSatzart!=16) && letztSatzart>=13 && letztSatzart<=17)
					{
						Satz517 s=new Satz517();
						if(!s.ReadStream(sr,ref meldungen))
							break;
						// Each 517 is appended to the current group's packmitteldaten, so a group
						// may hold several.
						os.packmitteldaten.Add(s);
					}
					else if(satzart==18 && (letztSatzart!=16) && letztSatzart>=13 && letztSatzart<=18)
					{
						Satz518 s=new Satz518();
						if(!s.ReadStream(sr,ref meldungen))
							break;
						// Only non-empty text fields are kept, so a 518 adds zero to three lines
						// to the current group.
						if(s.Text1!=null && s.Text1!="")
							os.textdaten.Add(s.Text1);
						if(s.Text2!=null && s.Text2!="")
							os.textdaten.Add(s.Text2);
						if(s.Text3!=null && s.Text3!="")
							os.textdaten.Add(s.Text3);
					}
					else if(satzart==19 && (letztSatzart!=16) && letztSatzart>=13 && letztSatzart<=18)
					{
						this.nachsatz=new Satz519();
						if(!this.nachsatz.ReadStream(sr,ref meldungen))
							break;
						
						// Reading the trailer ends the loop. ok is only provisional here; the
						// count check after the loop confirms or clears it.
						ok=true;
						break;
					}
					// Updated only after a record was handled, so the next record is checked
					// against the last accepted type.
					letztSatzart=satzart;
				}
				else
					meldungen+=Sprachtools.Translate("Unerwartetes Dateiende.")+"\r\n";
			}
			sr.Close();
			if(this.ok)
			{
				if(this.nachsatz==null)
				{
					meldungen+=Sprachtools.Translate("Unerwartetes Dateiende: Satz 519 nicht gefunden.");
					this.ok=false;
				}
				else
				{
					// Compares counted records per type with the control counts in the 519
					// trailer. A mismatch adds its message and makes the file not OK.
					string abweichungsMeldung="Anzahl Sätze {0} ({1}) weicht von Prüfwert ab ({2}).";
					// The message length is recorded beforehand so that ok reflects only messages
					// added by this check. Example: two 512 records against a C512 of 3 adds one
					// message and sets ok to false.
					int längeVorPrüfung=meldungen.Length;
					if(anzSatzart511!=(nachsatz.C511))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"511",anzSatzart511.ToString(),nachsatz.C511.ToString());
					if(anzSatzart512!=(nachsatz.C512))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"512",anzSatzart512.ToString(),nachsatz.C512.ToString());
					if(anzSatzart513!=(nachsatz.C513))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"513",anzSatzart513.ToString(),nachsatz.C513.ToString());
					if(anzSatzart514!=(nachsatz.C514))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"514",anzSatzart514.ToString(),nachsatz.C514.ToString());
					if(anzSatzart515!=(nachsatz.C515))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"515",anzSatzart515.ToString(),nachsatz.C515.ToString());
					if(anzSatzart517!=(nachsatz.C517))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"517",anzSatzart517.ToString(),nachsatz.C517.ToString());
					if(anzSatzart518!=(nachsatz.C518))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"518",anzSatzart518.ToString(),nachsatz.C518.ToString());
					if(anzSatzart519!=(nachsatz.C519))
						meldungen+=Sprachtools.Translate(abweichungsMeldung,"519",anzSatzart519.ToString(),nachsatz.C519.ToString());
					this.ok=meldungen.Length==längeVorPrüfung;
				}
			}
			else if(weiterlesen)
				meldungen+=Sprachtools.Translate("Fehler in Zeile {0}.",zeile.ToString());

			return meldungen;
		}

		/// <summary>
		/// Clears the database values on every record and creates an empty contact container for
		/// each WerkAbSt. It fills the contacts in batches, then loads article assignments and last
		/// call-off numbers by MatNr. For groups still without an article it tries a direct
		/// article-number match. It also reads the last stored transmission number.
		/// </summary>
		public void ArtikelDatenLaden(int kundenid)
		{
			// CacheDataFromDB is a static flag on Artikel. It is switched on for the loads below
			// and restored in finally, even when a query throws.
			bool cacheVorher=Artikel.CacheDataFromDB;
			try
			{
				Artikel.CacheDataFromDB=true;
				this.ansprechpartnerListe.Clear();
				this.kundenID=kundenid;
				VDA4905Ordnungssatz os;

				foreach(IVDA4905Ordnungssatz satz in this.Daten)
				{
					os=(VDA4905Ordnungssatz) satz;
					os.Artikel=null;
					os.abrufnummerAltLautDB=0;
					os.abrufdatumAltLautDB=DateTime.MinValue;

					if(!this.ansprechpartnerListe.ContainsKey(os.WerkAbSt))
						this.ansprechpartnerListe.Add(os.WerkAbSt,new AnsprechpartnerContainer());
				}
				string where="";
				string key;
				for(int j=0;j<this.ansprechpartnerListe.Keys.Count;j++)
				{
					where+=",'"+DbTools.Escape(this.ansprechpartnerListe.Keys[j])+"'";
					// Queries when the last key is reached or at every 200th key. The string where
					// has the form ",'a','b'", and Substring(1) drops the leading comma. Example:
					// with 450 keys, queries run at j=199, 399 and 449.
					if(j+1==this.ansprechpartnerListe.Keys.Count || (j+1)%200==0)
					{
						DataReaderEx dr=null;
						try
						{
							dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.anspID,a.anschriftID,a.aVDAcode,ti.bAnzeigen,ti.aTitel,a.aVName,a.aName,an.aAnrede FROM ansprechpartner a JOIN anrede an ON an.AnredeID=a.AnredeID JOIN titel ti ON ti.TitelID=a.TitelID WHERE aVDAcode IN("+where.Substring(1)+") AND kundenID="+kundenid);
							while(dr.Read())
							{
								key=dr.GetString("aVDAcode");
								// Only codes that were collected from the file fill a container.
								// If several rows share a code, the last row read wins.
								if(this.ansprechpartnerListe.ContainsKey(key))
								{
									AnsprechpartnerContainer ap=this.ansprechpartnerListe[key];
									ap.AnsprechpartnerID=dr.GetInt32("anspID");
									ap.Anschrift=new Anschrift(dr.GetInt32("anschriftID"));
									ap.VollName=Ansprechpartner.GetVollName(dr.GetString("aAnrede"),dr.GetString("aVName"),dr.GetString("aName"),dr.GetString("aTitel"),dr.GetInt16("bAnzeigen")==1);
								}
							}
						}
						finally
						{
							if(dr!=null)
								dr.Dispose();
						}
					}
				}
				where="";
				// Article assignments and old call-off numbers are loaded only for a positive
				// customer ID.
				if(kundenid>0)
				{

					for(int j=0;j<this.ordnungssätze.Keys.Count;j++)
					{
						where+=",'"+DbTools.Escape(this.ordnungssätze.Keys[j])+"'";
						// Batches of 64 keys. Example: with 130 MatNr keys, queries run at j=63,
						// 127 and 129, and where is emptied after each one.
						if(j+1==this.ordnungssätze.Keys.Count || (j+1)%64==0)
						{
							DataReaderEx dr=null;
							try
							{
								dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID,letzterAbruf,dateLetzterAbruf,aSachnummerKunde " +
									"FROM VDA4905artikelzuordnung " +
									"WHERE aSachnummerKunde IN("+where.Substring(1)+") AND kundenID="+kundenid);
								while(dr.Read())
								{
									// The database value is trimmed before lookup, and it must
									// then equal a file MatNr exactly to match.
									key=dr.GetString("aSachnummerKunde").Trim();
									if(this.ordnungssätze.ContainsKey(key))
									{
										foreach(VDA4905Ordnungssatz o in this.ordnungssätze[key])
										{
											try
											{
												// A failing Artikel.Load is swallowed and leaves
												// Artikel null, while the old call-off number and
												// date are still set.
												if(!dr.IsDBNull("variantenID"))
													o.Artikel=Artikel.Load(dr.GetInt32("variantenID"));
											}
											catch{}
											o.abrufnummerAltLautDB=dr.GetInt32("letzterAbruf");
											o.abrufdatumAltLautDB=dr.GetDateTime("dateLetzterAbruf");
										}
									}
								}
								where="";
							}
							finally
							{
								if(dr!=null)
									dr.Dispose();
							}
						}
					}
				}
				
				// Fallback for groups whose first record still has no Artikel, run even when
				// kundenid is not positive. If a varianten row has this MatNr as aartikelnummer
				// and that variant has no assignment for the customer yet, the assignment is
				// stored and the article is set on every record of the group.
				foreach(KeyValuePair<string,List<IVDA4905Ordnungssatz>> kvp in this.ordnungssätze)
				{
					if(kvp.Value.Count>0 && kvp.Value[0].Artikel==null)
					{
						int art=0;
						DataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT v.variantenid FROM varianten v WHERE " +
							"aartikelnummer='"+DbTools.Escape(kvp.Key)+"'");
						try
						{
							// A continue inside try still runs the finally block, so the reader is
							// disposed before the next group.
							if(!dr.Read() || dr.IsDBNull("variantenid"))
								continue;
							art=dr.GetInt32("variantenid");
						}
						finally
						{
							if(dr!=null)
								dr.Dispose();
						}
						
						dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID FROM VDA4905artikelzuordnung WHERE variantenID="+art
							+" AND kundenID="+kundenid);
						try
						{
							// A variant that already has an assignment for this customer, even
							// under another Sachnummer, is not reassigned, and the group stays
							// without an article.
							if(dr.Read())
								continue;
							try
							{
								Artikel ar=Artikel.Load(art);
								Artikel.SetVDAsachnummer(art,kundenid,kvp.Key);
								foreach(VDA4905Ordnungssatz o in kvp.Value)
									o.Artikel=ar;
							}
							catch{}
						}
						finally
						{
							if(dr!=null)
								dr.Dispose();
						}
					}
				}
			
				// Reset first, so a missing customer or missing row leaves 0 and MinValue rather
				// than values from an earlier call.
				this.übertragungsdatumAltLautDB=DateTime.MinValue;
				this.übertragungsnummerAltLautDB=0;
				if(kundenid>0)
				{
					DataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT letzteNummer,dateLetzteNummer FROM VDA4905uenummer WHERE kundeID="+kundenid);
					try
					{
						if(dr.Read())
						{
							this.übertragungsdatumAltLautDB=dr.GetDateTime("dateLetzteNummer");
							this.übertragungsnummerAltLautDB=dr.GetInt32("letzteNummer");
						}
					}
					finally
					{
						if(dr!=null)
							dr.Dispose();
					}
				}
			}
			finally
			{
				Artikel.CacheDataFromDB=cacheVorher;
			}
		}

		/// <summary>
		/// Replaces the customer's row with the header's new number and date. It uses the kundenID
		/// set by ArtikelDatenLaden, and with no header it writes -1 as the number.
		/// </summary>
		public void SpeichereDFÜnummer()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM VDA4905uenummer WHERE kundeID="+this.kundenID);
			User.Current.Datenbankverbindung.nonquery("INSERT INTO VDA4905uenummer (letzteNummer,dateLetzteNummer,kundeID)VALUES("+
				this.ÜbertragungsnummerNeu+","+DbTools.DateToDBValue(this.ÜbertragungsdatumNeu)+","+this.kundenID+")");
		}

		public int FindeGPbyNummer()
		{
			// Uses the customer and supplier numbers from the loaded header, so a file must have
			// been loaded first.
			return VDAhelper.FindeGeschäftspartnerIDnachNummer(vorsatz.kundennummer,vorsatz.lieferantennummer);
		}

		public bool SpeichereGPnummer()
		{
			// With nothing loaded, it reports success without storing anything.
			if(this.vorsatz==null)
				return true;
			return VDAhelper.SpeichereGeschäftspartnerZuordnung(this.kundenID,this.vorsatz.kundennummer,this.vorsatz.lieferantennummer);
		}

		/// <summary>
		/// Returns true only when at least one group is marked for import and every marked group
		/// has an article and a delivery address. The transmission-number and outdated call-off
		/// warnings are added to messages without changing the result.
		/// </summary>
		public bool Meldungen(ref string messages)
		{
			bool r=false;
			messages="";
			SortedList<string,AnsprechpartnerContainer> ansprechpartner=new SortedList<string, AnsprechpartnerContainer>();
			AnsprechpartnerContainer ap;
			// Checked only when a number is stored and it differs from the file's old number.
			// Example: stored 42, file old 41 and new 42 gives "already processed"; stored 43 with
			// new 42 gives "outdated".
			if(this.übertragungsnummerAltLautDB>0 && this.übertragungsnummerAltLautDB!=this.ÜbertragungsnummerAlt)
			{
				if(this.übertragungsnummerAltLautDB==this.ÜbertragungsnummerNeu)
					messages+=Sprachtools.Translate("Der Lieferabruf wurde bereits verarbeitet. Letzte Übertragungsnummer: {0}, {1}",this.übertragungsnummerAltLautDB,this.übertragungsdatumAltLautDB.ToShortDateString())+"\r\n";
				if(this.übertragungsnummerAltLautDB>this.ÜbertragungsnummerNeu)
					messages+=Sprachtools.Translate("Veralteter Datensatz! Aktueller Import: {2}, {3}; "+
						"Letzte Übertragungsnummer: {0}, {1}",this.übertragungsnummerAltLautDB,
						this.übertragungsdatumAltLautDB.ToShortDateString(),this.ÜbertragungsnummerNeu,this.ÜbertragungsdatumNeu.ToShortDateString())+"\r\n";
			}
			foreach(List<IVDA4905Ordnungssatz> l in this.ordnungssätze.Values)
			{
				// The first record of each group stands in for the whole group. Every list
				// contains at least the record it was created with.
				if(l[0].Importieren)
				{
					r=true;
					break;
				}
			}
			if(!r)
				messages+=Sprachtools.Translate("Kein Datensatz zum Import ausgewählt.");
			foreach(List<IVDA4905Ordnungssatz> l in this.ordnungssätze.Values)
			{
				if(l[0].Importieren)
				{
					if(l[0].Artikel==null)
					{
						r=false;
						messages+=Sprachtools.Translate("Kundensachnummer {0} ist noch kein Artikel zugewiesen.",l[0].MatNr)+"\r\n";
					}
					// The local list serves as a set, so each WerkAbSt is reported at most once.
					// Codes that ArtikelDatenLaden did not collect are not checked.
					if(this.ansprechpartnerListe.ContainsKey(l[0].WerkAbSt) &&
						!ansprechpartner.ContainsKey(l[0].WerkAbSt))
					{
						ansprechpartner.Add(l[0].WerkAbSt,null);
						ap=this.ansprechpartnerListe[l[0].WerkAbSt];
						if(ap.Anschrift==null)
						{
							r=false;
							messages+=Sprachtools.Translate("Werk / Abladestelle \"{0} - {1}\" ist noch keine" +
								" Lieferanschrift zugeordnet.",l[0].WerkKunde,l[0].Abladestelle)+"\r\n";
						}
					}
				}
			}
			foreach(List<IVDA4905Ordnungssatz> l in this.ordnungssätze.Values)
			{
				// Uses the group's last record and warns only when its old number disagrees with
				// the database and its new number is below the stored one.
				if(!(l[l.Count-1].AbrufnummerAlt==l[l.Count-1].AbrufnummerAltLautDB)
					&& l[0].Importieren && 
					l[l.Count-1].AbrufnummerNeu<l[l.Count-1].AbrufnummerAltLautDB)
					messages+=Sprachtools.Translate("Kundensachnummer {0}: Lieferabruf ist veraltet. Aktueller Import: {1}, {2}; "+
						"Letzte Abrufnummer: {3}, {4}",l[l.Count-1].MatNr,l[l.Count-1].AbrufnummerNeu.ToString(),
						l[l.Count-1].AbrufdatumNeu.ToShortDateString(),l[l.Count-1].AbrufnummerAltLautDB.ToString(),
						l[l.Count-1].AbrufdatumAltLautDB.ToShortDateString())+"\r\n";
			}
			return r;
		}
		/// <summary>
		/// Keeps only digit characters and parses them. Example: "0 7" gives 7, while no digits or
		/// an int overflow gives 0.
		/// </summary>
		internal static int ParseNatural(char[] c)
		{
			string t="";
			int i=0;
			for(;i<c.Length;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			if(t=="")
				return 0;
			else
			{
				if(!int.TryParse(t,out i))
					return 0;
				return i;
			}
		}

		/// <summary>
		/// Same rule, limited to the window from index to index+length and cut off at the array
		/// end.
		/// </summary>
		internal static int ParseNatural(char[] c,int index,int length)
		{
			string t="";
			int i=index;
			for(;i<c.Length && i<index+length;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			if(t=="")
				return 0;
			else
			{
				if(!int.TryParse(t,out i))
					return 0;
				return i;
			}
		}

		/// <summary>
		/// UInt64 version of the windowed parse, and it also returns 0 for no digits or overflow.
		/// </summary>
		internal static UInt64 ParseUlong(char[] c,int index,int length)
		{
			string t="";
			for(int i=index;i<c.Length && i<index+length;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			if(t=="")
				return 0;
			else
			{
				UInt64 r;
				if(!ulong.TryParse(t,out r))
					return 0;
				return r;
			}
		}

		/// <summary>
		/// Digits before the last `digits` positions form the whole part, and the last positions
		/// are multiplied by 0.001. Example: "0012345" with length 7 and digits 3 gives 12 + 0.345
		/// = 12.345.
		/// </summary>
		internal static decimal ParseIntAsDecimal(char[] c,int index,int length,int digits)
		{
			string t="";
			decimal l,d;
			for(int i=index;i<c.Length && i<index+length-digits;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			if(t=="")
				l=0;
			else
			{
				if(!decimal.TryParse(t,out l))
					l=0;
			}
			t="";
			for(int i=index+length-digits;i<c.Length && i<index+length;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			if(t=="")
				d=0;
			else
			{
				if(!decimal.TryParse(t,out d))
					d=0;
			}

			return l+((decimal) 0.001)*d;
		}

		/// <summary>
		/// Copies the window without trimming, then maps the single characters listed in the
		/// Replace chain to ä, Ä, ö, Ö, Ü, ü and ß. Every 'á' in the text therefore becomes 'ß'.
		/// </summary>
		internal static string CharArray2String(char[] c,int index,int length)
		{
			string t="";
			for(int i=index;i<c.Length && i<index+length;i++)
				t+=c[i];
			return t.Replace('\u0084','ä').Replace('\u008E','Ä').Replace('\u0094','ö').Replace('\u0099','Ö').Replace('\u009A','Ü').Replace('\u0081','ü').Replace('á','ß');
		}

		/// <summary>
		/// Returns only the digits and keeps leading zeros, so "00 12" becomes "0012".
		/// </summary>
		internal static string CharArray2NumString(char[] c,int index,int length)
		{
			string t="";
			for(int i=index;i<c.Length && i<index+length;i++)
				if(c[i]>='0' && c[i]<='9')
					t+=c[i];
			return t;
		}

		/// <summary>
		/// Reads a YYMMDD date: years above 50 become 19xx and all others 20xx, so "51" means 1951
		/// and "50" means 2050. An invalid month or day, or too few characters, gives MinValue.
		/// </summary>
		internal static DateTime ParseDateYYMMDD(char[] c,int index)
		{
			if(c.Length<index+6)
				return DateTime.MinValue;

			int year=ParseNatural(c,index,2);
			year+=(year>50)?1900:2000;
			int month=ParseNatural(c,index+2,2);
			int day=ParseNatural(c,index+4,2);
			if(month<=0 || month>=13 || day<=0 || day>DateTime.DaysInMonth(year,month))
				return DateTime.MinValue;
			return new DateTime(year,month,day);
		}

		/// <summary>
		/// Accepts three forms: YYMM00 covers a whole month, YY00WW covers one week from Monday to
		/// Sunday, and YYAABB covers week AA to the end of week BB when AA &lt;= BB. Example:
		/// "210300" gives 2021-03-01 to 2021-03-31, and "210005" gives 2021-02-01 to 2021-02-07.
		/// Any other input leaves both at MinValue.
		/// </summary>
		internal static void ParseDateVonBis(char[] c,int index,ref DateTime von,ref DateTime bis)
		{
			von=DateTime.MinValue;
			bis=DateTime.MinValue;
			if(c.Length<index+6)
				return;

			int year=ParseNatural(c,index,2);
			year+=(year>50)?1900:2000;
			int a=ParseNatural(c,index+2,2);
			int b=ParseNatural(c,index+4,2);
			if(b==0 && a>0 && a<13)
			{
				von=new DateTime(year,a,1);
				bis=new DateTime(year,a,DateTime.DaysInMonth(year,a));
			}
			else if(a==0 && b>0 && b<54)
			{
				von=ErsterTagDerWoche(year,b);
				bis=von.AddDays(6);
			}
			else if(a>0 && a<54 && b>0 && b<54 && a<=b)
			{
				von=ErsterTagDerWoche(year,a);
				bis=ErsterTagDerWoche(year,b).AddDays(6);
			}

		}

		/// <summary>
		/// Returns the Monday of ISO week kw. January 4th always lies in week 1; i is the offset
		/// from January 4th's weekday to Thursday, with Sunday mapped to -3. Example: 2021, Jan 4
		/// is Monday, i=3, week 1 gives Jan 1 + 7-7+3 = Jan 4; callers add 6 days for the week's
		/// end.
		/// </summary>
		private static DateTime ErsterTagDerWoche(int jahr,int kw)
		{
			int i=4-(int) new DateTime(jahr,1,4).DayOfWeek;
			if(i==4)
				i=-3;
			// Example: for 2020, January 4 is a Saturday, so i=-2 and week 1 starts on January 1
			// minus 2 days, which is Monday, December 30, 2019.
			return (new DateTime(jahr,1,1)).AddDays(7*kw-7+i);
		}
	}
}
