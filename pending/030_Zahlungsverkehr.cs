// Scaffold: classes of 030_Zahlungsverkehr that joined code names, declared until 030_Zahlungsverkehr joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Zahlungsverkehr
{
	public class ZahlungVerbuchenFormular : FenvitoBaseForm
	{
		public ZahlungVerbuchenFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class ZahlungsverkehrFormular : FenvitoBaseForm
	{
		public ZahlungsverkehrFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}
