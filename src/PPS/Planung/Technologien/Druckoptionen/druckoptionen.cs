/*
 * Defines three flag-style option sets for printing and transferring technology data, each an
 * EnumWrapper subclass. Every named value is a distinct power of two, so callers combine options
 * by converting them to int, OR-ing the results, and converting the sum back. That reverse
 * conversion builds a new instance labelled "combined" through the three-argument constructor,
 * passing false as its last argument. Lookup by ID and listing of values are passed on to
 * EnumWrapper's static methods, keyed by the concrete type.
 */
using WindowsControlLibrary;    

namespace PPS.Planung.Technologien.Druckoptionen
{
    public class TechPrintOptions : EnumWrapper
    {
        /// <summary>
        /// Passes true as the base's third argument; each named static value below is built through
        /// this constructor.
        /// </summary>
        public TechPrintOptions(int ID, string bezeichnung) : base(ID,bezeichnung,true) {}
        /// <summary>
        /// Lets the caller choose that third argument; the int-to-option conversion calls it with
        /// false.
        /// </summary>
        public TechPrintOptions(int ID, string bezeichnung, bool autoAdd) : base(ID,bezeichnung,autoAdd) {}
        public static TechPrintOptions GetByID(int val)
        {
            // The cast gives null if the base returns null, and throws InvalidCastException if it
            // returns an object of another type.
            return (TechPrintOptions)EnumWrapper.GetByID(typeof(TechPrintOptions),val);
        }
        public static TechPrintOptions[] GetValues()
        {
            // The cast requires the base to return an array whose runtime type is exactly
            // TechPrintOptions[]; any other array type throws InvalidCastException.
            return (TechPrintOptions[])EnumWrapper.GetValues(typeof(TechPrintOptions));
        }

        #region operators

        public static implicit operator int(TechPrintOptions tpo)
        {
            // A null reference converts to 0, which is the same value as no option being set.
            return tpo != null ? tpo.ID : 0;
        
        }

        public static implicit operator TechPrintOptions(int ID)
        {
            // Used for combined values: for example, TechKurzText | MatPos gives 1 | 32 = 33,
            // which becomes a new instance with ID 33 and the label "combined". That instance is a
            // new object, not one of the named values.
            return new TechPrintOptions(ID,"combined",false);
        }
        #endregion

        

        /// <summary>
        /// Each value has its own bit, from 1 up to 1024, so any subset of options fits into one
        /// int without overlap.
        /// </summary>
        public static readonly TechPrintOptions TechKurzText = new TechPrintOptions(1,"Technologie: Kurztext");
        public static readonly TechPrintOptions TechLangText = new TechPrintOptions(2,"Technologie: Langtext");
        public static readonly TechPrintOptions TechPosition = new TechPrintOptions(4,"Technologiepositionen");
        public static readonly TechPrintOptions TechPositionKurzText = new TechPrintOptions(8,"Technologiepositionen: Kurztext");
        public static readonly TechPrintOptions TechPositionLangText = new TechPrintOptions(16,"Technologiepositionen: Langtext");
        public static readonly TechPrintOptions MatPos = new TechPrintOptions(32,"Materialpositionen");
        public static readonly TechPrintOptions MatPosBem = new TechPrintOptions(64,"Materialpositionen: Kurztext");
        public static readonly TechPrintOptions Res = new TechPrintOptions(128,"Ressourcenpositionen");
        public static readonly TechPrintOptions ResBem = new TechPrintOptions(256,"Ressourcenpositionen: Kurztext");
        public static readonly TechPrintOptions BgPos = new TechPrintOptions(512,"Baugruppenpositionen");
        public static readonly TechPrintOptions BgPosBem = new TechPrintOptions(1024,"Baugruppenpositionen: Kurztext");
       
    }

    /// <summary>
    /// Follows the same pattern as TechPrintOptions; bits 1, 2 and 4 repeat that type's labels but
    /// belong to this separate type.
    /// </summary>
    public class TechÜberführungsOptionen : EnumWrapper 
    {
        public TechÜberführungsOptionen(int ID, string bezeichnung) : base(ID,bezeichnung,true) {}
        public TechÜberführungsOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID,bezeichnung,autoAdd) {}

        public static TechÜberführungsOptionen GetByID(int val)
        {
            return (TechÜberführungsOptionen)EnumWrapper.GetByID(typeof(TechÜberführungsOptionen),val);
        }
        public static TechÜberführungsOptionen[] GetValues()
        {
            return (TechÜberführungsOptionen[])EnumWrapper.GetValues(typeof(TechÜberführungsOptionen));
        }

        #region operators

        public static implicit operator int(TechÜberführungsOptionen tpo)
        {
            return tpo != null ? tpo.ID : 0;
        
        }

        public static implicit operator TechÜberführungsOptionen(int ID)
        {
            return new TechÜberführungsOptionen(ID,"combined",false);
        }
        #endregion


        public static readonly TechÜberführungsOptionen TechKurzText = new TechÜberführungsOptionen(1,"Technologie: Kurztext");
        public static readonly TechÜberführungsOptionen TechLangText = new TechÜberführungsOptionen(2,"Technologie: Langtext");
        public static readonly TechÜberführungsOptionen TechPosition = new TechÜberführungsOptionen(4,"Technologiepositionen");
        /// <summary>
        /// Judging by its label, bit 8 chooses append over overwrite rather than picking content,
        /// and it is combined with the content bits, for example 1 | 8 = 9.
        /// </summary>
        public static readonly TechÜberführungsOptionen Append = new TechÜberführungsOptionen(8, "Text anhängen sonst überschreiben");
    }
    /// <summary>
    /// Same pattern again; its bits 1 to 16 are numbered independently of the other two types.
    /// </summary>
    public class TechPosÜberführungsOptionen : EnumWrapper 
    {
        public TechPosÜberführungsOptionen(int ID, string bezeichnung) : base(ID, bezeichnung, true) {}
        public TechPosÜberführungsOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        public static TechPosÜberführungsOptionen GetByID(int val)
        {
            return (TechPosÜberführungsOptionen)EnumWrapper.GetByID(typeof(TechPosÜberführungsOptionen), val);
        }
        public static TechPosÜberführungsOptionen[] GetValues()
        {
            return (TechPosÜberführungsOptionen[])EnumWrapper.GetValues(typeof(TechPosÜberführungsOptionen));
        }

        #region operators

        public static implicit operator int(TechPosÜberführungsOptionen tpo)
        {
            return tpo != null ? tpo.ID : 0;
        
        }

        public static implicit operator TechPosÜberführungsOptionen(int ID)
        {
            return new TechPosÜberführungsOptionen(ID, "combined", false);
        }
        #endregion


        public static readonly TechPosÜberführungsOptionen TechPosKurzText = new TechPosÜberführungsOptionen(1, "Technologieposition Kurztext");
        public static readonly TechPosÜberführungsOptionen TechPosLangText = new TechPosÜberführungsOptionen(2, "Technologieposition Langtext");
        public static readonly TechPosÜberführungsOptionen MatPosition = new TechPosÜberführungsOptionen(4, "Materialpositionen");
        public static readonly TechPosÜberführungsOptionen MatPositionKurzText = new TechPosÜberführungsOptionen(8, "Materialpositionen Kurztext");
        /// <summary>
        /// Bit 16 comes after the material bits, so the numeric order does not group values by
        /// subject.
        /// </summary>
        public static readonly TechPosÜberführungsOptionen TechPosBez = new TechPosÜberführungsOptionen(16, "Technologieposition Bezeichnung");
    }
}
