/*
 * Two contracts for a production-order position whose target (Soll) and actual (Ist) quantities
 * and times are WertEinheit values. The full interface also records work through ZeitErfassen,
 * MengenMelden and SetModified. The light one drops those operations and instead carries the
 * technology position, the position type, the position number and its int IDs.
 */
using System.Collections;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge
{
	public interface IFertigungsauftragPosition
	{
		string Bezeichnung { get; set; }
        /// <summary>
        /// Sub-positions sit in an untyped ArrayList, so their element type is not enforced here.
        /// </summary>
        ArrayList UnterPositionen { get; set; }
        WindowsControlLibrary.WertEinheit IstMenge { get; set; }
        WindowsControlLibrary.WertEinheit SollMenge { get; set; }
        /// <summary>
        /// Unlike the other quantities this one is read-only, so callers cannot set it through this
        /// interface.
        /// </summary>
        WindowsControlLibrary.WertEinheit SollMengeLautVorhergehendemAG { get; }
        WindowsControlLibrary.WertEinheit SollMengeOhneGeplantenAusschuss { get; set; }
        WindowsControlLibrary.WertEinheit Ausschuss { get; set; }
        WindowsControlLibrary.WertEinheit Nacharbeit { get; set; }
        WindowsControlLibrary.WertEinheit Mehrarbeit { get; set; }
        WindowsControlLibrary.WertEinheit IstZeit { get; set; }
        WindowsControlLibrary.WertEinheit SollZeit { get; set; }
        WindowsControlLibrary.WertEinheit IstZeitMaschine { get; set; }
        WindowsControlLibrary.WertEinheit SollZeitMaschine { get; set; }
        WindowsControlLibrary.WertEinheit RüstzeitIst { get; set; }
        WindowsControlLibrary.WertEinheit RüstzeitSoll { get; set; }
        WindowsControlLibrary.WertEinheit MengeFF { get; set; }

		/// <summary>
		/// Takes a duration with the worker and machine it belongs to; the bool rüst flag separates
		/// set-up bookings from the others.
		/// </summary>
		void ZeitErfassen(WindowsControlLibrary.WertEinheit dauer, PPS.Ressourcen.Arbeitskraft arbeitskraft, PPS.Ressourcen.Maschine maschine, bool rüst);
        /// <summary>
        /// Reports returned, scrap, extra and rework quantities in one call; terminal flags whether
        /// the report came from a terminal.
        /// </summary>
        void MengenMelden(WindowsControlLibrary.WertEinheit zurückgemeldet, WindowsControlLibrary.WertEinheit ausschuss, WindowsControlLibrary.WertEinheit mehrmenge, WindowsControlLibrary.WertEinheit nacharbeit, PPS.Ressourcen.Arbeitskraft arbeitskraft, PPS.Ressourcen.Maschine maschine, bool terminal);

		void SetModified();
    }

    /// <summary>
    /// Does not inherit IFertigungsauftragPosition, so an object implementing one cannot be used as
    /// the other unless it implements both.
    /// </summary>
    public interface IFertigungsauftragPositionLight
    {
        string Bezeichnung { get; set; }
        ArrayList UnterPositionen { get; set; }
        WindowsControlLibrary.WertEinheit IstMenge { get; set; }
        WindowsControlLibrary.WertEinheit SollMenge { get; set; }
        WindowsControlLibrary.WertEinheit Ausschuss { get; set; }
        WindowsControlLibrary.WertEinheit Nacharbeit { get; set; }
        WindowsControlLibrary.WertEinheit Mehrarbeit { get; set; }
        WindowsControlLibrary.WertEinheit IstZeit { get; set; }
        WindowsControlLibrary.WertEinheit SollZeit { get; set; }
        WindowsControlLibrary.WertEinheit IstZeitMaschine { get; set; }
        WindowsControlLibrary.WertEinheit SollZeitMaschine { get; set; }
        WindowsControlLibrary.WertEinheit RüstzeitIst { get; set; }
        WindowsControlLibrary.WertEinheit RüstzeitSoll { get; set; }
        WindowsControlLibrary.WertEinheit MengeFF { get; set; }

        PPS.Planung.Technologien.TechnologiePosition TechPosition { get; set; }
        PPS.Planung.Technologien.PositionsTyp Typ { get; set; }
        string PositionsNummer { get; set; }

        /// <summary>
        /// Plain int IDs kept alongside the TechPosition object reference above.
        /// </summary>
        int TechPosID { get; set; }
        int KomponentenID { get; set; }
        int TechPosMatZuordnungID { get; set; }
        int ID { get; set; }
    }

}
