using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	/// <summary>The works calendar (not in the first commit: a module window whose licence check ends it).</summary>
	public class Betriebskalendarformular : FenvitoBaseForm
	{
		public Betriebskalendarformular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Betriebskalender";
		}
	}
}
