using System.Collections.Generic;
using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Betriebskalender.EinsatzPlanung
{
    /// <summary>
    /// Orders AbwesenheitObj entries by start only, for ArrayList.Sort. Entries that start together
    /// compare equal, and their relative order is then not fixed.
    /// </summary>
    public class ComparyClass : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            return (Vergleich(x, y));
        }

        #endregion


        /// <summary>
        /// Both arguments are cast to AbwesenheitObj. Any other element type throws
        /// InvalidCastException, and null leads to a NullReferenceException.
        /// </summary>
        private int Vergleich(object x, object y)
        {
            //sortiert wird der Start, Ende ist bei Chargenprod. immer das diesebe
            //und bei der normalen Wartung ist das Ende immer 23.59.59

            if (((AbwesenheitObj)x).AbwesenheitVon == ((AbwesenheitObj)y).AbwesenheitVon)
                return (0);
            else if (((AbwesenheitObj)x).AbwesenheitVon > ((AbwesenheitObj)y).AbwesenheitVon)
                return (1);
            else
                return (-1);
        }
    }
}
