/*
 * Defines a closed set of task statuses as shared instances, each pairing an integer value with a
 * display label. Lookups go through the EnumWrapper base by passing this type, and the results are
 * cast back.
 */
namespace ProjektModul.Aufgaben {
   public class AufgabenStatus: WindowsControlLibrary.EnumWrapper {
      public static readonly AufgabenStatus Neu              = new AufgabenStatus(0, "Neu");
      public static readonly AufgabenStatus Freigegeben      = new AufgabenStatus(1, "Freigegeben");
      public static readonly AufgabenStatus InBearbeitung    = new AufgabenStatus(2, "In Bearbeitung");
      public static readonly AufgabenStatus Unterbrochen     = new AufgabenStatus(3, "Unterbrochen");
      public static readonly AufgabenStatus Prüfungsphase    = new AufgabenStatus(4, "Prüfungsphase");
      public static readonly AufgabenStatus Abgebrochen      = new AufgabenStatus(5, "Abgebrochen");
      public static readonly AufgabenStatus Abgeschlossen    = new AufgabenStatus(6, "Abgeschlossen");

      /// <summary>
      /// The constructor is private, so the seven static fields are the only instances.
      /// </summary>
      private AufgabenStatus(int val, string bez) : base(val, bez) {}

      /// <summary>
      /// The new modifier hides the base method, so callers get a typed array without passing the
      /// type.
      /// </summary>
      public static new AufgabenStatus[] GetValues() {
         return (AufgabenStatus[])AufgabenStatus.GetValues(typeof(AufgabenStatus));
      }

      /// <summary>
      /// For example, GetByID(2) yields InBearbeitung.
      /// </summary>
      public static new AufgabenStatus GetByID(int val) {
         return (AufgabenStatus)AufgabenStatus.GetByID(typeof(AufgabenStatus), val);
      }
   }
}
