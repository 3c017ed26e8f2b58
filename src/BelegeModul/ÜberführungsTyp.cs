namespace BelegeModul
{
	/// <summary>How a document is carried over into another.</summary>
	public enum ÜberführungsTyp
	{
		/// <summary>Header and every line are taken over.</summary>
		Komplett,
		/// <summary>The lines are taken over into the (new) target as income (cash receipts).</summary>
		Einkommen
	}
}
