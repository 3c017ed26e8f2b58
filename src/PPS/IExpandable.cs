/*
 * Offers referenced objects two ways: a loading method and a property, both as untyped ArrayLists.
 */
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Planung.Arbeitsgänge;

namespace PPS
{
    public interface IExpandable
    {
        ArrayList ReferenzierteObjekteLaden();
        ArrayList ReferenziertePositionen { get; }
    }
}
