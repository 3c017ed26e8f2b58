/*
 * Defines fixed sets of named status and type values as classes instead of plain enums. Each class
 * has a private constructor, so its public static fields are its only instances, and each field
 * pairs an integer id with a display text. GetValues and GetByID pass the concrete type to
 * EnumWrapper and cast the result back to that type.
 */
namespace PPS.Enumerations
{
	#region Arbeitsuplan
	/// <summary>
	/// Enumeration für den Technologiestatus
	/// </summary>
	public class TechnologieStatus:WindowsControlLibrary.EnumWrapper
	{
		/// <summary>
		/// Private, so no other code can add values; the id and text go straight to the EnumWrapper
		/// base.
		/// </summary>
		private TechnologieStatus(int val, string bez):base(val,bez){}
		/// <summary>
		/// Lists this class's values by passing typeof(TechnologieStatus) to EnumWrapper and
		/// casting the returned array to this type.
		/// </summary>
		public static TechnologieStatus[] GetValues()
		{ return (TechnologieStatus[])WindowsControlLibrary.EnumWrapper. GetValues(typeof(TechnologieStatus)); }
		/// <summary>
		/// Finds the value for a stored integer id, for example GetByID(2) yields InEntwicklung;
		/// what happens for an id not listed here depends on EnumWrapper.
		/// </summary>
		public static TechnologieStatus GetByID(int val)
		{ return (TechnologieStatus)WindowsControlLibrary.EnumWrapper.GetByID(typeof(TechnologieStatus),val);}
		/// <summary>
		/// Ids run 0 to 4, and each must stay unique within this class for GetByID to pick a single
		/// value.
		/// </summary>
		public static TechnologieStatus Neu = new TechnologieStatus(0,"Neu");
		public static TechnologieStatus Zertifiziert = new TechnologieStatus(1,"Zertifiziert");
		public static TechnologieStatus InEntwicklung = new TechnologieStatus(2,"In Entwicklung");
		public static TechnologieStatus Abgelaufen = new TechnologieStatus(3,"Abgelaufen");
		public static TechnologieStatus Gesperrt = new TechnologieStatus(4,"Gesperrt");
	}
	#endregion

	#region Artikelstatus
	/// <summary>
	/// Enumeration für den Artikelstatus
	/// </summary>
	public class Status:WindowsControlLibrary.EnumWrapper
	{
		/// <summary>
		/// Same pattern as TechnologieStatus: the only Status values are the fields below.
		/// </summary>
		private Status(int val, string bez):base(val,bez){}
		public static Status[] GetValues()
		{ 
			return (Status[])WindowsControlLibrary.EnumWrapper. GetValues(typeof(Status)); 
		}
		public static Status GetByID(int val)
		{ 
			return (Status)WindowsControlLibrary.EnumWrapper.GetByID(typeof(Status),val);
		}

		/// <summary>
		/// Ids 0 to 6; ProdFrei, for example, has id 6 and the text "Für Produktion freigegeben".
		/// </summary>
		public static Status Planung=new Status(0,"in Planung");
		public static Status Gesperrt=new Status(1,"Gesperrt");
		public static Status Verfügbar=new Status(2,"Verfügbar");
		public static Status nichtVerfügbar=new Status(3,"Nicht verfügbar");
		public static Status teilweise=new Status(4,"teilweise verfügbar");
		public static Status VertriebGesperrt=new Status(5,"Für Vertrieb gesperrt");
		public static Status ProdFrei=new Status(6,"Für Produktion freigegeben");
	}
	#endregion

	#region Herstellungsart
	/// <summary>
	/// Enumeration für die Herstellungsart eines Artikels
	/// </summary>
	public class Herstellart:WindowsControlLibrary.EnumWrapper
	{
		/// <summary>
		/// Only two values exist, so GetValues yields a two-element array.
		/// </summary>
		private Herstellart(int val, string bez):base(val,bez){}
		public static Herstellart[] GetValues()
		{ 
			return (Herstellart[])WindowsControlLibrary.EnumWrapper. GetValues(typeof(Herstellart)); 
		}
		public static Herstellart GetByID(int val)
		{ 
			return (Herstellart)WindowsControlLibrary.EnumWrapper.GetByID(typeof(Herstellart),val);
		}

		/// <summary>
		/// Kaufteil has id 0 and Eigenfertigung has id 1.
		/// </summary>
		public static Herstellart Kaufteil=new Herstellart(0,"Kaufteil");
		public static Herstellart Eigenfertigung=new Herstellart(1,"Eigenfertigung");
	}
	#endregion

}
