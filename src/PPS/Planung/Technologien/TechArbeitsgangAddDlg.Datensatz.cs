/*
 * Gives the base dialog the current technology as its record set and the edited technology
 * position as its database row.
 */
namespace PPS.Planung.Technologien
{
    partial class TechArbeitsgangAddDlg : WindowsControlLibrary.FenvitoBaseDialog
    {
        protected override WindowsControlLibrary.IDatensatz Datensatz
        {
            get
            {
                return aktTechnologie;
            }
        }

        public override WindowsControlLibrary.IDatabaseRow Record
        {
            get
            {
                return techPos;
            }
        }

        private enum Aktion
        {
            Insert = 0,
            Close = 1,
            None = 2,
            Edit = 3,
            /// <summary>
            /// add is an alias for Insert and has the value 0, so the two compare equal.
            /// </summary>
            add = Insert
        }
    }
}
