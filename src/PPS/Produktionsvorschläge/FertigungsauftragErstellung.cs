/*
 * Holds one static method taking an Einkaufsvorschlag; its body is empty, so calls do nothing.
 */
using System.Windows.Forms;


namespace PPS.Produktionsvorschläge
{
  public static class FertigungsauftragErstellung
  {
	public static void FertigungsauftragErstellungsDialogAnzeigen(WaWi.Bedarfsliste.Einkaufsvorschlag vorschlag)
	{

	}
  }
}
