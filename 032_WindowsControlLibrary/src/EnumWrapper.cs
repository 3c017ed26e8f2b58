using System;
using System.Collections;
using System.Collections.Generic;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the enum-like classes: each value is an instance with a number (ID) and a name
	/// (Bezeichnung); the instances of a class are registered per class for GetByID and GetValues.
	/// </summary>
	public class EnumWrapper
	{
		private static readonly Dictionary<Type, ArrayList> werte = new Dictionary<Type, ArrayList>();

		public readonly int ID;
		public readonly string Bezeichnung;

		protected EnumWrapper(int id, string bezeichnung) : this(id, bezeichnung, true)
		{
		}

		protected EnumWrapper(int id, string bezeichnung, bool autoAdd)
		{
			ID = id;
			Bezeichnung = bezeichnung;
			if (autoAdd)
				lock (werte)
				{
					ArrayList liste;
					if (!werte.TryGetValue(GetType(), out liste))
						werte[GetType()] = liste = new ArrayList();
					liste.Add(this);
				}
		}

		/// <summary>The registered value of the class with this number, or null.</summary>
		public static EnumWrapper GetByID(Type typ, int id)
		{
			foreach (EnumWrapper w in GetValues(typ))
				if (w.ID == id)
					return w;
			return null;
		}

		/// <summary>The registered values of the class, in the order they were declared.</summary>
		public static Array GetValues(Type typ)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typ.TypeHandle);
			ArrayList liste;
			lock (werte)
				if (!werte.TryGetValue(typ, out liste))
					liste = new ArrayList();
			return liste.ToArray(typ);
		}

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
