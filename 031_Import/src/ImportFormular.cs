using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Import
{
	/// <summary>The data import (not in the first commit: a module window whose licence check ends it).</summary>
	public class ImportFormular : FenvitoBaseForm
	{
		public ImportFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Import";
		}
	}
}
