namespace WindowsControlLibrary
{
	/// <summary>How a date picker completes partly typed dates, by number (0 is the default).</summary>
	public struct Algorithmen
	{
		private readonly int wert;

		private Algorithmen(int wert)
		{
			this.wert = wert;
		}

		public static implicit operator Algorithmen(int wert)
		{
			return new Algorithmen(wert);
		}

		public static implicit operator Algorithmen(FenvitoDateTimePicker.enumAlgorithmus a)
		{
			return new Algorithmen((int)a);
		}

		public static implicit operator Algorithmen(EventAlgorithmusDateTimePicker a)
		{
			return new Algorithmen((int)a);
		}

		public static implicit operator int(Algorithmen a)
		{
			return a.wert;
		}
	}
}
