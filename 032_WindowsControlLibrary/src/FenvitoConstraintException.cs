using System;

namespace WindowsControlLibrary
{
	/// <summary>A record can't be changed or deleted because other records refer to it.</summary>
	public class FenvitoConstraintException : ApplicationException
	{
		public FenvitoConstraintException()
			: base(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz wird noch verwendet."))
		{
		}
	}
}
