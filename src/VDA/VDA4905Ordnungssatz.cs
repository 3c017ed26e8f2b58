/*
 * Reads the fixed-width 128-character records of a VDA 4905 delivery call-off and gathers the
 * records of one item into a VDA4905Ordnungssatz. Each Satz class parses one record type from a
 * StreamReader positioned just after the three-character type code. It puts that code back at the
 * start of a 128-character buffer, reads the remaining 125 characters and cuts fields at fixed
 * offsets with the VDA4905 helpers. On a short or invalid record it appends a translated line to
 * the shared messages text and returns false. Satz513 turns the date and quantity slots of records
 * 513 and 514 into Abrufdatum entries that point back to their Ordnungssatz, whose properties pass
 * on the 512 fields, with defaults while records are missing.
 */
using System;
using System.IO;
using Fenvito.Globalization;
using WindowsControlLibrary;
using System.Collections.Generic;


namespace VDA
{
	/// <summary>
	/// Holds one item: hauptdaten (512), abgrenzungsdaten (513 and any 514), labinformationen
	/// (515), packmitteldaten (517) and the 518 text lines. The class never sets these internal
	/// fields itself; they are filled from outside. Properties that read hauptdaten return fixed
	/// defaults while it is null, so an item can be inspected without its 512 record.
	/// </summary>
	public class VDA4905Ordnungssatz : IVDA4905Ordnungssatz
	{
		ArtikelModul.Artikel	artikel;
		public ArtikelModul.Artikel Artikel
		{
			get { return artikel;}
			set { artikel = value;}
		}

		/// <summary>
		/// Always takes exactly three plant characters, padding with spaces when WerkKunde is
		/// shorter, then at most five characters of Abladestelle, and trims only the ends. Example:
		/// WerkKunde "W1" and Abladestelle "TOR5" give "W1 " + "TOR5" = "W1 TOR5". Without a 512
		/// record the result is "".
		/// </summary>
		public string WerkAbSt
		{
			get
			{
				string werkababstelle = "";
				for (int i = 0; i < 3; i++)
				{
					werkababstelle += (i < this.WerkKunde.Length ? this.WerkKunde[i] : ' ');
				}
				for (int i = 0; i < 5 && i < Abladestelle.Length; i++)
				{
					werkababstelle += (Abladestelle[i]);
				}
				return werkababstelle.Trim();
			}
		}

		/// <summary>
		/// Returned exactly as read from its three-character field. Unlike most other 512 strings
		/// it is not trimmed.
		/// </summary>
		public string WerkKunde
		{
			get
			{
				if (null == hauptdaten)
				{
					return "";
				}
				return hauptdaten.werkKunde;
			}
		}
		public string ZeichenKunde
		{
			get
			{
				if (null == hauptdaten)
				{
					return "";
				}
				return hauptdaten.zeichenKunde;
			}
		}
		public string LagerKunde
		{
			get
			{
				if (null == hauptdaten)
				{
					return "";
				}
				return hauptdaten.lager;
			}
		}
		public string Abladestelle
		{
			get
			{
				if (null == hauptdaten)
				{
					return "";
				}
				return hauptdaten.abladestelle;
			}
		}
		public string MatNr
		{
			get
			{
				if (null == hauptdaten)
				{
					return "";
				}
				return hauptdaten.sachnummerKunde;
			}
		}
		/// <summary>
		/// 0 while no 512 record is attached.
		/// </summary>
		public ulong AuftrNr
		{
			get
			{
				if (null == hauptdaten)
				{
					return 0;
				}
				return hauptdaten.bestellnummer;
			}
		}
		/// <summary>
		/// Without a 513 record, each call returns a new empty list. Otherwise it returns the
		/// stored list itself, so a caller's changes affect the stored entries.
		/// </summary>
		public List<IVDAabrufdatum> Liefertermine
		{
			get
			{
				if (null == this.abgrenzungsdaten)
				{
					return new List<IVDAabrufdatum>();
				}
				return this.abgrenzungsdaten.abrufdaten;
			}
		}
		/// <summary>
		/// These four properties test abgrenzungsdaten for null but take their values from
		/// hauptdaten. -1 or DateTime.MinValue comes back only while no 513 record is attached.
		/// </summary>
		public int AbrufnummerNeu
		{
			get
			{
				if (null == this.abgrenzungsdaten)
				{
					return -1;
				}
				return this.hauptdaten.lieferabrufnummerNeu;
			}
		}
		public int AbrufnummerAlt
		{
			get
			{
				if (null == this.abgrenzungsdaten)
				{
					return -1;
				}
				return this.hauptdaten.lieferabrufnummerAlt;
			}
		}
		public DateTime AbrufdatumNeu
		{
			get
			{
				if (null == this.abgrenzungsdaten)
				{
					return DateTime.MinValue;
				}
				return this.hauptdaten.lieferabrufdatumNeu;
			}
		}
		public DateTime AbrufdatumAlt
		{
			get
			{
				if (null == this.abgrenzungsdaten)
				{
					return DateTime.MinValue;
				}
				return this.hauptdaten.lieferabrufdatumAlt;
			}
		}
		/// <summary>
		/// Both fields are internal and are set from within the assembly. Until then they stay at 0
		/// and DateTime.MinValue.
		/// </summary>
		internal int abrufnummerAltLautDB = 0;
		public int AbrufnummerAltLautDB
		{
			get
			{
				return abrufnummerAltLautDB;
			}
		}
		internal DateTime abrufdatumAltLautDB = DateTime.MinValue;
		public DateTime AbrufdatumAltLautDB
		{
			get
			{
				return abrufdatumAltLautDB;
			}
		}

		/// <summary>
		/// Joins the 518 blocks with no separator, relying on the border spaces that Satz518 keeps.
		/// The unit line is added only when a 512 record exists.
		/// </summary>
		public string Text
		{
			get
			{
				string txt = "";
				foreach (string s in textdaten)
				{
					txt += s;
				}
				if (hauptdaten != null)
				{
					txt += "\r\nEinheit: " + hauptdaten.einheit.Bezeichnung;
				}
				return txt;
			}
		}
		/// <summary>
		/// Serie here and the piece unit below match the starting values of Satz512's own fields.
		/// </summary>
		public VDAverwendungsschlüssel Verwendungsschlüssel
		{
			get
			{
				if (hauptdaten == null)
				{
					return VDAverwendungsschlüssel.Serie;
				}
				return hauptdaten.verwendungschlüssel;
			}
		}
		public VDAanlieferungsIntervall AnlieferungsIntervall
		{
			get
			{
				if (hauptdaten == null)
				{
					return VDAanlieferungsIntervall.Tageweise;
				}
				return hauptdaten.anlieferung;
			}
		}
		public WindowsControlLibrary.Einheit Einheit
		{
			get
			{
				if (hauptdaten == null) { return Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück); }
				return hauptdaten.einheit;
			}
		}
		/// <summary>
		/// The two lists start empty, so Text and callers can loop over them without a null check.
		/// The single-record fields stay null until they are set.
		/// </summary>
		internal Satz512			hauptdaten;
		internal Satz513			abgrenzungsdaten;
		internal Satz515			labinformationen;
		internal List<Satz517>		packmitteldaten = new List<Satz517>();
		internal List<string>		textdaten = new List<string>();

		#region IVDA4905Ordnungssatz Member

		/// <summary>
		/// New items are marked for import and carry no message until a caller changes them.
		/// </summary>
		bool importieren = true;
		public bool Importieren
		{
			get
			{
				return importieren;
			}
			set
			{
				importieren = value;
			}
		}
		string meldung = "";
		public string Meldung
		{
			get
			{
				return meldung;
			}
			set
			{
				meldung = value;
			}
		}

		/// <summary>
		/// The tax key of the call-off and the keys by kind: a VDA 4905 record carries none, so
		/// the order line takes the sales standard key.
		/// </summary>
		public FiBuModul.Steuerschlüssel Steuerschlüssel
		{
			get { return null; }
		}

		/// <summary>
		/// Each call returns a new empty list, so adding to it changes nothing stored.
		/// </summary>
		public List<KeyValuePair<FiBuModul.SchlüsselArt,VDAsteuerschlüssel>> Steuerschlüsselliste
		{
			get { return new List<KeyValuePair<FiBuModul.SchlüsselArt,VDAsteuerschlüssel>>(); }
		}

		#endregion
	}


	internal class Satz511
	{
		internal int versionsnummer;
		internal string kundennummer;
		internal string lieferantennummer;
		internal int ünummerAlt;
		internal int ünummerNeu;
		internal DateTime üdatum;
		internal DateTime nulldatum;

		/// <summary>
		/// The buffer begins with the type code the stream has already passed, so offsets count
		/// from the record's first character. Read must deliver all 125 remaining characters;
		/// otherwise the record is rejected. The message gives the characters actually present, so
		/// 90 read is reported as 93.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '1';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Initialsatz 511 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}

			// Fields: version 3-4, customer number 5-13, supplier number 14-22, old and new
			// transmission numbers 23-27 and 28-32, transmission date 33-38, nulldatum 39-44.
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			kundennummer = VDA4905.CharArray2String(data, 5, 9).Trim();
			lieferantennummer = VDA4905.CharArray2String(data, 14, 9).Trim();
			ünummerAlt = VDA4905.ParseNatural(data, 23, 5);
			ünummerNeu = VDA4905.ParseNatural(data, 28, 5);
			// Checks stop at the first failure; fields parsed before it keep their values.
			if (ünummerNeu == 0)
			{
				messages += Sprachtools.Translate("Initialsatz 511: Übertragungsnummer Neu darf nicht 0 sein.", (cr + 3).ToString()) + "\r\n";
				return false;
			}
			üdatum = VDA4905.ParseDateYYMMDD(data, 33);
			// A DateTime.MinValue from ParseDateYYMMDD counts as an unparsable date. Only the
			// transmission date is checked; nulldatum is stored as returned.
			if (üdatum == DateTime.MinValue)
			{
				messages += Sprachtools.Translate("Initialsatz 511: Ungültiges Datumsformat {0}", VDA4905.CharArray2String(data, 33, 6)) + "\r\n";
				return false;
			}
			nulldatum = VDA4905.ParseDateYYMMDD(data, 39);
			return true;
		}
	}

	internal class Satz512
	{
		internal int				versionsnummer;
		internal string				werkKunde;
		internal int				lieferabrufnummerNeu;
		internal DateTime			lieferabrufdatumNeu;
		internal int				lieferabrufnummerAlt;
		internal DateTime			lieferabrufdatumAlt;
		internal string				sachnummerKunde;
		internal string				sachnummerLieferant;
		internal ulong				bestellnummer;
		internal string				abladestelle;
		internal string				zeichenKunde;
		internal VDAanlieferungsIntervall			anlieferung;
		internal int				fertigungsfreigabe;
		internal int				materialfreigabe;
		internal string				kontierungsschlüssel;
		internal string				lager;
		internal WindowsControlLibrary.Einheit		einheit = WindowsControlLibrary.Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
		internal VDAverwendungsschlüssel verwendungschlüssel = VDAverwendungsschlüssel.Serie;

		/// <summary>
		/// Offsets: plant 5-7, new call-off number 8-16 and date 17-22, old number 23-31 and date
		/// 32-37, part numbers 38-59 and 60-81, bestellnummer 82-93 as ulong, Abladestelle 94-98,
		/// zeichenKunde 99-102, unit code 103-104, release digits 106 and 107, usage key 108,
		/// kontierungsschlüssel 109-115, lager 116-122.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '2';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 512 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			werkKunde = VDA4905.CharArray2String(data, 5, 3);
			lieferabrufnummerNeu = VDA4905.ParseNatural(data, 8, 9);
			lieferabrufdatumNeu = VDA4905.ParseDateYYMMDD(data, 17);
			if (lieferabrufdatumNeu == DateTime.MinValue)
			{
				messages += Sprachtools.Translate("Satz 512: Ungültiges Datumsformat {0}", VDA4905.CharArray2String(data, 17, 6)) + "\r\n";
				return false;
			}
			// The old number and date are not checked; whatever the parser returns is kept.
			lieferabrufnummerAlt = VDA4905.ParseNatural(data, 23, 9);
			lieferabrufdatumAlt = VDA4905.ParseDateYYMMDD(data, 32);
			sachnummerKunde = VDA4905.CharArray2String(data, 38, 22).Trim();
			sachnummerLieferant = VDA4905.CharArray2String(data, 60, 22).Trim();
			bestellnummer = VDA4905.ParseUlong(data, 82, 12);
			abladestelle = VDA4905.CharArray2String(data, 94, 5).Trim();
			zeichenKunde = VDA4905.CharArray2String(data, 99, 4).Trim();
			string cc = VDA4905.CharArray2String(data, 103, 2);
			bool ok;
			// An unknown unit code only adds a message. Parsing goes on, and einheit keeps
			// whatever Kurzzeichen2Einheit returned.
			einheit = VDAhelper.Kurzzeichen2Einheit(cc, out ok);
			if (!ok)
			{
				messages += Sprachtools.Translate("Satz 512: Unbekanntes Anlieferungsintervall: {0}.", "" + data[105]) + "\r\n";
			}
			fertigungsfreigabe = VDA4905.ParseNatural(data, 106, 1);
			materialfreigabe = VDA4905.ParseNatural(data, 107, 1);
			// Letters are compared without regard to case. An unknown letter leaves the default
			// Serie and adds a message, but the record is still accepted.
			if (data[108] == 'S' || data[108] == 's')
			{
				// 'S' = Serie
			}
			else if (data[108] == 'E' || data[108] == 'e')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Ersatz_allgemein;
			}
			else if (data[108] == 'U' || data[108] == 'u')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Serie_und_Ersatz;
			}
			else if (data[108] == 'V' || data[108] == 'v')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Versuch;
			}
			else if (data[108] == 'P' || data[108] == 'p')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Pilot;
			}
			else if (data[108] == 'Z' || data[108] == 'z')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Zusatzbedarf;
			}
			else if (data[108] == 'M' || data[108] == 'm')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Erstmuster;
			}
			else if (data[108] == 'Y' || data[108] == 'y')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Muster;
			}
			else if (data[108] == 'X' || data[108] == 'x')
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Sonstige;
			}
			else
			{
				messages += Sprachtools.Translate("Satz 512: Unbekannter Verwendungsschlüssel: {0}, verwende 'Serie'", "" + data[108]) + "\r\n";
			}
			kontierungsschlüssel = VDA4905.CharArray2String(data, 109, 7).Trim();
			lager = VDA4905.CharArray2String(data, 116, 7).Trim();
			return true;
		}
	}

	/// <summary>
	/// Holds the 513 record and the call-off slots of it and of any following 514 records. The item
	/// passed in is given to every Abrufdatum so each entry can reach its item.
	/// </summary>
	internal class Satz513
	{
		internal int			versionsnummer;
		internal DateTime		letzterEingang;
		internal int			lieferscheinnummer;
		internal DateTime		letzterVersand;
		internal decimal		mengeLetzterEingang;
		internal int			eingangFortschritt;
		/// <summary>
		/// Set by a 555555 slot and never reset. It therefore carries over from the 513 record into
		/// 514 records read later on the same object, and every later slot without a special code
		/// becomes a period entry.
		/// </summary>
		internal bool			zeitraum;
		internal VDA4905Ordnungssatz	satz;
		internal Satz513(VDA4905Ordnungssatz satz)
		{
			this.satz = satz;
		}
		internal List<IVDAabrufdatum>	abrufdaten = new List<IVDAabrufdatum>();

		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '3';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 513 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}

			// Header fields: letzterEingang 5-10, lieferscheinnummer 11-18, letzterVersand 19-24,
			// mengeLetzterEingang 25-36, eingangFortschritt 37-46. None is checked beyond the
			// record length.
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			letzterEingang = VDA4905.ParseDateYYMMDD(data, 5);
			lieferscheinnummer = VDA4905.ParseNatural(data, 11, 8);
			letzterVersand = VDA4905.ParseDateYYMMDD(data, 19);
			mengeLetzterEingang = VDA4905.ParseIntAsDecimal(data, 25, 12, 3);
			eingangFortschritt = (int)VDA4905.ParseIntAsDecimal(data, 37, 10, 0);
			string cc = "";
			// Up to five 15-character slots start at offset 47. Slot i has a 6-character date or
			// code at 47+15i and a 9-digit quantity at 53+15i, so slot 4 covers 107-121. 000000 or
			// 222222 ends the list, and 555555 switches to period mode without adding an entry.
			for (int i = 0; i < 5; ++i)
			{
				cc = VDA4905.CharArray2String(data, 47 + i*15, 6);
				if (cc == "000000" || cc == "222222")
				{
					break;
				}
				if (cc == "555555")
				{
					zeitraum = true;
					continue;
				}
				Abrufdatum ad = new Abrufdatum(satz);
				if (cc == "333333")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Rückstand;
				}
				else if (cc == "444444")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Sofort;
				}
				else if (cc == "999999")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Vorschau;
				}
				else if (zeitraum)
				{
					ad.Schlüssel = VDAdatumSchlüssel.Zeitraum;
				}
				else
				{
					ad.Schlüssel = VDAdatumSchlüssel.Normal;
				}
				// The special keys (333333, 444444, 999999) set no AbrufDatumVon; their entries
				// are added without a date.
				if (ad.Schlüssel == VDAdatumSchlüssel.Normal)
				{
					ad.AbrufDatumVon = VDA4905.ParseDateYYMMDD(data, 47 + i * 15);
				}
				else
				{
					if (ad.Schlüssel == VDAdatumSchlüssel.Zeitraum)
					{
						VDA4905.ParseDateVonBis(data, 47 + i * 15, ref ad.AbrufDatumVon, ref ad.AbrufDatumBis);
					}
				}
				// An ordinary or period slot whose date does not parse ends the whole list, just
				// like an end code. Earlier entries are kept, and the method still returns true.
				if (ad.AbrufDatumVon == DateTime.MinValue && (ad.Schlüssel == VDAdatumSchlüssel.Normal || ad.Schlüssel == VDAdatumSchlüssel.Zeitraum))
				{
					break;
				}
				ad.Abrufmenge = VDA4905.ParseNatural(data, 53 + i * 15, 9);
				abrufdaten.Add(ad);
			}
			return true;
		}

		/// <summary>
		/// Continues the 513 list with up to eight slots from offset 5: code at 5+15i, quantity at
		/// 11+15i, and the last slot ends at 124. Entries go after those of ReadStream in the same
		/// abrufdaten, versionsnummer is overwritten, and a zeitraum flag set earlier still
		/// applies.
		/// </summary>
		internal bool ReadStream514(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '4';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 514 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			string cc = "";
			for (int i = 0; i < 8; ++i)
			{
				cc = VDA4905.CharArray2String(data, 5 + i * 15, 6);
				if (cc == "000000" || cc == "222222")
				{
					break;
				}
				if (cc == "555555")
				{
					zeitraum = true;
					continue;
				}
				Abrufdatum ad = new Abrufdatum(satz);
				if (cc == "333333")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Rückstand;
				}
				else if (cc == "444444")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Sofort;
				}
				else if (cc == "999999")
				{
					ad.Schlüssel = VDAdatumSchlüssel.Vorschau;
				}
				else if (zeitraum)
				{
					ad.Schlüssel = VDAdatumSchlüssel.Zeitraum;
				}
				else
				{
					ad.Schlüssel = VDAdatumSchlüssel.Normal;
				}
				if (ad.Schlüssel == VDAdatumSchlüssel.Normal)
				{
					ad.AbrufDatumVon = VDA4905.ParseDateYYMMDD(data, 5 + i * 15);
				}
				else
				{
					if (ad.Schlüssel == VDAdatumSchlüssel.Zeitraum)
					{
						VDA4905.ParseDateVonBis(data, 5 + i * 15, ref ad.AbrufDatumVon, ref ad.AbrufDatumBis);
					}
				}
				if (ad.AbrufDatumVon == DateTime.MinValue && (ad.Schlüssel == VDAdatumSchlüssel.Normal || ad.Schlüssel == VDAdatumSchlüssel.Zeitraum))
				{
					break;
				}
				ad.Abrufmenge = VDA4905.ParseNatural(data, 11 + i * 15, 9);
				abrufdaten.Add(ad);
			}
			return true;
		}
	}

	internal class Satz515
	{
		internal int			versionsnummer;
		internal DateTime		fertigungsfreigabeVon;
		internal DateTime		fertigungsfreigabeBis;
		internal ulong			fertigungsfreigabeFortschritt;
		internal DateTime		materialfreigabeVon;
		internal DateTime		materialfreigabeBis;
		internal ulong			materialfreigabeFortschritt;
		internal string			sachnummer;
		internal string			zwischenlieferantNummer;
		internal DateTime		planungsende;
		internal string			verbrauchsstelle;
		internal ulong			nullstellungFortschritt;

		/// <summary>
		/// Offsets: production release from 5-10 to 11-16 with progress 17-26, material release
		/// from 27-32 to 33-38 with progress 39-48, sachnummer 49-70, zwischenlieferantNummer
		/// 71-79, planungsende 80-85, verbrauchsstelle 86-99, nullstellungFortschritt 100-109.
		/// Dates are not checked, so any of them may be DateTime.MinValue.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '5';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 515 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}

			versionsnummer						= VDA4905.ParseNatural(data, 3, 2);
			fertigungsfreigabeVon				= VDA4905.ParseDateYYMMDD(data, 5);
			fertigungsfreigabeBis				= VDA4905.ParseDateYYMMDD(data, 11);
			fertigungsfreigabeFortschritt		= VDA4905.ParseUlong(data, 17, 10);
			materialfreigabeVon					= VDA4905.ParseDateYYMMDD(data, 27);
			materialfreigabeBis					= VDA4905.ParseDateYYMMDD(data, 33);
			materialfreigabeFortschritt			= VDA4905.ParseUlong(data, 39, 10);
			sachnummer							= VDA4905.CharArray2String(data, 49, 22).Trim();
			zwischenlieferantNummer				= VDA4905.CharArray2String(data, 71, 9).Trim();
			planungsende						= VDA4905.ParseDateYYMMDD(data, 80);
			verbrauchsstelle					= VDA4905.CharArray2String(data, 86, 14).Trim();
			nullstellungFortschritt				= VDA4905.ParseUlong(data, 100, 10);
			return true;
		}
	}

	internal class Satz517
	{
		internal int			versionsnummer;
		internal string			packmittelnummerKunde;
		internal string			packmittelnummerLieferant;
		internal int			fassungsvermögen;

		/// <summary>
		/// Offsets: customer packaging number 5-26, supplier packaging number 27-48,
		/// fassungsvermögen 49-55; only the length is checked.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '7';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 517 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			packmittelnummerKunde = VDA4905.CharArray2String(data, 5, 22).Trim();
			packmittelnummerLieferant = VDA4905.CharArray2String(data, 27, 22).Trim();
			fassungsvermögen = VDA4905.ParseNatural(data, 49, 7);
			return true;
		}
	}

	internal class Satz518
	{
		internal int versionsnummer;
		internal string Text1 = "";
		internal string Text2 = "";
		internal string Text3 = "";

		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '8';
			int cr = sr.Read(data, 3, 128 - 3);
			if (cr < 125)
			{
				messages += Sprachtools.Translate("Satz 518 zu kurz ({0} statt 128 Bytes).", (cr + 3).ToString()) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			// Each 40-character block (5-44, 45-84, 85-124) is trimmed, but one space is kept at
			// an edge where a blank stands next to text. A block starting " Tor" keeps " Tor"; one
			// starting "  Tor" loses both spaces. So when Text joins blocks, a word break at a
			// block edge stays one space.
			string s = VDA4905.CharArray2String(data, 5, 40);
			Text1 =
				(s[0] == ' ' && s[1] != ' ' ? " " : "")
				+ s.Trim()
				+ (s[39] == ' ' && s[38] != ' ' ? " " : "");
			s = VDA4905.CharArray2String(data, 45, 40);
			Text2 =
				(s[0] == ' ' && s[1] != ' ' ? " " : "")
				+ s.Trim()
				+ (s[39] == ' ' && s[38] != ' ' ? " " : "");
			s = VDA4905.CharArray2String(data, 85, 40);
			Text3 = 
				(s[0] == ' ' && s[1] != ' ' ? " " : "")
				+ s.Trim()
				+ (s[39] == ' ' && s[38] != ' ' ? " " : "");
			return true;
		}
	}

	internal class Satz519
	{
		internal int versionsnummer;
		internal int C511;
		internal int C512;
		internal int C513;
		internal int C514;
		internal int C517;
		internal int C518;
		internal int C519;
		internal int C515;

		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] data = new char[128];
			data[0] = '5';
			data[1] = '1';
			data[2] = '9';
			// This record is 61 characters, so only 58 are read after the code and nothing after
			// it is consumed. The counts are 7-digit fields from offset 5, in the order 511, 512,
			// 513, 514, 517, 518, 519, 515.
			int cr = sr.Read(data, 3, 58);
			if (cr < 58)
			{
				messages += Sprachtools.Translate("Satz 519 zu kurz ({0} statt 61 Bytes).", (cr+3).ToString()) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(data, 3, 2);
			C511 = VDA4905.ParseNatural(data, 5, 7);
			C512 = VDA4905.ParseNatural(data, 12, 7);
			C513 = VDA4905.ParseNatural(data, 19, 7);
			C514 = VDA4905.ParseNatural(data, 26, 7);
			C517 = VDA4905.ParseNatural(data, 33, 7);
			C518 = VDA4905.ParseNatural(data, 40, 7);
			C519 = VDA4905.ParseNatural(data, 47, 7);
			C515 = VDA4905.ParseNatural(data, 54, 7);
			return true;
		}
	}

	/// <summary>
	/// One call-off line created by Satz513. Entries with a special key keep both dates at
	/// DateTime.MinValue.
	/// </summary>
	public class Abrufdatum : IVDAabrufdatum
	{
		internal DateTime		AbrufDatumVon = DateTime.MinValue;
		internal DateTime		AbrufDatumBis = DateTime.MinValue;
		internal int			Abrufmenge;
		internal VDAdatumSchlüssel Schlüssel;
		VDA4905Ordnungssatz		satz;
		internal Abrufdatum(VDA4905Ordnungssatz satz)
		{
			this.satz = satz;
		}

		#region IVDAabrufdatum Member

		public DateTime LieferVon
		{
			get
			{
				return this.AbrufDatumVon;
			}
		}
		/// <summary>
		/// Ordinary entries get no end date, so LieferBis falls back to LieferVon and the entry
		/// covers a single day.
		/// </summary>
		public DateTime LieferBis
		{
			get
			{
				if (this.AbrufDatumBis == DateTime.MinValue)
				{
					return this.AbrufDatumVon;
				}
				return this.AbrufDatumBis;
			}
		}
		public int Menge
		{
			get
			{
				return this.Abrufmenge;
			}
		}
		public VDAdatumSchlüssel DatumSchlüssel
		{
			get { return this.Schlüssel; }
		}
		string meldung = "";
		public string Meldung
		{
			get
			{
				return meldung;
			}
			set
			{
				meldung = value;
			}
		}
		public IVDA4905Ordnungssatz Satz
		{
			get
			{
				return satz;
			}
		}
		/// <summary>
		/// Starts as null and, like Meldung, is set only by callers.
		/// </summary>
		BelegeModul.IArtikelPosition belegPos = null;
		public BelegeModul.IArtikelPosition BelegPos
		{
			get
			{
				return belegPos;
			}
			set
			{
				belegPos = value;
			}
		}

		#endregion
	}
}
