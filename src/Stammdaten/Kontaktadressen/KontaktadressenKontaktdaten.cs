namespace Stammdaten.Kontaktadressen
{
	using Fenvito.Personen;

	/// <summary>The contact data of a contact address.</summary>
	public class KontaktadressenKontaktdaten : Kontaktdaten
	{
		private readonly Kontaktadressen kontaktadresse;

		public KontaktadressenKontaktdaten(Kontaktadressen kontaktadresse)
		{
			this.kontaktadresse = kontaktadresse;
		}
	}
}
