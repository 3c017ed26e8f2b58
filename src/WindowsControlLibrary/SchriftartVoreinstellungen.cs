using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The font a kind of text is written in by default.</summary>
	public class SchriftartVoreinstellungen
	{
		public Font Schriftart;

		/// <summary>The text of appointments (the program's default font until a font is set).</summary>
		public static readonly SchriftartVoreinstellungen Termine = new SchriftartVoreinstellungen();

		/// <summary>The text lines of documents.</summary>
		public static readonly SchriftartVoreinstellungen BelegTextzeilen = new SchriftartVoreinstellungen(1);

		private readonly int id;

		public SchriftartVoreinstellungen()
		{
		}

		private SchriftartVoreinstellungen(int id)
		{
			this.id = id;
		}

		public int ID { get { return id; } }

		/// <summary>The font (the program's default font until one is set).</summary>
		public Font Font { get { return Schriftart ?? System.Windows.Forms.Control.DefaultFont; } }

		/// <summary>The text colour.</summary>
		public Color SchriftFarbe { get; set; } = Color.Black;

		/// <summary>The presetting with this key (the document text lines' for theirs, else the appointments').</summary>
		public static SchriftartVoreinstellungen GetByID(int id)
		{
			return id == BelegTextzeilen.ID ? BelegTextzeilen : Termine;
		}
	}
}
