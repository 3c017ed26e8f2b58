/*
 * Two kinds of work, Rüst and Durchlauf, numbered 0 and 1.
 */
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	public enum Bearbeitungstyp { Rüst, Durchlauf }
}
