/*
 * Recomputes the whole machine-hour-rate form from its input boxes and writes every derived value
 * back into the result boxes. TextboxZuweisung can first copy fixed-asset figures from the shared
 * daten object, once only. It then runs a fixed chain: usage time, calculatory and balance-sheet
 * fixed cost totals, variable cost sums, hourly rates and per-minute rates. Each step reads boxes
 * filled by earlier steps, so the statements must keep this order. All arithmetic lives in
 * MaschinenstundensatzrechnungFormeln; this method only moves box values into and out of it.
 * Dispose releases the form's component container.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
    public partial class MaschinenstundensatzrechnungFormular : FenvitoDialog
    {
        /// <summary>
        /// May be called repeatedly; each call recomputes every output from the current box values,
        /// and apart from the daten flag nothing depends on earlier calls.
        /// </summary>
        private void TextboxZuweisung()
        {
            // The asset values overwrite the user's inputs only while this flag is set. Clearing
            // it afterwards means later recalculations keep what the user has typed instead of
            // reloading the asset data.
            if (daten.AnlagengutDatenÜbernehmen)
            {
                tbNutzungsdauerKalkulatorisch.Value = daten.NutzungsdauerKalkulatorisch;
                tbNutzungsdauerBilanziell.Value = daten.NutzungsdauerBilanziell;
                tbAnschaffungsjahr.Value = daten.Anschaffungsjahr;
                tbAnschaffungskosten.Value = daten.Anschaffungskosten;
                tbWiederbeschaffungskosten.Value = daten.Wiederbeschaffungskosten;
                tbSchrottwert.Value = daten.Schrottwert;
                tbZinssatz.Value = daten.Zinssatz;
                daten.AnlagengutDatenÜbernehmen = false;
            }



            // Setup and processing time come first because tbMaschinennutzungszeit is built from
            // both, and that usage time is passed to every fixed cost formula below. GetRüstzeit
            // takes hours per day before days, while GetBearbeitungszeit takes days before hours,
            // so keep each argument order as it is.
            tbRüsten.Value = MaschinenstundensatzrechnungFormeln.GetRüstzeit(tbRüstzeitStundenProTag.Value, tbLaufzeitRüstenTageProJahr.Value);
            tbBearbeiten.Value = MaschinenstundensatzrechnungFormeln.GetBearbeitungszeit(tbLaufzeitBearbeitenTageProJahr.Value, tbBearbeitungszeitStundenProTag.Value);
            tbMaschinennutzungszeit.Value = MaschinenstundensatzrechnungFormeln.GetNutzungszeit(tbRüsten.Value, tbBearbeiten.Value);

            // The calculatory branch is based on replacement cost, salvage value and calculatory
            // useful life, and its five components are summed just below.
            tbAbschreibungKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(tbWiederbeschaffungskosten.Value, tbSchrottwert.Value, tbNutzungsdauerKalkulatorisch.Value, tbMaschinennutzungszeit.Value);
            tbZinskostenKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetZinskostenKalkulatorisch(tbWiederbeschaffungskosten.Value, tbZinssatz.Value, tbMaschinennutzungszeit.Value);
            tbInstandhaltungskostenKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbMaschinennutzungszeit.Value);
            tbRaumkostenKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetRaumkosten(tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbMaschinennutzungszeit.Value);
            tbSonstigeKostenKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbMaschinennutzungszeit.Value);
            tbSummeFixeKostenKalkulatorischGesamt.Value = MaschinenstundensatzrechnungFormeln.GetSummeKalkulatorisch(tbAbschreibungKalkulatorischGesamt.Value, tbZinskostenKalkulatorischGesamt.Value, tbInstandhaltungskostenKalkulatorischGesamt.Value, tbRaumkostenKalkulatorischGesamt.Value, tbSonstigeKostenKalkulatorischGesamt.Value);

            // The balance-sheet branch is based on acquisition cost and balance-sheet useful life
            // instead. Maintenance, space and other costs use the same formulas and inputs as the
            // calculatory branch, so they come out equal in both columns. Remaining life depends
            // on AktuellesJahr and the acquisition year.
            tbRestnutzungsdauerBilanziell.Value = MaschinenstundensatzrechnungFormeln.GetRestnutzungsdauer(tbNutzungsdauerBilanziell.Value, AktuellesJahr, tbAnschaffungsjahr.Value);
            tbAbschreibungBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetAbschreibungBilanziell(tbAnschaffungskosten.Value, tbNutzungsdauerBilanziell.Value, tbMaschinennutzungszeit.Value);
            tbZinskostenBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetZinskostenBilanziell(tbAnschaffungskosten.Value, tbZinssatz.Value, tbMaschinennutzungszeit.Value);
            tbInstandhaltungskostenBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbMaschinennutzungszeit.Value);
            tbRaumkostenBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetRaumkosten(tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbMaschinennutzungszeit.Value);
            tbSonstigeKostenBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbMaschinennutzungszeit.Value);
            // GetSummeBilanziell receives space costs before maintenance costs, in a different
            // position from GetSummeKalkulatorisch, so match any edit to that method's own
            // parameter order.
            tbSummeFixeKostenBilanziellGesamt.Value = MaschinenstundensatzrechnungFormeln.GetSummeBilanziell(tbAbschreibungBilanziellGesamt.Value, tbZinskostenBilanziellGesamt.Value, tbRaumkostenBilanziellGesamt.Value, tbInstandhaltungskostenBilanziellGesamt.Value, tbSonstigeKostenBilanziellGesamt.Value);

            // Variable costs for setup and processing are built from consumption and price, then
            // combined with other hourly costs. None of these inputs depend on the usage time.
            tbEnergiekostenRüstzeitVariableKosten.Value = MaschinenstundensatzrechnungFormeln.GetEnergiekostenRüstzeit(tbStromverbrauchRüstzeitVariableKosten.Value, tbStromkostenRüstzeitVariableKosten.Value);
            tbEnergiekostenBearbeitungszeitVariableKosten.Value = MaschinenstundensatzrechnungFormeln.GetEnergiekostenBearbeitungszeit(tbStromverbrauchBearbeitungszeitVariableKosten.Value, tbStromkostenBearbeitungszeitVariableKosten.Value);
            tbSummeVariableKostenRüsten.Value = MaschinenstundensatzrechnungFormeln.GetVariableKostenRüstzeit(tbEnergiekostenRüstzeitVariableKosten.Value, tbSonstigeKostenProStundeRüstzeitVariableKosten.Value);
            tbSummeVariableKostenBearbeiten.Value = MaschinenstundensatzrechnungFormeln.GetVariableKostenBearbeitungszeit(tbEnergiekostenBearbeitungszeitVariableKosten.Value, tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value);

            // The rate section repeats the same fixed total in both the setup and processing
            // columns, and the same variable sum in both the calculatory and balance-sheet rows.
            // So only the fixed part differs between the two valuation methods.
            tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Value = tbSummeFixeKostenKalkulatorischGesamt.Value;
            tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Value = tbSummeFixeKostenBilanziellGesamt.Value;
            tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Value = tbSummeFixeKostenKalkulatorischGesamt.Value;
            tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Value = tbSummeFixeKostenBilanziellGesamt.Value;
            tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Value = tbSummeVariableKostenRüsten.Value;
            tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Value = tbSummeVariableKostenRüsten.Value;
            tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Value = tbSummeVariableKostenBearbeiten.Value;
            tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Value = tbSummeVariableKostenBearbeiten.Value;


            // Each hourly rate combines the fixed and variable sums copied just above, so those
            // copies must be made before these calls.
            tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzRüstzeitKalkulatorisch(tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Value, tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Value);
            tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzRüstzeitBilanziell(tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Value, tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Value);
            tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Value, tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Value);
            tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitBilanziell(tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Value, tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Value);

            // Minute rates are derived only from the hourly rates computed in the previous block,
            // so they must follow it.
            tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzRüstzeitKalkulatorisch(tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Value);
            tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzRüstzeitBilanziell(tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Value);
            tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Value);
            tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Value = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitBilanziell(tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Value);


        }

        /// <summary>
        /// When disposing is true, meaning the call comes from Dispose rather than a finalizer, the
        /// designer's component container is released. The base call then disposes the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null when the form holds no designer-managed components, hence the
            // check before disposing it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
