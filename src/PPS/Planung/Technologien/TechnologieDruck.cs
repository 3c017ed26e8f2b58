/*
 * Turns a technology and its costing into typed DataSets for two printouts and opens each in a
 * preview form. For the technology sheet, the public TechDrucken fills a header row. When the
 * position flag is set, it calls the private recursive overload, which flattens positions,
 * resources, materials and assembly sub-technologies into one table with nested numbers such as
 * 20-30-10. For the costing sheet, KalkulationDrucken with a tier list calls CreateDataSet, which
 * calculates each quantity tier, writes a tier row and, if enabled, calls the recursive
 * KalkulationDrucken to add operation rows with their sub-rows. Bit flags on the technology
 * (Druckoptionen) and on the costing (DruckFlags) decide which rows and texts appear, while
 * NichtKalkuliert gathers operations locked against costing across all assembly levels.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using FormularModul;
using ArtikelModul;
using Fenvito.Mailing;
using Fenvito.Globalization;

using PPS.Enumerations;
using PPS.Planung.Technologien.Druckoptionen;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Hilfsklassen;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Has no fields; every method is static, and the methods share data only through the DataSet
	/// passed between them.
	/// </summary>
	public class TechnologieDruck
	{
		#region Druck Technologie
		/// <summary>
		/// Builds a one-row Technologie header and, when the TechPosition flag is set, the
		/// flattened position table, then hands the DataSet to a preview form.
		/// </summary>
		public static void TechDrucken(Technologie tech, Form parent)
		{
			TechnologieDataSet data = new TechnologieDataSet();
			TechnologieDataSet.TechnologieRow tr = data.Technologie.NewTechnologieRow();
			// Only the article date and drawing number are guarded for a missing base article;
			// the lines below still dereference tech.
			if(tech != null && tech.BasisArtikel != null && tech.BasisArtikel.VersionVon != null)
				tr.DatumVon = tech.BasisArtikel.VersionVon.Date;
			tr.Nummer = tech.Nummer;
			tr.Bezeichnung = tech.Bezeichnung;
			if(tech.BasisArtikel != null)
				tr.ZeichNummer = tech.BasisArtikel.Zeichnungsnummer;
			if(tech.GültigAb != null)
				tr.GültigVon = tech.GültigAb.Date;
			if(tech.GültigBis != null)
				tr.GültigBis = tech.GültigBis.Date;
			tr.Bearbeiter = tech.Bearbeiter.VollName;
			// Lot size is formatted with the configured number of decimal places for quantities,
			// e.g. with 2 places 1500 becomes 1,500.00 or 1.500,00 depending on the culture.
			tr.Losgröße = tech.Losgröße.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			tr.Version = tech.Version;
			// Druckoptionen is a bit set, and each & test checks one TechPrintOptions flag. The
			// short text is taken from the entry whose language matches the current user's client
			// language; the loop stops at the first match, and if no entry matches, Kurztext stays
			// unset.
			if((tech.Druckoptionen & (int)TechPrintOptions.TechKurzText) != 0 && tech.KurzBeschreibung.Texte.Count != 0)
			{
				foreach(SprachText s in tech.KurzBeschreibung.Texte)
				{
					if(s.SprachID == Benutzerverwaltung.User.Current.Mandant.SprachID)
					{
						// An RTF text whose plain-text form is empty is stored as an empty string,
						// not as the RTF markup.
						if(Converter.ConvertRtfToText(s.Rtf) == "")
						{
							tr.Kurztext = "";
							break;
						}
						tr.Kurztext = s.Rtf;
						break;
					}
				}
			}
			// Same language selection and empty-text rule as for the short text, applied to the
			// long description.
			if((tech.Druckoptionen & (int)TechPrintOptions.TechLangText) != 0 && tech.LangBeschreibung.Texte.Count != 0)
			{
				foreach(SprachText s in tech.LangBeschreibung.Texte)
				{
					if(s.SprachID == Benutzerverwaltung.User.Current.Mandant.SprachID)
					{
						if(Converter.ConvertRtfToText(s.Rtf) == "")
						{
							tr.Langtext = "";
							break;
						}
						tr.Langtext = s.Rtf;
						break;
					}
				}
			}
			// The header row is added before the positions are generated; position rows go into
			// the separate TechnologiePosition table of the same DataSet.
			data.Technologie.AddTechnologieRow(tr);
			if((tech.Druckoptionen & (int)TechPrintOptions.TechPosition) != 0)
				TechDrucken(tech, "", data);
			try
			{
				// Creating the preview can throw; any exception is passed to the notification
				// handler instead of reaching the caller.
				PreviewForm pf = new PreviewForm(Benutzerverwaltung.User.Current, 13, 1, 1, 0, true, data);
				// Only when the preview is not in quick-print mode is a mail message prepared and
				// the form opened as an MDI child; e.g. technology number T-100 gives subject
				// "Technologie T-100" and attachment name "Technologie_T-100".
				if(!pf.Schnelldruck)
				{
					MailMessage t = new MailMessage();
					t.Betreff = "Technologie " + tech.Nummer;
					t.Anhang = "Technologie_" + tech.Nummer;
					pf.MailMessage = t;
					MdiHelper.AddChild(pf);
				}
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Recursively appends one row per technology position and, under it, rows for resources,
		/// materials and assemblies, each assembly followed by its own technology's rows.
		/// positionString is the parent row number plus a dash, so numbers nest: position 20 with
		/// two resources and one assembly gives 20-10, 20-20, 20-30, and the assembly's first
		/// position becomes 20-30-10.
		/// </summary>
		private static void TechDrucken(Technologie tech, string positionString, TechnologieDataSet techDS)
		{			
			int positionZähler = 0;
			foreach(TechnologiePosition tp in tech.Positioncollection)
			{
				TechnologieDataSet.TechnologiePositionRow tpr = techDS.TechnologiePosition.NewTechnologiePositionRow();
				// The product is computed first and then appended to the prefix, so the third
				// position under prefix "20-30-" becomes "20-30-30".
				tpr.PositionsNummer = positionString + (++positionZähler*10);
				tpr.Typ = PositionsTyp.Arbeitsgang.Bezeichnung;
				tpr.Nummer = tp.Arbeitsgang.Nummer;
				tpr.Bezeichnung = tp.Arbeitsgang.Bezeichnung;							
				tpr.Beschreibung = tp.ToString();
				if((tech.Druckoptionen & (int)TechPrintOptions.TechPositionKurzText) != 0)
				{
					tpr.Kurztext = Converter.ConvertToRtfIfNot(tp.Bemerkung);
				}
				if((tech.Druckoptionen & (int)TechPrintOptions.TechPositionLangText) != 0)
				{
					tpr.Langtext = tp.Langtext;
				}
				techDS.TechnologiePosition.AddTechnologiePositionRow(tpr);

				// One counter is shared by the resources, materials and assemblies of this
				// position, so their numbers continue across the three groups instead of
				// restarting at 10 for each.
				int resZähler = 0;
				// Resources are read from the operation's in-house service definition, not from
				// the position itself.
				if((tech.Druckoptionen & (int)TechPrintOptions.Res) != 0)
				{
					foreach(EigenleistungRessourcen er in tp.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						TechnologieDataSet.TechnologiePositionRow ter = techDS.TechnologiePosition.NewTechnologiePositionRow();
						ter.PositionsNummer = tpr.PositionsNummer + "-" + (++resZähler*10);
						ter.Typ = WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(er.Ressource.StrukturTyp);
						ter.Nummer = er.Ressource.Nummer;
						ter.Bezeichnung = er.Ressource.Bezeichnung;
						ter.Beschreibung = er.ToString();
						if((tech.Druckoptionen & (int)TechPrintOptions.ResBem) != 0)
						{
							ter.Kurztext = Converter.ConvertToRtfIfNot(er.KurzText);
						}						
						techDS.TechnologiePosition.AddTechnologiePositionRow(ter);
					}
				}
				if((tech.Druckoptionen & (int)TechPrintOptions.MatPos) != 0)
				{
					foreach(MaterialPosition mp in tp.MaterialCollection)
					{
						TechnologieDataSet.TechnologiePositionRow tmr = techDS.TechnologiePosition.NewTechnologiePositionRow();
						tmr.PositionsNummer = tpr.PositionsNummer + "-" + (++resZähler*10);
						tmr.Typ = PositionsTyp.Material.Bezeichnung;
						tmr.Nummer = mp.Nummer;
						tmr.Bezeichnung = mp.Bezeichnung;
						tmr.Beschreibung = mp.ToString();
						if((tech.Druckoptionen & (int)TechPrintOptions.MatPosBem) != 0)
						{
							tmr.Kurztext = Converter.ConvertToRtfIfNot(mp.Bemerkung);
						}
						techDS.TechnologiePosition.AddTechnologiePositionRow(tmr);
					}
				}
				// Assembly rows are typed as Technologie because each one refers to a
				// sub-technology whose rows follow directly below it.
				if((tech.Druckoptionen & (int)TechPrintOptions.BgPos) != 0)
				{
					foreach(BaugruppenPosition bp in tp.BaugruppenCollection)
					{
						TechnologieDataSet.TechnologiePositionRow tbr = techDS.TechnologiePosition.NewTechnologiePositionRow();
						tbr.PositionsNummer = tpr.PositionsNummer + "-" + (++resZähler*10);
						tbr.Typ = PositionsTyp.Technologie.Bezeichnung;
						tbr.Nummer = bp.Nummer;
						tbr.Bezeichnung = bp.Bezeichnung;
						tbr.Beschreibung = bp.ToString();
						if((tech.Druckoptionen & (int)TechPrintOptions.BgPosBem) != 0)
						{
							tbr.Kurztext = Converter.ConvertToRtfIfNot(bp.Bemerkung);

						}
						techDS.TechnologiePosition.AddTechnologiePositionRow(tbr);
						// Recursion uses the assembly row's number plus a dash as prefix; inside
						// the call tech is the sub-technology, so its own Druckoptionen decide
						// which of its rows appear, and the depth follows the assembly nesting.
						TechDrucken(bp.Technologie, tbr.PositionsNummer + "-", techDS);
					}
				}
			}
		}
		#endregion

		#region Druck Kalkulation
		/// <summary>
		/// Hilfsfunktion zum feststellen welche Arbeitsgänge in einer Technologie nicht kalkuliert werden
		/// da sie als nicht kalkulierbar gekennzeichnet sind
		/// </summary>
		/// <param name="aktTechnologie">Die aktuelle bearbeitete Technologie</param>
		/// <param name="positionen">Liste mit den nicht zu kalkulierden Arbeitsgängen</param>
		public static void NichtKalkuliert(Technologie aktTechnologie, ArrayList positionen)
		{
			// Walks the positions depth-first, adding an operation when it is marked CanEigen and
			// the position carries the costing lock, then descends into each assembly's
			// technology. The list is not checked for duplicates, so an operation used in several
			// positions is added once per occurrence; the caller supplies the list.
			foreach (TechnologiePosition tPos in aktTechnologie.Positioncollection)
			{
				// Wenn alle zwingenden Bedingungen wahr sind soll ein Eintrag in die Liste der 
				// nicht kalkulierten Arbeitsgänge hinzugefügt werden.
				if (tPos.Arbeitsgang.CanEigen && tPos.Kalkulationssperre)
				{
					positionen.Add(tPos.Arbeitsgang);
				}
				// Unterbaugruppen ebenfalls überprüfen
				foreach (BaugruppenPosition bgDown in tPos.BaugruppenCollection)
				{
					NichtKalkuliert(bgDown.Technologie, positionen);
				}
			}
		}

		/// <summary>
		/// Erzeugt das Dataset für einen Kalkulationsdruck
		/// </summary>
		/// <param name="technologie">Technologie der Kalkulation</param>
		/// <param name="kalk">Kalkulation</param>
		/// <param name="kms2Print">Zu druckende Mengenstaffeln</param>
		/// <returns>Ergebnisdateset</returns>
		public static KalkulationDataSet CreateDataSet(Technologie technologie, Kalkulation.Kalkulation kalk, ArrayList kms2Print)
		{
			// The returned DataSet gets three tables filled here: locked operations, one row per
			// calculated quantity tier, and the cost positions of those tiers.
			KalkulationDataSet kalkDS = new KalkulationDataSet();


			#region Nicht kalkulierte Arbeitsgänge anhängen (NichtKalkulierteArbeitsgänge)
			// Counts only the top-level locked operations of this costing, not those of nested
			// assemblies; the same count is written into every tier row.
			int gesamtNichtKalk = 0;

			foreach (KalkAGGrundlagen kag in kalk.KalkulationsGrundlagen)
			{
				if (kag.Kalkulationssperre)
				{
					KalkulationDataSet.NichtKalkPositionenRow npr = kalkDS.NichtKalkPositionen.NewNichtKalkPositionenRow();

					npr.ArbeitsgangNummer = kag.Nummer;
					npr.Bezeichnung = kag.Bezeichnung;
					kalkDS.NichtKalkPositionen.AddNichtKalkPositionenRow(npr);
					gesamtNichtKalk++;
				}
			}
			#endregion
			#region KalkulationsStaffel (KalkulationsStaffel)
			{
				// One matrix is built for the costing and reused for every tier in the loop.
				KalkulationMatrix matrix = new KalkulationMatrix(kalk);
				foreach(KalkMengenStaffel kms in kms2Print)
				{
					// A tier is printed only when this calculation call returns true; a tier for
					// which it returns false produces no rows at all, not even a placeholder
					// position.
					if(PPS.Planung.Technologien.Kalkulation2.Kalkulator.KalkulierenOptional(kms, kalk, false, matrix, null, true))
					{
						KalkulationDataSet.KalkulationsStaffelRow ksr = kalkDS.KalkulationsStaffel.NewKalkulationsStaffelRow();
						ksr.ID = kms.ID;
						ksr.MengeWert = kms.MengeAb.Wert;
						ksr.MengeEinheit = kms.MengeAb.AktEinheit.Bezeichnung;
						ksr.KostenGesamtOhneZuschlag = kms.Selbstkosten;
						ksr.KostenGesamtMitZuschlag = kms.SelbstkostenMitZuschlag;
						ksr.GesamtDurchlaufzeit = WertEinheit.Time2String(kms.GesamtDurchlaufzeit,
							PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
						// DruckFlags is a bit set of KalkPrintOptions. The short text comes from
						// the technology argument's default text, not from
						// kalk.AktuelleTechnologie.
						if((kalk.DruckFlags & (int)KalkPrintOptions.TechnologieKurztext) != 0)
							ksr.Kurztext = technologie.KurzBeschreibung.DefaultText;
						else
							ksr.Kurztext = "";

						if(kalk.AusschussNachProduktionsmenge)
							ksr.AusschussGenauigkeit = Sprachtools.Translate("abzügl. von Produktionsmenge");
						else
							ksr.AusschussGenauigkeit = Sprachtools.Translate("zuzügl. zu Gutmenge");

						// The scheme is compared against each known value in turn; any value not
						// listed falls through to the translated "Unbekannt" label.
						if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.BilligsterAnbieter)
							ksr.Strategie = Sprachtools.Translate("Günstigster Anbieter");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.FesterAnbieter)
							ksr.Strategie = Sprachtools.Translate("Frei gewählter Anbieter");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
							ksr.Strategie = Sprachtools.Translate("Lagerdurchschnitt");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.Hauptlieferant)
							ksr.Strategie = Sprachtools.Translate("Immer Hauptlieferant");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
							ksr.Strategie = Sprachtools.Translate("Minimale Lieferzeit");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKPDurchschnitt)
							ksr.Strategie = Sprachtools.Translate("EKP Durchschnitt");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKPManuell)
							ksr.Strategie = Sprachtools.Translate("EKP manuell");
						else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKP)
							ksr.Strategie = Sprachtools.Translate("EKP aus Artikelstamm");
						else
							ksr.Strategie = Sprachtools.Translate("Unbekannt");

						ksr.KostenFLOhneZuschlag = kms.GesamtKostenFremdleistung;
						ksr.KostenFLMitZuschlag = kms.GesamtKostenFremdleistungMitZuschlag;
						ksr.KostenMaschOhneZuschlag = kms.GesamtKostenMaschine;
						ksr.KostenMaschMitZuschlag = kms.GesamtKostenMaschineMitZuschlag;
						ksr.KostenLohnOhneZuschlag = kms.GesamtKostenLohn;
						ksr.KostenLohnMitZuschlag = kms.GesamtKostenLohnMitZuschlag;
						ksr.KostenMaterialOhneZuschlag = kms.GesamtKostenMaterial;
						ksr.KostenMaterialMitZuschlag = kms.GesamtKostenMaterialMitZuschlag;

						ksr.ZuschlagFL = kalk.FaktorFremdleistung;
						ksr.ZuschlagMasch = kalk.FaktorRessourcen;
						ksr.ZuschlagLohn = kalk.FaktorPersonal;
						ksr.ZuschlagMaterial = kalk.FaktorMaterial;

						// Technology fields are copied only when present, so for a costing without
						// a current technology these columns are left unset.
						if (kalk.AktuelleTechnologie != null)
						{
							if (kalk.AktuelleTechnologie.Bezeichnung != null)
								ksr.TechBezeichnung = kalk.AktuelleTechnologie.Bezeichnung;
							if (kalk.AktuelleTechnologie.Nummer != null)
								ksr.TechNummer = kalk.AktuelleTechnologie.Nummer;
							if (kalk.AktuelleTechnologie.BasisArtikel != null && kalk.AktuelleTechnologie.BasisArtikel.Zeichnungsnummer != null)
								ksr.ZeichnNummer = kalk.AktuelleTechnologie.BasisArtikel.Zeichnungsnummer;
						}
						if (kalk.ZuletztKalkAm != null)
						{
							ksr.KalkuliertAm = kalk.ZuletztKalkAm.Date;
						}
						ksr.KalkuliertDurch = kalk.Bearbeiter.VollName;
						ksr.MaterialKostenberechnung = kalk.MaterialKosten;
						ksr.LohnKostenberechnung = kalk.LohnKosten;
						ksr.MaschinenKostenberechnung = kalk.MaschinenKosten;
						ksr.FremdleistungsKostenBerechnung = kalk.FremdleistungsKosten;

						// Only the first entry of the long-text collection is used as the comment,
						// regardless of its language, and only when it is a SprachText.
						if (kalk.LangText != null && kalk.LangText.Texte != null && kalk.LangText.Texte.Count > 0)
						{
							SprachText spText = kalk.LangText.Texte[0] as SprachText;
							if (spText != null)
								ksr.Kommentar = spText.Rtf;
						}
						ksr.NichtKalkuliert = gesamtNichtKalk;
						kalkDS.KalkulationsStaffel.AddKalkulationsStaffelRow(ksr);
					
						// With positions enabled, the recursive method adds the detailed rows for
						// this tier, starting with an empty prefix, the costing's lot size and the
						// tier's starting quantity. Otherwise a single row carrying only the tier
						// ID is added, so the tier still has a linked position row.
						if ((kalk.DruckFlags & (int)KalkPrintOptions.TechnologiePosition) != 0)
						{
							KalkulationDrucken(kms, kalkDS, kalk.KalkulationsGrundlagen, kalk.Losgröße, kms.MengeAb, "", kalk);
						}
						else
						{
							KalkulationDataSet.KalkPositionenRow kpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
							kpr.KalkStaffelID = kms.ID;
							kalkDS.KalkPositionen.AddKalkPositionenRow(kpr);
						}
					}   //Optionalcheck
				}
				return kalkDS;
			}
			#endregion
		}

		/// <summary>
		/// Builds the costing DataSet for the given tiers from the costing's current technology and
		/// opens it in a preview as an MDI child of parent, with a mail subject such as "Kalk. K1 /
		/// Techn. T-100". Exceptions from creating or showing the preview go to the notification
		/// handler.
		/// </summary>
		public static void KalkulationDrucken(ArrayList kms2Print, Kalkulation.Kalkulation kalk, Form parent)
		{
			using(KalkulationDataSet kalkDS = CreateDataSet(kalk.AktuelleTechnologie, kalk, kms2Print))
			{
				try
				{
					PreviewForm pf = new PreviewForm(Benutzerverwaltung.User.Current, 13, 1, 2, 0, true, kalkDS);
					MailMessage m = new MailMessage();
					m.Betreff = "Kalk. " + kalk.Nummer + " / Techn. " + kalk.AktuelleTechnologie.Nummer;
					m.Anhang = "Kalk_" + kalk.Nummer + "_Techn_" + kalk.AktuelleTechnologie.Nummer;
					pf.MailMessage = m;
					// The preview is disposed through the static handler below once it is closed.
					pf.FormClosed += new FormClosedEventHandler(pf_FormClosed);
					WindowsControlLibrary.MdiHelper.AddChild(pf, parent);
				}
				catch(Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Disposes the closed preview; the sender must implement IPreviewForm, otherwise the cast
		/// throws.
		/// </summary>
		private static void pf_FormClosed(object sender, FormClosedEventArgs e)
		{
			((IPreviewForm)sender).Dispose();
		}

		/// <summary>
		/// Appends the cost rows for one tier. For each operation without the costing lock it adds
		/// an operation row and, when UnterPositionen is set, sub-rows for external service,
		/// resources, materials and assemblies. Assemblies recurse with their own operations, lot
		/// size and computed quantity, and positionsNummer carries the parent number plus a dash,
		/// e.g. 20-40-10.
		/// </summary>
		public static void KalkulationDrucken(KalkMengenStaffel kms, KalkulationDataSet kalkDS, ArrayList kalkAGGrundlagen, WertEinheit losgröße,
			WertEinheit oberMenge, string positionsNummer, Kalkulation.Kalkulation kalk)
		{
			int posZähler = 0;
			// The four cost-kind switches of the costing decide which sub-rows appear; they are
			// read once per call.
			bool printLohnKosten = kalk.LohnKosten;
			bool printMatKosten = kalk.MaterialKosten;
			bool printMaschKosten = kalk.MaschinenKosten;
			bool printFLKosten = kalk.FremdleistungsKosten;
			// kpr holds the most recent operation row, and the resource, material and assembly
			// sub-rows are numbered beneath it.
			KalkulationDataSet.KalkPositionenRow kpr = null;
			int resZähler = 0;
			foreach (KalkAGGrundlagen kag in kalkAGGrundlagen)
			{
				if (!kag.Kalkulationssperre)
				{
					resZähler = 0;
					#region Arbeitsgang
					// In-house operations without an external service always get a row here,
					// whatever the sub-position flag. Operations with an external service get a
					// row only in the branch below, when sub-positions are printed and
					// external-service costs are enabled.
					if (kag.KalkFremdleistung == null)
					{
						kpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
						kpr.KalkStaffelID = kms.ID;
						kpr.Nummer = kag.Nummer;
						kpr.Bezeichnung = kag.Bezeichnung;
						kpr.Typ = PositionsTyp.Arbeitsgang.Bezeichnung;
						WertEinheit dauer;
						// The duration uses machine time per piece when it is non-zero, otherwise
						// labour time: quantity times (time per piece plus waiting plus transport)
						// plus setup time TA. E.g. 5 pieces, 2 + 1 + 1 minutes each and 10 minutes
						// setup give 5 * 4 + 10 = 30 minutes, then formatted up to the configured
						// largest time unit.
						if (kag.TSMaschine.Wert != (decimal)0)
						{
							dauer = kag.MengeAGSoll * (kag.TSMaschine + kag.Wartezeit + kag.Transportzeit) + kag.TA;
						}
						else
						{
							dauer = kag.MengeAGSoll * (kag.TSLohn + kag.Wartezeit + kag.Transportzeit) + kag.TA;
						}
						kpr.Beschreibung = kag.ToString() + " in " + WertEinheit.Time2String(dauer,PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
						kpr.Durchlaufzeit = WertEinheit.Time2String(dauer,PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
						kpr.Summenkosten = kag.Kosten;
						// Operation rows fill the sum column and put -1 in the single-cost column;
						// the sub-rows below do the reverse.
						kpr.Einzelkosten = -1.0m;
						// Multiplication binds before concatenation, so with an empty prefix the
						// operations become 10, 20, 30, and with prefix "20-40-" the first becomes
						// "20-40-10".
						kpr.Position = positionsNummer + ++posZähler * 10;
						// The scrap rate is printed with two decimals and a percent sign, e.g. 2.5
						// gives "2.50 %".
						kpr.AusschussQuote = kag.AusschussQuote.ToString("n2") + " %";
						kpr.AusschussFix = kag.Ausschuss.ToString();

						kalkDS.KalkPositionen.AddKalkPositionenRow(kpr);

						// Fixe Kosten
						if (kag.FixeKosten != 0.0m)
						{
							// Fixed costs are charged per run, so the single cost is the fixed
							// cost times the planned run count, e.g. 3 runs at 12.50 give 37.50;
							// this row becomes the operation's first sub-row.
							KalkulationDataSet.KalkPositionenRow fkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
							fkpr.KalkStaffelID = kms.ID;
							fkpr.Typ = "fixe AG-Kosten pro Durchführung";
							fkpr.Summenkosten = -1.0m;
							fkpr.Einzelkosten = kag.FixeKosten * kag.MengeAGSoll; ;
							fkpr.Beschreibung = "Kosten: " + kag.MengeAGSoll + " Durchläufe * " + kag.FixeKosten.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " € / Durchlauf";
							fkpr.Position = kpr.Position + "-" + ++resZähler * 10;
							kalkDS.KalkPositionen.AddKalkPositionenRow(fkpr);
						}
					}
					#endregion
					if ((kalk.DruckFlags & (int)KalkPrintOptions.UnterPositionen) != 0)
					{
						// Sub-position numbering restarts for each operation and continues after
						// the fixed-cost row above.
						#region Fremdleistung unter AG
						if (printFLKosten && kag.KalkFremdleistung != null)
						{
							kpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
							kpr.KalkStaffelID = kms.ID;
							kpr.Nummer = kag.Nummer;
							kpr.Bezeichnung = kag.Bezeichnung;
							kpr.Typ = PositionsTyp.Arbeitsgang.Bezeichnung;
							kpr.Beschreibung = kag.ToString();
							kpr.Summenkosten = kag.Kosten;
							kpr.Einzelkosten = -1.0m;
							kpr.Position = positionsNummer + ++posZähler * 10;
							WertEinheit lz;
							// Without a delivery time, the external-service duration is shown as
							// zero.
							if (kag.KalkFremdleistung.Lieferzeit != null)
								lz = kag.KalkFremdleistung.Lieferzeit;
							else
								lz = new WertEinheit(0m, Einheiten.GetEinheitByID(11));
							kpr.Beschreibung = kag.ToString() + " in " + WertEinheit.Time2String(lz,PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
							kpr.Durchlaufzeit = WertEinheit.Time2String(lz,PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
							kalkDS.KalkPositionen.AddKalkPositionenRow(kpr);

							// Fixe Kosten
							if (kag.FixeKosten != 0.0m)
							{
								KalkulationDataSet.KalkPositionenRow fkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
								fkpr.KalkStaffelID = kms.ID;
								fkpr.Typ = "fixe AG-Kosten pro Durchführung";
								fkpr.Summenkosten = -1.0m;
								fkpr.Einzelkosten = kag.FixeKosten * kag.MengeAGSoll; ;
								fkpr.Beschreibung = "Kosten: " + kag.MengeAGSoll + " Durchläufe * " + kag.FixeKosten.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " € / Durchlauf";
								fkpr.Position = kpr.Position + "-" + ++resZähler * 10;
								kalkDS.KalkPositionen.AddKalkPositionenRow(fkpr);
							}


							// The external-service row follows the fixed-cost row, so it is
							// numbered -20 when fixed costs exist and -10 otherwise.
							KalkulationDataSet.KalkPositionenRow fkpr2 = kalkDS.KalkPositionen.NewKalkPositionenRow();
							fkpr2.KalkStaffelID = kms.ID;
							fkpr2.Nummer = kag.KalkFremdleistung.ArtikelNummer;
							fkpr2.Bezeichnung = kag.KalkFremdleistung.ArtikelBezeichnung;
							fkpr2.Typ = "Fremdleistung";
							fkpr2.Summenkosten = -1.0m;
							fkpr2.Einzelkosten = kag.KalkFremdleistung.Kosten;
							fkpr2.Beschreibung = kag.KalkFremdleistung.ToString(kag.MengeAGSoll);
							fkpr2.Position = kpr.Position + "-" + ++resZähler * 10;
							kalkDS.KalkPositionen.AddKalkPositionenRow(fkpr2);
						}
						#endregion
						else if (kag.KalkFremdleistung == null)
						{
							#region Ressourcen unter AG
						// Ressourcen Kosten
						foreach (KalkResGrundlagen krg in kag.KalkRessourcen)
						{
							// Resource rows need an operation row to hang under; kpr is null only
							// while no operation row has been created in this call.
							if (kpr != null)
							{
								// Each resource whose kind is enabled yields two rows: first its
								// setup cost with setup time TA, then its processing cost with
								// labour time for human resources or machine time for others. E.g.
								// one worker and one machine with both kinds enabled give four
								// rows, numbered after any fixed-cost row.
								if ((printLohnKosten && RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
									|| (printMaschKosten && !RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp)))
								{
									KalkulationDataSet.KalkPositionenRow rkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
									rkpr.KalkStaffelID = kms.ID;
									rkpr.Nummer = krg.Nummer;
									rkpr.Bezeichnung = krg.Bezeichnung;
									rkpr.Typ = WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(krg.RessourcenTyp);
									rkpr.Beschreibung = krg.ToString(kag.TA, true, kag.MengeAGSoll);
									rkpr.Einzelkosten = krg.KostenRüsten;
									rkpr.Summenkosten = -1.0m;
									rkpr.Position = kpr.Position + "-" + ++resZähler * 10;
									kalkDS.KalkPositionen.AddKalkPositionenRow(rkpr);
								}
								if (printLohnKosten && RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
								{
									KalkulationDataSet.KalkPositionenRow rkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
									rkpr.KalkStaffelID = kms.ID;
									rkpr.Nummer = krg.Nummer;
									rkpr.Bezeichnung = krg.Bezeichnung;
									rkpr.Typ = WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(krg.RessourcenTyp);
									rkpr.Beschreibung = krg.ToString(kag.TSLohn, false, kag.MengeAGSoll);
									rkpr.Einzelkosten = krg.KostenBearbeiten;
									rkpr.Summenkosten = -1.0m;
									rkpr.Position = kpr.Position + "-" + ++resZähler * 10;
									kalkDS.KalkPositionen.AddKalkPositionenRow(rkpr);
								}
								else if (printMaschKosten && !RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
								{
									KalkulationDataSet.KalkPositionenRow rkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
									rkpr.KalkStaffelID = kms.ID;
									rkpr.Nummer = krg.Nummer;
									rkpr.Bezeichnung = krg.Bezeichnung;
									rkpr.Typ = WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(krg.RessourcenTyp);
									rkpr.Beschreibung = krg.ToString(kag.TSMaschine, false, kag.MengeAGSoll);
									rkpr.Einzelkosten = krg.KostenBearbeiten;
									rkpr.Summenkosten = -1.0m;
									rkpr.Position = kpr.Position + "-" + ++resZähler * 10;
									kalkDS.KalkPositionen.AddKalkPositionenRow(rkpr);
								}
							}
						}
								#endregion
						// Materialkosten
						if (printMatKosten && kpr != null)
						{
							#region Material unter AG
							// Materials and, below them, assemblies are listed only when material
							// costs are printed; both continue the operation's sub-row numbering
							// after the resources.
							foreach (KalkMatGrundlagen kmg in kag.KalkMaterialien)
							{
								KalkulationDataSet.KalkPositionenRow mkpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
								mkpr.KalkStaffelID = kms.ID;
								mkpr.Nummer = kmg.Nummer;
								mkpr.Bezeichnung = kmg.Bezeichnung;
								mkpr.Typ = PositionsTyp.Material.Bezeichnung;
								mkpr.Einzelkosten = kmg.Kosten;
								mkpr.Summenkosten = -1.0m;
								mkpr.Position = kpr.Position + "-" + ++resZähler * 10;

								#region Menge ermitteln
								// The extra material quantity is zero in the unit of the variable
								// quantity, unless the material is a variant above 1 whose unit
								// can be resolved; then the material factor in that unit is used.
								WertEinheit mengeMaterial = new WertEinheit(0m, kmg.MengeVar.AktEinheit);
								if (kmg.VariantenID > 1)
								{
									int einheitID = KalkulationMatrix.GetPPSEinheitID(kmg.VariantenID);
									if (einheitID != -1)
									{
										mengeMaterial = new WertEinheit(kmg.MaterialFaktor, Einheiten.GetEinheitByID(einheitID));
									}
								}
								// The base quantity is the operation's output quantity when the
								// material refers to output; otherwise it is the planned operation
								// quantity.
								WertEinheit menge = (kmg.MaterialBezug == MatBgBezug.BezugAufAusbringgröße)
									? KalkulationMatrix.BerechneMaterialMenge(kag.Ausbringmenge, kmg.MengeVar, kmg.MengeFix, mengeMaterial)
									: KalkulationMatrix.BerechneMaterialMenge(kag.MengeAGSoll, kmg.MengeVar, kmg.MengeFix, mengeMaterial);
								#endregion

								// Variants above 1 are described with supplier, quantity, the
								// quantity converted to the purchase unit and the price per
								// purchase unit, e.g. "20.00 m (2.00 Rolle * 15.00 €/Rolle)"; all
								// others are described as a direct article with quantity times
								// price.
								if (kmg.VariantenID > 1)
								{
									Artikel ka = Artikel.Load(kmg.VariantenID);
									decimal ekMenge = PPS.Planung.Technologien.Kalkulation2.Kalkulator.PPS2EKEinheitKatalogartikel(ka, menge, kmg.LieferantID, kmg.KatalogartikelID, true);
									string ekEinheit = PPS.Planung.Technologien.Kalkulation2.Kalkulator.GetEinheitKatalogartikel(ka, kmg.LieferantID, kmg.KatalogartikelID, true);
									mkpr.Beschreibung = "Lieferant: " + kmg.Lieferant + " - " + menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
										+ " (" + ekMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
										ekEinheit + " * "
										+ kmg.EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €/" + ekEinheit + ")";
								}
								else
								{
									mkpr.Beschreibung = "Direktartikel: " + menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * "
										+ kmg.EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
								}

								kalkDS.KalkPositionen.AddKalkPositionenRow(mkpr);
							}
							#endregion
							#region Baugruppen verarbeiten
							foreach (KalkBgGrundlagen kbg in kag.KalkBaugruppen)
							{
								KalkulationDataSet.KalkPositionenRow bgpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
								bgpr.KalkStaffelID = kms.ID;
								bgpr.Nummer = kbg.Nummer;
								bgpr.Bezeichnung = kbg.Bezeichnung;
								bgpr.Typ = PositionsTyp.Technologie.Bezeichnung;
								bgpr.Beschreibung = kbg.ToString(losgröße, oberMenge, kag.MengeAGSoll);
								bgpr.Position = kpr.Position + "-" + ++resZähler * 10;
								bgpr.ZeichnungsNummer = kbg.Zeichnungsnummer;

								#region Kosten
								// In-house assemblies fill the sum column and stock withdrawals
								// the single-cost column; any other kind leaves both unset.
								if (kbg.Baugruppenbezugsart == BaugruppenBezugsArt.Eigenfertigung)
								{
									bgpr.Einzelkosten = -1.0m;
									bgpr.Summenkosten = kbg.Kosten;
								}
								else if (kbg.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
								{
									bgpr.Einzelkosten = kbg.Kosten;
									bgpr.Summenkosten = -1.0m;
								}
								#endregion

								#region Betrachtung Menge auf welche sich das Material bezieht
								// Unlike materials, assemblies pass no extra material quantity to
								// the calculation.
								WertEinheit menge = (kbg.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
									? KalkulationMatrix.BerechneMaterialMenge(kag.Ausbringmenge, kbg.MengeVar, kbg.MengeFix, null)
									: KalkulationMatrix.BerechneMaterialMenge(kag.MengeAGSoll, kbg.MengeVar, kbg.MengeFix, null);
								#endregion

								if (kbg.VariantenID > 1)
								{
									Artikel ka = Artikel.Load(kbg.VariantenID);
									decimal ekMenge = PPS.Planung.Technologien.Kalkulation2.Kalkulator.PPS2EKEinheitKatalogartikel(ka, menge, kbg.LieferantID, kbg.KatalogartikelID, true);
									string ekEinheit = PPS.Planung.Technologien.Kalkulation2.Kalkulator.GetEinheitKatalogartikel(ka, kbg.LieferantID, kbg.KatalogartikelID, true);
									// Only variants above 1 get a rewritten description; otherwise
									// the text from kbg.ToString stays.
									if (kbg.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
									{
										bgpr.Beschreibung = "Lieferant: " + kbg.Lieferant + " - " + menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
											+ " (" + ekMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " +
											ekEinheit + " * "
											+ kbg.EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €/" + ekEinheit + ")";
									}
									else if (kbg.Baugruppenbezugsart == BaugruppenBezugsArt.Eigenfertigung)
									{
										bgpr.Beschreibung = "Eigenfertigung: " + menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
									}
								}
								kalkDS.KalkPositionen.AddKalkPositionenRow(bgpr);

								// The nested quantity is the assembly's variable quantity for this
								// operation plus its fixed quantity. It becomes oberMenge of the
								// recursive call, together with the assembly's own lot size and
								// operations.
								WertEinheit menge2 = kbg.GetMengeVar(losgröße, oberMenge, kag.MengeAGSoll) + kbg.MengeFix;
								// Rows of the assembly's operations are numbered under the
								// assembly row and linked to the same tier ID.
								KalkulationDrucken(kms, kalkDS, kbg.KalkArbeitsgänge, kbg.Losgroesse, menge2, bgpr.Position + "-", kalk);
							}
							#endregion
						}
						}
					}
				}
			}
            // Runs at the end of every call, including each nested assembly call, so the supplier
            // cache is emptied after each assembly's rows as well as after the whole tier.
            PPS.Planung.Technologien.Kalkulation2.KalkulationLieferantenCache.ClearCache();

        }
		#endregion
    }   //-- End Class
}   //-- End Namespace
