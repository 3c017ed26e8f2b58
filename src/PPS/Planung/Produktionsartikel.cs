/*
 * Links technologies with base articles. It creates a production article from a technology, keeps
 * the article's name, search term, number and unit in step with the technology, finds the article
 * that references a technology, and prices an article by running a temporary costing.
 * VerkaufsPreisKalkulation builds a Kalkulation for the requested quantity and lets the user
 * confirm any warnings. It then reads the first quantity tier's surcharged costs, divided by that
 * tier's quantity, into a Fertigungskosten and deletes the costing; every failure path returns
 * null.
 */
using System;
using System.Text;
using System.Windows.Forms;

using ArtikelModul;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;

using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using PPS.Planung.Technologien.Kalkulation2;
using System.Collections;

namespace PPS.Planung
{
    /// <summary>
    /// Class representing a baseartikle who arises form the technology transfer
    /// </summary>
    public class Produktionsartikel
    {
        /// <summary>
        /// Creates the base article for a technology
        /// </summary>
        /// <param name="tech">The technology</param>
        /// <returns></returns>
        public static BasisArtikel BasisArtikelAnlegen(Technologie tech)
        {
            // The article is only built and filled here; Save is not called on it.
            BasisArtikel bArtikel;

            try
            {
                //create base article
                bArtikel = new ArtikelModul.BasisArtikel(User.Current);

                //set necessary properties
                bArtikel.Matchcode = tech.Suchbegriff;
                // Description, validity dates and technology ID go to the default variant; the
                // article is set to Netto, stock-managed and Produktionsartikel, with
                // UpdateTechnologie cleared.
                bArtikel.DefaultVariante.Bezeichnung = tech.Bezeichnung;
                bArtikel.BruttoNetto = WindowsControlLibrary.BruttoNetto.Netto;
                bArtikel.DefaultVariante.GültigAb = tech.GültigAb;
                bArtikel.DefaultVariante.GültigBis = tech.GültigBis;
                bArtikel.DefaultVariante.SaveTechnologieID(tech.ID);
                // Without a lot size, the article's PPS unit is left unchanged.
                if(tech.Losgröße != null)
                {
                    bArtikel.PPSEinheit = tech.Losgröße.AktEinheit;
                }
                bArtikel.Version = tech.Version.ToString();
                bArtikel.Bestandführung = true;
                bArtikel.ArtikelTyp = ArtikelTyp.Produktionsartikel;
                bArtikel.UpdateTechnologie = false;
                // When the new default variant already has an article number, the technology takes
                // that number over.
                if(bArtikel.DefaultVariante.Artikelnummer != "")
                {
                    tech.TechnologieNummer = bArtikel.DefaultVariante.Artikelnummer;
                }
                return bArtikel;
            }
            catch (FenvitoDuplicateEntryException)
            {
                // A duplicate entry raised anywhere above becomes a message asking for another
                // number; other exceptions are rethrown.
                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Zu dieser Nummer exisitiert bereits ein Datensatz eines Produktionsartikels!\nBitte wählen Sie eine andere Nummer aus!"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Copies description, search term and number from the technology to the article, writes a
        /// history entry when the lot-size unit changes, then saves the article.
        /// </summary>
        public static void BasisArtikelMitTechAbgleichen(BasisArtikel ba, Technologie tech)
        {
            ba.DefaultVariante.Bezeichnung = tech.Bezeichnung;
            ba.Matchcode = tech.Suchbegriff;
            ba.DefaultVariante.Artikelnummer = tech.Nummer;
            ba.UpdateTechnologie = false;
            if (tech.Losgröße != null)
            {
                if (ba.PPSEinheit != tech.Losgröße.AktEinheit)
                {
                    // The history entry is written before the unit is overwritten, so it can name
                    // both the old and the new unit.
                    History.SaveLogInfo("Messgröße von " + ba.PPSEinheit + " in " + tech.Losgröße.AktEinheit + " geändert", tech, HistoryTables.Technologie);
                }
                ba.PPSEinheit = tech.Losgröße.AktEinheit;
            }
            ba.Save();
        }
        /// <summary>
        /// Counts variants whose technology has kopienummer 0 and the same technology number; a
        /// null technology or a count of 0 gives false.
        /// </summary>
        public static bool HasTechVariantenZuO(Technologie tech)
        {
            if (tech == null)
                return false;
            if (Convert.ToInt32(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM varianten v, technologie t WHERE t.kopienummer = 0 AND t.atechnologienummer = ? AND t.technologieID = v.technologieID",
                new Parameter("atechnologienummer", tech.TechnologieNummer)
                )) > 0) return true;
            return false;
        }
        public static BasisArtikel LoadBasisArtikelByTech(Technologie tech)
        {
            if (tech == null)
                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Technologie nicht initialisiert!"));
            if (!Produktionsartikel.HasTechVariantenZuO(tech))
                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Technologie wird nicht von einem Basisartikel referenziert!"));
            // HasTechVariantenZuO runs the same query condition first, so the list is expected to
            // be non-empty; with several matches the first ID is used.
            System.Collections.IList l = User.Current.Datenbankverbindung.getSingleColumn("SELECT v.variantenID FROM varianten v, technologie t WHERE t.kopienummer = 0 AND t.atechnologienummer = ? AND t.technologieID = v.technologieID",
                new Parameter("atechnologienummer", tech.TechnologieNummer));
            return Artikel.Load(Convert.ToInt32(l[0])).BasisArtikel;
        }


        /// <summary>
        /// Berechnet für den übergebenen Artikel der Produktion die Kosten für die Produktion im Verkauf.
        /// </summary>
        /// <param name="artikel">Der in der Produktion erstellte Produktionsartikel.</param>
        /// <param name="menge">Die Menge bezogen auf die PPS-Mengeneinheit</param>
        public static Fertigungskosten VerkaufsPreisKalkulation(BasisArtikel artikel, decimal menge)
        {
            Fertigungskosten fertigkosten = null;

            Technologie tech = new Technologie(artikel.DefaultVariante.TechnologieID);

            #region Kalkulation vorbereiten
            // The quantity is expressed in the lot size's unit, so a routing without a lot size
            // is reported to the user and the costing ends here.
            if (tech.Losgröße == null)
            {
                FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Technologie hat keine Losgröße."), Fenvito.Globalization.Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!"));
                return fertigkosten;
            }
            // The quantity is taken to be in the lot size's current unit, so menge 50 becomes 50
            // of that unit.
            WertEinheit kalkMenge = new WertEinheit(menge, tech.Losgröße.AktEinheit);

            Technologien.Kalkulation.Kalkulation kalk = null;

            StringBuilder log = new StringBuilder();

            // An uncertified technology only adds a warning, and costing still runs. Without
            // positions no costing is created, which leads to the error path below.
            if (tech.Status != Enumerations.TechnologieStatus.Zertifiziert)
            {
                log.Append(Fenvito.Globalization.Sprachtools.Translate("Technologie ist nicht zertifiziert (Status \"{0}\").\r\n",
                    Fenvito.Globalization.Sprachtools.Translate(tech.Status.ToString())));
            }
            if (tech.Positioncollection.Count == 0)
            {
                log.Append(Fenvito.Globalization.Sprachtools.Translate("Technologie hat keine Arbeitsgänge.\r\n"));
            }
            else
            {
                kalk = PPS.Planung.Technologien.Kalkulation.KalkulationForm.CreateKalkulation(kalkMenge, tech, false, log, false);
            }

            // A created costing with warnings shows them with OK and Abbrechen, and anything but
            // OK returns null. Without a costing, the log is shown as an error and null is
            // returned.
            if (log.Length > 0 || kalk == null)
            {
                // Wenn aufkalkulationsvorgang gestartet wurde
                if (kalk != null)
                {
                    TerminalEventLogWindow fnp = new TerminalEventLogWindow(log.ToString(), "OK", "Abbrechen");
                    fnp.Text = "Kalkulation - Warnung";
                    if (fnp.ShowDialog() != DialogResult.OK)
                    {
                        return fertigkosten;
                    }
                }
                else
                {
                    TerminalEventLogWindow fnp = new TerminalEventLogWindow(log.ToString());
                    fnp.Text = "Fehler beim Kalkulieren aufgetreten! Kalkulation abgebrochen.";
                    fnp.ShowDialog();
                    return fertigkosten;
                }
            }
            #endregion

            // Wenn alles OK, wird die Summe der Kalkulationssummen für den Mengenstaffelpreis ermittelt
            try
            {
                // Only a costing with a valid ID is evaluated; otherwise null is returned without
                // opening a transaction.
                if (kalk != null && DatensatzToolkit.IsValidID(kalk.ID))
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // Prüfen ob die Arbeitsgänge kalkuliert wurden und gegebenenfalls Arbeitsgang löschen und Zeiten zurück setzten
                    kalk.CheckPositionZumKalkulieren();
                    // SaveDateLastKalk and SaveDateLastWaWiÜbernahme write inside the transaction,
                    // so a rollback undoes them together with the delete.
                    kalk.Status = false;
                    kalk.SaveDateLastKalk();

                    // Anlegen des FertigungskostenObjects aus der Mengenkalkulationsklasse
                    if (kalk.KalkulationCollection.Count == 0)
                    {
                        // Without a quantity tier there is nothing to price, so the costing's
                        // changes are rolled back and null is returned.
                        User.Current.Datenbankverbindung.Rollback();
                        return fertigkosten;
                    }

                    // Only the first quantity tier is used.
                    KalkMengenStaffel kalkm = kalk.KalkulationCollection[0];

                    // Each cost is divided by the tier's starting quantity to give a unit cost,
                    // e.g. 1000 self cost over a MengeAb of 50 gives 20. A MengeAb of 0 throws and
                    // ends in the catch below.
                    fertigkosten = new Fertigungskosten(kalkm.MengeAb.Wert,
                        kalkm.SelbstkostenMitZuschlag / kalkm.MengeAb.Wert,
                        kalkm.GesamtKostenMaterialMitZuschlag / kalkm.MengeAb.Wert,
                        kalkm.GesamtKostenLohnMitZuschlag / kalkm.MengeAb.Wert,
                        kalkm.GesamtKostenMaschineMitZuschlag / kalkm.MengeAb.Wert,
                        kalkm.GesamtKostenFremdleistungMitZuschlag / kalkm.MengeAb.Wert);

                    // The costing is deleted once its values are copied, so it serves only as a
                    // temporary calculation; the commit makes the delete and the saved dates
                    // permanent together.
                    kalk.SaveDateLastWaWiÜbernahme();
                    kalk.LeaveEditmode();

                    // löschen
                    kalk.Delete();
                    User.Current.Datenbankverbindung.Commit();
                    return fertigkosten;
                }
                else
                {
                    return fertigkosten;
                }
            }
            catch (Exception err)
            {
                // Any failure rolls back the transaction, shows the message and falls through to
                // return null.
                User.Current.Datenbankverbindung.Rollback();
                FenvitoEvents.Notification(err.Message, Fenvito.Globalization.Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!"));
            }
            return fertigkosten;
        }
    }
}
