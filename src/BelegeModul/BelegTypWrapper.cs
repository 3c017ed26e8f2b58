using Fenvito.Globalization;

namespace BelegeModul
{
	/// <summary>A document kind as an entry of a selection list; Undefiniert stands for all kinds.</summary>
	public class BelegTypWrapper
	{
		private readonly BelegTyp belegTyp;

		public BelegTypWrapper(BelegTyp belegTyp)
		{
			this.belegTyp = belegTyp;
		}

		public BelegTyp BelegTyp
		{
			get { return belegTyp; }
		}

		public override string ToString()
		{
			return belegTyp == BelegTyp.Undefiniert ? Sprachtools.Translate("alle Belegarten") : Sprachtools.Translate(belegTyp.ToString());
		}
	}
}
