using System.ComponentModel;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>
	/// An article number field: with ArtikelValidieren, leaving it looks the number up in table
	/// varianten (Artikel is null when there is none).
	/// </summary>
	public class ArtikelPicker : FenvitoTextBox
	{
		private Artikel artikel;
		private User user;

		/// <summary>The user whose connection the picker looks up with (the logged-in user if none is set).</summary>
		public User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}
		public bool AllowEmpty { get; set; }
		public bool ArtikelValidieren { get; set; }
		public bool BezeichnungVisible { get; set; }

		/// <summary>Raised when the picked article changes.</summary>
		public event System.EventHandler AuswahlGeändert;

		/// <summary>The number field: the picker itself.</summary>
		protected FenvitoTextBox tbNummer
		{
			get { return this; }
		}

		/// <summary>The description field (this picker shows no description beside the number).</summary>
		protected FenvitoTextBox tbBezeichnung = new FenvitoTextBox();

		/// <summary>Width of the number field.</summary>
		public int TextBoxWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		public Artikel Artikel
		{
			get { return artikel; }
			set
			{
				artikel = value;
				if (value != null)
					Text = value.Artikelnummer;
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, System.EventArgs.Empty);
			}
		}

		/// <summary>Puts the input focus into the field.</summary>
		public void setFocus()
		{
			Focus();
		}

		public string ArtikelNummer
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Nummer
		{
			get { return Text; }
			set { Text = value; }
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			Artikel alt = artikel;
			artikel = null;
			if (ArtikelValidieren && User != null && Text != "")
				using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
					"SELECT VariantenID, aArtikelNummer FROM varianten WHERE aArtikelNummer = @nr", new Parameter("@nr", Text)))
				{
					if (rd.Read())
						artikel = Artikel.Load(rd.GetInt32("VariantenID"));
				}
			if ((alt == null ? 0 : alt.ID) != (artikel == null ? 0 : artikel.ID) && AuswahlGeändert != null)
				AuswahlGeändert(this, System.EventArgs.Empty);
			// The window's Validating handlers read the article just looked up (as BasePicker's do).
			base.OnValidating(e);
		}
	}
}
