namespace LagerModul
{
	/// <summary>The store settings: the standard store goods go to when nothing else is set.</summary>
	public class LagerEinrichtung
	{
		public static LagerEinrichtung GetEinrichtung()
		{
			return new LagerEinrichtung();
		}

		/// <summary>The default place of the standard store (created if there is none).</summary>
		public LagerPlatz Standardlager
		{
			get { return LagerBereich.GetOderAnlegen(LagerTyp.Normal, true).DefaultLagerPlatz; }
		}
	}
}
