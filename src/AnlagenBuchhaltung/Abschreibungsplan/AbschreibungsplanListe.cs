/*
 * Builds the depreciation schedule of one Anlagengut and exposes it as AbschreibungsPeriode
 * entries, one per month or one per year. The constructor calls AfAListe_Neu. For each plan year,
 * up to any full disposal, that method builds a year row with up to twelve month rows. Each row
 * takes in cost changes, write-ups, unplanned, partial-value and special write-downs, and partial
 * disposals. It then flattens the rows into abschreibungsPerioden. KalkSonderAfA spreads special
 * depreciation over the months and updates the totals read by SonderAfAÜberschuss and
 * SonderAfAFormatiert. Warnings go into a static list that all instances share and that every run
 * empties first.
 */
using System;
using System.Collections;
using System.Diagnostics;
using WindowsControlLibrary;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.AbZuschreibungen;
using Fenvito.Globalization;


namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Die Liste wird z.B. verwendet in der Klasse: AfA_Plan.
	/// </summary>
	public class AbschreibungsplanListe
	{
		/// <summary>
		/// Asset whose Veränderungen and AbZuschreibung entries drive every calculation here. It is
		/// only assigned when its Nutzungsdauer is non-zero; otherwise it stays null.
		/// </summary>
		private AnlagenGüter.Anlagengut anlagengut;
		/// <summary>
		/// Decides, in the last loop of AfAListe_Neu, whether abschreibungsPerioden gets one entry
		/// per month (Monatlich) or one per plan year.
		/// </summary>
		private PeriodenTyp periodenTyp;
		/// <summary>
		/// These two end fields are read by NormalAfAMonatlichBerechnen and
		/// AfANachAHKÄnderungMonatlichBerechnen to find the final period and count the remaining
		/// months. AfAListe_Neu works with local variables of the same names instead.
		/// </summary>
		private int EndeAbschrJahr;
		private int EndeAbschrMonat;
		/// <summary>
		/// One row per plan year, indexed by year minus start year. Its size comes from
		/// AnzahlJahre, and it is cut back to end at the disposal year when a full disposal occurs.
		/// </summary>
		private AfAPlanEintragJ[] afaPlan;
        /// <summary>
        /// Static, so every instance shares it. Each AfAListe_Neu run clears it, so it holds only
        /// the messages of the most recent run in the process.
        /// </summary>
        private static ArrayList notifications = new ArrayList();
        /// <summary>
        /// Running sum of special depreciation (sumSonder_AfA) and its limit of 20 % of the AHK
        /// (ahkSonder_AfA). KalkSonderAfA resets both; both are also updated in the degressive
        /// year-end step of AfAListe_Neu.
        /// </summary>
        private decimal sumSonder_AfA = 0;
        private decimal ahkSonder_AfA = 0;
        public AbschreibungsPeriode[] AbschreibungsPerioden {
            // Copies the list into a new typed array on every read. Changing the array does not
            // change the list, but the period objects themselves are shared.
            get {
                return (AbschreibungsPeriode[])abschreibungsPerioden.ToArray(typeof(AbschreibungsPeriode));
            }
        }
        /// <summary>
        /// Filled in time order by the last loop of AfAListe_Neu. The monthly helper methods search
        /// it for values from the previous year.
        /// </summary>
        private ArrayList abschreibungsPerioden = new ArrayList();
		#region AbschreibungsplanListe erstellen
		public AbschreibungsplanListe(AnlagenGüter.Anlagengut anlagengut, PeriodenTyp periodenTyp) {
			// Zero useful life leaves every field at its default, so AbschreibungsPerioden returns
			// an empty array and nothing is computed.
			if (anlagengut.Nutzungsdauer == 0)
				return;
			this.anlagengut = anlagengut;
			this.periodenTyp	= periodenTyp;
			AfAListe_Neu(anlagengut, periodenTyp);
		}

		[Obsolete]
		private decimal[] jährlicheAHKÄnderungenImAnschJahr() {
			decimal Mehrung = 0;
			decimal Minderung = 0;
			foreach (AnlageTeil eachAnlageTeil in this.anlagengut.Veränderungen) {
				// Parts starting in the asset's start year, in or after its start month, count
				// with their change type: Zugang and NachträglicheAk increase the cost,
				// AkMinderung and Zuschuss reduce it.
				if (eachAnlageTeil.BeginnAbschreibung.Year == this.anlagengut.BeginnAbschreibung.Year &&
					eachAnlageTeil.BeginnAbschreibung.Month >= this.anlagengut.BeginnAbschreibung.Month) {
					if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang ||
						eachAnlageTeil.AkVeränderung == AkVeränderung.NachträglicheAk) {
						Mehrung = Mehrung + eachAnlageTeil.Einkaufspreis + eachAnlageTeil.Anschaffungsnebenkosten - eachAnlageTeil.Preisnachlass;
					} else if (eachAnlageTeil.AkVeränderung == AkVeränderung.AkMinderung ||
						eachAnlageTeil.AkVeränderung == AkVeränderung.Zuschuss) {
						Minderung = Minderung + eachAnlageTeil.Einkaufspreis + eachAnlageTeil.Anschaffungsnebenkosten - eachAnlageTeil.Preisnachlass;
					}
				} else if (eachAnlageTeil.BeginnAbschreibung.Year == this.anlagengut.BeginnAbschreibung.Year &&
					eachAnlageTeil.BeginnAbschreibung.Month < this.anlagengut.BeginnAbschreibung.Month &&
					eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang) {
					Mehrung = Mehrung + eachAnlageTeil.Einkaufspreis + eachAnlageTeil.Anschaffungsnebenkosten - eachAnlageTeil.Preisnachlass;

				} else if (eachAnlageTeil.BeginnAbschreibung.Year < this.anlagengut.BeginnAbschreibung.Year &&
				eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang) {
					Mehrung = Mehrung + eachAnlageTeil.Einkaufspreis + eachAnlageTeil.Anschaffungsnebenkosten - eachAnlageTeil.Preisnachlass;
				}
			}
			return new decimal[2]{Mehrung, Minderung};
		}

		/// <summary>
		/// Computes one month's scheduled depreciation for the given year and month, using the
		/// method in force that year. The final period always takes the rest down to Restwert
		/// (Buchwert − Restwert). Earlier periods use a per-method formula. A method matching no
		/// branch returns 0.
		/// </summary>
		private decimal NormalAfAMonatlichBerechnen(int AbschrJahr, int AbschrMonat) {
			decimal AfA	= 0;
            AbschreibungsMethode abschreibungsMethode = anlagengut.GetAbschreibungsMethode(AbschrJahr);
			// Applies once a switch year from degressive to linear is set (non-zero) and reached.
			// The book value at the switch is spread evenly over the months remaining after it.
			if(AbschrJahr >= this.anlagengut.WechseljahrDegNachLin && this.anlagengut.WechseljahrDegNachLin != 0) {
				decimal BuchwertVorjahr	= 0;

				foreach(AbschreibungsPeriode eachPeriod in abschreibungsPerioden) {
                    // Takes the Buchwert of the first period for which GleichVorjahrDez(switch
                    // year) holds. This only happens when the requested year lies after the start
                    // year; otherwise BuchwertVorjahr stays 0.
                    if (eachPeriod.GleichVorjahrDez(anlagengut.WechseljahrDegNachLin)) {
						if((AbschrJahr > this.anlagengut.BeginnAbschreibung.Year)) {
							BuchwertVorjahr = eachPeriod.Buchwert;
							break;
						}			
					}
				}
				// Months already used before the switch year. Example: start April 2020, switch
				// year 2023 gives 3*12 − 3 = 33 months. With NutzungsdauerMonate 60, the next line
				// leaves 27 months.
				int AnzMonateVorWechsljahr	 = (this.anlagengut.WechseljahrDegNachLin - this.anlagengut.BeginnAbschreibung.Year)*12 - (this.anlagengut.BeginnAbschreibung.Month-1);
				int AnzMonateNachWechselJahr = this.anlagengut.NutzungsdauerMonate - AnzMonateVorWechsljahr;
				if(AbschrJahr == this.EndeAbschrJahr && AbschrMonat == this.EndeAbschrMonat) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else {
					AfA = (BuchwertVorjahr)/(decimal)AnzMonateNachWechselJahr;
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.linear && this.anlagengut.WechseljahrDegNachLin == 0 ) {
				if(AbschrJahr == this.EndeAbschrJahr && AbschrMonat == this.EndeAbschrMonat) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else {
					// Even linear share of the acquisition cost. Example: 12000 over 5 years gives
					// 12000 / 5 / 12 = 200 per month.
					AfA = (this.anlagengut.AnschaffungskostenBerechnen())/(decimal)this.anlagengut.Nutzungsdauer/12;
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.degressiv) {
				if(AbschrJahr == this.EndeAbschrJahr && AbschrMonat == this.EndeAbschrMonat) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else if(AbschrJahr == this.anlagengut.BeginnAbschreibung.Year) {
					// First degressive year: the annual amount divided by the months left in the
					// start year. Example: AK 12000, factor 0.25, start month 4 gives 3000 / 9 =
					// 333.33….
					AfA = this.anlagengut.AnschaffungskostenBerechnen() * this.anlagengut.AfaSatzFaktorDegressiv / (decimal)(13 - this.anlagengut.BeginnAbschreibung.Month);
				} else {
					decimal BuchwertVorjahr	= 0;
					// Later degressive years apply the factor to the Buchwert of the first period
					// matching GleichVorjahrDez for this year, divided by 12. If none matches, the
					// result is 0.
					foreach(AbschreibungsPeriode eachPeriod in abschreibungsPerioden) {
                        if (eachPeriod.GleichVorjahrDez(AbschrJahr)) {
							BuchwertVorjahr	= eachPeriod.Buchwert;
							break;
						}
					}
					AfA = BuchwertVorjahr * this.anlagengut.AfaSatzFaktorDegressiv / 12;
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG && this.anlagengut.WechseljahrDegNachLin == 0) {
				if(AbschrJahr == this.EndeAbschrJahr && AbschrMonat == this.EndeAbschrMonat) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else {
					// Immediate write-off spreads acquisition plus additional costs over 12
					// months.
					AfA = (this.anlagengut.AnschaffungskostenBerechnen() + this.anlagengut.ZusatzkostenBerechnen()) / 12;
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008 && this.anlagengut.WechseljahrDegNachLin == 0) {
				if(AbschrJahr == this.EndeAbschrJahr && AbschrMonat == this.EndeAbschrMonat) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else {
					// Pool method spreads the acquisition cost evenly over all months of its
					// useful life.
					AfA = (this.anlagengut.AnschaffungskostenBerechnen())/(decimal)this.anlagengut.NutzungsdauerMonate;
				}
			}
			return AfA;
		}

		/// <summary>
		/// Returns {Mehrung, Minderung} for one depreciation year, using each part's
		/// EffektiverPreis. Years before the asset's start year return {0, 0}.
		/// </summary>
		private decimal[] jährlicheAHKÄnderungen(int AbschrJahr) {
			decimal Mehrung = 0;
			decimal Minderung = 0;
			foreach (AnlageTeil eachAnlageTeil in this.anlagengut.Veränderungen) {
				// In the start year, the rules are the same as in
				// jährlicheAHKÄnderungenImAnschJahr. A Zugang dated before the asset's start month
				// or year is drawn into the start year.
				if (AbschrJahr == this.anlagengut.BeginnAbschreibung.Year) {
					if (eachAnlageTeil.BeginnAbschreibung.Year == this.anlagengut.BeginnAbschreibung.Year &&
						eachAnlageTeil.BeginnAbschreibung.Month >= this.anlagengut.BeginnAbschreibung.Month) {
						if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang ||
							eachAnlageTeil.AkVeränderung == AkVeränderung.NachträglicheAk) {
							Mehrung = Mehrung + eachAnlageTeil.EffektiverPreis;
						} else if (eachAnlageTeil.AkVeränderung == AkVeränderung.AkMinderung ||
							eachAnlageTeil.AkVeränderung == AkVeränderung.Zuschuss) {
							Minderung = Minderung + eachAnlageTeil.EffektiverPreis;
						}
					} else if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang
                        && (eachAnlageTeil.BeginnAbschreibung.Year < this.anlagengut.BeginnAbschreibung.Year
                            || (eachAnlageTeil.BeginnAbschreibung.Year == this.anlagengut.BeginnAbschreibung.Year
                                && eachAnlageTeil.BeginnAbschreibung.Month < this.anlagengut.BeginnAbschreibung.Month))) {
                        Mehrung = Mehrung + eachAnlageTeil.EffektiverPreis;
                    }
                } else if (AbschrJahr > this.anlagengut.BeginnAbschreibung.Year &&
                    AbschrJahr == eachAnlageTeil.BeginnAbschreibung.Year) {
                    if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang ||
                        eachAnlageTeil.AkVeränderung == AkVeränderung.NachträglicheAk) {
                        Mehrung = Mehrung + eachAnlageTeil.EffektiverPreis;
                    } else if (eachAnlageTeil.AkVeränderung == AkVeränderung.AkMinderung ||
                        eachAnlageTeil.AkVeränderung == AkVeränderung.Zuschuss) {
                        Minderung = Minderung + eachAnlageTeil.EffektiverPreis;
                    }
                }
			}
			return new decimal[2] { Mehrung, Minderung };
		}

		/// <summary>
		/// Computes one month's depreciation after a cost change, for period p. Mehrung and
		/// Minderung are added to or subtracted from the base before the per-method formula is
		/// applied.
		/// </summary>
		private decimal AfANachAHKÄnderungMonatlichBerechnen(decimal Mehrung, decimal Minderung, AbschreibungsPeriode p) {
			decimal AfA						= 0;
			decimal BuchwertVorjahr			= 0;
            AbschreibungsMethode abschreibungsMethode = anlagengut.GetAbschreibungsMethode(p.Jahr);
									
			// Walks the whole list, and the last match wins. With periods in time order, the
			// previous December's Buchwert comes after the start-year entries, which would
			// otherwise supply their Anschaffungskosten.
			foreach(AbschreibungsPeriode eachPeriod in abschreibungsPerioden) {
				if(eachPeriod.Jahr == p.Jahr - 1 && p.Jahr > this.anlagengut.BeginnAbschreibung.Year && eachPeriod.Monat == 12) {
					BuchwertVorjahr	= eachPeriod.Buchwert;
				} else if(eachPeriod.Jahr == this.anlagengut.BeginnAbschreibung.Year) {
					BuchwertVorjahr	= eachPeriod.Anschaffungskosten;
				}
			}
			if (abschreibungsMethode == AbschreibungsMethode.linear) {
				if (p.Jahr == this.anlagengut.BeginnAbschreibung.Year) {
					// In the start year, linear depreciation uses the period's cost adjusted by
					// the change, spread over the useful life in years and then over 12 months.
					AfA = (p.Anschaffungskosten + Mehrung - Minderung) / (decimal)this.anlagengut.Nutzungsdauer / 12;
				} else if (p.Jahr == this.anlagengut.EndeAbschreibung.Year) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else {
					// The adjusted previous-year value is spread over the months left up to the
					// end period. Example: end fields 2025 and 3 with p.Jahr 2023 give 2*12 + 3 =
					// 27 months.
					AfA = (BuchwertVorjahr + Mehrung - Minderung) / (decimal)(((this.EndeAbschrJahr - p.Jahr)*12) + this.EndeAbschrMonat);
				}
			} else if (abschreibungsMethode == AbschreibungsMethode.degressiv) {
				if (p.Jahr == this.anlagengut.EndeAbschreibung.Year) {
					AfA = this.anlagengut.Buchwert - this.anlagengut.Restwert;
				} else if (p.Jahr == this.anlagengut.BeginnAbschreibung.Year) {
					// First degressive year: the adjusted base times the factor, divided by the
					// months remaining in the start year.
					AfA = (BuchwertVorjahr + Mehrung - Minderung) * this.anlagengut.AfaSatzFaktorDegressiv / (decimal)(13 - this.anlagengut.BeginnAbschreibung.Month);
				} else {
					AfA = (BuchwertVorjahr + Mehrung - Minderung) * this.anlagengut.AfaSatzFaktorDegressiv / 12;
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG) {
				if (p.Jahr == this.anlagengut.BeginnAbschreibung.Year) {
					AfA = (p.Anschaffungskosten + Mehrung - Minderung)/(decimal)this.anlagengut.NutzungsdauerMonate;
				} else if(p.Jahr == this.anlagengut.EndeAbschreibung.Year) {
					// For immediate and pool write-offs, the end year takes the whole remaining
					// Buchwert, without keeping Restwert.
					AfA = this.anlagengut.Buchwert;
				} else {
					// In the middle years, Restwert is subtracted from the base before spreading
					// it over the remaining months.
					AfA = (BuchwertVorjahr + Mehrung - Minderung - this.anlagengut.Restwert)/(decimal)(((this.EndeAbschrJahr - p.Jahr)*12) + this.EndeAbschrMonat);
				}
			} else if(abschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008) {
				if (p.Jahr == this.anlagengut.BeginnAbschreibung.Year) {
					AfA = (p.Anschaffungskosten + Mehrung - Minderung)/(decimal)this.anlagengut.NutzungsdauerMonate;
				} else if(p.Jahr == this.anlagengut.EndeAbschreibung.Year) {
					AfA = this.anlagengut.Buchwert;
				} else {
					AfA = (BuchwertVorjahr + Mehrung - Minderung - this.anlagengut.Restwert)/(decimal)(((this.EndeAbschrJahr - p.Jahr)*12) + this.EndeAbschrMonat);
				}
			}
			return AfA;
		}

		/// <summary>
		/// Sorts this asset's entries dated in the given year into caller-supplied lists.
		/// Außerplanmäßig and Sonderabschreibung go to auso, Zuschreibung to zus, and Verschrottung
		/// and Verkauf to vv. The lists are only appended to, never cleared here.
		/// </summary>
		private void AbZuschreibungsListenProAbschreibungsjahr(IList auso, IList vv, IList zus, int Abschreibungsjahr){ 
			foreach (AbZuschreibung eachAbZuschr in this.anlagengut.AbZuschreibung) {
				if(eachAbZuschr.dateAbZuschr.Date.Year == Abschreibungsjahr) {
                    // Entries dated before the asset's depreciation start are skipped.
                    if (eachAbZuschr.dateAbZuschr.Date >= this.anlagengut.BeginnAbschreibung) {
                        if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Außerplanmäßig
						    || eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung) {
						    auso.Add(eachAbZuschr);
					    } else if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Zuschreibung) {
						    zus.Add(eachAbZuschr);
					    } else if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verschrottung
						    || eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verkauf) {
						    vv.Add(eachAbZuschr);
					    }
                    }
				}
			}
		}

		/// <summary>
		/// Sorts the year's entries into separate lists: unplanned (Außerplanmäßig and Teilwert),
		/// special, disposal and write-up. Special entries are only accepted up to the year
		/// SonderAfaEnde.
		/// </summary>
		private void AbZuschreibungsListenProAbschreibungsjahr(IList au, IList so, IList vv, IList zus, int Abschreibungsjahr, int SonderAfaEnde){ 
			foreach (AbZuschreibung eachAbZuschr in this.anlagengut.AbZuschreibung) {
                if (eachAbZuschr.dateAbZuschr.Date.Year == Abschreibungsjahr) {
                    if (eachAbZuschr.dateAbZuschr.Date >= this.anlagengut.BeginnAbschreibung) {
                        if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Außerplanmäßig
                            ||eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Teilwert) {
                                    DateTime date = eachAbZuschr.dateAbZuschr.Date;
                                    // In a degressive year, unplanned and partial-value entries
                                    // are moved to 31 December of their year. This changes the
                                    // entry object on the asset itself, so later month matching
                                    // sees month 12.
                                    if (anlagengut.GetAbschreibungsMethode(Abschreibungsjahr) == AbschreibungsMethode.degressiv) {
                                        if (date.Month != 12 || date.Day != 31) {
                                            eachAbZuschr.dateAbZuschr = new FenvitoDate(new DateTime(date.Year, 12, 31));
                                        }
                                    }
                            au.Add(eachAbZuschr);
                        }
                        if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung) {
                            // A special entry dated after SonderAfaEnde (start year + 4 when
                            // called from AfAListe_Neu) lands in no list.
                            if (eachAbZuschr.dateAbZuschr.Date.Year <= SonderAfaEnde) {
                                so.Add(eachAbZuschr);
                            }
                        } else if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Zuschreibung) {
                            zus.Add(eachAbZuschr);
                        } else if (eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verschrottung
                            || eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verkauf) {
                            vv.Add(eachAbZuschr);
                        }
                    }
                }
			}
		}

        /// <summary>
        /// Positive when the booked special depreciation exceeds the 20 % limit, negative when some
        /// allowance remains.
        /// </summary>
        public decimal SonderAfAÜberschuss { get { return sumSonder_AfA - ahkSonder_AfA; } }

        public string SonderAfAFormatiert {
            get {
                if (ahkSonder_AfA == 0) {
                    return "";
                } else {
                    // Percentage of the limit used, to one decimal, and the remaining amount, to
                    // cents. Example: limit 2000, sum 1999.50 gives 99.975 → 100.0 %, with 0.50
                    // left.
                    decimal percent = Math.Round((sumSonder_AfA * 100/ahkSonder_AfA), 1);
                    decimal surplus = Math.Round(ahkSonder_AfA - sumSonder_AfA, 2);
                    // Keeps the text from showing 100 % while an amount remains, as in the example
                    // above, where 99.9 is shown instead.
                    if (percent == 100 && surplus > 0) percent = 99.9m;
                    // A negative remainder means the limit was exceeded, so the message reports
                    // the excess as a positive amount.
                    if (surplus < 0) {
                        return Sprachtools.Translate("Der Anteil der Sonderabschreibung(en) überscheitet die\r\nzulässigen 20% der AHK um den Wert: {0:N2} EUR.", new object[] { -surplus });
                    } else {
                        return Sprachtools.Translate("Es wurden {0}% der möglichen Sonder-AfA genutzt,\r\nes stehen somit noch {1:N2} EUR zur Verfügung.", new object[] { percent, surplus });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy, so callers see and can change the
        /// same instance.
        /// </summary>
        public static ArrayList Notifications() { return notifications; }

		#endregion
		#region AfA-Plan Erstellen
		

		/// <summary>
		/// Berechnet den AfA-Plan neu und
		/// stellt den Plan als AfAplanListe bereit.
		/// </summary>
		private void AfAListe_Neu(AnlagenGüter.Anlagengut anlagengut, PeriodenTyp periodenTyp) {
            Trace.WriteLine("AfAListe_Neu", "===>>");
            // Clears the shared warnings and the period list, so a run starts empty and only its
            // own results remain.
            notifications.Clear();
            abschreibungsPerioden.Clear();
			// by and bm are the start year and month. The locals EndeAbschrJahr and
			// EndeAbschrMonat hide the fields of the same names and may be overridden below per
			// method.
			int by = this.anlagengut.BeginnAbschreibung.Year;
			int bm = this.anlagengut.BeginnAbschreibung.Month;
			int EndeAbschrJahr	 = this.anlagengut.EndeAbschreibung.Year;
			int EndeAbschrMonat = this.anlagengut.EndeAbschreibung.Month;
            // Last year whose special depreciation is accepted. In the linear case, this is also
            // the year in which KalkSonderAfA runs.
            int so = by + 4;
            int RND;
            int AnzahlJahre;
			// Carries the AHK from year to year. Inside the cost-change loop it briefly holds each
			// part's price instead.
			decimal Mehrung	= this.anlagengut.AnschaffungskostenBerechnen();
            decimal VollAbgangwert = 0;
            // nobWarning and nobWarning2 keep the negative book value warnings, monthly and
            // yearly, to one of each per run. SABereitsGewarnt does the same for the special
            // depreciation limit warning.
            bool nobWarning = false;
            bool nobWarning2 = false;
            bool SABereitsGewarnt = false;
            // These four lists are reused every year: cleared, then filled by
            // AbZuschreibungsListenProAbschreibungsjahr.
            IList AuplAbschr            = new ArrayList();
            IList SondAbschr            = new ArrayList();
            IList VerkVerschr           = new ArrayList();
            IList ZuschrListe           = new ArrayList();

            AfAPlanEintragJ afaEVYJ = null;
            AfAPlanEintragM afaEVYM = null;

            // The method of the start year fixes the plan length. Immediate write-off and pool
            // method override the asset's end date.
            AbschreibungsMethode abschreibungsMethode = anlagengut.GetAbschreibungsMethode(anlagengut.BeginnAbschreibung.Year);
            if (abschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG) {
                EndeAbschrMonat = 12;
                EndeAbschrJahr = by;
                // Immediate write-off ends in December of the start year. Example: start month 4
                // gives RND 9 over one plan year.
                RND = 13 - bm;
                AnzahlJahre = 1;
            } else if (abschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                EndeAbschrMonat = 12;
                EndeAbschrJahr = by + 4;
                // Pool method runs five calendar years, ending in December of year four. Example:
                // start month 4 gives 9 + 48 = 57 remaining months.
                RND = 13 - bm + 48;
                AnzahlJahre = 5;
            } else {
                // Counts whole years and ignores the end month. Example: start January 2020, end
                // 2024 gives 5*12 = 60. Start April 2020, end 2025 gives 5*12 = 60.
                RND = bm == 1 ? ((EndeAbschrJahr - by) + 1) * 12 : ((EndeAbschrJahr - by) * 12);
                AnzahlJahre = (EndeAbschrJahr - by) + 1;
            }
            afaPlan = new AfAPlanEintragJ[AnzahlJahre];

			this.anlagengut.Vollabgangwert = 0;
            // DateTime.MaxValue stands for "no full disposal". Year comparisons like
            // vollabgangDate.Year >= yr then always pass, and equality checks never match.
            DateTime vollabgangDate = DateTime.MaxValue;
            AbZuschreibung vollabgang = null;
            foreach (AbZuschreibung abz in anlagengut.AbZuschreibung) {
                if (abz.dateAbZuschr != null) {
                    if (abz.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verkauf || abz.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Verschrottung) {
                        // Keeps the earliest dated Verkauf or Verschrottung. Under the pool method
                        // no disposal is recorded, only a warning.
                        if (abz.dateAbZuschr < vollabgangDate) {
                            if (abschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                                notifications.Add(Sprachtools.Translate("Für Poolabschreibungen ist kein Vollabgang zulässig."));
                            } else {
                                vollabgangDate = abz.dateAbZuschr.Date;
                                // Moves the disposal date to the first of its month. Example: 17
                                // March becomes 1 March, so later month comparisons match on month
                                // alone.
                                vollabgangDate = vollabgangDate.AddDays(1 - vollabgangDate.Day);
                                vollabgang = abz;
                                // Remembers the amount stored on the disposal entry. The disposal
                                // step further down saves the entry only when its newly computed
                                // value differs from this.
                                VollAbgangwert = vollabgang.AbZuschrBetrag;
                            }
                        }
                    }
                }
            }
			// One pass per plan year. It leaves early through break in a full disposal year.
			for(int yr = by;yr <= (EndeAbschrJahr); yr++) {
                // AfA-Struktur des jeweils aktuell bearbeiteten Jahres
                AuplAbschr.Clear();
                SondAbschr.Clear();
                VerkVerschr.Clear();
                ZuschrListe.Clear();
                AbZuschreibungsListenProAbschreibungsjahr(AuplAbschr, SondAbschr, VerkVerschr, ZuschrListe, yr, so);
                afaEVYJ = new AfAPlanEintragJ();
                // The method can change from year to year. Faktor is stored per row: the
                // degressive factor, the linear rate / 100, 100, 20 or 1. It is only used in
                // calculations for degressive years.
                afaEVYJ.Methode = anlagengut.GetAbschreibungsMethode(yr);
                if(afaEVYJ.Methode == AbschreibungsMethode.degressiv) {
                    afaEVYJ.Faktor = anlagengut.AfaSatzFaktorDegressiv;
                } else if(afaEVYJ.Methode == AbschreibungsMethode.linear) {
                    afaEVYJ.Faktor = anlagengut.GetAfaSatz(yr) / 100;
                } else if (afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG) {
                    afaEVYJ.Faktor = 100;
                } else if (afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                    afaEVYJ.Faktor = 20;
                } else if (afaEVYJ.Methode == AbschreibungsMethode.keineAbschreibung) {
                    afaEVYJ.Faktor = 1m;
                }
                // Starts from the AHK at the end of the previous year, or from the acquisition
                // cost in the start year.
                afaEVYJ.AHK = Mehrung;
                afaEVYJ.Jahr = yr;
				// Months in this plan year. Example: start month 4 gives 9 in the start year, the
				// end month in the final year, and 12 otherwise. If start and end fall in the same
				// year, the start-year rule wins.
				afaEVYJ.Monate = (yr == by ? (13 - bm) : (yr == EndeAbschrJahr) ? EndeAbschrMonat : 12);
				afaEVYJ.RND = RND;
                // RND on the row is the count of remaining months at the start of the year. The
                // running value is then reduced for the next year.
                RND -= afaEVYJ.Monate;
                IList aenderungAHK = GetÄnderungAHK(yr);
                if (aenderungAHK.Count > 0) {
                    foreach (AnlageTeil eachAnlageTeil in aenderungAHK) {
                        // Cost changes are ignored in years after a full disposal year. With no
                        // disposal, they always apply.
                        if (vollabgangDate.Year >= yr) {
                            if (afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008 && yr > by) {
                                notifications.Add(Sprachtools.Translate("Für Poolabschreibungen sind Änderungen an den AHK nur im 1. Jahr zulässig."));
                            } else {
                                // Zugang raises AHK and Zugänge; NachträglicheAk raises AHK and
                                // AHKmehr; Zuschuss and AkMinderung lower AHK and add to AHKmind.
                                Mehrung = eachAnlageTeil.EffektiverPreis;
                                if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang) {
                                    afaEVYJ.AHK += Mehrung;
                                    afaEVYJ.Zugänge += Mehrung;
                                }
                                if (eachAnlageTeil.AkVeränderung == AkVeränderung.NachträglicheAk) {
                                    afaEVYJ.AHK += Mehrung;
                                    afaEVYJ.AHKmehr += Mehrung;
                                } else if (eachAnlageTeil.AkVeränderung == AkVeränderung.Zuschuss || eachAnlageTeil.AkVeränderung == AkVeränderung.AkMinderung) {
                                    afaEVYJ.AHK -= Mehrung;
                                    afaEVYJ.AHKmind += Mehrung;
                                } else if (eachAnlageTeil.AkVeränderung == AkVeränderung.Teilabgang && afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG) {
                                    if (vollabgangDate.Month > eachAnlageTeil.BeginnAbschreibung.Month) {
                                        afaEVYJ.AHK -= Mehrung;
                                        afaEVYJ.AHKmind += Mehrung;
                                    }
                                }
                            }
                        }
                    }
                }
				// First-year plausibility checks: immediate write-off against its ceiling (which
				// depends on whether the year is before 2008), and the pool method against its
				// floor and ceiling. Each breach only adds a warning.
				if (yr == by) {
					if(afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG) {
						if (yr < 2008 && afaEVYJ.AHK > 410) {
						    notifications.Add(Sprachtools.Translate("Die AHK überschreiten den Höchstwert von 410,00€.") );
						} else if (yr >= 2008 && afaEVYJ.AHK > 150) {
						    notifications.Add(Sprachtools.Translate("Die AHK überschreiten den Höchstwert von 150,00€."));
                        }
					} 
                    if (afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                        if (afaEVYJ.AHK <= 150) {
                            notifications.Add(Sprachtools.Translate("Die AHK unterschreiten den Mindestwert von 150,01€."));
                        } else if (afaEVYJ.AHK > 1000) {
                            notifications.Add(Sprachtools.Translate("Die AHK überschreiten den Höchstwert von 1000,00€."));
                        }
                    }
				}
				int ERM;
                int ERMM;
                // Calendar month range of this year. The final year (when distinct from the start
                // year) runs 1..Monate; every other year runs (13 − Monate)..12. Example: 9 months
                // gives months 4..12.
                if (afaEVYJ.Jahr == EndeAbschrJahr && by != EndeAbschrJahr) {
					ERM = 1;
					ERMM = afaEVYJ.Monate;
				} else {
					ERM = 13 - afaEVYJ.Monate;
					ERMM = 12;
				}
				int yrCnt = 0;
				decimal Teilabgang = 0;
				for(int mC = ERM;mC <= ERMM; mC++) {
					afaEVYM					= new AfAPlanEintragM();
					afaEVYM.Monat			= mC;
                    // Months left in the year including this one. Example: in a final year with 3
                    // months, month 2 gives 3 + 1 − 2 = 2. In other years, month 10 gives 3.
                    afaEVYM.Monate = yr == EndeAbschrJahr && yr != by ? afaEVYJ.Monate + 1 - mC : 13 - mC;
					afaEVYM.Jahr				= afaEVYJ.Jahr;
					// Remaining useful life at this month, counting down from the year's RND by
					// one per month.
					afaEVYM.RND = afaEVYJ.RND - yrCnt;
					afaEVYM.Methode = afaEVYJ.Methode;
					afaEVYM.AHK = afaEVYJ.AHK;
					afaEVYM.Faktor = afaEVYJ.Faktor;
					// Only the first month of the range carries the year's additions.
					if (mC == ERM) {
						afaEVYM.Zugänge = afaEVYJ.Zugänge + afaEVYJ.AHKmehr;
					}
					if(aenderungAHK.Count > 0) {
						decimal TeilabgangM = 0;
						foreach (AnlageTeil eachAnlageTeil in aenderungAHK) {
							// Partial disposals dated in this month and before the full disposal
							// month are summed per month. Pool method: a warning instead.
							// Immediate write-off: they were already taken off the AHK above.
							if(eachAnlageTeil.BeginnAbschreibung.Month == afaEVYM.Monat && eachAnlageTeil.AkVeränderung == AkVeränderung.Teilabgang && eachAnlageTeil.BeginnAbschreibung < vollabgangDate) {
                                if (afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                                    notifications.Add(Sprachtools.Translate("Für Poolabschreibungen ist kein Teilabgang möglich."));
                                } else if(afaEVYJ.Methode != AbschreibungsMethode.SofortabschreibungGWG) {
                                    TeilabgangM += eachAnlageTeil.EffektiverPreis;
                                }
							}
						}
						afaEVYM.Teilabgänge = TeilabgangM;
						Teilabgang += TeilabgangM;
					}
					// Month rows sit at index month − 1. Slots outside the year's range stay null.
					afaEVYJ.PEm[mC - 1] = afaEVYM;
					yrCnt++;
				}
                if (Teilabgang != 0) {
					// The year's AHK is reduced by the partial disposals after the month rows were
					// built, so the month rows still hold the AHK from before them.
					afaEVYJ.AHK = afaEVYJ.AHK - Teilabgang;
					afaEVYJ.Teilabgänge += Teilabgang;
				}
				// Book value carries over from the previous plan year. In the start year it starts
				// at the AHK. The switch below then adjusts it per method.
				if (yr == by) {
					afaEVYJ.Restbuchwert = afaEVYJ.AHK;
				} else {
					afaEVYJ.Restbuchwert = afaPlan[yr - by - 1].Restbuchwert;
				}
                switch (afaEVYJ.Methode) {
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.linear:
					    afaEVYJ.Restbuchwert = afaEVYJ.Restbuchwert + afaEVYJ.Zugänge + afaEVYJ.AHKmehr - afaEVYJ.Teilabgänge;
                        break;
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.degressiv:
					    afaEVYJ.Restbuchwert = afaEVYJ.Restbuchwert + afaEVYJ.Zugänge;
                        break;
                }
				// Write-ups raise both the year's Zuschreibung and the book value before the base
				// for depreciation is formed.
				if(ZuschrListe.Count > 0) {
					decimal Zuschr = 0;
					foreach (AbZuschreibung eachAbZuschr in ZuschrListe) {
						if(eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Zuschreibung) {
							Zuschr += eachAbZuschr.AbZuschrBetrag;
						}
					}
					afaEVYJ.Zuschreibung = afaEVYJ.Zuschreibung + Zuschr;
					afaEVYJ.Restbuchwert = afaEVYJ.Restbuchwert + Zuschr;
				}
                decimal af;
                // af is the base for the annual amount. Linear adds back Teilabgänge and removes
                // AHKmind. Degressive and any unlisted method adjust by AHKmehr − AHKmind.
                // Immediate write-off, pool method and no depreciation use the book value
                // unchanged.
                switch (afaEVYJ.Methode) {
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.linear:
					    af = afaEVYJ.Restbuchwert + afaEVYJ.Teilabgänge - afaEVYJ.AHKmind;
                        break;
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.degressiv:
					    af = afaEVYJ.Restbuchwert + afaEVYJ.AHKmehr - afaEVYJ.AHKmind;
                        break;
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG:
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008:
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.keineAbschreibung:
					    af = afaEVYJ.Restbuchwert;
					    break;
                    default:
					    af = afaEVYJ.Restbuchwert + afaEVYJ.AHKmehr - afaEVYJ.AHKmind;
					    break;
				}

				decimal rounding	= 0;
				decimal ANSp = 0;
				decimal setImJahrA = 0;
				decimal hilfsA = 0;
				decimal afaPlus     = 0;
                decimal Abgn_r_ohne_my = 0;
                decimal etAbschreibung = 0;
                switch (afaEVYJ.Methode) {
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.linear:
					    // Linear share for this year's months, rounded up to whole units. Example:
					    // af 12000, 9 months, RND 60 gives 1800.
					    etAbschreibung = AfARunden(af * (decimal)(afaEVYJ.Monate) / (decimal)(afaEVYJ.RND));
					    afaEVYJ.Abschreibung = etAbschreibung;
                        break;
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG:
					    etAbschreibung = af;
					    afaEVYJ.Abschreibung = etAbschreibung;
                        break;                    
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008:
					    // Pool method: the base divided by the pool years still left, rounded up.
					    // Example: 1000 in the first of five years gives 200.
					    etAbschreibung = AfARunden(af / (decimal)(EndeAbschrJahr - yr + 1));
					    afaEVYJ.Abschreibung = etAbschreibung;
                        break;                    
                    case var _ when afaEVYJ.Methode == AbschreibungsMethode.degressiv:
					    // Degressive: base times factor for the months of this year, to cents.
					    // Example: 10000 × 0.25 × 9 / 12 = 1875. The year's special entries are
					    // totalled alongside.
					    etAbschreibung = Math.Round(af * afaEVYJ.Faktor * afaEVYJ.Monate / 12, 2);
					    afaEVYJ.Abschreibung = etAbschreibung;
					    foreach (AbZuschreibung eachAbZuschr in SondAbschr) {
						    afaEVYJ.SonderAbschr = afaEVYJ.SonderAbschr + eachAbZuschr.AbZuschrBetrag;
					    }
                        break;
                }
				// Second pass over the same months. Each month starts from af, which holds the
				// previous month's closing book value, so the months form a chain.
				for(int mC = ERM;mC <= ERMM; mC++) {
					afaEVYM						= afaEVYJ.PEm[mC - 1];
					afaEVYM.Restbuchwert		= af;
					// Abgn_r_ohne_my is the running total of partial disposals from earlier months
					// of this year. It lowers the AHK shown on each later month.
					afaEVYM.AHK					= afaEVYM.AHK - Abgn_r_ohne_my;
					// Write-ups and cost reductions are shown on the first month. Degressive
					// special depreciation is shown on the last month.
					if(mC == ERM) {
						afaEVYM.Zuschreibung	= afaEVYJ.Zuschreibung;
						afaEVYM.AHKmind			= afaEVYJ.AHKmind;
					} else if (mC == ERMM) {
					    if(afaEVYJ.Methode == AbschreibungsMethode.degressiv) {
						    afaEVYM.SonderAbschr		= afaEVYJ.SonderAbschr;
					    }
					} 
					if(AuplAbschr.Count > 0) {
						decimal AuplanApJ	 = 0;
                        decimal setTeilwert = 0;
						foreach (AbZuschreibung eachAbZuschr in AuplAbschr) {
						    // Unplanned entries dated in this month add to its depreciation. Pool
						    // method and degressive Außerplanmäßig entries only produce a warning.
						    if(eachAbZuschr.dateAbZuschr.Date.Month == mC) {
						        if(afaEVYJ.Methode == AbschreibungsMethode.AbschreibungGWGseit2008) {
                                    notifications.Add(Sprachtools.Translate("Für Poolabschreibungen ist keine AfaA möglich."));
						        } else if(afaEVYJ.Methode == AbschreibungsMethode.degressiv && eachAbZuschr.AbZuschrArt == AbZuschreibungsArt.Außerplanmäßig) {
                                    notifications.Add(Sprachtools.Translate("Für degessive Abschreibungen ist keine 'Außerplanmäßige Abschreibung' möglich,\r\nbitte wählen sie hierfür die Art 'Teilwertabschreibung'."));
                                } else {
						            AuplanApJ = AuplanApJ + eachAbZuschr.AbZuschrBetrag;
						        }
						    } else {
						        // In a degressive year, a Teilwert entry dated in another month is
						        // counted into setTeilwert when the loop is at the start month bm.
						        if (afaEVYJ.Methode == AbschreibungsMethode.degressiv && eachAbZuschr.AbZuschrArt == AbZuschreibungsArt.Teilwert && mC == bm) {
						            setTeilwert += eachAbZuschr.AbZuschrBetrag;
						        }
						    }

						}
						afaPlus				= afaPlus + AuplanApJ;
						afaEVYM.AuplanAbschr= AuplanApJ;
						setImJahrA			= setImJahrA + setTeilwert;
						afaEVYM.Teilwert	= setTeilwert;
					}
					// Last month of useful life: depreciates down to exactly Restwert, unless the
					// year's method is keineAbschreibung.
					if(afaEVYM.RND == 1) {
					    if(afaEVYJ.Methode != AbschreibungsMethode.keineAbschreibung) {
						    afaEVYM.Abschreibung	= afaEVYM.Restbuchwert - this.anlagengut.Restwert;
						    afaEVYM.Restbuchwert	= this.anlagengut.Restwert;
					    }
					} else {
					    if(afaEVYJ.Methode == AbschreibungsMethode.linear) {
						    // Year-end month of a linear year takes the remaining annual amount.
						    // The book value is then cut down to whole units and the fraction
						    // added to depreciation. Example: 9800.40 becomes 9800, and 0.40 more
						    // is depreciated.
						    if(mC == ERMM) {
							    afaEVYM.Abschreibung	= etAbschreibung;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - etAbschreibung;
							    afaEVYM.Restbuchwert	= BWRunden(afaEVYM.Restbuchwert, ref rounding);
							    afaEVYM.Abschreibung	= afaEVYM.Abschreibung + rounding;
						    } else {
							    // Other months take book value / remaining months plus the carried
							    // remainder, to cents. The cents lost carry to the next month.
							    // Example: 10000 / 57 = 175.438… gives 175.44.
							    hilfsA					= (afaEVYM.Restbuchwert / afaEVYM.RND) + rounding;
							    afaEVYM.Abschreibung	= Math.Round(hilfsA, 2);
								etAbschreibung			= etAbschreibung - afaEVYM.Abschreibung;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.Abschreibung;
							    rounding				= hilfsA - afaEVYM.Abschreibung;
						    }
						    // An unplanned write-down lowers the book value. The rest of the
						    // year's amount is then recomputed over the months still to come,
						    // rounded up.
						    if(afaEVYM.AuplanAbschr > 0) {
							    afaEVYM.Abschreibung = afaEVYM.Abschreibung + afaEVYM.AuplanAbschr;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.AuplanAbschr;
							    if(afaEVYM.Monate > 1) {
								    etAbschreibung		= AfARunden(afaEVYM.Restbuchwert * (afaEVYM.Monate-1) / (afaEVYM.RND-1));
							    }
						    }
						    if(afaEVYM.Teilwert > 0) {
							    afaEVYM.Abschreibung = afaEVYM.Abschreibung + afaEVYM.Teilwert;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.Teilwert;
							    if(afaEVYM.Monate > 1) {
								    etAbschreibung		= AfARunden(afaEVYM.Restbuchwert * (afaEVYM.Monate-1) / (afaEVYM.RND-1));
							    }
						    }
						    if(afaEVYM.Teilabgänge > 0) {
							    // A partial disposal takes its share of the book value (after
							    // earlier years' special depreciation) out. Example: AHK 10000,
							    // disposal 2000, book value 8000, no special gives 1600.
							    decimal ZAbschrTeilAbgang = Math.Round((afaEVYM.Teilabgänge / afaEVYM.AHK) * (afaEVYM.Restbuchwert - KalkSumSonderAfAVJ(yr, by)), 2);
							    Abgn_r_ohne_my = Abgn_r_ohne_my + afaEVYM.Teilabgänge;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - ZAbschrTeilAbgang;
                                Trace.WriteLine("TAeff = " + ZAbschrTeilAbgang.ToString("N2"));
							    if(afaEVYM.Monate > 1) {
								    etAbschreibung	= Math.Round(afaEVYM.Restbuchwert * (afaEVYM.Monate-1) / (afaEVYM.RND-1), 2);
							    }
						    }
					    }
					    // Immediate and pool write-offs: the last month takes what is left of the
					    // annual amount. Earlier months get equal shares with cent carry.
					    if(afaEVYM.Methode == AbschreibungsMethode.SofortabschreibungGWG || afaEVYM.Methode == AbschreibungsMethode.AbschreibungGWGseit2008) {
						    if(mC == ERMM) {
							    afaEVYM.Abschreibung	= etAbschreibung;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - etAbschreibung;
						    } else {
						        if(yr == by) {
						            // In the first year, the rest of the annual amount is divided
						            // by the months left. Later years divide the book value by the
						            // remaining useful life instead.
						            hilfsA				= etAbschreibung / afaEVYM.Monate + rounding;
						        } else {
						            hilfsA				= afaEVYM.Restbuchwert / afaEVYM.RND + rounding;
						        }
							    afaEVYM.Abschreibung	= Math.Round(hilfsA, 2);
								etAbschreibung			= etAbschreibung - afaEVYM.Abschreibung;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.Abschreibung;
							    rounding				= hilfsA - afaEVYM.Abschreibung;
						    }
					    } else if(afaEVYJ.Methode == AbschreibungsMethode.degressiv) {
						    if(mC == ERMM) {
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - etAbschreibung;
							    afaEVYM.Abschreibung	= afaEVYM.Abschreibung + etAbschreibung;
						    } else {
							    // Degressive: every month except the last gets the annual amount /
							    // months of the year, to cents with carry. The last month takes
							    // whatever remains. Example: 1875 / 9 = 208.33.
							    hilfsA					= (afaEVYJ.Abschreibung/afaEVYJ.Monate) + rounding;
							    afaEVYM.Abschreibung	= Math.Round(hilfsA, 2);
								etAbschreibung		= etAbschreibung - afaEVYM.Abschreibung;
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.Abschreibung;
							    rounding				= hilfsA - afaEVYM.Abschreibung;
						    }
						    if(afaEVYM.Teilabgänge > 0) {
							    Abgn_r_ohne_my = Abgn_r_ohne_my + afaEVYM.Teilabgänge;
								// A degressive partial disposal removes its share of the book
								// value. If months remain, the annual amount and the rest for the
								// year are recomputed from the reduced value, and the carry is
								// reset.
								afaEVYM.BWTeilabgang  = Math.Round(afaEVYM.Teilabgänge / afaEVYM.AHK * (afaEVYM.Restbuchwert + rounding), 2);
                                Trace.WriteLine(afaEVYM.BWTeilabgang.ToString("N2"), "== TAeff == ");
							    if(afaEVYM.Monate > 1) {
								    afaEVYJ.Abschreibung		= Math.Round((afaEVYM.Restbuchwert + rounding - afaEVYM.BWTeilabgang) * afaEVYJ.Faktor, 2);
								    etAbschreibung		= Math.Round(afaEVYJ.Abschreibung * (afaEVYM.Monate-1) / ERMM, 2);
							    }
							    afaEVYM.Restbuchwert	= afaEVYM.Restbuchwert - afaEVYM.BWTeilabgang;
							    rounding			= 0;
						    }
						    // At year end, or in the disposal month, the year's special
						    // depreciation is spread over the months. This only happens in a year
						    // before the disposal year.
						    if(mC == ERMM || (vollabgangDate.Year == yr && vollabgangDate.Month == mC)) {                    
						        if(afaEVYJ.SonderAbschr > 0 && afaEVYJ.Jahr < vollabgangDate.Year) {
						            decimal re = 0;
                                    decimal os = afaEVYJ.SonderAbschr;
						            // Each month before the last gets the special amount / months,
						            // to cents. The last month gets what remains. Book values drop
						            // by the running total. Example: 900 over 12 gives 75, so
						            // month k loses 75·k.
						            hilfsA = Math.Round(afaEVYJ.SonderAbschr / afaEVYJ.Monate, 2);
						            for(int i = ERM;i <= ERMM;i++) {
						                afaEVYM = afaEVYJ.PEm[i-1];
						                if(i == ERMM) {
						                    hilfsA = os;
						                    re = afaEVYJ.SonderAbschr;
						                } else {
						                    re = re + hilfsA;
                                            // Earlier months had their totals added to ANSp
                                            // already, so their spread shares are added here. The
                                            // last month's share enters through its own total
                                            // below.
                                            ANSp = ANSp + hilfsA;
						                }
                                        afaEVYM.Abschreibung	= afaEVYM.Abschreibung + hilfsA;
						                afaEVYM.Restbuchwert  = afaEVYM.Restbuchwert - re;
						                os			= os		  - hilfsA;
						            }

                                    // The limit follows the current year's AHK. The warning is
                                    // raised only once per run.
                                    ahkSonder_AfA = afaEVYJ.AHK * 0.20m; 
                                    sumSonder_AfA += afaEVYJ.SonderAbschr;
                                    decimal surplus = sumSonder_AfA - ahkSonder_AfA;
                                    if (surplus > 0 && !SABereitsGewarnt) {
                                        string warnung = Sprachtools.Translate("Der Anteil der Sonderabschreibung(en) für das Jahr {0} überscheitet die\r\nzulässigen {1}% der AHK um den Wert: {2:N2} EUR.", new object[] { yr, 20, surplus });
                                        notifications.Add(warnung);
                                        SABereitsGewarnt = true;
                                    }
						        }
                                // Book value is cut to whole units, with the fraction added to
                                // depreciation. This is skipped in a disposal month before year
                                // end, which is rounded by the step after this block.
                                if (vollabgangDate.Year != yr || vollabgangDate.Month != mC || mC >= ERMM) {
						            afaEVYM.Restbuchwert		= BWRunden(afaEVYM.Restbuchwert, ref rounding);
						            afaEVYM.Abschreibung		= afaEVYM.Abschreibung		 + rounding;
                                }
						        // The partial-value write-downs collected this year are spread the
						        // same way as the special depreciation, with the last month taking
						        // the remainder.
						        if(setImJahrA > 0 && afaEVYJ.Jahr < vollabgangDate.Year) {
						            afaEVYJ.Teilwert			= setImJahrA;
						            decimal re = 0;
                                    decimal os		= afaEVYJ.Teilwert;
						            hilfsA = Math.Round(afaEVYJ.Teilwert / afaEVYJ.Monate, 2);
						            for(int i = ERM;i <= ERMM;i++) {
						                afaEVYM = afaEVYJ.PEm[i-1];
						                if(i == ERMM) {
						                    hilfsA = os;
						                    re = afaEVYJ.Teilwert;
						                } else {
						                    re = re + hilfsA;
                                            ANSp = ANSp + hilfsA;
						                }
						                afaEVYM.Abschreibung	= afaEVYM.Abschreibung + hilfsA;
						                afaEVYM.Restbuchwert  = afaEVYM.Restbuchwert - re;
						                os			= os		  - hilfsA;
						            }
						        }
						    }
					    }
					}
					// ANSp accumulates the depreciation actually booked in each month. Minus
					// write-ups, it becomes the year's total.
					ANSp = ANSp + afaEVYM.Abschreibung;
					// A disposal before year end rounds the running total up to whole units. The
					// difference is moved from book value to depreciation in the disposal month.
					if (vollabgangDate.Year == yr && vollabgangDate.Month == mC && mC < ERMM) {
					    ANSp = AfARunden(ANSp, ref rounding);
					    afaEVYM.Abschreibung		= afaEVYM.Abschreibung		 + rounding;
						afaEVYM.Restbuchwert		= afaEVYM.Restbuchwert		 - rounding;
					} 
					// This month's closing book value becomes the next month's opening value.
					af							= afaEVYM.Restbuchwert;
					if(af < 0 && !nobWarning) {
					    notifications.Add(Sprachtools.Translate("Der Restbuchwert für die Periode {0}/{1} ist negativ. Bitte erhöhen sie die AHK oder verringern sie die zusätzlichen Abschreibungen.", new object[] { mC.ToString("00"), yr }));
					    nobWarning = true;
					}
					// No months after the disposal month are filled.
					if (vollabgangDate.Year == yr && vollabgangDate.Month == mC) {
						break;
					}
				}
				afaEVYJ.Abschreibung = ANSp - afaEVYJ.Zuschreibung;
				afaEVYJ.AuplanAbschr = afaPlus;
				afaEVYJ.Teilwert = setImJahrA;
				afaEVYJ.Restbuchwert	= af;
				afaPlan[((yr - by)+1) -1] = afaEVYJ;
				// Carries the final AHK into the next year's row.
				Mehrung					= afaEVYJ.AHK;
                // In year so (start + 4), a linear plan has its special depreciation of the first
                // five years spread by KalkSonderAfA.
                if (afaEVYJ.Methode == AbschreibungsMethode.linear && yr == so) {
                    KalkSonderAfA(yr, by, vollabgangDate);
                }
				// Full disposal year. The special depreciation step is run with year start + 4,
				// which lets KalkSonderAfA pass its guard and stop at the disposal year.
				if (vollabgangDate.Year == yr && afaEVYJ.Methode != AbschreibungsMethode.keineAbschreibung) {
					if(afaEVYJ.Methode == AbschreibungsMethode.linear && yr < so) {
						KalkSonderAfA(by + 4, by, vollabgangDate);
					}
					// The remaining book value becomes the disposal amount. The entry is saved
					// only when this differs from the value last recorded.
					vollabgang.AbZuschrBetrag = afaEVYJ.Restbuchwert;
                    if (vollabgang.AbZuschrBetrag != VollAbgangwert) {
                        VollAbgangwert = afaEVYJ.Restbuchwert;
					    vollabgang.Save();
                    }
					// Immediate write-off writes the remaining book value off in the disposal year
					// and month instead of showing it as a disposal value.
					if(afaEVYJ.Methode == AbschreibungsMethode.SofortabschreibungGWG) {
						afaEVYJ.Abschreibung = afaEVYJ.Abschreibung + afaEVYJ.Restbuchwert;
						afaEVYM.Abschreibung = afaEVYM.Abschreibung + afaEVYM.Restbuchwert;
					}
					afaEVYJ.Restbuchwert = 0;
					afaEVYJ.Vollabgang = afaEVYJ.Zugänge + afaEVYJ.AHKmehr - afaEVYJ.AHKmind - afaEVYJ.AHK;
					afaEVYM.Restbuchwert = 0;
					afaEVYM.Vollabgang = afaEVYM.AHK;
					this.anlagengut.Vollabgangwert = afaEVYM.AHK;
					this.anlagengut.VollabgangDatum = (FenvitoDate)vollabgangDate;
                    // Drops the rows after the disposal year so later loops only see years with
                    // data. Then the year loop is left.
                    int BisJahr = yr - by + 1;
                    if (BisJahr < afaPlan.Length) {
                        AfAPlanEintragJ[] neuerAfAP = new AfAPlanEintragJ[BisJahr];
                        System.Array.Copy(afaPlan, neuerAfAP, BisJahr);
                        //delete array with amortization plan and rebuild it with new Length
                        afaPlan = neuerAfAP;
                    }
					break;
				} else {
					// In the final year, a book value below a positive Restwert is raised to it,
					// and the excess is taken back from the year's and the end month's
					// depreciation. Example: Restwert 1 and book value 0.60 give 0.40.
					if(EndeAbschrJahr == yr && this.anlagengut.Restwert > 0 && vollabgangDate.Year != yr && afaEVYJ.Methode != AbschreibungsMethode.keineAbschreibung) {
						decimal setnTo = this.anlagengut.Restwert - afaEVYJ.Restbuchwert;
						if(setnTo > 0) {
							afaEVYJ.Restbuchwert = this.anlagengut.Restwert;
							afaEVYJ.Abschreibung = afaEVYJ.Abschreibung - setnTo;

							afaEVYM = afaEVYJ.PEm[EndeAbschrMonat - 1];
							afaEVYM.Restbuchwert = afaEVYJ.Restbuchwert;
							afaEVYM.Abschreibung = afaEVYM.Abschreibung - setnTo;
						}
					} 
					// The yearly negative book value warning is only added if no monthly one was
					// added in this run.
					if(afaEVYJ.Restbuchwert < 0 && !nobWarning && !nobWarning2) {
					    notifications.Add(Sprachtools.Translate("Der Restbuchwert für das Jahr {0} ist negativ. Bitte erhöhen sie die AHK oder verringern sie die zusätzlichen Abschreibungen.", new object[] { yr }));
					    nobWarning2 = true;
					}
				}
			}

			// Flattens the plan rows into abschreibungsPerioden, in time order.
			for(int i = 0;i < afaPlan.Length;i++) {
                afaEVYJ = afaPlan[i];
                if (afaEVYJ == null) {
                    Debugger.Break();
                }
				// Monthly output uses the same month range rule as the calculation loop.
				if(this.periodenTyp == PeriodenTyp.Monatlich) {
					int ER	= 0;
					int ERM	= 0;
					if(afaEVYJ.Jahr == EndeAbschrJahr && by != EndeAbschrJahr) {
						ER = 1;
						ERM = afaEVYJ.Monate;
					} else {
						ER	= 13 - afaEVYJ.Monate;
						ERM	= 12;
					}
					for(int i2 = ER; i2 <= ERM; i2++) {
                        AbschreibungsPeriode p = new AbschreibungsPeriode();
						afaEVYM						= afaEVYJ.PEm[i2 - 1];
                        p.Jahr = afaEVYM.Jahr;
                        p.Monat = afaEVYM.Monat;
                        p.Methode = afaEVYM.Methode;
						// A month's Zugänge are net of cost reductions. Abgänge combine the full
						// and partial disposal amounts.
						p.Zugänge					= (afaEVYM.Zugänge - afaEVYM.AHKmind);
                        p.Abgänge					= (afaEVYM.Vollabgang + afaEVYM.Teilabgänge);
                        p.Zuschreibungen			= afaEVYM.Zuschreibung;
						p.Abschreibungsbetrag		= afaEVYM.Abschreibung;
                        p.Sonderabschreibungen		= afaEVYM.SonderAbschr;
                        p.AußerplanmäßgigeAbschreibungen	= afaEVYM.AuplanAbschr;
                        p.Anschaffungskosten		= afaEVYM.AHK;
                        p.Buchwert					= afaEVYM.Restbuchwert;
						// With a disposal entry, every month carries the negated month Vollabgang
						// under Verschrottung or Verkauf. The month Vollabgang is only set in the
						// disposal month.
						if(vollabgang != null) {
                            if (vollabgang.AbZuschrArt == AbZuschreibungsArt.Verschrottung) {
                                p.Verschrottung = -afaEVYM.Vollabgang;
                            } else if (vollabgang.AbZuschrArt == AbZuschreibungsArt.Verkauf) {
                                p.Verkauf = -afaEVYM.Vollabgang;
                            }
						}
						abschreibungsPerioden.Add(p);

                        // Setting i to the plan length ends the outer loop after the disposal
                        // month.
                        if (vollabgangDate.Year == afaEVYM.Jahr && vollabgangDate.Month == afaEVYM.Monat) {
							i = afaPlan.Length;
							break;
						}
					}
				} else {
						AbschreibungsPeriode p = new AbschreibungsPeriode();
						p.Jahr = afaEVYJ.Jahr;
                        // Yearly output uses December, or the end month in the final year.
                        p.Monat = afaEVYJ.Jahr == EndeAbschrJahr ? EndeAbschrMonat : 12;
						p.Methode = afaEVYJ.Methode;
						p.Zugänge					= (afaEVYJ.Zugänge + afaEVYJ.AHKmehr - afaEVYJ.AHKmind);
						p.Abgänge					= afaEVYJ.Teilabgänge;
						p.Zuschreibungen			= afaEVYJ.Zuschreibung;
						p.Abschreibungsbetrag		= afaEVYJ.Abschreibung;
						p.Sonderabschreibungen		= afaEVYJ.SonderAbschr;
						p.AußerplanmäßgigeAbschreibungen	= afaEVYJ.AuplanAbschr;
						p.Anschaffungskosten		= afaEVYJ.AHK;
						p.Buchwert					= afaEVYJ.Restbuchwert;
						abschreibungsPerioden.Add(p);

						// In the disposal year, the period shows the disposal value and the
						// disposal month, and output ends there.
						if(vollabgangDate.Year == afaEVYJ.Jahr) {
							decimal vollabgangWert = afaEVYJ.Zugänge + afaEVYJ.AHKmehr - afaEVYJ.AHKmind - afaEVYJ.AHK;
                            if (vollabgang.AbZuschrArt == AbZuschreibungsArt.Verschrottung) {
                                p.Verschrottung = vollabgangWert;
                            } else if (vollabgang.AbZuschrArt == AbZuschreibungsArt.Verkauf) {
                                p.Verkauf = vollabgangWert;
                            }
							p.Monat = vollabgangDate.Month;
							return;
						}
					}
				}
        }

        /// <summary>
        /// Sums special depreciation booked in the plan years before yr, within the first five
        /// years. Example: start 2020, yr 2022 sums 2020 and 2021. If yr is the start year or after
        /// start + 4, it returns 0.
        /// </summary>
        private decimal KalkSumSonderAfAVJ(int yr, int by) {
			decimal ret = 0;
			if(yr <= (by + 4)) {
				for(int mi = 0;mi < 5;mi++) {
					if(yr == by + mi) break;
					foreach (AbZuschreibung eachAbZuschr in this.anlagengut.AbZuschreibung) {
						if(eachAbZuschr.dateAbZuschr.Date.Year == by + mi && eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung) {
							ret = ret + eachAbZuschr.AbZuschrBetrag;
						}
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Spreads each of the first five years' special depreciation over that year's month rows
		/// and lowers the book values by the running total. It also resets and recomputes the limit
		/// and sum read by SonderAfAÜberschuss.
		/// </summary>
		private void KalkSonderAfA(int yr, int by, DateTime dateVollabgang) {
			AfAPlanEintragJ Arr_L = null;
			AfAPlanEintragM Arr_L2 = null;
			// Runs only for a year within the first five. That year must be start + 4 or the
			// disposal year.
			if(yr > (by + 4)) return;
			if(yr != by + 4 && yr != dateVollabgang.Year) return;
									
			int ERM = 1;
			int ERMM = 12;
			decimal SAbschr = 0;
			decimal setImJahr = 0;
            decimal sjgA = 0;
			bool SABereitsGewarnt = false;
            bool notSappAwa = false;
            ahkSonder_AfA = 0;
            sumSonder_AfA = 0;
			for(int yri = 0;yri < 5;yri++) {
				// Years after the disposal year end the method. Special entries of the disposal
				// year itself are not counted.
				if(by + yri > dateVollabgang.Year) return;
				SAbschr = 0;
                string notification;
				if(by + yri < dateVollabgang.Year) {
					foreach (AbZuschreibung eachAbZuschr in this.anlagengut.AbZuschreibung) {
						if(eachAbZuschr.dateAbZuschr.Date.Year == by + yri && eachAbZuschr.AbZuschrArt == AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung) {
							SAbschr = SAbschr + eachAbZuschr.AbZuschrBetrag;
						}
					}
					sjgA = sjgA + SAbschr;
				}
				// Once any special depreciation exists, every later year's book value is lowered
				// by the running total sjgA. Only that year's own amount is added to its
				// depreciation.
				if(sjgA > 0) {
					Arr_L				= this.afaPlan[yri];
					Arr_L.SonderAbschr  = SAbschr;
					Arr_L.Abschreibung  = Arr_L.Abschreibung  + SAbschr;
					Arr_L.Restbuchwert  = Arr_L.Restbuchwert  - sjgA;
					decimal rounding	= 0;
					decimal rest		= 0;
					decimal rest2		= 0;
					// Monthly share before rounding. Months outside the year's range are null
					// slots and are skipped.
					decimal hilfsA	    = Arr_L.SonderAbschr / Arr_L.Monate;
					for(int i3 = ERM;i3 <= ERMM;i3++) {
						Arr_L2 = Arr_L.PEm[i3 - 1];
                        if (Arr_L2 != null) {
                            // Month 12 gets the year's amount minus what the earlier months took.
                            // Other months get the share plus carry, rounded to whole units.
                            if (i3 == ERMM) {
							    Arr_L2.SonderAbschr = SAbschr;
							    rest = SAbschr - rest2;
						    } else {
							    rest = hilfsA + rounding;
						    }
						    decimal hilfV = Math.Round(rest, 0);
						    rounding		= rest - hilfV;
						    rest2		= rest2 + hilfV;
						    Arr_L2.Abschreibung = Arr_L2.Abschreibung + hilfV;
						    // A month's book value drops by this year's running total plus all
						    // earlier years' special depreciation (setImJahr).
						    Arr_L2.Restbuchwert = Arr_L2.Restbuchwert - (rest2 + setImJahr);
                            // A book value below Restwert is set to Restwert, and the difference
                            // is taken back from that month's depreciation. The flag then makes
                            // the year total be rebuilt from the months below.
                            if (Arr_L2.Restbuchwert < anlagengut.Restwert) {
                                Arr_L2.Abschreibung += Arr_L2.Restbuchwert - anlagengut.Restwert;
                                Arr_L2.Restbuchwert = anlagengut.Restwert;
                                notSappAwa = true;
                            }
                            // A negative monthly depreciation is replaced by 0.0000001.
                            if (Arr_L2.Abschreibung < 0) {
                                Arr_L2.Abschreibung = 0.0000001m;
                            }
                        }
					}
					setImJahr				= setImJahr + Arr_L.SonderAbschr;
                    // The limit follows this year's AHK; the sum counts all years so far. The
                    // warning is added once per call.
                    ahkSonder_AfA = Arr_L.AHK * 0.20m;
                    sumSonder_AfA += Arr_L.SonderAbschr;
                    decimal surplus = sumSonder_AfA - ahkSonder_AfA;
                    if (surplus > 0 && !SABereitsGewarnt) {
                        notification = Sprachtools.Translate("Der Anteil der Sonderabschreibung(en) für das Jahr {0} überscheitet die\r\nzulässigen {1}% der AHK um den Wert: {2:N2} EUR.", new object[] { by + yri, 20, surplus });
                        notifications.Add(notification);
                        SABereitsGewarnt = true;
                    }
				}
				// The flag stays set for the remaining years. Each such year's total is rebuilt
				// from its month rows, and its book value is set to Restwert.
				if(notSappAwa) {
					Arr_L.Restbuchwert = anlagengut.Restwert;
					Arr_L.Abschreibung = 0;
					for(int iy = ERM;iy <= ERMM;iy++) {
						Arr_L2 = Arr_L.PEm[iy - 1];
                        if (Arr_L2 != null) {
						    Arr_L.Abschreibung = Arr_L.Abschreibung + Arr_L2.Abschreibung;
                        }
					}

				}
			}	
		}

		/// <summary>
		/// Rounds up to whole units. Example: 1799.20 gives 1800.
		/// </summary>
		private decimal AfARunden(decimal AfAWert) {
			return Math.Ceiling(AfAWert);
		}

		/// <summary>
		/// Rounds up and returns the added amount through Rest, which is always zero or positive.
		/// Example: 1799.20 gives 1800 with Rest 0.80.
		/// </summary>
		private decimal AfARunden(decimal AfAWert, ref decimal Rest) {
			decimal ret = Math.Ceiling(AfAWert);
			Rest = ret - AfAWert;
			return ret;
		}

		/// <summary>
		/// Rounds down and returns the removed fraction through Rest, which is zero or positive.
		/// Example: 9800.40 gives 9800 with Rest 0.40.
		/// </summary>
		private decimal BWRunden(decimal BWert, ref decimal Rest) {
			decimal ret = Math.Floor(BWert);
			Rest = BWert - ret;
			return ret;
		}
		#endregion
		#region Berechnungen je Abschreibungsjahr

		/// <summary>
		/// Gibt eine IList mit AnlagenTeilen zurück,
		/// welche für das Abschreibungsjahr eine Änderung an den AHK bedeuten.
		/// </summary>
		private IList GetÄnderungAHK(int Abschreibungsjahr) {
			// Collects parts starting in the given year. In the asset's start year, Zugang parts
			// from earlier years are added too. Example: asset start 2021 and a Zugang dated 2019
			// count in 2021.
			IList aktAHK = new ArrayList();
			foreach (AnlageTeil eachAnlageTeil in this.anlagengut.Veränderungen) {
				if(eachAnlageTeil.BeginnAbschreibung.Year == Abschreibungsjahr) {
					aktAHK.Add(eachAnlageTeil);
				} else if(eachAnlageTeil.AkVeränderung == AkVeränderung.Zugang && eachAnlageTeil.BeginnAbschreibung.Year < Abschreibungsjahr
					&& this.anlagengut.BeginnAbschreibung.Year == Abschreibungsjahr) {
					aktAHK.Add(eachAnlageTeil);
				}
			}
				return aktAHK;
		}

		#endregion

    #region AfAPlanEintrag
    /// <summary>
    /// Working values of one plan row. The year and month rows share this layout.
    /// </summary>
    private class AfAPlanEintrag {
            public int Jahr;
							public int Monate;
                            public int RND;
											public decimal AHK;
											public decimal Vollabgang;
											public decimal Teilabgänge;
											public decimal BWTeilabgang;
											public decimal Abschreibung;
											public decimal Zuschreibung;
											public decimal SonderAbschr;
											public decimal AuplanAbschr;
											public decimal Teilwert;
											public decimal Zugänge;
											public decimal AHKmehr;
											public decimal AHKmind;
											public decimal Restbuchwert;
											public bool Degressiv=true;
            public AbschreibungsMethode Methode = AbschreibungsMethode.linear;
											public decimal Faktor = 0;
                                            
            public AfAPlanEintrag() {}
        }
        private class AfAPlanEintragM : AfAPlanEintrag {
            /// <summary>
            /// Calendar month of the row, 1..12.
            /// </summary>
            public int Monat = 1;

            public AfAPlanEintragM() { }
        }
        private class AfAPlanEintragJ : AfAPlanEintrag {
            /// <summary>
            /// Month rows of the year at index month − 1. Months outside the year's range stay
            /// null.
            /// </summary>
            public AfAPlanEintragM[] PEm = new AfAPlanEintragM[12];

            public AfAPlanEintragJ() { }
        }
        #endregion
    }
}
