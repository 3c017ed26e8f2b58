/*
 * Binds BelegVerbuchenFormBase to the current user and the WaWiBereich.Einkauf area, adding
 * nothing else.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegVerbuchen;

public class EinkaufbelegverbuchenForm : BelegVerbuchenFormBase
{
    public EinkaufbelegverbuchenForm() : base(User.Current, WaWiBereich.Einkauf)
    {
    }
}
