using System;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Logistik.Tools
{
	/// <summary>
	/// Zusammenfassung für FahrtenbuchEvents.
	/// </summary>
    public sealed class FahrtenbuchEvents
    {
        /// <summary>
        /// Null means messages are shown at once; non-null means they are collected. The buffer is
        /// static, so one collecting phase is shared by all callers.
        /// </summary>
        private static System.Text.StringBuilder _buffer;

        // Leerer Konstruktor, verhindert Erzeugung weiterer Instanzen
		private FahrtenbuchEvents()
        {
        }

        /// <summary>
        /// speichert alle ereignisse zwischen bis  EndCacheEvents
        /// aufgerufen wird
        /// </summary>
        public static void BeginCacheEvents()
        {
            // Calling this again discards any messages collected so far.
            _buffer = new System.Text.StringBuilder();
        }

        /// <summary>
        /// Returns an empty string rather than null when nothing is being collected.
        /// </summary>
        public static string Messages
        {
            get
            {
                if (_buffer != null)
                    return _buffer.ToString();
                else
                    return string.Empty;
            }
        }
 
        /// <summary>
        /// zeigt alle Meldingen an , die sich nicht unterdrücken lassen (müssen)
        /// und beendet den zwischenspeicherungsmodus
        /// </summary>
        /// <returns>true wenn rollbkao gewählt wurde</returns>
        public static bool EndCacheEvents(System.Windows.Forms.Form parent)
        {
            return EndCacheEvents(parent, true);
        }

        /// <summary>
        /// zeigt alle Meldingen an , die sich nicht unterdrücken lassen (müssen)
        /// und beendet den zwischenspeicherungsmodus oder nicht,
        /// wenn show false ist
        /// </summary>
        /// <returns>true wenn rollbkao gewählt wurde</returns>    
        public static bool EndCacheEvents(System.Windows.Forms.Form parent, bool show)
        {
            // wenn die Methode vorzeitig aufgerufen wird - nach Fehlern zum Beispiel
            if (_buffer == null)
                throw new InvalidOperationException(Sprachtools.Translate("BeginCacheEvents muss vor dem aufruf von EndCacheEvents aufgerufen werden."));

            // wenn Meldungen vorhanden sind und Anzeige gewünscht ist, dann Meldung anzeigen
            if (show & (_buffer.Length > 0))
            {
                // Only Yes returns true; No and Cancel both return false. Collecting ends on this
                // path as well, before the messages are shown.
                string text = _buffer.ToString();
                _buffer = null;
                if (MessageBox.Show(Sprachtools.Translate("{0}\n\nWollen Sie zur Reiseeingabe zurückkehren?", text), Sprachtools.Translate("Fahrtzeitkonflikt"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand) == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
            else
            {
                // When there is nothing to show or show is false, collecting ends and the
                // messages are discarded.
                _buffer = null;
                return false;
            }
        }

        /// <summary>
        /// Notification() steuert je nach modus
        /// ob direkt angezeigt wird oder
        /// nur zwischengespeichert wird
        /// </summary>
        public static void Notification(string message)
        {
            // Each message is trimmed and stored one per line. A null message throws in both
            // modes.
            if (_buffer != null)
                _buffer.Append(message.Trim() + System.Environment.NewLine);
            else
                MessageBox.Show(message, Sprachtools.Translate("Achtung"));
        }

    }
}
