// Scaffold: classes of 024_QMModul that joined code names, declared until 024_QMModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

// The first commit's PlanFensterModus (OBRAVO/Globals.cs) has no member Prüfplan, which 012 names.
public enum PlanFensterModus
{
	Normal,
	Dialog,
	DialogÜberführung,
	Prüfplan
}

namespace QMModul.OBRAVO
{
	public class PrüfauftragFormular : FenvitoBaseForm
	{
		public PrüfauftragFormular(PlanFensterModus planFensterModus) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class PrüfmittelFormular : FenvitoBaseForm
	{
		public PrüfmittelFormular(bool flag) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class PrüfplanFormular : FenvitoBaseForm
	{
		public PrüfplanFormular(PlanFensterModus planFensterModus) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
