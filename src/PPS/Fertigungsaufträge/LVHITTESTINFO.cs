/*
 * Mirrors the Win32 list-view hit-test structure for native calls, and sequential layout keeps the
 * fields in their declared order.
 */
using System.Drawing;
using System.Windows.Forms;
using PPS.Ressourcen;
using WindowsControlLibrary;
using PPS.Planung.Technologien;

namespace PPS.Fertigungsaufträge
{
    #region Hilfsstruktur, enum

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public struct LVHITTESTINFO
    {
        /// <summary>
        /// System.Drawing.Point holds two ints, so it matches the native POINT layout.
        /// </summary>
        public Point pt;

        public int flags;
        public int iItem;
        public int iSubItem;
    }

    #endregion
}
