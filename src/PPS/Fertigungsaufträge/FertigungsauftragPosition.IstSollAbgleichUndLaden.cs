using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Deckt sich teilweise mit einer Position, die in einem
	/// Technologiedatensatz vorhanden. Dazu kommen jedoch
	/// Felder für die IST-Werte und Auftragsspezifische
	/// Werte.
	/// </summary>
	public partial class FertigungsauftragPosition : WindowsControlLibrary.ILockableDatensatz,
		IFertigungsauftragPosition, IFertigungsauftragPositionLight
	{
		#region IFertigungsauftragPosition Members

		/// <summary>
		/// Pro Position den Ist-Wert gleich dem Soll-Wert setzen.
		/// Für Arbeitsgänge mit Fremd- und Eigenfertigung
		/// einzelne Mengen verrechnen
		/// Sind Unterpositionen vorhanden, dort auch den Soll-/Ist-Abgleich machen.
		/// Für Materialpositionen: Material ausbuchen.
		/// </summary>
		/// <param name="unterPositionenAbgleichen">Gibt an, ob der Mengenabgleich rekursiv mit den Unterpositionen durchzuführen ist. Bei false wird nur für die eigene Postion ein Ist-Sollabgleich durchgeführt.</param>
		/// <param name="meldungen">Auftretene MEldungen am Ende des Methodenaufrufs. Es werden jedoch im gesamten Rekursionsbaum die Meldungen gesammelt.</param>
		/// <param name="sollMenge">Menge für die Sollmengenparallelverschiebung. Standardwert: Die eigene Sollmenge.</param>
		/// <param name="sollmengenUnterPos">Sind Unterpositionen vorhanden, kann man für jede vorhandene Unterposition eine von der ursprünglichen Sollmenge abweichende Sollmenge als pPositionsID -> Menge übergeben.</param>
		public void IstSollAbgleich( bool unterPositionenAbgleichen, ArrayList meldungen, WindowsControlLibrary.WertEinheit sollMenge,	Hashtable sollmengenUnterPos )
		{
			// The whole own adjustment runs only while the actual quantity is below the target. A
			// position already at or above the target keeps its values, but its sub-positions are
			// still adjusted further down.
			if( this.IstMenge < sollMenge )
			{
				try
				{
					// Own-production operations simply take the target as actual quantity and
					// reset scrap to zero, in the unit of the new actual quantity.
					if( this.Typ == Planung.Technologien.PositionsTyp.Arbeitsgang && MengeEF.Wert > 0 )
					{
						this.IstMenge = new WindowsControlLibrary.WertEinheit( sollMenge );
						this.Ausschuss = new WindowsControlLibrary.WertEinheit( 0, IstMenge.AktEinheit );
					}
					else if( this.Typ == Planung.Technologien.PositionsTyp.Arbeitsgang && MengeFF.Wert > 0 )
					{
						// Outsourced operations are never set automatically. Without a progress
						// booking or with an actual quantity of zero, the user has to adjust
						// manually. The ApplicationException is caught below and ends up in
						// meldungen instead of stopping the run.
						if( History.Count == 0 || IstMenge.Wert == 0 )
							throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Für die Position '{0}' (Fremdleistung) wurde keine BDE durchgeführt bzw. die Ist-Menge hat den Wert \"0\". Dadurch kann kein automatischer Mengenabgleich durchgeführt werden! Sie müssen einen manuellen Abgleich durchführen.", this.Bezeichnung ) );						
					}
					else if( this.Typ == Planung.Technologien.PositionsTyp.Material ||
						( this.Typ == Planung.Technologien.PositionsTyp.Technologie && !IstFremdfertigung ) )
						//	Technologien, die als Fremdleistung montiert werden, brauchen keine Bestandsveränderung (Annahme, da ja außer Haus gefertigt wird)
					{
						// A variant ID of 1 or less is not matched against stock numbers, so the
						// target is taken over directly.
						if( WaWiArtikel != null && this.WaWiArtikel.VariantenID <= 1 ) // Material/Baugruppe im Unterauftrag -> kein Nummernabgleich
							this.IstMenge = new WindowsControlLibrary.WertEinheit( sollMenge );
						else if( WaWiArtikel != null && this.WaWiArtikel.BasisArtikel.Bestandführung )
						{
							// gibts einen MatZuOrdnungsdatensatz? Daraus die genaue Bezeichnung holen, sonst ist der Artikel nicht eindeutig
							Planung.Technologien.MatZuordnungBase matDaten = null;
							// Material positions are matched to the parent's technology material
							// list by assignment ID. The first match wins.
							if( Typ == Planung.Technologien.PositionsTyp.Material && OberPosition.TechPosition.MaterialCollection.Count > 0 )
							{
								foreach( Planung.Technologien.MaterialPosition mpTemp in this.OberPosition.TechPosition.MaterialCollection)
									if( mpTemp.MatZuOrdnungID == this.TechPosMatZuordnungID )
									{
										matDaten = mpTemp;
										break;
									}
							}
							else if( Typ == Planung.Technologien.PositionsTyp.Technologie && OberPosition.TechPosition.BaugruppenCollection.Count > 0 )
							{
								// Assemblies are matched to the parent's assembly list by variant
								// ID. The first match wins.
								foreach( Planung.Technologien.BaugruppenPosition bgpTemp in this.OberPosition.TechPosition.BaugruppenCollection )
									if( bgpTemp.VariantenID == this.WaWiArtikel.VariantenID )
									{
										matDaten = bgpTemp;
										break;
									}
							}

							// This is a plain Exception, not an ApplicationException. It is not
							// collected in meldungen and aborts the adjustment of this position
							// and of every caller up the recursion.
							if( matDaten == null )
								throw new Exception( Fenvito.Globalization.Sprachtools.Translate( "Kein Material gefunden!" ) );

							// Articles with number management in stock need the user to pick
							// concrete numbers in the withdrawal dialog.
							if( ArtikelModul.Artikel.Load( matDaten.VariantenID ).NummernverwaltungInLager )
							{
								// Artikelnummern explitzit beim Entnehmen/Einlagern gefordert
								using( PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog dialog = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(
									this.FEAuftrag, this, matDaten, null ) )
								{
									// Any result other than OK throws an ApplicationException.
									// That cancels only this position and leaves a message in
									// meldungen.
									if( dialog.ShowDialog() == DialogResult.OK )
									{
										PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo = dialog.EntnahmeZuordnung;
										// With OK but no assignment nothing is booked and the
										// actual quantity stays unchanged.
										if( zuo != null )
										{
											this.Nummern.Add( zuo );
											PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein entnSchein = dialog.MaterialEntnahmeSchein;
											entnSchein.Positionen.Add( zuo );
											entnSchein.Entnahme( true );
										}//if( zuo != null )
									}//if( dialog.ShowDialog() == DialogResult.OK )
									else
										throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Fertigstellen abgebrochen" ) );
								}
							}
							else
							{//Fifo-Materialverwaltung

								// MaterialEntnahmeSchein mit allen ausgewählten Artikelnummern anlegen und
								// gleich entnehmen
								PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein meinMaterialEntnahmeSchein = null;
								// Each production order has at most one withdrawal slip here. It
								// is created and saved only when missing, otherwise the existing
								// one is extended.
								if( FEAuftrag.MaterialEntnahmeSchein == null )
								{//Schein einfach anlegen
									meinMaterialEntnahmeSchein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
									meinMaterialEntnahmeSchein.Fertigungsauftrag = FEAuftrag;
									meinMaterialEntnahmeSchein.Save();
								}
								else
								{// bestehenden Schein aktualisieren
									meinMaterialEntnahmeSchein = FEAuftrag.MaterialEntnahmeSchein;
								}

								// The first proposal in the loaded list is taken as the reference
								// proposal, even before filtering by material position.
								PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag ehv = null;
								if (matDaten != null)
								{
									PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection col = PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection.Load(matDaten);
									if (col != null && col.Count > 0)
										ehv = col[0];
								}
								WindowsControlLibrary.WertEinheit sumZuEntnehmendeMenge = new WindowsControlLibrary.WertEinheit(0, sollMenge.AktEinheit);
								// Only proposals for this material assignment count towards the
								// sum. Example: proposals of 4 and 6 for this assignment give a
								// sum of 10.
								PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection entVor =
									PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection.Load(matDaten);
								foreach (PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag eh in entVor)
								{
									if (eh.MatPosID == matDaten.MatZuOrdnungID)
									{
										if (ehv == null)
											ehv = eh;
										
										sumZuEntnehmendeMenge += eh.Menge;
									}
								}

								// With no proposal at all, automatic disposition is run once. If
								// it fails, the plain Exception aborts the whole adjustment.
								// Otherwise the proposals are loaded and summed again.
								if (ehv == null)
								{
									if (!PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(FEAuftrag, this, null, false))
										throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag!"));

									entVor =
										PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection.Load(matDaten);
									foreach (PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag eh in entVor)
									{
										if (eh.MatPosID == matDaten.MatZuOrdnungID)
										{
											if( ehv == null )
												ehv = eh;

											sumZuEntnehmendeMenge += eh.Menge;
										}											
									}
								}

								PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommenesMaterial(this.FEAuftrag, matDaten);
								// Missing quantities from the database are replaced by zero in the
								// unit of the target, so the subtractions below always have two
								// operands.
								ehv.BereitsEntnommeneMenge = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(this.FEAuftrag, matDaten);
								if (ehv.BereitsEntnommeneMenge == null)
									ehv.BereitsEntnommeneMenge = new WindowsControlLibrary.WertEinheit(0.0m, sollMenge.AktEinheit);
								if (ehv.ZuEntnehmendeMenge == null)
									ehv.ZuEntnehmendeMenge = new WindowsControlLibrary.WertEinheit(0.0m, sollMenge.AktEinheit);

								WindowsControlLibrary.WertEinheit restMenge = sumZuEntnehmendeMenge - ehv.BereitsEntnommeneMenge - ehv.ZuEntnehmendeMenge;
								if (restMenge.Wert < 0.0m)
									restMenge.Wert = 0.0m;

								// The quantity to withdraw is the target minus what was already
								// withdrawn. Example: target 10 and 4 already withdrawn give 6. If
								// 12 were already withdrawn, it gives -2, and the assignment below
								// is then not marked as a withdrawal.
								ehv.ZuEntnehmendeMenge = sollMenge - ehv.BereitsEntnommeneMenge;


								// The storage place comes from the reference proposal, resolved
								// for the current user.
								PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo = 
									new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.FEAuftrag.ID, LagerModul.LagerManager.GetLagerPlatz(Benutzerverwaltung.User.Current, ehv.LagerPlatzID).ID, sollMenge - ehv.BereitsEntnommeneMenge);

								zuo.Materialschein = meinMaterialEntnahmeSchein;
								zuo.Bezeichnung = this.Bezeichnung;
								zuo.Positionsnummer = this.PositionsNummer;
								zuo.Auftragsposition = this;
								zuo.EntnahmeVorschlagID = ehv.ID;
								zuo.IstEntnahme = ehv.ZuEntnehmendeMenge.Wert > 0;

								//alle zuo sichern und für diese position in die nummernliste einfügen
								this.Nummern.Add( zuo );

								//Materialschein-Datensatz unterhalb des Scheins aktualisieren
								meinMaterialEntnahmeSchein.Positionen.Add(zuo);

								// Withdrawal happens immediately for the whole slip, including the
								// assignment just added.
								meinMaterialEntnahmeSchein.Entnahme(true);
							}

						}							
						else	// nicht bestandsgeführte Artikel
							this.IstMenge = new WindowsControlLibrary.WertEinheit( sollMenge );
					}
					else
						this.IstMenge = new WindowsControlLibrary.WertEinheit( sollMenge );
					
				}
				catch( ApplicationException ex )
				{
					if( meldungen != null )
						meldungen.Add( ex.Message );
				}
				// The position is marked modified even when the adjustment failed with a collected
				// message.
				this.SetModified();
			}

			// The recursion is independent of whether this position itself was adjusted.
			if( unterPositionenAbgleichen )
			{
				// The target and scrap are converted into the unit of this position's target
				// before the sub-positions are handled.
				sollMenge.ConvertTo( this.SollMenge.AktEinheit );
				this.Ausschuss.ConvertTo( this.SollMenge.AktEinheit );
				// Sub-positions are processed from last to first.
				for( int i = this.UnterPositionen.Count - 1; i >= 0; i-- )
				{
					FertigungsauftragPosition unterPos = (FertigungsauftragPosition)this.UnterPositionen[ i ];
					WindowsControlLibrary.WertEinheit unterPosMenge;
					// The override table is keyed by position ID and passed down unchanged, so one
					// table can hold targets for the whole subtree. A position without an entry
					// uses its own target.
					if( sollmengenUnterPos != null && sollmengenUnterPos.ContainsKey( unterPos.ID ) )
						unterPosMenge = (WindowsControlLibrary.WertEinheit)sollmengenUnterPos[ unterPos.ID ];
					else
						unterPosMenge = unterPos.SollMenge;
					unterPos.IstSollAbgleich( unterPositionenAbgleichen, meldungen, unterPosMenge, sollmengenUnterPos );
				}
			}
		}

		/// <summary>
		/// Lädt alle Positionen eines FA aus der Datenbank in einen Hashtable.
		/// Die Stammdaten der Positionen werden je nach Positionstyp mitgeladen.
		/// </summary>
		/// <returns>Hashtable mit PositionID -> Position für alle Positionen des Auftrags.</returns>
		private static Hashtable GetPositionenHashtable(Fertigungsauftrag feAuftrag)
		{
			Hashtable ht = new Hashtable();
			Hashtable htDelFAP = GelöschteFAPDaten.GetGelöschteFAPDatenFürAuftrag(feAuftrag.ID);
			// The joins can deliver several rows per position, hence DISTINCT and the duplicate
			// check below. The material join only applies to material positions.
			string sql = "SELECT DISTINCT fap.versionhash AS fapversionhash, fap.*, f.FLID, v.aArtikelNummer AS ArtikelNummer,v.aBez AS ArtikelBez," +
				"k.aFirm1,tp.PosNummer,tp.Bemerkung,tpmz.aArtikelBezeichnung AS tpmzBez,bDirektArtikel AS tpmzbDir FROM " +
				"FertigungsauftragsPosition fap LEFT JOIN Kunden k ON fap.LieferantenID=k.KundenID LEFT JOIN TechPosition tp ON " +
				"fap.TechPosID=tp.PositionID LEFT JOIN Varianten v ON fap.KomponentenID=v.VariantenID " +
				"LEFT JOIN Fremdleistung f ON fap.PositionID=f.FAPID LEFT JOIN TechPosMatZuordnung tpmz ON tpmz.TechPosMatZuordnungID=fap.TechPosMatID " +
				"AND fap.eTyp=" + (int)PPS.Planung.Technologien.PositionsTyp.Material +
				" WHERE AuftragID = " + feAuftrag.ID;
			using (WindowsControlLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, null))
			{
				while (reader.Read())
				{
					FertigungsauftragPosition fap = new FertigungsauftragPosition(feAuftrag);
					fap.positionID = reader.GetInt32("PositionID");
					// Only the first row for a position ID is used. Later rows for the same ID are
					// dropped.
					if (!ht.Contains(fap.positionID))
					{
						fap.AuftragID = reader.GetInt32("AuftragID");
						fap.komponentenID = reader.GetInt32("KomponentenID");
						fap.typ = PPS.Planung.Technologien.PositionsTyp.GetByID(reader.GetInt32("eTyp"));
						fap.bArchiv = reader.GetInt16("bArchiv") == 1;
						fap.aPositionsNummer = reader.GetString("aPositionsNummer");
						fap.eStatus = reader.GetInt32("eStatus");
						fap.MengeAGSoll = reader.GetDecimal("fpMengeAGSoll");

						fap.fpSollMenge = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpSollmenge");
						fap.fpSollMengeOhneGeplantenAusschuss = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpSollmengeOhneAusschuss");
						fap.fpIstMenge = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpIstmenge");
						fap.fpNacharbeit = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpNacharbeit");
						fap.fpMehrarbeit = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpMehrarbeit");
						fap.fpAusschuss = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpAusschuss");

						fap.fpSollZeit = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpSollzeit");
						fap.IstZeit = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpIstZeit");

						fap.fpSollZeitMaschine = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpSollzeitMaschine");
						fap.IstZeitMaschine = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpIstzeitMaschine");

						fap.fpRüstzeitSoll = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpRuestzeitSoll");
						fap.RüstzeitIst = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpRuestzeitIst");

						fap.fpSollKosten = reader.GetDecimal("fpSollkosten");
						fap.fpIstKosten = reader.GetDecimal("fpIstKosten");
						// A missing technology position is read as the null-safe default.
						fap.techPosID = reader.GetNullsafeInt("TechPosID"); // kann durchaus null sein
						fap.fpMengeEF = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpMengeEF");
						fap.fpMengeFF = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpMengeFF");

						fap.fpMengeLager = WindowsControlLibrary.WE.GetWertEinheit( reader, "fpMengeLager" );

						fap.Eingelagert = WindowsControlLibrary.WE.GetWertEinheit( reader, "fpEingelagert" );
						fap.Entnahme = WindowsControlLibrary.WE.GetWertEinheit( reader, "fpEntnahme" );

						fap.SeriennrMenge = WindowsControlLibrary.WE.GetWertEinheit( reader, "fpSeriennrMenge" );

						fap.lieferantenID = reader.GetNullsafeInt("LieferantenID"); // kann null werden!
						fap.oberPositionID = reader.GetNullsafeInt("OberPositionID"); // kann null werden!
						fap.lagerPlatzID = reader.GetNullsafeInt("LagerplatzID"); // kann null werden!
						fap.fremdleistungID = reader.GetNullsafeInt("FLID");
						fap.techposmatID = reader.GetInt32("TechPosMatID");

						fap.fixeKosten = reader.GetDecimal( "fixeKosten" );
						// The deleted-data record is looked up by its ID. With no matching record
						// the field stays null, and the position is not linked back.
						fap.gelöschteFAPDaten = (GelöschteFAPDaten) htDelFAP[ reader.GetNullsafeInt( "fapGeloeschtID" ) ];
						if( fap.gelöschteFAPDaten != null )
							fap.gelöschteFAPDaten.Fap = fap;
						

						if( !reader.IsDBNull( "aFirm1" ) )
							fap.Lieferant = reader.GetString( "aFirm1" );
						if( !reader.IsDBNull( "PosNummer" ) )
							fap.TechPosNummer = reader.GetString( "PosNummer" );

						if (!reader.IsDBNull( "Bemerkung" ))
							fap.bemerkungenRtf = reader.GetString("Bemerkung");

						if( !reader.IsDBNull( "dateBestellung" ) )
							fap.Bestelldatum = reader.GetFenvitoDate( "dateBestellung" );

						if( fap.Typ== PPS.Planung.Technologien.PositionsTyp.Material)
						{

							fap.KomponentenNummer = reader.GetString("ArtikelNummer");
							fap.Bezeichnung= reader.GetString("ArtikelBez");

							// technologieposition, ad hoc Bezeichnung vorhanden
							if( fap.techposmatID > 0 && !reader.IsDBNull( "tpmzbDir" ) && reader.GetBoolean("tpmzbDir") )
							{
								fap.komponentenNummer = "*";
								fap.Bezeichnung = reader.GetString( "tpmzBez" );
							}
						}
						else if( fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang )
						{
							// Master data is loaded per position type. Types not listed keep no
							// number or description.
							fap.GetArbeitsgangPositionDaten(  );
						}
						else if( fap.Typ == PPS.Planung.Technologien.PositionsTyp.Maschine
							|| fap.Typ == PPS.Planung.Technologien.PositionsTyp.MaschPool
							|| fap.Typ == PPS.Planung.Technologien.PositionsTyp.Werkzeuge
							|| fap.Typ == PPS.Planung.Technologien.PositionsTyp.Mitarbeiter
							|| fap.Typ == PPS.Planung.Technologien.PositionsTyp.LohnPool 
							|| fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitskraftgruppe )
						{
							fap.GetRessourcenPositionDaten(  );
						}
						else if( fap.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie )
						{
							fap.GetTechnologiePositionDaten();
						}



						fap.feAuftrag = feAuftrag;
						// Freshly loaded positions count as persisted and unchanged, so loading
						// alone causes no save.
						fap.isNew = false;
						fap.isModified = false;
						// The row version is kept for locking and is compared on later saves.
						fap.rowVersionInfo = fap.CreateDataRowLocker( (ulong)reader.GetInt64( "versionhash" ) );

						ht.Add(fap.ID, fap);
					}
				}
			}//Hashtable ht
			return ht;
		}


		/// <summary>
		/// Alle relevante Mengen von einem Materialposdatensatz holen.
		/// </summary>
		/// <param name="mpID"></param>
		/// <returns>[0] = Soll, [1] = Ist, [2] = Mehrarbeit</returns>
		public static ArrayList MengenAusDBperMatPos(int mpID)
		{
			// Only the first matching row is used. The result holds, in order, target, actual and
			// extra work. It is null when the material position has no order position.
			using (WindowsControlLibrary.IDataReaderEx myReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT fpSollmenge, fpSollmengeWE, fpIstmenge, fpIstmengeWE, fpMehrarbeit, fpMehrarbeitWE " +
				"FROM fertigungsauftragsposition WHERE techposmatid = " + mpID, null))
			{
				if (myReader.Read())
				{
					ArrayList mengen = new ArrayList();
					mengen.Add(WindowsControlLibrary.WE.GetWertEinheit(myReader, "fpSollmenge"));
					mengen.Add(WindowsControlLibrary.WE.GetWertEinheit(myReader, "fpIstmenge"));
					mengen.Add(WindowsControlLibrary.WE.GetWertEinheit(myReader, "fpMehrarbeit"));
					return mengen;
				}
			}

			return null;

		}

		/// <summary>
		/// Lädt die ganze Hierarchie einer Auftragsposition und gibt die "Wurzelposition"
		/// des Auftrags-Positionen-Baums zurück. Die erste Position im zurückgegebenen
		/// Auftragsposition-Objekt ist also der Basisartikel.
		/// Die Lagerdaten (Positionsnummern) werden gleich mitgeladen.
		/// </summary>
		public static FertigungsauftragPosition GetPositionen(Fertigungsauftrag auftrag)
		{
			//Positionen in einen Hashtable laden.
			Hashtable ht = GetPositionenHashtable(auftrag);

			// aus der Datenbank von den bereits gebuchten BDEs den aktuellen Stand abfragen, um einen aktuellen Stand zu bekommen
			// bei GetHistory wird für die History der ganze FA geholt
			ArrayList history = FertigungsauftragHistory.GetHistory(auftrag.ID);
			
			//Lagerdaten noch laden
			//alle Lagerdatensätze holen, die zum FertigungsAuftrag gehören
			ArrayList lagerPos = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.Load(auftrag.ID, 0, false);
			
			//alle archivierten Nummerzuordnungen holen
			ArrayList lagerPosArchiv = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuoArchiviert.Load(auftrag.ID, 0, false);

			FertigungsauftragPosition auftragsWurzel = null;

			//History Informationen in die Auftragspositionen eintragen
			foreach (FertigungsauftragHistory h in history)
			{
				// Every history entry, stock assignment and archived assignment must belong to a
				// position of this order. Otherwise the lookup yields null and the Add fails.
				FertigungsauftragPosition fap = (FertigungsauftragPosition)ht[h.FapID];
				fap.History.Add(h);
				h.Fap = fap;
			}

			//Nummern in die Auftragspositionen einfügen
			foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo nz in lagerPos)
			{
				FertigungsauftragPosition fap = (FertigungsauftragPosition)ht[nz.PositionID];
				fap.nummern.Add(nz); //Verknüpfung von Nummernzuo und Auftragsposition erstellen
				nz.Auftragsposition = fap; //Verknüpfung von Auftragsposition und Nummernzuo erstellen
			}
			
			//archivierte Nummerndaten in die Auftragspositionen einfügen
			foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuoArchiviert nza in lagerPosArchiv)
			{
				FertigungsauftragPosition fap = (FertigungsauftragPosition)ht[nza.PositionID];
				fap.nummernArchiv.Add(nza); //Verknüpfung von archiviertem Nummernzuo und Auftragsposition erstellen
				nza.Auftragsposition = fap; //Verknüpfung von Auftragsposition und archiviertem Nummernzuo erstellen
			}

			//jetzt immer 1 weiter nach oben. Wenn dort kein OberDatensatz gesetzt, ist es die Artikelposition (entweder Erzeugnis/Verkehrsartikel)
			foreach (FertigungsauftragPosition fap in ht.Values)
			{
				// A parent ID of zero marks the root. If several positions have none, the last one
				// visited becomes the root.
				if (fap.OberPositionID != 0)
				{
					// The parent must be in the table, so every parent belongs to the same order.
					FertigungsauftragPosition oberFap = (FertigungsauftragPosition)ht[fap.OberPositionID];
					fap.OberPosition = oberFap;

					// Hidden positions are kept apart and never appear in the visible sub-position
					// list.
					if( fap.IsHidden)
					{//Position wird durch Löschen der Fremdleistung ungeplant als eigenständige Position im FA geführt
						oberFap.VerdeckteUnterPositionen.Add( fap );
					}
					else
					{
						bool success = false;

						//Position reinhängen
						for (int sortIndex = oberFap.UnterPositionen.Count - 1; sortIndex >= 0; sortIndex--)
						{
							if (PositionsnummernComparer.CompareLetzteNummer(fap.PositionsNummer, ((FertigungsauftragPosition)oberFap.UnterPositionen[sortIndex]).PositionsNummer) > 0)
							{
								oberFap.UnterPositionen.Insert(sortIndex + 1, fap);
								success = true;
								break;
							}
						}

						if (!success)
							oberFap.UnterPositionen.Insert(0, fap);
					}
				}
				else
				{
					auftragsWurzel = fap;
				}
			}

			return auftragsWurzel;
		}
		#endregion

		/// <summary>
		/// Ermittelt die Stammdaten für diese Position (speziell für eine Technologieposition), aus der Datenbank.
		/// Die Stammdaten der für diese Position zugeordneten Komponente werden in Komponentennummer und -bezeichnung gehalten.
		/// </summary>
		/// <returns></returns>
		public void GetTechnologiePositionDaten()
		{
			string sql ="SELECT aTechnologieNummer AS Nummer, aBezeichnung as Bezeichnung FROM technologie WHERE technologieID = ";

			if( this.IsHidden )
			{
				// Hidden positions take the technology from the deleted-data record. If the
				// technology no longer exists, the stored number and first description are used.
				using( WindowsControlLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx( sql + this.GelöschteFAPDaten.TechnologieID ) )
				{
					if( reader.Read() )
					{
						this.KomponentenNummer = reader.GetString("Nummer");
						this.Bezeichnung = reader.GetString("Bezeichnung");
					}
					else
					{
						this.KomponentenNummer = gelöschteFAPDaten.Nummer;
						this.Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
					}
				}// using
			}
			else
			{
				// For visible positions a missing technology leaves number and description
				// unchanged.
				IList singleRow = dbConn.getSingleRow( sql + komponentenID );

				if( singleRow != null )
				{
					this.KomponentenNummer = singleRow[0].ToString();
					this.Bezeichnung = singleRow[1].ToString();
				}
			}
		}

		/// <summary>
		/// Ermittelt die Stammdaten für diese Position (speziell für eine Arbeitsgang), aus der Datenbank.
		/// Die Stammdaten der für diese Position zugeordneten Komponente werden in Komponentennummer und -bezeichnung gehalten.
		/// </summary>
		/// <returns></returns>
		public void GetArbeitsgangPositionDaten()
		{
			// Hidden operations use only the stored deleted data and never touch the technology
			// position.
			if( this.IsHidden )
			{
				this.KomponentenNummer = gelöschteFAPDaten.Nummer;
				this.Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
				return;
			}

			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = this.TechPosition.Arbeitsgang;

			this.KomponentenNummer = ag.Nummer;
			this.Bezeichnung = ag.Bezeichnung;
		}

		/// <summary>
		/// Ermittelt die Stammdaten für diese Position (speziell für eine Ressourcen), aus der Datenbank.
		/// Die Stammdaten der für diese Position zugeordneten Komponente werden in Komponentennummer und -bezeichnung gehalten.
		/// </summary>
		/// <returns></returns>
		public void GetRessourcenPositionDaten()
		{
			string sql = "";

			if(this.Typ == PPS.Planung.Technologien.PositionsTyp.LohnPool
				|| this.Typ == PPS.Planung.Technologien.PositionsTyp.MaschPool )
			{
				sql = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung " +
					"FROM PoolRessourcen pr, RessourcenHeader rh " +
					"WHERE pr.RessourcenHeaderID=rh.RessourcenHeaderID AND pr.PoolID=" + this.KomponentenID;
			}
			else if( this.Typ == PPS.Planung.Technologien.PositionsTyp.Maschine )
			{
				sql = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung " +
					"FROM Maschine m, RessourcenHeader rh " +
					"WHERE m.RessourcenHeaderID=rh.RessourcenHeaderID AND m.MaschinenID=" + this.KomponentenID;
			}
			else if( this.Typ == PPS.Planung.Technologien.PositionsTyp.Mitarbeiter )
			{
				// For employees the third column holds the first name. The description becomes
				// "Name, Vorname".
				sql = "Select p.Nummer AS Nummer, p.aName as Bezeichnung, p.aVName as Vorname " +
					"from Arbeitskraft a, Personal p where a.ARBEITSKRAFTID = " + KomponentenID +
					" and p.PersID = a.PersID";
			}
			else if( this.Typ == PPS.Planung.Technologien.PositionsTyp.Werkzeuge )
			{
				sql = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung " +
					"FROM Werkzeug w, RessourcenHeader rh " +
					"WHERE w.RessourcenHeaderID=rh.RessourcenHeaderID AND w.WerkzeugID=" + this.KomponentenID;
			}
			else if( this.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitskraftgruppe )
			{
				sql = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung " +
					"FROM Arbeitskraftgruppe akg, RessourcenHeader rh " +
					"WHERE akg.RessourcenHeaderID=rh.RessourcenHeaderID AND akg.ArbeitskraftgruppenID=" + this.KomponentenID;
			}
			else
				return;

			IList singleRow = dbConn.getSingleRow( sql );

			if( singleRow != null )
			{
				this.KomponentenNummer = singleRow[0].ToString();
				if( this.Typ != PPS.Planung.Technologien.PositionsTyp.Mitarbeiter )
					this.Bezeichnung = singleRow[1].ToString();
				else
					this.Bezeichnung = singleRow[1].ToString() + ", " + singleRow[2].ToString();
			}
			else if( this.IsHidden )
			{
				this.KomponentenNummer = gelöschteFAPDaten.Nummer;
				this.Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
			}
		}

		/// <summary>
		/// Erstellt einen neuen Eintrag in die History (mehrere Maschinen und/oder Arbeitskräfte als normale Arbeitsgangsdaten),
		/// abhängig vom übergebenen Status.
		/// </summary>
		/// <param name="arbeitskraft">Arbeitskraft der Eintragung oder null</param>
		/// <param name="maschine">Maschine der Eintragung oder null</param>
		/// <param name="status">Status der Eintragung</param>
		/// <param name="menge">Menge der Eintragung</param>
		/// <param name="weSollmenge">Sollmenge der WE von der Eintragung (evtl. mit der Menge "menge" identisch, muss aber nicht) </param>
		/// <param name="weIstmenge">Istmenge der WE der Eintragung (evtl. mit der Menge "menge" identisch, muss aber nicht)</param>
		/// <param name="poolGröße">Anzahl der Ressourcen im Pool (ab 0 zählen, nur für Pools notwendig!)</param>
		/// <returns>Der angelegte History-Eintrag</returns>
		private FertigungsauftragHistory HistoryeintragAnlegen(PPS.Ressourcen.Arbeitskraft arbeitskraft, PPS.Ressourcen.Maschine maschine,
			PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus status, WindowsControlLibrary.WertEinheit menge,	WindowsControlLibrary.WertEinheit weSollmenge, WindowsControlLibrary.WertEinheit weIstmenge,
			int poolGröße, bool bdeEingabe )
		{
			// A missing employee or machine is stored as ID zero.
			int arbeitskraftID = ((arbeitskraft == null) ? 0 : arbeitskraft.ID );
			int maschinenID = ((maschine == null ) ? 0 : maschine.ID );
			FertigungsauftragHistory fapHistory = new FertigungsauftragHistory(this.ID, arbeitskraftID, maschinenID, status, menge, poolGröße,bdeEingabe);
			fapHistory.Fap = this;
			if(weSollmenge != null)
			{
				fapHistory.Sollmenge = weSollmenge;
			}
			if(weIstmenge != null)
			{
				fapHistory.Istmenge = weIstmenge;
			}
			if(arbeitskraft != null)
			{
				fapHistory.ArbeitskraftName = arbeitskraft.Bezeichnung;
			}
			if(maschine != null)
			{
				fapHistory.Maschinenbezeichung = maschine.Bezeichnung;
			}
			// For scrap, rework, report-back and extra work, the position's current rework, scrap
			// and extra-work quantities are copied into the entry.
			if(status.ID == Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss.ID
				|| status.ID == Fertigungsaufträge.Enum.ArbeitsgangStatus.Nacharbeit.ID
				|| status.ID == Fertigungsaufträge.Enum.ArbeitsgangStatus.Zurückgemeldet.ID
				|| status.ID == Fertigungsaufträge.Enum.ArbeitsgangStatus.Mehrarbeit.ID)
			{
				fapHistory.Nacharbeit = this.Nacharbeit;
				fapHistory.Ausschuss = this.Ausschuss;
				fapHistory.Mehrarbeit = this.Mehrarbeit;
			}

			// The entry is added to the in-memory history before it is saved. If Save throws, it
			// remains in the list.
			this.History.Add(fapHistory);

			fapHistory.Save();

			return fapHistory;
		}

		/// <summary>
		/// Holt die Istmengen, Istzeiten und bereits angefallenen
		/// Kosten dieser Position und aller ihrer übergeordneten
		/// Positionen bis zur Wurzel des Auftrags.
		/// </summary>
		private void LadeMengen()
		{
			//hole die Mengendaten für alle Positionen des FA, wird in einer Hash abgelegt
			Hashtable erzPositionen = LoadMengen( "AuftragID = " + this.FEAuftrag.ID );
			
			//Mengen den jeweiligen Positionen zuordnen. Von dieser Position aus werden alle übergeordneten Positionen bis zum Rootknoten
			//mitgenommen
			for (FertigungsauftragPosition erzPos = this; erzPos != null; erzPos = erzPos.OberPosition)
			{
				// Every position on the path to the root has to be in the loaded table, otherwise
				// mo is null.
				MengenObjekt mo = (MengenObjekt)erzPositionen[erzPos.ID];
				erzPos.IstMenge = mo.IstMenge;
				erzPos.Nacharbeit = mo.Nacharbeit;
				erzPos.Ausschuss = mo.Ausschuss;
				erzPos.Mehrarbeit = mo.Mehrarbeit;
				erzPos.IstZeit = mo.IstZeit;
				erzPos.IstZeitMaschine = mo.IstZeitMaschine;
				erzPos.RüstzeitIst = mo.RüstzeitIst;
				erzPos.IstKosten = mo.IstKosten;
				erzPos.Status = mo.Status;
			}
		}

		/// <summary>
		/// Speichert das Bestelldatum dieser Position so in der Datenbank, ohne das Objekt auf isModified oder gar isVorhanden zu schalten.
		/// </summary>
		public void SichereBestelldatum()
		{
			// Only the order date column is written. No other field of the position changes, and
			// the modified state is not touched.
			WindowsControlLibrary.Parameter[] parameter = {
								new WindowsControlLibrary.Parameter( "dateBestellung", this.Bestelldatum )
							};
			try
			{
				dbConn.UpdateValues( "FertigungsauftragsPosition", "PositionID=" + this.ID, parameter );
			}
			catch( Exception ex )
			{
				// Database errors are rethrown as ApplicationException with the original message,
				// so callers that collect ApplicationExceptions see them as messages.
				throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Fehler beim Sichern des Bestelldatums:\n{0}", ex.Message ) );
			}

		}

	}
}
