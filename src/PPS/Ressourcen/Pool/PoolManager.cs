/*
 * Creates the matching pool object for a pool ID or a resource number. The pool type is read from
 * the database: LohnPool yields a Lohnpool, and any other type yields a Maschinenpool. The string
 * overload first turns a numeric resource number of type 7 or 8 into a pool ID and then uses the
 * ID overload. An ID of 0 or a number that is empty or not all digits gives null.
 */
using System;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Durch den PoolManager werden in den jeweiligen Ressourcen die
	/// Ressourcenpools erzeugt, da dieses nicht Aufgabe der
	/// Ressourcen ist.
	/// </summary>
	public abstract class PoolManager
	{
		public static PoolBase CreatePool(int id)
		{
			if(id!=0)
			{
				PoolTyp typ;
				try
				{
					string pooltyp=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext
						("select pr.eTyp from PoolRessourcen pr join RessourcenHeader rh where " +
						"pr.PoolID="+id+" and rh.RessourcenHeaderID = "+
						"pr.RessourcenHeaderID");
					typ=(PoolTyp)Int32.Parse(pooltyp);
				}
				catch(InvalidCastException)
				{
					return null;
				}
				if(typ==PoolTyp.LohnPool)
				{
					return CreateLohnpool(id);
				}
				else
				{
					//return it if typ == maschinenpool
					return CreateMaschinenpool(id);
				}
			}
			return null;
		}

		public static PoolBase CreatePool(string nummer)
		{
			int id=0;
			// Only pure digit strings pass, so the number is inserted into the query text as a
			// plain number.
			if(string.IsNullOrEmpty(nummer) ||
				!System.Text.RegularExpressions.Regex.IsMatch(nummer,"^[0-9]+$"))
			{
				return null;
			}
			try
			{
				string idstr=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select pr.PoolId from PoolRessourcen pr join RessourcenHeader rh where " +
					"rh.aNummer="+nummer +" and (rh.TypID ="+8+" or "+
					"rh.TypID = "+7+") and "+
					"rh.RessourcenHeaderID = pr.RessourcenHeaderID"); 
				id=Int32.Parse(idstr);
			}
			catch(InvalidCastException)
			{
				return null;
			}
			// An ID of 0 from the lookup ends in null in the ID overload.
			return CreatePool(id);
		}

		private static Lohnpool CreateLohnpool(int id)
		{
			return new Lohnpool(id);
		}

		private static Maschinenpool CreateMaschinenpool(int id)
		{
			return new Maschinenpool(id);
		}
	}
}
