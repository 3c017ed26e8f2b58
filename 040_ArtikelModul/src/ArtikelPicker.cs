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

		public User User { get; set; }
		public bool AllowEmpty { get; set; }
		public bool ArtikelValidieren { get; set; }
		public bool BezeichnungVisible { get; set; }

		public Artikel Artikel
		{
			get { return artikel; }
			set
			{
				artikel = value;
				if (value != null)
					Text = value.Artikelnummer;
			}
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
			base.OnValidating(e);
			artikel = null;
			if (!ArtikelValidieren || User == null || Text == "")
				return;
			using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT VariantenID, aArtikelNummer FROM varianten WHERE aArtikelNummer = @nr", new Parameter("@nr", Text)))
			{
				if (rd.Read())
					artikel = new Artikel(rd.GetInt32("VariantenID"), rd.GetString("aArtikelNummer"));
			}
		}
	}
}
