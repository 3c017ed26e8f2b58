using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>Überschrift für Zeichenobjekte im Draw-Pane</summary>
    internal class ÜberschriftenObjekt : ZeichenObjekt
    {
        /// <summary>
        /// These are shared by all headings and created once per process.
        /// </summary>
        private static System.Drawing.Font fontRot = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
        private static System.Drawing.SolidBrush brushRed = new System.Drawing.SolidBrush(Color.Red);
        private int locationY;

        /// <summary>Typ: Maschinengruppe, Maschine oder Bedienergruppe</summary>
        public LEFzuordnungTyp ObjektTyp;

        #region Konstruktor

        /// <summary>Konstruktor</summary>
        /// <param name="bezeichnung">Bezeichnung am Objekt</param>
        /// <param name="bgColor">Hintergrundfarbe</param>
        /// <param name="objektTyp">Typ: Maschinengruppe, Maschine oder Bedienergruppe</param>
        public ÜberschriftenObjekt(string bezeichnung, Color bgColor, LEFzuordnungTyp objektTyp)
        {
            this.locationY = 0;
            // The height stays 0 until GetHeight is called.
            this.height = 0;
            this.BGBrush = new SolidBrush(bgColor);
            ObjektTyp = objektTyp;
            // The overview entry uses the bold red font for both of its texts and the red brush.
            this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung, "", fontRot, fontRot, brushRed, this);
        }
        #endregion

        private bool visible = true;
        
        /// <summary>Gibt an, ob das Objekt auf dem LEF sichtbar ist. Kann über die Optionen geändert werden.
        /// Löst Neuberechnung aus.</summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // The height is recalculated only on an actual change, using the last known width
                // mode. GetHeight updates the height field, and its return value is not needed
                // here.
                if (value != visible)
                {
                    visible = value;
                    GetHeight(this.istBreit);
                }
            }
        }

        /// <summary>Aktuelle Zuordnung im Objekt</summary>
        public override List<LEFzuordnung> Zuordnungen
        {
            get
            {
                // A heading never holds assignments. Each call returns a new empty list, so adding
                // to it has no effect on the object.
                return new List<LEFzuordnung>();
            }
        }

        /// <summary>Alle Meldungen einer Maschine</summary>
        public override List<LEFagMeldung> Meldungen
        {
            get
            {
                return new List<LEFagMeldung>();
            }
        }

        /// <summary>Y-Position auf der Gesamtfläche aller Zeichenobjekte</summary>
        public override int LocationY
        {
            get
            {
                return locationY;
            }
            set
            {
                locationY = value;
            }
        }

        /// <summary>gibt an, ob die momentane Zeichung breit ist</summary>
        public override bool IstBreit
        {
            get { return this.istBreit; }
        }

        /// <summary>Berechnet die Höhe des Objektes</summary>
        /// <param name="istBreit">gibt an, ob die momentane Zeichnung breit ist</param>
        /// <returns>Höhe des Objektes</returns>
        public override int GetHeight(bool istBreit)
        {
            // The width mode is stored even when the heading is hidden, so that the Visible setter
            // can later recompute with it.
            this.istBreit = istBreit;
            if (!visible)
                return height = 0;
            // A visible heading is always 32 pixels high, regardless of the width mode.
            return height = 32;
        }

        /// <summary>Entfernt eine Zuordnung; für Überschriften ohne Wirkung</summary>
        /// <param name="item">DragDropItem in das der Job gezogen wird</param>
        /// <param name="lefz">Zuordnung</param>
        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
        }

        /// <summary>Zeichnet ein ZeichenObjekt in das gegebene Graphics-Objekt</summary>
        ///<param name="gDraw">Grafikbereich in den gezeichnet wird</param>
        ///<param name="offsetX">horizontaler Offset der Zeichnung</param>
        ///<param name="offsetY">vertikaler Offset der Zeichnung</param>
        ///<param name="widthDrawPane">Breite des Controls, in das gezeichnet wird (innenMaß)</param>
        ///<param name="heightDrawPane">Höhe des Controls, in das gezeichnet wird (innenMaß)</param>
        ///<param name="maxOffsetX">horizontal gesehen letztes Zeichenobjekt-Pixel</param>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            // offsetX is ignored and x stays 0, so the heading does not scroll horizontally and
            // always spans the full pane width.
            int x = 0;
            int y = locationY - offsetY;

            // The heading is drawn only if part of it lies vertically inside the pane. A hidden
            // heading is always skipped.
            if (!visible || y > heightDrawPane || y + height < 0)
                return;
            
            Rectangle rectUeberschrift = new Rectangle(x, y, widthDrawPane, height);
            gDraw.FillRectangle(this.BGBrush, rectUeberschrift);
            // The separator is drawn on the last pixel row inside the heading, at y + height - 1,
            // so it does not overlap the next object.
            gDraw.DrawLine(ZeichenObjekt.penBlack, x, y + height - 1, x + widthDrawPane, y + height - 1);
        }
    }
}
