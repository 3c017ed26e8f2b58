/*
 * Defines a fixed set of tax key kinds as static instances of an EnumWrapper subclass:
 * NullSchlüssel with ID 0 and an empty name, Mehrwertsteuer with 1, and Vorsteuer with 2. The
 * constructor is private, so no other kinds can be created outside the class. GetByID and
 * GetValues hide the base versions and return results typed as SchlüsselArt.
 */
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace FiBuModul
{
  /// <summary>
  /// Eine Typsicher Liste der Steuerschlüsselarten
  /// </summary>
  public class SchlüsselArt : EnumWrapper
  {
    public static new SchlüsselArt GetByID(int val)
    {
      return EnumWrapper.GetByID(typeof(SchlüsselArt), val) as SchlüsselArt;
    }

    public static new SchlüsselArt[] GetValues()
    {
      return EnumWrapper.GetValues(typeof(SchlüsselArt)) as SchlüsselArt[];
    }

    SchlüsselArt(int id, string bez)
      : base(id, bez)
    {
    }

    public static readonly SchlüsselArt NullSchlüssel = new SchlüsselArt(0, "");

    /// <summary>
    /// Mehrwertsteuerschlüssel
    /// </summary>
    public static readonly SchlüsselArt Mehrwertsteuer = new SchlüsselArt(1, "Mehrwertsteuer");

    /// <summary>
    /// Vorsteuerschlüssel
    /// </summary>
    public static readonly SchlüsselArt Vorsteuer = new SchlüsselArt(2, "Vorsteuer");
  }
}
