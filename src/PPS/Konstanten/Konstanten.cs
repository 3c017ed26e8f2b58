namespace PPS.Konstanten
{
	/// <summary>
	/// Shared constants for the PPS library; the private constructor prevents instances.
	/// </summary>
	internal sealed class Konstanten
	{
		/// <summary>
		/// Grundlegender Zählabstand in PPS: 10
		/// </summary>
		public const int Zählabstand = 10;
		/// <summary>
		/// Separator between the parts of a position number.
		/// </summary>
		public const string PositionSeparator = "-";
		/// <summary>
		/// Marker values P, L and E distinguish three kinds of labour resource and are presumably
		/// compared as stored values, so they should not be changed.
		/// </summary>
		public const string AKKennzeichenPers = "P";
		public const string AKKennzeichenLeih = "L";
		public const string AKKennzeichenEXT = "E";
        /// <summary>
        /// Property Nummer
        /// </summary>
        public const string NUMMER_PROPNAME = "Nummer";
        /// <summary>
        /// Property Neu angelegt.
        /// </summary>
        public const string NEU_PROPNAME = "Neu angelegt.";
		/// <summary>
		/// Property Bezeichnung
		/// </summary>
		public const string BEZ_PROPNAME = "Bezeichnung";
		/// <summary>
		/// Property Matchcode
		/// </summary>
		public const string MATCHCODE_PROPNAME = "Matchcode";
		/// <summary>
		/// Property Status
		/// </summary>
		public const string STATUS_PROPNAME = "Status";
        /// <summary>
        /// Property Bemerkungen
        /// </summary>
        public const string BEMERK_PROPNAME = "Bemerkungen";
        /// <summary>
        /// Property Historie-Bemerkungen
        /// </summary>
        public const string BEMERKHIST_PROPNAME = "Historie-Bemerkungen";
        /// <summary>
        /// Property Typ
        /// </summary>
        public const string TYP_PROPNAME = "Typ";
        /// <summary>
        /// Property Untertyp
        /// </summary>
        public const string UTYP_PROPNAME = "Untertyp";
        /// <summary>
        /// Property Seriennummer
        /// </summary>
        public const string SERIENNUMMER_PROPNAME = "Seriennummer";
        /// <summary>
        /// Property Gelöscht.
        /// </summary>
        public const string GELOESCHT = "Gelöscht.";

		private Konstanten()
		{
		}
	}
}
