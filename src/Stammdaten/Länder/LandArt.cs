/*
 * Defines a closed set of four land categories, each a typed wrapper pairing an integer ID with a
 * display text, plus typed lookups that cast what the base wrapper returns for this type.
 */
using WindowsControlLibrary;

namespace Stammdaten.Länder
{
    public class LandArt : EnumWrapper
    {
        /// <summary>
        /// The new modifier hides an inherited static member of the same name.
        /// </summary>
        public new static readonly LandArt Inland = new LandArt(0, "Inland");
        public static readonly LandArt MitgliedEU = new LandArt(1, "Mitgliedsland der EU");
        public static readonly LandArt MitgliedEFTA = new LandArt(2, "Mitgliedsland der EFTA");
        public static readonly LandArt Drittland = new LandArt(3, "Drittland");

        private LandArt(int val, string bez)
            :base(val, bez)
        {
        }

        public static new LandArt[] GetValues()
        {
            return (LandArt[])EnumWrapper.GetValues(typeof(LandArt));
        }

        public static new LandArt GetByID(int val)
        {
            return (LandArt)EnumWrapper.GetByID(typeof(LandArt), val);
        }
    }
}
