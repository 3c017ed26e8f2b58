/*
 * Loads shift-plan rows for one kind of resource (employees, machines or workstations), groups
 * them per resource, and derives per-resource helper objects that hold shift-model history entries
 * and absences. AbfrageBeginnen builds the SQL for the chosen kind from a base query, an optional
 * sub-type filter, a search clause and a sort clause. It reads each row into an EinsatzplanungObj
 * and splits the rows into consecutive groups by resource ID. A second pass over each group turns
 * runs of rows with the same history set into SchichtModellHistorySet entries, attaches the
 * absences loaded by AbwesenheitLaden, and stores the helper objects in ArrHilfsEinsatzObj. Rows
 * whose history set has no stored colour get one from CreateFarbe, which writes it back through
 * SetAuftragColor so later loads show the same colour.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using Fenvito;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Betriebskalender.EinsatzPlanung
{
         
    /// <summary>
    /// Implements ILockableDatensatz. Only IsNew and Modified keep state; the other interface
    /// members return fixed values or do nothing.
    /// </summary>
    public class EinsatzplanungListe : WindowsControlLibrary.ILockableDatensatz
    {		
        /// <summary>
        /// The public constants are the values AbfrageBeginnen expects for its Art parameter. Art
        /// is compared with each of them by string equality, so callers should pass the constant
        /// itself rather than a literal.
        /// </summary>
        public const string mitarbeiter = "Mitarbeiter";
        public const string maschinen = "Maschinen";
        /// <summary>
        /// This value is only compared with Art and never appears in SQL, so its spelling matters
        /// only for that comparison.
        /// </summary>
        public const string arbeitsplaetze = "Arbeitspätze";
        /// <summary>
        /// Label used for the shift with ID 1 on employee and machine rows, in place of the first
        /// letter of its name.
        /// </summary>
        private const char standardSchichtBezeichnung = '0';
        /// <summary>
        /// Selects which absence query AbwesenheitLaden runs. Arbeitsplatz matches no case there,
        /// so it yields an empty list.
        /// </summary>
        private enum RessourcenTyp {Personal, Maschine, Arbeitsplatz};
        
		/// <summary>
		/// Taken from User.Current at construction. The queries in AbfrageBeginnen and
		/// AbwesenheitLaden go through dbConn, while CreateFarbe and both SetAuftragColor overloads
		/// read the connection from User.Current again.
		/// </summary>
		private User user = null;
		private DB_Connection dbConn = null;
        private bool isnew = false;
        private bool modified = false;
        /// <summary>
        /// Replaced, not merged, at the end of every AbfrageBeginnen call. It holds one
        /// EinsatzHilfsObj per resource group, in the same order as the returned list.
        /// </summary>
        private ArrayList arrHilfsEinsatzObj = new ArrayList();

        public ArrayList ArrHilfsEinsatzObj
        {
            get { return arrHilfsEinsatzObj;}
            set { arrHilfsEinsatzObj = value;}
        }

		/// <summary>
		/// Requires User.Current to be set before construction, since both fields are read from it
		/// here.
		/// </summary>
		public EinsatzplanungListe()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
  		}

        /// <summary>
        /// Returns a list of groups, each an ArrayList of EinsatzplanungObj rows for one resource
        /// in query order. Art picks the resource kind, search filters by name, strukturTypID
        /// narrows machines to one sub-type, and orderArt picks the sort order. As a side effect it
        /// replaces ArrHilfsEinsatzObj with the helper objects built from the same rows.
        /// </summary>
        public ArrayList AbfrageBeginnen(string search, string Art, int strukturTypID, string orderArt)
        {
            ArrayList list = new ArrayList();
            ArrayList list1 = new ArrayList();
            ArrayList arrHilfsObjects = new ArrayList();
            // A single helper object is filled while one group is walked. It is handed over and
            // replaced on that group's last row.
            EinsatzHilfsObj hObj = new EinsatzHilfsObj();
            ArrayList abObj = new ArrayList(); 
            // ID of the group currently being filled while rows are read.
            int nummer = 0;
            string searchsql = "";
            string strSQL = "";
            string strOrderSQL = "";
            string strStrukturTyp = "";
            // Start week of the current history set. It is reset to 0 for each new set and stays 0
            // when none of that set's rows uses the starting shift.
            int einsatzNummer = 0;
            bool isset = false;

            // An empty search term is turned into the wildcard so the search clause built by
            // SucheToolkit still matches everything.
            if (search == "")
            {
                search = "*";
            }

            // Every query ends with "AND ", so the clause added by SucheToolkit must always supply
            // the final condition; otherwise the SQL is incomplete.
            if (Art == arbeitsplaetze)
            {
                // Workstation query. BetriebsKal1 supplies the name of the set's starting shift,
                // and BetriebsKal2 supplies the shift of each model day together with its
                // holiday-work flag. Employees and temporary workers are joined through the set ID
                // to supply names. Because the WHERE clause compares columns of the left-joined
                // tables, a workstation without a history set yields no rows at all.
                strSQL = @"SELECT Arbeitsplaetze.ArbeitsplatzID as ID, Arbeitsplaetze.Nummer, Arbeitsplaetze.aBezeichnung, " 
                    +"SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, "
                    +"SchichtModellHistorySet.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Color, " 
                    +"SchichtModell.aBezeichnung, SchichtModell.SchichtModellID,  ModellAufbau.SchichtID, Personal.avname AS pVName, " 
                    +"Personal.aname AS pName, Leiharbeiter.avname AS lVName,Leiharbeiter.aname As lName, BetriebsKal2.arbeitfeiertag, " 
                    +"ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, " 
                    +"SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl " 
                    +" FROM Arbeitsplaetze " 
                    +" LEFT JOIN SchichtModellHistorySet ON Arbeitsplaetze.ArbeitsplatzID = " 
                    +" SchichtModellHistorySet.ArbeitsplatzID " 
                    +" LEFT JOIN "  
                    +" SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " 
                    +" LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID "
                    +" LEFT JOIN Personal ON Personal.SchichtModellSetID = " 
                    +" SchichtModellHistorySet.SchichtModellSetID " 
                    +" LEFT JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID = " 
                    +" SchichtModellHistorySet.SchichtModellSetID, " 
                    +" Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 " 
                    +" WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " 
                    +" AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID "
                    +" AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND ";

                // Only "", "asc" and "desc" set an ORDER BY; any other value leaves it empty, and
                // the row grouping below then depends on the database's unordered output.
                if (orderArt == "")
                {
                    // Default order is by workstation number, then entry date, then week and
                    // weekday, so each set's rows arrive in model order.
                    strOrderSQL = " ORDER BY Arbeitsplaetze.Nummer, " 
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";
                }

                if (orderArt == "asc")
                {
                    strOrderSQL = " ORDER BY Arbeitsplaetze.aBezeichnung, " 
                        + " Arbeitsplaetze.ArbeitsplatzID, " 
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";
                }   

                if (orderArt == "desc")
                {
                    strOrderSQL = " ORDER BY Arbeitsplaetze.aBezeichnung desc, " 
                        + " Arbeitsplaetze.ArbeitsplatzID, " 
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";
                }     

                // Returns an empty list for workstations, so their helper objects never get
                // absences.
                abObj = this.AbwesenheitLaden(RessourcenTyp.Arbeitsplatz);
                // The search term is matched against the workstation name only.
                searchsql += SucheToolkit.GetSuchString( new string[] {"Arbeitsplaetze.aBezeichnung"}, search);
            }

            if (Art == mitarbeiter)
            {
                // Employee query. Besides the set data it reads the employee's own entry and exit
                // dates. It keeps only active employees with PersID greater than 1; the number 1
                // is concatenated into the SQL text as "1".
                strSQL = "SELECT Personal.PersID as ID, Personal.avname, Personal.aname, "
                    +"Personal.dateEintritt as RessEintrittsdatum, Personal.dateAustritt as RessAustrittsdatum, " 
                    +"Personal.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Color, "         
                    +"SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, BetriebsKal2.aBezeichnung as SchichtART, "         
                    +"BetriebsKal2.arbeitfeiertag, ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, " 
                    +"SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, "   
                    +"SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl " 
                    +" FROM Personal " 
                    +" LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID = "
                    +" SchichtModellHistorySet.SchichtModellSetID " 
                    + " LEFT JOIN " 
                    +" SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " 
                    +" LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID, " 
                    +" Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 " 
                    +" WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " 
                    +" AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID " 
                    +" AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID " 
                    +" AND Personal.PersID > " + 1
                    +" AND Personal.bMitarbeiternochaktiv = 1 AND ";
                    

                if (orderArt == "")
                {
                    strOrderSQL = " ORDER BY Personal.persID, "
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";                
                }
               
                if (orderArt == "asc")
                {
                    // Sorting by the concatenated first and last name, then by PersID, keeps two
                    // people with the same name in separate groups.
                    strOrderSQL = " ORDER BY CONCAT(Personal.avname,Personal.aname), "
                        + " Personal.persID, "
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";
                }     
           
                if (orderArt == "desc")
                {
                    strOrderSQL = " ORDER BY CONCAT(Personal.avname,Personal.aname) desc, "
                        + " Personal.persID, "
                        + " SchichtModellHistorySet.Eintrittsdatum, " 
                        + " ModellAufbau.WochenNummer, " 
                        + " ModellAufbau.WochenTag ";
                }     

                // Holidays and sick leave of all employees, matched to groups later by PersID.
                abObj = this.AbwesenheitLaden(RessourcenTyp.Personal);
                
                // The search term is matched against first and last name.
                searchsql += SucheToolkit.GetSuchString( new string[] {"aVName", "aName"}, search );
            }

            if (Art == maschinen)
            {
                // Machine query. The machine name comes from Ressourcenheader through a left join,
                // so a machine without a header row gets an empty or null name while its schedule
                // is still read.
                strSQL = "SELECT Maschine.maschinenID as ID, Ressourcenheader.aBezeichnung as Bezeichnung, Maschine.SchichtModellSetID, " 
                    +"SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, " 
                    +"BetriebsKal2.aBezeichnung as SchichtART, BetriebsKal2.arbeitfeiertag, "
                    +"ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, SchichtModellHistorySet.Eintrittsdatum, "
                    +"SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.Color, SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, "
                    +"BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl "
                    +"FROM Maschine "
                    +"LEFT JOIN SchichtModellHistorySet ON Maschine.SchichtModellSetID = " 
                    +" SchichtModellHistorySet.SchichtModellSetID "
                    +"LEFT JOIN "  
                    +" SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID "
                    +"LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID " 
                    +"LEFT JOIN Ressourcenheader ON Maschine.Ressourcenheaderid = Ressourcenheader.Ressourcenheaderid, " 
                    +"Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 " 
                    +"WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " 
                    +"AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID " 
                    +"AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND ";

                // The structure-type filter is added only for a nonzero ID, so 0 means all machine
                // sub-types.
                strStrukturTyp = " Maschine.UnterTypID = " + strukturTypID + " AND ";

                if (orderArt == "")
                {
                    // Default order for machines is by machine ID, then entry date, then week and
                    // weekday.
                    strOrderSQL = " ORDER BY Maschine.maschinenID, " 
                        +"SchichtModellHistorySet.Eintrittsdatum, " 
                        +"ModellAufbau.WochenNummer, " 
                        +"ModellAufbau.WochenTag ";
                }
                if (orderArt == "asc")
                {
                    strOrderSQL = " ORDER BY Ressourcenheader.aBezeichnung, " 
                        + "Maschine.maschinenID, " 
                        + "SchichtModellHistorySet.Eintrittsdatum, " 
                        + "ModellAufbau.WochenNummer, " 
                        + "ModellAufbau.WochenTag ";
                }     

                if (orderArt == "desc")
                {
                    strOrderSQL = " ORDER BY Ressourcenheader.aBezeichnung desc, " 
                        + "Maschine.maschinenID, " 
                        + "SchichtModellHistorySet.Eintrittsdatum, " 
                        + "ModellAufbau.WochenNummer, " 
                        + "ModellAufbau.WochenTag ";
                }   
                // Outage reports for machines, keyed by machine ID.
                abObj = this.AbwesenheitLaden(RessourcenTyp.Maschine);
                if (strukturTypID != 0)
                {
                    searchsql += strStrukturTyp;
                }
                
                searchsql += SucheToolkit.GetSuchString( new string[] {"Ressourcenheader.aBezeichnung"}, search );
            }
                        
            // The SQL text is the base query, then the optional sub-type filter, then the search
            // condition that completes the trailing "AND", then the sort clause.
            IDataReaderEx dr = this.dbConn.getResultReaderEx(strSQL + searchsql + strOrderSQL);
            try
            {
                // Each row describes one day of one week of a shift model within one history set
                // of one resource.
                while (dr.Read())
                {
                    EinsatzplanungObj eObj = new EinsatzplanungObj();
                    // The employee name is "first last", or just the last name when no first name
                    // is stored.
                    if (Art == mitarbeiter)
                    {
                        if (dr.GetString("avname") != "")
                        {
                            eObj.Bezeichnung = dr.GetString("avname") + " " + dr.GetString("aname");
                        }
                        else
                        {
                            eObj.Bezeichnung = dr.GetString("aname");
                        }
                        eObj.RessEintrittsdatum = dr.GetFenvitoDate("RessEintrittsdatum");
                        eObj.RessAustrittsdatum = dr.GetFenvitoDate("RessAustrittsdatum");
                    }
              
                    if (Art == maschinen)
                    {
                        eObj.Bezeichnung = dr.GetString("Bezeichnung");
                    }

                    // Employees and machines share this mapping; workstations use their own block
                    // below.
                    if (Art == maschinen || Art == mitarbeiter)
                    {
                        eObj.ID = dr.GetInt32("ID");
                        eObj.SchichtID = dr.GetInt32("SchichtID");
                        // The shift label is the first letter of the shift name, or empty when
                        // there is no name.
                        eObj.SchichtBezeichnung = dr.GetString("SchichtART") != null && dr.GetString("SchichtART").Length > 0 ? dr.GetString("SchichtART").Substring(0, 1) : "";
                        eObj.SchichtModellID = dr.GetInt32("SchichtModellID");
                        eObj.SchichtModellSetID = dr.GetInt32("SchichtModellSetID");
                        eObj.SchichtModellHistorySetID = dr.GetInt32("SchichtModellHistorySetID");
                        eObj.WoNummer = dr.GetInt32("WoNummer");
                        // WoAnzahl is read with GetNullsafeInt, unlike the other integer columns.
                        eObj.WoAnzahl = dr.GetNullsafeInt("WoAnzahl");
                        eObj.WoTag = dr.GetInt32("WoTag");
                        eObj.BeginWithSchichtID = dr.GetInt32("BeginWITH_SchichtID");
                        eObj.BeginWithSchichtBezeichnung = dr.GetString("BeginWITH");
                        // AbDatum and BisDatum are the history set's own validity dates. For
                        // employees, the resource dates come from the Personal row instead.
                        eObj.AbDatum = dr.GetDateTime("Eintrittsdatum");
                        eObj.BisDatum = dr.GetFenvitoDate("Austrittsdatum");
                        eObj.ArbeitAnFeiertage = dr.GetBoolean("ArbeitFeiertag");
                        // Shift ID 1 always gets the standard label, overriding the letter taken
                        // from its name.
                        if (eObj.SchichtID == 1)
                        {
                            eObj.SchichtBezeichnung = EinsatzplanungListe.standardSchichtBezeichnung.ToString();
                        }
                        // The full shift name becomes the start of the tooltip.
                        eObj.SchichtVollBezeichnung = dr.GetString("SchichtART");
                        // A stored colour of 0 means no colour yet. CreateFarbe assigns one and
                        // saves it, so later loads reuse the same colour.
                        if (dr.GetInt32("Color") == 0)
                        {
                            eObj.Color = CreateFarbe(eObj.SchichtModellHistorySetID);
                        }
                        else
                        {
                            eObj.Color = Color.FromArgb(dr.GetInt32("Color"));
                        }
                        eObj.ToolTipText = eObj.SchichtVollBezeichnung;
                        // The date range in the tooltip is added only when an entry date exists.
                        // For machines these dates are never read, so the tooltip stays the bare
                        // shift name.
                        if (eObj.RessEintrittsdatum != null && eObj.RessAustrittsdatum != null)
                        {
                            // Example: a shift named "Spät", with dates 01.02 and 30.06, gives
                            // "Spät", a line break, then "von 01.02  bis 30.06" in the user's
                            // language and short date format.
                            eObj.ToolTipText += Sprachtools.Translate("\nvon {0}  bis {1}", eObj.RessEintrittsdatum.Date.ToShortDateString(), eObj.RessAustrittsdatum.Date.ToShortDateString());
                        }
                        if (eObj.RessEintrittsdatum != null && eObj.RessAustrittsdatum == null)
                        {
                            eObj.ToolTipText += Sprachtools.Translate("\nab {0}", eObj.RessEintrittsdatum.Date.ToShortDateString());
                        }
                    }

                    // Workstations take their resource dates from the history set's entry and exit
                    // dates, so their tooltips show the set's validity rather than an employee's
                    // employment.
                    if (Art == arbeitsplaetze)
                    {
                        eObj.Bezeichnung = dr.GetString("aBezeichnung");
                        eObj.RessEintrittsdatum = dr.GetFenvitoDate("Eintrittsdatum");
                        eObj.RessAustrittsdatum = dr.GetFenvitoDate("Austrittsdatum");
                        // Collects one capital letter from each non-empty name part.
                        string initialen = "";
                        // For workstations the short label is built from the initials of the
                        // assigned employee and temporary worker. Example: "Max" and "Muster" give
                        // "MM".
                        if (dr.GetString("pVName") !=null && dr.GetString("pVName").Length > 0)
                        {
                            eObj.SchichtVollBezeichnung += dr.GetString("pVName");
                            initialen += dr.GetString("pVName").Substring(0, 1).ToUpper();
                        }
                        if (dr.GetString("pName") !=null && dr.GetString("pName").Length > 0)
                        {
                            eObj.SchichtVollBezeichnung += " " + dr.GetString("pName");
                            initialen += dr.GetString("pName").Substring(0, 1).ToUpper();
                        }
                        if (dr.GetString("lVName") !=null && dr.GetString("lVName").Length > 0)
                        {
                            // A space is added before the temporary worker's first name only when
                            // text already exists, so a workstation with only a temporary worker
                            // gets no leading space.
                            eObj.SchichtVollBezeichnung += (eObj.SchichtVollBezeichnung != null && eObj.SchichtVollBezeichnung.Length > 0 ? " " : "") + dr.GetString("lVName");
                            initialen += dr.GetString("lVName").Substring(0, 1).ToUpper();
                        }
                        if (dr.GetString("lName") !=null && dr.GetString("lName").Length > 0)
                        {
                            eObj.SchichtVollBezeichnung += " " + dr.GetString("lName");
                            initialen += dr.GetString("lName").Substring(0, 1).ToUpper();
                        }
                        // For workstations the short label is always these initials; the shift 1
                        // override applied to employees and machines does not happen here.
                        eObj.SchichtBezeichnung = initialen;
                        eObj.ID = dr.GetInt32("ID"); 
                        // The remaining fields are mapped exactly as in the employee and machine
                        // branch.
                        eObj.SchichtID = dr.GetInt32("SchichtID"); 
                        eObj.SchichtModellID = dr.GetInt32("SchichtModellID");
                        eObj.SchichtModellSetID = dr.GetInt32("SchichtModellSetID");
                        eObj.SchichtModellHistorySetID = dr.GetInt32("SchichtModellHistorySetID");
                        eObj.WoNummer = dr.GetInt32("WoNummer");
                        eObj.WoAnzahl = dr.GetNullsafeInt("WoAnzahl");
                        eObj.WoTag = dr.GetInt32("WoTag");
                        eObj.BeginWithSchichtID = dr.GetInt32("BeginWITH_SchichtID");
                        eObj.BeginWithSchichtBezeichnung = dr.GetString("BeginWITH");
                        eObj.AbDatum = dr.GetDateTime("Eintrittsdatum");
                        eObj.BisDatum = dr.GetFenvitoDate("Austrittsdatum");
                        eObj.ArbeitAnFeiertage = dr.GetBoolean("ArbeitFeiertag");
                        // Same colour handling as above: a missing colour is created and stored
                        // once.
                        if (dr.GetInt32("Color") == 0)
                        {
                            eObj.Color = CreateFarbe(eObj.SchichtModellHistorySetID);
                        }
                        else
                        {
                            eObj.Color = Color.FromArgb(dr.GetInt32("Color"));
                        }
                        eObj.ToolTipText = eObj.SchichtVollBezeichnung;
                        if (eObj.RessEintrittsdatum != null && eObj.RessAustrittsdatum != null)
                        {
                            eObj.ToolTipText += Sprachtools.Translate("\nvon {0}  bis {1}", eObj.RessEintrittsdatum.Date.ToShortDateString(), eObj.RessAustrittsdatum.Date.ToShortDateString());
                        }
                        if (eObj.RessEintrittsdatum != null && eObj.RessAustrittsdatum == null)
                        {
                            eObj.ToolTipText += Sprachtools.Translate("\nab {0}", eObj.RessEintrittsdatum.Date.ToShortDateString());
                        }
                    }

                    // The first row fixes the starting group ID; without this flag an ID of 0 in
                    // the first row would not open a group. Grouping relies on the ORDER BY
                    // keeping all rows of one resource together, so every sort variant lists the
                    // resource ID right after the name.
                    if (!isset)
                    {
                        // Starts the running group with the ID of the first row.
                        nummer = dr.GetInt32("ID");
                        isset = true;
                    }
                    // Rows with the same ID as the running group are appended; a change of ID
                    // closes the current group and starts a new one. Example: IDs 4,4,7 give two
                    // groups, [4,4] and [7].
                    if (nummer == eObj.ID)
                    {
                        list1.Add(eObj);
                    }
                    else
                    {
                        list.Add(list1);
                        list1 = new ArrayList();
                        list1.Add(eObj);
                        nummer = eObj.ID;
                    }
                }
                // Closes the last group. When the reader returns no rows, this still adds one
                // empty group, so the result always holds at least one list.
                list.Add(list1);
            }
            finally
            {
                // The reader is closed in finally, so it is released even when reading or mapping
                // a row throws.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
             }

            // Kept across all resources. A set ID that repeats at the start of the next resource
            // would not reset the offset.
            int schichtModellHistoryId=0;
            // Second pass. Each group is walked row by row to build one helper object per
            // resource.
            foreach (ArrayList al in list)
            {
                // Row position within the current resource group. It is advanced once per row at
                // the end of the loop.
                int startwert = 0;
                int startwertEinzel = 0;
                // Marks whether the starting shift has already been found in the current history
                // set, so only its first matching row sets the start week.
                bool startGefunden = false;
                for (int i = 0; i < al.Count; i++)
                {
                    EinsatzplanungObj eObj = (EinsatzplanungObj)al[i];
                    // The week number of the first row of each history set whose shift equals the
                    // starting shift becomes the start week of that set's entry, which is added on
                    // the set's last row. The search starts again with each new set.
                    if (i == 0 || ((EinsatzplanungObj)al[i - 1]).SchichtModellHistorySetID != eObj.SchichtModellHistorySetID)
                    {
                        startGefunden = false;
                        einsatzNummer = 0;
                    }
                    // Example: if the set starts with shift 5 and rows with shift 5 appear in
                    // weeks 2 and 3, the start week is 2.
                    if (eObj.BeginWithSchichtID == eObj.SchichtID && !startGefunden)
                    {
                        einsatzNummer = eObj.WoNummer;
                        startGefunden = true;
                    }
                    // A new entry is created for every row but kept only on the last row of its
                    // set. At that point it carries the start week found within that set.
                    SchichtModellHistorySet sModelHis = new SchichtModellHistorySet();
                    sModelHis.BeginWithWoNummer = einsatzNummer;
                    sModelHis.WoAnzahl = eObj.WoAnzahl;
                    sModelHis.Eintrittsdatum = eObj.AbDatum;
                    sModelHis.Austrittsdatum = eObj.BisDatum;
                    sModelHis.SchichtModellHistoryID = eObj.SchichtModellHistorySetID;
                    // These values are overwritten on every row, so the helper ends up with the
                    // values of its group's last row.
                    hObj.RessEintrittsdatum = eObj.RessEintrittsdatum;
                    hObj.RessAustrittsdatum = eObj.RessAustrittsdatum;

                    // A new history set begins here. startwertEinzel stores the row position
                    // within the resource where that set starts, so each history entry records the
                    // offset of its first row. Example: rows of sets 10,10,12 give offsets 0 and
                    // 2.
                    if (schichtModellHistoryId!=eObj.SchichtModellHistorySetID)
                    {
                        startwertEinzel=startwert;
                        schichtModellHistoryId=eObj.SchichtModellHistorySetID;
                    }

                    // Only the last row of each history set adds an entry, so one entry is
                    // produced per set and not per row.
                    if (i + 1 < al.Count && sModelHis.SchichtModellHistoryID != ((EinsatzplanungObj)al[i + 1]).SchichtModellHistorySetID)
                    {
                        // Reached when the next row belongs to a different set, which ends the
                        // current set inside the group.
                        sModelHis.FirstRecordsNr = startwertEinzel;
                        hObj.ArrHistorySet.Add(sModelHis);
                    }
                    else if (i + 1 == al.Count)
                    {
                        sModelHis.FirstRecordsNr = startwertEinzel;
                        // Absences are attached only once per resource, when its last row is
                        // reached, and are matched by ID. For machines both sides hold the machine
                        // ID.
                        foreach (AbwesenheitObj abObj1 in abObj)
                        {
                            // Absences are compared with every resource's ID. A resource with no
                            // matching absences keeps an empty absence list.
                            if (eObj.ID == abObj1.ID)
                            {
                                hObj.ArrAbwesenheit.Add(abObj1);
                            }
                        }
                        hObj.ArrHistorySet.Add(sModelHis);

                    }

                    // On the last row of a group the helper object is finished and replaced, so
                    // the next resource starts with empty history and absence lists.
                    if (i == al.Count - 1)
                    {
                        // The helper takes the ID of the group's last row. Because groups split on
                        // ID, this is the ID of all rows in the group.
                        hObj.ID = eObj.ID;
                        arrHilfsObjects.Add(hObj);
                        hObj = new EinsatzHilfsObj();
                    }
                    
                    startwert++;
                }
            }
            // Exposes the helper objects through ArrHilfsEinsatzObj. Index i there belongs to
            // group i of the returned list.
            arrHilfsEinsatzObj = arrHilfsObjects;
            // The returned groups always hold at least one list, as noted where the last group is
            // closed.
            return list;
        }
        
        /// <summary>
        /// Loads absences per resource type: holidays and sick leave for personnel, outage reports
        /// for machines. Workstations get an empty list. All rows are read, with no date filter.
        /// </summary>
        private ArrayList AbwesenheitLaden(RessourcenTyp rTyp)
        {
            // Filled according to rTyp and returned as is; no absence query runs for workstations.
            ArrayList abObj = new ArrayList();

            switch (rTyp)
            {
            case RessourcenTyp.Personal:
                {
                    // Every holiday row becomes an absence of type Urlaub, keyed by PersID.
                    string strSQL = "SELECT PersID, dateVon, dateBis FROM urlaub ORDER BY PersID, dateVon";
                    IDataReaderEx dr = this.dbConn.getResultReaderEx(strSQL);
                    try
                    {
                        while (dr.Read())
                        {
                            AbwesenheitObj hObj = new AbwesenheitObj();
                            hObj.ID = dr.GetInt32("PersID");
                            hObj.AbwesenheitVon = dr.GetFenvitoDate("dateVon");
                            hObj.AbwesenheitBis = dr.GetFenvitoDate("dateBis");
                            hObj.AbwesenheitArt = AbwesenheitsTyp.Urlaub;
                            abObj.Add(hObj);
                        }
                    }
                    finally
                    {
                        if (dr != null)
                        {
                            dr.Close();
                            dr.Dispose();
                        }
                    }
                    // Sick-leave rows are appended after all holidays. The list is therefore
                    // ordered by type first, then by person and start date within each type.
                    strSQL = "SELECT PersID, dateKrankVon, dateKrankBis FROM krankmeldungen ORDER BY PersID, dateKrankVon";
					IDataReaderEx dr1 = this.dbConn.getResultReaderEx(strSQL);
					try
					{
						while(dr1.Read())
						{
							AbwesenheitObj hObj = new AbwesenheitObj();
							hObj.ID = dr1.GetInt32("PersID");
							hObj.AbwesenheitVon = dr1.GetFenvitoDate("dateKrankVon");
							hObj.AbwesenheitBis = dr1.GetFenvitoDate("dateKrankBis");
                            hObj.AbwesenheitArt = AbwesenheitsTyp.Krank;
							abObj.Add(hObj);
						}
					}
					finally
					{
						if(dr1 != null) { dr1.Close(); dr1.Dispose(); }
					}
                    break;
                }
            case RessourcenTyp.Maschine:
                {
                    // Machine reports are linked to machines through the shared resource header
                    // ID. The report's own type is mapped with AbwesenheitsTyp.GetByID.
                    string strSQL = "SELECT Maschine.maschinenID AS maschinenID, maschinenmeldung.datetimeVon, maschinenmeldung.datetimeBis, maschinenmeldung.eTyp FROM maschinenmeldung INNER JOIN Maschine ON Maschine.Ressourcenheaderid = maschinenmeldung.RessourcenHeaderID ORDER BY Maschine.maschinenID, maschinenmeldung.datetimeVon";
                    IDataReaderEx dr = this.dbConn.getResultReaderEx(strSQL);
                    try
                    {
                        while (dr.Read())
                        {
                            AbwesenheitObj hObj = new AbwesenheitObj();
                            hObj.ID = dr.GetInt32("maschinenID");
                            hObj.AbwesenheitVon = dr.GetFenvitoDate("datetimeVon");
                            hObj.AbwesenheitBis = dr.GetFenvitoDate("datetimeBis");
                            hObj.AbwesenheitArt = AbwesenheitsTyp.GetByID(dr.GetInt32("eTyp"));
                            abObj.Add(hObj);
                        }
                    }
                    finally
                    {
                        if (dr != null)
                        {
                            dr.Close();
                            dr.Dispose();
                        }
                    }
                    break;
                }
            }

            return abObj;
        }
        
		/// <summary>
		/// Always 0; this list is not tied to one record.
		/// </summary>
		public int ID
		{
			get{ return 0;}
		}

		/// <summary>
		/// The only interface state that a caller can both set and read.
		/// </summary>
		public bool IsNew
		{
            get { return isnew; }
            set { isnew = value; } 
		}

		/// <summary>
		/// Always reports true.
		/// </summary>
		public bool Deleted
		{
			get{ return true;}
		}

		/// <summary>
		/// Becomes true only through SetModified; nothing in this class resets it.
		/// </summary>
		public bool Modified
		{
            get { return modified; }
        }

        public void SetModified()
        {
            this.modified = true;
        }

		/// <summary>
		/// Always reports true, as QueryEditmode does.
		/// </summary>
		public bool Editiermodus
		{
			get{ return true;}
		}

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Reject()
        {
        }

		/// <summary>
		/// Always grants edit mode without checking a lock.
		/// </summary>
		public bool QueryEditmode()
		{
			return true;
		}

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void LeaveEditmode()
        {
        }

		/// <summary>
		/// Does nothing; no data of this list is written here.
		/// </summary>
		public void Save()
		{
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public void Delete()
		{
		}

        /// <summary>
        /// Reads the colour again from the database before picking a random one, so a colour
        /// already saved for this set is reused. Each component lies in 0..254, because the upper
        /// bound of Random.Next is exclusive.
        /// </summary>
        private Color CreateFarbe(int id)
        {
            Color newcolor;
            // Reads the colour as text from the history set with this ID.
            string color = User.Current.Datenbankverbindung.gettext("select color from schichtmodellhistoryset where schichtmodellhistorysetID = " + id);
            if (Convert.ToInt32(color) == 0)
            {
                // A new Random is created on each call and seeded from the clock, so sets coloured
                // in quick succession can get the same colour.
                Random random = new Random();
                // Example: Next(0, 255) returns 0 to 254, so pure white (255,255,255) is never
                // produced.
                newcolor = Color.FromArgb(random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
                // Stores the colour only if the row still has none, through the ID-based overload.
                SetAuftragColor(id, newcolor);
            }
            else
            {
                // The stored value is an ARGB integer, as written by Color.ToArgb in
                // SetAuftragColor.
                newcolor = Color.FromArgb(Convert.ToInt32(color));
            } 
            return newcolor;
        }

        /// <summary>
        /// Changes every history set that has the old colour to the new one. When both colours are
        /// equal, all sets that have no colour yet (0) get it.
        /// </summary>
        public static void SetAuftragColor(Color color, Color newcolor)
        {
            try
            {
                if (color != newcolor)
                {
                    // Colours are compared and stored as ARGB integers, so every set whose stored
                    // value equals the old colour is updated at once.
                    User.Current.Datenbankverbindung.nonquery("UPDATE schichtmodellhistoryset SET color = " + newcolor.ToArgb() + " WHERE color = " + color.ToArgb());
                }
                else
                {
                    // With equal colours, only sets that still have colour 0 are updated.
                    User.Current.Datenbankverbindung.nonquery("UPDATE schichtmodellhistoryset SET color = " + newcolor.ToArgb() + " WHERE color = " + 0);
                }
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }

        /// <summary>
        /// Sets a colour for one history set only while it has none, so an existing colour is never
        /// overwritten.
        /// </summary>
        public static void SetAuftragColor(int id, Color newcolor)
        {
            try
            {
                // Both the ID and the colour 0 condition must hold, so the update affects at most
                // the rows of that one set and only while they have no colour.
                User.Current.Datenbankverbindung.nonquery("UPDATE schichtmodellhistoryset SET color = " + newcolor.ToArgb() + " WHERE color = " + 0 + " and schichtmodellhistorysetID = " + id);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
    }
}
