/*
 * Defines the fixed choices for how scrap is applied and a value object holding scrap as an
 * optional fixed quantity with unit plus a rate. AusschussStrategie offers four named instances
 * with IDs 0 to 3, and its lookups delegate to EnumWrapper with its own type. AusschussObjekt can
 * be copied and compared by value.
 */
using WindowsControlLibrary;

namespace PPS.Planung
{
    public class AusschussStrategie : EnumWrapper
    {
        private AusschussStrategie(int val, string bez) :
            base(val, bez)
        {
        }

        public static AusschussStrategie SimpleTopDown =
            new AusschussStrategie(0, "SimpleTopDown");
        
        public static AusschussStrategie SimpleBottomUp =
            new AusschussStrategie(1, "SimpleBottomUp");

        public static AusschussStrategie AbsoluteTopDown =
            new AusschussStrategie(2, "AbsoluteTopDown");

        public static AusschussStrategie AbsoluteBottomUp =
            new AusschussStrategie(3, "AbsoluteBottomUp");

        
        public static AusschussStrategie[] GetValues()
	    {
		    return (AusschussStrategie[])EnumWrapper.GetValues(typeof(AusschussStrategie));
	    }

        public static AusschussStrategie GetByID(int val)
        {
            return (AusschussStrategie)EnumWrapper.GetByID(typeof(AusschussStrategie), val);
        }
    }

    public class AusschussObjekt
    {
        /// <summary>
        /// Two objects count as identical when both fixed values are null, or this one's
        /// WertEinheit.IsIdentical accepts the other's, and the rates are equal; a null argument
        /// yields false.
        /// </summary>
        public bool IsIdentical(AusschussObjekt ao)
        {
            if (ao == null)
                return false;
            if (this.ausschussFix == null)
            {
                if (ao.ausschussFix != null)
                    return false;
            }
            else if (!this.ausschussFix.IsIdentical(ao.ausschussFix))
                return false;

            return this.ausschussQuote == ao.ausschussQuote;
        }

        WertEinheit ausschussFix = null;
        public WertEinheit AusschussFix
        {
            get { return ausschussFix; }
            set { ausschussFix = value; }
        }
        decimal ausschussQuote = 0;

        public decimal AusschussQuote
        {
            get { return ausschussQuote; }
            set { ausschussQuote = value; }
        }

        public AusschussObjekt()
        { }

        /// <summary>
        /// Copies the WertEinheit through its own copy constructor instead of sharing the
        /// reference; ao must not be null.
        /// </summary>
        public AusschussObjekt(AusschussObjekt ao)
        {
            if (ao.ausschussFix != null)
            {
                this.ausschussFix = new WertEinheit(ao.ausschussFix);
            }
            this.ausschussQuote = ao.ausschussQuote;
        }
    }
}
