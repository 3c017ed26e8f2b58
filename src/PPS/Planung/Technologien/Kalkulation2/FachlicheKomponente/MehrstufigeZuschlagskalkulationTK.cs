using PPS.Planung.Technologien.Kalkulation2;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Die Zuschlagskalkulation für die TK folgt der für die VK. Allerdings entstehen einige Besonderheiten:
	/// Fixkosten-Zuschlagssatz.
	/// Fixkosten selbst.
	/// Variable Kosten.
	/// upps: Selbstkosten-variabel darf man nicht einfach auf die Herstellkosten drauflegen.
	/// Weil über die gesamte Berechnung die verschiedenen Kosten ausgerechnet werden müssen.
	/// </summary>
	public class MehrstufigeZuschlagskalkulationTK : MehrstufigeZuschlagskalkulationVK
	{

		#region private Felder
		/// <summary>
		/// The inherited Kalkulieren never reads or writes these fields. They keep whatever was set
		/// from outside, and 0 by default.
		/// </summary>
		private decimal 
			selbstkostenVariabel,
			fixkostenzuschlagssatz, 
			fixkosten
				;
		#endregion

		#region public methods

		public MehrstufigeZuschlagskalkulationTK()
		{
		}
		#endregion

		#region Zugriffsmethoden (properties)

		/// <summary>
		/// Variable Soten, also die Kosten, die jeweils nach Abzug der Fixkostenbestandteile übrigbleiben.
		/// Aber "alles" außer Material ist Fix. Material zu 80% variabel. Alles Andere fix. Was ist der Rest von 0,8
		/// gegenüber 100%?
		/// </summary>
		public decimal SelbstkostenVariabel
		{
			set{selbstkostenVariabel=value;}
			get{return selbstkostenVariabel;}
		}

		// zur Berechnung der Fixkosten müssen die Fertigungskosten "gesondert" betrachtet werden.
		public decimal Fixkostenzuschlagssatz
		{
			set{fixkostenzuschlagssatz=value;}
			get{return fixkostenzuschlagssatz;}
		}

		// Fixkosten, die sich aus den (Proz)sätzen für Fertigung und Fixkosten ergeben.
		public decimal Fixkosten
		{
			set{fixkosten=value;}
			get{return fixkosten;}
		}
		#endregion 

	}
}
