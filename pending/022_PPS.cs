// Classes of 022_PPS that joined parts name, until 022_PPS joins (issues 14-17).
using System;
using System.Collections;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag
	{
		public int ID { get { throw new NotImplementedException(); } }

		public ArrayList GetAllePositionen(ArrayList typen) { throw new NotImplementedException(); }
	}

	public partial class FertigungsauftragPosition
	{
		public string PositionsNummer { get { throw new NotImplementedException(); } }

		public bool IstEigenfertigung { get { throw new NotImplementedException(); } }

		public string Bezeichnung { get { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public class PositionsTyp : WindowsControlLibrary.EnumWrapper
	{
		private PositionsTyp(int val, string bez) : base(val, bez) { }

		public static PositionsTyp Arbeitsgang = new PositionsTyp(1, "Arbeitsgang");
		public static PositionsTyp Material = new PositionsTyp(6, "Material");
	}
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : Form
	{
		public LeitstandEinzelfertigungFormular(bool nurTerminal) { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	public class Plantafel : Form
	{
		public Plantafel(bool OnlyRead) { throw new NotImplementedException(); }
	}
}
