/*
 * Material withdrawal form opened in correction mode, by passing true to the base constructor.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class MaterialentnahmeKorrekturFormular : MaterialentnahmeFormular
	{
		public MaterialentnahmeKorrekturFormular() : base(true)
		{}
	}
}
