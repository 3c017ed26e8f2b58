using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Benutzerimport.Dialoge
{
	/// <summary>The user data import (not in the first commit: a module window whose licence check ends it).</summary>
	public class ImportDialog : FenvitoBaseForm
	{
		public ImportDialog(User user, Benutzerimport.Base.ImportModus importModus) : base(user, LizenzTyp.WaWi)
		{
			Text = "Import";
		}
	}
}
