using System;
using WindowsControlLibrary;
using Fenvito.Globalization;

using Fenvito.Base;

using Fenvito.Dal.Schema;

namespace ProjektModul.Ressourcen
{
	#region Helper
    /// <summary>
    /// Ermittelt Listen von Projektstunden.
    /// </summary>
    public class ProjektStundenListen
    {
        /// <summary>
        /// Gibt eine Liste aller Ressourcenstunden der Aufgabe zurück.
        /// </summary>
        /// <param name="aufgabenID">ID der Aufgabe</param>
        public static ProjektstundenCollection GetAufgabenStundenListe(int aufgabenID)
        {
            // Zero means "not set"; exactly one of the two IDs may be non-zero.
            return GetStundenListe(0, aufgabenID);
        }

        /// <summary>
        /// Gibt eine Liste aller Projektstunden zurück.
        /// </summary>
        public static ProjektstundenCollection GetProjektStundenListe(int projektID)
        {
            return GetStundenListe(projektID, 0);
        }

        /// <summary>
        /// Kann Stundenlisten für Projekte oder für Aufgaben ermitteln. (exklusiv)
        /// </summary>
        private static ProjektstundenCollection GetStundenListe(int projektID, int aufgabenID)
        {
            // Exactly one filter is required. Both zero or both set throws ArgumentException.
            if ((projektID == 0 && aufgabenID == 0) || (projektID != 0 && aufgabenID != 0))
                throw new ArgumentException(Sprachtools.Translate("projektID oder aufgabenID müssen gesetzt sein (exklusiv)"));

            ProjektstundenCollection collect = new ProjektstundenCollection();
            // Resources are loaded first so each entry can be linked to its Ressource object.
            RessourcenCollection rl = null;
            if (aufgabenID != 0)
            {
                rl = RessourcenListen.GetAufgabenRessourcenListe(aufgabenID);
            }
            else if (projektID != 0)
            {
                rl = RessourcenListen.GetProjektRessourcenListe(projektID);
            }

            // IDs are concatenated into the SQL. They are ints, so only digits and a sign appear.
            string sql = @"select * from projektstunden ps, projektressourcen pr 
				where pr.ProjektRessourcenID=ps.ProjektRessourcenID ";
            if (projektID != 0)
            {
                sql += @" and pr.projektID=" + projektID;
            }
            if (aufgabenID != 0)
            {
                sql += @" and pr.aufgabenID=" + aufgabenID;
            }

            using (DataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    int ProjektRessourceID = rd.GetInt32("ProjektRessourcenID");
                    // Linear search per row. Rows whose resource is missing from rl are silently
                    // dropped, so the result can have fewer entries than the query.
                    foreach (Ressource ressource in rl)
                    {
                        if (ressource.ID == ProjektRessourceID)
                        {
                            // Built while the reader sits on the current row; the constructor
                            // reads the ID from it.
                            Projektstunde ps = new Projektstunde(ressource, rd);
                            collect.Add(ps);
                            break;
                        }
                    }
                }
                return collect;
            }
        }

        /// <summary>
        /// Liste der Projektstunden einer Person
        /// </summary>
        /// <param name="persID">Personalnummer</param>
        /// <param name="leihArbID"></param>
        /// <exception cref="System.ArgumentException">Es müssen exklusiv entweder persID oder leihArbID gesetzt werden.</exception>
        /// <returns>Collection</returns>
        public static ProjektstundenCollection GetPersonalStundenListe(int persID, int leihArbID)
        {
            // Same exclusivity rule: pass an employee ID or a temporary worker ID, not both and
            // not neither.
            if ((persID == 0 && leihArbID == 0) || (persID != 0 && leihArbID != 0))
                throw new ArgumentException(Sprachtools.Translate("persID oder leihArbID müssen gesetzt sein (exklusiv)"));

            ProjektstundenCollection collect = new ProjektstundenCollection();
            RessourcenCollection rl = null;

            rl = RessourcenListen.GetPersonalRessourcenListe(persID, leihArbID);



            string sql = @"select * from projektstunden ps, projektressourcen pr 
				where pr.ProjektRessourcenID=ps.ProjektRessourcenID ";
            if (persID != 0)
            {
                sql += @" and pr.persID=" + persID;
            }
            if (leihArbID != 0)
            {
                sql += @" and pr.leihArbID=" + leihArbID;
            }

            using (DataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    int ProjektRessourceID = rd.GetInt32("ProjektRessourcenID");
                    // Only rows matching a resource of this person are kept; the first match wins.
                    foreach (Ressource ressource in rl)
                    {
                        if (ressource.ID == ProjektRessourceID)
                        {
                            Projektstunde ps = new Projektstunde(ressource, rd);
                            collect.Add(ps);
                            break;
                        }
                    }
                }
                return collect;
            }
        }

    }
    #endregion

    #region Projektstunden
    /// <summary>
    /// Liste der Projektstunde.
    /// </summary>
    public class ProjektstundenCollection : FenvitoBaseCollection
    {
        /// <summary>
        /// Liste der Projektstunden.
        /// </summary>
        public ProjektstundenCollection() { }

        /// <summary>
        /// Fügt eine Projektstunde an
        /// </summary>
        /// <param name="an"></param>
        public void Add(Projektstunde an) { BaseList.Add(an); }
        /// <summary>
        /// Entfernt eine Projektstunde
        /// </summary>
        /// <param name="an"></param>
        public void Remove(Projektstunde an) { BaseList.Remove(an); }
        /// <summary>
        /// Leert die Liste
        /// </summary>
        public new void Clear() { BaseList.Clear(); }

        /// <summary>
        /// Gibt zurück, ob die angegebene Projektstunde in der Liste enthalten ist.
        /// </summary>
        /// <param name="an"></param>
        public bool Contains(Projektstunde an) { return BaseList.Contains(an); }

        /// <summary>
        /// Der Index der gespeicherten Projektstunde in der Liste.
        /// </summary>
        /// <param name="an"></param>
        public int IndexOf(Projektstunde an) { return BaseList.IndexOf(an); }

        /// <summary/>
        new public Projektstunde this[int index]
        {
            get { return (Projektstunde)BaseList[index]; }
            set { BaseList[index] = value; }
        }
    }
    #endregion


}
