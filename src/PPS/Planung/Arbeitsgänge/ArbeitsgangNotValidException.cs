/*
 * Exception for an invalid work operation that carries public flags, a hint-or-abort severity and
 * a settable text.
 */
using System;
using System.Drawing.Printing;

namespace PPS.Planung.Arbeitsgänge
{
	public class ArbeitsgangNotValidException : Exception
	{
		public int Flags;
		public enum AGExceptionMöglichkeit {Hinweis = 1,Abbruch = 2};
		public AGExceptionMöglichkeit Abbruchbedingung;
		private string exText = "";
		public ArbeitsgangNotValidException(string exText):base(exText)
		{
			ExceptionText = exText;
		}
		public string ExceptionText
		{
			set
			{
				// Changing ExceptionText later leaves the base Message unchanged.
				exText = value;
			}
			get
			{
				return exText;
			}
		}
	}
}
