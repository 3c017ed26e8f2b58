using WindowsControlLibrary;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Berechnungsarten der Poolkosten.
	/// </summary>
	internal class PoolKostenBerechnung : EnumWrapper
	{
		/// <summary>
		/// Berechnung auf Basis kostengünstigster Ressource
		/// </summary>
		public static PoolKostenBerechnung Niedrigster = 
			new PoolKostenBerechnung(0, "Berechnung auf Basis kostengünstigster Ressource");

		/// <summary>
		/// Berechnung auf Basis kostenintensivster Ressource
		/// </summary>
		public static PoolKostenBerechnung Höchste = 
			new PoolKostenBerechnung(1, "Berechnung auf Basis kostenintensivster Ressource");

		/// <summary>
		/// Berechnung auf Basis Durchschnitt aller Kostensätze
		/// </summary>
		public static PoolKostenBerechnung Durchschnitt = 
			new PoolKostenBerechnung(2, "Berechnung auf Basis Durchschnitt aller Kostensätze");

		/// <summary>
		/// Private constructor: the three static fields are the only instances, with IDs 0 to 2.
		/// </summary>
		private PoolKostenBerechnung(int val, string bez) : base(val, bez)
		{
		}

		/// <summary>
		/// Returns the static instances found by EnumWrapper via reflection on this type.
		/// </summary>
		public static PoolKostenBerechnung[] GetValues()
		{
			return (PoolKostenBerechnung[])EnumWrapper.GetValues(typeof (PoolKostenBerechnung));
		}

		/// <summary>
		/// Result for an ID other than 0, 1 or 2 depends on EnumWrapper.GetByID.
		/// </summary>
		public static PoolKostenBerechnung GetByID(int val)
		{
			return (PoolKostenBerechnung)EnumWrapper.GetByID(typeof (PoolKostenBerechnung), val);
		}
	}
}
