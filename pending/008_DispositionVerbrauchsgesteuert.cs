// Scaffold: classes of 008_DispositionVerbrauchsgesteuert that joined code names, declared until 008_DispositionVerbrauchsgesteuert joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Disposition.Verbrauchsgesteuert
{
	public class VerbrauchDispoFormular : FenvitoBaseForm
	{
		public VerbrauchDispoFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
