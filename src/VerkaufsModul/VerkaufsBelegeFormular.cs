using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace VerkaufsModul
{
	public class VerkaufsBelegeFormular : FenvitoBaseForm
	{
		public VerkaufsBelegeFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "VerkaufsBelegeFormular";
		}

		/// <summary>The sales documents as a chooser (auswahl) of one document kind, searching for begriff.</summary>
		public VerkaufsBelegeFormular(User user, bool auswahl, string begriff, BelegeModul.BelegTyp belegTyp, bool mdi) : this(user)
		{
		}

		/// <summary>Whether a document opens in an MDI child window (false: a dialog).</summary>
		public bool BelegEditFormMDI { get; set; } = true;

		/// <summary>The chosen document (null: none).</summary>
		public BelegeModul.IBeleg Beleg { get; set; }
	}
}
