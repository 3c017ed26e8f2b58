/*
 * Supports a machine-hour-rate dialog and related planning helpers. The form handlers keep paired
 * text boxes equal (setup vs. processing days per year, and setup vs. processing electricity cost)
 * and then recompute through TextboxZuweisung; TextboxZuweisungAufrufFlag stops that recompute
 * from re-entering itself. MaschinenstundensatzrechnungDaten wraps one Maschine and, once
 * AnlagengutDatenÜbernehmen is set, reads several cost values from the assigned asset and the
 * asset-accounting parameters instead. Prüfen collects its notifications between BeginCacheEvents
 * and EndCacheEvents. The file also holds a lookup from a production order position to its
 * material or assembly entry, a list of responsibility areas that writes itself to the database,
 * and the enum-like PositionsTyp.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using CallaTia;
using Fenvito.Globalization;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung {
	public partial class MaschinenstundensatzrechnungFormular :
		FenvitoDialog {

		/// <summary>
		/// Recomputes only while the flag is set, so a change made by another handler here is
		/// ignored. On an exception it sets e.Cancel and reports the error instead of letting it
		/// propagate.
		/// </summary>
		private void tbGesamt_TextboxÄndern(object sender, System.ComponentModel.CancelEventArgs e) {
			if (TextboxZuweisungAufrufFlag) {
				try {
					TextboxZuweisung();
				} catch (Exception ex) {
					e.Cancel = true;
					FenvitoEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// The flag is cleared before the partner box is written, so any handler reached during the
		/// copy sees false and does nothing. It is set again after the try/catch.
		/// </summary>
		private void tbRüsttageProJahr_TextChanged(object sender, System.ComponentModel.CancelEventArgs e) {
			if (TextboxZuweisungAufrufFlag) {
				TextboxZuweisungAufrufFlag = false;
				try {
					// Setup and processing days per year are kept identical. For example, entering
					// 220 here also puts 220 in the processing box before the recompute.
					tbLaufzeitBearbeitenTageProJahr.Value = tbLaufzeitRüstenTageProJahr.Value;
					TextboxZuweisung();
				} catch (Exception ex) {
					FenvitoEvents.Notification(ex);
					e.Cancel = true;
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Mirror of the setup-days handler: it copies in the opposite direction, with the same
		/// flag guard.
		/// </summary>
		private void tbBearbeitungstageProJahr_TextChanged(object sender, System.ComponentModel.CancelEventArgs e) {
			if (TextboxZuweisungAufrufFlag) {
				TextboxZuweisungAufrufFlag = false;
				try {
					tbLaufzeitRüstenTageProJahr.Value = tbLaufzeitBearbeitenTageProJahr.Value;
					TextboxZuweisung();
				} catch (Exception ex) {
					e.Cancel = true;
					FenvitoEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Keeps the setup and processing electricity cost boxes equal, using the same flag pattern
		/// as the day handlers.
		/// </summary>
		private void tbStromkostenRüstzeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e) {
			if (TextboxZuweisungAufrufFlag) {
				TextboxZuweisungAufrufFlag = false;
				try {
					tbStromkostenBearbeitungszeitVariableKosten.Value = tbStromkostenRüstzeitVariableKosten.Value;
					TextboxZuweisung();
				} catch (Exception ex) {
					e.Cancel = true;
					FenvitoEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Mirror of the setup electricity handler, copying processing to setup.
		/// </summary>
		private void tbStromkostenBearbeitungszeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e) {
			if (TextboxZuweisungAufrufFlag) {
				TextboxZuweisungAufrufFlag = false;
				try {
					tbStromkostenRüstzeitVariableKosten.Value = tbStromkostenBearbeitungszeitVariableKosten.Value;
					TextboxZuweisung();
				} catch (Exception ex) {
					e.Cancel = true;
					FenvitoEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		private void tcMaschinenstundensatzrechnung_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Warns only when no asset is assigned and the fixed-costs tab is selected.
			// messageboxflag is set after the first warning, so later tab switches in the same
			// form stay silent.
			if (daten.Maschine.AnlagenGut == null && tcMaschinenstundensatzrechnung.SelectedTab == tabFixeKosten && !messageboxflag) {
				FenvitoEvents.Notification(Sprachtools.Translate("Es konnten keine Daten aus der Anlagenbuchhaltung übernommen werden. \n\nBitte prüfen Sie folgende Werte: \n\n- Kalkulatorische Nutzungsdauer " +
					"\n- Bilanzielle Nutzungsdauer \n- Anschaffungsjahr \n- Anschaffungskosten \n- Wiederbeschaffungskosten \n- Schrottwert \n- Zinssatz"));
				messageboxflag = true;
			}
		}

		/// <summary>
		/// Any change of the checkbox switches the data object to asset values and hides the box,
		/// so this cannot be undone in the dialog. The recompute then picks up the asset-based
		/// getters.
		/// </summary>
		private void cbAnlagengutÜbernehmen_CheckedChanged(object sender, System.EventArgs e) {
			daten.AnlagengutDatenÜbernehmen = true;
			cbAnlagengutÜbernehmen.Visible = false;
			TextboxZuweisung();
		}
	}

	/// <summary>
	/// Read-only view of one machine's costing inputs. Most getters pass machine values straight
	/// through; the acquisition-related ones switch source according to anlagengutDatenÜbernehmen.
	/// </summary>
	public class MaschinenstundensatzrechnungDaten {
		private Maschine maschine;
		/// <summary>
		/// When true, the acquisition-related getters dereference maschine.AnlagenGut, so they
		/// require an assigned asset.
		/// </summary>
		private bool anlagengutDatenÜbernehmen;

		public MaschinenstundensatzrechnungDaten(Maschine maschine) {
			this.maschine = maschine;
		}

		public bool AnlagengutDatenÜbernehmen {
			get {
				return anlagengutDatenÜbernehmen;
			}
			set {
				anlagengutDatenÜbernehmen = value;
			}
		}

		public Maschine Maschine {
			get {
				return maschine;
			}
		}

		public WertEinheit LaufzeitTageProJahr {
			get {
				return maschine.LaufzeitTageProJahr;
			}
		}

		public WertEinheit RüststundenProTag {
			get {
				return maschine.RüstenStundenProTag;
			}
		}

		public WertEinheit BearbeitungsstundenProTag {
			get {
				return maschine.BearbeitenStundenProTag;
			}
		}

		public WertEinheit Flächenbedarf {
			get {
				return maschine.FlächenBedarfQm;
			}
		}

		public decimal SonstigeKostenProJahrFixeKosten {
			get {
				return maschine.SonstigeKostenJahr;
			}
		}

		public decimal StromverbrauchRüstzeit {
			get {
				return maschine.StromRüsten;
			}
		}

		public decimal StromverbrauchBearbeitungszeit {
			get {
				return maschine.StromBearbeiten;
			}
		}

		/// <summary>
		/// The tariff comes from the current user's client, not from the machine.
		/// </summary>
		public decimal Stromkosten {
			get {
				return Benutzerverwaltung.User.Current.Mandant.EnergieTarif;
			}
		}

		/// <summary>
		/// Rent per square metre is taken from the machine's work area.
		/// </summary>
		public decimal Mietpreis {
			get {
				return maschine.Werkbereich.FlächenKostenProQm;
			}
		}

		public decimal SonstigeKostenProStundeRüstzeit {
			get {
				return maschine.SonstigeKostenStundeRüsten;
			}
		}

		public decimal SonstigeKostenProStundeBearbeitungszeit {
			get {
				return maschine.SonstigeKostenStundeBearbeiten;
			}
		}

		/// <summary>
		/// This getter and the ones for Schrottwert, NutzungsdauerKalkulatorisch,
		/// Anschaffungskosten and NutzungsdauerBilanziell follow the same rule: the asset value
		/// when asset data is adopted, otherwise the machine's own value.
		/// </summary>
		public decimal Wiederbeschaffungskosten {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.Wiederbeschaffungswert;
				}
				return maschine.Wiederbeschaffungskosten;
			}
		}

		public decimal Schrottwert {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.Schrottwert;
				}
				return maschine.Schrottwert;
			}
		}

		public int NutzungsdauerKalkulatorisch {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.NutzungsdauerKalkulatorisch;
				}
				return maschine.NutzungsdauerKalkulatorisch;
			}
		}

		/// <summary>
		/// Unlike the other switching getters, the adopted interest rate is the global calculation
		/// rate from the asset-accounting parameters, not a per-asset value.
		/// </summary>
		public decimal Zinssatz {
			get {
				if (anlagengutDatenÜbernehmen) {
					return AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().KalkulatorischerZinssatz;
				}
				return maschine.Zinssatz;
			}
		}

		public decimal InstandhaltungskostenProJahr {
			get {
				return maschine.InstandhaltungKostenJahr;
			}
		}

		public decimal Anschaffungskosten {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.Anschaffungskosten;
				}
				return maschine.Anschaffungskosten;
			}
		}

		/// <summary>
		/// The adopted year is only the year part of the asset's purchase date.
		/// </summary>
		public int Anschaffungsjahr {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.DateKaufdatum.Date.Year;
				}
				return maschine.Anschaffungsjahr;
			}
		}

		/// <summary>
		/// The current year is taken from the database connection's time rather than the local
		/// clock.
		/// </summary>
		public int AktuellesJahr {
			get {
				return Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year;
			}
		}

		public int NutzungsdauerBilanziell {
			get {
				if (anlagengutDatenÜbernehmen) {
					return maschine.AnlagenGut.Nutzungsdauer;
				}
				return maschine.NutzungsdauerBilanziell;
			}
		}

		/// <summary>
		/// Prüft, ob die Werte der Maschine von denen des zugeordneten Anlagenguts abweichen.
		/// </summary>
		public bool AbweichendeAnlagenbuchhaltungWerteVonMaschinenWerten() {
			// Without an asset there is nothing to compare, so the result is false.
			if (maschine.AnlagenGut == null) {
				return false;
			}
			// True as soon as any of the seven pairs differs. For example, a machine balance-sheet
			// life of 8 against an asset life of 10 gives true, whatever the other values are.
			return maschine.NutzungsdauerBilanziell != maschine.AnlagenGut.Nutzungsdauer
				|| maschine.Wiederbeschaffungskosten != maschine.AnlagenGut.Wiederbeschaffungswert
				|| maschine.Schrottwert != maschine.AnlagenGut.Schrottwert
				|| maschine.NutzungsdauerKalkulatorisch != maschine.AnlagenGut.NutzungsdauerKalkulatorisch
				|| maschine.Zinssatz != AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().KalkulatorischerZinssatz
				|| maschine.Anschaffungskosten != maschine.AnlagenGut.Anschaffungskosten
				|| maschine.Anschaffungsjahr != maschine.AnlagenGut.DateKaufdatum.Date.Year;
		}

		/// <summary>
		/// With no asset, wertBezeichnung is reported and wertFehlt is ignored, so every field name
		/// is listed under the heading from Prüfen. With an asset, the hint is reported only when
		/// the value is missing.
		/// </summary>
		private void HinweisAnlagengut(bool wertFehlt, string wertBezeichnung, string hinweisAnlagengut) {
			if (wertFehlt || maschine.AnlagenGut == null) {
				if (maschine.AnlagenGut == null) {
					FenvitoEvents.Notification(Sprachtools.Translate(wertBezeichnung));
				} else {
					FenvitoEvents.Notification(Sprachtools.Translate(hinweisAnlagengut));
				}
			}
		}

		/// <summary>
		/// Only the runtime and setup/processing checks can make the result false. The asset hints
		/// that follow are informational only. Each check has its own empty catch, so an exception
		/// in one getter skips that check and the rest still run.
		/// </summary>
		public bool Prüfen(Form parent) {
			bool gültig = true;
			FenvitoEvents.BeginCacheEvents();
			try {
				// A zero runtime per year fails validation, since the yearly values need it.
				if (LaufzeitTageProJahr.Wert == 0m) {
					gültig = false;
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Laufzeit ein. (Faktura / Laufzeit und Flächenbedarf / Ø Laufzeit)"));
				}
			} catch {
			}
			try {
				// Fails only when both hour values are zero. A nonzero value in either one is
				// enough.
				if (RüststundenProTag.Wert == 0m && BearbeitungsstundenProTag.Wert == 0m) {
					gültig = false;
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Rüst- oder Bearbeitungszeit ein. (Faktura / Laufzeit und Flächenbedarf)"));
				}
			} catch {
			}
			// Asset hints appear only after the basic checks pass and when at least one license of
			// this type exists.
			if (gültig && Lizenzen.GetLicenseCount(LizenzTyp.RW_AlgBh) > 0) {
				if (maschine.AnlagenGut == null) {
					FenvitoEvents.Notification(Sprachtools.Translate(""));
					FenvitoEvents.Notification(Sprachtools.Translate("Sie haben kein Anlagengut zugeordnet. Bitte geben Sie die folgende Werte in der Kartei \"Fixe Kosten\" in der Maschinenkostensatzrechnung ein:"));
					FenvitoEvents.Notification(Sprachtools.Translate(""));
				}
				try {
					// If asset data is adopted but no asset is assigned, the getter throws and the
					// catch skips this hint.
					HinweisAnlagengut(Wiederbeschaffungskosten == 0m, "Wiederbeschaffungskosten", "Bitte geben Sie die Wiederbeschaffungskosten im Anlagengut ein.");
				} catch {
				}
				try {
					HinweisAnlagengut(NutzungsdauerKalkulatorisch == 0, "Kalkulatorische Nutzungsdauer", "Bitte geben Sie kalkulatorische Nutzungsdauer im Anlagengut ein.");
				} catch {
				}
				try {
					HinweisAnlagengut(Anschaffungskosten == 0m, "Anschaffungskosten", "Bitte geben Sie die Anschaffungskosten im Anlagengut ein.");
				} catch {
				}
				try {
					HinweisAnlagengut(Anschaffungsjahr == 0, "Anschaffungsjahr", "Bitte geben Sie das Kaufdatum im Anlagengut ein.");
				} catch {
				}
				try {
					HinweisAnlagengut(NutzungsdauerBilanziell == 0, "Bilanzielle Nutzungsdauer", "Bitte geben Sie die bilanzielle Nutzungsdauer im Anlagengut ein.");
				} catch {
				}
			}
			// Releases the collected notifications to the parent form in one go.
			FenvitoEvents.EndCacheEvents(parent);
			return gültig;
		}
	}
}

namespace PPS {
	class FertigungsauftragUtils {
		/// <summary>
		/// For material positions, returns the first material entry whose MatZuOrdnungID equals the
		/// position's TechPosMatZuordnungID. For technology positions, returns the first assembly
		/// whose VariantenID equals the article's. Returns null for other types, a missing
		/// TechPosition, an empty collection or no match.
		/// </summary>
		public static Planung.Technologien.MatZuordnungBase GetMatZuordnungsBase(Fertigungsaufträge.FertigungsauftragPosition fap) {
			if (fap.TechPosition != null && fap.Typ == Planung.Technologien.PositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0) {
				foreach (Planung.Technologien.MaterialPosition mp in fap.TechPosition.MaterialCollection) {
					if (mp.MatZuOrdnungID == fap.TechPosMatZuordnungID) {
						return mp;
					}
				}
			} else if (fap.TechPosition != null && fap.Typ == Planung.Technologien.PositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0) {
				foreach (Planung.Technologien.BaugruppenPosition bp in fap.TechPosition.BaugruppenCollection) {
					if (bp.VariantenID == fap.WaWiArtikel.VariantenID) {
						return bp;
					}
				}
			}
			return null;
		}
	}
}

namespace PPS.Planung.Technologien {
	#region Collections

	/// <summary>
	/// Stellt eine Sammlung von Verantwortungsbereichen zur Verfügung.
	/// </summary>
	public class VerantwortungsBereichCollection {
		/// <summary>
		/// Untyped backing list; the indexer casts items back to VerantwortungsBereich.
		/// </summary>
		System.Collections.ArrayList arr;

		public VerantwortungsBereichCollection() {
			arr = new System.Collections.ArrayList();
		}

		public int Count {
			get {
				return arr.Count;
			}
		}
		public void Add(VerantwortungsBereich vb) {
			arr.Add(vb);
		}
		/// <summary>
		/// Removing an item that is not in the list throws, so callers must remove only contained
		/// items.
		/// </summary>
		public void Remove(VerantwortungsBereich vb) {
			if (arr != null && arr.Contains(vb)) {
				arr.Remove(vb);
			} else {
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Dieser Verantwortungsbereich ist nicht in der Liste enthalten."));
			}
		}
		public System.Collections.IEnumerator GetEnumerator() {
			return arr.GetEnumerator();
		}
		/// <summary>
		/// Valid indices run from 0 to Count-1. With three items, index 3 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public VerantwortungsBereich this[int index] {
			get {
				if (index < 0 || index > Count - 1) {
					throw new System.IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				} else {
					return (VerantwortungsBereich)arr[index];
				}
			}
		}

		/// <summary>
		/// Datenbankänderungen in der Sammlung an den 
		/// Verantwortungsbereich weitergeben. Dort werden
		/// löschungen, Änderungen und neueinfügungen 
		/// in der Datenbank aufgenommen.
		/// </summary>
		/// <param name="technologieID"></param>
		public void UpdateDB(int technologieID) {
			// Deletions are collected first and removed in a second pass, because changing an
			// ArrayList while enumerating it makes the enumerator throw.
			System.Collections.ArrayList arrTodel = new System.Collections.ArrayList();

			foreach (VerantwortungsBereich vb in this) {
				if (vb.NotedDelete) {
					vb.Delete();
					arrTodel.Add(vb);
				}
			}
			//jetzt lösche ich die vorher ausgewählten
			foreach (VerantwortungsBereich vb in arrTodel) {
				this.Remove(vb);
			}
			//jetzt speicher ich (+ und Modifier)
			foreach (VerantwortungsBereich vb in this) {
				// New and changed entries receive the technology ID before saving, so new areas
				// are linked to the given technology.
				if (vb.IsNew || vb.Modified) {
					vb.TechnologieID = technologieID; //addieren für neues VB
					vb.Save();
				}
			}
		}
		#region Additional Functions

		/// <summary>
		/// Läd die VB einer Technologie z.B. fürs neuladen
		/// </summary>
		/// <param name="technologieID">ID der Technologie</param>
		/// <returns>VB-Sammlung</returns>
		public static VerantwortungsBereichCollection getVerantwortungsbereiche(int technologieID) {
			try {
				VerantwortungsBereichCollection vbc = new VerantwortungsBereichCollection();
				// One object is created per row from its VerantwortBereichID. The integer ID is
				// concatenated into the query text.
				using (WindowsControlLibrary.IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM verantwortungsbereich v where v.TechnologieID=" + technologieID, new WindowsControlLibrary.Parameter[0])) {
					while (dr.Read()) {
						VerantwortungsBereich vb = new VerantwortungsBereich(dr.GetInt32("VerantwortBereichID"));
						vbc.Add(vb);
					}
				} return vbc;
			}
			catch {
				// Any failure, including a database error, is replaced by this
				// ApplicationException, and the original exception is not kept.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim laden der Verantwortungsbereiche."));
			}
		}
		#endregion
	}
	#endregion
	#region enumerations

	/// <summary>
	/// Enum-like type with a fixed set of static instances, each pairing an integer ID with a
	/// display name. The numbering skips 7.
	/// </summary>
	public class PositionsTyp : WindowsControlLibrary.EnumWrapper {
		private PositionsTyp(int val, string bez) : base(val, bez) { }

		public static PositionsTyp[] GetValues() {
			// Delegates to the base lookup with this type and casts the result to the typed array.
			return (PositionsTyp[])GetValues(typeof(PositionsTyp));
		}

		public static PositionsTyp GetByID(int val) {
			return (PositionsTyp)GetByID(typeof(PositionsTyp), val);
		}

		public static PositionsTyp Arbeitsgang = new PositionsTyp(1, "Arbeitsgang");
		public static PositionsTyp Technologie = new PositionsTyp(2, "Technologie");
		public static PositionsTyp Maschine = new PositionsTyp(3, "Maschine");
		/// <summary>
		/// Field names and display texts differ here, e.g. Mitarbeiter shows "Arbeitskraft".
		/// GetByID(4) returns this instance.
		/// </summary>
		public static PositionsTyp Mitarbeiter = new PositionsTyp(4, "Arbeitskraft");
		public static PositionsTyp Werkzeuge = new PositionsTyp(5, "Werkzeug");
		public static PositionsTyp Material = new PositionsTyp(6, "Material");
		public static PositionsTyp Fremdleistung = new PositionsTyp(8, "Fremdleistung");
		public static PositionsTyp Meilenstein = new PositionsTyp(9, "Meilenstein");
		public static PositionsTyp Textzeile = new PositionsTyp(10, "Textzeile");
		public static PositionsTyp LohnPool = new PositionsTyp(11, "Arbeitskraftpool");
		public static PositionsTyp MaschPool = new PositionsTyp(12, "Maschinenpool");
		public static PositionsTyp Arbeitskraftgruppe = new PositionsTyp(13, "Arbeitskraftgruppe");
	}
	#endregion
}
