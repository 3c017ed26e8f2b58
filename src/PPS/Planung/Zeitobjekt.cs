using System;
using System.Linq;

using WindowsControlLibrary;
using Fenvito.Globalization;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;

namespace PPS.Planung
{
  /// <summary>
  /// Zeitobjekt vereinigt die wichtigsten Zeiten
  /// </summary>
  public sealed class Zeitobjekt
  {
    /// <summary>
    /// Default net machine shares per day type, each kept in [0..1] by its setter; they only take
    /// effect while tsMaschNettoEnabled is true, otherwise GetTSmaschNettoRating returns 1.
    /// </summary>
    private decimal tsMaschNettoRatioWerktag = 0.6667m;
    private decimal tsMaschNettoRatioSamstag = 0.3333m;  //8/24
    /// <summary>
    /// Sunday and holiday shares start at 0, so with the net calculation switched on, no machine
    /// time counts on those days until a share is set.
    /// </summary>
    private decimal tsMaschNettoRatioSonntag;
    private decimal tsMaschNettoRatioFeiertag;

    public Zeitobjekt()
    {
    }

    #region ----- Aktuelle Einstellungen ------
    int faktorLohnTS;

    /// <summary>
    /// Ausgabe/Einstellung des Faktors, um von der Produktivitätszeit (TS) auf die Arbeitskräftezeit umzurechnen.
    /// Die Formel ist TAMasch + TSLohn*this.FaktorLohnTS = TSMasch
    /// </summary>
    public int FaktorLohnTS
    {
      get { return faktorLohnTS; }
      set
      {
        // Accepted range is 0 to 999 inclusive, so 150 is stored even though the message text
        // names 0 to 100; a negative value throws and leaves the previous factor in place.
        if (value < 0 || value > 999)
          throw new ApplicationException(Sprachtools.Translate( "Der Wert für die Zuweisung der Arbeitskräfte zur Nettodurchlaufzeit muss im Bereich von '0' bis '100' liegen!"));//@CSV
        faktorLohnTS = value;
      }
    }
    #endregion

    #region Sonder-Methoden
    /// <summary>
    /// Vergleich, ob zwei Zeitobjekte gleich sind
    /// </summary>
    /// <param name="zo">Das anderes Zeitobjekt</param>
    /// <returns>true, falls die Zeitobjekte identical sind.</returns>
    public bool IsIdentical(Zeitobjekt zo)
    {
      if (zo == null)
        return false;
      //auf verschiedene Flags testen
      if (this.tsMaschNettoEnabled != zo.tsMaschNettoEnabled)
        return false;
      // The four day-type shares are compared only while the net calculation is on, because
      // GetTSmaschNettoRating ignores them when it is off.
      if (this.tsMaschNettoEnabled)
      {
        //Schicht-Einstellungen
        if (this.tsMaschNettoRatioFeiertag != zo.tsMaschNettoRatioFeiertag || this.tsMaschNettoRatioSamstag != zo.tsMaschNettoRatioSamstag
          || this.tsMaschNettoRatioSonntag != zo.tsMaschNettoRatioSonntag || this.tsMaschNettoRatioWerktag != zo.tsMaschNettoRatioWerktag)
          return false;
      }

      // Each time value is compared null-aware: two nulls match, a null and a set value never do,
      // and two set values are left to WertEinheit.IsIdentical.
      if (this.rüstzeit == null)
      {
        if (zo.rüstzeit != null)
          return false;
      }
      else
      {
        if (this.rüstzeit.IsIdentical( zo.rüstzeit) == false)
          return false;
      }

      if (this.tsLohn == null)
      {
        if (zo.tsLohn != null)
          return false;
      }
      else
      {
        if (this.tsLohn.IsIdentical(zo.tsLohn) == false)
          return false;
      }

      if (this.tsMasch == null)
      {
        if (zo.tsMasch != null)
          return false;
      }
      else
      {
        if (this.tsMasch.IsIdentical(zo.tsMasch) == false)
          return false;
      }

      if (this.wartezeit == null)
      {
        if (zo.wartezeit != null)
          return false;
      }
      else
      {
        if (this.wartezeit.IsIdentical(zo.wartezeit) == false)
          return false;
      }
      if (this.transportzeit == null)
      {
        if (zo.transportzeit != null)
          return false;
      }
      else
      {
        if (this.transportzeit.IsIdentical(zo.transportzeit) == false)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Mit dem Copyconstructor kann man sich bequem ein Zeitobjekt kopieren und auf den Werten zum kalkulieren
    /// arbeiten. Es werden nur Kopien erstellt, auf den privaten Membervariablen.
    /// </summary>
    /// <param name="zo"></param>
    public Zeitobjekt(Zeitobjekt zo)
    {
      // Every time value is copied into a new WertEinheit, so later changes to the copy's values
      // do not reach the source object. The day-type shares are copied as well.
      if (zo.rüstzeit != null)
        this.rüstzeit = new WertEinheit(zo.rüstzeit);
      //kalkZeitLohn
      if (zo.tsLohn != null)
        this.tsLohn = new WertEinheit(zo.tsLohn);
      //kalkZeitMasch
      if (zo.tsMasch != null)
        this.tsMasch = new WertEinheit(zo.tsMasch);
      //kalkZeitTransfer
      if (zo.tsMaschNetto != null)
        this.tsMaschNetto = new WertEinheit(zo.tsMaschNetto);
      //kalkZeitLiegen
      if (zo.wartezeit != null)
        this.wartezeit = new WertEinheit(zo.wartezeit);
      //kalkZeitTransport
      if (zo.transportzeit != null)
        this.transportzeit = new WertEinheit(zo.transportzeit);

      // The flag is copied as well, so the copy yields the same GetTSmaschNettoRating result.
      this.tsMaschNettoEnabled = zo.tsMaschNettoEnabled;
      this.tsMaschNettoRatioWerktag = zo.tsMaschNettoRatioWerktag;
      this.tsMaschNettoRatioSamstag = zo.tsMaschNettoRatioSamstag;
      this.tsMaschNettoRatioSonntag = zo.tsMaschNettoRatioSonntag;
      this.tsMaschNettoRatioFeiertag = zo.tsMaschNettoRatioFeiertag;
    }
    #endregion

    #region Variablen
    //kalkZeitRüsten
    private WertEinheit rüstzeit;
    //kalkZeitLohn
    private WertEinheit tsLohn;
    //kalkZeitMasch
    private WertEinheit tsMasch;
    //kalkZeitTransfer
    private WertEinheit tsMaschNetto;
    // kalkZeitLiegen
    private WertEinheit wartezeit;
    // kalkZeitTransport
    private WertEinheit transportzeit;

    /// <summary>
    /// Flag welches sagt ob die TSmaschNetto für die Kalkulation verwendet werden soll.
    /// Ist der Wert true, dann wird die TSmaschNetto verwendet ansonsten wird sie einfach auf die TSmasch gesetzt.
    /// </summary>
    private bool tsMaschNettoEnabled;
    #endregion

    #region ----- Rüstzeit -----
    /// <summary>
    /// Rüstzeit (TA)
    /// </summary>
    public WertEinheit TA
    {
      get
      {
        if (this.rüstzeit == null)
          return null;
        // A fresh WertEinheit is returned so that callers can calculate with the result without
        // altering the stored setup time.
        return new WertEinheit(this.rüstzeit.Wert, this.rüstzeit.AktEinheit);
      }
      set
      {
        // Null, or a value without a unit, is stored as is and skips both the unit and the sign
        // check.
        if (value == null || value.AktEinheit == null)
        {
          this.rüstzeit = value;
          return;
        }
        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
          throw new ApplicationException(Sprachtools.Translate( "Die Einheit ist ungültig. Die Rüstzeit muss eine Einheit der Kategorie Zeit besitzen."));//@CSV

        // On the first assignment a copy is stored; once a value exists the caller's instance is
        // kept by reference, so later changes to it show up in this object.
        if (this.rüstzeit == null && value.Wert >= 0)
        {
          this.rüstzeit = new WertEinheit( value.Wert, value.AktEinheit);
        }
        else if (this.rüstzeit != null && value.Wert >= 0)
        {
          this.rüstzeit = value;
        }
        else
          throw new ApplicationException(Sprachtools.Translate( "Es sind keine negativen Zeiten erlaubt."));//@CSV
      }
    }
    /// <summary>
    /// Gibt die Rüstzeit (TA) im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeTA
    {
      get
      {
        WertEinheit weTA = TA;
        if (weTA == null)
          weTA = new WertEinheit( 0.0m, Einheiten.GetEinheitByID( 12));
        return weTA;
      }
    }
    #endregion

    #region ----- Durchlaufzeit -----
    /// <summary>
    /// TS-Lohn
    /// </summary>
    public WertEinheit TSLohn
    {
      get
      {
        if (this.tsLohn == null)
          return null;
        return new WertEinheit(this.tsLohn.Wert, this.tsLohn.AktEinheit);
      }
      set
      {
        if (value == null || value.AktEinheit == null)
        {
          this.tsLohn = value;
          return;
        }
        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
          throw new ApplicationException(Sprachtools.Translate( "Die Einheit ist ungültig. Die Durchlaufzeit muss eine Einheit der Kategorie Zeit besitzen."));//@CSV

        if (this.tsLohn == null && value.Wert >= 0)
        {
          this.tsLohn = new WertEinheit( value.Wert, value.AktEinheit);
        }
        else if (this.tsLohn != null && value.Wert >= 0)
        {
          this.tsLohn = value;
        }
        else
          throw new ApplicationException(Sprachtools.Translate( "Es sind keine negativen Zeiten erlaubt."));//@CSV
      }
    }
    /// <summary>
    /// Gibt den TS-Lohn im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeTSLohn
    {
      get
      {
        WertEinheit weTSLohn = TSLohn;
        if (weTSLohn == null)
          weTSLohn = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));
        return weTSLohn;
      }
    }

    /// <summary>
    /// TS-Maximum
    /// Liefert die TS als Maximum aus den TSLohn- und TSMasch-Werten.
    /// </summary>
    public WertEinheit TSMax
    {
      get
      {
        // If only one side is set, that side is returned; if both are null the result is null.
        if (this.tsMasch == null)
          return TSLohn;
        if (this.tsLohn == null)
          return TSMasch;

        // On a tie the machine time wins, because only a strictly greater labour time returns
        // TSLohn.
        if (this.tsLohn > this.tsMasch)
          return this.TSLohn;
        return this.TSMasch;
      }
    }
    /// <summary>
    /// Gibt das TS-Maximum im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeTSMax
    {
      get
      {
        WertEinheit weTSMax = TSMax;
        if (weTSMax == null)
          weTSMax = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));
        return weTSMax;
      }
    }

    /// <summary>
    /// TS-Masch
    /// </summary>
    public WertEinheit TSMasch
    {
      get
      {
        if (this.tsMasch == null)
          return null;
        return new WertEinheit(this.tsMasch.Wert, this.tsMasch.AktEinheit);
      }
      set
      {
        if (value == null || value.AktEinheit == null)
        {
          this.tsMasch = value;
          return;
        }
        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
          throw new ApplicationException(Sprachtools.Translate( "Die Einheit ist ungültig. Die Durchlaufzeit muss eine Einheit der Kategorie Zeit besitzen."));//@CSV

        if (this.tsMasch == null && value.Wert >= 0)
        {
          this.tsMasch = new WertEinheit( value.Wert, value.AktEinheit);
        }
        else if (this.tsMasch != null && value.Wert >= 0)
        {
          this.tsMasch = value;
        }
        else
          throw new ApplicationException(Sprachtools.Translate( "Es sind keine negativen Zeiten erlaubt."));//@CSV

        // Caps the net machine time at the new gross machine time, e.g. tsMasch 5 and tsMaschNetto
        // 7 leave tsMaschNetto at 5. The capped value shares its instance with tsMasch.
        if (this.tsMaschNetto != null && this.tsMasch != null && this.tsMasch < this.tsMaschNetto)
        {
          this.tsMaschNetto = this.tsMasch;
        }

      }
    }
    /// <summary>
    /// Gibt die TS-Masch im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeTSMasch
    {
      get
      {
        WertEinheit weTSMasch = TSMasch;
        if (weTSMasch == null)
          weTSMasch = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));
        return weTSMasch;
      }
    }
    #endregion

    #region ----- Liegezeit -----
    /// <summary>
    /// Anteil der werktäglichen Schichtabdeckung
    /// </summary>
    public decimal TSmaschNettoRatioWerktag
    {
      get { return tsMaschNettoRatioWerktag; }
      // Clamps the input to [0..1], so -0.2 is stored as 0 and 1.5 as 1, with no exception thrown.
      set { tsMaschNettoRatioWerktag = Math.Max(0m, Math.Min(1, value)); }

    }
    /// <summary>
    /// Anteil der Samstagsschichtabdeckung
    /// </summary>
    public decimal TSmaschNettoRatioSamstag
    {
      get { return tsMaschNettoRatioSamstag; }
      set { tsMaschNettoRatioSamstag = Math.Max(0m, Math.Min(1, value)); }
    }
    /// <summary>
    /// Anteil der Sonntagsschichtabdeckung
    /// </summary>
    public decimal TSmaschNettoRatioSonntag
    {
      get { return tsMaschNettoRatioSonntag; }
      set { tsMaschNettoRatioSonntag = Math.Max(0m, Math.Min(1, value)); }
    }
    /// <summary>
    /// Anteil der Feiertagsschichtabdeckung
    /// </summary>
    public decimal TSmaschNettoRatioFeiertag
    {
      get { return tsMaschNettoRatioFeiertag; }
      set { tsMaschNettoRatioFeiertag = Math.Max(0m, Math.Min(1, value)); }
    }

    /// <summary>
    /// Liefert die zu verwendende Gewichtung der Durchlaufzeit, je nach Tagestyp.
    /// </summary>
    /// <param name="tag">Enumeration, welche den Tagestyp mitteilt.</param>
    /// <returns>Gewichtungsanteil und ist [0m..1m]</returns>
    public decimal GetTSmaschNettoRating(LEFzeitmodellTyp tag)
    {
      // With the net calculation off, the full time counts on every day type, whatever shares are
      // set.
      if (tsMaschNettoEnabled == false)
        return 1;
      // The enum default counts as a weekday, so an unset day type gets the weekday share.
      if (tag == LEFzeitmodellTyp.WOCHENTAG || tag == default(LEFzeitmodellTyp))
        return TSmaschNettoRatioWerktag;
      else if (tag == LEFzeitmodellTyp.SAMSTAG)
        return TSmaschNettoRatioSamstag;
      else if (tag == LEFzeitmodellTyp.SONNTAG)
        return TSmaschNettoRatioSonntag;
      else if (tag == LEFzeitmodellTyp.FEIERTAG)
        return TSmaschNettoRatioFeiertag;
      else
        return 0;
    }
    #endregion

    #region ----- Wartezeit -----
    /// <summary>
    /// Wartezeit (AblaufZt)
    /// </summary>
    public WertEinheit Wartezeit
    {
      get
      {
        if (this.wartezeit == null)
          return null;
        return new WertEinheit(this.wartezeit.Wert, this.wartezeit.AktEinheit);
      }
      set
      {
        if (value == null || value.AktEinheit == null)
        {
          this.wartezeit = value;
          return;
        }
        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
          throw new ApplicationException(Sprachtools.Translate( "Die Einheit ist ungültig. Die Wartezeit muss eine Einheit der Kategorie Zeit besitzen."));//@CSV

        if (this.wartezeit == null && value.Wert >= 0)
        {
          this.wartezeit = new WertEinheit(value.Wert, value.AktEinheit);
        }
        else if (this.wartezeit != null && value.Wert >= 0)
        {
          this.wartezeit = value;
        }
        else
          throw new ApplicationException(Sprachtools.Translate( "Es sind keine negativen Zeiten erlaubt."));//@CSV
      }
    }
    /// <summary>
    /// Gibt die Wartezeit im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeWartezeit
    {
      get
      {
        WertEinheit weWartezeit = Wartezeit;
        if (weWartezeit == null)
          weWartezeit = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));
        return weWartezeit;
      }
    }
    #endregion

    #region ----- Transportzeit -----
    /// <summary>
    /// Transportzeit (TE)
    /// </summary>
    public WertEinheit Transportzeit
    {
      get
      {
        if (this.transportzeit == null)
          return null;
        return new WertEinheit(this.transportzeit.Wert, this.transportzeit.AktEinheit);
      }
      set
      {
        if (value == null || value.AktEinheit == null)
        {
          this.transportzeit = value;
          return;
        }
        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
          throw new ApplicationException(Sprachtools.Translate( "Die Einheit ist ungültig. Die Transportzeit muss eine Einheit der Kategorie Zeit besitzen."));//@CSV

        if (this.transportzeit == null && value.Wert >= 0)
        {
          this.transportzeit = new WertEinheit(value.Wert, value.AktEinheit);
        }
        else if (this.transportzeit != null && value.Wert >= 0)
        {
          this.transportzeit = value;
        }
        else
          throw new ApplicationException(Sprachtools.Translate( "Es sind keine negativen Zeiten erlaubt."));//@CSV
      }
    }
    /// <summary>
    /// Gibt die Transportzeit im Objekt zurück. NIE null!
    /// </summary>
    public WertEinheit NullsafeTransportzeit
    {
      get
      {
        WertEinheit weTransportzeit = Transportzeit;
        if (weTransportzeit == null)
          weTransportzeit = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));
        return weTransportzeit;
      }
    }
    #endregion

    #region ----- AW-Zeit -----
    /// <summary>
    /// Schaltet die Berechnung der TSmaschNetto ein/aus welche zur Berechnung der verschiedenen AW Zeiten verwendet wird als Abmin für die Betriebszeiten.
    /// </summary>
    public bool TSMaschNettoEnabled
    {
      get { return tsMaschNettoEnabled; }
      set { tsMaschNettoEnabled = value; }
    }
    #endregion
  }

}
