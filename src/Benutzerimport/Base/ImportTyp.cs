namespace Benutzerimport.Base
{
	/// <summary>
	/// What an import script imports (column aArt of skripte); NONE = not chosen yet.
	/// </summary>
	public enum ImportTyp
	{
		NONE = 0,
		KUNDE,
		LIEFERANT,
		ANSPRECHPARTNER,
		ARTIKEL,
		ARTIKELTEXT,
		ARTIKELPREISE,
		KATALOGARTIKEL,
		KATALOGARTIKELPREISE,
		KATALOGARTIKELSTÜCKLISTENPOSITION,
		LAGER,
		PROJEKT,
		STÜCKLISTE,
		STÜCKLISTENPOSITION,
		ORT,
		TERMIN,
		KONTAKTADRESSE,
		ROHSTOFFPREIS,
		TABELLENIMPORT
	}
}
