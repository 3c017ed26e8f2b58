using System;
using System.Collections;
using System.Reflection;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the program's enumeration classes: each value is a static field of the subclass
	/// holding an ID (stored in the database) and a display text.
	/// </summary>
	[System.Serializable]
	public class EnumWrapper
	{
		private readonly int id;
		private readonly string bezeichnung;

		protected EnumWrapper(int val, string bez)
		{
			id = val;
			bezeichnung = bez;
		}

		/// <summary>
		/// A value that is not one of the declared ones (autoAdd false), e.g. a combination of
		/// flags; GetValues lists only the static fields, so it is never listed.
		/// </summary>
		protected EnumWrapper(int val, string bez, bool autoAdd) : this(val, bez)
		{
		}

		/// <summary>The value's ID, as stored in the database.</summary>
		public int ID { get { return id; } }

		/// <summary>The display text.</summary>
		public string Bezeichnung { get { return bezeichnung; } }

		/// <summary>The name in the user's language.</summary>
		public string Bezeichnung_Translate { get { return Fenvito.Globalization.Sprachtools.Translate(bezeichnung); } }

		public static explicit operator int(EnumWrapper value)
		{
			return value.id;
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		/// <summary>The values of an enumeration class in the order they are declared.</summary>
		public static EnumWrapper[] GetValues(Type type)
		{
			ArrayList values = new ArrayList();
			foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (type.IsAssignableFrom(fi.FieldType) && fi.GetValue(null) != null)
					values.Add(fi.GetValue(null));
			}
			return (EnumWrapper[])values.ToArray(type);
		}

		/// <summary>The value with this ID, or null.</summary>
		public static EnumWrapper GetByID(Type type, int val)
		{
			foreach (EnumWrapper ew in GetValues(type))
			{
				if (ew.id == val)
					return ew;
			}
			return null;
		}
	}
}
