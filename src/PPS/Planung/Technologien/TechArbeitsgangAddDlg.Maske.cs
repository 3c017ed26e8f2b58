/*
 * Moves one technology position's work step (Arbeitsgang) between the domain objects and this
 * dialog, checks the entries, and keeps the outsourced-article data in step with the chosen
 * article. MaskenLaden fills the controls from a TechnologiePosition and keeps isLoading true
 * while doing so, which tells ucArtikel_AuswahlGeändert to skip its rebate copying.
 * EingabeFehlerAbfangen and EingabeFehlerBedingungAbfangen each stop at the first broken rule,
 * show it as a notification and return false. DatenAusDialog then writes the control values back
 * into techPos, setting a modified flag per field, and saves the Arbeitsgang inside its edit mode.
 * The methods share techPos, aktTechnologie, isLoading and letzteArtikelnummer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using ArtikelModul;
using ArtikelModul.Rabatte;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Technologien
{
	public partial class TechArbeitsgangAddDlg : WindowsControlLibrary.FenvitoBaseDialog
	{
		#region Operations / Functions

		/// <summary>
		/// Stores the position in techPos before any control is filled, because handlers raised by
		/// setting control values read techPos.
		/// </summary>
		private void MaskenLaden(TechnologiePosition pos)
		{
			isLoading = true;
			this.techPos = pos;

			ucTechnologiePosition.PositionsTyp = PositionsTyp.Arbeitsgang;
			ucTechnologiePosition.TechnologiePosition = pos.Arbeitsgang;
			// Calls the component control's Validating handler directly, with a null sender and a
			// preset Cancel, so its logic runs for the position just assigned.
			this.ucTechnologiePosition_Validating(null, new CancelEventArgs(true));

			this.tbPosition.Text = pos.PositionsNummer.ToString();
			this.tbMengeFix.Value = pos.MengeFix;
			this.tbMengeVar.Value = pos.MengeVar;
			this.cobDurchführungenSetzen(pos.Arbeitsgang.DurchführungenArt);

			this.ucBearbeitungsmenge.WertEinheit = pos.BearbeitungsMenge;
			this.ucBenötigteMenge.WertEinheit = pos.BenötigteMenge;
			this.tbFixeKosten.Value = pos.Arbeitsgang.FixeKosten;
		
			// The time, scrap and resource controls are all initialised from the position's own
			// Arbeitsgang and its Eigenleistung objects.
			this.ucDurchlaufZyklus.Init(pos.Arbeitsgang.Eigenleistung.Zeitobjekt);
			this.ucAusschuss.Init(pos.Arbeitsgang.Eigenleistung.AusschussObjekt);
			this.ucRessourcen.Init(pos.Arbeitsgang);
			
			// Uses the cached outsourcing record first. If filling any control from it throws,
			// FLTechPos is cleared so that the block below reloads the record from the database.
			if (techPos.FLTechPos != null)
			{
				try
				{
					this.ucArtikel.Text					= techPos.FLTechPos.ArtikelNummer;
					this.tbArtikelBezeichnung.Text		= techPos.FLTechPos.ArtikelBezeichnung;
					this.tbArtikelBezeichnung2.Text		= techPos.FLTechPos.ArtikelBezeichnung2;
					this.tbZeichnungsnummer.Text		= techPos.FLTechPos.ArtikelZeichnungsnummer;
					// A failing article lookup is swallowed here, so only version and date stay
					// unfilled while the rest of the outsourcing data is still shown.
					try
					{
						// Prefers the article that ucArtikel resolved after its Text was set, and
						// loads it by number only when the control found none.
						Artikel artikel = (ucArtikel.Artikel==null) ? 
							Artikel.Load(techPos.FLTechPos.ArtikelNummer) :
							ucArtikel.Artikel;
						tbVersion.Text = artikel.BasisArtikel.Version;
						dateDatum.FenvitoValue = artikel.BasisArtikel.VersionVon;
					}
					catch {}
					this.rtbArtikelBemerkung.Rtf		= Converter.ConvertToRtfIfNot(techPos.FLTechPos.ArtikelBemerkung);
					this.ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = techPos.FLTechPos.TechPosID;
					// Resets the user-change marker after loading, because DatenAusDialog sets
					// IsModFremdleistungsartikel from IsChangedByUser.
					this.ucFremdleistungArtikelAnbieterliste.SetChangedByUser(false);
				}
				catch
				{
					techPos.FLTechPos = null;
				}
			}

			if (techPos.FLTechPos==null)
			{
				// Reached when no outsourcing record was cached or filling from it failed. When
				// the database also returns null, the outsourcing fields keep their previous
				// contents.
				FremdleistungTechPos flTechPos = techPos.GetFLTechPosAusDB();
				if (flTechPos!=null)
				{
					this.ucArtikel.Text					= flTechPos.ArtikelNummer;
					this.tbArtikelBezeichnung.Text		= flTechPos.ArtikelBezeichnung;
					this.tbArtikelBezeichnung2.Text		= flTechPos.ArtikelBezeichnung2;
					this.tbZeichnungsnummer.Text		= flTechPos.ArtikelZeichnungsnummer;
					try
					{
						Artikel artikel = (ucArtikel.Artikel==null) ? 
							Artikel.Load(flTechPos.ArtikelNummer) :
							ucArtikel.Artikel;
						tbVersion.Text = artikel.BasisArtikel.Version;
						dateDatum.FenvitoValue = artikel.BasisArtikel.VersionVon;
					}
					catch {}
					this.rtbArtikelBemerkung.Rtf		= Converter.ConvertToRtfIfNot(flTechPos.ArtikelBemerkung);
					this.ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = flTechPos.TechPosID;
					this.ucFremdleistungArtikelAnbieterliste.SetChangedByUser(false);
				}
			}
			if (pos.IsOptional)
				rbOptional.Checked = true;
			else
				rbStandard.Checked = true;
			cbEigen.Checked = pos.CanEigenleistung;
			cbFremd.Checked = pos.CanFremdleistung;
			cbKalkSperre.Checked = pos.Kalkulationssperre;
			//hier werden keine Daten erstmal nachgeladen, sonst wird das ganze System
			//und die Ladezeitet extrem ausgebremst
			zeitenLaden = true;
			this.rtbBemerkung.Rtf = Converter.ConvertToRtfIfNot(pos.Bemerkung);
			isPositionEdit = true;
			this.PositionenShow();
			

			InitBeistellungen();
			
			// isLoading is cleared only at the very end, so every handler raised by the steps
			// above still sees the dialog as loading.
			isLoading = false;
		}
		
		/// <summary>
		/// Returns false without a message when no component is selected. Otherwise each rule
		/// throws an ApplicationException that the catch turns into a single notification, so only
		/// the first failing rule is reported.
		/// </summary>
		private bool EingabeFehlerAbfangen(Aktion aktion)
		{
			if (ucTechnologiePosition.TechnologiePosition == null) return false;
			try
			{
				//Eindeutigkeit der Positionsnr. ist nur beim Hinzufügen
				//notwendig - also wenn Aktion.add = aktion
				if (aktion==Aktion.add)
				{
					foreach(TechnologiePosition pos in aktTechnologie.Positioncollection)
					{
						// Compares the number as text and skips the position's own PosID. An entry
						// of "010" therefore does not clash with an existing position 10, because
						// "10" != "010".
						if (pos.PositionsNummer.ToString() == tbPosition.Text && pos.PosID!=this.TechPos.PosID)
						{
							throw new ApplicationException(Sprachtools.Translate("Die Positionsnummer {0} ist bereits vergeben.\nBitte wählen Sie eine andere Nummer aus.", tbPosition.Text));
						}
					}
				}

				// The rule that both quantities cannot be zero applies only once a component
				// number is set. Example: fixed 0 and variable 0 is rejected, while fixed 0 and
				// variable 2 passes.
				if (ucTechnologiePosition.TechnologiePositionNummer != "" && tbMengeFix.Value == 0 && tbMengeVar.Value == 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Werte 'variable Menge' und 'fixe Menge' haben beide den Wert 0.\nEins von ihnen muss aber einen Wert haben."));
				}

				if (ucTechnologiePosition.TechnologiePositionNummer == "")
				{
					// The entered position number is kept in aktPosNummer before the missing
					// component is reported.
					aktPosNummer = int.Parse(tbPosition.Text);
					throw new ApplicationException(Sprachtools.Translate("Wählen Sie bitte eine Technologiekomponente aus."));
				}

				if (!this.cbEigen.Checked && !this.cbFremd.Checked)
				{
					throw new ApplicationException(Sprachtools.Translate("Wählen sie eine Fertigungsart aus! (Eigenleistung, Fremdleistung)"));
				}
			}
			catch(ApplicationException e)
			{
				FenvitoEvents.Notification(e.Message, Sprachtools.Translate("Achtung"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validates the current entries. Where a rule has a matching control, that control
		/// receives focus before the message, so the user lands on the field to correct.
		/// </summary>
		private bool EingabeFehlerBedingungAbfangen()
		{
			try
			{
				if (ucTechnologiePosition.TechnologiePosition == null)
				{
					ucTechnologiePosition.Focus();
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie zunächst einen Arbeitsgang aus"));
				}

				if (rbProz.Checked && tbProz.Text=="")
				{
					tbProz.Focus();
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte für diese Bedingung noch einen Wert für die entsprechende Prozente ein."));
				}
				
				if (rbProz.Checked)
				{
					// With percentage mode, zero transfer or transport quantities are replaced by
					// 1 and still reported. The method returns false, so the user sees the
					// adjusted values and has to confirm again.
					if (ucÜbergabemenge.Wert == 0.0m || ucMaxTransport.Wert == 0.0m)
					{
						if (ucÜbergabemenge.Wert == 0.0m)
							ucÜbergabemenge.Wert = 1.0m;
						if (ucMaxTransport.Wert == 0.0m)
							ucMaxTransport.Wert = 1.0m;
						throw new ApplicationException(Sprachtools.Translate("Die Übergabe- als auch die Transportmenge dürfen nicht 0 sein. Die Werte wurden angepasst."));
					}
				}

				if (ucBearbeitungsmenge.WertEinheit == null)
				{
					ucBearbeitungsmenge.Focus();
					throw new ApplicationException(Sprachtools.Translate("Die Bearbeitungsmenge darf nicht leer sein."));
				}

				if (ucBenötigteMenge.WertEinheit == null)
				{
					ucBenötigteMenge.Focus();
					throw new ApplicationException(Sprachtools.Translate("Die benötigte Menge darf nicht leer sein."));
				}

				// A processing quantity of 0 or less is rejected. Example: 0 pieces fails, 0.5
				// pieces passes.
				if (ucBearbeitungsmenge.WertEinheit != null && ucBearbeitungsmenge.WertEinheit.Wert<=0)
				{
					ucBearbeitungsmenge.Focus();
					throw new ApplicationException(Sprachtools.Translate("Die Bearbeitungsmenge darf nicht kleiner oder gleich 0 sein."));
				}

				// An outsourced position needs either an article number or a description. Only
				// both empty is refused.
				if (cbFremd.Checked && ucArtikel.Text=="" && tbArtikelBezeichnung.Text=="")
				{
					ucArtikel.Focus();
					throw new ApplicationException(Sprachtools.Translate("Die Technologieposition ist als fremdleistbar gekennzeichnet! Es wurden jedoch nicht die benötigten Angaben getätigt (Nummer bzw. Bezeichnung)!"));
				}

				// Requires at least one purchase price tier for this position at quantity 1.
				// ucArtikel_AuswahlGeändert creates such a tier when the supplier list is empty.
				if (cbFremd.Checked && ArtikelModul.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(this.techPos.PosID, 1.0m).Rabatte.Length == 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte hinterlegen Sie eine (gültige) Anbieterstaffel mit der Menge '1' auf der Registerkarte Fremdleistung!"));
				}

				if (cbFremd.Checked)
				{
					// Fetches the tiers again with quantity 0. Each returned tier must have a
					// supplier and one of the two fixed-price types.
					foreach(Rabatt r in ArtikelModul.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(this.techPos.PosID, 0.0m).Rabatte)
					{
						if (r.Lieferant==null)
						{
							throw new ApplicationException(Sprachtools.Translate("Einer Preisstaffel für Fremdleistung wurde keine Lieferant zugeordnet!"));
						}
						if (r.RabattTyp != RabattTyp.FestpreisAbMenge && r.RabattTyp != RabattTyp.FestpreisBisMenge)
						{
							throw new ApplicationException(Sprachtools.Translate("Eine Preisstaffel besitzt nicht den Rabatttyp 'Festpreis ab' oder 'Festpreis bis'!"));
						}
					}
				}

			}
			catch(ApplicationException e)
			{
				FenvitoEvents.Notification(e.Message, Sprachtools.Translate("Achtung"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Scans techPos.BedingungCollection for an entry whose PositionID equals the given
		/// position's PosID. Returns false when techPos or the collection is null or empty.
		/// </summary>
		private bool IsPositionInBedingung(TechnologiePosition tp)
		{
			
			if(techPos != null && techPos.BedingungCollection!= null && techPos.BedingungCollection.Count > 0)
			{
				foreach(BedingungPosition bedingung in techPos.BedingungCollection)
				{
					if(bedingung.PositionID == tp.PosID)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Null-aware comparison: two nulls count as identical, a null and a non-null do not.
		/// Otherwise the check is delegated to WertEinheit.IsIdentical.
		/// </summary>
		private bool IsIdentical(WertEinheit we1, WertEinheit we2)
		{
			if (we1==null) return we2==null;
			return we1.IsIdentical(we2);
		}

		/// <summary>
		/// Copies the dialog back into techPos. All IsMod flags are reset first, so they describe
		/// only this save. Each flag is computed before its field is overwritten; reversing that
		/// order would always yield false. Example: MengeFix 5 with 5 in the field gives
		/// IsModMengeFix false.
		/// </summary>
		private void DatenAusDialog()
		{
			this.techPos.ResetIsModAttribs();
			this.techPos.IsModMengeFix = this.techPos.MengeFix != this.tbMengeFix.Value;
			this.techPos.MengeFix = this.tbMengeFix.Value;
			
			this.techPos.IsModMengeVar = this.techPos.MengeVar != this.tbMengeVar.Value;
			this.techPos.MengeVar = this.tbMengeVar.Value;
			
			// The position text is parsed with int.Parse both for the comparison and for the
			// assignment.
			this.techPos.IsModPositionsNummer = this.techPos.PositionsNummer != int.Parse(this.tbPosition.Text);
			this.techPos.PositionsNummer = int.Parse(this.tbPosition.Text);
			this.techPos.IsModIsOptional = this.techPos.IsOptional != this.rbOptional.Checked;
			this.techPos.IsOptional = this.rbOptional.Checked;
			// The remark is compared as an RTF string, so a change in formatting alone also sets
			// the flag.
			this.techPos.IsModBemerkung = this.techPos.Bemerkung != this.rtbBemerkung.Rtf;
			this.techPos.Bemerkung = this.rtbBemerkung.Rtf;
			this.techPos.IsModBenötigteMenge = this.techPos.BenötigteMenge != this.ucBenötigteMenge.WertEinheit;
			this.techPos.BenötigteMenge = this.ucBenötigteMenge.WertEinheit;
			this.techPos.IsModCanEigenleistung = this.techPos.CanEigenleistung != this.cbEigen.Checked;
			this.techPos.CanEigenleistung = this.cbEigen.Checked;
			this.techPos.IsModCanFremdleistung = this.techPos.CanFremdleistung != this.cbFremd.Checked;
			this.techPos.CanFremdleistung = this.cbFremd.Checked;
			this.techPos.IsModKalkulationssperre = this.techPos.Kalkulationssperre != this.cbKalkSperre.Checked;
			this.techPos.Kalkulationssperre = this.cbKalkSperre.Checked;



			// Declared outside the try so that catch and finally can reach it.
			Arbeitsgang arbeitsgangKopie = null;

			// Fremdleistungstechposition speichern
			if (this.techPos.CanFremdleistung && this.techPos.FLTechPos == null)
			{
				// With outsourcing allowed and no record present, a new record is built from the
				// article fields and IsModFremdleistung is set without comparing anything.
				FremdleistungTechPos flTechPos = new FremdleistungTechPos(this.aktTechnologie);
				flTechPos.TechPosID = this.techPos.PosID;
				flTechPos.ArtikelNummer = this.ucArtikel.Text;
				flTechPos.ArtikelBezeichnung = this.tbArtikelBezeichnung.Text;
				flTechPos.ArtikelBezeichnung2 = this.tbArtikelBezeichnung2.Text;
				flTechPos.ArtikelBemerkung = this.rtbArtikelBemerkung.Rtf; 				
				techPos.FLTechPos = flTechPos;
				techPos.IsModFremdleistung = true;

				// The supply value comes from the Arbeitsgang only when the checkbox is ticked.
				// Otherwise -1 is stored.
				if(this.cbBerücksichtigen.Checked)
				{
					flTechPos.Beistellwert = this.techPos.Arbeitsgang.Beistellwert;		// beim speichern wird der LBS-Wert des ArtikelP.UControls genommen
				}
				else
				{
					flTechPos.Beistellwert = -1;
				}
				techPos.Arbeitsgang.LBSBerechnen = this.cbBerücksichtigen.Checked;
				techPos.Arbeitsgang.Beistellungen =this.lvBeistellungen.Beistellungen;
				techPos.Arbeitsgang.zuLöschendeBeistellungen = this.lvBeistellungen.zuLöschendeLBS;
			
			}
			else if (this.techPos.CanFremdleistung && this.techPos.FLTechPos != null)
			{
				
				// For an existing record, the flag is true if any of the five fields differs from
				// the dialog, and it is computed before the fields are overwritten. When
				// CanFremdleistung is false, neither branch runs and FLTechPos stays as it was.
				this.techPos.IsModFremdleistung = this.techPos.FLTechPos.TechPosID != this.techPos.PosID ||
					this.techPos.FLTechPos.ArtikelNummer != this.ucArtikel.Text ||
					this.techPos.FLTechPos.ArtikelBezeichnung != this.tbArtikelBezeichnung.Text ||
					this.techPos.FLTechPos.ArtikelBezeichnung2 != this.tbArtikelBezeichnung2.Text ||
					this.techPos.FLTechPos.ArtikelBemerkung != this.rtbArtikelBemerkung.Rtf;
				this.techPos.FLTechPos.TechPosID = this.techPos.PosID;
				this.techPos.FLTechPos.ArtikelNummer = this.ucArtikel.Text;
				this.techPos.FLTechPos.ArtikelBezeichnung = this.tbArtikelBezeichnung.Text;
				this.techPos.FLTechPos.ArtikelBezeichnung2 = this.tbArtikelBezeichnung2.Text;
				this.techPos.FLTechPos.ArtikelBemerkung = this.rtbArtikelBemerkung.Rtf; 

				if(this.cbBerücksichtigen.Checked)
				{
					this.techPos.FLTechPos.Beistellwert = techPos.Arbeitsgang.Beistellwert;		// beim speichern wird der LBS-Wert des ArtikelP.UControls genommen
				}
				else
				{
					this.techPos.FLTechPos.Beistellwert = -1;
				}
				this.techPos.Arbeitsgang.LBSBerechnen = this.cbBerücksichtigen.Checked;
				this.techPos.Arbeitsgang.Beistellungen =this.lvBeistellungen.Beistellungen;
				this.techPos.Arbeitsgang.zuLöschendeBeistellungen = this.lvBeistellungen.zuLöschendeLBS;
			
			}
			try
			{
				// The selected component is used only as an Arbeitsgang, and only its Bezeichnung
				// is taken over below.
				Arbeitsgang gewählterArbeitsgang = (Arbeitsgang)this.ucTechnologiePosition.TechnologiePosition;

				// ableiten, was geändert wurde
				if (lvMaterialZuordnung.IsChangedByUser())
					techPos.IsModMaterialzuordnung = true;
				// These flags come from the controls' own change markers, not from comparing
				// values.
				if (ucRessourcen.IsChangedByUser())
					techPos.IsModRessourcen = true;
				if (ucFremdleistungArtikelAnbieterliste.IsChangedByUser())
					techPos.IsModFremdleistungsartikel = true;
				if (lvTechnologieZuordnung.IsChangedByUser())
					techPos.IsModBaugruppen = true;

				// editieren
				arbeitsgangKopie = techPos.Arbeitsgang;
				// arbeitsgangKopie holds the position's own Arbeitsgang object, which is put into
				// edit mode before it is changed. The finally block always leaves edit mode again.
				arbeitsgangKopie.QueryEditmode();
				if (arbeitsgangKopie.Bezeichnung != gewählterArbeitsgang.Bezeichnung)
				{
					arbeitsgangKopie.Bezeichnung = gewählterArbeitsgang.Bezeichnung;
					techPos.IsModArbeitsgang = true;
				}
				// Uses the null-aware IsIdentical helper, so a processing quantity that is null on
				// both sides is not flagged as changed.
				if (!IsIdentical(ucBearbeitungsmenge.WertEinheit, arbeitsgangKopie.Bearbeitungsmenge))
				{
					arbeitsgangKopie.Bearbeitungsmenge = this.ucBearbeitungsmenge.WertEinheit;
					techPos.IsModBearbeitungsmenge = true;
				}
				// With no time object stored, the control's object is taken over. The flag is set
				// only when the control holds an object.
				if (arbeitsgangKopie.Eigenleistung.Zeitobjekt == null) // wenn arbeitsgangKopie kein Zeitobjekt hat
				{
					arbeitsgangKopie.Eigenleistung.Zeitobjekt = ucDurchlaufZyklus.ZeitObjekt; // dann bekommt dieser eins zugewiesen
					techPos.IsModZeitobjekt = (ucDurchlaufZyklus.ZeitObjekt != null);
				}
				else if (!arbeitsgangKopie.Eigenleistung.Zeitobjekt.IsIdentical(zeitObjektKopie)) // wenn das Zeitobjekt irgendwie verändert wurde
				{
					arbeitsgangKopie.Eigenleistung.Zeitobjekt = ucDurchlaufZyklus.ZeitObjekt; // dann wird von uns eingegebene Zeitobjekt (ucDurchlaufZyklus.ZeitObjekt) zugewiesen
					techPos.IsModZeitobjekt = true;
				}
				// Scrap follows the same pattern as the time object: with nothing stored, the
				// control's object is taken over. Otherwise the stored object is compared with
				// ausschussObjektKopie to decide the flag.
				if (arbeitsgangKopie.Eigenleistung.AusschussObjekt == null)
				{
					arbeitsgangKopie.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
					techPos.IsModAusschuss = (ucAusschuss.AusschussObjekt != null);
				}
				else if (!arbeitsgangKopie.Eigenleistung.AusschussObjekt.IsIdentical(ausschussObjektKopie))
				{
					arbeitsgangKopie.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
					techPos.IsModAusschuss = true;
				}
				// The control's scrap object is assigned again unconditionally, so the branches
				// above only decide the flag. Its fixed scrap is then converted to the unit of the
				// processing quantity.
				arbeitsgangKopie.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
				arbeitsgangKopie.Eigenleistung.AusschussObjekt.AusschussFix.ConvertTo(arbeitsgangKopie.Bearbeitungsmenge.AktEinheit);
				//			Eigentliche Aktualisierung
				this.techPos.IsModFixeKosten = (arbeitsgangKopie.FixeKosten != this.tbFixeKosten.Value);

				// The execution type is replaced only when the selected item really is a
				// DurchführungenArt. Otherwise the previous one stays. IsModFixeKosten above is
				// computed before FixeKosten is overwritten.
				if(cobDurchführungen.SelectedItem!=null)
				{
					DurchführungenArt art = cobDurchführungen.SelectedItem as DurchführungenArt;

					if(art!=null)
						arbeitsgangKopie.DurchführungenArt = art;
				}
				arbeitsgangKopie.FixeKosten = this.tbFixeKosten.Value;
				// Marks the Eigenleistung and the Arbeitsgang as modified regardless of the flags,
				// then saves.
				arbeitsgangKopie.Eigenleistung.Modified = true;
				arbeitsgangKopie.CanEigen = this.cbEigen.Checked;
				arbeitsgangKopie.CanFremd = this.cbFremd.Checked;
				arbeitsgangKopie.SetModified();
				arbeitsgangKopie.Save();
			}
			catch (Exception ex)
			{
				// Any failure while editing or saving is rethrown as an ApplicationException
				// carrying the original message.
				arbeitsgangKopie.LeaveEditmode();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Updaten der zugehörigen Arbeitsgangkopie! {0}", ex.Message));
			}
			finally
			{
				arbeitsgangKopie.LeaveEditmode();
			}
		}
		
		#endregion
		#region Events
		/// <summary>
		/// Handles a change of the outsourced article. The first number seen becomes
		/// letzteArtikelnummer, so the first selection is never treated as a switch. An empty
		/// number ends the handler.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// FL-Artikel Infos Kontrolle
			if (letzteArtikelnummer == "")
			{
				letzteArtikelnummer = ucArtikel.ArtikelNummer;
			}
			if (ucArtikel.ArtikelNummer=="")
				return;

			if (ucArtikel.Artikel != null && ucArtikel.Artikel.BasisArtikel != null)
			{
				ucFremdleistungArtikelAnbieterliste.DefaultEinheit = ucArtikel.Artikel.BasisArtikel.VKEinheit;
			}
			else
			{
				ucFremdleistungArtikelAnbieterliste.DefaultEinheit = "";
			}

			this.ucFremdleistungArtikelAnbieterliste.SetChangedByUser(true);

			// The entered number matches no article, so the text is moved into the description and
			// the number is cleared. The handler is detached meanwhile so that clearing the number
			// does not re-enter it. Example: typing "Lackieren" leaves the number empty and puts
			// "Lackieren" into the description.
			if (ucArtikel.Artikel==null)
			{
				ucArtikel.ArtikelValidieren=false;

				ucArtikel.AuswahlGeändert -= new EventHandler(ucArtikel_AuswahlGeändert);
				string artikelNummer = ucArtikel.ArtikelNummer;
				ucArtikel.ArtikelNummer = "";
				this.tbArtikelBezeichnung.Text = artikelNummer;
				this.tbArtikelBezeichnung2.Text = "";
				tbZeichnungsnummer.Text = "";
				tbVersion.Text = "";
				dateDatum.FenvitoValue = null;
				this.tbArtikelBezeichnung.Focus();
				this.tbArtikelBezeichnung.Select();
				ucArtikel.AuswahlGeändert += new EventHandler(ucArtikel_AuswahlGeändert);
				return;
			}
			else
			{
				// A known article fills description, drawing number, version and date. Short and
				// long descriptions in the current user's language are appended to the remark,
				// each after a newline, but only if their plain text is not empty.
				this.tbArtikelBezeichnung.Text = ucArtikel.Artikel.Bezeichnung;
				this.tbArtikelBezeichnung2.Text = ucArtikel.Artikel.Beschreibung;
				tbZeichnungsnummer.Text = ucArtikel.Artikel.BasisArtikel.Zeichnungsnummer;
				tbVersion.Text = ucArtikel.Artikel.BasisArtikel.Version;
				dateDatum.FenvitoValue = ucArtikel.Artikel.BasisArtikel.VersionVon;
				string kurzProzess = Converter.ConvertRtfToText(ucArtikel.Artikel.BasisArtikel.KurzBeschreibung[User.Current.Konfig.SpracheID]);
				string langProzess = Converter.ConvertRtfToText(ucArtikel.Artikel.BasisArtikel.LangBeschreibung[User.Current.Konfig.SpracheID]);
				if (kurzProzess.Length>0)
				{
					rtbArtikelBemerkung.Text += "\n";
					rtbArtikelBemerkung.Rtf = Converter.ConcatRtf(rtbArtikelBemerkung.Rtf, ucArtikel.Artikel.BasisArtikel.KurzBeschreibung[User.Current.Konfig.SpracheID]);
				}
				if (langProzess.Length>0)
				{
					rtbArtikelBemerkung.Text += "\n";
					rtbArtikelBemerkung.Rtf = Converter.ConcatRtf(rtbArtikelBemerkung.Rtf, ucArtikel.Artikel.BasisArtikel.LangBeschreibung[User.Current.Konfig.SpracheID]);
				}
			}

			// Preiskalkulation bei der Anbieterliste
			
			if (!this.isLoading)
			{
				// Outside loading, switching from a previous non-empty number deletes the
				// position's rebates before the new article's rebates are copied. Example: "A1" to
				// "A2" deletes and copies, while a first selection only copies.
				if (letzteArtikelnummer != ucArtikel.ArtikelNummer && letzteArtikelnummer!="")
				{
					RabattCollection.TechnologiePositionsRabatteLöschen(techPos.PosID);
				}
				letzteArtikelnummer = ucArtikel.ArtikelNummer;
				RabattCollection.ArtikelRabatteZuTechnologiePositionsRabattenKopieren(ucArtikel.Artikel.VariantenID, this.techPos.PosID);		
				ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = techPos.PosID;
			}
			ucFremdleistungArtikelAnbieterliste.EmpfohlenerWert = ucArtikel.Artikel.EKP;
			ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant = ucArtikel.Artikel.BasisArtikel.Lieferant;
			// empfohlene becomes true as soon as the list has any tier. The first tier with a
			// supplier fills in a missing recommended supplier, and the loop stops once a supplier
			// is known.
			if (this.ucFremdleistungArtikelAnbieterliste.Rabatte!=null)
			{
				bool empfohlene = false;
				foreach (Rabatt r in this.ucFremdleistungArtikelAnbieterliste.Rabatte.Rabatte)
				{
					empfohlene = true;
					if (r.Lieferant != null && ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant==null)
					{
						ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant = r.Lieferant;
					}
					if (ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant != null)
						break;
				}
				// Only when the list is empty and a supplier is known, a default tier is created
				// and saved: quantity 1, fixed price from that quantity, purchase area, value from
				// the article's EKP. This tier satisfies the quantity-1 check in
				// EingabeFehlerBedingungAbfangen.
				if (!empfohlene && ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant!=null)
				{
					
					Rabatt rabatt = new Rabatt(ucFremdleistungArtikelAnbieterliste.Rabatte);
					rabatt.Menge = 1;
					rabatt.Lieferant = ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant;
					rabatt.RabattTyp = RabattTyp.FestpreisAbMenge;
					rabatt.WaWiBereich = WaWiBereich.Einkauf;
					rabatt.Wert = ucArtikel.Artikel.EKP;
					rabatt.Menge = 1.0m;
					rabatt.Lieferzeit = new WertEinheit(0, Einheiten.GetEinheitByID(14)); 
					rabatt.PreisQuelle =  -1;
					rabatt.Save();
					this.ucFremdleistungArtikelAnbieterliste.CreateAndAddItem(rabatt);
				}
			}
			// Show warning if artikel is equal to technologiearikel
			if(ucArtikel.ArtikelNummer == this.aktTechnologie.TechnologieNummer)
				MessageBox.Show(Sprachtools.Translate("Der Produktionsartikel sollte nicht mit einem ihn zugewiesenen Fremdleistungsartikel identisch sein."),
					Sprachtools.Translate("Warnung"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}
		#endregion
	}
}
