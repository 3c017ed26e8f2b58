/*
 * Declares StichprobenErgebnis, an enum with three values: Keins, OK and Fehler.
 */
using Microsoft.Win32;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WaWiLibrary;
using PersonalLibrary;
using QMModul.OBRAVO;
using Fenvito.Globalization;

namespace QMModul.QDE;


public enum StichprobenErgebnis
{
    /// <summary>
    /// Keins comes first, so it is the default value (0).
    /// </summary>
    Keins, OK, Fehler
}
