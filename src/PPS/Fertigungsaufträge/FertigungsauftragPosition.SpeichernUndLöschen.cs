/*
 * Persists and deletes production order positions together with their sub-positions. Save is
 * recursive: a position flagged as deleted is either archived (the row is kept, passed to the
 * parent's UnterpositionVerdecken and linked to a GelöschteFAPDaten snapshot) or deleted from the
 * table inside a transaction. The non-deleted path then inserts or updates the row and saves each
 * sub-position with this position's ID as parent. LöschenVorbereiten caches costs and texts before
 * deletion, and the two Lagerentnahme methods move stock withdrawal assignments between the live
 * and archived lists. DeleteFromDB removes a position and its technology position outright, and
 * IstSollAngleichLagerRückgabe books the gap between actual and target quantity onto the order's
 * material withdrawal slip.
 */
using System;
using System.Data;

using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.Collections.Generic;
using LagerModul;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragPosition : ILockableDatensatz, IDatensatz, IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight
	{
		#region Database and Save

		/// <summary>
		/// Writes this position and, recursively, its sub-positions for order FEAID. delTechMember
		/// controls whether a delete also removes the matching entry from the technology
		/// (TechPosition collections, Eigenleistung resources). RessourcenArchivieren lets
		/// resource-type positions be archived instead of deleted. A non-zero oberPositionID
		/// overrides the stored parent ID; zero keeps the current one.
		/// </summary>
		private void Save(int FEAID, bool delTechMember, bool RessourcenArchivieren, int oberPositionID)
		{
			if (oberPositionID != 0)
			{
				this.oberPositionID = oberPositionID;
			}

			// Stays true only for a real delete; the archive path resets it so the save branch
			// below still writes the row, now carrying the archive link.
			bool auftragWurdeGelöscht = false;

			// Hidden positions skip this block even when flagged deleted and fall through to the
			// save branch.
			if (this.isDeleted && !IsHidden)
			{
				auftragWurdeGelöscht = true;

				try
				{
					// A position that was never stored needs no database work; it is only detached
					// from its parent below.
					if (!this.isNew)
					{
						try
						{
							this.dbConn.BeginTransaction();
							// Operator precedence matters here: RessourcenArchivieren applies only
							// to the five resource types, while Material, Technologie and
							// Arbeitsgang are always archived. Any other type, such as Werkzeuge,
							// is deleted outright.
							if (	(	this.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe
									||	this.Typ == Planung.Technologien.PositionsTyp.LohnPool
									||	this.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter
									||	this.Typ == Planung.Technologien.PositionsTyp.Maschine
									||	this.Typ == Planung.Technologien.PositionsTyp.MaschPool) && RessourcenArchivieren
								||	this.Typ == Planung.Technologien.PositionsTyp.Material
								||	this.Typ == Planung.Technologien.PositionsTyp.Technologie
								||	this.Typ == Planung.Technologien.PositionsTyp.Arbeitsgang)
							{
								// Archiving keeps the row and marks it modified so the save branch
								// updates it with the fapGeloeschtID of the snapshot created next.
								this.isModified = true;
								auftragWurdeGelöscht = false;

								// The snapshot is built from the current state, before the parent
								// hides the position and before its number is changed for deleted
								// positions.
								this.gelöschteFAPDaten = GelöschteFAPDaten.ErzeugeGFAPausFAP(this);
								this.oberPosition.UnterpositionVerdecken(this);
								this.PositionsNummerFürGelöschtePosition();

								if (this.Typ != Planung.Technologien.PositionsTyp.Arbeitsgang)
								{
									// Sub-position rows are deleted directly in the database,
									// without running their own Save.
									this.dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + this.ID);	// untere Positionenlöschen, da der
																																// Obere Parent nicht gelöscht wird!
									if (this.typ == Planung.Technologien.PositionsTyp.Material 
										|| this.typ == Planung.Technologien.PositionsTyp.Technologie)
									{
										// Material and technology positions also move their stock
										// withdrawal data to the archive.
										this.LagerentnahmeArchivieren();
									}
								}
								else // Arbeitsgang -> unterposition sind maschinen etc ...
								{
									// Work-step children are archived through their own Save with
									// RessourcenArchivieren true rather than deleted, each
									// renumbered with prefix 999999 first. The loop runs backwards
									// because a child's delete path removes it from its parent's
									// UnterPositionen, which would otherwise skip entries.
									for(int i = this.unterPositionen.Count - 1; i >= 0; i--)
									{
										FertigungsauftragPosition unterPos = (FertigungsauftragPosition)this.unterPositionen[i];
										unterPos.isDeleted = true;
										unterPos.PositionsNummerSetPrefix(999999);
										unterPos.Save(FEAID, false, true, this.ID);
									}
								}
							}
							else
							{
								// Any other type, or a resource type when RessourcenArchivieren is
								// false, is removed from the table.
								this.dbConn.DeleteRow("FertigungsauftragsPosition", "PositionID=" + this.ID);
							}

							//techposmat checken für eigenleistungen
							if(this.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang && delTechMember)
							{
								// With delTechMember, a deleted work step also drops its external
								// service and its TechPosition from the order's technology, and
								// TechPosID is reset to 0 so the saved row no longer points at it.
								var afremd = this.Fremdleistung;
								if (afremd != null)
								{
									afremd.Delete();
								}
								this.feAuftrag.Technologie.Positioncollection.Remove(this.TechPosition);	// analg zu Eigenleistung
								this.TechPosID = 0;
							}
							//techposmat checken für Material
							else if (delTechMember)
							{
								// For other positions the matching entry lives in the parent's
								// TechPosition; without one, nothing is removed there.
								PPS.Planung.Technologien.TechnologiePosition techpos;
								techpos = this.OberPosition.TechPosition;
								if(techpos != null)
								{
									if (this.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
									{
										this.dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + this.ID);
										// The first Baugruppe whose TechnologieID equals
										// KomponentenID is removed; the break is required because
										// removing from the collection while enumerating it would
										// invalidate the foreach.
										foreach (PPS.Planung.Technologien.BaugruppenPosition bgPosP in techpos.BaugruppenCollection)
										{
											if (bgPosP.TechnologieID == this.KomponentenID)
											{
												techpos.BaugruppenCollection.Remove(bgPosP, true);
												break;
											}
										}
									}
									else if (this.Typ == PPS.Planung.Technologien.PositionsTyp.Material)
									{
										// Same first-match removal for material, matched on
										// VariantenID.
										foreach (PPS.Planung.Technologien.MaterialPosition matPosP in techpos.MaterialCollection)
										{
											if (matPosP.VariantenID == this.KomponentenID)
											{
												techpos.MaterialCollection.Remove(matPosP, true);
												break;
											}
										}
									}
									else if (		this.typ == PPS.Planung.Technologien.PositionsTyp.Maschine 
													|| this.typ == PPS.Planung.Technologien.PositionsTyp.MaschPool
													|| this.typ == PPS.Planung.Technologien.PositionsTyp.Werkzeuge
													|| this.typ == PPS.Planung.Technologien.PositionsTyp.Mitarbeiter
													|| this.typ == PPS.Planung.Technologien.PositionsTyp.LohnPool
													|| this.typ == PPS.Planung.Technologien.PositionsTyp.Arbeitskraftgruppe)
									{
										// Resource positions are matched against the resource's
										// IDatabaseRow ID inside the work step's Eigenleistung.
										foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er in techpos.Arbeitsgang.Eigenleistung.Ressourcen)
										{
											if (((IDatabaseRow)er.Ressource).ID == this.KomponentenID)
											{
												techpos.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er);
												break;
											}
										}
									}
									else
									{
										// Any other type reaching this point aborts the delete and
										// rolls back the transaction.
										throw new System.ApplicationException(Sprachtools.Translate("Unbekanner Typ in einer Unterfertigungsauftragposition!"));
									}
								}
							}
				
							this.dbConn.Commit();
						}
						catch(Exception)
						{
							// A failure undoes all row deletions of this delete before the
							// exception is wrapped by the outer handler.
							this.dbConn.Rollback();
							throw;
						}
					}
					// Runs for both the archive path and a plain delete, and also for never-saved
					// positions, so the in-memory tree no longer lists this position.
					if (this.oberPosition != null)
					{
						this.oberPosition.UnterPositionen.Remove(this);
					}
				}
				catch(Exception e)
				{
					// The original exception is kept as the inner exception.
					throw new System.ApplicationException(
						Sprachtools.Translate("Fehler beim Löschen der AuftragsPosition! {0}", e.Message),
						e);
				}
			}

			if (!auftragWurdeGelöscht)
			{
				// A hidden position whose archive snapshot is already stored only has its
				// quantities written; the row itself is not rewritten.
				if (this.IsHidden && gelöschteFAPDaten.ID > 0)
				{
					if (!this.isNew)
					{
						this.SaveMengen();
					}
					return;
				}

				try
				{
					Parameter oberPosIDP, gelöschtIDP;
					// Unmodified positions skip the row write but still save their sub-positions
					// below.
					if (this.isModified)
					{
						if (this.oberPosition == null)
						{
							// A top-level position gets NULL as OberPositionID.
							oberPosIDP = new Parameter("OberPositionID", null);
						}
						else
						{
							oberPosIDP = new Parameter("OberPositionID", this.oberPosition.ID);
						}

						if (this.gelöschteFAPDaten == null)
						{
							gelöschtIDP = new Parameter("fapGeloeschtID", null);
						}
						else
						{
							// The snapshot is saved first so its ID can be written into
							// fapGeloeschtID.
							this.gelöschteFAPDaten.Save();
							gelöschtIDP = new Parameter("fapGeloeschtID", this.gelöschteFAPDaten.ID);
						}

						int archiviert = this.bArchiv ? 1 : 0; // interne Archivierung muß bei diesem Schritt attributiv passieren

						// Quantities and times are stored as value and unit column pairs (the WE
						// columns). When fpSollMengeOhneGeplantenAusschuss is null, 0 and a NULL
						// unit are written.
						Parameter[] ps = new Parameter[]
									{
										new Parameter("AuftragID", FEAID),
										new Parameter("eTyp", this.typ),
										new Parameter("eStatus", this.eStatus),
										new Parameter("bArchiv", archiviert),
										new Parameter("fixeKosten", this.fixeKosten),
										new Parameter("fpMengeAGSoll", this.mengeAGSoll),
										new Parameter("fpIstMenge", this.IstMenge.Wert),
										new Parameter("fpIstMengeWE", this.IstMenge.AktEinheit),
										new Parameter("fpSollMenge", this.SollMenge.Wert),
										new Parameter("fpSollMengeWE", this.SollMenge.AktEinheit),
										new Parameter("fpSollMengeOhneAusschuss", this.fpSollMengeOhneGeplantenAusschuss == null ? 0 : this.fpSollMengeOhneGeplantenAusschuss.Wert),
										new Parameter("fpSollMengeOhneAusschussWE", this.fpSollMengeOhneGeplantenAusschuss == null ? null : this.fpSollMengeOhneGeplantenAusschuss.AktEinheit),
										new Parameter("fpNacharbeit", this.Nacharbeit.Wert),
										new Parameter("fpNacharbeitWE", this.Nacharbeit.AktEinheit),
										new Parameter("fpAusschuss", this.Ausschuss.Wert),
										new Parameter("fpAusschussWE", this.Ausschuss.AktEinheit),
										new Parameter("fpMehrarbeit", this.Mehrarbeit.Wert),
										new Parameter("fpMehrarbeitWE", this.Mehrarbeit.AktEinheit),
										new Parameter("fpSollZeit", this.SollZeit.Wert),
										new Parameter("fpSollzeitWE", this.SollZeit.AktEinheit),
										new Parameter("fpIstZeit", this.IstZeit.Wert),
										new Parameter("fpIstZeitWE", this.IstZeit.AktEinheit),
										new Parameter("fpSollzeitMaschine", this.SollZeitMaschine.Wert),
										new Parameter("fpSollzeitMaschineWE", this.SollZeitMaschine.AktEinheit),
										new Parameter("fpIstzeitMaschine", this.IstZeitMaschine.Wert),
										new Parameter("fpIstzeitMaschineWE", this.IstZeitMaschine.AktEinheit),
										new Parameter("fpRuestzeitIst", this.RüstzeitIst.Wert),
										new Parameter("fpRuestzeitIstWE", this.RüstzeitIst.AktEinheit),
										new Parameter("fpRuestzeitSoll", this.RüstzeitSoll.Wert),
										new Parameter("fpRuestzeitSollWE", this.RüstzeitSoll.AktEinheit),
										new Parameter("fpSollKosten", this.SollKosten),
										new Parameter("fpIstKosten", this.IstKosten),
										new Parameter("fpMengeEF", this.MengeEF.Wert),
										new Parameter("fpMengeEFWE", this.MengeEF.AktEinheit),
										new Parameter("fpMengeFF", this.MengeFF.Wert),
										new Parameter("fpMengeFFWE", this.MengeFF.AktEinheit),
										new Parameter("fpMengeLager", this.MengeLager.Wert),
										new Parameter("fpMengeLagerWE", this.MengeLager.AktEinheit),
										new Parameter("fpEingelagert", this.Eingelagert.Wert),
										new Parameter("fpEingelagertWE", this.Eingelagert.AktEinheit),
										new Parameter("fpEntnahme", this.Entnahme.Wert),
										new Parameter("fpEntnahmeWE", this.Entnahme.AktEinheit),
										new Parameter("fpSeriennrMenge", this.SeriennrMenge.Wert),
										new Parameter("fpSeriennrMengeWE", this.SeriennrMenge.AktEinheit),
										new Parameter("aPositionsNummer", aPositionsNummer),
										new Parameter("KomponentenID", this.komponentenID),
										new Parameter("dateBestellung", this.Bestelldatum),
										new Parameter("LagerplatzID", DB_Connection.NullsafeInt(this.lagerPlatzID)),
										new Parameter("TechPosID", DB_Connection.NullsafeInt(this.TechPosID)),
										new Parameter("LieferantenID", DB_Connection.NullsafeInt(this.LieferantenID)),
										new Parameter("TechPosMatID", this.techposmatID),
										oberPosIDP,
										gelöschtIDP
									};

						// Insert returns the new key, which becomes this position's ID and is then
						// passed as parent ID to the sub-position saves below.
						if (this.isNew)
						{
							this.positionID = this.dbConn.InsertValues_ID("Fertigungsauftragsposition", ps);
						}
						else
						{
							this.dbConn.UpdateValues("Fertigungsauftragsposition", "PositionID = " + this.positionID, ps);
						}
						// The row lock info is recreated after every write so it reflects the row
						// as just stored.
						this.rowVersionInfo = this.CreateDataRowLocker();

						this.isNew = false;
						this.isModified = false;
					}
					// Sub-positions are saved in order with delTechMember true and
					// RessourcenArchivieren false. Saving a deleted child removes it from this
					// list, so i is decremented first to revisit the index that now holds the next
					// child.
					for (int i = 0; i < this.UnterPositionen.Count; i++)
					{
						FertigungsauftragPosition fe = (FertigungsauftragPosition)this.UnterPositionen[i];
						if (fe.isDeleted)
						{
							i--;
						}
						fe.Save(FEAID, true, false, this.ID);
					}
				}
				catch (Exception e)
				{
					// Only the message is carried into the FenvitoException.
					throw new FenvitoException(Sprachtools.Translate("Fehler beim Speichern der Auftragsposition: {0}", e.Message));
				}
			}
		}

		/// <summary>
		/// The &amp;&amp; binds tighter than the ||, so technology positions always qualify and
		/// material positions only with komponentenID greater than 1. Either way, the live
		/// withdrawal assignments are cleared and the archived ones reloaded for this position.
		/// </summary>
		internal void LagerentnahmeArchivieren()
		{
			if (this.typ == PPS.Planung.Technologien.PositionsTyp.Technologie ||
				this.typ == PPS.Planung.Technologien.PositionsTyp.Material && this.komponentenID > 1)
			{
				Disposition.Programmgesteuert.Entnahmevorschlag.InArchiviertenEintragUmwandeln(this.ID);
			}

			this.nummern.Clear();
			this.nummernArchiv = Lagerverwaltung.EntnahmeEinlagerungZuoArchiviert.Load(this);
		}

		/// <summary>
		/// Reverses LagerentnahmeArchivieren using the same type rule. The proposal is restored
		/// with techposmatID, a technology flag and the target quantity's unit; then the live
		/// assignments are reloaded and the archived list cleared.
		/// </summary>
		internal void LagerentnahmeWiederherstellen()
		{
			if (this.typ == PPS.Planung.Technologien.PositionsTyp.Technologie ||
				this.typ == PPS.Planung.Technologien.PositionsTyp.Material && this.komponentenID > 1)
			{
				Disposition.Programmgesteuert.Entnahmevorschlag.EintragAusArchivWiederherstellen(this, this.techposmatID, this.typ == PPS.Planung.Technologien.PositionsTyp.Technologie,
																	this.SollMenge.AktEinheit);
			}
			this.nummern = Lagerverwaltung.EntnahmeEinlagerungZuo.Load(this);
			this.nummernArchiv.Clear();
        }

		/// <summary>
		/// Copies values into caches before the position is deleted. Material and technology
		/// positions take the remark and purchase price from techposmatzuordnung. Work steps first
		/// end their open time recordings, then cache the remark and discount data and recurse into
		/// material and technology sub-positions.
		/// </summary>
		internal void LöschenVorbereiten()
		{
			if (this.typ == PPS.Planung.Technologien.PositionsTyp.Material || 
				this.typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
			{
				string sqlstr = "SELECT fpEKP, aBemerkung FROM techposmatzuordnung WHERE techposmatzuordnungID = " + this.techposmatID;
				IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr);

				// If no row matches, the caches keep their previous values.
				if (r.Read())
				{
					// fpEKP is taken only for material with component ID 1; for technology the
					// price is recomputed below.
					if (this.komponentenID == 1 && this.typ == PPS.Planung.Technologien.PositionsTyp.Material)
					{
						this.kostenCacheEKP = r.GetDecimal("fpEKP");
					}
					this.kurzTextCache = r.GetNullsafeString("aBemerkung");
				}
				r.Close();

				if (this.typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
				{
					Planung.Technologien.Technologie hilfsT = new PPS.Planung.Technologien.Technologie(this.KomponentenID);
					if (hilfsT != null && hilfsT.BasisArtikel != null)
					{
						// The price is the base article's default-variant EKP scaled by
						// FaktorVkZuPPS, e.g. EKP 12 and factor 0.5 give 6, and it replaces any
						// earlier cached value.
						this.kostenCacheEKP = hilfsT.BasisArtikel.DefaultVariante.EKP * hilfsT.BasisArtikel.FaktorVkZuPPS;
						this.stammtechnologieID = Planung.Technologien.Technologie.StammtechnologieID_DBCached(this.KomponentenID);
					}
				}
				//es ist eine Technologie oder Material
			}
			else if (this.typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
			{
				// Zeiterfassungen beenden, ohne FertigungsauftragPosition zu legen bzw. zu ändern
				PPS.Fertigungsaufträge.BDE.Zeiterfassung.ZeiterfassungenBeenden(this);

				this.kurzTextCache = this.TechPosition.Bemerkung;
				this.flRabattCache = FLRabattCache.GetRabattDaten(ID, TechPosition);

				// Only material and technology sub-positions are prepared; other sub-positions
				// have nothing cached here.
				foreach (FertigungsauftragPosition unterpos in this.unterPositionen)
				{
					if (unterpos.typ == PPS.Planung.Technologien.PositionsTyp.Material || 
						unterpos.typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
					{
						unterpos.LöschenVorbereiten();//dinge wie kosten bzw material etc rettten
					}
				}
			}
		}

        /// <summary>
        /// Kennzeichnet die Auftragsposition als gelöscht.
        /// </summary>
        public void Delete()
		{
			// Only sets the flag; the row is removed or archived on the next Save.
			this.isDeleted = true;
		}

        /// <summary>
        /// Löscht die Position bzw. den Vorgang unabhängig von den Zeiterfassungen in
        /// der Datenbank.
        /// </summary>
        public void DeleteFromDB()
        {
            // Unlike Save, nothing is archived: the row, the technology position subtree and the
            // parent's list entry are removed in one transaction.
            try
            {
                dbConn.BeginTransaction();
                DeletePositionFromDB();
                if (TechPosition != null)
                {
                    TechPosition.Delete(true);  // den ganzen Unterbaum löschen
                }
                if (OberPosition != null)
                {
                    OberPosition.UnterPositionen.Remove(this);
                }        
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Only the message of the original exception is passed on.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Auftragsposition:\n{0}", ex.Message));
            }
        }


        /// <summary>
        /// The row is deleted for every type; technology positions also remove their technology.
        /// </summary>
        private void DeletePositionFromDB()
        {
            if (this.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
            {
                // For the order's main position the order's own technology is detached, and it
                // leaves edit mode if DeleteFromFertigungsauftrag returns any messages. Other
                // technology positions load their technology by KomponentenID and detach it the
                // same way.
                if (feAuftrag.HauptPosition == this)
                {
                    int[] meldungen;
                    if ((meldungen = feAuftrag.Technologie.DeleteFromFertigungsauftrag()).Length > 0)
                    {
                        feAuftrag.Technologie.LeaveEditmode();
                    }
                }
                else
                {
                    Planung.Technologien.Technologie tech = new PPS.Planung.Technologien.Technologie(KomponentenID);
                    tech.DeleteFromFertigungsauftrag();
                }
            }
            dbConn.DeleteRow("Fertigungsauftragsposition", "PositionID="+this.ID);
        }

        /// <summary>
        /// Forces the next Save to write the row even if no field changed.
        /// </summary>
        public void SetModified()
        {
            this.isModified = true;
        }

        public void IstSollAngleichLagerRückgabe()  //Angleichung der IstMenge an die Sollmenge,
        {//Ändert auch die Menge aus den Einlagerungen, die dem Fertigungsauftrag und/oder seinen SubFAs zugeordnet sind
            // Continues for every material position, but for a technology position only when it is
            // not external fabrication and IstMenge exceeds SollMenge. For example, a technology
            // with Ist 12 and Soll 10 continues, while Ist 8 and Soll 10 returns.
            if (this.Typ != PPS.Planung.Technologien.PositionsTyp.Material &&
                (this.Typ != PPS.Planung.Technologien.PositionsTyp.Technologie || this.IstFremdfertigung ||
                 this.IstMenge <= this.SollMenge)) return; //return, falls es sich nicht um eine Auftragsposition vom Typ Material handelt       

            // Without a stock-managed article with a variant ID above 1 no stock booking is made;
            // the actual quantity is just set to the target.
            if (this.WaWiArtikel == null || !this.WaWiArtikel.BasisArtikel.Bestandführung || this.WaWiArtikel.VariantenID <= 1)
            {
                this.IstMenge = new WertEinheit(this.SollMenge);
                return;
            }

            WertEinheit restmenge = new WertEinheit(this.SollMenge.AktEinheit);

            // Signed difference, e.g. Soll 10 and Ist 12 give -2, which becomes the quantity of
            // the new withdrawal entry.
            restmenge = this.SollMenge - this.IstMenge;
            // Die Menge der Einlagerungen so weit verringern bzw.erhöhen sodass IstMenge == SollMenge
            Lagerverwaltung.Materialentnahmeschein schein = FEAuftrag.MaterialEntnahmeSchein;
            // The order gets a withdrawal slip on demand, saved at once before positions are added
            // to it.
            if (schein == null)
            {
                schein = new Lagerverwaltung.Materialentnahmeschein();
                schein.Fertigungsauftrag = FEAuftrag;
                schein.Save();
            }

            // Finds the technology entry behind this position: material by MatZuOrdnungID,
            // technology by the article's variant ID; the first match is used.
            PPS.Planung.Technologien.MatZuordnungBase matZP = null;
            if (this.Typ == PPS.Planung.Technologien.PositionsTyp.Material && this.TechPosition.MaterialCollection.Count > 0)
            {
                foreach (PPS.Planung.Technologien.MaterialPosition matP in this.TechPosition.MaterialCollection)
                {
                    if (matP.MatZuOrdnungID == this.TechPosMatZuordnungID)
                    {
                        matZP = matP;
                        break;
                    }
                }
            }
            else if (this.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie && this.TechPosition.BaugruppenCollection.Count > 0)
            {
                foreach (PPS.Planung.Technologien.BaugruppenPosition bgp in this.TechPosition.BaugruppenCollection)
                {
                    if (bgp.VariantenID == WaWiArtikel.VariantenID)
                    {
                        matZP = bgp;
                        break;
                    }                    
                }
            }
            // Picks the first proposal belonging to that entry; its storage place and ID are used
            // for the new entry, so a matching proposal has to exist.
            PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection eVorschläge = PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection.Load(matZP);
            PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag eVorschlag = null;
            foreach (PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag evALlg in eVorschläge)
            {
                if (evALlg.MatPosID == matZP.MatZuOrdnungID && eVorschlag == null) eVorschlag = evALlg;
            }

            // The entry is added both to this position's Nummern and to the slip, then the slip
            // books it and is saved.
            PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo neueEntnahme = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.feAuftrag.ID, LagerModul.LagerManager.GetLagerPlatz(User.Current, eVorschlag.LagerPlatzID).ID, restmenge);
            neueEntnahme.Materialschein = schein;
            neueEntnahme.Bezeichnung = this.Bezeichnung;
            neueEntnahme.Positionsnummer = this.PositionsNummer;
            neueEntnahme.Auftragsposition = this;
            neueEntnahme.EntnahmeVorschlagID = eVorschlag.ID;
            neueEntnahme.IstEntnahme = false;
            this.Nummern.Add(neueEntnahme);
            schein.Positionen.Add(neueEntnahme);
            schein.Entnahme(true);
            schein.SetModified();
            schein.Save();

            // Finally the actual quantity equals the target, matching the difference booked above.
            this.IstMenge = new WertEinheit(this.SollMenge);
        }

        #endregion
    }
}
