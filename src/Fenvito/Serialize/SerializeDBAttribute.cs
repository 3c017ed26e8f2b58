using System;

namespace Fenvito.Serialize
{
	/// <summary>Names the database column a property is stored in.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class SerializeDBAttribute : Attribute
	{
		public readonly string ColumnName;

		public SerializeDBAttribute(string columnName)
		{
			ColumnName = columnName;
		}
	}
}
