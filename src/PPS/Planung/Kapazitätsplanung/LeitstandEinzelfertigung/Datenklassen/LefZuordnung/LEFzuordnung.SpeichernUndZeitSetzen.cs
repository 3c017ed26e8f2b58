/*
 * Stores an assignment row in the lefzuordnung table and keeps its start time, end time and net
 * minutes consistent with each other. Save writes the row inside one transaction and can copy
 * shared values to related rows. If the write fails, it clears references whose rows no longer
 * exist and retries. After committing, it moves overlapping assignments on the same machine or
 * Ablage apart. The time setters walk local calendar days from the start forward, or from the end
 * backward, and convert gross minutes to net minutes with per-day entries or day-type ratios.
 * SetStartUndEndeUTC instead rescales those ratios so the net minutes fit a given span.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Benutzerverwaltung;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;

using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	#region class LEFzuordnung
	/// <summary>
	/// Bereitstellung einer Zuordnung Fertigungsauftrag-Maschine für die Leitstand-Datenhaltung
	/// </summary>
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
        #region öffentliche Eigenschaften

        /// <summary>
        /// Builds the column list used by both the insert and the update path. A zero in FAPagID,
        /// FAID, BestellungArtikelPositionID, LEFmaschineID or LEFablageID is written as DBNull, so
        /// an unset reference is stored as NULL. VariantenID and ArbeitsgangID are written as they
        /// are. The list is rebuilt after the repair step in Save, so that cleared IDs reach the
        /// database.
        /// </summary>
        private Parameter[] GetSaveParameter()
		{
            return new Parameter[] 
            {
                new Parameter("VariantenID",variantenID),
                fapAgID==0
                    ?new Parameter("FAPagID",DBNull.Value)
                    :new Parameter("FAPagID",fapAgID),
                faID==0
                    ?new Parameter("FAID",DBNull.Value)
                    :new Parameter("FAID",faID),
                this.belegPosID==0
                    ?new Parameter("BestellungArtikelPositionID",DBNull.Value)
                    :new Parameter("BestellungArtikelPositionID",this.belegPosID),
                this.lefMaschineID==0
                    ?new Parameter("LEFmaschineID",DBNull.Value)
                    :new Parameter("LEFmaschineID",this.lefMaschineID),
                this.lefAblageID==0
                    ?new Parameter("LEFablageID",DBNull.Value)
                    :new Parameter("LEFablageID",this.lefAblageID),
                new Parameter("ArbeitsgangID",agID),
                new Parameter("aBezeichnung",bezeichnung),
                new Parameter("akommentar",kommentar),
                new Parameter("bBearbTyp",(int)bearbTyp),
                new Parameter("bEigenleistung",IsEigenleistung?1:0),
                new Parameter("eTyp",(int)zuordTyp),
                new Parameter("anzahlMitarbeiter",anzahlMitarbeiter),
                new Parameter("apositionAGinFA",PositionAGinFA),
                new Parameter("dateStartUTC",StartZeitUTC),
                new Parameter("dateEndeUTC",EndeZeitUTC),
                new Parameter("dauerNettoVorab",nettoMinuten),
                new Parameter("dauerNettoAGorig",nettoMinutenAGEL),
                new Parameter("tsMaschNettoRatioWerktag",(int)System.Math.Round(tsMaschNettoRatioWerktag*1e6)),
                new Parameter("tsMaschNettoRatioSamstag",(int)System.Math.Round(tsMaschNettoRatioSamstag*1e6)),
                new Parameter("tsMaschNettoRatioSonntag",(int)System.Math.Round(tsMaschNettoRatioSonntag*1e6)),
                new Parameter("tsMaschNettoRatioFeiertag",(int)System.Math.Round(tsMaschNettoRatioFeiertag*1e6)),
                new Parameter("eZeiterfassungAbgesschossen",Abgeschlossen)
            };
		}
		#endregion

		#region öffentliche Methoden

		/// <summary>
		/// Full save: it copies shared values to rows of the same operation, and afterwards it
		/// pushes overlapping neighbours on the same machine or Ablage aside.
		/// </summary>
		public void Save()
		{
            this.Save(true, true);
		}

        /// <summary>
        /// Writes only this row and its days. Nothing is copied to related rows and no neighbour is
        /// moved; Save uses this same form for the neighbours it shifts.
        /// </summary>
        public void SaveWithoutChecking()
        {
            this.Save(false, false);
        }

        /// <summary>
        /// The order is: decide between insert and update, write inside a transaction, optionally
        /// copy shared fields, save the days, commit, and only then run the collision pass, which
        /// works on freshly loaded rows.
        /// </summary>
        private void Save(bool collisionCheck, bool updateVerwandteZuordnungen)
        {
            // Cleared first so that, after the call, the list holds only the neighbours that this
            // save moved and stored.
            this.NachbarObjekte.Clear();

            // put selects insert over update. A new object is always inserted, and an existing
            // object is inserted again when its id can no longer be read from the table.
            bool put = true;
            User.Current.Datenbankverbindung.BeginTransaction();
            if( ! this.IsNew )
            {
                using( DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx( "SELECT lefzuordnungID FROM lefzuordnung WHERE lefzuordnungID="+this.id ) )
                {
                    put = !dr.Read();
                }
            }
            Parameter[] parameter;
            parameter = this.GetSaveParameter();
            bool nachbarnSetzen = updateVerwandteZuordnungen;
            // sql copies Abgeschlossen, preisFL and Eigenleistung to every row that shares this
            // row's operation key, including this row itself.
            string sql = "UPDATE LEFzuordnung SET eZeiterfassungAbgesschossen="+((int)this.Abgeschlossen)+",fpPreis='"+DB_Connection.DecimalToDBDecimal(this.preisFL)+"',bEigenleistung="+(this.IsEigenleistung?"1":"0")+" WHERE ";
            // sql2 copies dauerNettoAGorig and anzahlMitarbeiter, but only to rows that share both
            // the key and the bBearbTyp.
            string sql2 = "UPDATE LEFzuordnung SET dauerNettoAGorig="+this.nettoMinutenAGEL+",anzahlMitarbeiter="+this.anzahlMitarbeiter+" WHERE ";
            // The key is chosen in this order: FAPagID if set, otherwise the order position ID
            // together with PositionAGinFA. With neither set, the WHERE clause would be
            // incomplete, so copying is switched off.
            if(this.fapAgID!=0)
            {
                sql+="FAPagID="+this.fapAgID;
                sql2+="FAPagID="+this.fapAgID+" AND bBearbTyp="+(int)this.bearbTyp;
            }
            else if(this.belegPosID!=0)
            {
                sql+="BestellungArtikelPositionID="+this.belegPosID+" AND apositionAGinFA='"+WindowsControlLibrary.DbTools.Escape(this.PositionAGinFA)+"'";
                sql2+="BestellungArtikelPositionID="+this.belegPosID+" AND apositionAGinFA='"+WindowsControlLibrary.DbTools.Escape(this.PositionAGinFA)+"' AND bBearbTyp="+(int)this.bearbTyp;
            }
            else
            {
                nachbarnSetzen = false;
            }
            try
            {
                if(put)
                {
					// InsertValues_ID returns the new key, which replaces this.id; the following
					// UPDATE statements and the collision pass depend on that key.
					this.id=User.Current.Datenbankverbindung.InsertValues_ID( "lefzuordnung", parameter );
                }
                else
                {
                    User.Current.Datenbankverbindung.UpdateValues("lefzuordnung", "lefzuordnungID="+this.id, parameter);
                }
                if( nachbarnSetzen )
                {
                    User.Current.Datenbankverbindung.nonquery( sql );
                    User.Current.Datenbankverbindung.nonquery( sql2 );
                }
                // Runs backwards so that RemoveAt does not shift entries that are still to be
                // visited. A day whose Save returns false is dropped from the list.
                for(int i=this.einzeltage.Count-1;i>=0;--i)
                {
                    LEFzuordnungTag re = this.einzeltage[i];
                    if( ! re.Save() )
                    {
                        this.einzeltage.RemoveAt(i);
                    }
                }
                this.deleted = false;
                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                // Repair path. It checks each referenced row, sets every ID whose row is missing
                // to zero, and then retries the write once in the same open transaction.
                try
                {
                    // A missing order position clears belegPosID. The later checks then treat the
                    // assignment as having no position.
                    if(this.belegPosID!=0)
                    {
                        using( DataReaderEx drBel = User.Current.Datenbankverbindung.getResultReaderEx("SELECT BestellungArtikelPositionenID FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID="+this.belegPosID))
                        {
                            if(!drBel.Read()) this.belegPosID=0;
                        }
                    }
                    // If the Fertigungsauftrag is gone, both its ID and the operation-position ID
                    // are cleared, because the position belongs to that order.
                    if(this.faID!=0)
                    {
                        using( DataReaderEx drFA = User.Current.Datenbankverbindung.getResultReaderEx("SELECT auftragid FROM fertigungsauftrag WHERE auftragid="+this.faID))
                        {
                            if(!drFA.Read())
                            {
                                this.fapAgID=0;
                                this.faID=0;
                            }
                        }
                    }
                    // This check runs only when a position ID is still set after the check above;
                    // it then verifies that the Arbeitsgang exists.
                    if(this.belegPosID!=0)
                    {
                        using( DataReaderEx drAG = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ArbeitsgangID FROM arbeitsgang WHERE ArbeitsgangID="+this.agID))
                        {
                            if(!drAG.Read()) this.agID=0;
                        }
                    }
                    // A machine assignment keeps fapAgID and agID only if a
                    // fertigungsauftragsposition with etyp=1 matches all three of position,
                    // operation and order. It also keeps the machine only if that machine exists.
                    // A machine assignment never keeps an Ablage ID.
                    if(this.zuordTyp==LEFzuordnungTyp.MASCHINE)
                    {
                        using( DataReaderEx drFAP = User.Current.Datenbankverbindung.getResultReaderEx("SELECT positionid FROM fertigungsauftragsposition WHERE positionid="+this.fapAgID+" AND etyp=1 AND komponentenid="+this.agID+" AND auftragid="+this.faID))
                        {
                            if(!drFAP.Read())
                            {
                                this.fapAgID=0;
                                this.agID=0;
                            }
                        }
                        using( DataReaderEx drMaschine = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFmaschineID FROM lefmaschine WHERE LEFmaschineID="+this.lefMaschineID))
                        {
                            if(!drMaschine.Read()) this.lefMaschineID=0;
                        }
                        this.lefAblageID=0;
                    }
                    else
                    {
                        // For every other type, only the Ablage is verified, and the machine ID
                        // and fapAgID are always cleared.
                        using(DataReaderEx drAblage = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFablageID FROM lefablage WHERE LEFablageID="+this.lefAblageID))
                        {
                            if(!drAblage.Read()) this.lefAblageID=0;
                        }
                        this.lefMaschineID=0;
                        this.fapAgID=0;
                    }
                    // The retry happens only if the repaired object is Savable. sql, sql2 and
                    // nachbarnSetzen still carry the keys captured before the repair.
                    if(this.Savable)
                    {
                        parameter = this.GetSaveParameter();
                        if(put)
                        {
                            this.id=User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnung",parameter);
                        }
                        else
                        {
                            User.Current.Datenbankverbindung.UpdateValues("lefzuordnung","lefzuordnungID="+this.id,parameter);
                        }
                        if(nachbarnSetzen)
                        {
                            User.Current.Datenbankverbindung.nonquery(sql);
                            User.Current.Datenbankverbindung.nonquery(sql2);
                        }
                        for(int i=this.einzeltage.Count-1;i>=0;--i)
                        {
                            LEFzuordnungTag re = this.einzeltage[i];
                            if( !re.Save() )
                            {
                                this.einzeltage.RemoveAt(i);
                            }
                        }
                        this.deleted = false;
                    }
                    else
                    {
                        // Rethrows the original exception. It lands in the inner catch below, so
                        // the transaction is rolled back there too.
                        throw;
                    }
                    User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    // On any failure in the repair path, the transaction is rolled back, Delete
                    // runs (it issues a DELETE only when the object is not new) and the exception
                    // propagates to the caller.
                    User.Current.Datenbankverbindung.Rollback();
                    this.Delete();
                    throw;
                }
            }

            // Collision pass. It loads all rows on the same machine or Ablage that share this
            // row's operation key, this row included.
            IList<LEFzuordnung> lefz = null;
            // If a machine ID is set but collisionCheck is false, control falls into the Ablage
            // branch, which also requires collisionCheck, so nothing is loaded.
            if( this.LefMaschineID != 0 && collisionCheck != false )
            {
                if( this.fapAgID != 0)
                {
                    lefz = Load(null, "lefz.lefmaschineid="+this.lefMaschineID+" AND lefz.fapagid="+this.fapAgID, "", 0, this.faGetter, this.nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
                else if( this.belegPosID != 0)
                {
                    lefz = Load(null, "lefz.lefmaschineid="+this.lefMaschineID+" AND lefz.BestellungArtikelPositionID="+this.belegPosID+" AND apositionAGinFA='"+WindowsControlLibrary.DbTools.Escape(this.PositionAGinFA)+"'", "", 0, this.faGetter, this.nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
            }
            else if( this.LefAblageID != 0)
            {
                if(collisionCheck)
                {
                    if( this.fapAgID != 0)
                    {
                        lefz = Load(null, "lefz.lefablageid="+this.lefAblageID+" AND lefz.fapagid="+this.fapAgID, "", 0, this.faGetter, this.nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                    else if( this.belegPosID != 0)
                    {
                        lefz = Load(null, "lefz.lefablageid="+this.lefAblageID+" AND lefz.BestellungArtikelPositionID="+this.belegPosID+" AND apositionAGinFA='"+WindowsControlLibrary.DbTools.Escape(this.PositionAGinFA)+"'", "", 0, this.faGetter, this.nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                }
            }
            if(lefz!=null && lefz.Count>0)
            {
                // Sorted by MITTE, then this row is looked up by id. If the row is not among the
                // loaded rows, the method returns without moving anything.
                lefz = LEFzuordnung.QuickSort(lefz, LEFsortierung.MITTE);
                int idx=0;
                for(idx=0;idx<=lefz.Count;idx++)
                {
                    if(idx==lefz.Count) return; // die Zuordnung selbst wurde auf der LEF-Maschine/Ablage nicht gefunden
                    if(lefz[idx].id==this.id) break;
                }
                // Backward pass. Each earlier row that ends after aktuZeit gets its end set to
                // aktuZeit; ÄNDERE_STARTZEIT keeps its net minutes and moves its start earlier.
                // aktuZeit then takes that row's possibly new start, so shifts cascade. Example:
                // this row starts 10:00 and the previous row runs 09:00–10:30; that row's end
                // becomes 10:00, and the row before it is tested against that row's recomputed
                // start.
                DateTime aktuZeit = this.startZeitUTC;
                for(int i=idx-1;i>=0;i--)
                {
                    if(lefz[i].endeZeitUTC>aktuZeit)
                    {
                        LEFzuordnung le=lefz[i];
                        le.SetEndeZeitUTC(aktuZeit, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                        le.Markiert = true;
                    }
                    aktuZeit=lefz[i].startZeitUTC;
                }
                // Forward pass, mirrored: a later row that starts before the end of the row before
                // it is moved to that end, and keeps its net minutes by recomputing its end.
                aktuZeit=this.endeZeitUTC;
                for(int i=idx+1;i<lefz.Count;i++)
                {
                    if(lefz[i].startZeitUTC<aktuZeit)
                    {
                        LEFzuordnung le = lefz[i];
                        le.SetStartZeitUTC(aktuZeit, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                        le.Markiert = true;
                    }
                    aktuZeit=lefz[i].endeZeitUTC;
                }
                // Only marked rows other than this one are stored. Save(false, false) prevents a
                // nested collision pass and any further copying, and each stored row is collected
                // in NachbarObjekte.
                foreach(LEFzuordnung le in lefz)
                {
                    if(le.Markiert && le.id!=this.id)
                    {
                        le.Save( false, false );
                        this.NachbarObjekte.Add(le);
                    }
                }
            }
        }

        public void Delete()
		{
            // Nothing is deleted and deleted stays unchanged for an object that was never stored.
            if( ! this.IsNew )
            {
			    User.Current.Datenbankverbindung.nonquery( "DELETE FROM lefzuordnung WHERE lefzuordnungid="+this.id );
                this.deleted = true;
            }
		}

		/// <summary>
		/// gelöscht die Ablage bzw. die Maschinenzuordnung in der LEF-Datenbank für das zugeordnete Angebot/FA
		/// </summary>
        public void AuftragKomplettLöschen()
        {
            // Deletes every assignment row of the whole Fertigungsauftrag and every row of the
            // offer position; both deletes run when both IDs are positive. deleted is set even
            // when neither ID is positive and nothing was removed.
            if(this.faID>0)
            {
                User.Current.Datenbankverbindung.nonquery( "DELETE FROM lefzuordnung WHERE faid="+this.faID );
            }
            if(this.WaWiAngebotPositionID>0)
            {
                User.Current.Datenbankverbindung.nonquery( "DELETE FROM lefzuordnung WHERE BestellungArtikelPositionID="+this.WaWiAngebotPositionID );
            }
            this.deleted = true;
        }

        public void SetStartZeitUTCfallsMöglich( DateTime startZeitUTC )
        {
            // The requested start is capped at SpätesterStartUTCausNettoMinuten, and the end is
            // then kept fixed while the span changes through SetStartUndEndeUTC.
            DateTime müssenderEndeAB = this.SpätesterStartUTCausNettoMinuten();
            if( müssenderEndeAB > startZeitUTC )
            {
                müssenderEndeAB = startZeitUTC;
            }
            this.SetStartZeitUTC( müssenderEndeAB, LEFzeitberechnung.ÄNDERE_ZEITSPANNE );
        }

        /// <summary>
        /// ÄNDERE_ZEITSPANNE keeps the end and passes the new span to SetStartUndEndeUTC. Every
        /// other mode keeps nettoMinuten and derives the end from the new start.
        /// </summary>
        public void SetStartZeitUTC(System.DateTime startZeitUTC, LEFzeitberechnung berechnung)
        {
            if(berechnung==LEFzeitberechnung.ÄNDERE_ZEITSPANNE)
            {
                this.SetStartUndEndeUTC( startZeitUTC, this.endeZeitUTC);
                return;
            }
            // When gross minutes cannot be determined, the call does nothing and start and end
            // stay unchanged.
            if( !this.BruttoMinutenBestimmbar)
            {
                return;
            }
            // Outside a machine assignment, net minutes equal calendar minutes, so the end is the
            // start plus nettoMinuten.
            if( ! this.IstMaschinenZuordnung)
            {
                // nettoMinuten is forced into the range 1..ZweiJahreInMinuten; for example, 0
                // becomes 1.
                nettoMinuten = Math.Max( 1, Math.Min( ZweiJahreInMinuten, this.nettoMinuten ) );
                this.startZeitUTC = startZeitUTC;
                // The start is clamped so that the end never passes MAXDATE and the start never
                // falls below MINDATE.
                if( this.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes( -this.nettoMinuten ) )
                {
                    this.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes( -this.nettoMinuten );
                }
                if( this.startZeitUTC < LeitstandEF.MINDATE)
                {
                    this.startZeitUTC = LeitstandEF.MINDATE;
                }
                this.endeZeitUTC = this.startZeitUTC.AddMinutes( nettoMinuten );
                return;
            }
            // Machine path. The new start is fixed, and the end is found by adding up net minutes
            // day by day until nettoMinuten is reached.
            nettoMinuten = Math.Max( 1, Math.Min( ZweiJahreInMinuten, this.nettoMinuten ) );
            this.startZeitUTC = startZeitUTC;
            // If all three regular ratios are near zero, the weekday ratio is raised to 0.01 so
            // that the walk can gain net minutes. The holiday ratio is not part of this test.
            if(this.tsMaschNettoRatioWerktag<0.01 && this.tsMaschNettoRatioSamstag<0.01 && this.tsMaschNettoRatioSonntag<0.01)
            {
                this.tsMaschNettoRatioWerktag = 0.01;
            }
            // einzeltage must be in ascending order, because idxTag only ever moves forward during
            // the walk.
            this.SortiereEinzeltageFallsNötig();
            // Holidays are loaded for the current span at first, and the list is reloaded once the
            // walk passes FeiertageBisLokal.
            ArrayList fr = this.GetFeiertage(this.startZeitUTC, this.endeZeitUTC);
            System.DateTime vonZeit, bisZeit, bisAlt, datum;
            int idxFr = 0;
            int idxTag = 0;
            double nettoMinuten_bisher = 0;
            vonZeit = this.startZeitUTC;
            datum = vonZeit.ToLocalTime().Date;
            // Each pass covers one local calendar day. The first pass starts at the exact start
            // time, so it is a partial day. The walk ends after two years at most.
            while( this.startZeitUTC.AddYears(2) > datum)
            {
                bisAlt = datum.AddDays(1);
                // Day boundaries are local midnights converted to UTC, so a day with a clock
                // change has 1380 or 1500 gross minutes instead of 1440.
                bisZeit = bisAlt.ToUniversalTime();
                double bruttoMinutenTag = (bisZeit-vonZeit).TotalMinutes;
                bool findeSpezialNetto = false;
                if(this.einzeltage.Count>0)
                {
                    // Moves forward to the first entry not before datum, stopping at the last
                    // entry. An entry applies only if its date matches exactly.
                    while(idxTag<this.einzeltage.Count-1 && this.einzeltage[idxTag].DatumLokal<datum)
                        idxTag++;
                    findeSpezialNetto = (this.einzeltage[idxTag].DatumLokal==datum);
                }
                if(findeSpezialNetto)
                {
                    // On a day with its own entry, that entry converts gross to net minutes. If
                    // the entry crosses the target, it also converts the remaining net minutes
                    // back into the gross minutes added after vonZeit.
                    double netto = this.einzeltage[idxTag].NettoMinuten(bruttoMinutenTag);
                    if( nettoMinuten_bisher + netto > this.nettoMinuten)
                    {
                        this.endeZeitUTC = vonZeit.AddMinutes(Math.Round(this.einzeltage[idxTag].BruttoMinuten(nettoMinuten-nettoMinuten_bisher)));
                        return;
                    }
                    nettoMinuten_bisher += netto;
                }
                else
                {
                    // Once the day passes the loaded range, holidays are reloaded from the start
                    // to two months beyond the current day, and idxFr restarts at zero.
                    if( nutzerEinstellungen.FeiertageBisLokal < datum)
                    {
                        fr = this.GetFeiertage( startZeitUTC, datum.AddMonths(2) );
                        idxFr = 0;
                    }
                    bool feiertag = false;
                    if(fr.Count>0)
                    {
                        while(idxFr<fr.Count-1 && ((System.DateTime)fr[idxFr])<datum)
                            idxFr++;
                        feiertag = ((System.DateTime)fr[idxFr])==datum;
                    }
                    double maschNetto;
                    // A holiday uses the holiday ratio, whatever weekday it falls on.
                    if( feiertag )
                    {
                        maschNetto = this.tsMaschNettoRatioFeiertag;
                    }
                    else
                    {
                        System.DateTime tag = datum;
                        if( tag.DayOfWeek==DayOfWeek.Saturday )
                        {
                            maschNetto = this.tsMaschNettoRatioSamstag;
                        }
                        else if( tag.DayOfWeek==DayOfWeek.Sunday )
                        {
                            maschNetto = this.tsMaschNettoRatioSonntag;
                        }
                        else
                        {
                            maschNetto = this.tsMaschNettoRatioWerktag;
                        }
                    }
                    // Example: the start is Monday 08:00, the weekday ratio is 0.5 and
                    // nettoMinuten is 600. Monday adds 960·0.5 = 480. Tuesday would reach 480+720,
                    // which is 600 or more, so the end is Tuesday 00:00 plus 120/0.5 = 240
                    // minutes, giving 04:00.
                    if( System.Math.Round(nettoMinuten_bisher + bruttoMinutenTag * maschNetto) >= nettoMinuten)
                    {
                        this.endeZeitUTC = vonZeit.AddMinutes(System.Math.Round((nettoMinuten-nettoMinuten_bisher)/maschNetto));
                        return;
                    }
                    nettoMinuten_bisher += bruttoMinutenTag*maschNetto;
                }
                datum = bisAlt;
                vonZeit = bisZeit;
            }
            // If two years are not enough, the end is capped at two years after the start, and the
            // net minutes are reduced to the amount actually collected.
            this.endeZeitUTC = this.startZeitUTC.AddYears(2);
            this.NettoMinuten = (int) nettoMinuten_bisher;
        }

        public void SetEndeZeitUTCfallsMöglich( DateTime endeZeitUTC )
        {
            // The requested end is raised to at least FrühestesEndeUTCausNettoMinuten, and the
            // start is kept while the span changes.
            DateTime früehstesero = this.FrühestesEndeUTCausNettoMinuten();
            if( früehstesero < endeZeitUTC )
            {
                früehstesero = endeZeitUTC;
            }
            this.SetEndeZeitUTC( früehstesero, LEFzeitberechnung.ÄNDERE_ZEITSPANNE );
        }

        /// <summary>
        /// Mirrors SetStartZeitUTC: the end is fixed, and the start is found by collecting net
        /// minutes backwards, day by day.
        /// </summary>
        public void SetEndeZeitUTC(System.DateTime endeZeitUTC, LEFzeitberechnung berechnung)
        {
            if(berechnung==LEFzeitberechnung.ÄNDERE_ZEITSPANNE)
            {
                this.SetStartUndEndeUTC( this.startZeitUTC, endeZeitUTC );
                return;
            }
            if(!this.BruttoMinutenBestimmbar)
            {
                return;
            }
            if( ! this.IstMaschinenZuordnung)
            {
                this.nettoMinuten = Math.Max( 1, Math.Min( ZweiJahreInMinuten, this.nettoMinuten ) );
                this.endeZeitUTC = endeZeitUTC;
                if( this.endeZeitUTC > LeitstandEF.MAXDATE)
                {
                    this.endeZeitUTC = LeitstandEF.MAXDATE;
                }
                // The end is clamped so that it does not pass MAXDATE and the start, which is the
                // end minus nettoMinuten, does not fall below MINDATE.
                if( this.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(nettoMinuten) )
                {
                    this.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(nettoMinuten);
                }
                this.startZeitUTC = this.endeZeitUTC.AddMinutes( -nettoMinuten );
                return;
            }
            this.endeZeitUTC = endeZeitUTC;
            if(this.tsMaschNettoRatioWerktag<0.01 && this.tsMaschNettoRatioSamstag<0.01 && this.tsMaschNettoRatioSonntag<0.01)
            {
                this.tsMaschNettoRatioWerktag = 0.01;
            }
            this.SortiereEinzeltageFallsNötig();
            ArrayList fr = this.GetFeiertage(this.startZeitUTC, this.endeZeitUTC);
            System.DateTime vonZeit, bisZeit, bisAlt, datum;
            // The backward walk scans both sorted lists from their last entry towards the front.
            int idxFr = fr.Count-1;
            int idxTag = this.einzeltage.Count-1;
            double nettoMinuten_bisher = 0;
            bisZeit = this.endeZeitUTC;
            datum = bisZeit.ToLocalTime().Date;
            vonZeit = datum.ToUniversalTime();
            while( this.endeZeitUTC.AddYears(-2) < vonZeit)
            {
                // Each pass covers the span from local midnight of datum, converted to UTC, up to
                // bisZeit. The first pass ends at the exact end time, so it is a partial day.
                vonZeit = datum.ToUniversalTime();
                bisAlt = datum.Date;
                double bruttoMinutenTag = (bisZeit-vonZeit).TotalMinutes;
                bool findeSpezialNetto = false;
                if(this.einzeltage.Count>0)
                {
                    // Moves backward to the last entry not after the day, stopping at index zero.
                    // An entry applies only if its date matches exactly.
                    while(idxTag>0 && this.einzeltage[idxTag].DatumLokal>bisAlt)
                        idxTag--;
                    findeSpezialNetto = (this.einzeltage[idxTag].DatumLokal==bisAlt);
                }
                if(findeSpezialNetto)
                {
                    double netto = this.einzeltage[idxTag].NettoMinuten(bruttoMinutenTag);
                    if( nettoMinuten_bisher + netto > this.nettoMinuten)
                    {
                        this.startZeitUTC = bisZeit.AddMinutes(-Math.Round(this.einzeltage[idxTag].BruttoMinuten(nettoMinuten-nettoMinuten_bisher)));
                        return;
                    }
                    nettoMinuten_bisher += netto;
                }
                else
                {
                    // Before the loaded range, holidays are reloaded from two months before the
                    // day up to the end.
                    if(nutzerEinstellungen.FeiertageVonLokal>bisAlt)
                    {
                        fr = this.GetFeiertage( bisAlt.AddMonths(-2), this.endeZeitUTC );
                        idxFr = fr.Count-1;
                    }
                    bool feiertag = false;
                    if(fr.Count>0)
                    {
                        while(idxFr>0 && ((System.DateTime)fr[idxFr])>bisAlt)
                            idxFr--;
                        feiertag = ((System.DateTime)fr[idxFr])==bisAlt;
                    }
                    double maschNetto;
                    if( feiertag )
                    {
                        maschNetto = this.tsMaschNettoRatioFeiertag;
                    }
                    else
                    {
                        System.DateTime tag = bisAlt;
                        if( tag.DayOfWeek==DayOfWeek.Saturday )
                        {
                            maschNetto = this.tsMaschNettoRatioSamstag;
                        }
                        else if( tag.DayOfWeek==DayOfWeek.Sunday )
                        {
                            maschNetto = this.tsMaschNettoRatioSonntag;
                        }
                        else
                        {
                            maschNetto = this.tsMaschNettoRatioWerktag;
                        }
                    }
                    // If the net total crosses the target, the start is placed the remaining net
                    // minutes divided by the ratio before bisZeit.
                    if( System.Math.Round(nettoMinuten_bisher + bruttoMinutenTag * maschNetto) >= nettoMinuten)
                    {
                        this.startZeitUTC = bisZeit.AddMinutes( -System.Math.Round((nettoMinuten-nettoMinuten_bisher)/maschNetto));
                        return;
                    }
                    nettoMinuten_bisher += bruttoMinutenTag*maschNetto;
                }
                bisZeit = vonZeit;
                datum = datum.AddDays(-1);
            }
            // If two years are not enough, the start is capped at two years before the end, and
            // the net minutes are reduced to the amount actually collected.
            this.startZeitUTC = this.endeZeitUTC.AddYears(-2);
            this.NettoMinuten = (int) nettoMinuten_bisher;
        }

        public void SetStartUndEndeUTC(System.DateTime startZeitUTC, System.DateTime endeZeitUTC)
        {
            // The call is ignored if gross minutes cannot be determined or if the span is empty or
            // reversed.
            if(!this.BruttoMinutenBestimmbar || startZeitUTC>=endeZeitUTC)
            {
                return;
            }
            // Outside a machine assignment, both times are clamped to MINDATE..MAXDATE, and the
            // span is kept between one minute and two years. The net minutes then become the
            // rounded span.
            if( ! this.IstMaschinenZuordnung)
            {
                if( LeitstandEF.MINDATE > startZeitUTC)
                {
                    this.startZeitUTC = LeitstandEF.MINDATE;
                }
                else
                {
                    this.startZeitUTC = startZeitUTC;
                }
                if( LeitstandEF.MAXDATE < endeZeitUTC)
                {
                    this.endeZeitUTC = LeitstandEF.MAXDATE;
                }
                else
                {
                    this.endeZeitUTC = endeZeitUTC;
                }
                if( this.endeZeitUTC < this.startZeitUTC.AddMinutes( 1 ) )
                {
                    this.endeZeitUTC = this.startZeitUTC.AddMinutes( 1 );
                }
                if( this.startZeitUTC.AddYears(2) < this.endeZeitUTC )
                {
                    this.endeZeitUTC = this.startZeitUTC.AddYears(2);
                }
                this.nettoMinuten = (int) System.Math.Round((this.endeZeitUTC - this.startZeitUTC).TotalMinutes);
                return;
            }
            // The net minutes stay fixed, and the ratios are adjusted so the span holds them.
            // Whether the start changed decides at the end which side gets recomputed.
            bool startänderung = (this.startZeitUTC != startZeitUTC);
            this.startZeitUTC = startZeitUTC;
            this.endeZeitUTC = endeZeitUTC;
            double nettoMinutenOhneSpezial = 0;
            double spezialBruttoMinuten = 0;
            double feiertagBruttoMinuten=0, sonntagBruttoMinuten=0, samstagBruttoMinuten=0, werktagBruttoMinuten=0;
            this.BerechneBruttozeitenNachTagesart( ref nettoMinutenOhneSpezial, ref spezialBruttoMinuten, ref werktagBruttoMinuten, ref samstagBruttoMinuten, ref sonntagBruttoMinuten, ref feiertagBruttoMinuten );
            // neueMinuten is the part of the net minutes that must fall on days without an entry
            // of their own. brutto_ohneSpez is the net capacity those days give at the current
            // ratios.
            int neueMinuten = (int)System.Math.Round(this.nettoMinuten - nettoMinutenOhneSpezial);
            double brutto_ohneSpez = feiertagBruttoMinuten*tsMaschNettoRatioFeiertag + sonntagBruttoMinuten*tsMaschNettoRatioSonntag + samstagBruttoMinuten*tsMaschNettoRatioSamstag + werktagBruttoMinuten*tsMaschNettoRatioWerktag;
            // If the current ratios already give the needed minutes after rounding, the new start
            // and end stay exactly as passed in.
            if(System.Math.Round(brutto_ohneSpez)==neueMinuten)
            {
                return;
            }
            double faktor;
            // If the capacity is positive, all ratios are scaled by one factor and then clamped to
            // 0..1; the weekday ratio keeps at least 0.01. Example: 600 minutes are needed and the
            // capacity is 800, so the factor is 0.75 and a weekday ratio of 0.8 becomes 0.6.
            if(System.Math.Round(brutto_ohneSpez)>0)
            {
                faktor = neueMinuten/brutto_ohneSpez;
                tsMaschNettoRatioFeiertag = System.Math.Max(0,System.Math.Min(1,faktor*tsMaschNettoRatioFeiertag));
                tsMaschNettoRatioSonntag = System.Math.Max(0,System.Math.Min(1,faktor*tsMaschNettoRatioSonntag));
                tsMaschNettoRatioSamstag = System.Math.Max(0,System.Math.Min(1,faktor*tsMaschNettoRatioSamstag));
                tsMaschNettoRatioWerktag = System.Math.Max(0.01,System.Math.Min(1,faktor*tsMaschNettoRatioWerktag));
            }
            else
            {
                // With no capacity, the day types are filled in turn: weekday, Saturday, Sunday,
                // holiday. A type is set to 1 while the remaining minutes cover its gross minutes.
                // Example: 1000 minutes are needed and weekdays have 600 gross minutes, so the
                // weekday ratio becomes 1; with 1440 Saturday minutes, the Saturday ratio becomes
                // 400/1440.
                if(neueMinuten>0 && werktagBruttoMinuten>0)
                {
                    if(werktagBruttoMinuten<=neueMinuten)
                    {
                        tsMaschNettoRatioWerktag = 1;
                        neueMinuten-=(int)System.Math.Round(werktagBruttoMinuten);
                    }
                    else
                    {
                        tsMaschNettoRatioWerktag = (double)neueMinuten/werktagBruttoMinuten;
                        neueMinuten = 0;
                    }
                }
                if(neueMinuten>0 && samstagBruttoMinuten>0)
                {
                    if(samstagBruttoMinuten<=neueMinuten)
                    {
                        tsMaschNettoRatioSamstag = 1;
                        neueMinuten-=(int)System.Math.Round(samstagBruttoMinuten);
                    }
                    else
                    {
                        tsMaschNettoRatioSamstag = (double)neueMinuten/samstagBruttoMinuten;
                        neueMinuten = 0;
                    }
                }
                if(neueMinuten>0 && sonntagBruttoMinuten>0)
                {
                    if(sonntagBruttoMinuten<=neueMinuten)
                    {
                        tsMaschNettoRatioSonntag = 1;
                        neueMinuten-=(int)System.Math.Round(sonntagBruttoMinuten);
                    }
                    else
                    {
                        tsMaschNettoRatioSonntag = (double)neueMinuten/sonntagBruttoMinuten;
                        neueMinuten = 0;
                    }
                }
                if(neueMinuten>0 && feiertagBruttoMinuten>0)
                {
                    if(feiertagBruttoMinuten<=neueMinuten)
                    {
                        tsMaschNettoRatioFeiertag = 1;
                        neueMinuten-=(int)System.Math.Round(feiertagBruttoMinuten);
                    }
                    else
                    {
                        tsMaschNettoRatioFeiertag = (double)neueMinuten/feiertagBruttoMinuten;
                        neueMinuten = 0;
                    }
                }
            }
            // Each ratio is passed through Round6 before the times are derived again from the new
            // ratios.
            Round6( ref tsMaschNettoRatioFeiertag );
            Round6( ref tsMaschNettoRatioSonntag );
            Round6( ref tsMaschNettoRatioSamstag );
            Round6( ref tsMaschNettoRatioWerktag );
            // The side that was not changed is kept: after a start change the end is recomputed,
            // otherwise the start. Through rounding and clamping, the result can differ slightly
            // from the span that was requested.
            if(startänderung)
            {
                this.SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
            }
            else
            {
                this.SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
            }
        }
		#endregion
	}
	#endregion
}
