using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Benutzerverwaltung;
using Logistik.Fahrtenbücher;
using Logistik.Fuhrpark;
using Logistik.Tools;
using Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace Logistik.Tools {
	/// <summary>
	/// tools für die GUI-Klassen des Logistikmoduls
	/// </summary>
	public abstract class GUITools {

        private static Fenvito.Dal.Schema.FahrtenbuchTable ftab = Fenvito.Dal.Schema.Tables.Fahrtenbuch;	// die tabelle des fahrtenbuches
        private static Fenvito.Dal.Schema.FahrzeugTable fztab = Fenvito.Dal.Schema.Tables.Fahrzeug;	// die tabelle des fahrzeuges
        private static Fenvito.Dal.Schema.FahrzeugrouteTable rtab = Fenvito.Dal.Schema.Tables.Fahrzeugroute;	// die tabelle der Routen
        private static Fenvito.Dal.Schema.FahrzeugerinnerungTable eritab = Fenvito.Dal.Schema.Tables.Fahrzeugerinnerung;		// die tabelle der Fahrzeugerinnerungen
        private static Fenvito.Dal.Schema.FahrzeugereignisseTable ergtab = Fenvito.Dal.Schema.Tables.Fahrzeugereignisse;	// die tabelle der Fahrzeugereignisse
        private static Fenvito.Dal.Schema.FahrtenbuchreiseTable reitab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;	// die tabelle der Reisen
        private static Fenvito.Dal.Schema.FahrtenbuchreisezuordnungTable reizutab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;	// die tabelle der Fahrtenbuchreisen datenzuordnungen
        private static Fenvito.Dal.Schema.MandantTable mtab = Fenvito.Dal.Schema.Tables.Mandant;	// die tabelle der mandanten
        private static Fenvito.Dal.Schema.WaehrungTable wtab = Fenvito.Dal.Schema.Tables.Waehrung;	// die tabelle der Waehrungen
        private static DB_Connection dbConn = User.Current.Datenbankverbindung;	// die datenbankverbindung für die verbindung zur datenbank

        /// <summary>
        /// Sucht nach dem letzten Eintrag des Fahrzeuges im Fahrtenbuch
        /// und damit auch den Kilometerstand
        /// </summary>
        /// <param name="fz">das Fahrzeug</param>
        public static void LetztenEintragSetzen(Fahrzeug fz, ListViewItem lvi, ref Fahrtenbuch letzterEintrag,
                                                    ref Fahrtenbuch voraktuell)
        {
			if (fz == null) return;

            // Only entries that are not cancelled count; the one with the latest arrival time is
            // the vehicle's last entry. A result of 0 is read below as "no entry found".
            int ftbid = Convert.ToInt32(dbConn.gettext("SELECT " +  ftab.FahrtenbuchID.ColumnName + " FROM " + ftab.TableName + " where " +  ftab.FahrzeugID.ColumnName + " = " +
                                                        			fz.ID + " and " + ftab.bStorniert.ColumnName + " = " + 0 +
                                                        			" order by " +  ftab.DatetimeAnkunft.ColumnName + " desc limit 1"));

            // An ID of 0 or less means the vehicle has no uncancelled entry, so letzterEintrag is
            // reset to null rather than keeping the caller's old value.
            if (ftbid > 0)
                letzterEintrag = new Fahrtenbuch(User.Current, ftbid);
            else
                letzterEintrag = null;

            // With no item selected, the latest entry becomes the predecessor; if there is none,
            // voraktuell keeps whatever the caller passed in.
            if (lvi == null) { //lvi == null dann im Moment noch kein Eintrag augewählt
                if (letzterEintrag != null)
                    voraktuell = letzterEintrag;
                return;
            }

            // Tag 0 marks an item that is not yet stored, so the latest entry is its predecessor;
            // voraktuell is again left unchanged when there is no latest entry.
            if ((int)lvi.Tag == 0) { //letzter eintrag == lvi.Tag dann bkommt der aktuelle Dialog den vorausgewählten Eintrag
                if (letzterEintrag != null)  //und die KM können durch den vorausgewählten nicht aktulisiert werden
                    voraktuell = letzterEintrag;
                return;
            }

            int selektiert = (int)lvi.Tag;

            // selektiert is never 0 here, so this branch only depends on whether the vehicle still
            // has an uncancelled entry.
            if (selektiert != 0 && ftbid != 0) {
                // Looks for the uncancelled entry of the same vehicle that arrived just before the
                // selected one. If the selected ID has no row, the subquery returns no value and
                // nothing is found.
                ftbid = Convert.ToInt32(dbConn.gettext("select " + ftab.FahrtenbuchID.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " +
                    			fz.ID + " and " + ftab.bStorniert.ColumnName + " = " + 0 + " and " + ftab.DatetimeAnkunft.ColumnName +
                                " < (select " + ftab.DatetimeAnkunft.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrtenbuchID.ColumnName + " = " + selektiert +
                                ") order by " + ftab.DatetimeAnkunft.ColumnName + " desc limit 1"));

                // When the selected entry is the vehicle's earliest, nothing is found and
                // voraktuell becomes null.
                if (ftbid > 0)
                    voraktuell = new Fahrtenbuch(User.Current, ftbid);
                else
                    voraktuell = null;
                return;
            } else {  //ftbid == 0 letzer Eintrag wurde gelöscht in der Funktion Löschen vorgelagert
                // letzterEintrag is null in this branch, so the predecessor is cleared as well.
                voraktuell = letzterEintrag;
                return;
            }
        }

		/// <summary>
		/// Nach dem erneutem Auslesen aus der Datenbank, müssen die werte in den Spalten für "von Km bis Km" und "Entfernung"
		/// im lvi angepasst werden.
		/// </summary>
		/// <param name="lv"></param>
		public static void UpdateAllLVIs(ListView lv) {
			// Every item's Tag must hold a boxed int FahrtenbuchID; any other Tag makes the cast
			// throw. Each item costs four separate queries.
			for (int i = 0; i < lv.Items.Count; i++) {
				// The item needs at least 12 subitems; column 10 shows the distance and column 11
				// the end odometer reading.
				lv.Items[i].SubItems[10].Text = dbConn.gettext("select " +  ftab.fpEntfernung.ColumnName + " from " + ftab.TableName + " where " +
                	 			ftab.FahrtenbuchID.ColumnName + " = " + (int)lv.Items[i].Tag);

				lv.Items[i].SubItems[11].Text = dbConn.gettext("select " +  ftab.fpKmStandEnde.ColumnName + " from " + ftab.TableName + " where " +
                                                                  ftab.FahrtenbuchID.ColumnName + " = " + (int)lv.Items[i].Tag);

				// Only an exact "0" counts as not booked (image 0); any other text, including an
				// empty result, shows image 1.
				if (dbConn.gettext("select " +  ftab.bVerbucht.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrtenbuchID.ColumnName + " = " +
                	 			(int)lv.Items[i].Tag) == "0") lv.Items[i].ImageIndex = 0;
				else lv.Items[i].ImageIndex = 1;

				// Likewise, anything other than "0" is shown struck through as cancelled. A new
				// Font is created only when an item becomes struck through.
				if (dbConn.gettext("select " +  ftab.bStorniert.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrtenbuchID.ColumnName + " = " +
                	 			(int)lv.Items[i].Tag) == "0") SetItemFontStyle(lv, lv.Items[i], FontStyle.Regular);
				else SetItemFontStyle(lv, lv.Items[i], FontStyle.Strikeout);
			}
		}

		// Fonts set elsewhere (the search panel's shared ones) are kept and never disposed here.
		private static void SetItemFontStyle(ListView lv, ListViewItem lvi, FontStyle style) {
			if (lvi.Font.Style == style) return;
			lvi.Font = style == FontStyle.Regular ? lv.Font : new Font(lv.Font, style);
		}

		/// <summary>
		/// Shows the dialog only when due reminders exist, and writes the results back only when
		/// the user confirms with OK.
		/// </summary>
		public static void CheckandShowErinnerung(int FahrzeugID) {
			System.Collections.ArrayList tasks = FBToolkit.CheckErinnerung(FahrzeugID);

			if (tasks.Count > 0) {
				ErinnerungFälligDlg erngDlg = new ErinnerungFälligDlg(FahrzeugID, tasks);

                if (erngDlg.ShowDialog() == DialogResult.OK)
					FBToolkit.ErinnerungenUpdaten(erngDlg.Erledigt, erngDlg.DontShow);
			}
		}
	}
}
