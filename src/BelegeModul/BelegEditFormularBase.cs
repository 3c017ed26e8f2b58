using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>Base of the windows that edit one purchase or sales document.</summary>
	public class BelegEditFormularBase : FenvitoBaseForm, IBelegEditFormular
	{
		public BelegEditFormularBase() : base(LizenzTyp.WaWi, "")
		{
			Text = "BelegEditFormularBase";
		}

		/// <summary>A window showing this document.</summary>
		public BelegEditFormularBase(IBeleg beleg) : this()
		{
			Beleg = beleg;
		}

		/// <summary>The document the window shows.</summary>
		public IBeleg Beleg { get; protected set; }
	}
}
