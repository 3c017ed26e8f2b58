/*
 * Lists six inspection, maintenance and test-run interval captions twice: once as a public static
 * array and once as single constants with the same texts in the same order.
 */
namespace PPS.Konstanten
{
    internal sealed class InformationKonstanten
    {
        /// <summary>
        /// The comma after the sixth entry is allowed by C# initializer syntax and adds no element.
        /// </summary>
        public static string[] konstArray = {
                                                "Inspektion nach Menge",
                                                "Inspektion nach Wochen",
                                                "Wartung nach Menge",
                                                "Wartung nach Wochen",
                                                "Prüflauf nach Menge",
                                                "Prüflauf nach Wochen",
                                            };

        /// <summary>
        /// Each constant equals the array entry at its position, e.g. index 0 for this one.
        /// </summary>
        public const string INSPEKTMENGE_PROPNAME = "Inspektion nach Menge";
        public const string INSPEKTWOCHEN_PROPNAME = "Inspektion nach Wochen";
        public const string WARTUNGMENGE_PROPNAME = "Wartung nach Menge";
        public const string WARTUNGWOCHEN_PROPNAME = "Wartung nach Wochen";
        public const string PRUEFLAUFMENGE_PROPNAME = "Prüflauf nach Menge";
        public const string PRUEFLAUFWOCHEN_PROPNAME = "Prüflauf nach Wochen";
    }
}
