using Microsoft.Win32;
using System.Windows.Forms;
using System.Data.OleDb;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WaWiLibrary;
using PersonalLibrary;
using Fenvito.Globalization;

namespace QMModul.OBRAVO;

/// <summary>
/// The inspection order types for incoming goods, outgoing goods, operations and test equipment.
/// </summary>
public enum PrüfauftragTyp
{
    Wareneingang, Warenausgang, Arbeitsgang, Prüfmittel
}

/// <summary>
/// The inspection order statuses; Überfällig is kept as its own status next to Aktiv and Geprüft.
/// </summary>
public enum PrüfauftragStatus
{
    Neu, Freigegeben, Aktiv, Geprüft, Überfällig
}

/// <summary>
/// Beschreibt das Aufbewahrungsverfahren von Prüfungsdokmumenten (und unterstützter Art)
/// </summary>
public enum PrüfDokuArt
{
    Keine,
    Fehlersammelkarte,
    XquerS,
    XquerR
}

/// <summary>
/// The kinds of test equipment; Manuell sits beside article, machine and tool.
/// </summary>
public enum PrüfmittelTyp
{
    Artikel,
    Maschine,
    Werkzeug,
    Manuell
}

public enum PrüflingTyp
{
    Artikel,
    Arbeitsgang,
    Prüfmittel
}

/// <summary>
/// A plan is Neu, Freigegeben or Abgelaufen.
/// </summary>
public enum PrüfplanStatus {
    Neu,
    Freigegeben,
    Abgelaufen
}

/// <summary>
/// Beschreibt diverse Parameter zur Öffnung des Prüfplan-Fensters.
/// </summary>
public enum PlanFensterModus {
    Normal,
    Dialog,
    DialogÜberführung
}
