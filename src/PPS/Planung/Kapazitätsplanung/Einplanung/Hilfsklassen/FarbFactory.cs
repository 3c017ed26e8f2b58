/*
 * Generates random colours from one shared generator and stores a chosen colour in the database
 * for every booking row sharing the given bar's feauid.
 */
using System;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using Benutzerverwaltung;

using System.Windows.Forms;
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
    public class FarbFactory
    {
        private static readonly Random farbZufall = new Random();

        public static Color CreateFarbe()
        {
            Random zufall = farbZufall;
            // Next excludes its upper bound, so each channel falls in 0 to 254; alpha stays
            // opaque.
            return Color.FromArgb(zufall.Next(0,255),zufall.Next(0,255),zufall.Next(0,255));
        }

        public static Color CreateHelleFarbe()
        {
            Random zufall = farbZufall;
            // A lower bound of 96 keeps every channel at 96 to 254, giving lighter colours.
            return Color.FromArgb(zufall.Next(96, 255), zufall.Next(96, 255), zufall.Next(96, 255));
        }

        public static void SetAuftragColor(BalkenObjekt  bo,Color color)
        {
            try
            {
                string sqlstr = "SELECT feauid FROM ressourcenbelegung WHERE ressourcenbelegungsid = " + bo.RessourcenBelegungsID; 
                int iFeaUId = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sqlstr,null));

                // Updates all rows with the looked-up feauid, not just the bar's booking; the
                // colour is stored as a signed ARGB integer, e.g. opaque red gives -65536.
                sqlstr = "UPDATE ressourcenbelegung SET color = " + color.ToArgb() + " WHERE feauid = " + iFeaUId; 						

                User.Current.Datenbankverbindung.nonquery(sqlstr,null);
            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }
    }
}
