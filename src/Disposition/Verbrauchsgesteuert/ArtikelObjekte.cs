/*
 * Holds one article's number, name and unit together with a quantity per period, and adds those
 * quantities up again each time the total is read.
 */
using System;
using WindowsControlLibrary;
using PPS.Planung.Technologien;

namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary description for ArtikelObjekte.
	/// </summary>
	public class ArtikelObjekte
	{
		private int artID; //ProduktID
		private string nummerObjekt; //Artikelnummer
		private string bezObjekt; // Artikelbezeichnung
		private string einheitObjekt; // Maßeinheit
		/// <summary>
		/// The index is the period number, and the length is set by whoever assigns the array;
		/// Berechnungsgrundlage sizes it to the chosen forecast and fills it.
		/// </summary>
		private decimal[] periodenMengenObjekt; // Array für die einzelnen Periodenmengen

		public ArtikelObjekte()
		{
		}

		#region Properties
		public int ArtID
		{
			get{return artID;}
			set{artID=value;}
		}
		public string NummerObjekt
		{
			get{return nummerObjekt;}
			set{nummerObjekt=value;}
		}
		public string BezObjekt
		{
			get{return bezObjekt;}
			set{bezObjekt=value;}
		}
		/// <summary>
		/// Computed afresh on each read: an empty array gives 0, and an unassigned (null) array
		/// makes the foreach throw.
		/// </summary>
		public decimal SummenObjekt
		{
			get
			{
				decimal  summObj = 0;
				foreach (decimal periodenmenge in PeriodenMengenObjekt)
				{
					summObj += periodenmenge;
				}
				return summObj;
			}			
		}
		public string EinheitObjekt
		{
			get{return einheitObjekt;}
			set{einheitObjekt=value;}
		}
		public decimal[] PeriodenMengenObjekt
		{
			get { return periodenMengenObjekt; }
			set { periodenMengenObjekt = value; }
		}
		#endregion
	}
}
