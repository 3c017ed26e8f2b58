/*
 * Replans a Fertigungsauftrag after its bars were moved in the capacity chart, and converts
 * between chart pixel positions and dates. Umplanen checks the order status, records the current
 * resource bookings and scheduled Arbeitsgänge for undo, lets an Einplaner schedule the order
 * again from a new time, and logs the old and new state together. The time comes from the caller
 * or, when DateTime.MinValue is passed, from the outer edge of the selected bars via
 * KoordinatenInDatumUmrechnen. Both conversions scale by Converter.breite pixels per hour, day or
 * week.
 */
using System;
using System.Collections;
using Ressourcencontrols = WindowsControlLibrary.SpecialControls;
using GUIControls = WindowsControlLibrary;
using PPS;
using PPS.Ressourcen;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using System.Drawing;

using Fenvito.Globalization;


namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    public class Umplaner
    {
        /// <summary>
        /// balkenObjekte must hold at least one bar, as the first bar's booking supplies the colour
        /// that every new booking receives.
        /// </summary>
        public static void Umplanen(Fertigungsauftrag fa, ArrayList balkenObjekte, DateTime anzeigeStart, Anzeigemodus.Art anzeigeModus, 
            DateTime neuerZeitpunkt, Planungstyp richtung, Materialplanungstyp matPlan)
        {            
            // Commit and rollback below happen only when the transaction level has risen above
            // this value seen on entry.
            int tl=Benutzerverwaltung.User.Current.Datenbankverbindung.TransactionLevel;
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                ArrayList undo=new ArrayList();
                Color FarbeDerRB = new Ressourcenbelegung(((Controls.Zeichenobjekte.BalkenObjekt)balkenObjekte[0]).RessourcenBelegungsID).Farbe;

				// Prüfung vor evtl. Veränderung des Fertigungsauftragsstatus
                ArrayList rbs = new ArrayList();
                foreach (Einplanung.Controls.Zeichenobjekte.BalkenObjekt bao in balkenObjekte)
                {
					rbs.Add(new Ressourcenbelegung(bao.RessourcenBelegungsID));
                }
                TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID);

                // Disponiert orders are refused; only Terminiert and Ausgesteuert orders pass the
                // check further down.
                if (fa.Status == FertigungsauftragStatus.Disponiert)
                {
                    throw new ApplicationException(Sprachtools.Translate("Löschen Sie zunächst die Materialdisposition!"));
                }

                if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
                {
                    TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(fa.ID);
                    Ressourcenbelegung.DeleteTerminierung(fa.ID);
                }

                if (!(fa.Status == FertigungsauftragStatus.Terminiert ||
                      fa.Status == FertigungsauftragStatus.Ausgesteuert))
                {
                    throw new ApplicationException(Sprachtools.Translate("{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', und 'Ausgesteuert' können ausgeplant werden.",
                                                                        fa.VolleNummer,
                                                                        fa.Status.Bezeichnung_Translate));
                }


                // The undo entries capture the bookings and scheduled Arbeitsgänge as they are
                // before replanning.
                undo.AddRange(RessourcenBelegungLöschenUndoRedo.GetUndoRedo(Ressourcenbelegung.LoadRessourcenbelegung(fa.ID), fa.Status, fa.Status, true));
                undo.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID))); 

                fa.SpaetestensBeginnAm = null;
                fa.FruehestensFertigAm = null;
                //Neuen Zeitpunkt ermitteln
                if (neuerZeitpunkt == DateTime.MinValue)
                {
                    // Without a given time, the edge of the moved bars decides it.
                    neuerZeitpunkt = Umplaner.GetNeuerZeitpunkt(balkenObjekte, richtung, anzeigeModus, anzeigeStart);
                }

                if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
                {
                    throw new ApplicationException(Sprachtools.Translate("Abgeschlossene Fertigungsaufträge können nicht neu verplant werden!"));
                }

                // Einplaner receives fa by ref and schedules it in the given direction; if it does
                // not run through exactly, the whole replanning is aborted and rolled back.
                Einplaner ep = new Einplaner(ref fa, richtung, matPlan, neuerZeitpunkt, true, false, false, true);
                ep.EinplanungStarten();
                if (!ep.ExaktDurchlaufen)
                {
                    throw new ApplicationException(Sprachtools.Translate("Umplanung abgebrochen."));
                }
                foreach(Ressourcenbelegung rbneu in ep.RessourcenBelegungen)
                {
                    rbneu.Farbe = FarbeDerRB;
                    rbneu.Save();
                }

                // The redo list holds the new Arbeitsgänge and bookings followed by the undo
                // entries, and is logged as one entry for the order.
                ArrayList redo=new ArrayList();
                redo.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID)));
                redo.AddRange(RessourcenBelegungLöschenUndoRedo.GetUndoRedo(Ressourcenbelegung.LoadRessourcenbelegung(fa.ID), fa.Status, fa.Status, false));
                redo.AddRange(undo);
				fa.Save(false,false,false);
                UndoRedoLog.Log(redo,fa.ID);

                if (Benutzerverwaltung.User.Current.Datenbankverbindung.TransactionLevel > tl)
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch(Exception ex)
            {
                if (Benutzerverwaltung.User.Current.Datenbankverbindung.TransactionLevel > tl)
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Orders bars by the left edge of their bounding rectangle, ascending.
        /// </summary>
        private class BalkenObjektComparer:IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				int a = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)x).BoundingRectangle.Left;
                int b = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)y).BoundingRectangle.Left;
				if (a == b)
				{
					return 0;
				}
				else if (a < b)
				{
					return -1; 
				}
				else
				{
					return 1;
				}
			}

			#endregion
		}

		/// <summary>
        /// Bestimmt den Neuplanungstermin anhand ausgewählter Balkenobjekte und des letzten Schiebevorgangs
		/// </summary>
		private static DateTime GetNeuerZeitpunkt(ArrayList balkenObjekte, Planungstyp richtung, Anzeigemodus.Art anzeigeModus, DateTime anzeigeStart)
		{
			// Forward planning takes the smallest left edge of all bars, backward planning the
			// largest right edge; with no bars x stays 0 and the result is anzeigeStart itself.
			// For bars whose left edges are 120 and 80, forward planning uses 80.
			int linieNeu=0;
            int linieAlt=0;
			if (balkenObjekte!=null && balkenObjekte.Count>0)
			{
				if (richtung == Planungstyp.vorwärts)
				{
					linieAlt = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)balkenObjekte[0]).BoundingRectangle.Left;

					for (int i = 1;i<balkenObjekte.Count;++i)
					{
                        linieNeu = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)balkenObjekte[i]).BoundingRectangle.Left;
						if (linieNeu<linieAlt)
						{
							linieAlt=linieNeu; 
						}
					}
				}
				else
				{
					linieAlt = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)balkenObjekte[0]).BoundingRectangle.Right;

					for (int i = 1;i<balkenObjekte.Count;++i)
					{
						linieNeu = ((PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)balkenObjekte[i]).BoundingRectangle.Right;
						if (linieNeu>linieAlt)
						{
							linieAlt=linieNeu; 
						}
					}
				} 
			}
			return KoordinatenInDatumUmrechnen(linieAlt, anzeigeModus, anzeigeStart);
		}

		/// <summary>
		/// Turns a pixel offset from the chart start into a date by dividing by Converter.breite
		/// and splitting the result into whole units and truncated remainders; Monat, Jahr and
		/// unknown modes throw. In Stunde mode with breite 60, x 90 gives 1.5 units, so 1 hour 30
		/// minutes after anzeigeStart.
		/// </summary>
		public static DateTime KoordinatenInDatumUmrechnen(int x, Anzeigemodus.Art anzeigeModus,
															DateTime anzeigeStart)
		{
			TimeSpan reduziert=new TimeSpan(0);
			if (anzeigeModus == Anzeigemodus.Art.Stunde)
			{
				// Y-Faktor Wieviele Kleinste Zeiteinheiten in soviel Pixeln
				float einheiten = x / (float)Converter.breite;
				int Stunde = (int)einheiten;
				float rest = einheiten - Stunde;
				int Minute = (int)(rest * 60);
				reduziert = new TimeSpan(0, Stunde, Minute, 0);
			}
			
			else if (anzeigeModus == Anzeigemodus.Art.Tag)
			{
				// With breite 100, x 150 gives 1.5 days: Tag 1, Stunde 12, the remainder drops to
				// 0 and Minute is 0.
				float einheiten = x / (float)Converter.breite;
				int Tag = (int)einheiten;
				float rest = einheiten - Tag;
				int Stunde = (int)(rest * 24);
				rest -= Stunde / 24f;
				int Minute = (int)(rest * 24 * 60);
				reduziert = new TimeSpan(Tag, Stunde, Minute, 0);
			}
			else if (anzeigeModus == Anzeigemodus.Art.Woche)
			{
				// Here one breite stands for a week, so the day count is einheiten times 7 and
				// each remainder is a fraction of a week; x equal to breite gives 7 days.
				float einheiten = x / (float)Converter.breite;
				// Tag
				int Tag = (int)(einheiten * 7);
				float rest = einheiten - Tag / 7f;
				int Stunde = (int)(rest * 7 * 24);
				rest -= Stunde / 7f / 24f;
				int Minute = (int)(rest * 7 * 24 * 60);
				reduziert = new TimeSpan(Tag, Stunde, Minute, 0);
			}
			else if (anzeigeModus == Anzeigemodus.Art.Monat)
			{
				throw new ApplicationException(Sprachtools.Translate("Für diesen Anzeigemodus wird das Verschieben noch nicht unterstützt!"));
			}
			else if (anzeigeModus == Anzeigemodus.Art.Jahr)
			{
				throw new ApplicationException(Sprachtools.Translate("Für diesen Anzeigemodus wird das Verschieben noch nicht unterstützt!"));
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Unbekannter Anzeigemodus!"));
			}
			return anzeigeStart.Add(reduziert);
		}

		/// <summary>
		/// Reverses KoordinatenInDatumUmrechnen for hour, day and week modes: the offset from
		/// anzeigeStart in units times Converter.breite, truncated toward zero. A date 36 hours
		/// after the start in Tag mode with breite 100 yields 150; other modes throw.
		/// </summary>
		public static int DatumInKoordinatenUmrechnen(DateTime datum, Anzeigemodus.Art anzeigeModus,
														DateTime anzeigeStart)
		{
			TimeSpan verschiebung=datum-anzeigeStart;
			if(anzeigeModus==Anzeigemodus.Art.Stunde)
			{
				return (int)(verschiebung.TotalHours*Converter.breite);
			}
			else if(anzeigeModus==Anzeigemodus.Art.Tag)
			{
				return (int)(verschiebung.TotalDays*Converter.breite);
			}
			else if(anzeigeModus==Anzeigemodus.Art.Woche)
			{
				return (int)((verschiebung.TotalDays/7)*Converter.breite);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Nicht unterstützter AnzeigeModus!"));
			}
		}
	}
}
