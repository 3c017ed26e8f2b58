/*
 * Reserves one licence of a given type for a user: it picks a program number for that type, logs
 * into the dongle for it and records the seat in the Aktive_Lizenzen table. A seat is counted as
 * occupied while its dateAlive is under 600 seconds old, so Alive_Ping, SuspendAll and ResumeAll
 * keep rows current and Release deletes them. The dongle handle, program number and SQL conditions
 * are fixed at construction. Later calls either forward to Dongle with that handle or return
 * fallback values when construction failed. A program number of 0xFFFFFFFF marks an invalid or
 * released licence.
 */
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace CallaTia
{
    public sealed class Lizenz
    {
        /// <summary>
        /// The LinkDemand requires any caller that binds to this constructor to come from an
        /// assembly signed with pubKey. The stack checks below then also restrict which methods may
        /// call it.
        /// </summary>
        [System.Security.Permissions.StrongNameIdentityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand, PublicKey = pubKey)]
        internal Lizenz(Benutzerverwaltung.I_User User, DB_Connection DbConn,
        LizenzTyp lzt, string StationKey)
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            bool bTrace1 = false;
            try
            {
                // Frame 1 is the direct caller. GetFrame past the stack's depth leads to an
                // exception, which the catch turns into an early return with the licence left
                // invalid.
                System.Diagnostics.StackFrame sf = st.GetFrame(1);
                System.Reflection.MethodBase mb = sf.GetMethod();
                if (mb.Name != "_OpenLicense")
                {
                    System.Diagnostics.Trace.WriteLineIf(
                        bTrace1, "Method1->" + mb.Name);
                    // When the constructor is reached through reflection, frames 5 to 20 are
                    // searched for the _OpenLicense_, _OpenLicense and OpenLicense methods.
                    // iCallCnt multiplies the indexes of the frames where they are found, stopping
                    // at OpenLicense, and only three fixed products let construction go on.
                    if (mb.Name == "_InvokeMethodFast" && mb.ReflectedType.ToString()
                        == "System.RuntimeMethodHandle")
                    {
                        int iCallCnt = 1;
                        for (int frame = 5; frame < 21; frame++)
                        {
                            sf = st.GetFrame(frame);
                            mb = sf.GetMethod();
                            if (mb.Name == "_OpenLicense_")
                            {
                                iCallCnt *= frame;
                                System.Diagnostics.Trace.WriteLineIf(
                                    bTrace1, "Method" + frame + "->" + mb.Name);
                            }
                            else if (mb.Name == "_OpenLicense")
                            {
                                iCallCnt *= frame;
                                System.Diagnostics.Trace.WriteLineIf(
                                    bTrace1, "Method" + frame + "->" + mb.Name);
                            }
                            else if (mb.Name == "OpenLicense")
                            {
                                iCallCnt *= frame;
                                System.Diagnostics.Trace.WriteLineIf(
                                    bTrace1, "Method" + frame + "->" + mb.Name);
                                break;
                            }
                        }
                        if (iCallCnt != 5 * 126 && iCallCnt != 6 * 187 
                            && iCallCnt != 7 * 260) return;
                    }
                    else return;
                }
                // mb is the direct caller or, in the reflection case, the last frame examined. Its
                // reflected type must be CallaTia.Lizenzen.
                if (mb.ReflectedType.ToString() != "CallaTia.Lizenzen") return;
            }
            catch
            {
                return;
            }
            user = User;
            dbc = DbConn;
            // If the user is missing or the connection is not open, nothing is reserved and progNr
            // stays 0xFFFFFFFF, so bValid is false.
            if (user == null || dbc == null || dbc.State != System.Data.ConnectionState.Open)
                return;
            if (user.MandantOffline)
            {
                Lizenzen.HASP_LicenseStatus = LizenzStatus.MandantOffline;
                progNr = 0xFFFFFFFF;
                return;
            }
            lizTyp = lzt;
            // This is the default program for the type, e.g. 0x020015 & 0x7F = 0x15 = 21. It is
            // used only when no earlier seat or free program is found.
            progNr = (uint)lzt & 0x7F;
            bool bExist = false;

            // Condition 1 matches this station's seat for this type, tenant database and user.
            // Condition 2 matches this connection's seat for this type, and condition 3 matches
            // every seat of this connection. StationKey and user.Database are put into the quoted
            // text as they are.
            sql_condition1 = " LizenzCode=" + (int)lzt
                + " AND UID='" + StationKey + "' AND aMandant='" + user.Database
                + "' AND UserID=" + user.ID;
            sql_condition2 = " LizenzCode=" + (int)lzt + " AND MandConnID=" + user.VerbindungsID;
            sql_condition3 = " MandConnID=" + user.VerbindungsID;

            using (DataReaderEx dRd = dbc.getResultReaderEx(
                "SELECT Programm,dateAktiviert FROM Aktive_Lizenzen WHERE" + sql_condition1))
            {
                // An existing seat keeps its program; if several rows match, the last one read
                // wins.
                while (dRd.Read())
                {
                    progNr = (uint)dRd.GetInt32("Programm");
                    bExist = true;
                }
            }
            if (!bExist)
            {
                // Otherwise it takes the program with the most free licences, counted as its
                // licence total minus the seats alive within the last 600 seconds. Only programs
                // with at least one free licence qualify.
                using (DataReaderEx dRd1 = dbc.getResultReaderEx(
                    "SELECT l.Programm,MAX(l.Lizenzen) - COUNT(a.Programm) as Freie_Lizenzen " +
                    "FROM Lizenzen l LEFT JOIN Aktive_Lizenzen a ON a.Lizenzcode = l.Lizenzcode AND " +
                    "a.Programm = l.Programm AND a.dateAlive > SUBDATE(NOW(),INTERVAL " 
                    + (int)IdleTime.Timeout + " SECOND) WHERE l.Lizenzcode = " + (int)lzt
                    + " GROUP BY l.Programm HAVING Freie_Lizenzen > 0 ORDER BY Freie_Lizenzen DESC"))
                {
                    while (dRd1.Read())
                    {
                        progNr = (uint)dRd1.GetInt32("Programm");
                        break;
                    }
                }
            }
            // At most four programs are tried. Each must map back to this type in Lizenzen.lo
            // before a dongle login is attempted.
            int i = 0; System.Collections.IList col = null;
            do
            {
                object progLiz = Lizenzen.lo[(uint)progNr, 0];
                System.Diagnostics.Trace.WriteLine("ProgNr " + progNr);
                if (progLiz != null && (LizenzTyp)progLiz == lzt)
                {
                    hasp = Dongle.__Login((uint)progNr);
                    if (hasp != null)
                    {
                        bool bRes = true;
                        try
                        {
                            System.Type t1 = hasp.GetType();
                            // The returned handle is accepted only if its type name and its
                            // assembly's public key token match fixed encoded values. On a
                            // mismatch or an exception it logs out and leaves the licence invalid.
                            bRes = string.CompareOrdinal(Convert.ToBase64String(
                                System.Text.Encoding.Default.GetBytes(t1.ToString())), @"WmVwaGlyU2VjdXJpdHkuSEFTUF9ITA==") == 0
                                && string.CompareOrdinal(Convert.ToBase64String(
                                t1.Assembly.GetName().GetPublicKeyToken()), @"xej3iH2Wpj0=") == 0;
                        }
                        catch
                        {
                            bRes = false;
                        }
                        if (!bRes)
                        {
                            System.Diagnostics.Trace.WriteLine("CHECKED: " + bRes, "Lizenzen");
                            try
                            {
                                Dongle.__Logout(hasp);
                            }
                            catch { }
                            progNr = 0xFFFFFFFF;
                            return;
                        }
                    }
                }
                if (hasp == null)
                {
                    // The alternatives are all programs of this type with licences left, other
                    // than the one just tried. They are loaded once and used in order, and the
                    // loop stops when none remain.
                    if (col == null)
                    {
                        col = dbc.getSingleColumn_Raw("SELECT Programm FROM Lizenzen WHERE Lizenzcode=" + 
                            (int)lzt + " AND Programm<>" + progNr + " AND Lizenzen>0");
                    }
                    if (col == null || col.Count <= 0) break;
                    progNr = Convert.ToUInt32(col[0]);
                    col.RemoveAt(0);
                }
                i++;
            } while (hasp == null && i < 4);
            if (hasp != null)
            {
                Dongle.__SetIdleTime(hasp, (int)IdleTime.Login);
                // FOR UPDATE locks the station's existing row while it is checked, so the row is
                // either refreshed in place or a new seat row is inserted.
                string sRes = dbc.gettext("SELECT MandConnID FROM Aktive_Lizenzen WHERE" + sql_condition1 + " FOR UPDATE");
                if (sRes != null)
                {
                    dbc.UpdateValues("Aktive_Lizenzen", sql_condition1,
                        new Parameter("dateAktiviert", user.LoginTime),
                        new Parameter("MandConnID", user.VerbindungsID),
                        new Parameter("dateAlive", dbc.Functions.DateAndTime.ExpressionValue));
                }
                else
                {
                    dbc.InsertValues("Aktive_Lizenzen",
                        new Parameter("LizenzCode", (int)lzt),
                        new Parameter("UID", StationKey),
                        new Parameter("aMandant", user.Database),
                        new Parameter("UserID", user.ID),
                        new Parameter("aUser", user.Username),
                        new Parameter("dateAktiviert", user.LoginTime),
                        new Parameter("MandConnID", user.VerbindungsID),
                        new Parameter("Programm", progNr),
                        new Parameter("dateAlive", dbc.Functions.DateAndTime.ExpressionValue));
                }
                // A new reservation starts with one reference, and Inc_RefCount and Dec_RefCount
                // adjust it from there.
                ref_count = 1;
                return;
            }
            progNr = 0xFFFFFFFF;
        }

        /// <summary>
        /// The finalizer releases a licence that was never logged out and swallows any errors,
        /// since it may run after the connection is gone.
        /// </summary>
        ~Lizenz()
        {
            System.Diagnostics.Trace.WriteLine("dtor Lizenz RefCnt=" + ref_count
                + "  Ausgeloggt=" + loggedOut, "HASP HL");
            if (!loggedOut) try
            {
                Release();
            }
            catch { }
        }

        internal int Inc_RefCount()
        {
            return ++ref_count;
        }
        /// <summary>
        /// The count never drops below zero, and the new value is returned.
        /// </summary>
        internal int Dec_RefCount()
        {
            if (ref_count > 0) ref_count--;
            return ref_count;
        }

        internal bool Release()
        {
            return Release(false);
        }
        /// <summary>
        /// With bNurHASP set on program 0, only the dongle is logged out, and only once per process
        /// through the static Logout0. The database is not touched, and ref_count and progNr keep
        /// their values.
        /// </summary>
        internal bool Release(bool bNurHASP)
        {
            if (hasp != null)
            {
                System.Diagnostics.Trace.WriteLine("Logout " + progNr, "HASP HL");
                if (bNurHASP && progNr == 0)
                {
                    if (!Logout0)
                    {
                        Dongle.__SetIdleTime(hasp, (int)IdleTime.Clean);
                        loggedOut = Dongle.__Logout(hasp);
                        Logout0 = true;
                    }
                    return true;
                }
                // An offline tenant returns here without a dongle logout.
                if (user != null && user.MandantOffline) return true;
                if (dbc.State == System.Data.ConnectionState.Open)
                {
                    string stt = dbc.gettext("SELECT COUNT(*) FROM Aktive_Lizenzen WHERE UID='"
                        + Lizenzen.stationKey + "' AND LizenzCode=" + (int)lizTyp);
                    if (stt != null)
                    {
                        // Only when this is the station's last seat of the type is the dongle idle
                        // time cleared; after that this connection's seat row is deleted.
                        if (Convert.ToInt32(stt) == 1) // nur letzte Lizenz auf dieser Station
                        {
                            Dongle.__SetIdleTime(hasp, (int)IdleTime.Clean);
                        }
                        dbc.DeleteMultipleRows("Aktive_Lizenzen", sql_condition2);
                    }
                }
                loggedOut = Dongle.__Logout(hasp);
            }
            // The reset runs even without a handle, so Release leaves the object invalid whatever
            // state it started in.
            ref_count = 0;
            progNr = 0xFFFFFFFF;
            return true;
        }

        /// <summary>
        /// Returns 0 when no dongle handle is held.
        /// </summary>
        public uint ID
        {
            get
            {
                if (hasp == null) return 0;
                return Dongle.__ID(hasp);
            }
        }

        /// <summary>
        /// Returns -1 when no dongle handle is held.
        /// </summary>
        public int NetType
        {
            get
            {
                if (hasp == null) return -1;
                return Dongle.__NetType(hasp);
            }
        }
        /// <summary>
        /// Returns -1 when no dongle handle is held.
        /// </summary>
        public int LicCount(int Liz_Num)
        {
            if (hasp == null) return -1;
            return Dongle.__LicCount(hasp, Liz_Num);
        }
        /// <summary>
        /// Returns "" when no dongle handle is held.
        /// </summary>
        public string KeyServer
        {
            get
            {
                if (hasp == null) return "";
                return Dongle.__KeyServer(hasp);
            }
        }
        /// <summary>
        /// Returns "" when no dongle handle is held.
        /// </summary>
        public string Owner
        {
            get
            {
                if (hasp == null) return "";
                return Dongle.__Owner(hasp);
            }
        }
        /// <summary>
        /// Returns false when no dongle handle is held; otherwise the check uses the shared
        /// Lizenzen.FeatureReqCode.
        /// </summary>
        public bool CheckExtendedFeature(int FeatureID)
        {
            if (hasp == null) return false;
            return Dongle.__CheckExtendedFeature(hasp, Lizenzen.FeatureReqCode, FeatureID);
        }

        /// <summary>
        /// On a successful ping, the time from the database (the offline variant for offline
        /// tenants) is recorded, and LastPing returns it.
        /// </summary>
        internal bool Ping()
        {
            if (hasp == null) return false;
            else
            {
                bool Result = Dongle.__Ping(hasp);
                if (Result)
                {
                    if (user != null && user.MandantOffline)
                        dtPing = dbc.GetSpecialDateTime();
                    else
                        dtPing = dbc.GetDateTime(true);
                }
                return Result;
            }
        }
        /// <summary>
        /// Stays DateTime.MinValue until a ping has succeeded.
        /// </summary>
        public System.DateTime LastPing
        {
            get
            {
                return dtPing;
            }
        }
        /// <summary>
        /// With bDelOldKeys set, this station's seats idle for more than 600 seconds are removed
        /// first. Refreshing dateAlive for all seats of this connection keeps them counted as
        /// occupied by the free-licence query.
        /// </summary>
        public void Alive_Ping(bool bDelOldKeys)
        {
            if (user != null && user.MandantOffline) return;
            if (dbc.State == System.Data.ConnectionState.Open)
            {
                if (bDelOldKeys)
                {
                    dbc.nonquery("DELETE FROM Aktive_Lizenzen WHERE UID='" + Lizenzen.StationKey 
                        + "' AND (UNIX_TIMESTAMP(NOW()) - UNIX_TIMESTAMP(dateAlive)) > " 
                        + (int)IdleTime.Timeout);
                }
                dbc.nonquery("UPDATE Aktive_Lizenzen SET dateAlive=NOW() WHERE"
                    + sql_condition3);
            }
        }
        /// <summary>
        /// Moves dateAlive of this connection's seats seven days ahead, so that neither the
        /// 600-second cleanup nor the free-licence count treats them as abandoned.
        /// </summary>
        internal void SuspendAll()
        {
            if (user != null && user.MandantOffline) return;
            if (dbc.State == System.Data.ConnectionState.Open)
            {
                dbc.nonquery("UPDATE Aktive_Lizenzen SET dateAlive=DATE_ADD(NOW(dateAlive), INTERVAL 7 DAY)"
                    + "  WHERE" + sql_condition3);
            }
        }
        /// <summary>
        /// Resuming is a plain alive ping, which sets dateAlive back to the current time.
        /// </summary>
        internal void ResumeAll()
        {
            Alive_Ping(false);
        }

        internal LizenzStatus CheckHASP()
        {
            if (hasp != null)
                return Dongle.__CheckHASP(hasp);
            return LizenzStatus.UnknownError;
        }
        /// <summary>
        /// Returns "" when no dongle handle is held.
        /// </summary>
        internal string Get_C2V()
        {
            if (hasp != null) return Dongle.__Get_C2V(hasp);
            return "";
        }
        /// <summary>
        /// Without a handle, the result is one day after DateTime.MinValue.
        /// </summary>
        internal System.DateTime GetEndDate()
        {
            if (hasp != null) return Dongle.__GetEndDate(hasp);
            DateTime dt = DateTime.MinValue;
            return dt.AddDays(1);
        }

        public uint Programm
        {
            get
            {
                return progNr;
            }
        }
        /// <summary>
        /// False both after a failed construction and after Release.
        /// </summary>
        public bool bValid
        {
            get
            {
                return progNr != 0xFFFFFFFF;
            }
        }
        public LizenzTyp Typ
        {
            get
            {
                return lizTyp;
            }
        }
        /// <summary>
        /// Holds a link to another Lizenz that the caller sets; this class only stores and returns
        /// it.
        /// </summary>
        internal Lizenz HauptLizenz
        {
            get
            {
                return liz_hp;
            }
            set
            {
                liz_hp = value;
            }
        }
        /// <summary>
        /// The public key that the LinkDemand on the constructor checks.
        /// </summary>
        private const string pubKey =
"002400000480000094000000060200000024000052534131000400000100010039f085d4def2cc0a1de0f49313d38" +
"2ab942556f20737943624891965eeaafc4093b27e3ebbf8bc1c68d00531b1335ee7b7428b4c06879a6e78f7ed187" +
"6f3af931582eaffcd25832bbf1d54b7077d8acb214e2ffafe88091438e90750c8a9ae8c23adbbbb76c7c7fe70efc1" +
"a56c05b0d8119b34de7969bc370f4db5a0b0a137b4";
        /// <summary>
        /// Null unless a dongle login succeeded in the constructor, and every dongle call is
        /// guarded on it.
        /// </summary>
        private readonly object hasp;
        private bool loggedOut = false;
        private int ref_count = 0;
        /// <summary>
        /// 0xFFFFFFFF is the invalid marker that bValid tests.
        /// </summary>
        private uint progNr = 0xFFFFFFFF;
        private readonly LizenzTyp lizTyp;
        private Benutzerverwaltung.I_User user;
        private DB_Connection dbc;
        private System.DateTime dtPing = System.DateTime.MinValue;
        private string sql_condition1 = "";
        private string sql_condition2 = "";
        private string sql_condition3 = "";
        private Lizenz liz_hp;
        /// <summary>
        /// Static, so the program-0 dongle logout in Release happens at most once across all
        /// instances.
        /// </summary>
        private static bool Logout0 = false;
    }
}
