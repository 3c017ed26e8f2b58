/*
 * Collects field-change records for one record and writes them to the history log through
 * History.SaveLogInfo, each line prefixed with the record's number and description. Callers add
 * HistoryCheckEntry items while editing and then call Save. For an existing record Save writes one
 * line per pending entry, for a new record a single creation line, and then clears the pending
 * state. Reject discards that state without writing. AendereNummer stores the old number so that
 * the prefix of that save still shows the number the log knew.
 */
using System;
using System.Collections;
using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary;
using PPS.Stammdaten;

namespace PPS.Planung.Technologien.Logging
{
	/// <summary>
	/// Zusammenfassende Beschreibung für HistoryLogHelper.
	/// </summary>
	public class HistoryLogHelper
	{
		/// <summary>
		/// Pending changes for the next Save; AddEntry keeps at most one entry per identical (str1,
		/// str2, filterString) triple.
		/// </summary>
		private ArrayList historyCheckEntries;
		private IDatensatz logDatensatz;
		private HistoryTables histTable;
		private bool enabled;
		private string alteNummer;
		/// <summary>
		/// Set by AendereNummer and reset only by Reject, so the prefix shows alteNummer until the
		/// next Save or Reject.
		/// </summary>
		private bool nummerGeaendert;

		public HistoryLogHelper(IDatensatz logDatensatz, HistoryTables histTable)
		{
			this.historyCheckEntries = new ArrayList();
			this.logDatensatz = logDatensatz;
			this.histTable = histTable;
			// Logging starts enabled; when disabled, AendereNummer and AddEntry drop their input,
			// while Save and Delete do not check the flag.
			this.enabled = true;
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		public void AendereNummer(string alteNummer, string neueNummer)
		{
			// Equal numbers record nothing; with neueNummer "" the flag is still set, but AddEntry
			// drops the entry because old and new text are both empty.
			if( alteNummer != neueNummer && this.enabled)
			{
				this.alteNummer = alteNummer;
				nummerGeaendert = true;
				AddEntry(new HistoryCheckEntry("", neueNummer, "Nummer"));
			}
		}

		public void Save()
		{
			string logSuchMitID = "";
			if( !logDatensatz.IsNew )
			{
				foreach( HistoryCheckEntry entry in this.historyCheckEntries )
				{
					// Only the new value appears in the line, e.g. "[ Nr. 100, Welle ] 'Menge'
					// wurde geändert: 5"; str1 serves only the duplicate and no-change checks.
					logSuchMitID = BuildPraefixString() + "'" + 
						entry.filterString + "' wurde geändert: " + entry.str2;
					History.SaveLogInfo(logSuchMitID, logDatensatz, histTable);
				}
			}
			else
			{
				// A new record gets one creation line; pending entries are cleared by the
				// following Reject without being written.
				LogCreation();
			}
			// Runs after the writes so every prefix above still uses the old number from
			// AendereNummer.
			Reject();
		}

		private void LogCreation()
		{
			History.SaveLogInfo(BuildPraefixString() + "Neu angelegt.", this.logDatensatz, histTable);
		}

		public void Delete()
		{
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// Quotes in the user's full name are doubled inside the SQL literal, and a null
				// name is compared as an empty name.
				Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteMultipleRows("LoggingTabelle", "aUsername='" + 
					(Benutzerverwaltung.User.Current.VollName ?? "").Replace("'", "''") + "' and DatenSatzID=" + 
					this.logDatensatz.ID + " and tabellenID=" + this.histTable.ID );
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception)
			{
				// A failed delete is rolled back and not rethrown, and the deletion line below is
				// written in either case.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
			}
			History.SaveLogInfo(BuildPraefixString() + "Gelöscht.", logDatensatz, this.histTable);
		}

		public void Reject()
		{
			this.historyCheckEntries.Clear();
			this.nummerGeaendert = false;
		}

		public void AddEntry(HistoryCheckEntry entry, bool pruefen)
		{
			if(this.enabled)
			{
				if(pruefen)
				{
					// Iterates over a copy because matching entries are removed from the list
					// inside the loop.
					foreach(HistoryCheckEntry vEntry in new ArrayList(this.historyCheckEntries))
					{
						if( vEntry.str1 == entry.str1 && 
							vEntry.str2==entry.str2 &&
							vEntry.filterString == entry.filterString )
						{
							this.historyCheckEntries.Remove(vEntry);
						}
					}
					// A change whose old and new text are equal is not recorded, e.g. two times on
					// the same day become equal short-date strings.
					if( entry.str1 != entry.str2 )
					{
						this.historyCheckEntries.Add(entry);
					}
				}
				else
				{
					foreach(HistoryCheckEntry vEntry in new ArrayList(this.historyCheckEntries))
					{
						if( vEntry.str1 == entry.str1 && 
							vEntry.str2==entry.str2 &&
							vEntry.filterString == entry.filterString )
						{
							this.historyCheckEntries.Remove(vEntry);
						}
					}
					// Without checking, the entry is kept even when old and new text match.
					this.historyCheckEntries.Add(entry);
				}
			}
		}

		public void AddEntry(HistoryCheckEntry entry)
		{
			// The one-argument form always drops unchanged values.
			this.AddEntry(entry, true);
		}

		private string BuildPraefixString()
		{
			// The casts throw InvalidCastException if the record is not an
			// AbstractDetaildatensatz; after a number change from 100 to 200 the prefix still
			// reads "[ Nr. 100, ... ] ".
			string nr = (this.nummerGeaendert?this.alteNummer:((AbstractDetaildatensatz)logDatensatz).Nummer);
			string bez = ((AbstractDetaildatensatz)logDatensatz).Bezeichnung;
			return "[ Nr. " + nr + ", " + bez + " ] ";
		}
	}

	/// <summary>
	/// Holds the old text, new text and field name of one change; the typed constructors turn
	/// values into strings so AddEntry can compare them as text.
	/// </summary>
	public class HistoryCheckEntry
	{
		public string str1;
		public string str2;
		public string filterString;

		/// <summary>
		/// Null arguments become "" so comparisons and Save output never see null.
		/// </summary>
		public HistoryCheckEntry(string s1, string s2, string filter)
		{
			this.str1 = s1;
			this.str2 = s2;
			this.filterString = filter;
			if(str1 == null)
			{
				str1 = "";
			}
			if(str2 == null)
			{
				str2 = "";
			}
			if(filterString == null)
			{
				filterString = "";
			}
		}

		public HistoryCheckEntry(decimal d1, decimal d2, string filter)
		{
			this.str1 = Format.NKSMinAnzeige(d1);
			this.str2 = Format.NKSMinAnzeige(d2);
			// Pads the value with fewer decimals: with separator ",", "1,5" and "2,25" give str1
			// "1,50"; filter is stored as passed, without the null replacement.
			if(this.nachkommastellen(this.str1) < this.nachkommastellen(this.str2))
			{
				this.str1 = this.machLaengeGleich(this.str1, this.str2);
			}
			else
			{
				this.str2 = this.machLaengeGleich(this.str2, this.str1);
			}
			this.filterString = filter;
		}

		/// <summary>
		/// A null WertEinheit counts as 0, and only Wert is compared, not the unit.
		/// </summary>
		public HistoryCheckEntry(WertEinheit w1, WertEinheit w2, string filter):
			this((w1==null)?0:w1.Wert, (w2==null)?0:w2.Wert, filter)
		{
		}

		public HistoryCheckEntry(DateTime dt1, DateTime dt2, string filter):
			this(dt1.ToShortDateString(), dt2.ToShortDateString(), filter)
		{
		}

		private string machLaengeGleich(string kurz, string lang)
		{
			//diff = Anzahl der Nullen
			int diff = this.nachkommastellen(lang) - this.nachkommastellen(kurz);
			string komma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// Appends the separator if kurz has none, then diff zeros, e.g. "3" against "3,25":
			// diff 2, "3" becomes "3," and then "3,00".
			if(diff > 0 && kurz.IndexOf(komma) < 0)
			{
				kurz += komma;
			}
			for(int i = 0; i <diff; i++)
			{
				kurz += "0";
			}
			return kurz;
		}

		private int nachkommastellen(string s)
		{
			// NKSMinAnzeige writes the decimal separator of the current culture.
			string komma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			int pos = s.IndexOf(komma);
			// Counts the characters after the separator, e.g. "12,345" with "," gives 6 - 2 - 1 =
			// 3; without a separator it gives 0.
			return (pos < 0) ? 0 : s.Length - pos - komma.Length;
		}
	}
}
