using System.Collections.Generic;
using Fenvito.Base;

namespace Fenvito.Customizing
{
	/// <summary>
	/// The customizing of a mask: the table of its records and the values of the tenant's own
	/// columns (named with CustomColumnPrefix) for the record shown. CustomizingMode is on while
	/// an administrator lays out the dynamic fields.
	/// </summary>
	public class Base
	{
		/// <summary>The start of the name of every column a tenant adds to a table.</summary>
		public static string CustomColumnPrefix = "x";

		public static bool CustomizingMode;

		private readonly EntityParams entityParameter;
		private readonly Dictionary<string, object> werte = new Dictionary<string, object>();

		public Base(EntityParams entityParameter)
		{
			this.entityParameter = entityParameter;
		}

		public EntityParams EntityParameter
		{
			get { return entityParameter; }
		}

		/// <summary>Sets the value of one of the own columns for the record.</summary>
		public void SetItemValue(string feldname, object value)
		{
			werte[feldname] = value;
		}

		/// <summary>The values set, by column.</summary>
		public IDictionary<string, object> Werte
		{
			get { return werte; }
		}
	}
}
