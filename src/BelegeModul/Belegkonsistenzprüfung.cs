/*
 * A window for the document analysis, built with the WaWi licence type; it only sets its caption
 * and owner.
 */
using System;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>Checks the merchandise documents for inconsistencies (Beleganalyse).</summary>
	public class Belegkonsistenzprüfung : FenvitoBaseForm
	{
		public Belegkonsistenzprüfung(Form owner) : base(LizenzTyp.WaWi, "")
		{
			Text = "Beleganalyse";
			// An owned form stays above its owner and is closed together with it.
			Owner = owner;
		}
	}
}
