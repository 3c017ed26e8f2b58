using System;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Status of a production order (column fertigungsauftrag.eStatus), in the order of its flow:
	/// Erstellt → Terminiert → Disponiert → Eingesteuert ⇄ Ausgesteuert → Abgeschlossen.
	/// No part of the first commit holds it; the values follow the SQL that compares them
	/// (eStatus &gt; 1 = disposed or later, &gt; 2 = released or later, &lt; 6 = not archived).
	/// </summary>
	public class FertigungsauftragStatus : EnumWrapper
	{
		private FertigungsauftragStatus(int val, string bez) : base(val, bez) {}

		public static FertigungsauftragStatus[] GetValues()
		{
			return (FertigungsauftragStatus[]) GetValues(typeof(FertigungsauftragStatus));
		}

		public static FertigungsauftragStatus GetByID(int val)
		{
			return (FertigungsauftragStatus) GetByID(typeof(FertigungsauftragStatus), val);
		}

		public static readonly FertigungsauftragStatus Erstellt = new FertigungsauftragStatus(0, "Erstellt");
		public static readonly FertigungsauftragStatus Terminiert = new FertigungsauftragStatus(1, "Terminiert");
		public static readonly FertigungsauftragStatus Disponiert = new FertigungsauftragStatus(2, "Disponiert");
		public static readonly FertigungsauftragStatus Eingesteuert = new FertigungsauftragStatus(3, "Eingesteuert");
		public static readonly FertigungsauftragStatus Ausgesteuert = new FertigungsauftragStatus(4, "Ausgesteuert");
		public static readonly FertigungsauftragStatus Abgeschlossen = new FertigungsauftragStatus(5, "Abgeschlossen");
	}
}
