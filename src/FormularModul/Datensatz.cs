using WindowsControlLibrary;

namespace FormularModul {
    /// <summary>
    /// Satisfies the row interfaces with flags only; nothing is written to or removed from the
    /// database here, so Save, Delete and Reject only reset state.
    /// </summary>
    public class Datensatz : IDatensatz, IDatabaseRow {
        public Datensatz() { }
        /// <summary>
        /// Always 0, so callers cannot tell instances apart by ID.
        /// </summary>
        public int ID { get { return 0; } }
        private bool isNew;
        private bool modified;
        /// <summary>
        /// wird vom Editorform nach erfolgreichem Speichern hierher geschickt
        /// wir ignorieren dies und setzen ein (Stellvertreter-) Flag
        /// </summary>
        public void Save() { modified = false; isNew = false;}
        /// <summary>
        /// wird vom Editorform nach erfolgreichem Löschen hierher geschickt
        /// erübrigt sich für uns
        /// </summary>
        public void Delete() { modified = false; isNew = false;}
        /// <summary>
        /// wird vom Editorform bzw. der Dialogklasse nach Reject hierher geschickt
        /// erübrigt sich ebenso
        /// </summary>
        public void Reject() { modified = false; isNew = false; }
        /// <summary>
        /// macht das Contentform, falls der Datensatz verändert wurde
        /// </summary>
        public void SetModified() { modified = true; }
        /// <summary>
        /// zeigt an, ob sich der Datensatz verändert hat
        /// </summary>
        public bool Modified { get { return modified; } }
        /// <summary>
        /// hiermit spezifiziert der Dialogaufrufer, dass der Datensatz neu erstellt wurde
        /// </summary>
        public void New() { isNew = true; }
        /// <summary>
        /// ist true, wenn neu eingefügt wurde
        /// </summary>
        public bool IsNew { get { return isNew; } }
    }
}
