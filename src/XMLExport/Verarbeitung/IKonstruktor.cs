using System;
using System.Reflection;
using System.Windows.Forms;
using BelegeModul;
using WindowsControlLibrary.Interface;


namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Zusammenfassende Beschreibung von IKonstruktor.
	/// </summary>
	public class IKonstruktor
	{
		public IKonstruktor(Type t, object o)
		{
			if(t == typeof(BelegeModul.IArtikelPosition))
			{
				_o = ObjectSupport.ObjectLoader(Dlls.WaWi, "BelegeModul.BasisArtikelPosition", new object[]{o,PositionsTyp.Artikel});
			}
			else if(t == typeof(GeschäftspartnerModul.Geschäftspartner))
			{
				_o = ObjectSupport.ObjectLoader(Dlls.WaWi, "KundenModul.Kunden", new object[]{Benutzerverwaltung.User.Current});
			}

		}
		/// <summary>
		/// Two-state object constructor
		/// default solution for Objekt with possible Typ (param1) and same Content (param2)
		/// </summary>
		/// <param name="t"></param>
		/// <param name="o"></param>
		public IKonstruktor(Type t, object o, Benutzerverwaltung.User user)
		{
			// First looks for a constructor that takes the object's own type; if none, one taking
			// a User gets the user passed in.
			ConstructorInfo c = t.GetConstructor(new Type[]{o.GetType()});
			object[] parameter = new object[]{o};
			if(c != null)
			{
				_o = c.Invoke(parameter);
			}
			else 
			{
				c = t.GetConstructor(new Type[]{Benutzerverwaltung.User.Current.GetType()});
				parameter[0] = user;
				if(c!= null)
				{
					_o = c.Invoke(parameter);
				}
			}
		}

		private object _o;
		public object Objekt
		{ 
			get { return _o; }
		}
	}
}
