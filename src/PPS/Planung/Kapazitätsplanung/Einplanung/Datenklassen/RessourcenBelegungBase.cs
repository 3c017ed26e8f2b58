using System; 
using System.Drawing;
using System.Collections;

using WindowsControlLibrary;

using PPS.Ressourcen; 
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;

using Fenvito;
using PPS.Planung.Kapazitätsplanung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
    /// <summary>
    /// Base for all Ressourcenbelegung
    /// </summary>
    public abstract class RessourcenBelegungBase
    {
        protected DB_Connection dbConn;

        protected bool isnew = false;
        protected bool ismodified = false;

        protected int ressourcenbelegungID = 0;
        protected int auftragID = 0;
        //nur um besser auf die Fertigungsaufträge zugreifen zu können (bei AT auftragID);
        protected int posID = 0;

        protected DateTime dateVon;
        protected DateTime dateBis;

        #region auftragsKernDatenen
        /// <summary>
        /// MinValue marks order dates that are not set.
        /// </summary>
        protected DateTime fa_dateVon = DateTime.MinValue;
        protected DateTime fa_dateBis = DateTime.MinValue;
        protected DateTime fa_angebotBis = DateTime.MinValue;
        protected DateTime fa_liefertermin = DateTime.MinValue;
        #endregion

        protected Color color;
        protected string labelbezeichnung;
        protected string balkenbezeichnung;

        #region BearbeitungsTyp
        protected Bearbeitungstyp bearbeitungstyp;
        #endregion

        #region typ
        protected FertigungsauftragTyp fertigungsauftragtyp;
        #endregion

        #region status
        protected FertigungsauftragStatus faStatus;
        #endregion

        /// <summary>
        /// Es wird die Collection der Ressourcen belegt die involviert sind. 
        /// Die Legende dazu: Maschine(Mal 2,3) Arbeitskraft(Kra 2, 3), MaschineHilfsmittel(Hilf 2,3), ArbeitsKraftMensch(Mensch 2, 3), Materialien(Mat 12)
        /// </summary>
        protected ArrayList involvedRessourcen = new ArrayList();
    }
}
