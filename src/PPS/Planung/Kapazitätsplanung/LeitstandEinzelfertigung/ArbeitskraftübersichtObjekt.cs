/*
 * Draws a strip that shows, over time, the planned number of workers as filled bars and the
 * available number as a red step line, above a black baseline. GetHeight must run before Draw: it
 * sizes the strip from the larger of the two helpers' MaxArbeitskräfte and caches the result until
 * a helper or the wide/narrow mode changes. Draw reads the time at the panel's left edge and walks
 * each helper's consecutive segments from there, mapping minutes to pixels. Dispose frees the
 * font, text brush and string format before the base marks the object disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using System.Drawing.Drawing2D;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Zeichnet die geplanten und verfügbaren Arbeitskräfte über die Zeit
    /// </summary>
    public class ArbeitskraftübersichtObjekt : ZeichenObjekt
    {
        /// <summary>
        /// höheErmittelt starts false, so Draw paints nothing until GetHeight has been called once.
        /// </summary>
        public ArbeitskraftübersichtObjekt(string bezeichnung, Color bgColor, ZeichenPanel panel)
        {
            this.locationY = 0;
            this.höheErmittelt = false;
            this.height = 0;

            this.font = new System.Drawing.Font("Arial", 8.0f);
            this.textBrush = new SolidBrush(Color.Black);

            this.stringFormat = new StringFormat();
            this.stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;

            this.BGBrush = new SolidBrush(bgColor);
            this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung, "", new System.Drawing.Font("Arial", 10), new System.Drawing.Font("Arial", 8), textBrush, this);
            this.panel = panel;
        }

        // boilerplate
        public override List<LEFzuordnung> Zuordnungen { get { return new List<LEFzuordnung>(); } }
        public override List<LEFagMeldung> Meldungen { get { return new List<LEFagMeldung>(); } }
        public override bool IstBreit { get { return istBreit; } }

        //
        // weitere Memberdaten
        //
        bool höheErmittelt;
        public override int LocationY { get { return locationY; } set { locationY = value; } } 
        int locationY;

        Font font;
        SolidBrush textBrush;
        StringFormat stringFormat;

        ArbeitskraftVerfügbarkeitHelper akvh;
        public ArbeitskraftVerfügbarkeitHelper Akvh
        {
            get { return akvh; }
            // Clearing höheErmittelt makes the next GetHeight recompute the height for the new
            // data; Draw skips the strip until then.
            set { akvh = value; höheErmittelt = false; }
        }

        ArbeitskraftVerfügbarkeitHelper akvhPlan;
        public ArbeitskraftVerfügbarkeitHelper AkvhPlan
        {
            get { return akvhPlan; }
            set { akvhPlan = value; höheErmittelt = false; }
        }

        private static SolidBrush yellowBrush = new SolidBrush(Color.FromArgb(144, 144, 96));

        // basisklasse
        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        { }

        /// <summary>
        /// Höhe in Punkten ermitteln
        /// </summary>
        public override int GetHeight(bool breit)
        {
            // The cached height is reused only while neither helper has been replaced and the
            // requested mode equals the last one.
            if (!höheErmittelt || breit != istBreit)
            {
                const int höheImpl = 32;
                int dpsAkv = akvh == null ? 0 : akvh.MaxArbeitskräfte;
                int dpsAkvPlan = akvhPlan == null ? 0 : akvhPlan.MaxArbeitskräfte;

                istBreit = breit;

                if (istBreit)
                {
                    // Each worker takes 8 px when wide and 4 px when narrow, plus one worker's
                    // worth of headroom, with 32 px as the floor. With 5 workers: wide (1+5)*8 =
                    // 48; narrow (1+5)*4 = 24, raised to 32.
                    height = Math.Max(höheImpl, (1 + Math.Max(dpsAkv, dpsAkvPlan)) * 8 );
                }
                else
                {
                    height = Math.Max(höheImpl, (1 + Math.Max(dpsAkv, dpsAkvPlan)) * 4);
                }

                höheErmittelt = true;

            }
            return height;
        }

        /// <summary>
        /// Zeichnet das Zeichenobjekt in das GDI-Contenxt
        /// </summary>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            const int x = 0;

            int y = locationY - offsetY;

            // Also returns when the strip lies wholly above or below the visible pane, measured
            // after subtracting the vertical scroll offset.
            if (!höheErmittelt || height == 0 || y > heightDrawPane || y + height < 0)
            {
                return;
            }

            DateTime lokalzeit = panel.PaintOffsetXTime;

            // Pixels per minute. For a mode value of 60 this gives 0.5, so a 90-minute segment
            // spans 45 px.
            double minInPx = ((int)panel.AnzeigeModus) / 120.0;

            // Used as a left-shift, so a count becomes count*8 px when wide and count*4 px when
            // narrow, matching the scale in GetHeight.
            int zoom2 = istBreit ? 3 : 2;

            // Right-hand limit: the pane width, or less when the content ends before the pane
            // does.
            int maxX  = Math.Min(widthDrawPane, maxOffsetX - offsetX);

            int index = -1;

            if (akvhPlan != null)
            {
                // An index of -1 skips this series entirely.
                index = akvhPlan.FindIndexLokalzeit(lokalzeit);

                if (index != -1)
                {
                    int xStart = panel.LokaleZeit2Offset(akvhPlan[index].von) - offsetX;

                    int xAlt = xStart;

                    int totalAkMin = 0;

                    for (int i = index; i < akvhPlan.Count; i++)
                    {
                        int akNeu = akvhPlan[i].Anzahl;

                        totalAkMin += akvhPlan[i].dauerInMin;
                        // The end is derived from the running total of minutes from xStart,
                        // rounded, so rounding does not add up over many segments. At 0.5 px/min,
                        // segments of 45 and 45 minutes end at xStart+23 and xStart+45.
                        int xBis = xStart + (int)(minInPx * totalAkMin + 0.5);

                        if (xBis > maxX)
                        {
                            xBis = maxX;
                        }

                        // The bar rises from one pixel above the strip's bottom edge by the
                        // planned count times the scale.
                        gDraw.FillRectangle(yellowBrush, xAlt,
                            y +  height - 1 - (akNeu << zoom2), xBis - xAlt, akNeu << zoom2);
                        xAlt = xBis;

                        // Once a segment is clipped to the right edge, later segments would be
                        // off-screen, so the loop stops.
                        if (xBis == maxX)
                        {
                            break;
                        }
                    }
                }
            }

            maxX  = Math.Min(widthDrawPane, maxOffsetX - offsetX);

            index = -1;

            if (akvh != null)
            {
                index = akvh.FindIndexLokalzeit(lokalzeit);

                if (index != -1)
                {
                    int xStart = panel.LokaleZeit2Offset(akvh[index].von) - offsetX;

                    int xAlt = xStart;

                    int totalAkMin = 0;

                    // Starting with the first segment's own count makes its vertical step
                    // zero-length.
                    int dpsAkAlt = akvh[index].Anzahl;

                    for (int i = index; i < akvh.Count; i++)
                    {
                        int akNeu = akvh[i].Anzahl;

                        // jede änderung in der anzahl der verfügbaren ak wird mit einem vertikalen strich markiert
                        gDraw.DrawLine(penRed, xAlt, y + height - 1 - (akNeu << zoom2),
                            xAlt, y + height - 1 - (dpsAkAlt << zoom2));

                        totalAkMin += akvh[i].dauerInMin;
                        int xBis = xStart + (int)(minInPx * totalAkMin + 0.5);

                        if (xBis > maxX)
                        {
                            xBis = maxX;
                        }

                        // solange die ak konstant ist, eine rote horizontale linie zeichnen
                        if (akNeu > 0)
                        {
                            // Segments with zero available workers draw no horizontal line, so
                            // those stretches show only the baseline and the vertical steps into
                            // and out of them.
                            gDraw.DrawLine(penRed, xAlt, y + height - 1 - (akNeu << zoom2),
                                xBis, y + height - 1 - (akNeu << zoom2));
                        }

                        xAlt = xBis;
                        dpsAkAlt = akNeu;

                        if (xBis == maxX)
                        {
                            break;
                        }
                    }
                }
            }

            // The baseline is drawn across the full pane width regardless of where the series data
            // ends.
            gDraw.DrawLine(penBlack, x, y + height - 1, x + widthDrawPane, y + height - 1);
        }

        public override void Dispose()
        {
            // Skips freeing the resources if Dispose already ran, since base.Dispose sets the
            // flag.
            if (!disposed)
            {
                font.Dispose();
                textBrush.Dispose();
                stringFormat.Dispose();
            }

            base.Dispose();
        }
    }
}
