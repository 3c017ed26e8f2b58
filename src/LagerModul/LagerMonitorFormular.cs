/*
 * A window licensed under LizenzTyp.WaWi that has only its caption set; the article constructor
 * only runs the parameterless one.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul
{
	public class LagerMonitorFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Opens without a user and passes an empty string to the base form.
		/// </summary>
		public LagerMonitorFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "LagerMonitorFormular";
		}

		/// <summary>The stock monitor of an article.</summary>
		public LagerMonitorFormular(ArtikelModul.Artikel artikel) : this()
		{
		}
	}
}
