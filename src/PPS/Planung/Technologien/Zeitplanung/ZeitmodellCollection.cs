/*
 * Loads the shift-model history of one shift-model set into a FenvitoDataTable, ordered by entry
 * date, and exposes each row as a Zeitmodell. The constructor runs the query and also builds a
 * private absence list from the one it is given. The indexer and the enumerator both wrap rows in
 * new Zeitmodell objects that share that same list. The indexer moves the table's current row, so
 * it changes the position seen through Table.
 */
using System.Collections;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Zeitplanung {
    public class ZeitmodellCollection {
        private WindowsControlLibrary.Data.FenvitoDataTable table;
        /// <summary>
        /// Filtered copy of the caller's absences: entries whose start lies after their end are
        /// dropped, and times are cut down to whole minutes.
        /// </summary>
        private ArrayList abwListe;

        public int Count { get { return table.RowCount; } }

        #region Table
        ///<summary>
        /// Liefert die der Kollektion zugrundeliegende FenvitoDataTable
        ///</summary>
        public FenvitoDataTable Table {
            get { return table; }
        }
        #endregion

        public ArrayList AbwesenheitsListe {
            // ArrayList.ReadOnly returns a read-only wrapper over abwListe, so callers cannot add
            // or remove entries, yet it is the same list handed to each Zeitmodell.
            get { return System.Collections.ArrayList.ReadOnly(abwListe); }
        }

        public ZeitmodellCollection(int schichtmodellsetID, ArrayList abwListe) {
            ColumnDescriptor dIndex = new ColumnDescriptor("object");

            table = new FenvitoDataTable(  Benutzerverwaltung.User.Current.Datenbankverbindung, "Schichtmodell"
                                        , "SELECT SchichtModellSet.SchichtModellSetID"
                                            + ", SchichtModellHistorySet.Eintrittsdatum"
                                            + ", SchichtModellHistorySet.Austrittsdatum"
                                            + ", SchichtModellHistorySet.AnfangsschichtID"
                                            + ", SchichtModell.WoAnzahl"
                                            + ", SchichtModell.aBezeichnung"
                                            + ", Schichtmodell.SchichtmodellID"
                                        + " FROM SchichtmodellSet"
                                        + " LEFT JOIN SchichtModellHistorySet ON Schichtmodellset.Schichtmodellsetid = Schichtmodellhistoryset.Schichtmodellsetid"
                                        + " LEFT JOIN SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID"
                                        + " WHERE Schichtmodellset.Schichtmodellsetid = " + schichtmodellsetID
                                        + " ORDER BY SchichtModellHistorySet.Eintrittsdatum"
                                        , new ColumnDescriptor[]{ dIndex }
                                        , new string[]{ "SchichtModellID"});

            table.AutoInc = true;

            this.abwListe = new ArrayList();
            // Each element is cast to AbwesenheitObj; an element of another type makes the loop
            // throw InvalidCastException.
            foreach (Betriebskalender.EinsatzPlanung.AbwesenheitObj a in abwListe) {
                if (a.AbwZeitVon <= a.AbwZeitBis) {
                    // If either time has seconds or sub-second ticks, a new object is built and
                    // the caller's object is left unchanged. Example: 08:15:42.5 has 42.5 seconds
                    // of ticks beyond the minute, and subtracting them gives 08:15:00. Only the
                    // ID, the kind and the four time fields are set on the copy.
                    if (a.AbwZeitVon.Ticks % System.TimeSpan.TicksPerMinute != 0 || a.AbwZeitBis.Ticks % System.TimeSpan.TicksPerMinute != 0) {
                        Betriebskalender.EinsatzPlanung.AbwesenheitObj b = new Betriebskalender.EinsatzPlanung.AbwesenheitObj();
                        b.ID = a.ID;
                        b.AbwesenheitArt = a.AbwesenheitArt;
                        b.AbwZeitVon = a.AbwZeitVon.AddTicks(- (a.AbwZeitVon.Ticks % System.TimeSpan.TicksPerMinute));
                        b.AbwZeitBis = a.AbwZeitBis.AddTicks(- (a.AbwZeitBis.Ticks % System.TimeSpan.TicksPerMinute));
                        b.AbwesenheitVon = new WindowsControlLibrary.FenvitoDate(b.AbwZeitVon);
                        b.AbwesenheitBis = new WindowsControlLibrary.FenvitoDate(b.AbwZeitBis);
                        this.abwListe.Add(b);
                    } else {
                        this.abwListe.Add(a);
                    }
                }
            }
        }

        public IEnumerator GetEnumerator() {
            return new ZeitmodellEnumerator(table, abwListe);
        }

        public Zeitmodell this[int index] {
            get {
                // Valid indexes run from 0 to Count-1; with three rows, index 3 or -1 throws a
                // translated IndexOutOfRangeException.
                if(index<0 || index > Count-1) {
                    throw new System.IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
                }

                table.MoveTo(index);
                FenvitoDataRow zdr = table.CurrentDataRow;

                return new Zeitmodell(zdr, abwListe);
            }
        }
    }


    public class ZeitmodellEnumerator : WindowsControlLibrary.Data.ZDT_Enumerator {
        private ArrayList abwListe;
        public ZeitmodellEnumerator(WindowsControlLibrary.Data.FenvitoDataTable zdt, ArrayList abwListe) : base(zdt) {
            this.abwListe = abwListe;
        }

        override public object Current {
            get {
                WindowsControlLibrary.Data.FenvitoDataRow zdr = (WindowsControlLibrary.Data.FenvitoDataRow)base.Current;
                // Each read of Current builds a new Zeitmodell from the row the base enumerator is
                // on, with the collection's absence list.
                return new Zeitmodell(zdr, abwListe);
            }
        }
    }
}
