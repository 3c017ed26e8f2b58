/*
 * Names the Fahrzeug table and thirty-one of its columns as plain Column objects created by field
 * initializers. Each Column converts implicitly to its bare name, so code can drop a field
 * straight into SQL text or into any API that takes a string. The primary key is not overridden
 * and comes from the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrzeug: the vehicles of the fleet.</summary>
	public class FahrzeugTable : Table
	{
		/// <summary>
		/// FahrzeugID also appears in Fahrtenbuch, Fahrzeugdokumente, Fahrzeugereignisse and
		/// Fahrzeugerinnerung. A Column carries no table, so joins over those tables must add the
		/// table prefix themselves.
		/// </summary>
		public readonly Column FahrzeugID = new Column("FahrzeugID");
		public readonly Column AnlagegutID = new Column("AnlagegutID");
		public readonly Column BlobBild = new Column("BlobBild");
		public readonly Column DauerAfA = new Column("DauerAfA");
		public readonly Column FahrzeugNr = new Column("FahrzeugNr");
		public readonly Column HalterAnschriftID = new Column("HalterAnschriftID");
		public readonly Column HubraumCcm = new Column("HubraumCcm");
		public readonly Column KategorieID = new Column("KategorieID");
		public readonly Column KundenID = new Column("KundenID");
		public readonly Column LeihArbID = new Column("LeihArbID");
		public readonly Column LeistungPs = new Column("LeistungPs");
		public readonly Column PersID = new Column("PersID");
		public readonly Column StdNutzung = new Column("StdNutzung");
		public readonly Column aDocText = new Column("aDocText");
		public readonly Column aFahrgestellnummer = new Column("aFahrgestellnummer");
		public readonly Column aHalterName = new Column("aHalterName");
		public readonly Column aKFZBriefnummer = new Column("aKFZBriefnummer");
		public readonly Column aKennzeichen = new Column("aKennzeichen");
		public readonly Column aMarke = new Column("aMarke");
		public readonly Column aMotornummer = new Column("aMotornummer");
		public readonly Column aReifengroesse = new Column("aReifengroesse");
		/// <summary>
		/// aTyp also exists in Edifactmessage and Edifactprofil. Each field is a separate Column
		/// instance, but all of them give the same string.
		/// </summary>
		public readonly Column aTyp = new Column("aTyp");
		public readonly Column aVersicherungsnehmer = new Column("aVersicherungsnehmer");
		public readonly Column bIsLeasing = new Column("bIsLeasing");
		public readonly Column dateBeginnAfA = new Column("dateBeginnAfA");
		public readonly Column eKraftstoff = new Column("eKraftstoff");
		public readonly Column fpAnfangsKm = new Column("fpAnfangsKm");
		public readonly Column fpAnschaffungspreis = new Column("fpAnschaffungspreis");
		public readonly Column fpListenpreis = new Column("fpListenpreis");
		public readonly Column fpUST = new Column("fpUST");
		public readonly Column fpUSTVorabzug = new Column("fpUSTVorabzug");

		public FahrzeugTable() : base("Fahrzeug")
		{
		}
	}
}
