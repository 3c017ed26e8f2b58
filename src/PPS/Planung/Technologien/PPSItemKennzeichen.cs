/*
 * Item kinds are numbered 1 to 5, so the default value 0 matches no named kind.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Stammdaten;
using PPS.Fertigungsaufträge;



namespace PPS.Planung.Technologien
{
    public enum PPSItemKennzeichen
	{
		MaterialItem = 1,
		RessourcenItem = 2,
		BaugruppenItem = 3,
		TechnologieItem = 4,
		ArbeitsgangItem = 5
	}
}
