/*
 * Kinds of staff grouping. This is a different type from PoolTyp in PPS.Ressourcen.Pool, whose
 * name differs only in case.
 */
using System.Windows.Forms;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public enum poolTyp{Personalpool,Team,Gespann}
}
