/*
 * Implements the record interfaces as a fixed row with ID 1 that is never new, whose only state is
 * a modified flag: SetModified sets it, Save and Reject clear it, and Delete does nothing.
 */
using WindowsControlLibrary;

namespace DatabaseUpdate
{
    public class Updates : IDatensatz, IDatabaseRow
    {
        bool modified;

        #region Properties

        public bool Modified
        {
            get { return modified; }
        }

        public bool IsNew
        {
            get { return false;  }
        }

        public int ID
        {
            get { return 1; }
        }
        #endregion

        #region Methoden

        public void Save()
        {
            modified = false;
        }

        public void Delete()
        {
        }

        public void Reject()
        {
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }
        #endregion
    }
}
