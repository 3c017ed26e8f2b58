/*
 * Test has an empty constructor and a static Einplanen that takes a Fertigungsauftrag and does
 * nothing with it. The alias selects the class because a namespace shares its name.
 */
using Fenvito.Data;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    public class Test
    {
        public Test()
        {
        }

        public static void Einplanen(Fertigungsauftrag fa)
        {
        }
    }
}
