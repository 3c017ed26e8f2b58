using System;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

namespace FormularModul
{
	/// <summary>
	/// Zentrale, statische Verwaltung aller im System installierten Drucker
	/// </summary>
	public class Printers
	{
		private static SortedList sl_printers;

		/// <summary>
		/// Only the names are listed at startup; the actual settings are loaded lazily by
		/// GetPrinterSettings.
		/// </summary>
		static Printers()
		{
			int count = PrinterSettings.InstalledPrinters.Count;
			Trace.WriteLine(count.ToString() , "FormularModul::Printers");
			Printers.sl_printers = new SortedList(count);
			if (count > 0)
			{
				foreach (string name in PrinterSettings.InstalledPrinters)
					Printers.sl_printers.Add(name , null);
			}
		}

        /// <summary>
        /// Der Standard-Drucker des Systems
        /// </summary>
		public static string DefaultPrinter
		{
			// Asks the system for its current default on every call and returns an empty string
			// when no printer is installed.
			get { return (Count <= 0) ? "" : new PrinterSettings().PrinterName; }
		}

        /// <summary>
        /// Die Anzahl installierter Drucker
        /// </summary>
		public static int Count
		{
			get {return Printers.sl_printers.Count;}
		}

        /// <summary>
        /// Die Einstellungen eines bestimmten Druckers
        /// </summary>
        /// <param name="Name">Name des gesuchten Druckers</param>
		public static PrinterSettings GetPrinterSettings(string Name)
		{
            object o;
            PrinterSettings ps = null;
            try
            {
                if (Printers.sl_printers.ContainsKey(Name))
                    o = Printers.sl_printers[Name];
                else
                    o = null;
                // A name that is not installed still gets new settings, which are also cached
                // under that name; an empty name is never cached.
                if (o == null)
                {
                    ps = new PrinterSettings();
                    ps.PrinterName = Name;
                    if (Name != "")
                    {
                        Printers.sl_printers[Name] = ps;
                        Trace.WriteLine(Name, "Prt NEW");
                        ps = ps.Clone() as PrinterSettings;
                    }
                }
                else
                {
                    ps = o as PrinterSettings;
                    // Cached settings that have become invalid, for example after a printer went
                    // offline, are reloaded once before the copy is made.
                    if (!ps.IsValid)
                    {
                        ps = new PrinterSettings();
                        ps.PrinterName = Name;
                        Printers.sl_printers[Name] = ps;
                        Trace.WriteLine(Name, "Prt REFRESH");
                    }
                    ps = ps.Clone() as PrinterSettings;
                }
                if (!ps.IsValid)
                    Trace.WriteLine(Name, "Prt NOT VALID");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + " / " + Name, "Prt EXC");
            }
            return ps;
		}

        /// <summary>
        /// Setzen neuer Druckereinstellungen
        /// </summary>
        /// <param name="Name">der zu ändernde Drucker</param>
        /// <param name="ps">die neuen Einstellungen</param>
		public static bool SetPrinterSettings(string Name , PrinterSettings ps)
		{
			if (Printers.sl_printers.ContainsKey(Name))
			{
				Printers.sl_printers[Name] = ps;
				return true;
			}
			return false;
		}

        /// <summary>
        /// Aktualisiert alle Druckereinstellungen.
        /// Der Aufruf einer gesonderten Aktualisierung ist bei längerer Laufzeit der Anwendung sinnvoll
        /// (z.B. aufgrund des Einstecken von USB-Geräten im Betrieb)
        /// </summary>
		public static void Refresh()
		{
            // Rebuilds the list from the printers installed right now: entries that are still
            // present keep their cached settings, removed printers are dropped, and new ones start
            // unloaded.
            SortedList sl = new SortedList(PrinterSettings.InstalledPrinters.Count);
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                if (Printers.sl_printers.ContainsKey(name))
                    sl.Add(name, Printers.sl_printers[name]);
                else
                    sl.Add(name , null);
            }
            Printers.sl_printers = sl;
		}

        /// <summary>
        /// Aktualisiert die Druckereinstellung eines bestimmten Druckers.
        /// </summary>
        /// <param name="name">Der zu aktualisierende Drucker</param>
        public static void Refresh(string name)
		{
			// Only affects printers that are both installed and already listed; unknown names are
			// ignored.
			if (Printers.sl_printers.Count > 0)
			{
				foreach (string n in PrinterSettings.InstalledPrinters)
				{
					if (n == name)
					{
						if (!Printers.sl_printers.ContainsKey(n))
							break;
                        PrinterSettings ps = new PrinterSettings();
                        ps.PrinterName = n;
                        if (ps.IsValid)
						    Printers.sl_printers[n] = ps;
                        else
                            // Signal erneutem Holen der Parameter
                            Printers.sl_printers[n] = null;
						break;
					}
				}
			}
		}

        /// <summary>
        /// Befüllen einer ComboBox mit den installierten Druckern
        /// </summary>
        /// <param name="cb">zu befüllende Combobox</param>
        /// <param name="Value">auszuwählender Drucker oder vorhandenen wählen</param>
		public static void Fill_PrinterName(ComboBox cb, string Value)
		{
			// die Methode arbeitet nur mit DDL
			string cur = Value == null ? cb.Text : Value;
			cb.BeginUpdate();
			if (cb.DropDownStyle != ComboBoxStyle.DropDownList)
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.Clear();
			if (Printers.sl_printers.Count > 0)
			{
				foreach(object key in Printers.sl_printers.Keys)
				{
					// Empty names are skipped so the list never offers a blank choice.
					if ((string)key == "")
						continue;
					cb.Items.Add(key);
				}
			}
			cb.SelectedItem = cur;
			cb.EndUpdate();
		}

        /// <summary>
        /// Befüllt die PapierGröße des Druckers in eine Combobox,
        /// Wählt dabei den passenden Wert aus.
        /// Gibt es den Wert in der Auswahlliste nicht, wird
        /// der Standard-Wert verwendet.
        /// </summary>
        /// <param name="ps">Die Druckereinstellungen</param>
        /// <param name="cb">zu befüllende Combobox</param>
		public static void Fill_PaperSize(PrinterSettings ps , ComboBox cb)
		{
			// die Methode arbeitet nur mit DDL
			string cur = cb.Text;
			cb.BeginUpdate();
			if (cb.DropDownStyle != ComboBoxStyle.DropDownList)
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.Clear();
			foreach (PaperSize item in ps.PaperSizes)
			{
				if (item.PaperName == "")
					continue;
				cb.Items.Add(item.PaperName);
			}
			// The previous selection is kept by name if the new printer also offers it; otherwise
			// the printer's default is used.
			cb.SelectedItem = cur;
			if (cb.SelectedIndex == -1)
				cb.SelectedItem = ps.DefaultPageSettings.PaperSize.PaperName;
			cb.EndUpdate();
		}

        /// <summary>
        /// Befüllt die PapierQuelle des Druckers in eine Combobox,
        /// Wählt dabei den passenden Wert aus.
        /// Gibt es den Wert in der Auswahlliste nicht, wird
        /// der Standard-Wert verwendet.
        /// </summary>
        /// <param name="ps">Die Druckereinstellungen</param>
        /// <param name="cb">zu befüllende Combobox</param>
		public static void Fill_PaperSource(PrinterSettings ps , ComboBox cb)
		{
			// die Methode arbeitet nur mit DDL
			string cur = cb.Text;
			cb.BeginUpdate();
			if (cb.DropDownStyle != ComboBoxStyle.DropDownList)
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.Clear();
			foreach (PaperSource item in ps.PaperSources)
			{
				if (item.SourceName == "")
					continue;
				cb.Items.Add(item.SourceName);
			}
			cb.SelectedItem = cur;
			if (cb.SelectedIndex == -1)
				cb.SelectedItem = ps.DefaultPageSettings.PaperSource.SourceName;
			cb.EndUpdate();
		}

        /// <summary>
        /// Zum Namen gehörige PaperSize-Instanz.
        /// Gibt es den Wert in der Auswahlliste nicht, wird
        /// der Standard-Wert verwendet.
        /// </summary>
        /// <param name="ps">Die zu durchsuchenden Druckereinstellungen</param>
        /// <param name="PaperSizeName">Der gesuchte Name</param>
		public static PaperSize GetPaperSize(PrinterSettings ps , string PaperSizeName)
		{
			// The name comparison is exact and case-sensitive; unknown names fall back to the
			// printer's default.
			foreach (PaperSize item in ps.PaperSizes)
			{
				if (item.PaperName == PaperSizeName)
					return item;
			}
			return ps.DefaultPageSettings.PaperSize;
		}
        /// <summary>
        /// Zum Namen gehörige PaperSource-Instanz.
        /// Gibt es den Wert in der Auswahlliste nicht, wird
        /// der Standard-Wert verwendet.
        /// </summary>
        /// <param name="ps">Die zu durchsuchenden Druckereinstellungen</param>
        /// <param name="PaperSourceName">Der gesuchte Name</param>
		public static PaperSource GetPaperSource(PrinterSettings ps , string PaperSourceName)
		{
			foreach (PaperSource item in ps.PaperSources)
			{
				if (item.SourceName == PaperSourceName)
					return item;
			}
			return ps.DefaultPageSettings.PaperSource;
		}

        /// <summary>
        /// Setzt die Duplex-Einstellungen
        /// </summary>
        /// <param name="ps">Die zu setzenden Druckereinstellungen</param>
        /// <param name="dpx">Die Duplex-Einstellung als Name oder Duplex-Enum</param>
		public static void SetDuplex(PrinterSettings ps , object dpx)
		{
			try
			{
				if (dpx is Duplex)
					ps.Duplex = (Duplex)dpx;
				else
					ps.Duplex = (Duplex)Enum.Parse(typeof(Duplex) , (string)dpx , true);
			}
			catch
			{
				ps.Duplex = Duplex.Simplex;
			}
		}
	}
}
