/*
 * Maps technology-position IDs to resource header IDs and to a stored Ressourcenbelegung, with
 * separate tables for setup (Rüst) and run (Durchlauf). The constructors fill these tables from
 * one or more belegungen, and SetTechposResHeader and RemoveTechposResHeaders adjust the ID lists
 * later. The lookup methods return null for unknown positions, and
 * GetStartFrühesteRessourcenBelegung scans the stored belegungen of both tables.
 */
using System;
using System.Collections;
using System.Drawing ;

using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Zuordnung Techpos -> Ressourcen + RBs
	/// </summary>
	public class TechPosRessourcenBelegungZuordnung
	{
		/// <summary>
		/// Each key is a techPosID and each value is an ArrayList of distinct resource header IDs;
		/// the two ht_rb tables instead map a techPosID to one Ressourcenbelegung.
		/// </summary>
		private Hashtable ht_techPosRüst;
		private Hashtable ht_techPosBearb;
		private Hashtable ht_rbTechPosRüst;
		private Hashtable ht_rbTechPosBearb;
		/// <summary>
		/// After the list constructor this holds the colour of the last belegung in the list, and
		/// it stays White for an empty list.
		/// </summary>
		public Color Farbe = Color.White;
		public TechPosRessourcenBelegungZuordnung()
		{
			ht_techPosRüst = new Hashtable();
			ht_techPosBearb = new Hashtable();
			ht_rbTechPosRüst = new Hashtable();
			ht_rbTechPosBearb = new Hashtable();
		}
		public TechPosRessourcenBelegungZuordnung(ArrayList ressourcenbelegungen)
            : this()
        {			
			foreach(Ressourcenbelegung rb in ressourcenbelegungen)
			{
				Farbe     = rb.Farbe ;
				// Belegungen whose type is neither Rüst nor Durchlauf add nothing to the tables,
				// but their colour is still taken.
				if (rb.BearbeitungsTyp == Bearbeitungstyp.Rüst)
				{
					this.AddToHashtable(rb, this.ht_techPosRüst, this.ht_rbTechPosRüst);
				}
				else if (rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
				{
					this.AddToHashtable(rb, this.ht_techPosBearb, this.ht_rbTechPosBearb);					
				}
			}
		}
		public TechPosRessourcenBelegungZuordnung(Ressourcenbelegung rb)
			: this() 
		{
            Farbe = rb.Farbe ;
			if (rb.BearbeitungsTyp == Bearbeitungstyp.Rüst)
			{
				this.AddToHashtable(rb, this.ht_techPosRüst, this.ht_rbTechPosRüst);				
			}
			else if (rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
			{
				this.AddToHashtable(rb, this.ht_techPosBearb, this.ht_rbTechPosBearb);		
			}
		}
		public void SetTechposResHeader(int techPosID, int resHeaderID, Bearbeitungstyp bearbTyp)
		{
			// Every type other than Durchlauf is treated as setup here.
			Hashtable ht = (bearbTyp == Bearbeitungstyp.Durchlauf ? ht_techPosBearb : ht_techPosRüst);

			ArrayList headerIDs;
			if (!ht.ContainsKey(techPosID))
			{
				headerIDs = new ArrayList();
				ht.Add (techPosID, headerIDs);
			}
			else 
			{
				headerIDs = (ArrayList)ht[techPosID];
			}

			// IDs already in the list are skipped, so the first insertion order is kept.
			if (!headerIDs.Contains(resHeaderID))
			{
				headerIDs.Add(resHeaderID);
			}
		}
		public void RemoveTechposResHeaders(int techPosID, Bearbeitungstyp bearbTyp)
		{
			Hashtable ht = (bearbTyp == Bearbeitungstyp.Durchlauf ? ht_techPosBearb : ht_techPosRüst);
			if (ht.ContainsKey(techPosID))
			{
				// Only the header-ID list is removed; the stored Ressourcenbelegung for this
				// position stays in its ht_rb table.
				ht.Remove(techPosID);
			}
		}
		private void AddToHashtable(Ressourcenbelegung rb, Hashtable ht, Hashtable htRBs)
		{
			
			ArrayList headerIDs;
			if (!ht.ContainsKey(rb.TechPosID))
			{
				headerIDs = new ArrayList();
				ht.Add (rb.TechPosID, headerIDs);
			}
			else
			{
				headerIDs = (ArrayList)ht[rb.TechPosID];
			}
			foreach(int id in rb.InvolvedRessourcen)
			{
				if (!headerIDs.Contains(id))
				{
					headerIDs.Add(id);
				}
			}

			// Only the first belegung per tech position is stored; later ones only add their
			// resource IDs.
			if (!htRBs.ContainsKey(rb.TechPosID))
			{
				htRBs.Add(rb.TechPosID, rb);
			}
		}
		public ArrayList RessourcenHeaderIDsRüsten(int techPosID)
		{
			if (ht_techPosRüst.ContainsKey(techPosID))
			{
				// Returns the stored list itself, so a caller that changes it also changes this
				// mapping.
				return (ArrayList)ht_techPosRüst[techPosID];
			}
			else return null;
		}
        public ArrayList RessourcenHeaderIDsDurchlauf(int techPosID)
		{
			if (ht_techPosBearb.ContainsKey(techPosID))
			{
				return (ArrayList)ht_techPosBearb[techPosID];
			}
			else return null;
		}

        public Ressourcenbelegung RessourcenbelegungRüsten(int techPosID)
		{
			if (ht_rbTechPosRüst.ContainsKey(techPosID))
			{
				return (Ressourcenbelegung)ht_rbTechPosRüst[techPosID];
			}
			else return null;
		}
        public Ressourcenbelegung RessourcenbelegungDurchlauf(int techPosID)
		{
			if (ht_rbTechPosBearb.ContainsKey(techPosID))
			{
				return (Ressourcenbelegung)ht_rbTechPosBearb[techPosID];
			}
			else return null;
		}
		/// <summary>
		/// Ermittelt den frühesten Startzeitpunkt der schon vorhandenen Ressourcenbelegungen
		/// </summary>
		public DateTime GetStartFrühesteRessourcenBelegung()
		{
			// DateVon equal to MinValue counts as unset and is skipped; for example, MinValue,
			// 10:00 and 08:00 give 08:00, and if no date is set the result stays MaxValue.
			DateTime minTime = DateTime.MaxValue;
			DateTime tmpTime = DateTime.MinValue;
			DateTime nullTime = DateTime.MinValue;
			foreach(DictionaryEntry de in ht_rbTechPosRüst)
			{
				tmpTime = ((Ressourcenbelegung)de.Value).DateVon;
                if (tmpTime != nullTime && tmpTime < minTime)

				{
                    minTime = tmpTime;

				}
			}
			foreach(DictionaryEntry de in ht_rbTechPosBearb)
			{
				tmpTime = ((Ressourcenbelegung)de.Value).DateVon;
                if (tmpTime != nullTime && tmpTime < minTime)

				{
                    minTime = tmpTime;

				}
			}
			return minTime;
		}
	}
}
