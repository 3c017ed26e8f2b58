using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace EinkaufsModul
{
	public class EinkaufsBelegEditFormular : FenvitoBaseForm
	{
		public EinkaufsBelegEditFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "EinkaufsBelegEditFormular";
		}

		/// <summary>The window with the purchase document.</summary>
		public EinkaufsBelegEditFormular(BelegeModul.IBeleg beleg) : this()
		{
			Beleg = beleg;
		}

		/// <summary>The document shown (null if none).</summary>
		public BelegeModul.IBeleg Beleg { get; private set; }
	}
}
