/*
 * Runs numbered update steps 0 to 6, each switched on or off by the shared static Aktiv array.
 * GetDescription returns a fixed key for an active step and null otherwise. DoAction returns true
 * without doing anything for an inactive step or for a number outside the cases; for an active
 * step it calls the matching private step method, which raises a translated notification and
 * reports success. Because Aktiv is static and a new bool array starts all false, every instance
 * sees the same flags, and no step runs until some code sets its flag.
 */
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace DatabaseUpdate
{
    /// <summary>
    /// Updateskriptsscript für Supporter
    /// </summary>
    public class Support
    {
        /// <summary>
        /// Aktive Stufen
        /// </summary>
        public static readonly bool[] Aktiv = new bool[7]; 

        public DB_Connection Datenbankverbindung;

        /// <summary>
        /// Example: with Aktiv[3] true, Stufe 3 returns "DLL_3"; Stufe 7 or -1 reaches the default
        /// branch and returns null without touching Aktiv.
        /// </summary>
        public string GetDescription(int Stufe)
        {
            switch (Stufe)
            {
                case 0:
                    if (Aktiv[0])
                        return "DLL_0";
                    else
                        return null;
                case 1:
                    if (Aktiv[1])
                        return "DLL_1";
                    else
                        return null;
                case 2:
                    if (Aktiv[2])
                        return "DLL_2";
                    else
                        return null;
                case 3:
                    if (Aktiv[3])
                        return "DLL_3";
                    else
                        return null;
                case 4:
                    if (Aktiv[4])
                        return "DLL_4";
                    else
                        return null;
                case 5:
                    if (Aktiv[5])
                        return "DLL_5";
                    else
                        return null;
                case 6:
                    if (Aktiv[6])
                        return "DLL_6";
                    else
                        return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Aktuelle Stufe ausführen
        /// </summary>
        /// <param name="Stufe">Zu aktualisierende Stufe</param>
        public bool DoAction(int Stufe)
        {
            // The range check keeps the array access in bounds. A negative or too-large Stufe
            // skips this test and reaches the switch, whose default also returns true, so unknown
            // steps count as success.
            if (Stufe >= 0 && Stufe < Aktiv.Length && Aktiv[Stufe] == false)
                return true;
            switch (Stufe)
            {
                case 0:
                    return Stufe_0();
                case 1:
                    return Stufe_1();
                case 2:
                    return Stufe_2();
                case 3:
                    return Stufe_3();
                case 4:
                    return Stufe_4();
                case 5:
                    return Stufe_5();
                case 6:
                    return Stufe_6();
                default:
                    return true;
            }
        }

        /// <summary>
        /// Each step only sends a translated notification and returns true, and DoAction passes
        /// that value on unchanged as its own result.
        /// </summary>
        private bool Stufe_0()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 0"));
            return true;
        }

        private bool Stufe_1()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 1"));
            return true;
        }

        private bool Stufe_2()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 2"));
            return true;
        }

        private bool Stufe_3()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 3"));
            return true;
        }

        private bool Stufe_4()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 4"));
            return true;
        }

        private bool Stufe_5()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 5"));
            return true;
        }

        private bool Stufe_6()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Stufe 6"));
            return true;
        }
    }
}
