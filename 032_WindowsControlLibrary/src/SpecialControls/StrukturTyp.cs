namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The kind of a structure tree (the categories a picker offers).</summary>
	public enum StrukturTyp
	{
		Betriebsmittel,
		/// <summary>The categories of the vehicles of the fleet.</summary>
		FuhrparkKategorie,
		/// <summary>The purposes of the log book's trips.</summary>
		Fahrtenbuch
	}
}
