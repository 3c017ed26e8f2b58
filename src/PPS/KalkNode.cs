/*
 * Carries the data for one node of a costing run: the technology position, its costing basis, the
 * parent assembly position, and whether it is Eigenfertigung, Fremdfertigung or Lagerentnahme.
 * These four are fixed at construction, while the work-step count, target quantity and start and
 * end times are set by callers afterwards.
 */
using System;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using WindowsControlLibrary;

namespace PPS
{
    public class KalkNode
    {
        public enum ProduktionsTyp
        {
            Eigenfertigung, Fremdfertigung, Lagerentnahme
        }

        /// <summary>
        /// Neither read nor written in this class; it is internal so other code in the assembly can
        /// mark the node as costed.
        /// </summary>
        internal bool kalkuliert;
        private readonly TechnologiePosition techPos;
        private readonly KalkAGGrundlagen kalkAgGrundl;
        private readonly BaugruppenPosition oberBGPos;

        private Decimal arbeitsgänge;
        private WertEinheit sollmenge;
        /// <summary>
        /// Times are unsigned 32-bit values, so they cannot hold negative offsets.
        /// </summary>
        private UInt32 start_time, end_time;

        private readonly ProduktionsTyp typ;

        /// <summary>
        /// No argument is checked: KalkID copes with a null kalkAGGrundl by returning 0, and the
        /// other getters pass null through.
        /// </summary>
        public KalkNode(TechnologiePosition techPos, KalkAGGrundlagen kalkAGGrundl, BaugruppenPosition bgPos, ProduktionsTyp typ)
        {
            this.techPos = techPos;
            this.kalkAgGrundl = kalkAGGrundl;
            this.oberBGPos = bgPos;
            this.typ = typ;
        }

        public Int32 KalkID
        {
            get
            {
                if (this.kalkAgGrundl == null)
                    return 0;
                return this.kalkAgGrundl.ID;
            }
        }

        public TechnologiePosition TechPos
        {
            get { return this.techPos; }
        }

        public KalkAGGrundlagen KalkAGGrundlagen
        {
            get { return this.kalkAgGrundl; }
        }

        public BaugruppenPosition OberBGPos
        {
            get { return this.oberBGPos; }
        }

        public ProduktionsTyp Typ
        {
            get { return this.typ; }
        }

        public decimal Arbeitsgänge
        {
            get { return this.arbeitsgänge; }
            set { this.arbeitsgänge = value; }
        }

        /// <summary>
        /// Gibt die Menge einer Baugruppe als MengenUnit zurück.
        /// </summary>
        public WertEinheit SollMenge
        {
            get { return this.sollmenge; }
            set { this.sollmenge = value; }
        }

        /// <summary>
        /// wird z.B. von der Kalkulation genutzt um in der PV eine Startzeit zu setzen
        /// </summary>
        public UInt32 StartZeit
        {
            get { return this.start_time; }
            set { this.start_time = value; }
        }

        /// <summary>
        /// wird z.B. von der Kalkulation genutzt um in der PV eine Endezeit zu setzen
        /// </summary>
        public UInt32 EndeZeit
        {
            get { return this.end_time; }
            set { this.end_time = value; }
        }
    }
}
