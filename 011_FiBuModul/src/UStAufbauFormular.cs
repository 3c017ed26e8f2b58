using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The layout of the VAT return (not in the first commit: a module window whose licence check ends it).</summary>
	public class UStAufbauFormular : FenvitoBaseForm
	{
		public UStAufbauFormular(User user, UStVoranmeldungArt art) : base(user, LizenzTyp.RW)
		{
			Text = "USt-Aufbau";
		}
	}
}
