using System;
using System.Collections;
using PPS.Planung.Arbeitsgänge;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
    /// Klasse dient um TechPositionen und Ressourcen in Verbindung zu bringen wenn Sie bearbeitet 
    /// werden. Es werden keine Ressourcen hinzugefügt.
	/// </summary>
	public class TechnologiePositionRessourcenWrapper
	{
		public TechnologiePosition	    TechPosition;			 //TechPosition 
		public ArrayList				ELRessourcen;            //Statt dem Array kann auch eine einzelne Ressource angegeben werden
        
        /// <summary>
        /// The list is kept by reference, so later additions through AddEigenleistungRessource also
        /// change the caller's list.
        /// </summary>
        public TechnologiePositionRessourcenWrapper(ArrayList elressourcen, TechnologiePosition techPosition)
		{
			this.ELRessourcen = elressourcen;
			this.TechPosition = techPosition;
		}

        public TechnologiePositionRessourcenWrapper(EigenleistungRessourcen elr, TechnologiePosition techPosition)
        {
            this.ELRessourcen = new ArrayList();
            this.ELRessourcen.Add(elr);
            this.TechPosition = techPosition;
        }

        /// <summary>
        /// Keeps at most one entry per resource ID, so adding a resource that is already listed
        /// leaves the list unchanged. The casts assume every entry and elr hold a resource that
        /// implements IDatabaseRow.
        /// </summary>
        public void AddEigenleistungRessource(EigenleistungRessourcen elr)
        {
            foreach (EigenleistungRessourcen cur in ELRessourcen)
            {
                if (((IDatabaseRow)cur.Ressource).ID == ((IDatabaseRow)elr.Ressource).ID)
                {
                    return;
                }
            }
            this.ELRessourcen.Add(elr);
        }
    }
}
