/*
 * Fills a cost-rate dialog with one machine's planning data and returns the entered and computed
 * values as a MaschinenstundensatzWerte snapshot. The constructor copies the fields of a
 * MaschinenstundensatzrechnungDaten object into the text boxes, raises TextboxZuweisungAufrufFlag,
 * and calls TextboxZuweisung. It then hooks two electricity-price handlers and shows or hides the
 * asset-takeover checkbox. Reading the Werte property later picks the calculatory or balance-sheet
 * minute rates by radio button, gathers the raw inputs, and sets WerteÜbernehmen as a side effect.
 * The daten reference, AktuellesJahr and the two flags are the state the form's members share.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{

  public partial class MaschinenstundensatzrechnungFormular : FenvitoDialog
  {
    #region Componenten
    /// <summary>
    /// Starts false and is neither read nor changed by the constructor or the two properties here.
    /// </summary>
    bool messageboxflag = false;
    /// <summary>
    /// Starts false and is set to true in the constructor just before TextboxZuweisung is called,
    /// so that call always sees it as true.
    /// </summary>
    bool TextboxZuweisungAufrufFlag = false;
    /// <summary>
    /// Holds the object passed to the constructor. Besides supplying the initial box values, it
    /// decides whether cbAnlagengutÜbernehmen is shown.
    /// </summary>
    MaschinenstundensatzrechnungDaten daten;
    /// <summary>
    /// Copied once from daten.AktuellesJahr in the constructor and never refreshed afterwards. If
    /// the data object's year changes later, this field keeps the old value.
    /// </summary>
    int AktuellesJahr;

    private GroupBox BearbeitszeitGroupBox;
    private GroupBox BearbeitungszeitGroupBox;
    private GroupBox RüstzeitGroupBox;
    private FenvitoTabControl tcMaschinenstundensatzrechnung;
    private TabPage tabMaschinennutzungszeit;
    private TabPage tabVariableKosten;
    private FenvitoLabel EnergiekostenRüstzeit;
    private GroupBox groupBox1;
    private FenvitoLabel EnergiekostenBearbeitungszeit;
    private GroupBox groupBox2;
    private GroupBox groupBox3;
    private GroupBox groupBox4;
    private FenvitoLabel LaBearbeitungstageProJahrZeiteinheit;
    private FenvitoLabel LaRüsttageProJahrZeiteinheit;
    private TabPage tabFixeKosten;
    private GroupBox groupBox14;
    private GroupBox groupBox15;
    private GroupBox groupBox16;
    private FenvitoLabel LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit;
    private DecimalTextBox tbSonstigeKostenProStundeRüstzeitVariableKosten;
    private FenvitoLabel SonstigeKostenProStundeRüstzeitVariableKosten;
    private FenvitoLabel SonstigeKostenRüstzeitVariableKosten;
    private FenvitoLabel LaStromkostenRüstzeitVariableKostenMandantenwährung;
    private FenvitoLabel LaStromverbrauchRüstzeitVariableKostenEinheit;
    private DecimalTextBox tbStromkostenRüstzeitVariableKosten;
    private DecimalTextBox tbStromverbrauchRüstzeitVariableKosten;
    private FenvitoLabel StromkostenRüstzeitVariableKosten;
    private FenvitoLabel StromverbrauchRüstzeitVariableKosten;
    private FenvitoLabel LaStromkostenBearbeitungszeitVariableKostenMandantenwährung;
    private FenvitoLabel LaStromverbrauchBearbeitungszeitVariableKostenEinheit;
    private DecimalTextBox tbStromkostenBearbeitungszeitVariableKosten;
    private DecimalTextBox tbStromverbrauchBearbeitungszeitVariableKosten;
    private FenvitoLabel StromkostenBearbeitungszeitVariableKosten;
    private FenvitoLabel StromverbrauchBearbeitungszeitVariableKosten;
    private FenvitoLabel SonstigeKostenBearbeitungszeitVariableKosten;
    private FenvitoLabel LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit;
    private DecimalTextBox tbSonstigeKostenProStundeBearbeitungszeitVariableKosten;
    private FenvitoLabel SonstigeKostenProStundeBearbeitungszeitVariableKosten;
    private GroupBox groupBox17;
    private GroupBox groupBox18;
    private GroupBox groupBox6;
    private GroupBox groupBox5;
    private GroupBox groupBox12;
    private GroupBox groupBox11;
    private FenvitoLabel LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbSonstigeKostenBilanziellGesamt;
    private FenvitoLabel LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbSonstigeKostenKalkulatorischGesamt;
    private FenvitoLabel LaSonstigeKostenProJahrMandantenwährung;
    private DecimalTextBox tbSonstigeKostenProJahr;
    private FenvitoLabel SonstigeKostenProJahr;
    private FenvitoLabel label1;
    private GroupBox groupBox9;
    private FenvitoLabel LaRaumkostenBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbRaumkostenBilanziellGesamt;
    private FenvitoLabel LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbRaumkostenKalkulatorischGesamt;
    private FenvitoLabel LaFlächenbedarfFlächeneinheit;
    private DecimalTextBox tbFlächenbedarf;
    private FenvitoLabel Flächenbedarf;
    private FenvitoLabel Raumkosten;
    private GroupBox groupBox8;
    private FenvitoLabel LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbInstandhaltungskostenBilanziellGesamt;
    private FenvitoLabel LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbInstandhaltungskostenKalkulatorischGesamt;
    private FenvitoLabel LaInstandhaltungskostenProJahrMandantenwährung;
    private FenvitoLabel InstandhaltungskostenProJahr;
    private DecimalTextBox tbInstandhaltungskostenProJahr;
    private FenvitoLabel Instandhaltungskosten;
    private GroupBox groupBox7;
    private FenvitoLabel LaZinskostenBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbZinskostenBilanziellGesamt;
    private FenvitoLabel LaZinskostenKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbZinskostenKalkulatorischGesamt;
    private FenvitoLabel Zinssatz;
    private FenvitoLabel LaZinssatzProzent;
    private DecimalTextBox tbZinssatz;
    private FenvitoLabel Zinskosten;
    private FenvitoLabel LaAbschreibungBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbAbschreibungBilanziellGesamt;
    private FenvitoLabel LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbAbschreibungKalkulatorischGesamt;
    private FenvitoLabel LaSchrottwertMandantenwährung;
    private DecimalTextBox tbSchrottwert;
    private FenvitoLabel Schrottwert;
    private FenvitoLabel RestabschreibungsdauerBilanziell;
    private FenvitoLabel LaRestabschreibungsdauerBilanziellJahre;
    private FenvitoLabel LaAnschaffungskostenMandantenwährung;
    private FenvitoLabel Wiederbeschaffungskosten;
    private DecimalTextBox tbWiederbeschaffungskosten;
    private FenvitoLabel LaWiederbeschaffungskostenMandantenwährung;
    private FenvitoLabel Anschaffungsjahr;
    private DecimalTextBox tbAnschaffungskosten;
    /// <summary>
    /// Years such as the purchase year and the service lives use IntegerTextBox, while amounts,
    /// rates and times use DecimalTextBox. Their Value properties are therefore assigned from and
    /// copied into differently typed members.
    /// </summary>
    private IntegerTextBox tbAnschaffungsjahr;
    private FenvitoLabel Anschaffungskosten;
    private FenvitoLabel Abschreibung;
    private FenvitoLabel Nutzungsdauer;
    private FenvitoLabel LaAbschreibungsdauerKalkulatorischJahre;
    private FenvitoLabel Kalkulatorisch;
    private FenvitoLabel Bilanziell;
    private FenvitoLabel LaAbschreibungsdauerBilanziellJahre;
    private GroupBox groupBox10;
    private FenvitoLabel LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenBilanziellGesamt;
    private FenvitoLabel LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenKalkulatorischGesamt;
    private FenvitoLabel SummeFixeKosten;
    private GroupBox groupBox19;
    private GroupBox groupBox20;
    private System.ComponentModel.IContainer components;
    private FenvitoLabel LaufzeitProJahrBearbeitungszeit;
    private FenvitoLabel LaufzeitProJahrRüstzeit;
    private GroupBox groupBox21;
    private GroupBox groupBox22;
    private FenvitoLabel LaMietpreisMandantenwährungProFlächeneinheit;
    private FenvitoLabel LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit;
    private DecimalTextBox tbEnergiekostenBearbeitungszeitVariableKosten;
    private FenvitoLabel EnergiekostenBearbeitungszeitVariableKosten;
    private FenvitoLabel LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit;
    private DecimalTextBox tbEnergiekostenRüstzeitVariableKosten;
    private FenvitoLabel EnergiekostenRüstzeitVariableKosten;
    private FenvitoLabel Bearbeiten;
    private DecimalTextBox tbBearbeiten;
    private FenvitoLabel BearbeitungszeitProSchicht;
    private FenvitoLabel LaBearbeitenZeiteinheit;
    private FenvitoLabel LaBearbeitungszeitProTag;
    private FenvitoLabel LaRüstenZeiteinheit;
    private DecimalTextBox tbRüsten;
    private FenvitoLabel Rüsten;
    private FenvitoLabel LaRüstzeitProTag;
    private FenvitoLabel RüstzeitProTag;
    private GroupBox GroupBoxBearbeitenVariableKosten;
    private FenvitoLabel LaSummeVariableKostenBearbeitenMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenBearbeiten;
    private FenvitoLabel SummeVariableKostenBearbeiten;
    private GroupBox GroupBoxRüstenVariableKosten;
    private FenvitoLabel LaSummeVariableKostenRüstenMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenRüsten;
    private FenvitoLabel SummeVariableKostenRüsten;
    private GroupBox GroupBoxBearbeitenMaschinenstundensatz;
    private FenvitoLabel LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel MaschinenminutensatzBearbeitenMaschinenstundensatz;
    private FenvitoLabel MaschinenstundensatzBearbeitenMaschinenstundensatz;
    private FenvitoLabel SummeVariableKostenBearbeitenMaschinenstundensatz;
    private FenvitoLabel SummeFixeKostenBearbeitenMaschinenstundensatz;
    private FenvitoLabel KalkulatorischBearbeitenMaschinenstundensatz;
    private FenvitoLabel BilanziellBearbeitenMaschinenstundensatz;
    private GroupBox GroupBoxRüstenMaschinenstundensatz;
    private FenvitoLabel LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz;
    private FenvitoLabel LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
    private DecimalTextBox tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz;
    private FenvitoLabel MaschinenminutensatzRüstenMaschinenstundensatz;
    private FenvitoLabel MaschinenstundensatzRüstenMaschinenstundensatz;
    private FenvitoLabel SummeVariableKostenRüstenMaschinenstundensatz;
    private FenvitoLabel SummeFixeKostenRüstenMaschinenstundensatz;
    private FenvitoLabel KalkulatorischRüstenMaschinenstundensatz;
    private FenvitoLabel BilanziellRüstenMaschinenstundensatz;
    private DecimalTextBox tbMaschinennutzungszeit;
    private FenvitoLabel Maschinennutzungszeit;
    private FenvitoLabel LaMaschinennutzungszeitZeiteinheit;
    private GroupBox groupBox13;
    private GroupBox groupBox25;
    private FenvitoLabel label3;
    private GroupBox groupBox23;
    private GroupBox groupBox24;
    private RadioButton raKalkulatorisch;
    private RadioButton raBilanziell;
    private CheckBox cbAnlagengutÜbernehmen;
    private TabPage tabMaschinenkostensatz;
    private FenvitoLabel label2;
    /// <summary>
    /// These four boxes hold the running time. Bearbeiten days per year and Rüsten days per year
    /// both start from the same daten.LaufzeitTageProJahr, while hours per day come from separate
    /// sources for Rüsten and Bearbeiten.
    /// </summary>
    private DecimalTextBox tbLaufzeitBearbeitenTageProJahr;
    private DecimalTextBox tbBearbeitungszeitStundenProTag;
    private DecimalTextBox tbRüstzeitStundenProTag;
    private DecimalTextBox tbLaufzeitRüstenTageProJahr;
    /// <summary>
    /// Filled from daten.Mietpreis in the constructor. The Werte getter does not copy this box into
    /// the returned snapshot.
    /// </summary>
    private DecimalTextBox tbRaumkostensatzProMonat;
    private FenvitoLabel Raumkostensatz;
    private IntegerTextBox tbNutzungsdauerBilanziell;
    private IntegerTextBox tbNutzungsdauerKalkulatorisch;
    private IntegerTextBox tbRestnutzungsdauerBilanziell;
    private FenvitoLabel label4;

    // variablen für eine eventuelle Zuweisung der maschinenkostensätze
    bool werteÜbernehmen = false;
    /// <summary>
    /// Becomes true as soon as Werte is read, because the getter assigns it. A caller can use it to
    /// tell whether a snapshot was ever taken. The setter also lets the caller reset it.
    /// </summary>
    public bool WerteÜbernehmen
    {
      get
      {
        return werteÜbernehmen;
      }
      set
      {
        werteÜbernehmen = value;
      }
    }

    /// <summary>
    /// Builds a new MaschinenstundensatzWerte on every read from the current box values, so two
    /// reads taken before and after an edit can differ. The getter also sets WerteÜbernehmen to
    /// true, so even a read used only for inspection counts as a takeover.
    /// </summary>
    public MaschinenstundensatzWerte Werte
    {
      get
      {
        MaschinenstundensatzWerte werte = new MaschinenstundensatzWerte();
        // The radio buttons choose which pair of minute rates is returned. For example, with
        // raKalkulatorisch checked, a calculatory Rüsten minute rate of 0.85 and a Bearbeiten
        // minute rate of 1.20, Ta becomes 0.85 and Ts becomes 1.20. If neither button is checked,
        // Ta and Ts stay at whatever the new object set them to.
        if (raKalkulatorisch.Checked == true)
        {
          // The Rüsten rate goes to Ta and the Bearbeiten rate goes to Ts; the same mapping is
          // used in the balance-sheet branch below.
          werte.Ta = tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Value;
          werte.Ts = tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Value;
        }
        else if (raBilanziell.Checked == true)
        {
          // Same Rüsten-to-Ta and Bearbeiten-to-Ts mapping as the calculatory branch, but read
          // from the balance-sheet minute-rate boxes.
          werte.Ta = tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Value;
          werte.Ts = tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Value;
        }
        // From here on, the values are copied regardless of which radio button is checked, so both
        // service lives always travel with the snapshot.
        werte.NutzungsdauerKalkulatorisch = tbNutzungsdauerKalkulatorisch.Value;
        werte.NutzungsdauerBilanziell = tbNutzungsdauerBilanziell.Value;
        werte.Anschaffungsjahr = tbAnschaffungsjahr.Value;
        werte.Anschaffungskosten = tbAnschaffungskosten.Value;
        werte.Wiederbeschaffungskosten = tbWiederbeschaffungskosten.Value;
        werte.Schrottwert = tbSchrottwert.Value;
        werte.Zinssatz = tbZinssatz.Value;

        // This is set in the middle of building the object. It has already happened by the time
        // the returned snapshot reaches the caller.
        WerteÜbernehmen = true;

        // Laufzeit is read only from the Bearbeiten days-per-year box. A differing value in
        // tbLaufzeitRüstenTageProJahr does not reach the snapshot. Rüstzeit and Bearbeitungszeit
        // are the hours-per-day boxes.
        werte.Laufzeit = tbLaufzeitBearbeitenTageProJahr.Value;
        werte.Rüstzeit = tbRüstzeitStundenProTag.Value;
        werte.Bearbeitungszeit = tbBearbeitungszeitStundenProTag.Value;

        // Of the fixed-cost inputs, only the yearly maintenance, the floor area and the yearly
        // other costs are passed on. The room-cost rate and the computed totals are not included.
        werte.InstandhaltungskostenProJahr = tbInstandhaltungskostenProJahr.Value;
        werte.Flächenbedarf = tbFlächenbedarf.Value;
        werte.SonstigeKostenProJahr = tbSonstigeKostenProJahr.Value;

        // Only consumption and hourly other costs are taken from the variable-cost inputs. The two
        // electricity-price boxes are not copied into the snapshot.
        werte.StromverbrauchRüsten = tbStromverbrauchRüstzeitVariableKosten.Value;
        werte.StromverbrauchBearbeiten = tbStromverbrauchBearbeitungszeitVariableKosten.Value;
        werte.SonstigeKostenProStundeRüsten = tbSonstigeKostenProStundeRüstzeitVariableKosten.Value;
        werte.SonstigeKostenProStundeBearbeiten = tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value;

        return werte;
      }
    }
    #endregion

    /// <summary>
    /// The caller must pass a populated data object, because its members are dereferenced straight
    /// away without a null check. The Wert sub-objects must not be null either.
    /// </summary>
    public MaschinenstundensatzrechnungFormular(MaschinenstundensatzrechnungDaten daten)
    {
      // Set before InitializeComponent, so the help-topic type is already in place while the
      // controls are being built.
      HandBuchTyp = HandBuchTyp.Maschinen_Maschinenstundensatzberechnung_Arbeitsmittel_Material;
      // The control fields are only declared in this class and start out null. Every Value
      // assignment below depends on this call having created them first.
      InitializeComponent();

      // Kept for later use after construction; all following assignments read from this same
      // parameter.
      this.daten = daten;
      tbRüstzeitStundenProTag.Value = daten.RüststundenProTag.Wert;
      tbLaufzeitRüstenTageProJahr.Value = daten.LaufzeitTageProJahr.Wert;
      tbBearbeitungszeitStundenProTag.Value = daten.BearbeitungsstundenProTag.Wert;
      tbLaufzeitBearbeitenTageProJahr.Value = daten.LaufzeitTageProJahr.Wert;

      // The fixed-cost inputs are taken over one by one from the data object. There is no checking
      // or rounding here beyond what the boxes' Value setters do.
      tbWiederbeschaffungskosten.Value = daten.Wiederbeschaffungskosten;
      tbSchrottwert.Value = daten.Schrottwert;
      tbNutzungsdauerKalkulatorisch.Value = daten.NutzungsdauerKalkulatorisch;
      tbZinssatz.Value = daten.Zinssatz;
      tbInstandhaltungskostenProJahr.Value = daten.InstandhaltungskostenProJahr;
      tbFlächenbedarf.Value = daten.Flächenbedarf.Wert;
      tbRaumkostensatzProMonat.Value = daten.Mietpreis;
      tbSonstigeKostenProJahr.Value = daten.SonstigeKostenProJahrFixeKosten;
      tbNutzungsdauerBilanziell.Value = daten.NutzungsdauerBilanziell;
      // The year is stored in a field rather than a box, so it is not visible or editable in the
      // form.
      AktuellesJahr = daten.AktuellesJahr;
      tbAnschaffungsjahr.Value = daten.Anschaffungsjahr;
      tbAnschaffungskosten.Value = daten.Anschaffungskosten;
      tbStromverbrauchRüstzeitVariableKosten.Value = daten.StromverbrauchRüstzeit;
      // The same daten.Stromkosten value is shown both here for Rüsten and again for Bearbeiten
      // below. The two boxes can be edited apart afterwards.
      tbStromkostenRüstzeitVariableKosten.Value = daten.Stromkosten;
      tbStromverbrauchBearbeitungszeitVariableKosten.Value = daten.StromverbrauchBearbeitungszeit;
      tbStromkostenBearbeitungszeitVariableKosten.Value = daten.Stromkosten;
      tbSonstigeKostenProStundeRüstzeitVariableKosten.Value = daten.SonstigeKostenProStundeRüstzeit;
      tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value = daten.SonstigeKostenProStundeBearbeitungszeit;
      // This must stay before the TextboxZuweisung call so that the call runs with the flag
      // already raised.
      TextboxZuweisungAufrufFlag = true;
      // Runs once, after every input box has been filled. Moving it above the assignments would
      // make it work on boxes that do not yet hold the loaded values.
      TextboxZuweisung();

      // EventHandler neu zuweisen
      tbStromkostenRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenRüstzeitVariableKosten_TextChanged);
      // Both electricity-price handlers are attached to Validating with the CancelEventHandler
      // signature, not to TextChanged. They therefore run when the box validates on losing focus,
      // not on each keystroke. Because they are attached after the values are loaded, the initial
      // assignments above do not depend on them.
      tbStromkostenBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenBearbeitungszeitVariableKosten_TextChanged);

      // The checkbox is shown only when the data object reports that the asset-accounting values
      // differ from the machine values. Otherwise it is hidden explicitly, so its visibility
      // always reflects this check at construction time.
      if (daten.AbweichendeAnlagenbuchhaltungWerteVonMaschinenWerten())
      {
        cbAnlagengutÜbernehmen.Visible = true;
      }
      else
      {
        cbAnlagengutÜbernehmen.Visible = false;
      }

    }
  }
}
