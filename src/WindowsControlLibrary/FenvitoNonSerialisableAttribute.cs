using System;

namespace WindowsControlLibrary
{
	/// <summary>Marks a member that is left out when records are written out or mapped (XML, EDIFACT).</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class FenvitoNonSerialisableAttribute : Attribute
	{
	}
}
