/*
 * Window for editing a purchase document: both constructors set only the caption, and the one
 * taking an IBeleg hands that document on to BelegEditFormularBase.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using BelegeModul;

namespace EinkaufsModul
{
	public class EinkaufsBelegEditFormular : BelegEditFormularBase
	{
		public EinkaufsBelegEditFormular()
		{
			Text = "EinkaufsBelegEditFormular";
		}

		/// <summary>The window editing this purchase document.</summary>
		public EinkaufsBelegEditFormular(IBeleg beleg) : base(beleg)
		{
			Text = "EinkaufsBelegEditFormular";
		}
	}
}
