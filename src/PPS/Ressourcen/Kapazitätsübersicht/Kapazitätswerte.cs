/*
 * Holds one capacity entry of a resource as get/set properties with no checks or side effects.
 * Among its fields are shift times, capacity figures, booked minutes, week and order numbers, a
 * colour and operation and resource names. In the shown chart, entries are grouped by day through
 * the date part of Schichtbeginn and are scaled and coloured from the minute, total and colour
 * fields.
 */
using System;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public class Kapazitätswerte
	{
		private DateTime datevon;
		private DateTime datebis;
		private DateTime schichtbeginn;
		private DateTime schichtende;
		private int ressourcenHeaderID;
		private int prozentanteil;
		private int tageskapa;
		private int tageskapaabweichung;
		private int extrakapa;
		private int extrakapaabweichung;
		private int gesamtkapa;
		private int teilTagesAuslastungsminuten;
		private int wochennummer;
		private int fertigungsauftragsnummer;
		/// <summary>
		/// Named color but exposed as Farbe. The chart reads it as an ARGB value through
		/// Color.FromArgb.
		/// </summary>
		private int color;
		private int arbeitsgangID;
		private string arbeitsgangbezeichnung;
		private int ressourcenID;
		private string ressourcenbezeichnung;
		private string ressourcentyp;

		public DateTime DateVon
		{
			get
			{
				return datevon;
			}
			set
			{
				datevon = value;
			}
		}

		public DateTime DateBis
		{
			get
			{
				return datebis;
			}
			set
			{
				datebis = value;
			}
		}

		/// <summary>
		/// The chart uses only the date part of this value to assign the entry to a day.
		/// </summary>
		public DateTime Schichtbeginn
		{
			get
			{
				return schichtbeginn;
			}
			set
			{
				schichtbeginn = value;
			}
		}

		public DateTime Schichtende
		{
			get
			{
				return schichtende;
			}
			set
			{
				schichtende = value;
			}
		}

		public int RessourcenHeaderID
		{
			get
			{
				return ressourcenHeaderID;
			}
			set
			{
				ressourcenHeaderID = value;
			}
		}

		public int Prozentanteil
		{
			get
			{
				return prozentanteil;
			}
			set
			{
				prozentanteil = value;
			}
		}

		public int TagesKapa
		{
			get
			{
				return tageskapa;
			}
			set
			{
				tageskapa = value;
			}
		}

		public int TagesKapaAbweichung
		{
			get
			{
				return tageskapaabweichung;
			}
			set
			{
				tageskapaabweichung = value;
			}
		}

		public int ExtraKapa
		{
			get
			{
				return extrakapa;
			}
			set 
			{
				extrakapa = value;
			}
		}

		public int ExtraKapaAbweichung
		{
			get
			{
				return extrakapaabweichung;
			}
			set
			{
				extrakapaabweichung = value;
			}
		}

		/// <summary>
		/// Used by the chart as the day's total capacity, from which all of that day's
		/// TeilTagesAuslastungsMinuten are subtracted.
		/// </summary>
		public int GesamtKapa
		{
			get
			{
				return gesamtkapa;
			}
			set 
			{
				gesamtkapa = value;
			}
		}
		
		/// <summary>
		/// Booked minutes of this entry. The chart draws no bar when it is 0.
		/// </summary>
		public int TeilTagesAuslastungsMinuten
		{
			get
			{
				return teilTagesAuslastungsminuten;
			}
			set
			{
				teilTagesAuslastungsminuten = value;
			}
		}

		/// <summary>
		/// A change of this number from one entry to the next makes the chart re-read its scale
		/// maximum.
		/// </summary>
		public int WochenNr
		{
			get
			{
				return wochennummer;
			}
			set
			{
				wochennummer = value;
			}
		}

		public int FertigungsauftragsNr
		{
			get
			{
				return fertigungsauftragsnummer;
			}
			set
			{
				fertigungsauftragsnummer = value;
			}
		}
	
		public int Farbe
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public int ArbeitsgangID
		{
			get
			{
				return arbeitsgangID;
			}
			set
			{
				arbeitsgangID = value;
			}
		}

		public string Arbeitsgangbezeichnung
		{
			get
			{
				return arbeitsgangbezeichnung;
			}
			set
			{
				arbeitsgangbezeichnung = value;
			}
		}

		public int RessourcenID
		{
			get
			{
				return ressourcenID;
			}
			set
			{
				ressourcenID = value;
			}
		}

		public string RessourcenBezeichung
		{
			get
			{
				return ressourcenbezeichnung;
			}
			set
			{
				ressourcenbezeichnung = value;
			}
		}

		/// <summary>
		/// Exposes the ressourcentyp field under a different name.
		/// </summary>
		public string StrukturTyp
		{
			get
			{
				return ressourcentyp;
			}
			set
			{
				ressourcentyp = value;
			}
		}
		/// <summary>
		/// Leaves every field at its default: DateTime.MinValue, 0 or null.
		/// </summary>
		public Kapazitätswerte()
		{
		}
	}
}
