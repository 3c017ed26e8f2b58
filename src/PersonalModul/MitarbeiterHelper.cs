/*
 * Factory that loads an IMitarbeiter as either a Personal or a Leiharbeiter, chosen by a type
 * value or by which of two IDs is valid.
 */
namespace PersonalModul
{
    using System;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Data;
    using Benutzerverwaltung;
    using Fenvito.Globalization;

    public sealed class MitarbeiterHelper
    {
        /// <summary>
        /// The private constructor keeps the class static-only.
        /// </summary>
        private MitarbeiterHelper()
        { }

        /// <summary>
        /// Any typ other than Personal or Fremdpersonal throws ArgumentOutOfRangeException.
        /// </summary>
        public static IMitarbeiter Laden(int id, MitarbeiterTyp typ)
        {
          if(MitarbeiterTyp.Personal == typ)
            return new Personal(id);
          if(MitarbeiterTyp.Fremdpersonal == typ)
            return new Leiharbeiter(id);
          throw new ArgumentOutOfRangeException(Sprachtools.Translate("typ"));
        }

        /// <summary>
        /// Exactly one ID may be valid: two valid IDs throw, and none gives null. For example, (5,
        /// 0) loads Personal(5) if IsValidID accepts 5 and rejects 0.
        /// </summary>
        public static IMitarbeiter Laden(int persID, int leiharbeiterID)
        {
          if (DatensatzToolkit.IsValidID(persID) && DatensatzToolkit.IsValidID(leiharbeiterID))
            throw new ArgumentException(Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)"));

          if(DatensatzToolkit.IsValidID(persID))
            return new Personal(persID);
          if (DatensatzToolkit.IsValidID(leiharbeiterID))
            return new Leiharbeiter(leiharbeiterID);
          return null;
        }

    }
}
