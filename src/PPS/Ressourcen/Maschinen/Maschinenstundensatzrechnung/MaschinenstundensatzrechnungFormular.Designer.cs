using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	/// <summary>
	/// The designer part the first commit lacks: it creates the controls the dialog's code uses,
	/// lays them out plainly (on their tabs, each input and result box in a row with its name and
	/// unit) and wires the recalculation handlers of the other pieces.
	/// </summary>
	public partial class MaschinenstundensatzrechnungFormular
	{
		private void InitializeComponent()
		{
			this.BearbeitszeitGroupBox = new GroupBox();
			this.BearbeitungszeitGroupBox = new GroupBox();
			this.RüstzeitGroupBox = new GroupBox();
			this.tcMaschinenstundensatzrechnung = new FenvitoTabControl();
			this.tabMaschinennutzungszeit = new TabPage();
			this.tabVariableKosten = new TabPage();
			this.EnergiekostenRüstzeit = new FenvitoLabel();
			this.groupBox1 = new GroupBox();
			this.EnergiekostenBearbeitungszeit = new FenvitoLabel();
			this.groupBox2 = new GroupBox();
			this.groupBox3 = new GroupBox();
			this.groupBox4 = new GroupBox();
			this.LaBearbeitungstageProJahrZeiteinheit = new FenvitoLabel();
			this.LaRüsttageProJahrZeiteinheit = new FenvitoLabel();
			this.tabFixeKosten = new TabPage();
			this.groupBox14 = new GroupBox();
			this.groupBox15 = new GroupBox();
			this.groupBox16 = new GroupBox();
			this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit = new FenvitoLabel();
			this.tbSonstigeKostenProStundeRüstzeitVariableKosten = new DecimalTextBox();
			this.SonstigeKostenProStundeRüstzeitVariableKosten = new FenvitoLabel();
			this.SonstigeKostenRüstzeitVariableKosten = new FenvitoLabel();
			this.LaStromkostenRüstzeitVariableKostenMandantenwährung = new FenvitoLabel();
			this.LaStromverbrauchRüstzeitVariableKostenEinheit = new FenvitoLabel();
			this.tbStromkostenRüstzeitVariableKosten = new DecimalTextBox();
			this.tbStromverbrauchRüstzeitVariableKosten = new DecimalTextBox();
			this.StromkostenRüstzeitVariableKosten = new FenvitoLabel();
			this.StromverbrauchRüstzeitVariableKosten = new FenvitoLabel();
			this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung = new FenvitoLabel();
			this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit = new FenvitoLabel();
			this.tbStromkostenBearbeitungszeitVariableKosten = new DecimalTextBox();
			this.tbStromverbrauchBearbeitungszeitVariableKosten = new DecimalTextBox();
			this.StromkostenBearbeitungszeitVariableKosten = new FenvitoLabel();
			this.StromverbrauchBearbeitungszeitVariableKosten = new FenvitoLabel();
			this.SonstigeKostenBearbeitungszeitVariableKosten = new FenvitoLabel();
			this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit = new FenvitoLabel();
			this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten = new DecimalTextBox();
			this.SonstigeKostenProStundeBearbeitungszeitVariableKosten = new FenvitoLabel();
			this.groupBox17 = new GroupBox();
			this.groupBox18 = new GroupBox();
			this.groupBox6 = new GroupBox();
			this.groupBox5 = new GroupBox();
			this.groupBox12 = new GroupBox();
			this.groupBox11 = new GroupBox();
			this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbSonstigeKostenBilanziellGesamt = new DecimalTextBox();
			this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbSonstigeKostenKalkulatorischGesamt = new DecimalTextBox();
			this.LaSonstigeKostenProJahrMandantenwährung = new FenvitoLabel();
			this.tbSonstigeKostenProJahr = new DecimalTextBox();
			this.SonstigeKostenProJahr = new FenvitoLabel();
			this.label1 = new FenvitoLabel();
			this.groupBox9 = new GroupBox();
			this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbRaumkostenBilanziellGesamt = new DecimalTextBox();
			this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbRaumkostenKalkulatorischGesamt = new DecimalTextBox();
			this.LaFlächenbedarfFlächeneinheit = new FenvitoLabel();
			this.tbFlächenbedarf = new DecimalTextBox();
			this.Flächenbedarf = new FenvitoLabel();
			this.Raumkosten = new FenvitoLabel();
			this.groupBox8 = new GroupBox();
			this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbInstandhaltungskostenBilanziellGesamt = new DecimalTextBox();
			this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbInstandhaltungskostenKalkulatorischGesamt = new DecimalTextBox();
			this.LaInstandhaltungskostenProJahrMandantenwährung = new FenvitoLabel();
			this.InstandhaltungskostenProJahr = new FenvitoLabel();
			this.tbInstandhaltungskostenProJahr = new DecimalTextBox();
			this.Instandhaltungskosten = new FenvitoLabel();
			this.groupBox7 = new GroupBox();
			this.LaZinskostenBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbZinskostenBilanziellGesamt = new DecimalTextBox();
			this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbZinskostenKalkulatorischGesamt = new DecimalTextBox();
			this.Zinssatz = new FenvitoLabel();
			this.LaZinssatzProzent = new FenvitoLabel();
			this.tbZinssatz = new DecimalTextBox();
			this.Zinskosten = new FenvitoLabel();
			this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbAbschreibungBilanziellGesamt = new DecimalTextBox();
			this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbAbschreibungKalkulatorischGesamt = new DecimalTextBox();
			this.LaSchrottwertMandantenwährung = new FenvitoLabel();
			this.tbSchrottwert = new DecimalTextBox();
			this.Schrottwert = new FenvitoLabel();
			this.RestabschreibungsdauerBilanziell = new FenvitoLabel();
			this.LaRestabschreibungsdauerBilanziellJahre = new FenvitoLabel();
			this.LaAnschaffungskostenMandantenwährung = new FenvitoLabel();
			this.Wiederbeschaffungskosten = new FenvitoLabel();
			this.tbWiederbeschaffungskosten = new DecimalTextBox();
			this.LaWiederbeschaffungskostenMandantenwährung = new FenvitoLabel();
			this.Anschaffungsjahr = new FenvitoLabel();
			this.tbAnschaffungskosten = new DecimalTextBox();
			this.tbAnschaffungsjahr = new IntegerTextBox();
			this.Anschaffungskosten = new FenvitoLabel();
			this.Abschreibung = new FenvitoLabel();
			this.Nutzungsdauer = new FenvitoLabel();
			this.LaAbschreibungsdauerKalkulatorischJahre = new FenvitoLabel();
			this.Kalkulatorisch = new FenvitoLabel();
			this.Bilanziell = new FenvitoLabel();
			this.LaAbschreibungsdauerBilanziellJahre = new FenvitoLabel();
			this.groupBox10 = new GroupBox();
			this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenBilanziellGesamt = new DecimalTextBox();
			this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenKalkulatorischGesamt = new DecimalTextBox();
			this.SummeFixeKosten = new FenvitoLabel();
			this.groupBox19 = new GroupBox();
			this.groupBox20 = new GroupBox();
			this.components = new System.ComponentModel.Container();
			this.LaufzeitProJahrBearbeitungszeit = new FenvitoLabel();
			this.LaufzeitProJahrRüstzeit = new FenvitoLabel();
			this.groupBox21 = new GroupBox();
			this.groupBox22 = new GroupBox();
			this.LaMietpreisMandantenwährungProFlächeneinheit = new FenvitoLabel();
			this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit = new FenvitoLabel();
			this.tbEnergiekostenBearbeitungszeitVariableKosten = new DecimalTextBox();
			this.EnergiekostenBearbeitungszeitVariableKosten = new FenvitoLabel();
			this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit = new FenvitoLabel();
			this.tbEnergiekostenRüstzeitVariableKosten = new DecimalTextBox();
			this.EnergiekostenRüstzeitVariableKosten = new FenvitoLabel();
			this.Bearbeiten = new FenvitoLabel();
			this.tbBearbeiten = new DecimalTextBox();
			this.BearbeitungszeitProSchicht = new FenvitoLabel();
			this.LaBearbeitenZeiteinheit = new FenvitoLabel();
			this.LaBearbeitungszeitProTag = new FenvitoLabel();
			this.LaRüstenZeiteinheit = new FenvitoLabel();
			this.tbRüsten = new DecimalTextBox();
			this.Rüsten = new FenvitoLabel();
			this.LaRüstzeitProTag = new FenvitoLabel();
			this.RüstzeitProTag = new FenvitoLabel();
			this.GroupBoxBearbeitenVariableKosten = new GroupBox();
			this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenBearbeiten = new DecimalTextBox();
			this.SummeVariableKostenBearbeiten = new FenvitoLabel();
			this.GroupBoxRüstenVariableKosten = new GroupBox();
			this.LaSummeVariableKostenRüstenMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenRüsten = new DecimalTextBox();
			this.SummeVariableKostenRüsten = new FenvitoLabel();
			this.GroupBoxBearbeitenMaschinenstundensatz = new GroupBox();
			this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.MaschinenminutensatzBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.MaschinenstundensatzBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.SummeVariableKostenBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.SummeFixeKostenBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.KalkulatorischBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.BilanziellBearbeitenMaschinenstundensatz = new FenvitoLabel();
			this.GroupBoxRüstenMaschinenstundensatz = new GroupBox();
			this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz = new DecimalTextBox();
			this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new FenvitoLabel();
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz = new DecimalTextBox();
			this.MaschinenminutensatzRüstenMaschinenstundensatz = new FenvitoLabel();
			this.MaschinenstundensatzRüstenMaschinenstundensatz = new FenvitoLabel();
			this.SummeVariableKostenRüstenMaschinenstundensatz = new FenvitoLabel();
			this.SummeFixeKostenRüstenMaschinenstundensatz = new FenvitoLabel();
			this.KalkulatorischRüstenMaschinenstundensatz = new FenvitoLabel();
			this.BilanziellRüstenMaschinenstundensatz = new FenvitoLabel();
			this.tbMaschinennutzungszeit = new DecimalTextBox();
			this.Maschinennutzungszeit = new FenvitoLabel();
			this.LaMaschinennutzungszeitZeiteinheit = new FenvitoLabel();
			this.groupBox13 = new GroupBox();
			this.groupBox25 = new GroupBox();
			this.label3 = new FenvitoLabel();
			this.groupBox23 = new GroupBox();
			this.groupBox24 = new GroupBox();
			this.raKalkulatorisch = new RadioButton();
			this.raBilanziell = new RadioButton();
			this.cbAnlagengutÜbernehmen = new CheckBox();
			this.raKalkulatorisch.Text = "Kalkulatorisch";
			this.raKalkulatorisch.Checked = true;
			this.raBilanziell.Text = "Bilanziell";
			this.tabMaschinenkostensatz = new TabPage();
			this.label2 = new FenvitoLabel();
			this.tbLaufzeitBearbeitenTageProJahr = new DecimalTextBox();
			this.tbBearbeitungszeitStundenProTag = new DecimalTextBox();
			this.tbRüstzeitStundenProTag = new DecimalTextBox();
			this.tbLaufzeitRüstenTageProJahr = new DecimalTextBox();
			this.tbRaumkostensatzProMonat = new DecimalTextBox();
			this.Raumkostensatz = new FenvitoLabel();
			this.tbNutzungsdauerBilanziell = new IntegerTextBox();
			this.tbNutzungsdauerKalkulatorisch = new IntegerTextBox();
			this.tbRestnutzungsdauerBilanziell = new IntegerTextBox();
			this.label4 = new FenvitoLabel();
			this.tcMaschinenstundensatzrechnung.Dock = DockStyle.Fill;
			this.tcMaschinenstundensatzrechnung.TabPages.Add(this.tabMaschinennutzungszeit);
			this.tcMaschinenstundensatzrechnung.TabPages.Add(this.tabVariableKosten);
			this.tcMaschinenstundensatzrechnung.TabPages.Add(this.tabFixeKosten);
			this.tcMaschinenstundensatzrechnung.TabPages.Add(this.tabMaschinenkostensatz);
			this.tabMaschinennutzungszeit.Text = "Maschinennutzungszeit";
			this.tabVariableKosten.Text = "Variable Kosten";
			this.tabFixeKosten.Text = "Fixe Kosten";
			this.tabMaschinenkostensatz.Text = "Maschinenkostensatz";
			// Each page holds its boxes in rows (Zeile): the value's name, its box and unit, on the fixed costs and the
			// rates pages the imputed ("Kalkulatorisch") and the balance-sheet ("Bilanziell") column side by side.
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaRüstzeitProTag, this.LaBearbeitungszeitProTag })
				einheit.Text = "Stunden pro Tag";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaRüsttageProJahrZeiteinheit, this.LaBearbeitungstageProJahrZeiteinheit })
				einheit.Text = "Tage pro Jahr";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaRüstenZeiteinheit, this.LaBearbeitenZeiteinheit, this.LaMaschinennutzungszeitZeiteinheit })
				einheit.Text = "Stunden pro Jahr";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaStromverbrauchRüstzeitVariableKostenEinheit, this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit })
				einheit.Text = "kW";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaStromkostenRüstzeitVariableKostenMandantenwährung, this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung })
				einheit.Text = "€ pro kWh";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaAnschaffungskostenMandantenwährung, this.LaWiederbeschaffungskostenMandantenwährung,
				this.LaSchrottwertMandantenwährung, this.LaInstandhaltungskostenProJahrMandantenwährung, this.LaSonstigeKostenProJahrMandantenwährung })
				einheit.Text = "€";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaAbschreibungsdauerKalkulatorischJahre, this.LaAbschreibungsdauerBilanziellJahre, this.LaRestabschreibungsdauerBilanziellJahre })
				einheit.Text = "Jahre";
			this.LaZinssatzProzent.Text = "%";
			this.LaFlächenbedarfFlächeneinheit.Text = "m²";
			this.LaMietpreisMandantenwährungProFlächeneinheit.Text = "€ pro m² und Monat";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit, this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit,
				this.LaSummeVariableKostenRüstenMandantenwährungProZeit, this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit,
				this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit, this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit,
				this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit, this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit,
				this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit, this.LaZinskostenBilanziellGesamtMandantenwährungProZeit,
				this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit, this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit,
				this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit, this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit,
				this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit, this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit,
				this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit, this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit,
				this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit,
				this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit,
				this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit,
				this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit,
				this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit,
				this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit })
				einheit.Text = "€ pro Stunde";
			foreach (FenvitoLabel einheit in new FenvitoLabel[] { this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit,
				this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit, this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit,
				this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit })
				einheit.Text = "€ pro Minute";
			foreach (FenvitoLabel spalte in new FenvitoLabel[] { this.Kalkulatorisch, this.KalkulatorischRüstenMaschinenstundensatz, this.KalkulatorischBearbeitenMaschinenstundensatz })
				spalte.Text = "Kalkulatorisch";
			foreach (FenvitoLabel spalte in new FenvitoLabel[] { this.Bilanziell, this.BilanziellRüstenMaschinenstundensatz, this.BilanziellBearbeitenMaschinenstundensatz })
				spalte.Text = "Bilanziell";

			int y = Gruppe(this.tabMaschinennutzungszeit, this.RüstzeitGroupBox, "Rüstzeit", 8, 3);
			Zeile(this.RüstzeitGroupBox, 0, this.RüstzeitProTag, "Ø Rüstzeit", this.tbRüstzeitStundenProTag, this.LaRüstzeitProTag);
			Zeile(this.RüstzeitGroupBox, 1, this.LaufzeitProJahrRüstzeit, "Ø Laufzeit", this.tbLaufzeitRüstenTageProJahr, this.LaRüsttageProJahrZeiteinheit);
			Zeile(this.RüstzeitGroupBox, 2, this.Rüsten, "Rüstzeit", this.tbRüsten, this.LaRüstenZeiteinheit);
			y = Gruppe(this.tabMaschinennutzungszeit, this.BearbeitungszeitGroupBox, "Bearbeitungszeit", y, 3);
			Zeile(this.BearbeitungszeitGroupBox, 0, this.BearbeitungszeitProSchicht, "Ø Bearbeitungszeit", this.tbBearbeitungszeitStundenProTag, this.LaBearbeitungszeitProTag);
			Zeile(this.BearbeitungszeitGroupBox, 1, this.LaufzeitProJahrBearbeitungszeit, "Ø Laufzeit", this.tbLaufzeitBearbeitenTageProJahr, this.LaBearbeitungstageProJahrZeiteinheit);
			Zeile(this.BearbeitungszeitGroupBox, 2, this.Bearbeiten, "Bearbeitungszeit", this.tbBearbeiten, this.LaBearbeitenZeiteinheit);
			Gruppe(this.tabMaschinennutzungszeit, this.BearbeitszeitGroupBox, "Maschinennutzungszeit", y, 1);
			Zeile(this.BearbeitszeitGroupBox, 0, this.Maschinennutzungszeit, "Maschinennutzungszeit", this.tbMaschinennutzungszeit, this.LaMaschinennutzungszeitZeiteinheit);

			y = Gruppe(this.tabVariableKosten, this.GroupBoxRüstenVariableKosten, "Variable Kosten beim Rüsten", 8, 5);
			Zeile(this.GroupBoxRüstenVariableKosten, 0, this.StromverbrauchRüstzeitVariableKosten, "Ø Stromverbrauch", this.tbStromverbrauchRüstzeitVariableKosten, this.LaStromverbrauchRüstzeitVariableKostenEinheit);
			Zeile(this.GroupBoxRüstenVariableKosten, 1, this.StromkostenRüstzeitVariableKosten, "Stromkosten", this.tbStromkostenRüstzeitVariableKosten, this.LaStromkostenRüstzeitVariableKostenMandantenwährung);
			Zeile(this.GroupBoxRüstenVariableKosten, 2, this.EnergiekostenRüstzeitVariableKosten, "Energiekosten", this.tbEnergiekostenRüstzeitVariableKosten, this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit);
			Zeile(this.GroupBoxRüstenVariableKosten, 3, this.SonstigeKostenProStundeRüstzeitVariableKosten, "Sonstige Kosten", this.tbSonstigeKostenProStundeRüstzeitVariableKosten, this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit);
			Zeile(this.GroupBoxRüstenVariableKosten, 4, this.SummeVariableKostenRüsten, "Summe variable Kosten", this.tbSummeVariableKostenRüsten, this.LaSummeVariableKostenRüstenMandantenwährungProZeit);
			Gruppe(this.tabVariableKosten, this.GroupBoxBearbeitenVariableKosten, "Variable Kosten beim Bearbeiten", y, 5);
			Zeile(this.GroupBoxBearbeitenVariableKosten, 0, this.StromverbrauchBearbeitungszeitVariableKosten, "Ø Stromverbrauch", this.tbStromverbrauchBearbeitungszeitVariableKosten, this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit);
			Zeile(this.GroupBoxBearbeitenVariableKosten, 1, this.StromkostenBearbeitungszeitVariableKosten, "Stromkosten", this.tbStromkostenBearbeitungszeitVariableKosten, this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung);
			Zeile(this.GroupBoxBearbeitenVariableKosten, 2, this.EnergiekostenBearbeitungszeitVariableKosten, "Energiekosten", this.tbEnergiekostenBearbeitungszeitVariableKosten, this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit);
			Zeile(this.GroupBoxBearbeitenVariableKosten, 3, this.SonstigeKostenProStundeBearbeitungszeitVariableKosten, "Sonstige Kosten", this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten, this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit);
			Zeile(this.GroupBoxBearbeitenVariableKosten, 4, this.SummeVariableKostenBearbeiten, "Summe variable Kosten", this.tbSummeVariableKostenBearbeiten, this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit);

			// Bought and residual figures feed the balance-sheet column, replacement cost and scrap value the imputed one.
			Zeile(this.tabFixeKosten, 0, null, null, this.Kalkulatorisch, null, this.Bilanziell);
			Zeile(this.tabFixeKosten, 1, this.Anschaffungskosten, "Anschaffungskosten", null, null, this.tbAnschaffungskosten, this.LaAnschaffungskostenMandantenwährung);
			Zeile(this.tabFixeKosten, 2, this.Anschaffungsjahr, "Anschaffungsjahr", null, null, this.tbAnschaffungsjahr);
			Zeile(this.tabFixeKosten, 3, this.Wiederbeschaffungskosten, "Wiederbeschaffungskosten", this.tbWiederbeschaffungskosten, this.LaWiederbeschaffungskostenMandantenwährung);
			Zeile(this.tabFixeKosten, 4, this.Schrottwert, "Schrottwert", this.tbSchrottwert, this.LaSchrottwertMandantenwährung);
			Zeile(this.tabFixeKosten, 5, this.Nutzungsdauer, "Nutzungsdauer", this.tbNutzungsdauerKalkulatorisch, this.LaAbschreibungsdauerKalkulatorischJahre, this.tbNutzungsdauerBilanziell, this.LaAbschreibungsdauerBilanziellJahre);
			Zeile(this.tabFixeKosten, 6, this.RestabschreibungsdauerBilanziell, "Restnutzungsdauer", null, null, this.tbRestnutzungsdauerBilanziell, this.LaRestabschreibungsdauerBilanziellJahre);
			Zeile(this.tabFixeKosten, 7, this.Abschreibung, "Abschreibung", this.tbAbschreibungKalkulatorischGesamt, this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit, this.tbAbschreibungBilanziellGesamt, this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit);
			Zeile(this.tabFixeKosten, 8, this.Zinssatz, "Zinssatz", this.tbZinssatz, this.LaZinssatzProzent);
			Zeile(this.tabFixeKosten, 9, this.Zinskosten, "Zinskosten", this.tbZinskostenKalkulatorischGesamt, this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit, this.tbZinskostenBilanziellGesamt, this.LaZinskostenBilanziellGesamtMandantenwährungProZeit);
			Zeile(this.tabFixeKosten, 10, this.InstandhaltungskostenProJahr, "Instandhaltungskosten pro Jahr", this.tbInstandhaltungskostenProJahr, this.LaInstandhaltungskostenProJahrMandantenwährung);
			Zeile(this.tabFixeKosten, 11, this.Instandhaltungskosten, "Instandhaltungskosten", this.tbInstandhaltungskostenKalkulatorischGesamt, this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit, this.tbInstandhaltungskostenBilanziellGesamt, this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit);
			Zeile(this.tabFixeKosten, 12, this.Flächenbedarf, "Flächenbedarf", this.tbFlächenbedarf, this.LaFlächenbedarfFlächeneinheit);
			Zeile(this.tabFixeKosten, 13, this.Raumkostensatz, "Raumkostensatz", this.tbRaumkostensatzProMonat, this.LaMietpreisMandantenwährungProFlächeneinheit);
			Zeile(this.tabFixeKosten, 14, this.Raumkosten, "Raumkosten", this.tbRaumkostenKalkulatorischGesamt, this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit, this.tbRaumkostenBilanziellGesamt, this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit);
			Zeile(this.tabFixeKosten, 15, this.SonstigeKostenProJahr, "Sonstige Kosten pro Jahr", this.tbSonstigeKostenProJahr, this.LaSonstigeKostenProJahrMandantenwährung);
			Zeile(this.tabFixeKosten, 16, this.label1, "Sonstige Kosten", this.tbSonstigeKostenKalkulatorischGesamt, this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit, this.tbSonstigeKostenBilanziellGesamt, this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit);
			Zeile(this.tabFixeKosten, 17, this.SummeFixeKosten, "Summe fixe Kosten", this.tbSummeFixeKostenKalkulatorischGesamt, this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit, this.tbSummeFixeKostenBilanziellGesamt, this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit);
			this.cbAnlagengutÜbernehmen.Text = "Werte aus dem Anlagengut übernehmen";
			this.cbAnlagengutÜbernehmen.SetBounds(8, 8 + 18 * 25, 400, 21);
			this.tabFixeKosten.Controls.Add(this.cbAnlagengutÜbernehmen);

			y = Gruppe(this.tabMaschinenkostensatz, this.GroupBoxRüstenMaschinenstundensatz, "Rüsten", 8, 5);
			Zeile(this.GroupBoxRüstenMaschinenstundensatz, 0, null, null, this.KalkulatorischRüstenMaschinenstundensatz, null, this.BilanziellRüstenMaschinenstundensatz);
			Zeile(this.GroupBoxRüstenMaschinenstundensatz, 1, this.SummeFixeKostenRüstenMaschinenstundensatz, "Summe fixe Kosten", this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz, this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz, this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			Zeile(this.GroupBoxRüstenMaschinenstundensatz, 2, this.SummeVariableKostenRüstenMaschinenstundensatz, "Summe variable Kosten", this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz, this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz, this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			Zeile(this.GroupBoxRüstenMaschinenstundensatz, 3, this.MaschinenstundensatzRüstenMaschinenstundensatz, "Maschinenstundensatz", this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz, this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz, this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit);
			Zeile(this.GroupBoxRüstenMaschinenstundensatz, 4, this.MaschinenminutensatzRüstenMaschinenstundensatz, "Maschinenminutensatz", this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz, this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz, this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit);
			y = Gruppe(this.tabMaschinenkostensatz, this.GroupBoxBearbeitenMaschinenstundensatz, "Bearbeiten", y, 5);
			Zeile(this.GroupBoxBearbeitenMaschinenstundensatz, 0, null, null, this.KalkulatorischBearbeitenMaschinenstundensatz, null, this.BilanziellBearbeitenMaschinenstundensatz);
			Zeile(this.GroupBoxBearbeitenMaschinenstundensatz, 1, this.SummeFixeKostenBearbeitenMaschinenstundensatz, "Summe fixe Kosten", this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz, this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz, this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			Zeile(this.GroupBoxBearbeitenMaschinenstundensatz, 2, this.SummeVariableKostenBearbeitenMaschinenstundensatz, "Summe variable Kosten", this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz, this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz, this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			Zeile(this.GroupBoxBearbeitenMaschinenstundensatz, 3, this.MaschinenstundensatzBearbeitenMaschinenstundensatz, "Maschinenstundensatz", this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz, this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz, this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			Zeile(this.GroupBoxBearbeitenMaschinenstundensatz, 4, this.MaschinenminutensatzBearbeitenMaschinenstundensatz, "Maschinenminutensatz", this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz, this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit, this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz, this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
			// The kind of minute rates OK hands to the machine.
			Gruppe(this.tabMaschinenkostensatz, this.groupBox13, "Als Maschinenkostensätze übernehmen", y, 1);
			this.raKalkulatorisch.SetBounds(200, 20, 110, 21);
			this.raBilanziell.SetBounds(420, 20, 110, 21);
			this.groupBox13.Controls.Add(this.raKalkulatorisch);
			this.groupBox13.Controls.Add(this.raBilanziell);
			this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbStromkostenRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenRüstzeitVariableKosten_TextChanged);
			this.tbStromverbrauchRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbStromkostenBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenBearbeitungszeitVariableKosten_TextChanged);
			this.tbStromverbrauchBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSonstigeKostenBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSonstigeKostenKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSonstigeKostenProJahr.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbRaumkostenBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbRaumkostenKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbFlächenbedarf.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbInstandhaltungskostenBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbInstandhaltungskostenKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbInstandhaltungskostenProJahr.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbZinskostenBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbZinskostenKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbZinssatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbAbschreibungBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbAbschreibungKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSchrottwert.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbWiederbeschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbAnschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbAnschaffungsjahr.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenBilanziellGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenKalkulatorischGesamt.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbEnergiekostenBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbEnergiekostenRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbBearbeiten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbRüsten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenBearbeiten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenRüsten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbMaschinennutzungszeit.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbLaufzeitBearbeitenTageProJahr.Validating += new System.ComponentModel.CancelEventHandler(this.tbBearbeitungstageProJahr_TextChanged);
			this.tbBearbeitungszeitStundenProTag.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbRüstzeitStundenProTag.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbLaufzeitRüstenTageProJahr.Validating += new System.ComponentModel.CancelEventHandler(this.tbRüsttageProJahr_TextChanged);
			this.tbRaumkostensatzProMonat.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbNutzungsdauerBilanziell.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbNutzungsdauerKalkulatorisch.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tbRestnutzungsdauerBilanziell.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
			this.tcMaschinenstundensatzrechnung.SelectedIndexChanged += new System.EventHandler(this.tcMaschinenstundensatzrechnung_SelectedIndexChanged);
			this.cbAnlagengutÜbernehmen.CheckedChanged += new System.EventHandler(this.cbAnlagengutÜbernehmen_CheckedChanged);
			this.ClientSize = new System.Drawing.Size(760, 600);
			this.Controls.Add(this.tcMaschinenstundensatzrechnung);
			this.Text = "Maschinenstundensatzrechnung";
		}

		/// <summary>The group box on the page at y, tall enough for the given rows (Zeile); the y below it.</summary>
		private static int Gruppe(Control seite, GroupBox box, string text, int y, int zeilen)
		{
			box.Text = text;
			box.SetBounds(8, y, 720, 28 + zeilen * 25);
			seite.Controls.Add(box);
			return box.Bottom + 8;
		}

		/// <summary>
		/// Row zeile of a page or group box: the name given its text, then the boxes and units in the columns from x 200
		/// (a box, its unit, the second column's box, its unit); null leaves a column empty.
		/// </summary>
		private static void Zeile(Control ziel, int zeile, FenvitoLabel name, string text, params Control[] spalten)
		{
			int y = (ziel is GroupBox ? 20 : 8) + zeile * 25;
			int[] x = { 200, 304, 420, 524 };
			if (name != null)
			{
				name.Text = text;
				name.SetBounds(8, y + 3, 190, 18);
				ziel.Controls.Add(name);
			}
			for (int i = 0; i < spalten.Length; i++)
				if (spalten[i] != null)
				{
					spalten[i].SetBounds(x[i], spalten[i] is Label ? y + 3 : y, spalten[i] is Label ? 110 : 100, spalten[i] is Label ? 18 : 21);
					ziel.Controls.Add(spalten[i]);
				}
		}
	}
}
