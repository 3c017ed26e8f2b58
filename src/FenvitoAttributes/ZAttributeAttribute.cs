using System;

namespace FenvitoAttributes
{
	/// <summary>Marks a property with the check (a ZError_… class) its value must pass.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public class ZAttributeAttribute : Attribute
	{
		private readonly Type prüfung;

		public ZAttributeAttribute(Type prüfung)
		{
			this.prüfung = prüfung;
		}

		/// <summary>The check class.</summary>
		public Type Prüfung { get { return prüfung; } }
	}
}
