/*
 * Defines fixed account categories on two levels. Each main group has its own ID as parent ID, and
 * each sub-group stores the ID of the main group it follows. VollBezeichnung uses that parent link
 * to build a display name. GetByID and GetValues cast the EnumWrapper lookups for this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>
	/// The categories accounts are grouped in (column sachkonto.KategorieID): main groups, each
	/// followed by its sub-groups (a sub-group's ParentID is its main group's ID).
	/// </summary>
	public class KontenKategorie : EnumWrapper
	{
		/// <summary>
		/// A main group is marked by an id equal to its parentID, as in Aktiva (1, 1).
		/// Anlagevermögen (2, 1) is a sub-group of it.
		/// </summary>
		public static readonly KontenKategorie Aktiva = new KontenKategorie(1, 1, "Aktiva");
		public static readonly KontenKategorie Anlagevermögen = new KontenKategorie(2, 1, "Anlagevermögen");
		public static readonly KontenKategorie Umlaufvermögen = new KontenKategorie(3, 1, "Umlaufvermögen");
		public static readonly KontenKategorie Passiva = new KontenKategorie(4, 4, "Passiva");
		public static readonly KontenKategorie Eigenkapital = new KontenKategorie(5, 4, "Eigenkapital");
		public static readonly KontenKategorie Fremdkapital = new KontenKategorie(6, 4, "Fremdkapital");
		public static readonly KontenKategorie Erträge = new KontenKategorie(7, 7, "Erträge");
		public static readonly KontenKategorie Umsatzerlöse = new KontenKategorie(8, 7, "Umsatzerlöse");
		public static readonly KontenKategorie SonstigeErträge = new KontenKategorie(9, 7, "Sonstige Erträge");
		public static readonly KontenKategorie Aufwendungen = new KontenKategorie(10, 10, "Aufwendungen");
		public static readonly KontenKategorie Materialaufwand = new KontenKategorie(11, 10, "Materialaufwand");
		public static readonly KontenKategorie Personalaufwand = new KontenKategorie(12, 10, "Personalaufwand");
		public static readonly KontenKategorie SonstigeAufwendungen = new KontenKategorie(13, 10, "Sonstige Aufwendungen");

		/// <summary>
		/// The parent must name a main group declared in this class for VollBezeichnung to find its
		/// name.
		/// </summary>
		private readonly int parentID;

		private KontenKategorie(int id, int parentID, string bezeichnung) : base(id, bezeichnung)
		{
			this.parentID = parentID;
		}

		public int ParentID { get { return parentID; } }

		/// <summary>The name with its main group's name in front.</summary>
		public string VollBezeichnung
		{
			// A main group returns its own name. For a sub-group the parent is looked up by ID:
			// Materialaufwand (11, 10) gives "Aufwendungen - Materialaufwand". Only one name is
			// put in front, because every parent here is a main group.
			get { return parentID == ID ? Bezeichnung : GetByID(parentID).Bezeichnung + " - " + Bezeichnung; }
		}

		public static KontenKategorie GetByID(int id)
		{
			return (KontenKategorie)GetByID(typeof(KontenKategorie), id);
		}

		public static KontenKategorie[] GetValues()
		{
			return (KontenKategorie[])GetValues(typeof(KontenKategorie));
		}
	}
}
