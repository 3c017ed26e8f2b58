/*
 * Represents a machine pool whose members are machines linked to the pool through poolZuo rows in
 * the database. The members are loaded lazily into a cached list. Adding or removing a member
 * first writes or deletes the stored assignment, then updates the cached list and sets
 * ZuordnMengeGeändert. MemberList reuses the cache only while Modified is false; otherwise each
 * access rebuilds it from the database, so edits made directly to the cached list are lost on
 * reload. KickKollisionen, the decommissioned-machine helpers and the reference accessors all work
 * on that same list.
 */
using System;
using System.Collections;
using Fenvito.Globalization;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;

using System.Data;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Logging;
using System.Collections.Generic;


namespace PPS.Ressourcen.Pool
{
	public class Maschinenpool : PoolBase
	{
        /// <summary>
        /// Set from User.Current by every constructor, as is dbConn.
        /// </summary>
        private User user;
        private DB_Connection dbConn;
		/// <summary>
		/// Cached members, filled by MemberList and null until first read; the casts in this class
		/// expect Maschine objects.
		/// </summary>
		private ArrayList zugewieseneMaschinen;

        #region Members

        /// <summary>
        /// Always reports Maschinengruppe, whichever constructor built the pool.
        /// </summary>
        public StrukturTyp Typ
        {
            get
            {
                return StrukturTyp.Maschinengruppe;
            }
        }

        #endregion

        #region Konstruktoren

        public Maschinenpool() : base(User.Current, PoolTyp.MaschinenPool)
		{
            this.dbConn = User.Current.Datenbankverbindung;
            user = User.Current;
		}

		public Maschinenpool(int id) : base(id)
		{
			this.dbConn = User.Current.Datenbankverbindung;
            user = User.Current;
		}

        public Maschinenpool(string nummer) : base(nummer, PoolTyp.MaschinenPool)
        {
            user = User.Current;
            this.dbConn = user.Datenbankverbindung;
        }
        #endregion

        public override Struktur UnterTyp
        {
            get
            {
                // Loads the Struktur lazily from untertypID on first read and caches it in the
                // field; an ID of 0 means no subtype and yields null.
                if (base.untertyp != null)
                {
                    return base.untertyp;
                }
                if (base.untertypID != 0)
                {
                    return base.untertyp = new Struktur(User.Current, base.untertypID);
                }
                return null;
            }
            set
            {
                // Writes a history entry for every change that involves a subtype, with an empty
                // string for the missing side; setting null over null logs nothing. The old value
                // is read through base.UnterTyp, not through this getter.
                if (base.UnterTyp == null && value != null)
                {
                    History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Untertyp"));
                }
                else if (base.UnterTyp != null && value == null)
                {
                    History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.UnterTyp.Bezeichnung, "", "Untertyp"));
                }
                else if (base.UnterTyp != null && value != null)
                {
                    History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, "Untertyp"));
                }
                base.untertyp = value;
                // The ID must be cleared together with the field, otherwise setting null would let
                // the getter reload the old Struktur from the leftover ID.
                base.untertypID = value != null ? value.StrukturID : 0;
            }
        }

        /// <summary>
        /// Removes from the cached members each machine whose RessourcenHeaderID matches an entry
        /// in elrOrResList. Entries may be resources or EigenleistungRessourcen, which are compared
        /// through their Ressource; other objects are skipped. Only the cached list changes, not
        /// the stored assignments.
        /// </summary>
        public override void KickKollisionen(ArrayList elrOrResList)
        {
            // Reading MemberList here also fills zugewieseneMaschinen, which the loops below index
            // directly.
            if (this.MemberList == null) return;
            //Remove collissions
                IRessourcenInterface res;
                int k, j;
                EigenleistungRessourcen eLR;
                foreach (object o in elrOrResList)
                {
                    // An object that is both kinds is handled by this branch.
                    if (o is IRessourcenInterface)
                    {
                        res = o as IRessourcenInterface;
                        // Scans from the end and stops at the first hit, so only the last matching
                        // machine is removed. For example, two machines with header 7 and one
                        // entry 7 leaves the first of them in the list.
                        for (j = this.zugewieseneMaschinen.Count - 1; j >= 0; j--)
                        {
                            if (((Maschine)this.zugewieseneMaschinen[j]).RessourcenHeaderID == res.RessourcenHeaderID)
                            {
                                this.zugewieseneMaschinen.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    else if (o is EigenleistungRessourcen)
                    {
                        eLR = o as EigenleistungRessourcen;
                        for (k = this.zugewieseneMaschinen.Count - 1; k >= 0; k--)
                        {
                            if (((Maschine)this.zugewieseneMaschinen[k]).RessourcenHeaderID == eLR.Ressource.RessourcenHeaderID)
                            {                                
                                this.zugewieseneMaschinen.RemoveAt(k);
                                break;
                            }
                        }
                    }
                }
        }

        public override void PoolMemberHinzufügen(IRessourcenInterface iri)
        {
            // Ignores null and non-machines; a resource whose ID is already in the pool throws.
            if (iri == null || !(iri is Maschine))
                return;

            foreach (IRessourcenInterface ri in this.MemberList)
            {
                if (iri.ID == ri.ID)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Ressource gehört bereits dieser Liste an!"));
                }
            }

            Maschine maschine = iri as Maschine;
            // The assignment is stored before the list changes, so if storing throws, the cached
            // list stays as it was.
            this.SavePoolMemberZuordnung(iri);
            this.MemberList.Add(maschine);
            this.ZuordnMengeGeändert = true;
        }

        public override void PoolMemberEntfernen(IRessourcenInterface iri)
        {
            if (iri == null || !(iri is Maschine))
                return;

            Maschine maschine = iri as Maschine;
            // Same order as adding: the stored assignment goes first, then the cached entry.
            this.RemovePoolMemberZuordnung(iri);
            this.MemberList.Remove(maschine);
            this.ZuordnMengeGeändert = true;
        }

        public ArrayList EnthaeltStillglMaschinen()
        {
            ArrayList stillgelegteMaschinen = new ArrayList();
            // Every member is cast to Maschine; an empty pool gives an empty list.
            foreach (Maschine item in MemberList)
            {
                if (item.MaschineStillgelegt)
                {
                    stillgelegteMaschinen.Add(item);
                }
            }
            return stillgelegteMaschinen;
        }
        public bool HatStillgelegteMaschinen()
        {
            bool hatStillgelegte = false;
            // Scans all members without stopping at the first hit; the result is true if any
            // member is decommissioned.
            foreach (Maschine item in MemberList)
            {
                if (item.MaschineStillgelegt)
                {
                    hatStillgelegte = true;
                }
            }
            return hatStillgelegte;
        }
        /// <summary>
        /// Walks backwards, so removing an entry shifts none that is still to be checked.
        /// </summary>
        public void StillgelegteMaschinenEntfernen()
        {
            for (int i = MemberList.Count - 1; i >= 0; i--)
            {
                // Each removal goes through PoolMemberEntfernen, so it also deletes the stored
                // assignment and sets the change flag.
                if (((Maschine)MemberList[i]).MaschineStillgelegt)
                    this.PoolMemberEntfernen((Maschine)MemberList[i]);
            }
        }
		
		/// <summary>
		/// Reads the RessourcenID of every resource header assigned to this pool and resolves each
		/// to a machine; no rows gives an empty list.
		/// </summary>
		private ArrayList FillPoolWithItsMembers()
		{
			ArrayList members = new ArrayList();

			string targetIDs = "";
			targetIDs += "SELECT rh.RessourcenID ";
			targetIDs += "FROM poolZuo pz, ressourcenHeader rh ";
			targetIDs += "WHERE pz.ressourcenHeaderID = rh.ressourcenHeaderID ";
			targetIDs += "AND pz.poolID = " + this.poolID;
			using (IDataReaderEx rdrTarget = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(targetIDs))
            {
                while (rdrTarget.Read())
                {
                    members.Add(Maschine.GetMaschine(rdrTarget.GetInt32("ressourcenID")));
                }
            }
			return members;
		}

        /// <summary>
        /// Counts the poolZuo rows for the given pool id and returns 0 when the query yields no
        /// row.
        /// </summary>
        public static int GetAnzahlSubRessourcen(int MaschinenPoolID)
        {
            using (IDataReaderEx dataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select count(ressourcenHeaderID) as cnt from poolZuo where poolID=" + MaschinenPoolID))
            {
                if (dataReader.Read())
                {
                    return dataReader.GetInt32("cnt");
                }
            }
            return 0;
        }

        #region Properties

        public override ArrayList MemberList
        {
			get
            {
                // The cache is reused only while Modified is false; otherwise it is replaced by a
                // fresh database read, which drops in-memory changes.
                if ((this.zugewieseneMaschinen != null) && !this.Modified)
                {
                    return this.zugewieseneMaschinen;
                }
                return (this.zugewieseneMaschinen = this.FillPoolWithItsMembers());
            }
        }

        #endregion

        #region Referenzen

        public override ArrayList ReferenzierteObjekteLaden()
        {
            // Hands out the same list instance as MemberList, so callers that change it change the
            // cache.
            return this.MemberList;
        }

        public override ArrayList ReferenziertePositionen
        {
            get
            {
                return this.ReferenzierteObjekteLaden();
            }
        }

        #endregion
	}
}
