/*
 * Binds BelegVerbuchenFormBase to the current user and the WaWiBereich.Verkauf area, adding
 * nothing else.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegVerbuchen;

public class VerkaufbelegverbuchenForm : BelegVerbuchenFormBase
{
    public VerkaufbelegverbuchenForm() : base(User.Current, WaWiBereich.Verkauf)
    {
    }
}
