using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Zeichnungsobjekt für den Leitstand EF
    /// </summary>
    public abstract class ZeichenObjekt : IDisposable, ILeitstandEFdragable
    {
        /// <summary>
        /// Only a cache of the last value passed to GetHeight; subclasses overwrite it whenever a
        /// height is computed for the other layout.
        /// </summary>
        protected bool istBreit = true;
        /// <summary>
        /// die Anzahl der Zeilen (der Höhe nach)
        /// </summary>
        protected int zeilen = 1;

        public SolidBrush BGBrush;
        /// <summary>
        /// The pens are static and shared by every drawing object, so they must never be disposed
        /// or changed by one instance; Dispose here only sets the flag.
        /// </summary>
        public static Pen penMarkiert = new Pen(
            new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(0, 255, 255), Color.FromArgb(64, 128, 255))
        );
        public static Pen penBlack = new Pen(new SolidBrush(Color.Black), 1);
        public static Pen penRed = new Pen(new SolidBrush(Color.Red), 1);
        public static Pen penGreen = new Pen(new SolidBrush(Color.FromArgb(0, 160, 0)), 1);
        public static Pen penGray = new Pen(new SolidBrush(Color.DarkGray), 1);
        public static Pen penYellowishGray = new Pen(new SolidBrush(Color.FromArgb(230, 230, 168)), 1);
        public static Pen penBrownishGray = new Pen(new SolidBrush(Color.FromArgb(192, 192, 144)), 1);
        public static Pen penRedThick = new Pen(new SolidBrush(Color.Red), 3);
        public static Pen penDarkRedThick = new Pen(new SolidBrush(Color.DarkRed), 3);
        public static Pen penBlueThick = new Pen(new SolidBrush(Color.Blue), 3);

        /// <summary>
        /// Set by subclasses in their constructor; the base class never creates it, so it stays
        /// null unless a subclass assigns it.
        /// </summary>
        internal ÜbersichtObjekt übersichtObjekt;
        /// <summary>
        /// Holds whatever the last height calculation produced; it is 0 until a subclass computes
        /// it.
        /// </summary>
        protected int height;

        /// <summary>
        /// Lets subclasses run their own cleanup only once; the base Dispose just sets it and frees
        /// nothing.
        /// </summary>
        protected bool disposed;

        protected ZeichenPanel panel;

        # region abstrakte Member
        public abstract int LocationY { get; set; }
        public abstract bool IstBreit { get; }
        public abstract int GetHeight(bool breit);
        public abstract void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz);
        public abstract List<LEFzuordnung> Zuordnungen { get; }
        public abstract List<LEFagMeldung> Meldungen { get; }
        /// <summary>
        /// The offsets are scroll positions in pixels; an implementation subtracts them from its
        /// own coordinates to get pane coordinates.
        /// </summary>
        public abstract void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX);
        #endregion

        /// <summary>
        /// Liest die Anzahl der Zeilen aus dem privaten feld des schon erzeugen ZeichenObjektes
        /// </summary>
        public int Zeilen
        {
            get { return zeilen; }
        }

        /// <summary>
        /// Gibt bekannt an welchem Ende sich eine nachfolgende Zuordnung befindet
        /// d.h. ggf. muß der Pfeil anders gezeichnet werden
        /// </summary>
        /// <param name="nachbarObjekte"></param>
        public virtual void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
        {
        }

        /// <summary>
        /// Liest die Höhe aus dem privaten feld des schon erzeugen ZeichenObjektes
        /// </summary>
        public virtual int GetCurrentHeight()
        {
            return height;
        }

        /// <summary>
        /// Übersichtobjekt auslesen
        /// </summary>
        public ÜbersichtObjekt ÜbersichtObjekt
        {
            get { return übersichtObjekt; }
        }

        /// <summary>
        /// testet ob an der angegebene x,y-Position eine LEFzuordnung liegt
        /// </summary>
        public virtual LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            // Default for objects with no assignments; callers have to treat null as "nothing at
            // this position".
            return null;
        }

        /// <summary>
        /// eine neue RZ interaktiv einfügen
        /// die übergebene rz wird dabei als interne Referenz übernommen, und daher inplace verändert
        /// </summary>
        public virtual void InsertZuordnung(LEFzuordnung lefz)
        {
        }

        /// <summary>
        /// gibt die Liste aller LEFzuordnungen zurück, die zum gleichen Auftrag (PPS_V_ID) gehören
        /// </summary>
        public virtual List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
        {
            // Returns a new empty list, never null, so callers can iterate without checking.
            return new List<LEFzuordnung>();
        }

        /// <summary>
        /// Drop empfangen
        /// </summary>
        public virtual List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane,
            int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
        {
            // The out parameter has to be assigned on every path; false means the drop raised no
            // error, and the null result means nothing was placed.
            exception = false;
            return null;
        }

        /// <summary>
        /// teile die LEFzuordnung mit dass ihr Objekt verschoben wurde
        /// </summary>
        /// <param name="lefz"></param>
        public virtual void AktualisiereLefZuordnung(LEFzuordnung lefz)
        {
        }

        /// <summary>
        /// Overrides must call this base method last, after releasing their own resources, because
        /// it sets the flag they check.
        /// </summary>
        public virtual void Dispose()
        {
            disposed = true;
        }
    }
}
