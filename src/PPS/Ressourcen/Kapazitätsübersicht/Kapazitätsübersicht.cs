/*
 * Combines a week picker with a capacity chart for one resource. InitKapazitätsÜbersicht stores
 * the resource and initializes the picker. It then asks the Kapazitätressourcenauslastung loader
 * for the load list from the picker's week start, and hands that list, the loader's week start and
 * the list's highest weekly capacity to the diagram. Each later DateChange from the picker repeats
 * the same load-and-draw path through ucDatePicker_ContentChanged, using the stored resource. The
 * loader exists only if a current user was present at construction, so both paths depend on that.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// Zusammenfassung für Kapazitätsübersicht.
	/// </summary>
    public class Kapazitätsübersicht : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        Benutzerverwaltung.User user;
        /// <summary>
        /// Set by InitKapazitätsÜbersicht; while it is null, date changes from the picker are
        /// ignored.
        /// </summary>
        public IRessourcenInterface tmpIressource;
        /// <summary>
        /// Load list last returned by the loader; it is rebuilt on every init and date change and
        /// passed both to the diagram and to HöchstWochenKapa.
        /// </summary>
        private System.Collections.ArrayList tmparraylist;
        private PPS.Ressourcen.Kapazitätsübersicht.KapaitätsDiagramm uckapaitätsDiagramm;
        private PPS.Ressourcen.Kapazitätsübersicht.WochenPicker ucwochenPicker;
        private PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung RessourceLaden;

        public Kapazitätsübersicht()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            this.InitializeComponent();

            // With no logged-in user the constructor stops after building the child controls,
            // leaving user and RessourceLaden null.
            if (Benutzerverwaltung.User.Current == null)
                return;

            this.user = Benutzerverwaltung.User.Current;
            this.RessourceLaden = new Kapazitätressourcenauslastung();
        }

        /// <summary>
        /// Kapazitätsübersicht mit Ressourcendaten Laden
        /// </summary>
        public void InitKapazitätsÜbersicht(IRessourcenInterface ressourceninterface)
        {
            // The picker is initialized before its week start is read, so the load and the diagram
            // both use the picker's freshly set start date.
            this.ucwochenPicker.InitWochenPicker();
            this.tmpIressource = ressourceninterface;
            this.tmparraylist = RessourceLaden.InitKapazitätressourcenauslastung(ressourceninterface,this.ucwochenPicker.GetDateWoBegin);
            // The week start goes through the loader's Wochenbeginn instead of being passed raw,
            // and the highest weekly capacity is computed from the same list handed to the
            // diagram.
            this.uckapaitätsDiagramm.InitKapaitätsDiagramm(this.tmparraylist,this.RessourceLaden.Wochenbeginn(this.ucwochenPicker.GetDateWoBegin), this.RessourceLaden.HöchstWochenKapa(this.tmparraylist), ressourceninterface);
        }

        /// <summary>
        /// Returns the start of the selected week; the fallback to today's database date is used
        /// only if the FenvitoDate comes out null.
        /// </summary>
        public FenvitoDate GetDate
        {
            get
            {
                FenvitoDate tmpDatum;

                tmpDatum = new FenvitoDate(this.ucwochenPicker.GetDateWoBegin.Value);

                try
                {
                    if(tmpDatum == null)
                        throw new FenvitoRecordNotFoundException();
                    return tmpDatum;
                }
                catch (FenvitoRecordNotFoundException)
                {
                    // The fallback date comes from the current user's database connection, not
                    // from the local clock.
                    return new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate());
                }
            }
        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.uckapaitätsDiagramm = new PPS.Ressourcen.Kapazitätsübersicht.KapaitätsDiagramm();
            this.ucwochenPicker = new PPS.Ressourcen.Kapazitätsübersicht.WochenPicker();
            this.SuspendLayout();
            // 
            // uckapaitätsDiagramm
            // 
            this.uckapaitätsDiagramm.Location = new System.Drawing.Point(8, 8);
            this.uckapaitätsDiagramm.Name = "uckapaitätsDiagramm";
            this.uckapaitätsDiagramm.Size = new System.Drawing.Size(504, 352);
            this.uckapaitätsDiagramm.TabIndex = 15;
            // 
            // ucwochenPicker
            // 
            this.ucwochenPicker.Location = new System.Drawing.Point(96, 0);
            this.ucwochenPicker.Name = "ucwochenPicker";
            this.ucwochenPicker.Size = new System.Drawing.Size(392, 20);
            this.ucwochenPicker.TabIndex = 16;
            this.ucwochenPicker.DateChange += new System.EventHandler(this.ucDatePicker_ContentChanged);
            // 
            // Kapazitätsübersicht
            // 
            this.Controls.Add(this.ucwochenPicker);
            this.Controls.Add(this.uckapaitätsDiagramm);
            this.Name = "Kapazitätsübersicht";
            this.Size = new System.Drawing.Size(544, 360);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Handler for the picker's DateChange, wired in InitializeComponent; it reruns the init
        /// path without initializing the picker again.
        /// </summary>
        private void ucDatePicker_ContentChanged(object sender, EventArgs e)
        {
            // Nothing to redraw until a resource has been set by InitKapazitätsÜbersicht.
            if (this.tmpIressource == null) return;
            this.tmparraylist = null;
            this.tmparraylist = new ArrayList();

            // If the picker has no date, the list stays empty and the diagram is not redrawn.
            if (this.ucwochenPicker.GetDateWoBegin.FenvitoValue == null) return;
            this.tmparraylist = this.RessourceLaden.InitKapazitätressourcenauslastung(this.tmpIressource,this.ucwochenPicker.GetDateWoBegin);
            this.uckapaitätsDiagramm.InitKapaitätsDiagramm(this.tmparraylist,this.RessourceLaden.Wochenbeginn(this.ucwochenPicker.GetDateWoBegin), this.RessourceLaden.HöchstWochenKapa(this.tmparraylist), this.tmpIressource);          
        }
    }
}
