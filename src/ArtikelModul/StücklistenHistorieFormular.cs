/*
 * An empty WaWi window, built without a user, that shows no controls or data and only its class
 * name as title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul
{
	public class StücklistenHistorieFormular : FenvitoBaseForm
	{
		public StücklistenHistorieFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "StücklistenHistorieFormular";
		}
	}
}
