/*
 * Holds one special-depreciation entry as four plain values (date, type, amount and reason), with
 * no database access or checks of its own.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Data.SqlClient;
using System.Windows.Forms;
using Fenvito.Globalization;
using AnlagenBuchhaltung.AnlagenGüter ;

namespace AnlagenBuchhaltung.AbZuschreibungen
{
	public class Sonderabschreibungen
	{
		public Sonderabschreibungen()
		{
			
		}


		/// <summary>
		/// Date and type are kept as text, so nothing here parses or validates them.
		/// </summary>
		private string datum; 
		private string art;   
		private decimal betrag;
		private string grund;


		public string Datum 
		{
			get {return datum;}
			set {datum = value;}
		}
		public string Art 
		{
			get {return art;}
			set {art = value;}
		}
		public decimal Betrag
		{
			get {return betrag;}
			set {betrag = value;}
		}
		public string Grund
		{
			get {return grund;}
			set {grund = value;}
		}

	}
}
