/*
 * Models a pool of workers (Arbeitskraft) whose membership is stored as poolZuo rows linked
 * through ressourcenHeader. MemberList loads the members and caches them in
 * zugewieseneArbeitskräfte, and the Kick methods prune that in-memory list. Adding or removing a
 * member first writes the assignment through the base class, then updates the list and sets
 * ZuordnMengeGeändert. Sub-type changes are logged to History before they are stored.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.Logging;
using Fenvito.Dal;
using PPS.Kalkulation;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Lohnpool Zusammenfassung.
	/// Achtung die Memberliste ist im Pool schon abgefüllt....
	/// </summary>
	public class Lohnpool : PoolBase
	{
		Benutzerverwaltung.User user;
		public ArrayList ArbeitkraftIDListe;
		private DB_Connection dbConn;
		
		
		#region IPoolInterface Members

		private ArrayList zugewieseneArbeitskräfte = null;

		public WindowsControlLibrary.SpecialControls.StrukturTyp Typ
		{
			get
			{
				return StrukturTyp.LohnPool;
			}
		}

		public Lohnpool()
			: base(Benutzerverwaltung.User.Current, PoolTyp.LohnPool)
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		}

		public Lohnpool(int id)
			: base(id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		public Lohnpool(string nummer)
			: base(nummer, PoolTyp.LohnPool)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Loads the Struktur from untertypID on first read and caches it. An ID of 0 means there
		/// is no sub-type and yields null.
		/// </summary>
		public override WindowsControlLibrary.SpecialControls.Struktur UnterTyp
		{
			get
			{
				if (untertyp != null)
					return untertyp;
				else if(untertypID != 0)
					return untertyp = new WindowsControlLibrary.SpecialControls.Struktur(Benutzerverwaltung.User.Current,untertypID);
				else
					return null;
			}

			// Adds a history entry when a sub-type is set, cleared or replaced, taking the old
			// name from base.UnterTyp. Going from null to null adds no entry.
			set
			{
				//Eintrag in History um die Änderung zu protokollieren
				if(base.UnterTyp == null && value != null)
					this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Untertyp"));
				else if(base.UnterTyp != null && value == null)
					this.History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, "", "Untertyp"));
				else if(base.UnterTyp != null && value != null)
					this.History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, "Untertyp"));

				untertyp = value;
				// Keeps the ID in step with the object, so the getter and the stored ID agree.
				untertypID = untertyp != null ? untertyp.StrukturID : 0;
			}
		}

		/// <summary>
		/// Gibt die Memberliste des Pools zurück ==> diese ist jetzt schon abgefüllt!!!!!
		/// </summary>
		public override ArrayList MemberList
		{
			get
			{
				// The cached list is reused only while Modified is false. Otherwise every read
				// reloads from the database and replaces the cache, which drops in-memory removals
				// made by the Kick methods.
				if (zugewieseneArbeitskräfte != null &&
					 (!this.Modified)) //wenn nicht modified, dann ist MemberListe != null ausreichend,
				//das reicht weil die datenbank dann schon gespeichert ist.
				{
					return zugewieseneArbeitskräfte;
				}
				else
				{
					return zugewieseneArbeitskräfte = FillPoolWithItsMembers();
				}
			}
		}

		public override void KickEntlassene(DateTime nach)
		{
			// Reading MemberList loads the cache first. The loop runs backwards so that RemoveAt
			// does not shift entries that are still to be checked.
			if (this.MemberList != null)
			{
				for (int i = zugewieseneArbeitskräfte.Count - 1; i >= 0; i--)
				{
					if (!((Ressourcen.Arbeitskraft)zugewieseneArbeitskräfte[i]).NochAktivNach(nach))
					{
						zugewieseneArbeitskräfte.RemoveAt(i);
					}
				}
			}
		}

		public override void KickKollisionen(ArrayList elrOrResList)
		{
			if (this.MemberList == null)
			{
				return;
			}
			
			// For each entry, at most one member with the same RessourcenHeaderID is removed
			// because of the break. IRessourcenInterface is tested first, and entries of other
			// types are ignored.
			foreach (object o in elrOrResList)
			{
				if(o is IRessourcenInterface)
				{
					IRessourcenInterface iri = o as IRessourcenInterface;
					
					for (int i = zugewieseneArbeitskräfte.Count - 1; i >= 0; i--)
					{
						if (((Ressourcen.Arbeitskraft) zugewieseneArbeitskräfte[i]).RessourcenHeaderID == iri.RessourcenHeaderID)
						{
							zugewieseneArbeitskräfte.RemoveAt(i);
							break;
						}
					}
				}
				else if(o is PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)
				{
					PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr = o as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen;

					for (int i = zugewieseneArbeitskräfte.Count - 1; i >= 0; i--)
					{
						if (((Ressourcen.Arbeitskraft) zugewieseneArbeitskräfte[i]).RessourcenHeaderID == elr.Ressource.RessourcenHeaderID)
						{
							zugewieseneArbeitskräfte.RemoveAt(i);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs one query for the pool's ressourcenIDs and turns each ID into an Arbeitskraft
		/// through GetArbeitskraft.
		/// </summary>
		private ArrayList FillPoolWithItsMembers()
		{
			ArrayList items = new ArrayList();
			
			string sql = "";
			sql += "SELECT rh.RessourcenID ";
			sql += "FROM poolZuo pz, ressourcenHeader rh ";
			sql += "WHERE pz.ressourcenHeaderID = rh.ressourcenHeaderID ";
			sql += "AND pz.poolID = " + this.poolID;
			
			using (IDataReaderEx idr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (idr.Read())
				{
					items.Add(Ressourcen.Arbeitskraft.GetArbeitskraft(idr.GetInt32("ressourcenID")));
				}
			}
			return items;
		}

		#region QtoXmlReader Dependent1
		/// <summary>
		/// doppeltcodierte Version in Maschinenpool, Arbeitskräftepool und Lohnpool	
		/// </summary>
		/// <param name="LohnPoolID"></param>
		/// <returns></returns>
		public static int GetAnzahlSubRessourcen(int LohnPoolID)
		{
			
			// Counts the pool's assignment rows directly in the database and returns 0 if the
			// reader yields no row.
			using (IDataReaderEx idr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select count(ressourcenHeaderID) as cnt from poolZuo where poolID=" + LohnPoolID))
			{
				if (idr.Read())
				{
					return idr.GetInt32("cnt");
				}
			}
			return 0;
		}
		#endregion
		public override void PoolMemberHinzufügen(IRessourcenInterface iri)
		{
			// Null arguments and arguments that are not an Arbeitskraft are ignored without
			// notice.
			if (iri != null && iri is Arbeitskraft)
			{
				//sicher stellen, daß diese Ressource nicht bereits im Pool ist.
				foreach (IRessourcenInterface i in this.MemberList)
				{
					// A duplicate ID throws before anything is saved, so neither the database nor
					// the list changes.
					if(iri.ID == i.ID)
						 throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Ressource gehört bereits dieser Liste an!"));
				}

				Arbeitskraft a = iri as Arbeitskraft;
				
				// The assignment is saved before the list is updated, and ZuordnMengeGeändert
				// records that membership changed.
				this.SavePoolMemberZuordnung(iri);
				this.MemberList.Add(a);
				this.ZuordnMengeGeändert = true;
			}
		}

		public override void PoolMemberEntfernen(IRessourcenInterface iri)
		{
			// Mirrors the add path without a duplicate check: the stored assignment is removed
			// first, then the list entry, which ArrayList.Remove skips if it is absent.
			if (iri != null && iri is Arbeitskraft)
			{				
				Arbeitskraft a = iri as Arbeitskraft;
				
				this.RemovePoolMemberZuordnung(iri);
				this.MemberList.Remove(a);
				this.ZuordnMengeGeändert = true;
			}
		}

		/// <summary>
		/// Returns the pool's existing Kostenobjekt rather than building a new one.
		/// </summary>
		public override Kostenobjekt GetNeueKostenAusStamm()
		{
			return this.Kostenobjekt;
		}

		#endregion

		#region IUndoableObject Members


		/// <summary>
		/// Returns the MemberList object itself, the same list held in the cache, so changes to it
		/// change the pool's members in memory.
		/// </summary>
		public override ArrayList ReferenzierteObjekteLaden()
		{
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
